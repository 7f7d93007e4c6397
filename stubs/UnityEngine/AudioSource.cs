// Stand-in of Unity's AudioSource: playing prints "sound: NAME" through Engine.Output. It counts as
// playing for the clip's length (one frame for a clip of no length) or until Stop.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[System.NonSerialized]
		double playingUntil;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;

		public bool isPlaying
		{
			get { return Time.realD < playingUntil; }
		}

		public void Play()
		{
			if (clip != null)
			{
				Engine.Output("sound: " + clip.name);
				playingUntil = Time.realD + (clip.length > 0f ? clip.length : Engine.FrameTime);
			}
		}

		public void Stop()
		{
			playingUntil = 0;
		}
	}
}
