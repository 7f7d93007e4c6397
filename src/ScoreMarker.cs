/*
 * One group of tally strokes: shows a value by toggling its stroke images.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreMarker : MonoBehaviour
{
  [SerializeField]
  private Image[] _markers;

  [SerializeField]
  private Sprite[] _horizontalSprites;

  [SerializeField]
  private Sprite[] _verticalSprites;

  void Awake()
  {
    for (int i = 0; i < _markers.Length; ++i)
    {
      // The first four strokes get a random upright sprite and any later strokes a random
      // horizontal one, which gives the crossed tally look. The choice is made once, when the
      // marker wakes.
      _markers[i].sprite = RandomUtils.Choose(i < 4 ? _verticalSprites : _horizontalSprites);
    }
  }

  public void SetColour(Color colour)
  {
    for (int i = 0; i < _markers.Length; ++i)
    {
      _markers[i].color = colour;
    }
  }

  public void SetValue(int value)
  {
    for (int i = 0; i < _markers.Length; ++i)
    {
      // Shows exactly the first value strokes, so a value of zero hides them all.
      _markers[i].gameObject.SetActive(i < value);
    }
  }
}
