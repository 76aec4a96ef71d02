/*
 * Checks the app through the stubs. Each test gets a new class instance, whose constructor points
 * PlayerPrefs at a fresh file, resets the location service and gyroscope support, loads the scene
 * and runs one frame. Other static input, such as the gyroscope's attitude, the compass heading
 * and the screen, carries over between tests.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.GameObject;

public class CompassTests {
	public CompassTests() {
		// Using a separate file leaves the host's saved theme alone, and deleting it starts each
		// test with none saved.
		File.Delete(PlayerPrefs.path = Path.GetTempPath() + "compass-tests.prefs");
		Input.location = new();
		SystemInfo.supportsGyroscope = true;
		Load();
	}

	static void Load() {
		MainScene.Load();
		Run(1);
	}
	static void Run(int frames) {
		while (frames-- > 0) Application.Frame();
	}
	static float X(string name) => Find(name).transform.position.x;
	static (float, float) Themes => (X("Light Theme"), X("Dark Theme"));
	static CompasScript Compass => Find("Light Compass").GetComponent<CompasScript>();
	static float Dial => Compass.compassBody.eulerAngles.z;
	static void Swipe(int direction) => EasyTouch.EndDrag(new(0, 0), new(direction * 500, 0));
	/// <summary>
	/// A pause and a resume, then one frame to let the app react.
	/// </summary>
	static void Resume() {
		Application.SendMessage("OnApplicationPause", true);
		Application.SendMessage("OnApplicationPause", false);
		Run(1);
	}

	[Fact]
	public void NeedleTurnsToTargetAndLabelShowsKilometres() {
		Input.location.lastData = new(51.5074f, -0.1278f);
		Run(1);
		Assert.Equal(241, Compass.needleDirection.localEulerAngles.z, 0);
		Assert.Equal("4793", Compass.distanceLabel.text);
	}

	[Fact]
	public void CompassTurnsWithPhoneAndDialEasesToHeading() {
		Input.gyro.attitude = Quaternion.Euler(30, 0, 0);
		Input.compass.magneticHeading = 90;
		Run(1);
		// 330 is -30 wrapped into 0 to 360: the compass is expected to lean against the phone's
		// 30-degree tilt.
		Assert.Equal(330, Find("Light Compass").transform.eulerAngles.x, 2);
		Run(299);
		// After five seconds the dial is expected still to trail the 90-degree heading.
		Assert.InRange(Dial, 85, 86);
	}

	[Fact]
	public void DialStaysBeforeLocationWithoutGyroscopeAndLyingFlat() {
		Input.gyro.attitude = Quaternion.Euler(30, 0, 0);
		Input.compass.magneticHeading = 90;
		Input.location.isEnabledByUser = false;
		Load();
		Run(10);
		Assert.Equal(0, Dial);
		Input.location.isEnabledByUser = true;
		SystemInfo.supportsGyroscope = false;
		Resume();
		Run(10);
		Assert.Equal(0, Dial);
		SystemInfo.supportsGyroscope = true;
		Input.gyro.attitude = Quaternion.identity;
		Run(10);
		Assert.Equal(0, Dial);
	}

	[Fact]
	public void AlertShowsWhileLocationFailsAndGoesOnceReloaded() {
		Screen.sleepTimeout = Application.targetFrameRate = 0;
		Load();
		// Load is expected to set both, though they were zeroed first.
		Assert.Equal((SleepTimeout.NeverSleep, 60), (Screen.sleepTimeout, Application.targetFrameRate));
		Input.location.isEnabledByUser = false;
		Run(1);
		// Turning location back on leaves the stub's Failed status, so the alert is still expected
		// until the resume below.
		Input.location.isEnabledByUser = true;
		Run(1);
		Assert.True(Find("Alert Overlay").activeSelf);
		Resume();
		Assert.False(Find("Alert Overlay").activeSelf);
		Input.compass.enabled = false;
		Resume();
		// Resuming is expected not to switch the compass back on.
		Assert.False(Input.compass.enabled);
	}

	[Fact]
	public void BackKeyQuitsAndSavesTheme() {
		File.Delete(PlayerPrefs.path);
		Input.keysDown.Add(KeyCode.Escape);
		// Escape counts only for this frame, as Frame clears the keys at its end.
		Run(1);
		Assert.False(Application.isPlaying);
		Assert.True(PlayerPrefs.HasKey("StartingTheme"));
	}

	[Fact]
	public void SwipesSlideThemesAndSavedThemeStartsNextRun() {
		Assert.Equal((720f, 0f), Themes);
		Swipe(-1);
		// 61 frames is just over one second at 1/60 s a frame.
		Run(61);
		Assert.Equal((0f, -720f), Themes);
		Application.Quit();
		// The quit is expected to have saved the theme, so this load starts where the swipe left
		// it.
		Load();
		Assert.Equal((0f, -720f), Themes);
		Swipe(1);
		Run(61);
		Assert.Equal((720f, 0f), Themes);
		PlayerPrefs.SetInt("StartingTheme", 2);
		Load();
		Assert.Equal((0f, 0f), Themes);
	}

	[Fact]
	public void CompassesMoveOppositeToTheirThemes() {
		// -5.625 is -720/128: the light theme's 720-pixel offset in main-camera units, reversed.
		Assert.Equal(-5.625, X("Light Compass"), 3);
	}

	[Fact]
	public void AboutAndBackSwapAboutScreenAndCompasses() {
		Find("About Button").SendMessage("OnClick");
		Assert.Equal((true, false), (Find("About Screen").activeSelf, Find("Dark Compass").activeSelf));
		Find("Back Button").SendMessage("OnClick");
		Assert.Equal((false, true), (Find("About Screen").activeSelf, Find("Dark Compass").activeSelf));
	}

	[Fact]
	public void WebsiteButtonOpensAddress() {
		var output = new StringWriter();
		Console.SetOut(output);
		Find("Website Button").SendMessage("OnClick");
		Assert.Contains("https://example.com/", output.ToString());
	}

	[Fact]
	public void CameraRendersBetweenPointsUnlessOneIsMissing() {
		var camera = Find("Compass Camera").GetComponent<Camera>();
		Assert.Equal((new Rect(0.1f, 0.35f, 0.8f, 0.4f), 0.4f), (camera.rect, camera.orthographicSize));
		// With a corner gone, a frame is expected to leave the reset rect alone.
		Find("Compass Camera").GetComponent<UIViewport>().topLeft = null;
		camera.rect = new(0, 0, 1, 1);
		Run(1);
		Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
	}
}
