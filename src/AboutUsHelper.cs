/*
 * On an NGUI click, sets every target object active or inactive to match activationValue, and sets
 * every compass object to the opposite state.
 */
using UnityEngine;

public class AboutUsHelper : MonoBehaviour {
	public GameObject[] targetObjects;
	public GameObject[] compasses;
	public bool activationValue;
	void OnClick() {
		for(int i = 0; i < targetObjects.Length; i ++) {
				NGUITools.SetActive(targetObjects[i] , activationValue);
			}
		for(int i = 0; i < compasses.Length; i ++) {
			compasses[i].SetActive(!activationValue);
		}
	}
}
