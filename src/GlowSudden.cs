/*
 * Fades a sprite's colour towards zero over its life and then destroys the object. With grow set,
 * the size blends from the starting width to width times growScaleM; otherwise it shrinks towards
 * half the starting width. Each frame counts at most 0.0334 s of life.
 */
using UnityEngine;

public class GlowSudden : MonoBehaviour {

	protected SpriteSM sprite;
	protected float counter;

	public bool grow;
	public float life = 0.3f;
	protected float startLife = 0.2f;

	protected Color startColor = Color.white;
	protected float startSize = 20;
	public float growScaleM = 1;
	protected float growEndSize = 1;

	protected float t = 0.03f;

	void Awake() {
		sprite = GetComponent<SpriteSM>();
	}

	// Use this for initialization
	protected void Start () {
		startLife = life;

		startSize = sprite.width;
		startColor = sprite.color;

		growEndSize = startSize * growScaleM;
	}
	
	// Update is called once per frame
	void Update () {

		t = Mathf.Clamp(Time.deltaTime, 0, 0.0334f);

		life -= t;

		if (life < 0) {
			Destroy(gameObject);
			return;
		}

		float m = life / startLife;


		if (grow) {
			float inverseM = 1 - m;
			
			sprite.SetSize(startSize * m + growEndSize * inverseM, startSize * m + growEndSize * inverseM);
			sprite.SetColor(startColor * m);
		} else {
			sprite.SetColor(startColor * m);

			// Example: startSize 20 at m = 0.5 gives 10 + 5 = 15.
			float finalSize = startSize * 0.5f + startSize * m * 0.5f;
			sprite.SetSize(finalSize, finalSize);
		}

	}
}
