/*
 * Runs the round-start fanfare and the end-of-round tally. UIController hides its banner images in
 * Start, then plays a timed coroutine of gongs, splatters, text and sparks. IsDoingIntroFanfare
 * reads true while that coroutine runs. ShowScores activates one ScoreCounter per playing slot and
 * counts each one up from last round's total to the current total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : SingletonBehaviour<UIController>
{
  [SerializeField]
  private ScoreCounter[] _scoreCounters;

  [SerializeField]
  private Image _roundText;

  [SerializeField]
  private Image _fightText;

  [SerializeField]
  private Image _roundSplatter;

  [SerializeField]
  private Image _fightSplatter;

  [SerializeField]
  private Image _showdownText;

  [SerializeField]
  private Sprite[] _roundSprites;

  private bool _isDoingIntroFanfare;
  public bool IsDoingIntroFanfare { get { return _isDoingIntroFanfare; } }

  private PauseMenu _pauseMenu;
  public PauseMenu PauseMenu { get { return _pauseMenu; } }

  public override void Awake()
  {
    base.Awake();
    _pauseMenu = GetComponentInChildren<PauseMenu>();
  }

  void Start()
  {
    _roundText.gameObject.SetActive(false);
    _fightText.gameObject.SetActive(false);
    _roundSplatter.gameObject.SetActive(false);
    _fightSplatter.gameObject.SetActive(false);
    _showdownText.gameObject.SetActive(false);

    StartCoroutine(FightIntroRoutine());
  }

  private void Clash(Vector3 position)
  {
    // Treats the UI element's position as screen coordinates, converts it to world space, and
    // jitters it by up to ten units so repeated clashes do not land on the same spot.
    position = Camera.main.ScreenToWorldPoint(position);
    position += (UnityEngine.Random.insideUnitCircle * 10f).ToVector3();
    Sound.GetInstance().PlaySoundEffectAt(Sound.SoundHolder.gongs, 0.4f, position);
    EffectsController.CreateClashEffect(position.x, position.y);
    EffectsController.CreateSparks(30, position.x, position.y, 0f, 200f, 400f);
  }

  private IEnumerator FightIntroRoutine()
  {
    // _roundSprites needs an entry for every stage index that CurrentStage can return.
    _roundText.sprite = _roundSprites[GameController.CurrentStage];
    // The flag stays true for about three seconds, the sum of the waits below, and is cleared only
    // after the final sparks.
    _isDoingIntroFanfare = true;
    yield return new WaitForSeconds(0.5f);

    ScreenShake.Shake(ScreenShakeType.Rumble, 1f);
    Sound.GetInstance().PlaySoundEffect(Sound.SoundHolder.startRoundGongSound, 0.3f);
    _roundSplatter.gameObject.SetActive(true);
    Clash(_roundSplatter.transform.position);
    yield return new WaitForSeconds(0.25f);

    (GameController.IsShowdown ? _showdownText : _roundText).gameObject.SetActive(true);
    // The clash plays at the round text's position even when the showdown text is the one shown.
    Clash(_roundText.transform.position);
    yield return new WaitForSeconds(0.5f);

    _fightSplatter.gameObject.SetActive(true);
    Clash(_fightSplatter.transform.position);
    yield return new WaitForSeconds(0.25f);

    Sound.GetInstance().PlaySoundEffectAt(Sound.SoundHolder.victoryStingSounds, 0.4f, Camera.main.transform.position, 1f);
    _fightText.gameObject.SetActive(true);
    Clash(_fightText.transform.position);
    yield return new WaitForSeconds(1.5f);

    _roundText.gameObject.SetActive(false);
    _fightText.gameObject.SetActive(false);
    _roundSplatter.gameObject.SetActive(false);
    _fightSplatter.gameObject.SetActive(false);
    _showdownText.gameObject.SetActive(false);

    ScreenShake.Shake(ScreenShakeType.Rumble, 0.5f);
    for (int i = 0; i < 10; ++i)
    {
      // Ten spark bursts with x between -40 and 39 and y within 20 units of the camera's height.
      EffectsController.CreateSparks(10, UnityEngine.Random.Range(-40, 40), Camera.main.transform.position.y + UnityEngine.Random.Range(-20, 20), 0f, 200f, 400f);
    }

    _isDoingIntroFanfare = false;
  }

  public Coroutine ShowScores()
  {
    for (int i = 0; i < 4; ++i)
    {
      _scoreCounters[i].gameObject.SetActive(GameController.IsPlayerPlaying(i));
    }
    // Returns the coroutine so a caller can yield on it until every tally has finished.
    return StartCoroutine(ShowScoresRoutine());
  }

  private IEnumerator ShowScoresRoutine()
  {
    // Set the scores to start at last round's scores
    for (int i = 0; i < 4; ++i)
    {
      _scoreCounters[i].SetScore(GameController.GetPlayerScore(i) - GameController.GetRecentPlayerScore(i));
    }

    // Animate the new scores tallying up
    for (int i = 0; i < 4; ++i)
    {
      int currentScore = _scoreCounters[i].Score;
      // Players are tallied one after another, one point per second with a rumble and a hit sound.
      // A player with no recent points adds no wait.
      while (currentScore < GameController.GetPlayerScore(i))
      {
        yield return new WaitForSeconds(1f);
        ScreenShake.Shake(ScreenShakeType.Rumble, 0.5f);
        Sound.GetInstance().PlaySoundEffect(Sound.SoundHolder.hitSounds, 0.25f);
        _scoreCounters[i].SetScore(currentScore + 1);
        currentScore++;
      }
    }
  }
}
