// Stand-in of Unity's Input: reads the stand-in keyboard that Engine.KeyDown/KeyUp press and
// release between frames; a press or release shows for exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> nextUp = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			nextDown.Clear();
			nextUp.Clear();
		}

		internal static void NextFrame()
		{
			down = nextDown;
			up = nextUp;
			nextDown = new HashSet<KeyCode>();
			nextUp = new HashSet<KeyCode>();
		}
	}
}
