// Stand-in of Unity's Gradient: a colour gradient asset that the game only hands to a LineRenderer; it holds no keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public class Gradient
	{
	}
}
