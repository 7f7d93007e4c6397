// Stand-in of Unity's WaitForSecondsRealtime: a coroutine waits this many seconds of real time,
// whatever Time.timeScale is.
namespace UnityEngine
{
	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}
}
