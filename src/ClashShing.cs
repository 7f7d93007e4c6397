/*
 * The flash that EffectsController.CreateClashEffect puts where two blades meet. It shrinks from
 * its starting scale over its life and then destroys itself.
 */
using UnityEngine;

public class ClashShing : MonoBehaviour
{
	public float life = 0.2f;

	protected float startLife;
	protected Vector3 startScale;

	void Start()
	{
		startLife = life;
		startScale = transform.localScale;
	}

	void Update()
	{
		life -= Time.deltaTime;

		if (life <= 0)
		{
			Destroy(gameObject);
			return;
		}

		transform.localScale = startScale * (life / startLife);
	}
}
