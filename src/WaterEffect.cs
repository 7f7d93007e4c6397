/*
 * On each rendered frame, copies the camera image into a downsampled, point-filtered texture
 * published globally as _ReflectionTexture, then passes the image through unchanged.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour
{
    [SerializeField]
    [Range(0, 6)]
    private int _downSample;

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // Both dimensions are divided by 2^_downSample, so 1920 by 1080 at 2 becomes 480 by 270.
        RenderTexture tempTexture = RenderTexture.GetTemporary(src.width / Mathf.FloorToInt(Mathf.Pow(2, _downSample)), src.height / Mathf.FloorToInt(Mathf.Pow(2, _downSample)));
        tempTexture.filterMode = FilterMode.Point;

        Graphics.Blit(src, tempTexture);

        Shader.SetGlobalTexture("_ReflectionTexture", tempTexture);
        RenderTexture.ReleaseTemporary(tempTexture);

        Graphics.Blit(src, dest);
    }
}
