// Stand-in of Unity's Renderer: keeps its enabled flag and materials and draws nothing (public fields, so Instantiate copies them).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		public Material sharedMaterial;

		// As in Unity, the first read gives this renderer (and each clone of it) its own copy of the shared material.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && sharedMaterial.owner != this)
				{
					Material own = new Material(sharedMaterial);
					own.name = sharedMaterial.name + " (Instance)";
					own.owner = this;
					sharedMaterial = own;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}
}
