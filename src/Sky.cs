/*
 * Keeps this object at a fixed offset from the camera every frame, so it travels with the view.
 */
using UnityEngine;

public class Sky : MonoBehaviour {
	
	public Transform myTransform;
	public Vector3 howFarAhead;
	public Transform MainCamera;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	void Update () {
		myTransform.position = howFarAhead + MainCamera.position;
	}
}
