// Stand-in of Unity's MeshRenderer: the plain renderer that sprite objects carry; keeps state, draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
