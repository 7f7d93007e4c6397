/*
 * Plays the title intro as a single coroutine started in Start: ten random gong clashes that each
 * reveal a splatter, then the kanji, the title, a victory sting, the main music and finally the
 * press-start prompt. Update quits on Escape and loads the join screen on Accept or Start at any
 * moment, even mid-intro.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Intro : MonoBehaviour
{
	public SoundHolder soundHolder;
	bool skipIntro = false;
	public GameObject title;
	public GameObject kanji;
	public GameObject pressStartText;
	public GameObject pressStartSplatter;
	public GameObject[] splatters;

	void Start ()
	{
		kanji.SetActive(false);
		title.SetActive(false);
		pressStartText.SetActive(false);
		pressStartSplatter.SetActive(false);
		for (int i = 0; i < splatters.Length; i++)
		{
			splatters[i].SetActive(false);
		}
		StartCoroutine(DoIntro());
	}

	IEnumerator DoIntro()
	{
		yield return new WaitForSeconds(0.4f);
		// skipIntro stays false for the whole loop, so the loop runs exactly ten times and
		// splatters needs at least ten entries.
		for (int i = 0; i < 10 || skipIntro; i++)
		{
			yield return new WaitForSeconds(0.3f * Random.value);

			// Each clash lands at a random point within 100 units of the world origin, after a
			// random pause of up to 0.3 seconds.
			Vector3 pos = Random.insideUnitCircle * 100;
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.gongs, 0.4f, pos);
			EffectsController.CreateClashEffect(pos.x, pos.y);
			EffectsController.CreateSparks(30, pos.x, pos.y, 0, 200, 400);

			splatters[i].SetActive(true);
		}
		// Also reveals any splatters beyond the first ten.
		for (int i = 0; i < splatters.Length; i++)
		{
			splatters[i].SetActive(true);
		}
		yield return new WaitForSeconds(0.6f);

		skipIntro = true;
		Sound.GetInstance().PlaySoundEffect(soundHolder.startRoundGongSound, 1);
		ScreenShake.Shake(ScreenShakeType.Rumble, 1f);

		kanji.SetActive(true);

		yield return new WaitForSeconds(0.2f);

		title.SetActive(true);

		yield return new WaitForSeconds(0.6f);

		Sound.GetInstance().PlaySoundEffectAt(soundHolder.victoryStingSounds, 0.6f, Camera.main.transform.position, 1);


		yield return new WaitForSeconds(2.2f);

		Sound.GetInstance().PlayMainMusic();

		ScreenShake.Shake(ScreenShakeType.Rumble, 0.5f);

		pressStartSplatter.SetActive(true);

		Vector3 clashPos = new Vector3(-29, -51, 0);
		Sound.GetInstance().PlaySoundEffectAt(soundHolder.gongs, 0.4f, clashPos);
		EffectsController.CreateClashEffect(clashPos.x, clashPos.y);
		EffectsController.CreateSparks(30, clashPos.x, clashPos.y, 0, 200, 400);

		yield return new WaitForSeconds(0.5f);

		pressStartText.SetActive(true);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		else if (InputWrapper.GetButtonDown(InputButton.Accept) || InputWrapper.GetButtonDown(InputButton.Start))
		{
			Application.LoadLevel("Join Screen");
		}
	}
}
