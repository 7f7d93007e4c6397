/*
 * Wobbles a LineRenderer's authored points. Awake records the points and a random pair for each,
 * and Update offsets each point by sines of that pair; the point count is fixed at Awake.
 */
using UnityEngine;

public class WobblyLine : MonoBehaviour 
{
    [SerializeField]
    private float _wobbleSpeed;

    [SerializeField]
    private float _wobbleAmount;

    private LineRenderer _lineRenderer;
    private Vector3[] _startPositions;
    private Vector2[] _offsets;

    private void Awake()
    {
        _lineRenderer = GetComponent<LineRenderer>();

        _startPositions = new Vector3[_lineRenderer.numPositions];
        _lineRenderer.GetPositions(_startPositions);

        _offsets = new Vector2[_startPositions.Length];
        for (int i = 0; i < _offsets.Length; i++)
        {
            _offsets[i] = Random.insideUnitCircle * Mathf.PI;
        }
    }

    private void Update()
    {
        for (int i = 0; i < _startPositions.Length; i++)
        {
            // The random values multiply time rather than adding to it, so each point and axis
            // wobbles at its own rate, up to π times _wobbleSpeed radians per second.
            _lineRenderer.SetPosition(i, _startPositions[i] + new Vector3(Mathf.Sin(_offsets[i].x * Time.time * _wobbleSpeed) * _wobbleAmount, Mathf.Sin(_offsets[i].y * Time.time * _wobbleSpeed) * _wobbleAmount, 0));
        }
    }
}
