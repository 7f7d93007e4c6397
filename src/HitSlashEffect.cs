/*
 * Stretches a slash streak and slides it along its local x axis, by game time or by real time.
 * Life counts down; with fadeOut it then counts back up at double rate until it passes its start
 * value, and the object is destroyed.
 */
using UnityEngine;

public class HitSlashEffect : MonoBehaviour {
	
	private float x, y;
	private Vector2 direction;
	
	public float startScale, curScale, endScale, life, speed;
	public bool fadeOut;
	private float startLife;
	public bool useRealTime;
	
	private bool fadingOut;
	private float lastRT;
	
	// Use this for initialization
	void Start () {
		startLife = life;
		lastRT = Time.realtimeSinceStartup;

		// Steps back half the distance covered over the full life, so the streak's path is centred
		// on its spawn point.
		transform.Translate(-speed * startLife / 2, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		float t = useRealTime ? Time.realtimeSinceStartup - lastRT : Time.deltaTime;
		lastRT = Time.realtimeSinceStartup;
		
		life += (fadingOut ? t * 2 : -t);
		
		if (life < 0) {
			
			if (!fadeOut) {
				Destroy(gameObject);
			}else{
				fadingOut = true;
			}
		}
		if (life > startLife && fadingOut) {
			Destroy(gameObject);
		}
		
		float scale = Mathf.Clamp((startLife - life) / startLife, 0, 0.8f);
		
		transform.localScale = new Vector3(endScale * scale ,scale * 10, 1);
		
		transform.Translate(t * speed, 0, 0);
	}
}
