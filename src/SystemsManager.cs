/*
 * Holds the compass math, bearing and distance between two coordinates. It also restarts the
 * location service, compass and gyroscope on Start and whenever reloadCompass is called.
 */
using System;
using UnityEngine;

public class SystemsManager : MonoBehaviour {
	const double Radians = Math.PI / 180;

	void Start () {
		reloadCompass();
	}

	// Initial great-circle bearing, in degrees clockwise from north, 0 to 360.
	public double CalculateBearing(float latitude, float longitude, float targetLatitude, float targetLongitude) {
		double from = latitude * Radians, to = targetLatitude * Radians, across = (targetLongitude - longitude) * Radians;
		double y = Math.Sin(across) * Math.Cos(to);
		double x = Math.Cos(from) * Math.Sin(to) - Math.Sin(from) * Math.Cos(to) * Math.Cos(across);
		// Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps, say, -119 to
		// 241.
		return (Math.Atan2(y, x) / Radians + 360) % 360;
	}

	// Great-circle distance in kilometres (haversine, mean earth radius 6371 km).
	public float CalculateDistance(float latitude, float longitude, float targetLatitude, float targetLongitude) {
		double a = Math.Pow(Math.Sin((targetLatitude - latitude) * Radians / 2), 2)
			+ Math.Cos(latitude * Radians) * Math.Cos(targetLatitude * Radians) * Math.Pow(Math.Sin((targetLongitude - longitude) * Radians / 2), 2);
		return (float)(2 * 6371 * Math.Asin(Math.Sqrt(a)));
	}

	public void reloadCompass() {
		// Stopping first lets a failed service run again once location is back on.
		Input.location.Stop();
		Input.location.Start();
		Input.compass.enabled = true;
		Input.gyro.enabled = true;
	}
}
