// Stand-in of Unity's Graphics: nothing is drawn, so Blit does nothing.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
		}
	}
}
