// Stand-in of Unity's Texture: the base of textures, with a size and no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}
}
