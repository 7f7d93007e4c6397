// Stand-in of Unity UI's Text: keeps its string and colour and draws nothing.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text;
	}
}
