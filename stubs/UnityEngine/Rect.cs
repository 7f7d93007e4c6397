// Stand-in of Unity's Rect: the game only keeps arrays of them (TextureAnim's frame UVs), so it holds nothing.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
	}
}
