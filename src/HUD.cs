/*
 * Holds inspector references to two pairs of health and temporary-health bar sprites and a UI
 * camera; its Start and LateUpdate callbacks do nothing.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	public SpriteSM healthBar1;
	public SpriteSM healthBar2;
	public SpriteSM tempHealthBar1;
	public SpriteSM tempHealthBar2;
	protected float hero1Health = 0;
	protected float hero2Health = 0;
	protected float hero1TempHealth = 0;
	protected float hero2TempHealth = 0;
	public Camera uiCamera;
	
	void Start () {
	
	}
	
	void LateUpdate () {
		
	}
}
