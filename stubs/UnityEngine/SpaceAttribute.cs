// Stand-in of Unity's Space attribute: an editor layout hint with no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
	}
}
