// Stand-in of Unity's Time: simulated time. Each frame is 1/60 s of real time; game time and
// deltaTime follow timeScale, realtimeSinceStartup does not.
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		internal static double realD;
		internal static float delta;

		public static float time
		{
			get { return (float)timeD; }
		}

		public static float deltaTime
		{
			get { return delta; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)realD; }
		}

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime = 0.02f;

		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			timeD = realD = 0;
			delta = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
