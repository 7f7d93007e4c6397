// Stand-in of Unity's MonoBehaviour: the base of the game's scripts. The engine calls their
// Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy by name; they run
// coroutines and invoke their own methods by name after a delay.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if (c.owner == this)
				{
					c.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingCall(this, methodName, Time.timeD + time));
		}
	}
}
