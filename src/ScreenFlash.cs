/*
 * Flash sets the colour effect's blend to m and enables it. On every later frame the blend falls
 * by flashDecrease per second until it reaches zero and the effect is disabled. The decay is
 * skipped on the frame of a Flash call, so calling it every frame holds the flash steady.
 */
using UnityEngine;

public class ScreenFlash : MonoBehaviour {

	private static ScreenFlash instance;
	public AmplifyColorEffect effectScript;

	protected float colorM;
	protected bool flashedThisFrame;

	public float flashDecrease = 9;

	void Awake() {
		instance = this;
	}

	public static void Flash(float m) {
		// Calls made before any ScreenFlash has run Awake do nothing.
		if (!instance) return;

		instance.colorM = m;
		instance.effectScript.BlendAmount = instance.colorM;
		instance.flashedThisFrame = true;

		instance.effectScript.enabled = true;
	}

	void Update() {

		if (flashedThisFrame) {
			flashedThisFrame = false;
		}else{
			if (colorM > 0) {
				
				colorM -= Time.deltaTime * flashDecrease;
				
				if (colorM <= 0) {
					colorM = 0;
					effectScript.enabled = false;
				}else{
					effectScript.BlendAmount = colorM;
				}
			}
		}
	}
}
