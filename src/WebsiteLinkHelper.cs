/*
 * Opens the url field through Application.OpenURL on an NGUI click.
 */
using UnityEngine;
public class WebsiteLinkHelper : MonoBehaviour {
	public string url;
	void OnClick() {
		Application.OpenURL(url);
	}
} 
