/*
 * Stand-in of the Standard Assets image effect Vignetting: keeps the colour of the darkened screen
 * edges. It draws nothing.
 */
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public Color vignetteColor = Color.black;
}
