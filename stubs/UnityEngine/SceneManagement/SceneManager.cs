// Stand-in of Unity's SceneManager: loads a scene by name at the end of the frame, through the
// builder that the start registered with Engine.RegisterScene, and names the active scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene(Engine.sceneName);
		}
	}
}
