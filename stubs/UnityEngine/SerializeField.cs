// Stand-in of Unity's SerializeField attribute: marks a private field as serialized, so Instantiate copies it.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
