/*
 * Shows the victory screen: all texts are hidden first, then the winning player's index picks the
 * background colour, the line gradient and the text used as title, so every array needs an entry
 * at that index.
 */
using UnityEngine;

public class Victory : Intro
{
	
	public GameObject[] victoryTexts;
	public Color[] backgroundColours;
	public Camera backgroundCamera;
	public LineRenderer line;
	public Gradient[] lineColours;
	
	void Awake () 
	{
		for(int i=0; i<victoryTexts.Length; i++)
		{
			victoryTexts[i].gameObject.SetActive(false);
		}
		int winIndex = GameController.WinningPlayer;
		
		backgroundCamera.backgroundColor = backgroundColours[winIndex];
		line.colorGradient = lineColours[winIndex];
		
		title = victoryTexts[winIndex];
	}
}
