// Stand-in of Unity's Behaviour: a component that can be enabled and disabled; a script gets
// OnEnable/OnDisable when that changes on an active object.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					Engine.EnabledChanged(this);
				}
			}
		}
	}
}
