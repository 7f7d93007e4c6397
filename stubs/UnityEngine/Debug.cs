// Stand-in of Unity's Debug: log lines go to Engine.Output; drawing lines draws nothing.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Output(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
