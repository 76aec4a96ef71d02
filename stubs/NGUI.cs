// Stand-in for the NGUI interface kit: the label, widget, tween and tools that the scripts call.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }

public class UIWidget : MonoBehaviour {
	public class AnchorPoint { public int absolute; }
	public int width, height;
	public AnchorPoint leftAnchor = new(), rightAnchor = new();
	bool laidOut;
	public Vector2 localSize => new(width, height);
	// Laid out once, on its first frame.
	void Update() {
		if (laidOut) return;
		laidOut = true;
		transform.localPosition = transform.localPosition with { x = (leftAnchor.absolute + rightAnchor.absolute) / 2f };
	}
}

public class TweenPosition : MonoBehaviour {
	public Vector3 from, to;
	public float duration = 1f;
	float factor, direction;
	public void PlayForward() => direction = 1;
	public void PlayReverse() => direction = -1;
	void Update() {
		if (direction == 0) return;
		factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0, 1);
		var d = to - from;
		transform.localPosition = new(from.x + d.x * factor, from.y + d.y * factor, from.z + d.z * factor);
		if (factor % 1 == 0) direction = 0;
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
	// Bottom-left, top-left, top-right and bottom-right of the camera's view.
	public static Vector3[] GetWorldCorners(Camera cam) {
		float h = cam.orthographicSize, w = h * Screen.width * cam.rect.width / (Screen.height * cam.rect.height);
		var p = cam.transform.position;
		return new Vector3[] { new(p.x - w, p.y - h, p.z), new(p.x - w, p.y + h, p.z), new(p.x + w, p.y + h, p.z), new(p.x + w, p.y - h, p.z) };
	}
}
