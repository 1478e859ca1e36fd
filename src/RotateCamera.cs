/*
 * Orbits this object around santaLocation about the world up axis at 90 degrees per second, scaled
 * by frame time; RotateLeft uses a positive angle and RotateRight a negative one.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {
	
	bool bEnabled;
	public Transform santaLocation;
	public GameObject leftRotate, rightRotate;
	
	public float zoomSpeed = 1;
	
	public float zoomMin;
	public float zoomMax;
	float zoomAmount;
	Vector3 originalLocation;
	
	void RotateLeft()
	{
		transform.RotateAround(santaLocation.position, Vector3.up, Time.deltaTime * 90);
	}
	
	void RotateRight()
	{
		transform.RotateAround(santaLocation.position, Vector3.up, -Time.deltaTime * 90);
	}
}
