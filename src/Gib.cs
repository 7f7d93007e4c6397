/*
 * Gives this piece another gib's shared material and the same sprite pixel region, size and pixel
 * dimensions, so it takes on that gib's look.
 */
using UnityEngine;

public class Gib : Shrapnel {

	public void CopyGib(Gib gib) {
		GetComponent<Renderer>().sharedMaterial = gib.GetComponent<Renderer>().sharedMaterial;
		
		SpriteSM _sprite = gib.GetSprite();
		sprite.SetLowerLeftPixel(_sprite.lowerLeftPixel);
		sprite.SetSize(_sprite.width, _sprite.height);
		sprite.SetPixelDimensions(_sprite.pixelDimensions);
	}
	
	public SpriteSM GetSprite() {
		return sprite;
	}
}
