/*
 * Holds the static state of one match for up to four players: the shuffled stage order, total and
 * per-stage scores, the current leaders, and the pause and showdown flags. StartGame resets this
 * state and loads the first stage. AwardPoint updates the scores and works out the leaders again.
 * EndStage runs a coroutine that plays the sting, shows scores and then loads the next stage, a
 * showdown stage for tied leaders, or the Victory scene. During a showdown IsPlayerPlaying admits
 * only the leaders. UnPause restores the time scale saved by the matching Pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameController
{
    public const int NUM_ROUNDS_PER_STAGE = 3;

    /// <summary>
    /// Scene names in play order, passed to Shuffle once in the static constructor; StartGame does
    /// not reshuffle, so later games reuse the same order.
    /// </summary>
    private static string[] _stageRotation;
    private static int _numPlayersPlaying;
    private static int[] _scores;
    private static int[] _recentScores;
    /// <summary>
    /// Indices of every player tied for the highest total; null until the first AwardPoint.
    /// </summary>
    private static int[] _leadingPlayers;
    private static int _currentStage;
    private static bool _isShowdown;
    /// <summary>
    /// Set for the whole EndStageRoutine, so repeated EndStage calls start only one routine.
    /// </summary>
    private static bool _stageIsEnding;
    private static bool _isPaused;
    private static float _timeScaleWhenPaused;

    static GameController()
    {
        _scores = new int[4];
        _recentScores = new int[4];
        var rotation = new List<string>
        {
            "KombatMikeForest",
            "KombatNewForest",
            "KombatMoonRiver",
            "KombatSunset",
            "KombatSkybridge"
        };
        rotation.Shuffle();
        _stageRotation = rotation.ToArray();
    }

    public static bool IsShowdown
    {
        get { return _isShowdown; }
    }

    public static int WinningPlayer
    {
        // Before any point is awarded this returns a random player 0 to 3 (the int Range excludes
        // its upper bound); otherwise it returns the lowest-numbered leader.
        get { return _leadingPlayers == null ? UnityEngine.Random.Range(0, 4) : _leadingPlayers[0]; }
    }

    public static int CurrentStage
    {
        get { return _currentStage; }
    }

    public static bool IsPaused
    {
        get { return _isPaused; }
    }

    public static void EndStage()
    {
        // A static class cannot run coroutines, so the routine is hosted on the hero controller
        // instance.
        if (!_stageIsEnding) HeroController.instance.StartCoroutine(EndStageRoutine());
    }

    private static IEnumerator EndStageRoutine()
    {
        _stageIsEnding = true;
        // Incremented before the waits, so CurrentStage already reports the next stage while the
        // scores are shown.
        _currentStage++;
        // Showdown stages skip the sting and the score screen.
        if (!_isShowdown)
        {
            yield return new WaitForSeconds(1f);
            Sound.GetInstance()
                .PlaySoundEffectAt(Sound.SoundHolder.victoryStingSounds, 0.6f, Camera.main.transform.position, 1f);
            yield return new WaitForSeconds(4f);
            yield return UIController.Instance.ShowScores();
        }
        yield return new WaitForSeconds(3f);
        _recentScores = new int[4];
        _stageIsEnding = false;
        // With five scenes, the fifth EndStage call brings _currentStage to 4. A single leader
        // then goes to Victory, while tied leaders replay scene index 4 as a showdown.
        if (_currentStage >= _stageRotation.Length - 1)
        {
            if (_leadingPlayers.Length == 1)
                SceneManager.LoadScene("Victory");
            else
            {
                _isShowdown = true;
                SceneManager.LoadScene(_stageRotation[_currentStage]);
            }
        }
        else
            SceneManager.LoadScene(_stageRotation[_currentStage]);
    }

    public static void Pause()
    {
        // Saves the current scale so UnPause restores it instead of assuming 1.
        _timeScaleWhenPaused = Time.timeScale;
        Time.timeScale = 0;
        _isPaused = true;
        UIController.Instance.PauseMenu.Show();
    }

    public static void UnPause()
    {
        Time.timeScale = _timeScaleWhenPaused;
        _isPaused = false;
        UIController.Instance.PauseMenu.Hide();
    }

    public static void StartGame(int numPlayers)
    {
        _numPlayersPlaying = numPlayers;
        _isPaused = false;
        _stageIsEnding = false;
        _scores = new int[4];
        _recentScores = new int[4];
        _currentStage = 0;
        _isShowdown = false;
        SceneManager.LoadScene(_stageRotation[0]);
    }

    public static bool IsPlayerPlaying(int playerNum)
    {
        // When StartGame was never called, for example when a stage scene is launched directly,
        // the hero controller's test player count is used and kept.
        if (_numPlayersPlaying == 0) _numPlayersPlaying = HeroController.instance.numTestPlayers;
        if (_isShowdown)
        {
            for (var i = 0; i < _leadingPlayers.Length; i++)
                if (_leadingPlayers[i] == playerNum)
                    return true;
            return false;
        }
        // Players are numbered from 0, so with 2 players only 0 and 1 are playing.
        return playerNum < _numPlayersPlaying;
    }

    public static int GetPlayerScore(int playerNum)
    {
        return _scores[playerNum];
    }

    public static int GetRecentPlayerScore(int playerNum)
    {
        return _recentScores[playerNum];
    }

    /// <summary>
    /// All four slots are scanned, including players who are not playing. Example: totals {2,3,3,0}
    /// give leaders {1,2}.
    /// </summary>
    public static void AwardPoint(int playerNum)
    {
        _scores[playerNum]++;
        _recentScores[playerNum]++;
        var newLeadingPlayers = new List<int>();
        // Starting below any score makes slot 0 the first provisional leader.
        var largestScore = -1;
        for (var i = 0; i < 4; i++)
            if (_scores[i] > largestScore)
            {
                newLeadingPlayers.Clear();
                newLeadingPlayers.Add(i);
                largestScore = _scores[i];
            }
            else if (_scores[i] == largestScore)
                newLeadingPlayers.Add(i);
        _leadingPlayers = newLeadingPlayers.ToArray();
    }
}
