/*
 * Sways an object around its starting local position on two sine waves with a shared speed and
 * amplitude. Each wave's phase is seeded from the local x position plus a random offset.
 */
using UnityEngine;

public class LeavesRustle : MonoBehaviour {

	protected float sinCounterX;
	protected float sinCounterY;
	public float sinSpeed = 4;
	public float distance = 5;
	protected Vector3 localPosition;
	public float xOffsetM = .1f;

	// Use this for initialization
	void Start () {
		localPosition = transform.localPosition;
		sinCounterX = Random.value * 0.2f + localPosition.x * xOffsetM;
		// Y gets up to 3 radians of random phase, against 0.2 for x, so the motion traces a loop
		// rather than a straight diagonal.
		sinCounterY = Random.value * 3f + localPosition.x * xOffsetM;
	}
	
	// Update is called once per frame
	void Update () {
		sinCounterX += Time.deltaTime * sinSpeed;
		sinCounterY += Time.deltaTime * sinSpeed;
		transform.localPosition = new Vector3(localPosition.x + distance * Mathf.Sin (sinCounterX), 
			localPosition.y + distance * Mathf.Sin (sinCounterY), localPosition.z);
	}
}
