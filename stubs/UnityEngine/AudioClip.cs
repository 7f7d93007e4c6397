// Stand-in of Unity's AudioClip: a blank named clip of a given length, made with AudioClip.Create as in Unity.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}
}
