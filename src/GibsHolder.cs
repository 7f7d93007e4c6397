/*
 * Keeps an inspector-set array of Shrapnel pieces for other code to read.
 */
using UnityEngine;

public class GibsHolder : MonoBehaviour {
	
	public Shrapnel[] gibs;
}
