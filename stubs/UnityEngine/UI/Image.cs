// Stand-in of Unity UI's Image: keeps its sprite and colour and draws nothing.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
