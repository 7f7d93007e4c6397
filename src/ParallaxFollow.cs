using UnityEngine;

// Keeps the object at its starting place plus a share of the main camera's position, so it seems
// to lie further back than the stage.
public class ParallaxFollow : MonoBehaviour
{
	public float followAmount = .5f;

	protected Vector3 originalPos;

	void Awake()
	{
		originalPos = transform.position;
	}

	void LateUpdate()
	{
		var cameraPos = Camera.main.transform.position;
		transform.position = originalPos + new Vector3(cameraPos.x * followAmount, cameraPos.y * followAmount, 0);
	}
}
