/*
 * Keeps a static roster of crowd members and makes those within 100 units of a point cheer, more
 * strongly when nearer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudienceController : MonoBehaviour {
	
	protected static List<AudienceMember> audience = new List<AudienceMember>();
	
	public static void RegisterAudienceMember(AudienceMember member)
	{
		audience.Add (member);
	}
	
	void Awake()
	{
		// Members register in Start, which Unity runs after the Awake calls of objects loaded with
		// them, so the reset here empties stale entries before the new ones arrive.
		audience = new List<AudienceMember>();
	}
	
	public static void DoSomethingCool(float x)
	{
		foreach(AudienceMember a in audience)
		{
			float dis = a.transform.position.x - x;
			if(Mathf.Abs(dis) < 100)
			{
				// Strength falls off linearly; a member 40 units away gets 1 − 0.4 = 0.6, so it
				// cheers with 0.8.
				float cheer = 1 -  (Mathf.Abs(dis) / 100);
				
				a.Cheer(x, 0.2f + cheer);
			}
		}
	}
	
	void Update () {
	
	}
}
