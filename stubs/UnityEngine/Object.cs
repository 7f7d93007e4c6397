// Stand-in of Unity's Object: the base of everything the engine owns, with Unity's null rules
// (a destroyed object equals null and is false), Instantiate, Destroy and FindObjectsOfType.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A Component's name reads and writes its GameObject's name, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : _name; }
			set
			{
				if (this is Component)
				{
					((Component)this).gameObject.name = value;
				}
				else
				{
					_name = value;
				}
			}
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Only components are collected, so T = GameObject gives an empty array here, unlike
		/// Unity, which returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Engine.objects)
			{
				if (Engine.Alive(go))
				{
					foreach (Component c in go.components)
					{
						if (c is T)
						{
							found.Add((T)(Object)c);
						}
					}
				}
			}
			return found.ToArray();
		}
	}
}
