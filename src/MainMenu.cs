/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    
	void Start () {
	    
	}
	
	void Update () {
		
	}
}
