// Stand-in of Unity UI's Graphic: the base of Image and Text, keeping the colour it would draw with.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
