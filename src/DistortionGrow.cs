/*
 * The ring that EffectsController.CreateRingEffect puts at a point. It grows its scale by growSpeed
 * a second and destroys itself when its life runs out.
 */
using UnityEngine;

public class DistortionGrow : MonoBehaviour
{
	public float life = 0.3f;
	public float growSpeed = 4;

	void Update()
	{
		life -= Time.deltaTime;

		if (life <= 0)
		{
			Destroy(gameObject);
			return;
		}

		transform.localScale += Vector3.one * growSpeed * Time.deltaTime;
	}
}
