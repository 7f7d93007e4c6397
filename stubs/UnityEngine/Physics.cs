// Stand-in of Unity's Physics queries over the colliders of active objects: Raycast gives
// the nearest hit (a ray starting inside a box does not hit that box), OverlapSphere the
// colliders whose bounds come within the radius; both filter by layer mask.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static IEnumerable<Collider> Colliders(int layerMask)
		{
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				GameObject go = Engine.objects[i];
				if ((layerMask & (1 << go.layer)) != 0 && Engine.Alive(go))
				{
					foreach (Component c in go.components)
					{
						Collider collider = c as Collider;
						if (collider != null)
						{
							yield return collider;
						}
					}
				}
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { dir.x, dir.y, dir.z };
			float nearest = maxDistance;
			bool hit = false;
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float[] min = { b.min.x, b.min.y, b.min.z };
				float[] max = { b.max.x, b.max.y, b.max.z };
				// Slabs: the ray is inside the box from the last entry to the first exit.
				float enter = float.MinValue;
				float exit = float.MaxValue;
				for (int k = 0; k < 3; k++)
				{
					if (d[k] == 0f)
					{
						if (o[k] < min[k] || o[k] > max[k])
						{
							exit = float.MinValue;
						}
						continue;
					}
					float t1 = (min[k] - o[k]) / d[k];
					float t2 = (max[k] - o[k]) / d[k];
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (enter >= 0f && enter <= exit && enter <= nearest)
				{
					hitInfo = new RaycastHit { point = origin + dir * enter };
					nearest = enter;
					hit = true;
				}
			}
			return hit;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				if ((closest - position).sqrMagnitude <= radius * radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
