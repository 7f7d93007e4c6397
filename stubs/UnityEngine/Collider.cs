// Stand-in of Unity's Collider: a shape on an object that raycasts and overlap tests find while
// its object is active; bounds is its box in world space.
namespace UnityEngine
{
	public class Collider : Component
	{
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}
}
