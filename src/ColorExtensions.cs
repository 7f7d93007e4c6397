/*
 * Extension methods for Color.
 */
using UnityEngine;

public static class ColorExtensions
{
	// A copy of the colour with alpha replaced.
	public static Color WithAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}
}
