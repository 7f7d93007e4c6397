// Stand-in of Unity's Scene: the loaded scene, known by its name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string _name;

		internal Scene(string name)
		{
			_name = name;
		}

		public string name
		{
			get { return _name; }
		}
	}
}
