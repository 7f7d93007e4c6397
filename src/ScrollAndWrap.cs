/*
 * Scrolls the inherited originalPos along x at _scrollSpeed units per second. Once it leaves the
 * range from -_wrapDistance to _wrapDistance, it jumps to the opposite edge.
 */
using UnityEngine;

public class ScrollAndWrap : ParallaxFollow
{
    [SerializeField]
    private float _scrollSpeed;

    [SerializeField]
    private float _wrapDistance;

    private void Update()
    {
        originalPos += new Vector3(_scrollSpeed * Time.deltaTime, 0, 0);

        if (originalPos.x > _wrapDistance)
        {
            originalPos.x = -_wrapDistance;
        }

        if (originalPos.x < -_wrapDistance)
        {
            originalPos.x = _wrapDistance;
        }
    }
}
