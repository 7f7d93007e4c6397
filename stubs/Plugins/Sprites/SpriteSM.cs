/*
 * Stand-in of the sprite package's sprite component: a quad showing the region of its material's
 * texture that starts at lowerLeftPixel and spans pixelDimensions, drawn width by height units,
 * tinted by color and moved by offset. It keeps that state and draws nothing, so recalculating the
 * texture or the UVs changes nothing.
 */
using UnityEngine;

public class SpriteSM : MonoBehaviour
{
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;
	public float width;
	public float height;
	public Color color = Color.white;
	public Vector3 offset;

	public void SetLowerLeftPixel( Vector2 lowerLeftPixel )
	{
		this.lowerLeftPixel = lowerLeftPixel;
	}

	public void SetPixelDimensions( Vector2 pixelDimensions )
	{
		this.pixelDimensions = pixelDimensions;
	}

	public void SetSize( float width, float height )
	{
		this.width = width;
		this.height = height;
	}

	public void SetColor( Color color )
	{
		this.color = color;
	}

	public void SetOffset( Vector3 offset )
	{
		this.offset = offset;
	}

	public void RecalcTexture()
	{
	}

	public void UpdateUVs()
	{
	}
}
