/*
 * Offsets this object's local position with decaying sine shakes. Static Shake calls set each
 * axis's remaining time, phase, angular speed and scale, and Update advances the active ones and
 * sums them with a fixed z. The state is static and reached through the instance set in Awake, so
 * a ScreenShake must have woken before Shake is called.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
	
	protected static float shakeV;
	protected static float shakeH;
	protected static float shakeR;
	
	protected static float shakeVCounter;
	protected static float shakeHCounter;
	protected static float shakeRCounter1;
	protected static float shakeRCounter2;
	
	protected static float shakeVI;
	protected static float shakeHI;
	protected static float shakeRI1;
	protected static float shakeRI2;

	protected static float shakeVScale = 0.5f;
	protected static float shakeHScale = 0.5f;
	protected static float shakeRScale = 0.5f;
	
	private float horizontalOffset;
	private float verticalOffset;
	
	protected static ScreenShake instance;
	
	public float zOffset = -200;
	
	private Vector2 rumbleOffset = Vector2.zero;
	
	public float shakeDuration = 0.5f;
	public float shakeDistance = 0.5f;
	public float shakeRumbleDistance = 0.4f;
	
	/// <summary>
	/// Amplitude is remaining time times scale. With shakeDuration 0.5, shakeDistance 0.5 and m 1,
	/// the shake peaks at 0.25 and fades linearly to zero over 0.5 s.
	/// </summary>
	public static void Shake(ScreenShakeType type, float m)
	{
		switch (type)
		{
			case ScreenShakeType.Right:
				shakeH = instance.shakeDuration;
				shakeHCounter = 0;
				shakeHI = 30;
				shakeHScale = instance.shakeDistance * m;
				break;
			
			case ScreenShakeType.Left:
				shakeH = instance.shakeDuration;
				shakeHI = 30;
				// Starting at phase π makes the first movement negative, mirroring Right.
				shakeHCounter = Mathf.PI;
				shakeHScale = instance.shakeDistance * m;
				break;
			
			case ScreenShakeType.Up:
				shakeV = instance.shakeDuration;
				shakeVCounter = 0;
				shakeVI = 20;
				shakeVScale = instance.shakeDistance * m;
				break;
			
			case ScreenShakeType.Down:
				// Phase π/2 starts the offset at its full positive value, and the scale here is m
				// alone.
				shakeVCounter = Mathf.PI/2;
				shakeVI = 50;
				shakeVScale = m;
				shakeV = instance.shakeDuration;
				break;
			
			case ScreenShakeType.Rumble:
				// Rumble lasts m seconds, and the two random rates of 50 to 75 radians per second
				// keep x and y out of step.
				shakeRI1 = 50 + Random.value * 25.0f;
				shakeRI2 = 50 + Random.value * 25.0f;
				shakeR = m;
				shakeRScale = instance.shakeRumbleDistance * m;
				break;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(shakeH > 0)
		{
			// Clamping at zero means the last active frame computes an offset of exactly zero, so
			// the shake ends centred.
			shakeH = Mathf.Clamp(shakeH - Time.deltaTime, 0, 1000);
			shakeHCounter += shakeHI * Time.deltaTime;
			horizontalOffset = Mathf.Sin (shakeHCounter) * shakeH * shakeHScale;
		}
		if(shakeV > 0)
		{
			shakeV = Mathf.Clamp(shakeV - Time.deltaTime, 0, 1000);
			shakeVCounter += shakeVI * Time.deltaTime;
			verticalOffset = Mathf.Sin (shakeVCounter) * shakeV * shakeVScale;
		}
		if(shakeR > 0)
		{
			shakeR = Mathf.Clamp(shakeR - Time.deltaTime, 0, 1000);
			shakeRCounter1 += shakeRI1 * Time.deltaTime;
			shakeRCounter2 += shakeRI2 * Time.deltaTime;
			rumbleOffset = new Vector2(Mathf.Sin (shakeRCounter1) * shakeR * shakeRScale, Mathf.Sin (shakeRCounter2) * shakeR * shakeRScale);
		}
		
		SetLocalPosition();
	}
	
	protected void SetLocalPosition()
	{
		transform.localPosition = new Vector3(horizontalOffset + rumbleOffset.x, verticalOffset + rumbleOffset.y, zOffset);
	}
}
