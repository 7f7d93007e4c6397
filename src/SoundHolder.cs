/*
 * Unity component that only stores designer-assigned audio clips and volume levels for arena
 * sounds. It has no methods, so other code reads these public fields directly. Most sound kinds
 * are arrays that can hold several clips each.
 */
using UnityEngine;
using System;

public class SoundHolder : MonoBehaviour {

	public AudioClip[] startRoundGongSound; 

	public AudioClip[] victoryStingSounds;	
	public AudioClip[] minorVictoryStingSounds;	

	/// <summary>
	/// Space only adds a gap in the Inspector layout and changes no values.
	/// </summary>
	[Space]
	public AudioClip[] deathGongSounds;	

	public AudioClip[] audienceApplauseSounds;	

	/// <summary>
	/// Range turns the Inspector field into a 0 to 1 slider. The initializer, 0.2 here, is the
	/// value a newly added component starts with; a saved Inspector value replaces it.
	/// </summary>
	[Range(0f, 1f)]
	public float hitVolume = 0.2f;
	public AudioClip[] hitSounds;	
	[Range(0f, 1f)]
	public float panicVolumeVolume = 0.2f;
	public AudioClip[] panic;	
	[Range(0f, 1f)]
	public float greetingVolumeVolume = 0.2f;
	public AudioClip[] bowGreetings;	
	[Range(0f, 1f)]
	public float deathScreamVolume = 0.2f;
	public AudioClip[] deathScreams;	
	[Range(0f, 1f)]
	public float effortChantVolume = 0.4f;
	public AudioClip[] effortChantSounds;	
	[Range(0f, 1f)]
	public float extraEffortChantVolume = 0.4f;
	public AudioClip[] extraEffortChantSounds;	

	[Range(0f, 1f)]
	public float bloodDropsVolume = 0.02f;
	public AudioClip[] bloodDropsSplats;	
	[Range(0f, 1f)]
	public float hitBloodSprayVolume = 0.07f;
	public AudioClip[] hitBloodSprays;
	[Range(0f, 1f)]
	public float deathBloodSprayVolume = 0.03f;
	public AudioClip[] deathBloodSprays;
	[Range(0f, 1f)]
	public float footStepVolume = 0.04f;
	public AudioClip[] footsteps;

	[Range(0f, 1f)]
	public float gunShotVolume = 0.5f;
	public AudioClip[] gunShots;

	[Space]
	public AudioClip[] healthOrbLifeLoss;


	public AudioClip[] kettleDrums;	
	public AudioClip[] gongs;	
	public AudioClip[] daikoDrums;	
	public AudioClip[] brushedDrums;
	public AudioClip[] brushedDrumsBig;
	public AudioClip[] drumsTapped;	
	public AudioClip[] doumbek;	
	public AudioClip[] woodBlocks;	
	public AudioClip[] okedo;	
	public AudioClip[] okedoChant;	
	public AudioClip[] swoosh;	
	public AudioClip[] swooshQuick;	
	public AudioClip[] cymbalCrashes;	

	/// <summary>
	/// These two are single clips rather than arrays, so each holds exactly one sound.
	/// </summary>
	public AudioClip roundWinSting;	
	public AudioClip gongHuge;
	public AudioClip[] screams;
	public AudioClip[] victoryBodyImpacts;
}
