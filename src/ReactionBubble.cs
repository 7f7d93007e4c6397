/*
 * Shows a speech bubble holding a player number, exclamation, question or help mark, and animates
 * it in phases. RestartBubble activates the object, picks the mark and resets every counter.
 * Update then runs the growing phases and a hold, followed by the shrinking phases, and
 * deactivates the object at the end. The bubble size follows a damped spring toward 1 while
 * growing and toward 0 while shrinking, and the mark and tail scale from that size. The per-frame
 * step is clamped game time scaled by 1.5, so at 60 fps one unit of counter takes about 40 frames.
 */
using UnityEngine;

public class ReactionBubble : MonoBehaviour {
	public enum ReactionMarkAnimationType {
		None,
		Flicker,
		Wobble,
		Shake
	}

	public SpriteSM bubbleSprite, tailSprite;
	public SpriteSM player1Sprite, player2Sprite, player3Sprite, player4Sprite, exclamationSprite, questionSprite;
	public SpriteSM helpSprite;

	protected SpriteSM reactionMark;
	protected float counter, sinCounter;

	public bool flash;

	public float life = 1.5f;
	public float sinSpeed = 12;

    public float tweenTime = 0.18f;

	protected float yStart;
	protected float m, sinM, previousX;
	protected float t = 0.01f;

	protected bool growing = true;
	protected Color color = Color.white;
	protected Color reactionMarkColor = Color.black;

	protected float holdTime;
	protected float holdDuration = 1;
	protected float bubbleSpriteWidth = 10;
	protected float bubbleSpriteHeight = 8;
	protected float reactionSpriteWidth = 10;
	protected float reactionSpriteHeight = 8;
	protected float growDuration1 = 0.1f;
	protected float growDuration2 = 0.8f;
	protected float growDuration3 = 1;
	protected float shrinkDuration1 = 0.1f;
	protected float shrinkDuration2 = 0.5f;

	/// <summary>
	/// Starts hidden until RestartBubble is called. The full bubble and mark sizes are cached from
	/// the sprites' current sizes, with the player 1 sprite standing for every mark.
	/// </summary>
	void Awake() {
		gameObject.SetActive(false);
		ObnozoMath.SetupLookupTables();

		if (bubbleSprite != null) {
			bubbleSpriteWidth = bubbleSprite.width;
			bubbleSpriteHeight = bubbleSprite.height;
			reactionSpriteWidth = player1Sprite.width;
			reactionSpriteHeight = player1Sprite.height;
		}
	}

	void Start()
	{
		yStart = transform.localPosition.y;
	}
	
	/// <summary>
	/// Hides every mark sprite and then chooses one along with its colours and animation. The mark
	/// is set fully transparent so that AnimateReactionMark can fade it in.
	/// </summary>
	protected void ActivateReaction(ReactionType type) {

		player1Sprite.gameObject.SetActive(false);
		player2Sprite.gameObject.SetActive(false);
		player3Sprite.gameObject.SetActive(false);
		player4Sprite.gameObject.SetActive(false);

		exclamationSprite.gameObject.SetActive(false);
		questionSprite.gameObject.SetActive(false);

		if (helpSprite != null) {
			helpSprite.gameObject.SetActive(false);
		}

		switch (type)
		{
			case ReactionType.Player1:
				reactionMark = player1Sprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.white;
				animationType = ReactionMarkAnimationType.Flicker;
				break;
			case ReactionType.Player2:
				reactionMark = player2Sprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.white;
				animationType = ReactionMarkAnimationType.Flicker;
				break;
			case ReactionType.Player3:
				reactionMark = player3Sprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.white;
				animationType = ReactionMarkAnimationType.Flicker;
				break;
			case ReactionType.Player4:
				reactionMark = player4Sprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.white;
				animationType = ReactionMarkAnimationType.Flicker;
				break;
			case ReactionType.Exclamation:
				reactionMark = exclamationSprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.black;
				animationType = ReactionMarkAnimationType.Shake;
				break;
			case ReactionType.Question:
				reactionMark = questionSprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.black;
				animationType = ReactionMarkAnimationType.Wobble;
				break;
			case ReactionType.Help:
				reactionMark = helpSprite;
				holdTime = 1;
				color = Color.white;
				reactionMarkColor = Color.black;
				animationType = ReactionMarkAnimationType.Shake;
				break;
			default:
				Debug.LogError("Fail Reaction!");
				break;
		}

		tailSprite.SetColor(color);
		bubbleSprite.SetColor(color);
		reactionMark.SetColor(reactionMarkColor);
		reactionMark.SetColor(new Color(reactionMark.color.r, reactionMark.color.g, reactionMark.color.b, 0));
	}

