/*
 * Animates a leaf by stepping through its sprite frames on a fixed time step and turning it a
 * further 90 degrees clockwise each time the frames wrap. It moves by a randomised velocity plus a
 * sine sway driven by counters shared on FallingLeafController. Once below the controller's ground
 * height it is moved to one of that controller's spawn positions, so leaves are recycled rather
 * than destroyed.
 */
using UnityEngine;

public class FallingLeaf : MonoBehaviour {

	protected SpriteRenderer spriteRenderer;

	public Sprite[] sprites;
	protected int frame;

	protected int rotationCount;

	protected float frameCounter;
	public float frameRate = 0.0334f;
	public Vector3 velocity = new Vector3(60, -45, 0);

	public float windSwayAmount = 25;

	// Use this for initialization
	void Start () {

		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = sprites[0];

		frame = Random.Range(0, sprites.Length);
		rotationCount = Random.Range(0, 4);

		// Scales speed by a random factor from 0.8 to 1.2, so the default (60, -45) lands between
		// (48, -36) and (72, -54).
		velocity *= (0.8f + Random.value * 0.4f);
	}
	
	// Update is called once per frame
	void Update () {

		// Clamping stops a long frame from skipping more than one animation step.
		frameCounter += Mathf.Clamp(Time.deltaTime, 0, 0.0334f);

		if (frameCounter > frameRate) {
			frameCounter -= frameRate;

			frame ++;
			if (frame >= sprites.Length) {
				frame = 0;

				rotationCount ++;

				transform.localEulerAngles = new Vector3(0, 0, rotationCount * -90);
			}

			spriteRenderer.sprite = sprites[frame];
		}


		transform.position += new Vector3(velocity.x + Mathf.Sin(FallingLeafController.sinCounterX + transform.position.x * 0.03f) * windSwayAmount, velocity.y + Mathf.Sin(FallingLeafController.sinCounterY + transform.position.x * 0.03f) * windSwayAmount, 0) * Time.deltaTime;

		if (transform.position.y < FallingLeafController.leafGroundHeight) {
			transform.position = FallingLeafController.GetRandomSpawnPosition();
		}
	}
}
