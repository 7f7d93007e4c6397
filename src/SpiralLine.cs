/*
 * Draws a square spiral: points leave the object along four jittered diagonals in rotating order
 * and accelerate outward, and the LineRenderer joins them. Awake fills the stack with _maxPoints
 * points whose start times are back-dated, so the line appears complete at once; the coroutine
 * then pushes a new point every _spacing seconds. Update recomputes every position from each
 * point's age and adds a per-point sine wobble.
 */
using UnityEngine;
using System.Collections;

public class SpiralLine : MonoBehaviour 
{
    [SerializeField]
    private float _wobbleSpeed;

    [SerializeField]
    private float _wobbleAmount;

    [SerializeField]
    private int _maxPoints = 60;

    [SerializeField]
    private float _spacing = 1f;

    [SerializeField]
    private float _aspect = 1f;
    
    [SerializeField]
    private float _speed = 1f;

    [SerializeField]
    private float _variation;

    private LineRenderer _lineRenderer;

    private RollingStack<SpiralPoint> _points;

    private void Awake()
    {
        _points = new RollingStack<SpiralPoint>(_maxPoints);
        _lineRenderer = GetComponent<LineRenderer>();

        for (int i = 0; i < _maxPoints; i += 4)
        {
            for (int j = 0; j < 4; j++)
            {
                if ((i + j) < _maxPoints)
                {
                    SpiralPoint point = new SpiralPoint(j, _variation);
                    // Point k is back-dated by (_maxPoints - k - 1) * _spacing. With 60 points and
                    // spacing 1, the first point started 59 s ago and the last starts now.
                    point.startTime = Time.time - (_maxPoints - (i + j + 1)) * _spacing;
                    _points.Push(point);
                }
            }
        }

        StartCoroutine(SpiralRoutine());
    }

    private void Update()
    {
        _points.SetCapacity(_maxPoints);

        _lineRenderer.numPositions = _points.Count;

        for (int i = 0; i < _points.Count; i++)
        {
            float timeDiff = Time.time - _points[i].startTime;
            // Distance grows as age squared over two, as for motion from rest under unit
            // acceleration, so a point 2 s old has moved 2 * _speed along its direction.
            timeDiff = timeDiff * timeDiff * 1 / 2;

            Vector3 pos = (_points[i].direction).ToVector3() * timeDiff * _speed;
            pos.x *= _aspect;
            pos += new Vector3(Mathf.Sin((Time.time + _points[i].offset.x) * _wobbleSpeed) * _wobbleAmount, Mathf.Sin((_points[i].offset.y + Time.time) * _wobbleSpeed) * _wobbleAmount, 0);

            _lineRenderer.SetPosition(i, transform.position + pos);
        }
    }

    private IEnumerator SpiralRoutine()
    {
        while (true)
        {
            for (int i = 0; i < 4; i++)
            {
                _points.Push(new SpiralPoint(i, _variation));

                yield return new WaitForSeconds(_spacing);
            }
        }
    }

    private class SpiralPoint
    {
        public Vector2 direction;
        public float startTime;
        public Vector2 offset;

        public SpiralPoint(int corner, float variation)
        {
            startTime = Time.time;

            switch (corner)
            {
                case 0:
                    direction = new Vector2(1, -1);
                    break;
                case 1:
                    direction = new Vector2(-1, -1);
                    break;
                case 2:
                    direction = new Vector2(-1, 1);
                    break;
                case 3:
                    direction = new Vector2(1, 1);
                    break;
            }

            // offset is a random phase pair within radius π, so the points wobble out of step with
            // one another.
            offset = Random.insideUnitCircle * Mathf.PI;

            // Each axis is jittered by up to ±variation before normalizing, so every direction
            // stays unit length.
            direction += new Vector2(Random.Range(-variation, variation), Random.Range(-variation, variation));
            direction = direction.normalized;
        }
    }
}
