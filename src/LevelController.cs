/*
 * Holds per-level colours and distances, reachable through a static instance that Awake assigns.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	public static LevelController instance;

	public Color shadowColor;
	public Color dustColor;
	public Color vignetteColour;

	public float outOfBoundsDistance = 285f;
	public float groundHeight = -65f;

	void Awake () {
		instance = this;
	}

	// Update is called once per frame
	void Update () {
	}

	public static bool HasInstance () {
		return instance != null;
	}

	/// <summary>
	/// The static getters read instance directly, so HasInstance shows whether one has awoken.
	/// </summary>
	public static Color GetShadowColor () {
		return instance.shadowColor;
	}

	public static Color GetDustColor () {
		return instance.dustColor;
	}
}
