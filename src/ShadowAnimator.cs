/*
 * Steps through sprites one frame per IncreaseFrame call, wrapping with modulo; nothing advances
 * it by itself, and an empty array throws.
 */
using UnityEngine;

public class ShadowAnimator : MonoBehaviour
{
    public Sprite[] sprites;
    protected SpriteRenderer spriteRenderer;
    protected int frame;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void IncreaseFrame()
    {
        frame++;
        spriteRenderer.sprite = sprites[frame % sprites.Length];
    }
}
