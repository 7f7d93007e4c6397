/*
 * Polls once per frame for the Return key going down.
 */
using UnityEngine;

public class TestRestartRound : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
			
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Return))
		{
		}
	}
}
