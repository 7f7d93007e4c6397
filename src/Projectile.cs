using UnityEngine;

// Flies from where it is fired by its velocity and removes itself at the end of its life.
public class Projectile : MonoBehaviour
{
	public float life = 2;

	protected float x;
	protected float y;
	protected float xI;
	protected float yI;
	protected int playerNum;

	public virtual void Fire(float x, float y, float xI, float yI, int playerNum)
	{
		this.x = x;
		this.y = y;
		this.xI = xI;
		this.yI = yI;
		this.playerNum = playerNum;
		transform.position = new Vector3(x, y, 0);
	}

	protected virtual void Update()
	{
		x += xI * Time.deltaTime;
		y += yI * Time.deltaTime;
		transform.position = new Vector3(x, y, 0);

		life -= Time.deltaTime;
		if (life <= 0)
		{
			Destroy(gameObject);
		}
	}
}
