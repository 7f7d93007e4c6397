// Stand-in of Unity's Material: keeps its shader, main texture and float properties.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		// The renderer whose own copy this is (see Renderer.material).
		internal Renderer owner;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
			name = source.name;
		}

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}
}
