/*
 * Keeps an arc of HealthSpirit orbs 15 units above a hero, one per health point at start. Each
 * LateUpdate it colors the orbs by comparing their index with hero.health. It adds one orb when
 * health plus tempHealth exceeds the orb count, and it eases the arc's rotation so the middle of
 * the row sits at 90 degrees. PopSpirit drops the last orb from the list at once, and that orb
 * calls RemoveSpirit when its pop animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthSpirits : MonoBehaviour {
	public Character hero;
	public HealthSpirit spiritPrefab;
	protected List<HealthSpirit> spirits = new List<HealthSpirit>();
	protected int originalSpiritCount = 5;
	
	void Start () {
		ObnozoMath.SetupLookupTables();
		if( hero != null ){
			for( int i = 0; i < hero.health; i ++ ) AddSpirit(i,hero.health);
			originalSpiritCount = hero.health;
		}
		// With 5 orbs, angleOne is 24 degrees and the initial z rotation is 24*5/3 = 40.
		// LateUpdate then eases from there toward its own target.
		float angleOne = 360f/originalSpiritCount/3f;
		transform.eulerAngles = new Vector3( 0, 0, angleOne * originalSpiritCount / 3 );
	}
	
	public void AddSpirit( int i, int health ){
		// The angle is (2π/health)*i/3 radians on a circle of radius 30. With health 5 the orbs
		// are 24 degrees apart, so the starting orbs span a third of a circle. TransformPoint
		// turns the local point into world space before the orb is parented to the holder.
		Vector3 pos = ObnozoMath.Point3OnCircle((Mathf.PI*2)/health*i/3,30);
		spirits.Add( Instantiate( spiritPrefab, transform.TransformPoint(pos), Quaternion.identity ) );
		spirits[spirits.Count-1].transform.parent = transform;
		spirits[spirits.Count-1].spriteHolder = this;
		spirits[spirits.Count-1].heroColor = HeroController.instance.heroColours[hero.playerNum];
		spirits[spirits.Count-1].heroGlowColor = HeroController.instance.heroGlowColours[hero.playerNum];
	}
	
	/// <summary>
	/// Requires at least one orb in the list. The last orb leaves the list immediately, so the
	/// color and count logic ignores it while it plays its pop. Its own later RemoveSpirit call
	/// then finds nothing to remove.
	/// </summary>
	public void PopSpirit(){
		spirits[spirits.Count-1].Pop();
		spirits.RemoveAt(spirits.Count-1);
		if( !HeroController.instance.doingRoundEndFanfare ){
			// The cast makes the ratio fractional. The last argument is 2 when tempHealth is 0 and
			// falls to 0.5 when tempHealth equals maxHealth.
			Sound.GetInstance().PlaySoundEffectAt( hero.soundHolder.healthOrbLifeLoss, 0.5f, transform.position, 2f-(float)hero.tempHealth/hero.maxHealth * 1.5f );
		}
	}
	
	public void RemoveSpirit( HealthSpirit spirit ){
		spirits.Remove(spirit);
	}
	
	void Update () {
		
	}
	
	void LateUpdate () {
		if( hero != null ){
			// Orbs with an index below hero.health show the hero colors. The rest show the damage
			// colors while hero.losingHealth is set, and the regen colors otherwise.
			for( int i = 0; i < spirits.Count; i++ ){
				if( i >= hero.health ){
					if( hero.losingHealth ){
						spirits[i].SetToDamage();
					}else{
						spirits[i].SetToRegen();
					}
				}else{
					spirits[i].SetToHealth();
				}
			}
			
			// At most one orb is added per frame, so a larger gain fills in over several frames.
			if( hero.health + hero.tempHealth > spirits.Count ){
				Debug.Log( "Add Spirit! " );
				// New orbs are spaced using originalSpiritCount, which keeps the existing step
				// instead of squeezing the arc. originalSpiritCount only grows, and only once the
				// list holds more than one orb beyond it.
				AddSpirit( spirits.Count, originalSpiritCount );
				if( spirits.Count -1 > originalSpiritCount ){
					originalSpiritCount = spirits.Count-1;
				}
			}
			
			if( spirits.Count > 0 ){
				float angleOne = 360f/originalSpiritCount/3f;
				float angleTwo = spirits.Count * angleOne / 2;
				// For 5 orbs, angleOne is 24 and angleTwo is 60, which gives a target of 90-60+12
				// = 42. The orbs at local angles 0 to 96 then span 42 to 138, with the middle orb
				// at 90. LerpAngle with Time.deltaTime*5 eases toward that angle and takes the
				// short way round.
				transform.eulerAngles = new Vector3( 0, 0, Mathf.LerpAngle( transform.eulerAngles.z, 90-angleTwo+angleOne/2, Time.deltaTime*5 ) );
			}
			
			transform.position = hero.transform.position + Vector3.up * 15;
		}
	}
}
