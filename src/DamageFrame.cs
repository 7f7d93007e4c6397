/*
 * An attack frame that, until it has landed something, tests its damage box against colliders on
 * named layers. It checks ground, then opposing defence and prepared boxes, then hurt boxes, and
 * separately its honour box against other honour boxes. Contact with ground or a guard makes the
 * characters clash, with sparks and a gong and no damage. Otherwise an overlapping hurt box of
 * another character takes damage, which costs the attacker honour and excites the audience.
 * Activate clears hasHit, and it stays set after the first hit or guard clash, so later calls do
 * nothing until the frame is activated again.
 */
using UnityEngine;

public class DamageFrame : AnimationFrame
{
	protected bool hasHit;
	public bool collideWithGround = false;
	public bool ignoreDefence = false;
	public DamageType damageType = DamageType.Normal;
	public float damageForceX = 100;
	public float damageForceY = 50;
	public int damageDealt = 1;
	public float chargeScalesForce = 0.5f;
	public bool continuousDamage = true;
	public Vector3 damageSlashDirection = Vector3.zero;
	
	
	public override void Activate ()
	{
		base.Activate ();
		hasHit = false;
	}
	
	/// <summary>
	/// Charge scales only a chargeScalesForce share of each force, and the rest is fixed. With
	/// damageForceX 100, chargeScalesForce 0.5 and chargeM 2, that gives 100·2·0.5 + 100·0.5 = 150,
	/// and 50 when chargeM is 0; the sign of the character's scale x then points it forward.
	/// </summary>
	public override bool SendDamage(float chargeM, bool startOfFrame)
	{
		// Without continuousDamage, only the call made at the start of the frame can deal damage.
		if(startOfFrame || continuousDamage)
		{
			return SendDamage(damageType, damageDealt, 
				      this.character.transform.localScale.x * (damageForceX * chargeM * chargeScalesForce + damageForceX * (1 - chargeScalesForce)), 
				      damageForceY * chargeM * chargeScalesForce + damageForceY * (1 - chargeScalesForce));
		}
		return false;
	}
	
