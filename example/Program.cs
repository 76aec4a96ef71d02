// The host: plays the phone from typed lines, runs frames and prints the screen.
using System;
using System.Globalization;
using UnityEngine;
using static UnityEngine.GameObject;

// Plays the phone from standard input. Each line sets a sensor, ends a drag, clicks a button,
// pauses, resumes or presses back; then frames run and Show prints one status line. The invariant
// culture makes Number read, and Show write, decimal points on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
MainScene.Load();
// One frame first, so every component has had Start before the first status line.
Application.Frame();
Show();
// Ends at the end of input, or once a frame has quit the app and cleared isPlaying.
for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;) {
	int frames = 1;
	try {
		// Unknown commands and unreadable numbers both end in FormatException, one from the
		// default case and the other from float.Parse.
		switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			case ["location", "off"]: Input.location.isEnabledByUser = false; break;
			case ["location", "on"]: Input.location.isEnabledByUser = true; break;
			case ["location", var latitude, var longitude]: Input.location.lastData = new(Number(latitude), Number(longitude)); break;
			case ["heading", var degrees]: Input.compass.magneticHeading = Number(degrees); break;
			case ["tilt", var degrees]: Input.gyro.attitude = Quaternion.Euler(Number(degrees), 0, 0); break;
			case ["swipe", "left"]: EasyTouch.EndDrag(new(600, 600), new(100, 600)); break;
			case ["swipe", "right"]: EasyTouch.EndDrag(new(100, 600), new(600, 600)); break;
			// For example "click about" finds "About Button".
			case ["click", var button] when button is "about" or "back" or "website": Find(char.ToUpper(button[0]) + button[1..] + " Button").SendMessage("OnClick"); break;
			// No frame runs, so the printed state is the one left while paused.
			case ["pause"]: Application.SendMessage("OnApplicationPause", true); frames = 0; break;
			case ["resume"]: Application.SendMessage("OnApplicationPause", false); break;
			case ["back"]: Input.keysDown.Add(KeyCode.Escape); break;
			// At 60 frames per second, "wait 0.5" runs 30 frames, and a zero or negative time runs
			// none.
			case ["wait", var seconds]: frames = (int)Math.Round(Number(seconds) * 60); break;
			default: throw new FormatException();
		}
	} catch (FormatException) {
		Console.WriteLine("wrong line: " + line);
		continue;
	}
	for (; frames > 0 && Application.isPlaying; frames--) Application.Frame();
	Show();
}

static float Number(string text) => float.Parse(text);
// Adding 0f turns a negative zero into zero, so it prints as 0, not -0.
static string X(string name) => (Find(name).transform.position.x + 0f).ToString("0.###");

static void Show() {
	var compass = Find("Light Compass").GetComponent<CompasScript>();
	var camera = Find("Compass Camera").GetComponent<Camera>();
	var r = camera.rect;
	Console.WriteLine($"location {Input.location.status}, alert {(Find("Alert Overlay").activeSelf ? "shown" : "off")}, needle {compass.needleDirection.localEulerAngles.z:0.0}, distance {compass.distanceLabel.text}, dial {compass.compassBody.eulerAngles.z:0.0}; themes {X("Light Theme")} {X("Dark Theme")}; compasses {X("Light Compass")} {X("Dark Compass")}; about {(Find("About Screen").activeSelf ? "shown" : "off")}; viewport {r.x:0.##} {r.y:0.##} {r.width:0.##} {r.height:0.##} size {camera.orthographicSize:0.##}");
}