	/// <summary>
	/// Has to run before Update uses reactionMark. The bubble size restarts at 0 with an upward
	/// velocity of 4, which gives the spring its initial pop, and the hold timer counts from zero.
	/// </summary>
	public void RestartBubble(ReactionType type) {
		gameObject.SetActive(true);
		ActivateReaction(type);

		counter = 0;
		sinCounter = 0;

		growCounter = 0;
		growing = true;
		growReactionCounter = 0;
		growTailCounter = 0;
		growBubbleCounter = 0;
		holdTime = 0;
		growBubbleSize = 0;
		growBubbleSizeI = 4;
		bubbleSprite.gameObject.SetActive(true);
		tailSprite.gameObject.SetActive(false);
	}

	protected float growReactionCounter, reactionAnimationCounter;
	protected float growI;
	protected float growTailCounter;
	protected float growBubbleCounter, growBubbleSize, growBubbleSizeI;


	protected float growCounter;
	protected ReactionMarkAnimationType animationType;

	/// <summary>
	/// Runs a damped spring: velocity is added to size, pulled toward 1 at 140 times the gap, and
	/// damped by 1 - 6t. Example at t = 0.025 from size 0 and velocity 4: the size becomes 0.1, and
	/// the velocity becomes (4 + 0.9*0.025*140) * 0.85, about 6.08. The size can therefore
	/// overshoot 1 before it settles.
	/// </summary>
	protected void GrowBubble(float t) {

		growBubbleCounter = Mathf.Clamp(growBubbleCounter + t * 3, 0, 1);

		growBubbleSize += growBubbleSizeI * t;

		growBubbleSizeI += (1 - growBubbleSize) * t * 140;
		growBubbleSizeI *= 1 - t * 6;

		bubbleSprite.SetSize(bubbleSpriteWidth * growBubbleSize, bubbleSpriteHeight * growBubbleSize);
	}

	/// <summary>
	/// The counter fills at 6 per unit of t. The tail slides down from 4 units up to rest, scaled
	/// by the bubble's current size.
	/// </summary>
	protected void GrowTail(float t) {

		growTailCounter = Mathf.Clamp(growTailCounter + t * 6, 0, 1);

		tailSprite.transform.localPosition = new Vector3(0, 4 * (1 - growTailCounter) * growBubbleSize, 1);
		tailSprite.transform.localScale = Vector3.one * growBubbleSize;
	}

	/// <summary>
	/// The counter fills at 2 per unit of t, so the mark reaches full size after 0.5 of counter
	/// time.
	/// </summary>
	protected void GrowReactionMark(float t) {

		growReactionCounter = Mathf.Clamp(growReactionCounter + t * 2, 0, 1);

		AnimateReactionMark(false);
	}

	/// <summary>
	/// The alpha stays 0 until growReactionCounter reaches 0.5 and then ramps to 1, so 0.75 gives
	/// alpha 0.5. While shrinking, the size factor is fixed at 1, so the mark follows only the
	/// bubble's size.
	/// </summary>
	protected void AnimateReactionMark(bool shrinking) {

		float colM = Mathf.Clamp(growReactionCounter * 2 - 1, 0, 1);
		float m = 0;

		switch (animationType)
		{
			case ReactionMarkAnimationType.Flicker:
			// Subtracts an oscillation ranging from 0 to 0.4 from the alpha, which makes the mark
			// flicker.
			m = ObnozoMath.Sin(reactionAnimationCounter * 40) * 0.2f - 0.2f;
			reactionMark.SetColor(new Color(reactionMark.color.r, reactionMark.color.g, reactionMark.color.b, colM + m));
			reactionMark.SetSize(reactionSpriteWidth * (shrinking ? 1 : growReactionCounter) * growBubbleSize, reactionSpriteHeight * (shrinking ? 1 : growReactionCounter) * growBubbleSize);
			break;
			case ReactionMarkAnimationType.Wobble:
			m = ObnozoMath.Sin(reactionAnimationCounter * 13);
			// The mark rotates by up to 9 degrees and scales between 0.85 and 1.05.
			float sizeM = (0.95f + ObnozoMath.Sin(reactionAnimationCounter * 10) * 0.1f);
			reactionMark.SetColor(new Color(reactionMark.color.r, reactionMark.color.g, reactionMark.color.b, colM));
			reactionMark.transform.localEulerAngles = new Vector3(0, 0, m * 9);
			reactionMark.SetSize(reactionSpriteWidth * (shrinking ? 1 : growReactionCounter) * growBubbleSize * sizeM, reactionSpriteHeight * (shrinking ? 1 : growReactionCounter) * growBubbleSize * sizeM);
			break;
			case ReactionMarkAnimationType.Shake:
			m = ObnozoMath.Sin(reactionAnimationCounter * 35);
			reactionMark.SetColor(new Color(reactionMark.color.r, reactionMark.color.g, reactionMark.color.b, colM));
			// The shake is a faster swing of up to 14 degrees.
			reactionMark.transform.localEulerAngles = new Vector3(0, 0, m * 14);
			reactionMark.SetSize(reactionSpriteWidth * (shrinking ? 1 : growReactionCounter) * growBubbleSize, reactionSpriteHeight * (shrinking ? 1 : growReactionCounter) * growBubbleSize);
			break;
		}
	}

