// Stand-in of Unity's Sprite: a blank sprite asset; a host makes one with `new Sprite { name = "..." }`.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