	public bool SendDamage(DamageType damageType, int damage, float xI, float yI)
	{
		if(!hasHit)
		{
			if(damageBox != null)
			{
				bool clashing = false;
				
				//check ground!
				if(collideWithGround)
				{
					Bounds b = damageBox.bounds;
					// Shrinking the extents to 66% means only a deeper overlap with ground counts
					// as a clash.
					b.extents *= 0.66f;
					
					// The radius of 10000 gathers every collider on the layer; the bounds test
					// below does the real filtering.
					Collider[] cs = Physics.OverlapSphere( transform.position, 10000, (1 << LayerMask.NameToLayer("Ground")) );
					Debug.Log("Ground Colliders! " + cs);
					foreach(Collider c in cs)
					{
						if(c.transform.parent != null)
						{
							if(c.bounds.Intersects( b ))
							{
								//attack goes are highter than our mass centre! bounce back!
								Vector3 center = damageBox.bounds.center;
								Vector3 cc = c.bounds.center;
								// Clashes only when the ground's centre is above a point one
								// quarter of the box height below its centre. For example, a box
								// centred at y 10 with extents y 4 gives a threshold of 8.
								if(cc.y > center.y - damageBox.bounds.extents.y/2)
								{
									// Unlike guard clashes, this does not set hasHit, so a
									// continuous frame can clash with ground again on later calls.
									character.Clash(-xI, 0, 1000);
									EffectsController.CreateSparks(30, center.x, center.y, xI * 0.4f, 200 + yI * 0.4f, 100 + (Mathf.Abs(xI) + Mathf.Abs(yI)) * 1);
									clashing = true;
									Sound.GetInstance().PlaySoundEffectAt( character.soundHolder.gongs, 0.6f, character.transform.position );
								}
							}
						}
					}
				}
				
				if(!ignoreDefence)
				{
					//check defence boxes. 
					Collider[] cs = Physics.OverlapSphere( transform.position, 10000, (1 << LayerMask.NameToLayer("DefenceBox")) );
					foreach(Collider c in cs)
					{
						if(c.transform.parent != null)
						{
							AnimationFrame af = c.transform.parent.GetComponent<AnimationFrame>();
							if(af != null && af != this)
							{
								if(c.bounds.Intersects( damageBox.bounds ))
								{
									Debug.Log(c.transform.parent.name + " c.transform.parent.localScale.x " + c.transform.parent.lossyScale.x + " " + transform.parent.name + " transform.parent.localScale.x " + transform.parent.lossyScale.x);
									// A defence box blocks only when the two parents' lossy scale
									// x signs differ, that is, when the fighters face each other.
									if( Mathf.Sign(c.transform.parent.lossyScale.x) != Mathf.Sign(transform.parent.lossyScale.x))
									{
										af.character.Clash(xI, 0, character.chargeAttackTime); //inverted! let the character attacking us go through the shield, but clash
										character.Clash(-xI, 0, af.character.chargeAttackTime); //other character clashes.
										clashing = true;
										//create clash effect
										Vector3 p = (damageBox.bounds.center + c.bounds.center)/2;
										EffectsController.CreateClashEffect(p.x, p.y);
										EffectsController.CreateSparks(30, p.x, p.y, xI * 0.4f, 200 + yI * 0.4f, 100 + (Mathf.Abs(xI) + Mathf.Abs(yI)) * 1);
										hasHit = true;
										Sound.GetInstance().PlaySoundEffectAt( character.soundHolder.gongs, 0.6f, character.transform.position );
									}
								}
							}
						}
					}
					
					Collider[] csPrepared = Physics.OverlapSphere( transform.position, 10000, (1 << LayerMask.NameToLayer("PreparedBox")) );
					foreach(Collider c in csPrepared)
					{
						if(c.transform.parent != null)
						{
							AnimationFrame af = c.transform.parent.GetComponent<AnimationFrame>();
							if(af != null && af != this)
							{
								if(c.bounds.Intersects( damageBox.bounds ))
								{
									// A prepared box forces the clash whatever the facing, and it
									// holds the attacker in the clash 0.2 longer.
									af.character.ForceClash(xI, 0, character.chargeAttackTime); //inverted! let the character attacking us go through the shield, but clash
									character.Clash(-xI, 0, af.character.chargeAttackTime + 0.2f); //other character clashes.
									clashing = true;
									//create clash effect
									Vector3 p = (damageBox.bounds.center + c.bounds.center)/2;
									EffectsController.CreateClashEffect(p.x, p.y);
									EffectsController.CreateSparks(30, p.x, p.y, xI * 0.4f, 200 + yI * 0.4f, 100 + (Mathf.Abs(xI) + Mathf.Abs(yI)) * 1);
									hasHit = true;
									Sound.GetInstance().PlaySoundEffectAt( character.soundHolder.gongs, 0.6f, character.transform.position );
								}
							}
						}
					}
				}
				
				// Hurt boxes are tested only when nothing clashed on this call, so a blocked
				// strike never also deals damage.
				if(!clashing)
				{
					//check hurt boxes. Some characters have their hurtbox as their weapon, while most don't.
					Collider[] cs = Physics.OverlapSphere( transform.position, 10000, (1 << LayerMask.NameToLayer("HurtBox")) );
					foreach(Collider c in cs)
					{
						if(c.transform.parent != null)
						{
							// The target comes either from an animation frame's character or from
							// a Character component sitting directly on the parent.
							AnimationFrame af = c.transform.parent.GetComponent<AnimationFrame>();
							Character character = null;
							if(af != null && af != this)
							{
								character = af.character;
							}
							else if(c.transform.parent.GetComponent<Character>() != null)
							{
								character = c.transform.parent.GetComponent<Character>();
							}
							
							// This check stops a frame from damaging its own character.
							if(character != null && character != this.character)
							{
								if(c.bounds.Intersects( damageBox.bounds ))
								{
									this.character.ReduceHonour();
									float m = 1;
									// The slash direction's x is mirrored by the sign of xI so it
									// points the way the strike travels.
									character.Damage(new DamageObject(this.character, damage, damageType, xI * m, yI * m, this.character.chargeAttackTime, new Vector3(damageSlashDirection.x * Mathf.Sign(xI), damageSlashDirection.y, 0), damageBox.bounds.center));
									
									hasHit = true;
									// Health is read after Damage, so this marks a killing blow
									// when the hit brought the target to zero or below.
									if(character.health <= 0) {
										this.character.killingBlowTime = 1.5f;
									}
									this.character.losingHealth = false;
									AudienceController.DoSomethingCool(this.character.x);
								}
							}
						}
					}
				}
			}
			
			
			// This check runs even without a damage box, and also on the same call that landed a
			// hit.
			if(honourBox != null)
			{
				//check honour boxes.
				Collider[] cs = Physics.OverlapSphere( transform.position, 10000, (1 << LayerMask.NameToLayer("HonourBox")) );
				foreach(Collider c in cs)
				{
					if(c.transform.parent != null)
					{
						AnimationFrame af = c.transform.parent.GetComponent<AnimationFrame>();
						if(af != null && af != this)
						{
							if(c.bounds.Intersects( honourBox.bounds ))
							{
								Debug.Log("HONOUR ! " + c.transform.parent.name + " c.transform.parent.localScale.x " + c.transform.parent.lossyScale.x + " " + transform.parent.name + " transform.parent.localScale.x " + transform.parent.lossyScale.x);
								if( Mathf.Sign(c.transform.parent.lossyScale.x) != Mathf.Sign(transform.parent.lossyScale.x))
								{
									Vector3 p = (honourBox.bounds.center + c.bounds.center)/2;
									
									Character character2 = null;
									if(af != null && af != this)
									{
										character2 = af.character;
									}
									else if(c.transform.parent.GetComponent<Character>() != null)
									{
										character2 = c.transform.parent.GetComponent<Character>();
									}
									
									// Here character is this frame's own character field, because
									// the local of that name belongs only to the hurt-box block.
									if(character != null && character2 != null && character2 != character)
									{
										// If either fighter lacks honour, both get it back.
										if(!character.HasHonour() || !character2.HasHonour())
										{
											Debug.Log("Restore honour! ");
											character.RestoreHonour();
											character2.RestoreHonour();
											
											Sound.GetInstance().PlaySoundEffectAt( character.soundHolder.gongHuge, 0.6f, character.transform.position );
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Stays true on every later call until Activate resets it.
		return hasHit;
	}
}
