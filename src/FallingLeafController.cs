/*
 * Holds the static sway counters and height limits that every FallingLeaf reads, and copies the
 * inspector heights into the statics on Awake. Update advances both counters each frame.
 * GetRandomSpawnPosition picks a random child transform when an instance exists; otherwise it
 * falls back to a random x from -300 to 150 at leafStartHeight.
 */
using UnityEngine;

public class FallingLeafController : MonoBehaviour {
	
	public static float sinCounterX;
	public static float sinCounterY;
	public float sinXSpeed = 4;
	public float sinYSpeed = 4;

	public static FallingLeafController instance;

	public static float leafStartHeight = 40;
	public static float leafGroundHeight = 40;

	public float setLeafStartHeight = 50;
	public float setLeafGroundHeight = 50;
	
	protected Transform[] spawnPoints;
	
	void Awake () {
		instance = this;
		
		sinCounterX = Random.value * 2;
		sinCounterY = Random.value * 3;

		leafStartHeight = setLeafStartHeight;
		leafGroundHeight = setLeafGroundHeight;

		// GetComponentsInChildren includes this object's own transform, so the controller's
		// position is also a spawn point.
		spawnPoints = GetComponentsInChildren<Transform>();

	}

	public static Vector3 GetRandomSpawnPosition() {
		
		if (instance != null) {
			return instance.spawnPoints[Random.Range(0, instance.spawnPoints.Length)].position;
		}
		
		return new Vector3(-300 + Random.value * 450, leafStartHeight, -1);
		
	}
	
		// Update is called once per frame
	void Update () {
		
		sinCounterX += sinXSpeed * Time.deltaTime;
		sinCounterY += sinYSpeed * Time.deltaTime;
	}
}
