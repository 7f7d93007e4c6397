/*
 * One member of the crowd. A cheer decays over time and drives a ping-pong sprite animation. Once
 * strong enough, it throws confetti and plays applause, which is limited to once every 1.5 seconds
 * across the whole crowd. Between cheers, the member turns toward the heroes when both stand on
 * its other side.
 */
using UnityEngine;

public class AudienceMember : MonoBehaviour
{
	protected SpriteRenderer sprite;
	public Sprite[] spriteFrames;
	public float cheerAmount = 0;
	public float counter = 0;
	public float turnCounter = 0;
	int frame = 0;
	public bool throwConfetti = true;
	
	protected float cheerStartTime = 0;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		AudienceController.RegisterAudienceMember(this);
	}
	
	public void Cheer(float x, float cheerM)
	{
		if(cheerAmount <= 0)
		{
			cheerStartTime = Time.time;
		}
		
		if(transform.localScale.x > 0)
		{
			if(x < transform.position.x)
			{
				transform.localScale = new Vector3(-1, 1, 1);
			}
		}
		else if(transform.localScale.x < 0)
		{
			if(x > transform.position.x)
			{
				transform.localScale = new Vector3(1, 1, 1);
			}
		}
		
		// The old cheer decays before the new one adds on. For example, 2 becomes 1.2, and cheerM
		// 0.8 brings it to 2.8, just under the confetti level of 3.
		cheerAmount*=0.6f;
		cheerAmount+= cheerM * 2;
		// Confetti needs both a strong cheer and at least one second since the member's cheering
		// began.
		if(cheerAmount > 3 && (Time.time - cheerStartTime) > 1)
		{
			//throw confetti
			if(throwConfetti)
			{
				EffectsController.ThrowConfetti(4, transform.position.x, transform.position.y + 10, Mathf.Sign(x - transform.position.x) * 30, 150, 50);
			}
			if(Time.time - applauseTime > 1.5f)
			{
				applauseTime = Time.time;
				Sound.GetInstance().PlaySoundEffectAt( soundHolder.audienceApplauseSounds, 0.1f, transform.position );
			}
		}
		if(cheerAmount < 0)
		{
			cheerAmount = 0.01f;
		}
	}
	
	/// <summary>
	/// Shared by all members, so the applause limit covers the whole crowd.
	/// </summary>
	static float applauseTime = 0;
	
	public SoundHolder soundHolder;
	
	// Update is called once per frame
	void Update () {
		turnCounter += Time.deltaTime;
		if(turnCounter > 1)
		{
			// Subtracting a random 0.4 to 1.3 staggers when members re-check their facing.
			turnCounter -= 0.4f + Random.value * 0.9f;
			Vector3 hero1Pos = HeroController.hero1.transform.position;
			Vector3 hero2Pos = HeroController.hero2.transform.position;
			
			if(transform.localScale.x > 0)
			{
				// The nested ifs turn the member only when both heroes are on its other side.
				if(hero1Pos.x < transform.position.x)
				if(hero2Pos.x < transform.position.x)
				{
					transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
				}
			}
			else if(transform.localScale.x < 0)
			{
				if(hero1Pos.x > transform.position.x)
				if(hero2Pos.x > transform.position.x)
				{
					transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
				}
			}
		}
		if(cheerAmount > 0)
		{
			
			cheerAmount -= Time.deltaTime;
			counter+=Time.deltaTime * (0.4f + cheerAmount);
			
			if(cheerAmount <= 0)
			{
				sprite.sprite = spriteFrames[0];
			}
			else
			if(counter > 0.23f)
			{
				counter-=0.23f;
				frame++;
				
				
				// Frame 0 is the idle pose, and PingPong cycles through the rest; with four
				// frames, the indexes run 1, 2, 3, 2, 1.
				sprite.sprite = spriteFrames[1 + (int)Mathf.PingPong(frame, spriteFrames.Length - 2)];
			}
		}
	}
}
