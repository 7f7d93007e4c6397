/*
 * Samples curves into point arrays and measures or walks the resulting polylines. The
 * CatmullRomSpline overloads for float, Vector2, Vector3 and Vector4 knots each allocate
 * count*steps+1 samples and fill them one segment at a time through the matching
 * CatmullRomSplineSegment. Segment 0 writes the first point, and each segment writes steps further
 * points, so neighbouring segments share one boundary sample. BezierSpline does the same with
 * groups of four control points. Length, Lengths, DebugDraw and MoveOnPath consume Vector3 sample
 * arrays, and CatmullRomFunctionSample evaluates a one-dimensional curve through (x, y) knots.
 */
using System.Collections.Generic;
using UnityEngine;

public class bbPolyLineUtility
{
    public static float[] CatmullRomSpline(float[] argKnots, int argStepCount, bool argClosed)
    {
        // An open curve has one segment fewer than its knots, while a closed curve adds a segment
        // that wraps from the last knot back to the first.
        int trim;
        if (argClosed)
        {
            trim = 0;
        }
        else
        {
            trim = 1;
        }
        // Example: 4 knots with 10 steps give 3 segments and 31 samples when open, or 4 segments
        // and 41 samples when closed. In the closed case the last sample equals the first knot.
        int count = argKnots.Length - trim;
        // One open knot or zero knots yield an empty array rather than a single point.
        if (count < 1)
        {
            return new float[0];
        }
        float[] spline = new float[count * argStepCount + 1];
        for (int i = 0; i < count; i++)
        {
            CatmullRomSplineSegment(spline, i * argStepCount, i, argKnots, argStepCount, argClosed);
        }
        return spline;
    }

    /// <summary>
    /// Same layout and segment count as the float overload, applied to both components.
    /// </summary>
    public static Vector2[] CatmullRomSpline(Vector2[] argKnots, int argStepCount, bool argClosed)
    {
        int trim;
        if (argClosed)
        {
            trim = 0;
        }
        else
        {
            trim = 1;
        }
        int count = argKnots.Length - trim;
        if (count < 1)
        {
            return new Vector2[0];
        }
        Vector2[] spline = new Vector2[count * argStepCount + 1];
        for (int i = 0; i < count; i++)
        {
            CatmullRomSplineSegment(spline, i * argStepCount, i, argKnots, argStepCount, argClosed);
        }
        return spline;
    }

    /// <summary>
    /// Same layout and segment count as the float overload, applied to three components.
    /// </summary>
    public static Vector3[] CatmullRomSpline(Vector3[] argKnots, int argStepCount, bool argClosed)
    {
        int trim;
        if (argClosed)
        {
            trim = 0;
        }
        else
        {
            trim = 1;
        }
        int count = argKnots.Length - trim;
        if (count < 1)
        {
            return new Vector3[0];
        }
        Vector3[] spline = new Vector3[count * argStepCount + 1];
        for (int i = 0; i < count; i++)
        {
            CatmullRomSplineSegment(spline, i * argStepCount, i, argKnots, argStepCount, argClosed);
        }
        return spline;
    }

    /// <summary>
    /// Same layout and segment count as the float overload, applied to four components.
    /// </summary>
    public static Vector4[] CatmullRomSpline(Vector4[] argKnots, int argStepCount, bool argClosed)
    {
        int trim;
        if (argClosed)
        {
            trim = 0;
        }
        else
        {
            trim = 1;
        }
        int count = argKnots.Length - trim;
        if (count < 1)
        {
            return new Vector4[0];
        }
        Vector4[] spline = new Vector4[count * argStepCount + 1];
        for (int i = 0; i < count; i++)
        {
            CatmullRomSplineSegment(spline, i * argStepCount, i, argKnots, argStepCount, argClosed);
        }
        return spline;
    }

