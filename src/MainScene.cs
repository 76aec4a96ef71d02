/*
 * Rebuilds the whole scene from nothing: Load first empties the object list, then creates every
 * object with its components and wires their fields. Their Start methods are left to the next
 * Application.Frame. Objects are named because the host and the tests look them up by name. Both
 * compasses share the SystemsManager on the Systems object.
 */
using UnityEngine;

// The app's one scene, built in code: its objects, and their fields as the scene sets them.
public static class MainScene {
	public static void Load() {
		// Also clears pending invokes and sets isPlaying again, so a scene that has quit can load
		// anew.
		Application.Unload();
		// Must come before Compass, which hands Camera.main to each CompassPositionHelper.
		Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
		var systems = new GameObject("Systems");
		var systemsManager = systems.AddComponent<SystemsManager>();
		systems.AddComponent<GameManager>().alertOverlay = new GameObject("Alert Overlay");
		var interaction = systems.AddComponent<InteractionManager>();
		interaction.lightThemeWidget = Theme("Light");
		interaction.darkThemeWidget = Theme("Dark");
		// Both buttons share this array, so About and Back act on the same two compasses.
		GameObject[] compasses = { Compass("Light", interaction.lightThemeWidget, systemsManager), Compass("Dark", interaction.darkThemeWidget, systemsManager) };
		var about = new GameObject("About Screen");
		about.SetActive(false);
		Button("About", about, compasses, true);
		Button("Back", about, compasses, false);
		new GameObject("Website Button").AddComponent<WebsiteLinkHelper>().url = "https://example.com/";
		var viewport = new GameObject("Compass Camera").AddComponent<UIViewport>();
		viewport.gameObject.AddComponent<Camera>();
		// Through the main camera at the origin (size 5, 128 pixels per unit on the 720 by 1280
		// screen), these corners land 0.1 to 0.9 across and 0.35 to 0.75 up the screen, the rect
		// the tests expect.
		viewport.topLeft = Point("Top Left", -2.25f, 2.5f);
		viewport.bottomRight = Point("Bottom Right", 2.25f, -1.5f);
	}

	static UIWidget Theme(string name) {
		var theme = new GameObject(name + " Theme");
		theme.AddComponent<TweenPosition>();
		var widget = theme.AddComponent<UIWidget>();
		widget.width = Screen.width;
		widget.height = Screen.height;
		return widget;
	}

	static GameObject Compass(string name, UIWidget theme, SystemsManager systemsManager) {
		var compass = new GameObject(name + " Compass");
		var script = compass.AddComponent<CompasScript>();
		script.systemsManager = systemsManager;
		script.needleDirection = Point("Needle", 0, 0, compass.transform);
		script.compassBody = Point("Body", 0, 0, compass.transform);
		script.distanceLabel = new GameObject("Distance").AddComponent<UILabel>();
		script.debugLabel = new GameObject("Debug").AddComponent<UILabel>();
		var position = compass.AddComponent<CompassPositionHelper>();
		position.themeWidget = theme.gameObject;
		position.nguiCamera = Camera.main;
		return compass;
	}

	static void Button(string name, GameObject about, GameObject[] compasses, bool activationValue) {
		var helper = new GameObject(name + " Button").AddComponent<AboutUsHelper>();
		helper.targetObjects = new[] { about };
		helper.compasses = compasses;
		helper.activationValue = activationValue;
	}

	static Transform Point(string name, float x, float y, Transform parent = null) {
		var point = new GameObject(name).transform;
		point.localPosition = new Vector3(x, y, 0);
		point.parent = parent;
		return point;
	}
}
