/*
 * A piece of debris (spark, stone, gib or blood drop) that EffectsController flings. Launch places
 * it with a velocity and a life; each frame it falls under gravity, bounces off colliders on the
 * Ground layer (losing half its speed), ages, and is destroyed when its life runs out. The frame
 * step t is clamped to 0.0334 s. ShrapnelTrail overrides these steps.
 */
using UnityEngine;

public class Shrapnel : MonoBehaviour
{
	public float size = 1;

	protected float x, y, xI, yI;
	protected float t = 0.0334f;
	protected float life, startLife;
	protected bool stopMoving;
	protected SpriteSM sprite;

	protected virtual void Awake()
	{
		sprite = GetComponent<SpriteSM>();
	}

	protected virtual void Update()
	{
		t = Mathf.Clamp(Time.deltaTime, 0, 0.0334f);

		RunMovement();
		RunLife();
		SetPosition();
	}

	public virtual void Launch(float x, float y, float xI, float yI)
	{
		Launch(x, y, xI, yI, 1);
	}

	public virtual void Launch(float x, float y, float xI, float yI, float lifeM)
	{
		this.x = x;
		this.y = y;
		this.xI = xI;
		this.yI = yI;
		stopMoving = false;

		SetupLife(lifeM);
		SetPosition();
	}

	// One second plus two per unit of lifeM: a plain launch lives 3 s.
	protected virtual void SetupLife(float lifeM)
	{
		life = 1 + lifeM * 2;
		startLife = life;
	}

	// The rays start one unit above the piece, so a piece resting on the ground still finds it.
	protected virtual void RunMovement()
	{
		if (stopMoving)
		{
			return;
		}

		yI -= 500 * t;

		RaycastHit raycastHit;
		int groundLayer = 1 << LayerMask.NameToLayer("Ground");

		if (xI != 0 && Physics.Raycast(new Vector3(x, y + 1, 0), xI > 0 ? Vector3.right : Vector3.left, out raycastHit, Mathf.Abs(xI * t), groundLayer))
		{
			Bounce(true, false);
		}
		else
		{
			x += xI * t;
		}

		if (yI < 0 && Physics.Raycast(new Vector3(x, y + 1, 0), Vector3.down, out raycastHit, 1 - yI * t, groundLayer))
		{
			y = raycastHit.point.y;
			Bounce(false, true);
		}
		else
		{
			y += yI * t;
		}
	}

	protected virtual void Bounce(bool bounceX, bool bounceY)
	{
		if (bounceX)
		{
			xI *= -0.5f;
		}
		if (bounceY)
		{
			yI *= -0.5f;
			xI *= 0.8f;
		}
	}

	protected virtual void RunLife()
	{
		life -= t;

		if (life <= 0)
		{
			Death();
		}
	}

	protected virtual void Death()
	{
		Destroy(gameObject);
	}

	protected virtual void SetPosition()
	{
		transform.position = new Vector3(x, y, transform.position.z);
	}
}