    /// <summary>
    /// Writes samples argStartIndex+1 through argStartIndex+argStepCount, plus argStartIndex itself
    /// for segment 0. The caller's array must be large enough for these writes.
    /// </summary>
    public static void CatmullRomSplineSegment(float[] argSpline, int argStartIndex, int argSegment, float[] argKnots, int argStepCount, bool argClosed)
    {
        int knotCount = argKnots.Length;
        // Out-of-range segments and empty knot arrays return without writing, leaving those slots
        // at their previous values.
        if (!argClosed && argSegment >= (knotCount - 1) || (argClosed && argSegment >= knotCount || knotCount == 0))
        {
            return;
        }
        float previous;
        float current;
        float next;
        float afterNext;
        // Open curves clamp missing neighbours to the end knots, so the first and last segments
        // reuse an end knot as their outer neighbour.
        if (!argClosed)
        {
            previous = argKnots[(argSegment <= 0 ? 0 : argSegment - 1)];
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1 >= knotCount ? knotCount - 1 : argSegment + 1)];
            afterNext = argKnots[(argSegment + 2 >= knotCount ? knotCount - 1 : argSegment + 2)];
        }
        else
        {
            // Closed curves wrap the neighbours around the ends with modulo and, for the previous
            // knot, with knotCount-1.
            previous = argKnots[(argSegment <= 0 ? knotCount - 1 : argSegment - 1)];
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1) % knotCount];
            afterNext = argKnots[(argSegment + 2) % knotCount];
        }
        // These are the uniform Catmull-Rom cubic coefficients doubled, which the 0.5 below
        // undoes. At t=0 the result is current, and at t=1 it is next.
        float a0 = 2f * current;
        float a1 = -previous + next;
        float a2 = 2f * previous - 5f * current + 4f * next - afterNext;
        float a3 = -previous + 3f * current - 3f * next + afterNext;
        float step = 1f / argStepCount;
        // The t=0 point of a later segment equals the t=1 point of the one before, so only segment
        // 0 writes it and the loop starts at 1.
        if (argSegment == 0)
        {
            argSpline[argStartIndex] = current;
        }
        for (int i = 1; i <= argStepCount; i++)
        {
            float t = i * step;
            float t2 = t * t;
            float t3 = t2 * t;
            argSpline[argStartIndex + i] = 0.5f * (a0 + a1 * t + a2 * t2 + a3 * t3);
        }
    }

    /// <summary>
    /// Vector2 version of the segment sampler: same bounds, neighbour rules and shared boundary
    /// sample, with the polynomial applied separately to x and y.
    /// </summary>
    public static void CatmullRomSplineSegment(Vector2[] argSpline, int argStartIndex, int argSegment, Vector2[] argKnots, int argStepCount, bool argClosed)
    {
        Vector2 previous;
        Vector2 current;
        Vector2 next;
        Vector2 afterNext;
        int knotCount = argKnots.Length;
        if (!argClosed && argSegment >= (knotCount - 1) || (argClosed && argSegment >= knotCount || knotCount == 0))
        {
            return;
        }
        if (!argClosed)
        {
            previous = (argSegment <= 0 ? argKnots[0] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1 >= knotCount ? knotCount - 1 : argSegment + 1)];
            afterNext = argKnots[(argSegment + 2 >= knotCount ? knotCount - 1 : argSegment + 2)];
        }
        else
        {
            previous = (argSegment <= 0 ? argKnots[knotCount - 1] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1) % knotCount];
            afterNext = argKnots[(argSegment + 2) % knotCount];
        }
        float x0 = 2f * current.x;
        float x1 = -previous.x + next.x;
        float x2 = 2f * previous.x - 5f * current.x + 4f * next.x - afterNext.x;
        float x3 = -previous.x + 3f * current.x - 3f * next.x + afterNext.x;
        float y0 = 2f * current.y;
        float y1 = -previous.y + next.y;
        float y2 = 2f * previous.y - 5f * current.y + 4f * next.y - afterNext.y;
        float y3 = -previous.y + 3f * current.y - 3f * next.y + afterNext.y;
        float step = 1f / argStepCount;
        if (argSegment == 0)
        {
            argSpline[argStartIndex] = current;
        }
        for (int i = 1; i <= argStepCount; i++)
        {
            float t = i * step;
            float t2 = t * t;
            float t3 = t2 * t;
            argSpline[argStartIndex + i] = new Vector2(0.5f * (x0 + x1 * t + x2 * t2 + x3 * t3), 0.5f * (y0 + y1 * t + y2 * t2 + y3 * t3));
        }
    }

    /// <summary>
    /// Vector3 version of the segment sampler, applying the same polynomial separately to x, y and
    /// z.
    /// </summary>
    public static void CatmullRomSplineSegment(Vector3[] argSpline, int argStartIndex, int argSegment, Vector3[] argKnots, int argStepCount, bool argClosed)
    {
        Vector3 previous;
        Vector3 current;
        Vector3 next;
        Vector3 afterNext;
        int knotCount = argKnots.Length;
        if (!argClosed && argSegment >= (knotCount - 1) || (argClosed && argSegment >= knotCount || knotCount == 0))
        {
            return;
        }
        if (!argClosed)
        {
            previous = (argSegment <= 0 ? argKnots[0] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1 >= knotCount ? knotCount - 1 : argSegment + 1)];
            afterNext = argKnots[(argSegment + 2 >= knotCount ? knotCount - 1 : argSegment + 2)];
        }
        else
        {
            previous = (argSegment <= 0 ? argKnots[knotCount - 1] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1) % knotCount];
            afterNext = argKnots[(argSegment + 2) % knotCount];
        }
        float x0 = 2f * current.x;
        float x1 = -previous.x + next.x;
        float x2 = 2f * previous.x - 5f * current.x + 4f * next.x - afterNext.x;
        float x3 = -previous.x + 3f * current.x - 3f * next.x + afterNext.x;
        float y0 = 2f * current.y;
        float y1 = -previous.y + next.y;
        float y2 = 2f * previous.y - 5f * current.y + 4f * next.y - afterNext.y;
        float y3 = -previous.y + 3f * current.y - 3f * next.y + afterNext.y;
        float z0 = 2f * current.z;
        float z1 = -previous.z + next.z;
        float z2 = 2f * previous.z - 5f * current.z + 4f * next.z - afterNext.z;
        float z3 = -previous.z + 3f * current.z - 3f * next.z + afterNext.z;
        float step = 1f / argStepCount;
        if (argSegment == 0)
        {
            argSpline[argStartIndex] = current;
        }
        for (int i = 1; i <= argStepCount; i++)
        {
            float t = i * step;
            float t2 = t * t;
            float t3 = t2 * t;
            argSpline[argStartIndex + i] = new Vector3(0.5f * (x0 + x1 * t + x2 * t2 + x3 * t3), 0.5f * (y0 + y1 * t + y2 * t2 + y3 * t3), 0.5f * (z0 + z1 * t + z2 * t2 + z3 * t3));
        }
    }

    /// <summary>
    /// Vector4 version of the segment sampler, applying the same polynomial separately to x, y, z
    /// and w.
    /// </summary>
    public static void CatmullRomSplineSegment(Vector4[] argSpline, int argStartIndex, int argSegment, Vector4[] argKnots, int argStepCount, bool argClosed)
    {
        Vector4 previous;
        Vector4 current;
        Vector4 next;
        Vector4 afterNext;
        int knotCount = argKnots.Length;
        if (!argClosed && argSegment >= (knotCount - 1) || (argClosed && argSegment >= knotCount || knotCount == 0))
        {
            return;
        }
        if (!argClosed)
        {
            previous = (argSegment <= 0 ? argKnots[0] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1 >= knotCount ? knotCount - 1 : argSegment + 1)];
            afterNext = argKnots[(argSegment + 2 >= knotCount ? knotCount - 1 : argSegment + 2)];
        }
        else
        {
            previous = (argSegment <= 0 ? argKnots[knotCount - 1] : argKnots[argSegment - 1]);
            current = argKnots[argSegment];
            next = argKnots[(argSegment + 1) % knotCount];
            afterNext = argKnots[(argSegment + 2) % knotCount];
        }
        float x0 = 2f * current.x;
        float x1 = -previous.x + next.x;
        float x2 = 2f * previous.x - 5f * current.x + 4f * next.x - afterNext.x;
        float x3 = -previous.x + 3f * current.x - 3f * next.x + afterNext.x;
        float y0 = 2f * current.y;
        float y1 = -previous.y + next.y;
        float y2 = 2f * previous.y - 5f * current.y + 4f * next.y - afterNext.y;
        float y3 = -previous.y + 3f * current.y - 3f * next.y + afterNext.y;
        float z0 = 2f * current.z;
        float z1 = -previous.z + next.z;
        float z2 = 2f * previous.z - 5f * current.z + 4f * next.z - afterNext.z;
        float z3 = -previous.z + 3f * current.z - 3f * next.z + afterNext.z;
        float w0 = 2f * current.w;
        float w1 = -previous.w + next.w;
        float w2 = 2f * previous.w - 5f * current.w + 4f * next.w - afterNext.w;
        float w3 = -previous.w + 3f * current.w - 3f * next.w + afterNext.w;
        float step = 1f / argStepCount;
        if (argSegment == 0)
        {
            argSpline[argStartIndex] = current;
        }
        for (int i = 1; i <= argStepCount; i++)
        {
            float t = i * step;
            float t2 = t * t;
            float t3 = t2 * t;
            argSpline[argStartIndex + i] = new Vector4(0.5f * (x0 + x1 * t + x2 * t2 + x3 * t3), 0.5f * (y0 + y1 * t + y2 * t2 + y3 * t3), 0.5f * (z0 + z1 * t + z2 * t2 + z3 * t3), 0.5f * (w0 + w1 * t + w2 * t2 + w3 * t3));
        }
    }

    /// <summary>
    /// Draws a line between each pair of consecutive samples; arrays with fewer than two points
    /// draw nothing.
    /// </summary>
    public static void DebugDraw(Vector3[] argSpline, Color argColor)
    {
        int length = argSpline.Length;
        for (int i = 1; i < length; i++)
        {
            Debug.DrawLine(argSpline[i - 1], argSpline[i], argColor);
        }
    }

    /// <summary>
    /// Sums the straight distances between consecutive samples, so for a sampled curve it
    /// approaches the true length as the step count grows.
    /// </summary>
    public static float Length(Vector3[] argSpline)
    {
        float total = 0f;
        int length = argSpline.Length;
        for (int i = 1; i < length; i++)
        {
            total += Vector3.Distance(argSpline[i - 1], argSpline[i]);
        }
        return total;
    }

    /// <summary>
    /// lengths[i] is the distance from sample i to sample i+1, and the out parameter receives their
    /// sum. Fewer than two samples give an empty array and a total of 0.
    /// </summary>
    public static float[] Lengths(out float argTotalLength, Vector3[] argSpline)
    {
        argTotalLength = 0f;
        int length = argSpline.Length - 1;
        if (length < 1)
        {
            return new float[0];
        }
        float[] lengths = new float[length];
        for (int i = 0; i < length; i++)
        {
            lengths[i] = Vector3.Distance(argSpline[i], argSpline[i + 1]);
            argTotalLength += lengths[i];
        }
        return lengths;
    }

    /// <summary>
    /// Walks from argStartPosition toward argWaypoints[argStartIndex] and then along the later
    /// waypoints, spending |argDistance|, so the sign is ignored. It returns how many waypoints
    /// were fully reached. Example: start (0,0,0), waypoints (3,0,0) and (3,4,0), distance 5. The
    /// first leg costs 3, leaving 2. The second leg is 4 long, so the walk stops at (3,2,0),
    /// returns 1 and the direction is (0,1,0).
    /// </summary>
    public static int MoveOnPath(out Vector3 argPosition, out Vector3 argDirection, Vector3[] argWaypoints, int argStartIndex, Vector3 argStartPosition, float argDistance)
    {
        int waypointCount = argWaypoints.Length;
        int index = argStartIndex;
        float sqrStepLength = 1f;
        float remainingDistance = Mathf.Abs(argDistance);
        argPosition = argStartPosition;
        // Returned unchanged, as forward, when no leg is examined, such as with a zero distance or
        // a start index past the end.
        argDirection = Vector3.forward;
        while (remainingDistance > Mathf.Epsilon && index < waypointCount)
        {
            argDirection = argWaypoints[index] - argPosition;
            sqrStepLength = argDirection.sqrMagnitude;
            // Comparing squared lengths avoids a square root unless the walk actually moves along
            // this leg.
            if (sqrStepLength > remainingDistance * remainingDistance)
            {
                argPosition = argPosition + argDirection * (remainingDistance / Mathf.Sqrt(sqrStepLength));
                break;
            }
            else
            {
                // A waypoint at the current position costs nothing and is simply passed.
                argPosition = argWaypoints[index];
                remainingDistance -= Mathf.Sqrt(sqrStepLength);
                index++;
            }
        }
        // Running past the last waypoint leaves the position on it, and the direction is that of
        // the last leg walked.
        argDirection = argDirection.normalized;
        return index - argStartIndex;
    }

    /// <summary>
    /// Each segment uses its own four knots, 4i to 4i+3, and any remainder knots beyond a multiple
    /// of four give no extra segment.
    /// </summary>
    public static Vector3[] BezierSpline(Vector3[] knots, int stepCount, bool closed)
    {
        int count = knots.Length / 4;
        if (count < 1)
        {
            return new Vector3[0];
        }
        Vector3[] spline = new Vector3[count * stepCount + 1];
        for (int i = 0; i < count; i++)
        {
            BezierSplineSegment(spline, i * stepCount, i, knots, stepCount, closed);
        }
        return spline;
    }

    /// <summary>
    /// The groups of four are not joined: the next segment never writes its own t=0 point, so a
    /// continuous curve needs each group's last knot to equal the next group's first.
    /// </summary>
    public static void BezierSplineSegment(Vector3[] spline, int startIndex, int segment, Vector3[] knots, int stepCount, bool closed)
    {
        int length = knots.Length;
        // Invalid input logs a warning and returns without writing samples.
        if (knots.Length % 4 != 0)
        {
            Debug.LogWarning(string.Format("Bezier knot count must be divisible by 4, got {0} (knots.Length)", knots.Length));
            return;
        }
        else if (knots.Length / 4 <= segment)
        {
            Debug.LogWarning(string.Format("Segment out of range, max {0} got {1} (knots.Length)", knots.Length / 4, segment));
            return;
        }
        else if (spline.Length <= startIndex)
        {
            Debug.LogWarning(string.Format("StartIndex out of range, max {0} got {1} (spline.Length)", spline.Length, startIndex));
            return;
        }
        else
        {
            int firstKnot = 4 * segment;
            Vector3 p0 = knots[firstKnot];
            Vector3 p1 = (closed ? knots[(firstKnot + 1) % length] : knots[firstKnot + 1]);
            Vector3 p2 = (closed ? knots[(firstKnot + 2) % length] : knots[firstKnot + 2]);
            Vector3 p3 = (closed ? knots[(firstKnot + 3) % length] : knots[firstKnot + 3]);
            // Power-basis form of the cubic Bezier: c = 3(p1-p0), b = 3(p2-p1)-c and a =
            // p3-p0-c-b, so t=0 gives p0 and t=1 gives p3.
            float cx = 3f * (p1.x - p0.x);
            float bx = 3f * (p2.x - p1.x) - cx;
            float ax = p3.x - p0.x - cx - bx;
            float cy = 3f * (p1.y - p0.y);
            float by = 3f * (p2.y - p1.y) - cy;
            float ay = p3.y - p0.y - cy - by;
            float cz = 3f * (p1.z - p0.z);
            float bz = 3f * (p2.z - p1.z) - cz;
            float az = p3.z - p0.z - cz - bz;
            float step = 1f / stepCount;
            if (segment == 0)
            {
                spline[startIndex] = p0;
            }
            for (int i = 1; i <= stepCount; i++)
            {
                float t = i * step;
                float t2 = t * t;
                float t3 = t2 * t;
                spline[startIndex + i] = new Vector3(ax * t3 + bx * t2 + cx * t + p0.x, ay * t3 + by * t2 + cy * t + p0.y, az * t3 + bz * t2 + cz * t + p0.z);
            }
            return;
        }
    }

    /// <summary>
    /// Treats the knots as (x, y) points of a function and returns y at argTime. It returns false
    /// only for null or empty input, and a single knot gives a constant.
    /// </summary>
    public static bool CatmullRomFunctionSample(out float output, Vector2[] argKnots, float argTime)
    {
        if (argKnots == null)
        {
            output = 0f;
            return false;
        }
        // The knots are copied into a new list, so sorting leaves the caller's array in its
        // original order.
        List<Vector2> sortedKnots = new List<Vector2>(argKnots);
        int count = sortedKnots.Count;
        if (count < 1)
        {
            output = 0f;
            return false;
        }
        if (count < 2)
        {
            output = sortedKnots[0].y;
            return true;
        }
        sortedKnots.Sort((a, b) => a.x.CompareTo(b.x));
        // Dividing by the largest x puts the last knot at 1, and the time is scaled the same way.
        // Times beyond the last knot wrap around with modulo 1, while a time exactly at the last
        // knot stays at 1.
        float maxX = sortedKnots[count - 1].x;
        for (int i = 0; i < count; i++)
        {
            sortedKnots[i] = new Vector2(sortedKnots[i].x / maxX, sortedKnots[i].y);
        }
        argTime = argTime / maxX;
        if (argTime > 1f)
        {
            argTime = argTime % 1f;
        }
        int segmentIndex = -1;
        // Only j=0 can take the first branch, for times before the first knot, which return its y.
        // A time inside the knots finds the pair that brackets it.
        for (int j = 0; j < count - 1; j++)
        {
            if (sortedKnots[j].x > argTime)
            {
                output = sortedKnots[j].y;
                return true;
            }
            else if (sortedKnots[j].x <= argTime && sortedKnots[j + 1].x >= argTime)
            {
                segmentIndex = j;
                break;
            }
        }
        if (segmentIndex < 0)
        {
            output = sortedKnots[count - 1].y;
            return true;
        }
        // Example: knots (0,0), (2,10) and (4,0) at time 1 normalise to x 0, 0.5 and 1 with time
        // 0.25. Segment 0 has local t 0.5, and its coefficients 0, 10, 40 and -30 give the output
        // 5.625.
        argTime = Mathf.InverseLerp(sortedKnots[segmentIndex].x, sortedKnots[segmentIndex + 1].x, argTime);
        // Neighbours are clamped at both ends, as for open splines.
        Vector2 previous = sortedKnots[(segmentIndex > 0 ? segmentIndex - 1 : 0)];
        Vector2 current = sortedKnots[segmentIndex];
        Vector2 next = sortedKnots[(segmentIndex + 1 >= count ? count - 1 : segmentIndex + 1)];
        Vector2 afterNext = sortedKnots[(segmentIndex + 2 >= count ? count - 1 : segmentIndex + 2)];
        float a0 = 2f * current.y;
        float a1 = -previous.y + next.y;
        float a2 = 2f * previous.y - 5f * current.y + 4f * next.y - afterNext.y;
        float a3 = -previous.y + 3f * current.y - 3f * next.y + afterNext.y;
        float t = argTime;
        float t2 = t * t;
        float t3 = t2 * t;
        output = 0.5f * (a0 + a1 * t + a2 * t2 + a3 * t3);
        return true;
    }
}
