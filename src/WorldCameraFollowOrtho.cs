/*
 * Mirrors followCamera in LateUpdate, after Update has moved things: orthographic cameras copy
 * only its size, and perspective ones copy its field of view and position.
 */
using UnityEngine;

public class WorldCameraFollowOrtho : MonoBehaviour {
	
	public Camera followCamera;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(GetComponent<Camera>().orthographic)
		{
			GetComponent<Camera>().orthographicSize = followCamera.orthographicSize;
		}
		else
		{
			GetComponent<Camera>().fieldOfView = followCamera.fieldOfView;
			GetComponent<Camera>().transform.position = followCamera.transform.position;
		}
	}
}
