/*
 * Stand-in of Amplify Color's camera effect: keeps how far the colour grading is blended in
 * (BlendAmount) and, as a behaviour, whether it is enabled. It draws nothing.
 */
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	public float BlendAmount;
}
