/*
 * Spawns a blood spray with sound each time the object is enabled, if shootSpray is set. It then
 * emits smaller, randomly spaced spurts until spurtTime runs out. Both paths flip the x direction
 * when the world scale is mirrored. They can also rotate the direction by the transform, and they
 * always use the first hero blood colour.
 */
using UnityEngine;

public class BloodSquib : MonoBehaviour
{
	public bool shootSpray;
	public float spurtRate = 0.034f; 
	public Vector3 squirtDirection = Vector3.right;
	public float spurtTime = float.PositiveInfinity;
	public int spurtAmount = 9;
	protected float spurtCounter;
	public bool useTransformForDirection;

	void OnEnable() {
		// A random start phase keeps several squibs enabled on the same frame from spurting in
		// step.
		spurtCounter = Random.value*spurtRate;
		if(shootSpray) {

			Vector3 squirtDir = squirtDirection;
			// A negative world x scale means the object is mirrored, so the spray is flipped to
			// match its facing.
			if(transform.lossyScale.x < 0F) {
				squirtDir.x *= -1;
			}

			Vector3 vel = useTransformForDirection?(transform.TransformDirection(squirtDir)):squirtDir;

			Sound.GetInstance().PlaySoundEffectAt(Sound.SoundHolder.hitBloodSprays, Sound.SoundHolder.hitBloodSprayVolume, transform.position);
			EffectsController.CreateBloodSprayEffect(transform.position.x,transform.position.y, vel.x,vel.y, HeroController.instance.heroBloodColours[0]);
			EffectsController.CreateBlood(0, spurtAmount*4, transform.position.x,transform.position.y, vel.x,vel.y, 120, HeroController.instance.heroBloodColours[0]);
		}
	}

	// Update is called once per frame
	void Update () {
		// spurtTime counts down each frame, so with the default infinity the spurts never stop.
		spurtTime -= Time.deltaTime; 
		if(spurtTime > 0F) {
			spurtCounter += Time.deltaTime;
			if(spurtCounter >= spurtRate) {
				// The counter is reduced by 0.5 to 2.5 times the rate, so gaps vary. With rate
				// 0.034 and a random value of 0.5, it drops by 0.051 and goes negative, which
				// delays the next spurt.
				spurtCounter -= spurtRate*(0.5F + Random.value * 2F);

				Vector3 squirtDir = squirtDirection;
				if(transform.lossyScale.x < 0F) {
					squirtDir.x *= -1;
				}

				Vector3 vel = useTransformForDirection?(transform.TransformDirection(squirtDir)):squirtDir;

				Sound.GetInstance().PlaySoundEffectAt(Sound.SoundHolder.hitBloodSprays, Sound.SoundHolder.hitBloodSprayVolume, transform.position);
				EffectsController.CreateBlood(0, Random.Range(0,spurtAmount), transform.position.x,transform.position.y, vel.x,vel.y, 10 + Random.value * 12, HeroController.instance.heroBloodColours[0]);
			}

		}
	}
}
