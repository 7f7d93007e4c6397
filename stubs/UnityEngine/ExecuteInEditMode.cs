// Stand-in of Unity's ExecuteInEditMode attribute: there is no editor here, so it has no effect.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
