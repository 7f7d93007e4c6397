/*
 * Plays each sound effect on its own short-lived source and controls one music source. The last
 * Sound to wake becomes the static instance, so GetInstance returns null, and the SoundHolder
 * getter throws, until one has woken. An array overload picks one clip at random, and an empty
 * array plays nothing.
 */
using UnityEngine;

// The scene's sound player. The clips come from the SoundHolder beside it; mainMusic plays the music.
public class Sound : MonoBehaviour
{
	protected static Sound instance;

	public AudioSource mainMusic;

	protected SoundHolder soundHolder;

	public static SoundHolder SoundHolder
	{
		get
		{
			return instance.soundHolder;
		}
	}

	void Awake()
	{
		instance = this;
		soundHolder = GetComponent<SoundHolder>();
	}

	public static Sound GetInstance()
	{
		return instance;
	}

	public void PlaySoundEffectAt(AudioClip[] clips, float volume, Vector3 position, float pitch = 1)
	{
		if (clips.Length > 0)
		{
			PlaySoundEffectAt(clips[Random.Range(0, clips.Length)], volume, position, pitch);
		}
	}

	public void PlaySoundEffectAt(AudioClip clip, float volume, Vector3 position, float pitch = 1)
	{
		var source = new GameObject("One shot audio").AddComponent<AudioSource>();
		source.transform.position = position;
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		// The clip's length divided by the pitch is how long it plays, so a 2 s clip at pitch 2 is
		// destroyed after 1 s.
		Destroy(source.gameObject, clip.length / pitch);
	}

	public void PlaySoundEffect(AudioClip[] clips, float volume)
	{
		// Without a position, effects play where this Sound object is.
		PlaySoundEffectAt(clips, volume, transform.position);
	}

	public void PlaySoundEffect(AudioClip clip, float volume)
	{
		PlaySoundEffectAt(clip, volume, transform.position);
	}

	public void PlayMainMusic()
	{
		if (!mainMusic.isPlaying)
		{
			mainMusic.Play();
		}
	}

	public void StopMusic()
	{
		mainMusic.Stop();
	}
}
