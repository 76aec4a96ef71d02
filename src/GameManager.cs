/*
 * Keeps the screen awake at 60 fps and quits on Escape. It shows the alert overlay while location
 * has failed, and on resume it asks SystemsManager to reload the compass.
 */
using UnityEngine;
public class GameManager : MonoBehaviour {

	public GameObject alertOverlay;
	SystemsManager systemsManager;
	bool isActive = true;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		systemsManager = gameObject.GetComponent<SystemsManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) { 
            Application.Quit(); 
        }
		if(Input.location.status == LocationServiceStatus.Failed) {
			isActive = true;
		} else {
			isActive = false;
		}
		alertOverlay.SetActive(isActive);
	}

	void OnApplicationPause(bool pauseStatus) {  
	    // Reloads only when resuming and only if the last Update saw a failed location status.
	    if(!pauseStatus && isActive) {
	    		if(systemsManager != null) {
	    				systemsManager.reloadCompass();
	    		}
	    } 
	}
}
