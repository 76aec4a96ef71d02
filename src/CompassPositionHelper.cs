/*
 * Keeps this object's x in step with the theme widget's slide. It turns the widget's offset into a
 * fraction of its width, scales that by the camera's world width and moves the object the opposite
 * way.
 */
using UnityEngine;

public class CompassPositionHelper : MonoBehaviour {
	public GameObject themeWidget;
	public Camera nguiCamera;
	float screenSize = 0;
	float widgetSize = 0;
	// Use this for initialization
	void Start () {
		screenSize = Mathf.Abs(NGUITools.GetWorldCorners(Camera.main)[0].x)+Mathf.Abs(NGUITools.GetWorldCorners(Camera.main)[3].x);
		widgetSize = themeWidget.GetComponent<UIWidget>().localSize.x;
}
	
	// Update is called once per frame
	void Update () {
		// The formula is x = -(localX / widgetSize) * screenSize; for example, width 720, offset
		// 360 and screenSize 4 give -2.
		transform.position = new Vector3(1f / widgetSize * themeWidget.transform.localPosition.x * screenSize * -1f ,transform.position.y,transform.position.z);
	}
}
