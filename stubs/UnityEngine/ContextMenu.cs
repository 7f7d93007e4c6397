// Stand-in of Unity's ContextMenu attribute: an editor menu entry with no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
