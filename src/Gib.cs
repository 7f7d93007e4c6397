/*
 * Gives this piece another gib's shared material and the same sprite pixel region, size and pixel
 * dimensions, so it takes on that gib's look.
 */
using UnityEngine;

public class Gib : Shrapnel {

	public void CopyGib(Gib gib) {
		GetComponent<Renderer>().sharedMaterial = gib.GetComponent<Renderer>().sharedMaterial;
		
		SpriteSM gibSprite = gib.GetSprite();
		sprite.SetLowerLeftPixel(gibSprite.lowerLeftPixel);
		sprite.SetSize(gibSprite.width, gibSprite.height);
		sprite.SetPixelDimensions(gibSprite.pixelDimensions);
	}
	
	public SpriteSM GetSprite() {
		return sprite;
	}
}
