/*
 * Once location is running, points a needle toward fixed coordinates and shows the distance to
 * them, using SystemsManager for both. After that it eases the compass body toward the magnetic
 * heading each frame.
 */
using UnityEngine;

public class CompasScript : MonoBehaviour {
	float newPosition = 0;
	float positionAngle = 0;
	public Transform needleDirection;
	public Transform compassBody;
	public SystemsManager systemsManager;
	public UILabel distanceLabel;
	public UILabel debugLabel;
	public float distance;

	bool _didInitCompass = false;
	bool _didBegin = false;
	bool _allowInit = false;

	int androidDamperIndex = 0;
	/// <summary>
	/// Ring buffer of ten readings: addValue writes into it and getCurrentAndroidAvg averages it.
	/// </summary>
	float[] androidDamper = new float[10];
	// Use this for initialization
	void Start () {
		for(int i = 0; i < androidDamper.Length; i ++) {
			androidDamper[i] = 0f;
		}
		Invoke("allowInit", 2f);
	}


	void allowInit() {
		_allowInit = true;
	}



	// Update is called once per frame
	void Update () {

		if(Input.location.status == LocationServiceStatus.Running) {
			float latitude = Input.location.lastData.latitude;
			float longitude = Input.location.lastData.longitude;
			float direction = (float)systemsManager.CalculateBearing(latitude,longitude,21.422274f,39.82114f);		
			needleDirection.localRotation = Quaternion.Euler( 0f,0f,-direction);
			distance = systemsManager.CalculateDistance(latitude,longitude,21.422274f,39.82114f);
			distanceLabel.text = Mathf.RoundToInt(distance).ToString();
			_didBegin = true;
		}
		 // Runs only after a location reading has been taken at least once, since _didBegin is
		 // never cleared.
		 if(SystemInfo.supportsGyroscope && _didBegin) {

				transform.rotation = Quaternion.Inverse(Input.gyro.attitude); //Gyroscope rotation

				float heading = Input.compass.magneticHeading; //Compass magnetic heading
				
				Vector3 euler = compassBody.eulerAngles;
				// Moves 1% of the shortest angular gap each frame; for example, z 350 toward
				// heading 10 gives 350.2.
				float degree = Mathf.LerpAngle(euler.z ,heading , 0.01f) ;

				// Skips the write when the body's x tilt is a multiple of 90, and 0 counts as one.
				if(euler.x % 90 == 0) {
					return;
				}

			 euler.z = degree;
				compassBody.eulerAngles = euler;

		}
	}

	void addValue(float value) { 
		androidDamper[androidDamperIndex] = value;
		androidDamperIndex ++;
		// Wraps to slot 0 after the tenth write, so each new value overwrites the oldest.
		if(androidDamperIndex >= androidDamper.Length) {
			androidDamperIndex = 0;
		}
		
	}

	float getCurrentAndroidAvg() {
		float total = 0;
		for(int i = 0; i < androidDamper.Length; i++) {
			total += androidDamper[i];
		}
		// Always divides by ten, so slots not yet written still count as the zeros set in Start.
		return total / androidDamper.Length ;
	}

	void oldMethod() {
		transform.rotation = Quaternion.Inverse(Input.gyro.attitude);
		float phoneZ = Input.compass.magneticHeading;
		Vector3 euler = compassBody.localEulerAngles;

		phoneZ -= transform.localEulerAngles.z;

		float difference = Mathf.Abs(euler.z - phoneZ);
		// Once initialized, a reading 40 to 340 degrees away from the current angle is ignored as
		// a jump.
		if(difference > 40 && difference < 340 && _didInitCompass) {
			return;
		}
		// Initialization needs _allowInit, set two seconds after Start, and a reading within 20
		// degrees.
		if(difference < 20 && _allowInit) {
			_didInitCompass = true;
		}
		euler.z = Mathf.LerpAngle(euler.z , phoneZ, 0.1f);
		compassBody.localEulerAngles = euler;
		debugLabel.text = "";
	}
}
