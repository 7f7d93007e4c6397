// Stand-in of Unity's RaycastHit: where a ray met a collider.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
	}
}
