// Stand-in of Unity's Shader: a named shader and the global shader textures, kept and never drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Texture> globalTextures = new Dictionary<string, Texture>();

		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
			globalTextures[name] = value;
		}

		public static Texture GetGlobalTexture(string name)
		{
			Texture value;
			globalTextures.TryGetValue(name, out value);
			return value;
		}
	}
}
