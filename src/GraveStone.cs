/*
 * Drops a gravestone from 1350 units above where it was placed, and on landing shakes the screen
 * and plays a gong. While it is close to landing or has just landed, it exposes itself through the
 * shared static activeGrave. Start hides the object, so Update only runs once something enables it
 * again.
 */
using UnityEngine;

public class GraveStone : MonoBehaviour {
	
	public SoundHolder soundHolder;

	protected float startY;
	public static GraveStone activeGrave;
	protected float activeCounter;
	public bool changeLowerLeftPixelOnLand = true;
	
	void Start () {
		startY = transform.position.y;
		transform.position += Vector3.up * 1350;
		gameObject.SetActive (false);
		// activeGrave is static, so the Start of any gravestone clears it for all of them.
		activeGrave = null;
	}
	
	void OnEnable () {
	
	}
	
	void Update () {
		if (transform.position.y > startY) {
			// It falls at 700 units per second, so the 1350-unit drop takes about 1.93 seconds.
			transform.position = new Vector3 (transform.position.x, transform.position.y - 700 * Time.deltaTime, transform.position.z);
			if (transform.position.y <= startY) {
				transform.position = new Vector3 (transform.position.x, startY, transform.position.z);
				ScreenShake.Shake (ScreenShakeType.Down, 20);
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.deathGongSounds, 1, transform.position, .9f);
				if (changeLowerLeftPixelOnLand) {
					SpriteSM sprite = GetComponent<SpriteSM> ();
					sprite.SetLowerLeftPixel (new Vector2 (sprite.lowerLeftPixel.x, sprite.lowerLeftPixel.y * 2));
				}
				// activeGrave stays set from 500 units above the rest height until 0.4 seconds
				// after landing.
				activeCounter = .4f;
			} else if (transform.position.y < startY + 500) {
				activeGrave = this;
			}
		}
		if (activeCounter > 0) {
			activeCounter -= Time.deltaTime;
			if (activeCounter <= 0) {
				activeGrave = null;
			}
		}
	}
}
