// Stand-in of Unity's LayerMask: a set of layers as bits, and the project's fixed layer table.
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Ground", "Ladder", "Platform", "MiddleGround", "HurtBox", "DefenceBox", "PreparedBox", "HonourBox"
		};

		int mask;

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.mask = intVal;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(names, layerName);
		}
	}
}
