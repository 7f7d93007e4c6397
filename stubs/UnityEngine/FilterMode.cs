// Stand-in of Unity's FilterMode: how a texture would be sampled; only kept here.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}
}
