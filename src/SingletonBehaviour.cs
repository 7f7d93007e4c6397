using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			return instance;
		}
	}

	// A destroyed instance counts as null, so this turns false once its scene has unloaded.
	public static bool HasInstance
	{
		get
		{
			return instance != null;
		}
	}

	public virtual void Awake()
	{
		instance = this as T;
	}
}
