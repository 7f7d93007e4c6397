/*
 * Steps frame-based animation at a fixed 0.0334 s per frame, scaled by the owning Character's
 * local time so hit stutters also slow animation. Subclasses supply the frame count, looping,
 * frame setup and end-of-frame callbacks. Between frame changes the active frame deals damage, and
 * advancing is held while the character's yI is above MaxYIToTrigger.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{
	public bool animating;
	protected float counter;
	protected float frameRate = .0334f;
	protected int frame;

	protected int clashedFrame;

	protected AnimationFrame activeFrame;

	protected virtual int Frames
	{
		get
		{
			return 1;
		}
	}

	protected virtual bool Loop
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// The default of 5000 rarely blocks frame advance; subclasses lower it.
	/// </summary>
	protected virtual float MaxYIToTrigger
	{
		get
		{
			return 5000;
		}
	}

	protected Character character;

	public ShadowAnimator shadowAnimator;

	protected virtual void Awake ()
	{
		character = gameObject.GetComponent<Character>();
	}

	protected virtual void Start ()
	{
	}

	public virtual void PlayAnimation(string animationName, int frameStart, bool hasClashed = false)
	{

	}

	public virtual void PlayAnimation(string animationName)
	{

	}

	protected virtual void Update ()
	{
		if (animating)
		{
			var t = Mathf.Clamp(Time.deltaTime * character.GetLocalTimeScale(), 0, .0334f);
			counter += t;

			// A forced advance is checked first, so the yI hold below can still override it by
			// parking the counter just under frameRate.
			if (MustMoveToNextFrame())
			{
				counter = frameRate;
			}

			if (CannotMoveToNextFrameYet())
			{
				counter = frameRate - .001f;
			}

			if (counter >= frameRate)
			{
				counter -= frameRate;
				if (CurrentAnimationHasEndMethod())
				{
					CallMethodAtFrameEnd();
				}

				frame ++;

				if (frame >= Frames && Loop)
				{
					frame = 0;
				}

				// A non-looping animation stops once frame reaches Frames, without calling
				// SetFrame for that index.
				if (frame >= Frames)
				{
					animating = false;
				}
				else
				{
					SetFrame();
				}
			}
			else
			{
				RunFrame();
			}
		}
	}

	protected virtual void SetFrame() { }
	protected virtual string GetFrameName()
	{
		return "None";
	}

	protected virtual void RunFrame()
	{
		// Damage resumes only more than two frames after the last clash; a clash at frame 3 allows
		// damage again from frame 6.
		if (activeFrame != null && (frame - clashedFrame) > 2)
		{

			var swingHit = activeFrame.SendDamage(1, false);
			TrySetClashedDamageDelay(swingHit);
		}
	}

	protected virtual void TrySetClashedDamageDelay(bool hasHit)
	{

	}

	private bool CannotMoveToNextFrameYet()
	{
		return counter >= frameRate && character.yI > MaxYIToTrigger;
	}

	protected virtual bool MustMoveToNextFrame()
	{
		return false;
	}

	protected virtual void CallMethodAtFrameEnd()
	{

	}

	protected virtual bool CurrentAnimationHasEndMethod()
	{
		return false;
	}

	public virtual float GetGravityM()
	{
		// Character.ApplyGravity multiplies its gravity by this.
		return 1;
	}

	public virtual string GetCurrentAnimationName()
	{
		return "None";
	}

	public virtual bool CanMove()
	{
		return true;
	}

	public virtual void ModifySpeed(ref float xI, ref float yI)
	{

	}

	public virtual bool CanCancelFrame()
	{
		return true;
	}

	public virtual bool CanInterruptCurrentAnimation()
	{
		return true;
	}

	public virtual void SetClashedDamageDelay()
	{
		clashedFrame = frame;
	}

	public virtual bool CanReleaseAttack()
	{
		return false;
	}
}
