/*
 * F1 toggles between full speed and one-tenth speed, scaling fixedDeltaTime by the same factor so
 * physics steps keep pace with real time.
 */
using UnityEngine;

public class TimeScaleTestManager : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.F1))
		{
			if(Time.timeScale < 1)
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime *= 10;
			}
			else
			{
				Time.timeScale = 0.1f;
				Time.fixedDeltaTime *= 0.1f;
			}
		}
	}
}
