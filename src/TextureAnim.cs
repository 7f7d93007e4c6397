/*
 * Serializable lets Unity save and show an animation's frames, rate, looping and end action.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureAnim
{
	public string			name;
	public Texture2D[]		frames;
	public float			framerate = 15f;
	public int				loopCycles;
	public bool				loopReverse;
	public UVAnimation.ANIM_END_ACTION	onAnimEnd;
	
	/// <summary>
	/// Hidden from the Inspector but still serialized.
	/// </summary>
	[HideInInspector]
	public Rect[]			frameUVs;
}
