/*
 * A component with no behaviour: both Start and Update are empty.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}
