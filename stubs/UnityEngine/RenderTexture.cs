// Stand-in of Unity's RenderTexture: a blank render target of a given size; temporary ones are plain new ones.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture GetTemporary(int width, int height)
		{
			return new RenderTexture(width, height, 0);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}
}
