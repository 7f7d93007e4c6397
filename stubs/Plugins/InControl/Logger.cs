/*
 * Stand-in of InControl's Logger: passes its messages to Unity's console.
 */
using UnityEngine;

namespace InControl
{
	public static class Logger
	{
		public static void LogError( string text )
		{
			Debug.LogError( text );
		}
	}
}
