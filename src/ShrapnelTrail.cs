/*
 * Adds a fading LineRenderer trail to a Shrapnel piece. Each Update splits the frame into movement
 * substeps and records a timestamped point after each, then redraws the line, ages life and trims
 * points older than a window that shrinks with remaining life. The piece bounces only while more
 * than 60% of its life remains, then stops, and it is destroyed once life falls below minus its
 * starting value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShrapnelTrail : Shrapnel
{
	protected List<Vector3> trailPoints = new List<Vector3>();
	protected List<float> timePoints = new List<float>();
	protected LineRenderer trail;
	
	public float trailTime = 0.3f;
	protected float minDist = 0.3f; 
	protected float pointDistance = 0.6f;
	public bool forceMaxLength;
	public float maxLength = 8;
	
	protected override void Awake()
	{
		trail = GetComponent<LineRenderer>();
	}
	
	public override void Launch(float x, float y, float xI, float yI)
	{
		trailPoints.Clear();
		timePoints.Clear();
		
		base.Launch(x, y, xI, yI);
	}
	
	protected override void Update()
	{
		float trueT = Mathf.Clamp(Time.deltaTime, 0f, 0.0334f);
		float trueXI = trueT * xI;
		float trueYI = trueT * yI;
			
		// Substeps keep points about pointDistance apart, rounded up to whole steps. With xI 60 and a
		// 0.02 s frame, trueXI is 1.2 and pts is 2, so two 0.01 s steps run, stamped Time.time minus
		// 0.01 and Time.time.
		float pts = Mathf.Ceil(Mathf.Max(trueXI/(pointDistance), trueYI/(pointDistance)));
		if(pts < 1) pts = 1;
		t = trueT/pts;
		for (float i = pts-1; i >= 0; i--)
		{
			RunMovement();
			AddTrailPoint(Time.time - (t * i));
		}
		// t is restored to the whole frame so that RunLife ages life by the full step.
		t = trueT;
		
		DrawTrail();
		
		RunLife();
		SetPosition();
	}
	
	protected override void SetupLife(float lifeM)
	{
		life = (2 + UnityEngine.Random.value) * lifeM;
		startLife = life;
	}
	
	protected void AddTrailPoint(float time)
	{
		trailPoints.Add(new Vector3(x, y, -7f));
		timePoints.Add(time);
	}
	
	protected override void Bounce(bool bounceX, bool bounceY)
	{
		if(life > startLife * 0.6f)
		{
			base.Bounce(bounceX, bounceY);
		}
		else
		{
			xI = yI = 0;
			stopMoving = true;
		}
	}
	
	protected void DrawTrail()
	{
		trail.SetVertexCount(trailPoints.Count);
		
		for(int i = 0; i < trailPoints.Count; i++)
			trail.SetPosition(i, trailPoints[i]);
		
		if(trailPoints.Count < 2)
			trail.enabled = false;
		else
			trail.enabled = true;
	}
	
	protected override void Death()
	{
		if(life < -startLife)
		{
			Destroy(gameObject);
		}
		else
		{
			stopMoving = true;
			
			float trueLife = Time.time - timePoints[0];
			if(trueLife < life)
				life = trueLife;
		}
	}
	
	protected override void RunLife()
	{
		life -= t;
		
		if(life <= 0) Death();
		
		// As life reaches zero the window reaches zero, leaving only the newest point.
		while(timePoints.Count > 1 && Time.time - timePoints[0] > trailTime * (life/startLife))
		{
			trailPoints.RemoveAt(0);
			timePoints.RemoveAt(0);
		}
		
		if(forceMaxLength && trailPoints.Count > 2)
		{
			float l = (trailPoints[0] - trailPoints[trailPoints.Count-1]).magnitude;
			while(l > maxLength && trailPoints.Count > 2)
			{
				trailPoints.RemoveAt(0);
				timePoints.RemoveAt(0);
				
				l = (trailPoints[0] - trailPoints[trailPoints.Count-1]).magnitude;
			}
		}
	}
}
