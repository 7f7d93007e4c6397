using UnityEngine;

// Every keyboard read of the game goes through here.
public static class Keyboard
{
	public static bool GetKey(KeyCode key)
	{
		return Input.GetKey(key);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return Input.GetKeyUp(key);
	}
}
