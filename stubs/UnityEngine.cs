// Stand-in for the Unity engine and the phone it runs on: the members the scripts call, a plain frame
// loop that the host drives, and the phone's location, compass, gyroscope and keys, set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) {} }
public class ExecuteInEditMode : Attribute {}
public class RequireComponent : Attribute { public RequireComponent(Type type) {} }

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z) {
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}
public record struct Rect(float x, float y, float width, float height);
public record struct Quaternion(float x, float y, float z, float w) {
	public static Quaternion identity => new(0, 0, 0, 1);
	static float Sin(float deg) => (float)Math.Sin(deg * Math.PI / 360);
	static float Cos(float deg) => (float)Math.Cos(deg * Math.PI / 360);
	// Turns about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) => new Quaternion(0, Sin(y), 0, Cos(y)) * new Quaternion(Sin(x), 0, 0, Cos(x)) * new Quaternion(0, 0, Sin(z), Cos(z));
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public Vector3 eulerAngles => new(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
		Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
		Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
	static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
}

public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
	public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float LerpAngle(float a, float b, float t) => a + (((b - a) % 360 + 540) % 360 - 180) * Math.Clamp(t, 0, 1);
}

public class Component {
	public GameObject gameObject;
	internal bool started;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	internal void Send(string message, object argument) {
		var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { argument } : null);
	}
}
public class MonoBehaviour : Component {
	public void Invoke(string message, float seconds) => Application.invokes.Add((this, message, Time.time + seconds));
}

public class GameObject {
	public static List<GameObject> all = new();
	public string name;
	public bool activeSelf = true;
	public Transform transform;
	internal List<Component> components = new();
	public GameObject(string name) {
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
	}
	/// <summary>
	/// Finds inactive objects too, unlike Unity, whose GameObject.Find returns only active ones.
	/// </summary>
	public static GameObject Find(string name) => all.Find(g => g.name == name);
	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		// Only OnEnable is sent here; Unity also calls Awake.
		if (activeSelf) c.Send("OnEnable", null);
		return c;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// Sends neither OnEnable nor OnDisable, unlike Unity's SetActive.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	public void SendMessage(string message, object argument = null) => components.ForEach(c => c.Send(message, argument));
}

public class Transform : Component {
	public Transform parent;
	// Positions are the scene's roots': only rotations pass from parent to child.
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	Quaternion Turned => parent?.rotation ?? Quaternion.identity;
	public Vector3 position { get => localPosition; set => localPosition = value; }
	public Quaternion rotation { get => Turned * localRotation; set => localRotation = Quaternion.Inverse(Turned) * value; }
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
}

public class Camera : Component {
	/// <summary>
	/// A plain field set by the scene; Unity finds the camera tagged MainCamera.
	/// </summary>
	public static Camera main;
	public Rect rect = new(0, 0, 1, 1);
	public float orthographicSize = 5;
	public Vector3 WorldToScreenPoint(Vector3 p) {
		float h = Screen.height * rect.height, pixels = h / 2 / orthographicSize;
		var d = p - transform.position;
		return new(Screen.width * (rect.x + rect.width / 2) + d.x * pixels, Screen.height * rect.y + h / 2 + d.y * pixels, d.z);
	}
}

public enum LocationServiceStatus { Stopped, Running, Failed }
public record struct LocationInfo(float latitude, float longitude);
public class LocationService {
	bool enabled = true;
	public LocationServiceStatus status;
	public LocationInfo lastData;
	// Turning the phone's location off fails a running service.
	public bool isEnabledByUser {
		get => enabled;
		set { enabled = value; if (!value && status == LocationServiceStatus.Running) status = LocationServiceStatus.Failed; }
	}
	/// <summary>
	/// Goes straight to Running; Unity passes through Initializing first.
	/// </summary>
	public void Start() => status = enabled ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
	public void Stop() => status = LocationServiceStatus.Stopped;
}
public class Gyroscope { public bool enabled; public Quaternion attitude = Quaternion.identity; }
public class Compass { public bool enabled; public float magneticHeading; }
public enum KeyCode { Escape }
public static class Input {
	public static LocationService location = new();
	public static Gyroscope gyro = new();
	public static Compass compass = new();
	public static List<KeyCode> keysDown = new();
	public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}
public static class SystemInfo { public static bool supportsGyroscope = true; }
public static class SleepTimeout { public const int NeverSleep = -1; }
/// <summary>
/// A fixed 720 by 1280 screen, where Unity reports the device's.
/// </summary>
public static class Screen { public static int width = 720, height = 1280, sleepTimeout; }
/// <summary>
/// Every frame lasts exactly 1/60 s here, unlike Unity's measured frame time.
/// </summary>
public static class Time { public static float time, deltaTime = 1 / 60f; }

public static class Application {
	public static int targetFrameRate;
	public static bool isPlaying = true;
	internal static List<(Component target, string message, float time)> invokes = new();
	public static void Quit() {
		SendMessage("OnApplicationQuit");
		isPlaying = false;
	}
	/// <summary>
	/// Prints the address instead of opening it.
	/// </summary>
	public static void OpenURL(string url) => Console.WriteLine("opened " + url);
	/// <summary>
	/// Unity's Application has no SendMessage; this one reaches every object, active or not.
	/// </summary>
	public static void SendMessage(string message, object argument = null) => GameObject.all.ForEach(g => g.SendMessage(message, argument));
	public static void Frame() {
		var live = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
		foreach (var c in live.Where(c => !c.started)) { c.started = true; c.Send("Start", null); }
		live.ForEach(c => c.Send("Update", null));
		live.ForEach(c => c.Send("LateUpdate", null));
		Time.time += Time.deltaTime;
		foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) { invokes.Remove(i); i.target.Send(i.message, null); }
		Input.keysDown.Clear();
	}
	public static void Unload() {
		SendMessage("OnDisable");
		GameObject.all.Clear();
		invokes.Clear();
		isPlaying = true;
	}
}

public static class PlayerPrefs {
	public static string path = Path.GetTempPath() + "compass.prefs";
	static Dictionary<string, int> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
	public static bool HasKey(string key) => Read().ContainsKey(key);
	public static int GetInt(string key) => Read().GetValueOrDefault(key);
	public static void SetInt(string key, int value) {
		var d = Read();
		d[key] = value;
		File.WriteAllLines(path, d.Select(p => p.Key + "=" + p.Value));
	}
}
}
