// Stand-in of Unity's GameObject: a named, layered, tagged holder of components in the scene,
// active or not, whose Transform places it in the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Construction registers the object in Engine.objects and attaches its Transform; component
	/// searches keep list order, go depth-first through children and skip inactive subtrees unless
	/// asked, and GetComponents is internal here, unlike Unity's public one.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		internal bool keep;
		readonly Transform _transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			_transform = (Transform)Engine.Attach(this, new Transform());
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivityChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.Attach(this, (Component)Activator.CreateInstance(typeof(T), true));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		internal T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go._transform.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default(T);
		}
	}
}