	/// <summary>
	/// The same spring, pulled toward 0 and with the counter falling at 2 per unit of t. Once the
	/// size reaches 0 or below, the velocity is zeroed and the bubble hidden so no negative size is
	/// applied.
	/// </summary>
	protected void ShrinkBubble(float t) {

		growBubbleCounter = Mathf.Clamp(growBubbleCounter - t * 2, 0, 1);

		growBubbleSize += growBubbleSizeI * t;

		growBubbleSizeI += (0 - growBubbleSize) * t * 140;
		growBubbleSizeI *= 1 - t * 6;

		if (growBubbleSize <= 0) {
			growBubbleSizeI = 0;
			bubbleSprite.gameObject.SetActive(false);
		}else{
			bubbleSprite.SetSize(bubbleSpriteWidth * growBubbleSize, bubbleSpriteHeight * growBubbleSize);
		}
	}
	/// <summary>
	/// Reverses GrowTail at 4 per unit of t: the tail slides back up 4 units and scales down with
	/// its own counter.
	/// </summary>
	protected void ShrinkTail(float t) {
		if (growTailCounter >= 0) {
			growTailCounter = Mathf.Clamp(growTailCounter - t * 4, 0, 1);
			
			tailSprite.transform.localPosition = new Vector3(0, 4 * (1 - growTailCounter), 1);
			tailSprite.transform.localScale = Vector3.one * growTailCounter;
			
			if (growTailCounter < 0) {
				tailSprite.gameObject.SetActive(false);
			}
		}
	}

	protected void ShrinkReactionMark(float t) {
		
		if (growReactionCounter >= 0) {

			growReactionCounter = Mathf.Clamp(growReactionCounter - t * 2, 0, 1);
		
			AnimateReactionMark(true);
			
			if (growReactionCounter < 0) {
				reactionMark.gameObject.SetActive(false);
			}

		}
	}
	// Update is called once per frame
	void Update () {
		// Clamping keeps one slow frame from jumping a whole phase.
		t = Mathf.Clamp(Time.deltaTime, 0, 0.033f) * 1.5f;
		
		reactionAnimationCounter += t;
		
		// Cancels a mirrored parent so the bubble and its mark are never shown flipped.
		if (transform.parent.localScale.x < 0)
		{
			transform.localScale = new Vector3(-1, 1, 1);
		} else {
			transform.localScale = new Vector3(1, 1, 1);
		}

		// Growing timeline in growCounter units. From 0 to 0.1 only the bubble grows, and the mark
		// appears when 0.1 is crossed. Up to 0.8 the mark grows as well, and the tail appears at
		// 0.8. The phase ends at 1.
		if (growing) {
			if (growCounter < growDuration1) {

				growCounter += t;

				if (growCounter >= growDuration1) {
					reactionMark.gameObject.SetActive(true);
					GrowReactionMark(t);
				}

				GrowBubble(t);	

			}else if (growCounter < growDuration2) {
				
				growCounter += t;

				if (growCounter >= growDuration2) {
					tailSprite.gameObject.SetActive(true);
					GrowTail(t);
				}

				GrowBubble(t);
				GrowReactionMark(t);

			}else if (growCounter < growDuration3) {
				
				growCounter += t;

				GrowBubble(t);
				GrowTail(t);
				GrowReactionMark(t);

			}else if (holdTime < holdDuration) {

				GrowBubble(t);
				GrowReactionMark(t);
				GrowTail(t);

				holdTime += t;
				
				if (holdTime >= holdDuration) {
					growCounter = 0;
					growing = false;
				}
			}else{
				growCounter = 0;
				growing = false;
			}

		} else {

			// Shrinking timeline: from 0 to 0.1 the mark and tail shrink, and from 0.1 the bubble
			// shrinks too. At 0.5 the whole object is deactivated.
			if (growCounter < shrinkDuration1) {

				ShrinkReactionMark(t);
				ShrinkTail(t);

				growCounter += t;

			}else if (growCounter < shrinkDuration2) {

				ShrinkBubble(t);
				ShrinkReactionMark(t);
				ShrinkTail(t);
				
				growCounter += t;
				
				if (growCounter >= shrinkDuration2) {
					gameObject.SetActive(false);
				}

			}
		}
	}
}
