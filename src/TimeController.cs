/*
 * Freezes time for a short real-time span through TimeStutter and toggles 0.1 slow motion on F1.
 * Update measures the freeze with realtimeSinceStartup, which keeps advancing while timeScale is
 * zero, and restores timeScale to 1 when the freeze ends.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	private static bool stuttering;
	protected static float timeRestart = 0;
	protected float targetTimeScale = 1f;
	
	public static void TimeStutter()
	{
		TimeStutter(0.1f);
	}
	
	public static void TimeStutter(float duration)
	{
		Time.timeScale = 0;
		stuttering = true;
		timeRestart = Time.realtimeSinceStartup + duration;
	}
	
	// Use this for initialization
	void Start ()
	{
		timeRestart = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.timeScale < 0.1f && stuttering && timeRestart < Time.realtimeSinceStartup)
		{
			Time.timeScale = 1; 
			stuttering = false;
		}   
		if(Input.GetKeyDown(KeyCode.F1))
		{
			if(Time.timeScale < 1)
			{
				Time.timeScale = 1;
				targetTimeScale = 1;
			}
			else
			{
				Time.timeScale = 0.1f;
				targetTimeScale = 0.1f;
			}
		}
	}
}
