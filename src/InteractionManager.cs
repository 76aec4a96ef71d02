/*
 * Slides between a light and a dark theme panel on horizontal swipes and remembers the last chosen
 * theme in PlayerPrefs. Start reads the saved value, lays out both widgets through ThemeStateValue
 * and records the starting theme. SwipeThemes then plays both TweenPositions forward or in
 * reverse, with the direction set by that starting theme, and OnApplicationQuit stores the choice.
 */
using UnityEngine;


public class InteractionManager : MonoBehaviour {
	public enum ThemeState { LightTheme , DarkTheme }
	public UIWidget lightThemeWidget;
	public UIWidget darkThemeWidget;
	TweenPosition lightTweenPosition;
	TweenPosition darkTweenPosition;
	ThemeState _themeState;
	ThemeState currentThemeState;
	ThemeState startingThemeState;
	int startingThemeValue;

	public ThemeState ThemeStateValue {
		get { return _themeState; }
		set { 
				_themeState = value; 
				CheckThemeState(_themeState );
		}
	}

	void OnEnable() {
		// Paired with the unsubscribe in OnDisable, so a disabled object gets no swipe events.
		EasyTouch.On_SwipeEnd += EasyTouch_On_SwipeEnd;
	}
	
	void EasyTouch_On_SwipeEnd(Gesture gesture)
	{
		switch(gesture.swipe)
		{
			case EasyTouch.SwipeType.Right:
		SwipeThemes(ThemeState.DarkTheme);
				break;
			case EasyTouch.SwipeType.Left:
		SwipeThemes(ThemeState.LightTheme);
				break;
		}
	}
	
	
	void OnDisable() {
		EasyTouch.On_SwipeEnd -= EasyTouch_On_SwipeEnd;
	}


	// Use this for initialization
	void Start () {
		lightTweenPosition = lightThemeWidget.gameObject.GetComponent<TweenPosition>();
		darkTweenPosition = darkThemeWidget.gameObject.GetComponent<TweenPosition>();

		if(!PlayerPrefs.HasKey("StartingTheme")) {
		
			PlayerPrefs.SetInt("StartingTheme", 0);
		}
		startingThemeValue = PlayerPrefs.GetInt("StartingTheme");

		// 0 means dark and 1 means light. Any other saved value matches neither branch, which
		// leaves all three states at LightTheme, the enum default, with no layout applied.
		if(startingThemeValue == 0) {
			ThemeStateValue = ThemeState.DarkTheme;
			currentThemeState = ThemeState.DarkTheme;
			startingThemeState = ThemeState.DarkTheme;
		} 
		if(startingThemeValue == 1) {

			ThemeStateValue = ThemeState.LightTheme;
			currentThemeState = ThemeState.LightTheme;
			startingThemeState = ThemeState.LightTheme;
		}

	}
	


	/// <summary>
	/// Parks the inactive panel one width off screen through its anchors and sets the tween end
	/// that starts or ends at that spot.
	/// </summary>
	void CheckThemeState(ThemeState themeState) {
		switch(themeState) {
			case ThemeState.DarkTheme :
				lightThemeWidget.leftAnchor.absolute = Mathf.RoundToInt(lightThemeWidget.localSize.x);
				lightThemeWidget.rightAnchor.absolute = Mathf.RoundToInt(lightThemeWidget.localSize.x);
			
				darkThemeWidget.leftAnchor.absolute = 0 ;
				darkThemeWidget.rightAnchor.absolute = 0;

				lightTweenPosition.from = new Vector3(lightThemeWidget.localSize.x , 0 , 0);
				darkTweenPosition.to = new Vector3(- darkThemeWidget.localSize.x , 0 ,0);
			break;
		
			case ThemeState.LightTheme :
				lightThemeWidget.leftAnchor.absolute = 0 ;
				lightThemeWidget.rightAnchor.absolute = 0;
			
				darkThemeWidget.leftAnchor.absolute = Mathf.RoundToInt(- darkThemeWidget.localSize.x);
				darkThemeWidget.rightAnchor.absolute = Mathf.RoundToInt(- darkThemeWidget.localSize.x);
			

				lightTweenPosition.to = new Vector3(lightThemeWidget.localSize.x , 0 , 0);
				darkTweenPosition.from = new Vector3(- darkThemeWidget.localSize.x , 0 ,0);
			break;
		}
	}

	void SwipeThemes(ThemeState themeState) {
		switch(themeState) {
			case ThemeState.DarkTheme :
				if(currentThemeState != themeState) {
						// The tweens were set up for the starting layout, so returning to the
						// starting theme plays them in reverse and leaving it plays them forward.
						if(startingThemeState == ThemeState.DarkTheme) {
							lightTweenPosition.PlayReverse();
							darkTweenPosition.PlayReverse();
						} else {
							lightTweenPosition.PlayForward();
							darkTweenPosition.PlayForward();
						}
					
					// OnApplicationQuit saves this value; startingThemeState itself stays fixed
					// for the session.
					startingThemeValue = 0;
					currentThemeState = themeState;
				}

				break;
			case ThemeState.LightTheme :
				if(currentThemeState != themeState) {
						if(startingThemeState == ThemeState.DarkTheme) {
							lightTweenPosition.PlayForward();
							darkTweenPosition.PlayForward();
						} else {
							lightTweenPosition.PlayReverse();
							darkTweenPosition.PlayReverse();
						}
					startingThemeValue = 1;
					currentThemeState = themeState;
				}

				break;
		}
	}

	void OnApplicationQuit() {
		PlayerPrefs.SetInt("StartingTheme",startingThemeValue);
	}


}
