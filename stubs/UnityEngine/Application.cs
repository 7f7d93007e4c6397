// Stand-in of Unity's Application: a Linux player that is playing; Quit asks the start to end
// the run, LoadLevel loads a scene at the end of the frame.
namespace UnityEngine
{
	public static class Application
	{
		public static bool quitRequested;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}
	}
}
