/*
 * An animated puff of smoke, flame, dust or blood. Its frames lie in a row of its SpriteSM's sheet,
 * starting at the sprite's lower-left pixel and one pixel width apart; it shows the next one every
 * frameRate seconds, moves by its velocity, and destroys itself after the last of its frames.
 * Delay hides it (through its renderer) and holds it still for that many seconds first.
 */
using UnityEngine;

public class Puff : MonoBehaviour
{
	public float frameRate = 0.0334f;
	public int frames = 8;

	protected SpriteSM sprite;
	protected Vector2 lowerLeftPixel;
	protected Vector3 startScale;
	protected Vector3 velocity;
	protected int frame;
	protected float counter;
	protected float delay;

	void Awake()
	{
		sprite = GetComponent<SpriteSM>();
		lowerLeftPixel = sprite.lowerLeftPixel;
		startScale = transform.localScale;
	}

	// Starts over from the first frame with the prefab's frame rate.
	public void Restart(Puff prefab)
	{
		frameRate = prefab.frameRate;
		frame = 0;
		counter = 0;
		SetFrame();
	}

	public void SetVelocity(Vector3 velocity)
	{
		this.velocity = velocity;
	}

	public void SetColor(Color color)
	{
		sprite.SetColor(color);
	}

	public void Delay(float delay)
	{
		this.delay = delay;
		GetComponent<Renderer>().enabled = false;
	}

	// Scales the puff from its size when it woke.
	public void SetScale(float scaleM)
	{
		transform.localScale = startScale * scaleM;
	}

	protected void SetFrame()
	{
		sprite.SetLowerLeftPixel(new Vector2(lowerLeftPixel.x + frame * sprite.pixelDimensions.x, lowerLeftPixel.y));
	}

	void Update()
	{
		float t = Time.deltaTime;

		if (delay > 0)
		{
			delay -= t;
			if (delay > 0)
			{
				return;
			}
			GetComponent<Renderer>().enabled = true;
		}

		transform.position += velocity * t;

		counter += t;
		if (counter >= frameRate)
		{
			counter -= frameRate;
			frame++;
			if (frame >= frames)
			{
				Destroy(gameObject);
				return;
			}
			SetFrame();
		}
	}
}
