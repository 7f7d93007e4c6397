/*
 * Scrolls the sprite's texture vertically by moving its lower-left pixel yScrollSpeed units per
 * second, which decreases y by 8 per second by default.
 */
using UnityEngine;

public class ScrollSprite : MonoBehaviour
{
    protected SpriteSM sprite;
    public float yScrollSpeed = -8;

    void Start()
    {
        sprite = GetComponent<SpriteSM>();
    }

    void Update()
    {
        sprite.SetLowerLeftPixel(new Vector2(sprite.lowerLeftPixel.x, sprite.lowerLeftPixel.y + yScrollSpeed * Time.deltaTime));
    }
}
