/*
 * Moves the camera each frame towards the average position of the living players, optionally
 * weighted towards the active grave. It sets the orthographic size from how far apart the players
 * are horizontally. Zoom and position are eased with Lerp scaled by Time.deltaTime, and the target
 * is clamped so the view stays inside the arena rectangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour
{
	protected Character hero;
	public bool followGraves;
	
	public static List<Renderer> edgeRenderers = new List<Renderer>();
	
	public float maxArenaX = 500;
	public float minArenaX = -500;
	
	public float minArenaY = -150;
	public float maxArenaY = 150;
	
	public float yOffset = 16;
	public float yMovementM = 1;
	
	public float zoomSpeed = 5;
	public FloatRange zoomRange = new FloatRange(100f, 130f);
	public FloatRange zoomDistanceRange = new FloatRange(250f, 400f);
	
	private float currentZoom;
	private float targetZoom;
	
	void Start()
	{
		GetComponentInChildren<Vignetting>().vignetteColor = LevelController.instance.vignetteColour;
	}
	
	void Update()
	{
		Vector3 averagePosition = Vector3.zero;
		
		// Infinite starting values let the first living hero set both; the spread is only used
		// once at least one hero is counted.
		float minX = float.PositiveInfinity;
		float maxX = float.NegativeInfinity;
		
		int heroCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (GameController.IsPlayerPlaying(i) && HeroController.heroes[i].health > 0)
			{
				heroCount++;
				Transform tf = HeroController.heroes[i].transform;
				averagePosition.x += tf.position.x;
				// The offset is added per hero, so after dividing it shifts the average by exactly
				// yOffset.
				averagePosition.y += tf.position.y * yMovementM + yOffset;
				averagePosition.z += tf.position.z;
				
				if (tf.position.x < minX)
				{
					minX = tf.position.x;
				}
				
				if (tf.position.x > maxX)
				{
					maxX = tf.position.x;
				}
			}
		}
		
		
		if (heroCount > 0)
		{
			averagePosition /= heroCount;
			
			if (followGraves && GraveStone.activeGrave != null)
			{
				Vector3 gravePosition = GraveStone.activeGrave.transform.position;
				gravePosition.y = 0;
				
				// The grave counts twice against the heroes' average, e.g. heroes at x 30 and
				// grave at x 90 give 70.
				averagePosition += gravePosition * 2;
				averagePosition /= 3;
			}
			
			// The players' horizontal spread, as a proportion within zoomDistanceRange, times the
			// length of zoomRange.
			targetZoom = zoomDistanceRange.GetProportion(maxX - minX) * zoomRange.Length;
			
			currentZoom = Mathf.Lerp(currentZoom, targetZoom, Time.deltaTime * zoomSpeed);
			Camera.main.orthographicSize = zoomRange.Min + currentZoom;
			
			// Half the visible width, e.g. size 100 with aspect 1.6 gives 160, so x stays between
			// -340 and 340 in the default arena.
			float halfScreen = Camera.main.orthographicSize * Camera.main.aspect;
			
			//Keep to arena boundaries
			if (averagePosition.x > maxArenaX - halfScreen)
			{
				averagePosition.x = maxArenaX - halfScreen;
			}
			
			if (averagePosition.x < minArenaX + halfScreen)
			{
				averagePosition.x = minArenaX + halfScreen;
			}
			
			if (averagePosition.y - Camera.main.orthographicSize < minArenaY)
			{
				averagePosition.y = minArenaY + Camera.main.orthographicSize;
			}
			
			if (averagePosition.y + Camera.main.orthographicSize > maxArenaY)
			{
				averagePosition.y = maxArenaY - Camera.main.orthographicSize;
			}
			
			Vector3 nextPos = Vector3.zero;
			
			if (heroCount > 1)
			{
				nextPos = Vector3.Lerp(transform.position, averagePosition, Time.deltaTime * 4);
			}
			else
			{
				nextPos = Vector3.Lerp(transform.position, averagePosition, Time.deltaTime * 4);
			}
			
			// The eased position can lag outside the clamped target while the zoom changes.
			nextPos.x = Mathf.Clamp(nextPos.x, minArenaX + halfScreen, maxArenaX - halfScreen);
			
			transform.position = nextPos;
		}
	}
	
	public void RegisterEdgeRenderers(Renderer newEdge)
	{
		edgeRenderers.Add(newEdge);
	}
}
