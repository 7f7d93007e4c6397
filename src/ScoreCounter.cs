/*
 * Draws one player's score as groups of five tally strokes: it splits the score into full and
 * partial markers kept in a child pool and colours them for its player.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
  [SerializeField]
  private GameObject _markerPrefab;

  [SerializeField]
  private int _playerNum;

  /// <summary>
  /// Created in Awake, so SetScore must not run before Awake.
  /// </summary>
  private ChildPool<ScoreMarker> _markers;
  private int _score;

  public int Score { get { return _score; } }

  void Awake()
  {
    _markers = new ChildPool<ScoreMarker>(transform, _markerPrefab, 5);
  }

  public void SetScore(int score)
  {
    _score = score;

    // Splits the score into full five-stroke markers plus one partial marker for the remainder.
    // For 13 that gives two markers of 5 and one of 3, and for 10 just two markers of 5 with no
    // partial one.
    int doubleMarkerValues = Mathf.FloorToInt((score / 5f));
    int singleMarkerValue = score % 5;
    _markers.SetElementCount(singleMarkerValue == 0 ? doubleMarkerValues : doubleMarkerValues + 1);

    for (int i = 0; i < _markers.ElementCount; ++i)
    {
      // The colour is looked up by _playerNum in the hero controller's list, so that list needs an
      // entry for every player slot in use.
      _markers[i].SetColour(HeroController.instance.heroUIColours[_playerNum]);
      if (i < doubleMarkerValues)
      {
        _markers[i].SetValue(5);
      }
      else
      {
        _markers[i].SetValue(singleMarkerValue);
      }
    }
  }

  [ContextMenu("Set Random Score")]
  private void SetRandomScore()
  {
    gameObject.SetActive(true);
    SetScore(UnityEngine.Random.Range(10, 20));
  }
}
