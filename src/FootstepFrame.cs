/*
 * Calls Footstep on the parent Punchy each time this object is enabled.
 */
using UnityEngine;

public class FootstepFrame : MonoBehaviour
{

	void OnEnable()
	{
		Punchy punchy = GetComponentInParent<Punchy>();
		punchy.Footstep();
	}

}
