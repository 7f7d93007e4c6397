// Stand-in of Unity's RuntimePlatform: the platforms the game asks about; it runs as LinuxPlayer.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer = 13,
		XboxOne = 27
	}
}
