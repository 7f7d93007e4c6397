/*
 * Gathers stateless static helpers for scalar, vector, color and angle math. Angle helpers fold
 * degrees into fixed ranges, and the slice helpers draw an amount down over a duration, with
 * SliceAngle wrapping the remainder through WrapAngle. The weight helpers sum and normalize
 * arrays, and WeightedRandomNumber uses them to pick an index from a UnityEngine.Random roll.
 * Every Lerp overload passes its time through safe_time so a NaN time becomes zero, and the Lerp01
 * variants clamp first. The line-projection helpers build on Lerp and feed ClosestPointToPolyLine;
 * no method keeps state between calls, so they can run in any order.
 */
using System;
using UnityEngine;

public static class bbMath
{
    /// <summary>
    /// Tells if a value is zero, with a built in rounding margin.
    /// </summary>
    /// <param name='value'>
    /// The value to test.
    /// </param>
    /// <returns>
    /// True if the value is effectively zero, false otherwise. 
    /// </returns>
    public static bool IsZero(this float value)
    {
        // Both branches use strict comparisons against Mathf.Epsilon, so exactly zero counts as
        // zero, while NaN fails both tests and returns false.
        if (value < 0) return value > -Mathf.Epsilon;

        return value < Mathf.Epsilon;
    }

    /// <summary>
    /// Tells if a vector is zero, with a built in rounding margin.
    /// </summary>
    /// <param name='vector'>
    /// The vector to test.
    /// </param>
    /// <returns>
    /// True if the vector is effectively zero, false otherwise. 
    /// </returns>
    public static bool IsZero(this Vector3 vector)
    {
        // All three components must pass the scalar test, so a single NaN component makes the
        // result false.
        return IsZero(vector.x) && IsZero(vector.y) && IsZero(vector.z);
    }

    /// <summary>
    /// Reduces a value to its sign (1, -1 or 0), with a built in rounding margin.
    /// </summary>
    /// <param name='value'>
    /// The value to test.
    /// </param>
    /// <returns>
    /// A float representing the sign of the passed value.
    /// </returns>
    public static float SignOrZero(float value)
    {
        // NaN is treated as positive and returns 1, so this overload never returns NaN. Values
        // whose magnitude is not above Mathf.Epsilon return 0.
        if (float.IsNaN(value)) return 1;
        if (value > Mathf.Epsilon) return 1;
        if (value < -Mathf.Epsilon) return -1;
        return 0;
    }

    /// <summary>
    /// Reduces all values of a vector to their signs (1, -1 or 0), with a built in rounding margin.
    /// </summary>
    /// <param name='value'>
    /// The vector to test.
    /// </param>
    /// <returns>
    /// A vector with signed elements.
    /// </returns>
    public static Vector3 SignOrZero(Vector3 value)
    {
        return new Vector3(SignOrZero(value.x), SignOrZero(value.y), SignOrZero(value.z));
    }

    /// <summary>
    /// Absolutes the specified Vector3.
    /// </summary>
    /// <returns>The abs.</returns>
    /// <param name="value">Value.</param>
    public static Vector3 Abs(Vector3 value)
    {
        return new Vector3(Mathf.Abs(value.x), Mathf.Abs(value.y), Mathf.Abs(value.z));
    }


    /// <summary>
    /// Finds the shortest path to a target angle. 
    /// The result lies between -180 and 180 degrees, so a 190 degrees angle will return a value of -170 degrees.
    /// </summary>
    /// <param name="value">Angle.</param>
    public static float ToShortestAngle(float value)
    {
        // Mathf.Repeat maps any input into [0, 360), and anything above 180 then shifts down one
        // turn, giving (-180, 180]. For example, 190 becomes -170 and 540 becomes 180.
        var angle = Mathf.Repeat(value, 360f);

        if (angle > 180f)
            angle -= 360f;

        return angle;
    }

    /// <summary>
    /// Finds the longest path to a target angle. 
    /// The result lies between 0 and 360 degrees, so a -170 degrees angle will return a value of 190 degrees.
    /// </summary>
    /// <returns>The longest angle.</returns>
    /// <param name="angle">Angle.</param>
    public static float ToLongestAngle(float angle)
    {
        angle = ToShortestAngle(angle);

        // Only negative results move up one turn, so the final range is [0, 360).
        if (angle < 0)
            angle = 360.0f + angle;

        return angle;
    }

    /// <summary>
    /// Hands out a share of value proportional to deltaTime over the remaining duration and
    /// subtracts it from both refs, so repeated calls drain value evenly. With value 10 and
    /// duration 2, a 0.5 step returns 2.5 and leaves 7.5 over 1.5, and the next 0.5 step again
    /// returns 2.5. A step that reaches or passes the remaining duration returns all that is left
    /// and zeroes both refs. A zero duration returns 0 and changes nothing.
    /// </summary>
    public static float Slice(ref float value, ref float duration, float deltaTime)
    {
        if (duration == 0) return 0;

        var slice = value;

        if (deltaTime >= duration)
        {
            value = 0;
            duration = 0;
            return slice;
        }

        slice *= (deltaTime / duration);

        value -= slice;
        duration -= deltaTime;

        return slice;
    }

    /// <summary>
    /// Works like Slice, except that the remaining value passes through WrapAngle after each step.
    /// The stored angle therefore stays in [0, 360], while the returned slice is not wrapped.
    /// </summary>
    public static float SliceAngle(ref float value, ref float duration, float deltaTime)
    {
        if (duration == 0) return 0;

        var slice = value;

        if (deltaTime >= duration)
        {
            value = 0;
            duration = 0;
            return slice;
        }

        slice *= (deltaTime / duration);

        value = WrapAngle(value - slice);

        duration -= deltaTime;

        return slice;
    }

    public static void SortByDistance(ref Vector3 a, ref Vector3 b, Vector3 position)
    {
        // Strict less-than means equal distances still swap a and b. After the call, a holds the
        // point nearer to position.
        if ((position - a).sqrMagnitude < (position - b).sqrMagnitude) return;

        Vector3 swap = a;
        a = b;
        b = swap;
    }

    public static int Wrap(int value, int upperLimit)
    {
        // The C# remainder keeps the sign of the dividend, so a negative value is shifted by one
        // upperLimit and reduced again: -7 with 5 gives -2, then 3. A zero upperLimit throws
        // DivideByZeroException.
        if (value < 0) return (upperLimit + (value % upperLimit)) % upperLimit;
        return value % upperLimit;
    }

    /// <summary>
    /// Folds degrees into [0, 360], using a single add or subtract when one turn is enough. For
    /// example, -30 gives 330, 400 gives 40, -400 gives 320 and 800 gives 80. Exactly 360 stays
    /// 360, and -360 becomes 0.
    /// </summary>
    public static float WrapAngle(float angle)
    {
        if (angle < -360) return (angle % 360) + 360;
        if (angle < 0) return angle + 360;
        if (angle > 720) return angle % 360;
        if (angle > 360) return angle - 360;
        return angle;
    }

    /// <summary>
    /// Snaps down to a multiple of step, and a step of 0 leaves the value unchanged. With step 2,
    /// 7.3 gives 6, while the Ceil and Round versions give 8.
    /// </summary>
    public static float QuantizeFloor(float value, float step)
    {
        if (step == 0) return value;

        return Mathf.Floor(value / step) * step;
    }

    public static float QuantizeCeil(float value, float step)
    {
        if (step == 0) return value;

        return Mathf.Ceil(value / step) * step;
    }

    /// <summary>
    /// Mathf.Round sends exact halves to the even integer, so 5 with step 2 is 2.5 steps, which
    /// rounds to 2 and gives 4.
    /// </summary>
    public static float QuantizeRound(float value, float step)
    {
        if (step == 0) return value;

        return Mathf.Round(value / step) * step;
    }

    /// <summary>
    /// The vector overloads apply the same per-component rule as the scalar versions, with one step
    /// shared by every axis.
    /// </summary>
    public static Vector2 QuantizeFloor(Vector2 value, float step)
    {
        if (step == 0) return value;

        return new Vector2(
            Mathf.Floor(value.x / step) * step,
            Mathf.Floor(value.y / step) * step);
    }

    public static Vector2 QuantizeCeil(Vector2 value, float step)
    {
        if (step == 0) return value;

        return new Vector2(
            Mathf.Ceil(value.x / step) * step,
            Mathf.Ceil(value.y / step) * step);
    }

    public static Vector2 QuantizeRound(Vector2 value, float step)
    {
        if (step == 0) return value;

        return new Vector2(
            Mathf.Round(value.x / step) * step,
            Mathf.Round(value.y / step) * step);
    }

    public static Vector3 QuantizeFloor(Vector3 value, float step)
    {
        if (step == 0) return value;

        return new Vector3(
            Mathf.Floor(value.x / step) * step,
            Mathf.Floor(value.y / step) * step,
            Mathf.Floor(value.z / step) * step);
    }

    public static Vector3 QuantizeCeil(Vector3 value, float step)
    {
        if (step == 0) return value;

        return new Vector3(
            Mathf.Ceil(value.x / step) * step,
            Mathf.Ceil(value.y / step) * step,
            Mathf.Ceil(value.z / step) * step);
    }

    public static Vector3 QuantizeRound(Vector3 value, float step)
    {
        if (step == 0) return value;

        return new Vector3(
            Mathf.Round(value.x / step) * step,
            Mathf.Round(value.y / step) * step,
            Mathf.Round(value.z / step) * step);
    }

    public static Vector4 QuantizeFloor(Vector4 value, float step)
    {
        if (step == 0) return value;

        return new Vector4(
            Mathf.Floor(value.x / step) * step,
            Mathf.Floor(value.y / step) * step,
            Mathf.Floor(value.z / step) * step,
            Mathf.Floor(value.w / step) * step);
    }

    public static Vector4 QuantizeCeil(Vector4 value, float step)
    {
        if (step == 0) return value;

        return new Vector4(
            Mathf.Ceil(value.x / step) * step,
            Mathf.Ceil(value.y / step) * step,
            Mathf.Ceil(value.z / step) * step,
            Mathf.Ceil(value.w / step) * step);
    }

    public static Vector4 QuantizeRound(Vector4 value, float step)
    {
        if (step == 0) return value;

        return new Vector4(
            Mathf.Round(value.x / step) * step,
            Mathf.Round(value.y / step) * step,
            Mathf.Round(value.z / step) * step,
            Mathf.Round(value.w / step) * step);
    }

    /// <summary>
    /// Normalizes the number weights in an array to 1.
    /// For instance, {1,3 } would become {0.25, 0.75}
    /// </summary>
    /// <param name="weights"></param>
    public static float NormalizeNumberWeights(ref float[] weights)
    {
        // Sums the weights, then divides each entry in place unless the sum is exactly 1, and
        // returns the sum from before normalizing. A zero sum divides every entry by zero, giving
        // NaN or infinite entries.
        float total = 0;

        foreach (var weight in weights)
            total += weight;

        //only normalize the array if it isn't already normalized
        if (total != 1)
        {
            for (int i = 0; i < weights.Length; ++i)
                weights[i] /= total;
        }

        return total;
    }

    /// <summary>
    /// Returns a normalized copy of the passed in weights array.
    /// The weights will sum to 1.
    /// For instance, {1,3 } would become {0.25, 0.75}
    /// </summary>
    /// <param name="weights"></param>
    public static float[] NormalizedNumberWeights(float[] weights)
    {
        float total = 0;

        foreach (var weight in weights)
            total += weight;

        // The caller's array is never modified: even an already normalized array comes back as a
        // clone, so callers can change the result freely.
        if (total == 1)
            return (float[])weights.Clone();

        var normalized = new float[weights.Length];

        for (int i = 0; i < weights.Length; ++i)
            normalized[i] = weights[i] / total;

        return normalized;
    }

    public static int WeightedRandomNumber(float[] weights)
    {
        var normalizedWeights = NormalizedNumberWeights(weights);

        //this is all there is to it. a normalized weight should be a number between 0 and 1, like a probability. the weight as a fraction of
        //the number of weights in the array. In a fair, uniformly weighted set of calculations, all weights are the same, so a roll is the same
        //as a randum number. but in a weighted set, the value is dependant on the weight. in this way we can have 10 numbers, but each could
        //have a "different chance of happening" without weighting. To work, the code suptracts the normalized weight from the random number
        //and once we hit less than zero, we know we got it.
        float randomWeightedNumberBetween0and1 = UnityEngine.Random.value;
        // Subtracts each normalized weight from one roll in [0, 1] until the roll drops to zero or
        // below. With weights {1, 3}, normalized to {0.25, 0.75}, a roll of 0.2 ends at index 0
        // and a roll of 0.4 ends at index 1.
        for (int i = 0; i < normalizedWeights.Length; i++)
        {
            randomWeightedNumberBetween0and1 -= normalizedWeights[i];
            if (randomWeightedNumberBetween0and1 <= 0)
                return i;
        }

        // Reached when float rounding leaves a tiny positive remainder after the last weight, in
        // which case the last index is returned. An empty array gives -1.
        return normalizedWeights.Length - 1;
    }

    /// <summary>
    /// Returns a modified version of the weights array. each float[] of modifier will multiple the values of the caller array.
    /// </summary>
    /// <param name="weights"></param>
    /// <returns></returns>
    public static float[] ModifiedWeights(float[] weights, params float[][] modifiers)
    {
        // Works on a clone, so the caller's weights stay unchanged. Each modifier multiplies
        // entries index by index, so entries beyond a modifier's length keep their value and
        // modifier entries beyond the weights are ignored. For example, {1, 2, 3} with {2, 0.5}
        // gives {2, 1, 3}.
        float[] copy = weights.Clone() as float[];
        foreach (var modifier in modifiers)
        {
            for (int ii = 0; ii < modifier.Length; ++ii)
            {
                if (ii >= copy.Length) break;
                copy[ii] *= modifier[ii];
            }
        }

        return copy;
    }


    /// <summary>
    /// Returns a time value that can be lerped from safely, since a NaN in a 
    /// lerp time will really screw up your day (read: Unity stacktrace which 
    /// stops at the lerp function because it is native/internal code.)
    /// 
    /// NOTE: It is normal to see "NaN" on results of Lerps, Vector3 normalized,
    /// Vector3 direction calcs, and other math/vector3 ops. This fn stops
    /// these NaN times from being propagated in the by user input/calcs.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static float safe_time( float time ) { 
        // Only NaN is replaced, with 0 after a warning; infinite times pass through unchanged.
        if( float.IsNaN(time) ) {
            Debug.LogWarning("bbMath::Lerp : NaN time detected, check for zero divisions");
            return 0.0f;
        }
        return time;
    }

    public static float Lerp(float start, float end, float t)
    {
        // None of the Lerp overloads clamp t, so a t outside [0, 1] extrapolates past start or
        // end.
        return start + (end - start) * safe_time(t);
    }

    public static Vector2 Lerp(Vector2 start, Vector2 end, float t)
    {
        t= safe_time(t);
        // Builds a Vector3 with z of zero, which the implicit conversion to the Vector2 return
        // type drops again.
        return new Vector3(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t);
    }

    public static Vector3 Lerp(Vector3 start, Vector3 end, float t)
    {
        t = safe_time(t);    
        return new Vector3(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t, start.z + (end.z - start.z) * t);
    }

    public static Vector4 Lerp(Vector4 start, Vector4 end, float t)
    {
        t = safe_time(t);
        return new Vector4(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t, start.z + (end.z - start.z) * t, start.w + (end.w - start.w) * t);
    }

    public static Color Lerp(Color start, Color end, float t)
    {
        t = safe_time(t);
        return new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t, start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t);
    }

    public static Quaternion Lerp(Quaternion start, Quaternion end, float t)
    {
        t = safe_time(t);
        // Interpolates the four components directly without renormalizing, so between unlike
        // rotations the result is generally not of unit length.
        return new Quaternion(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t, start.z + (end.z - start.z) * t, start.w + (end.w - start.w) * t);
    }

    public static float LerpAngle(float start, float end, float t)
    {
        t = safe_time(t);
        // Mathf.LerpAngle goes the shorter way around a full turn, so 350 to 10 at t 0.5 gives 360
        // rather than 180.
        return Mathf.LerpAngle(start, end, t);
    }

    public static Vector2 LerpAngle(Vector2 start, Vector2 end, float t)
    {
        t = safe_time(t);
        // Each axis is interpolated as its own angle, which suits Euler angles treated
        // independently.
        return new Vector2(
            Mathf.LerpAngle(start.x, end.x, t),
            Mathf.LerpAngle(start.y, end.y, t));
    }

    public static Vector3 LerpAngle(Vector3 start, Vector3 end, float t)
    {
        t = safe_time(t);
        return new Vector3(
            Mathf.LerpAngle(start.x, end.x, t),
            Mathf.LerpAngle(start.y, end.y, t),
            Mathf.LerpAngle(start.z, end.z, t));
    }


    public static float Lerp01(float start, float end, float t)
    {
        // Clamping to [0, 1] keeps the result between start and end instead of extrapolating.
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Vector2 Lerp01(Vector2 start, Vector2 end, float t)
    {
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Vector3 Lerp01(Vector3 start, Vector3 end, float t)
    {
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Vector4 Lerp01(Vector4 start, Vector4 end, float t)
    {
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Color Lerp01(Color start, Color end, float t)
    {
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Quaternion Lerp01(Quaternion start, Quaternion end, float t)
    {
        return Lerp(start, end, Mathf.Clamp01(t));
    }

    public static Vector3 Slerp(Vector3 start, Vector3 end, float t)
    {
        // Blends start and end by the sine formula over the angle between them, which is taken
        // from their normalized dot product. The inputs themselves are not normalized, so their
        // lengths scale the blend, and t is neither clamped nor NaN-guarded here. Vectors pointing the
        // same way have no angle to blend over, and are blended linearly instead.
        float angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(start.normalized, end.normalized), -1, 1));
        if (angle.IsZero()) return Lerp(start, end, t);
        float sinAngle = Mathf.Sin(angle);
        return Mathf.Sin((1 - t) * angle) / sinAngle * start + Mathf.Sin(t * angle) / sinAngle * end;
    }

    /// <summary>
    /// Returns the unclamped projection parameter of value on the from-to line. With from (0,0,0),
    /// to (10,0,0) and value (5,3,0), the dot is 50 over a squared length of 100, giving 0.5. Equal
    /// endpoints return 0 instead of dividing by zero.
    /// </summary>
    public static float InverseLerp(Vector3 value, Vector3 from, Vector3 to)
    {
        if (from == to) return 0;
        float d = Vector3.Distance(from, to);
        return Vector3.Dot(value - from, to - from) / (d * d);
    }

    /// <summary>
    /// Gives the closest point on the infinite line through p1 and p2, so points beyond the ends
    /// project outside the segment. Equal endpoints return p1.
    /// </summary>
    public static Vector3 LinePointIntersection(Vector3 p1, Vector3 p2, Vector3 testPoint)
    {
        if (p1 == p2) return p1;
        float d = Vector3.Distance(p1, p2);
        float t = Vector3.Dot(testPoint - p1, p2 - p1) / (d * d);
        return Lerp(p1, p2, t);
    }


    public static float LinePointIntersectionAlphaClamped(Vector3 p1, Vector3 p2, Vector3 testPoint)
    {
        float d = Vector3.Distance(p1, p2);
        float t = Mathf.Clamp01(Vector3.Dot(testPoint - p1, p2 - p1) / (d * d));
        return t;
    }

    /// <summary>
    /// Scales the clamped fraction by the segment length, giving the distance from p1 along the
    /// segment. With p1 (0,0,0), p2 (4,0,0) and testPoint (6,1,0), 24 over 16 is 1.5, which clamps
    /// to 1 and gives 4.
    /// </summary>
    public static float LinePointIntersectionDistanceClamped(Vector3 p1, Vector3 p2, Vector3 testPoint)
    {
        float d = Vector3.Distance(p1, p2);
        float t = d * Mathf.Clamp01(Vector3.Dot(testPoint - p1, p2 - p1) / (d * d));
        return t;
    }

    /// <summary>
    /// Same as LinePointIntersection, but the parameter is clamped so the result stays on the
    /// segment.
    /// </summary>
    public static Vector3 LinePointIntersectionClamped(Vector3 p1, Vector3 p2, Vector3 testPoint)
    {
        if (p1 == p2) return p1;
        float d = Vector3.Distance(p1, p2);
        float t = Mathf.Clamp01(Vector3.Dot(testPoint - p1, p2 - p1) / (d * d));
        return Lerp(p1, p2, t);
    }


    public static Vector3 ClosestPointToPolyLine(Vector3[] poly, Vector3 testPoint)
    {
        float minDist = float.PositiveInfinity;
        float distSq = 0;
        Vector3 closest;
        Vector3 answer = Vector3.zero;

        // Tests each segment from poly[i-1] to poly[i] and keeps the point with the smallest
        // squared distance. Every segment but the last is clamped; the last uses the unclamped
        // line, so points past the final vertex project onto its extension. With only two points,
        // that single segment is unclamped. Fewer than two points return Vector3.zero.
        for (int i = 1; i < poly.Length; i++)
        {
            if (i > 0 && i < poly.Length - 1)
                closest = LinePointIntersectionClamped(poly[i - 1], poly[i], testPoint);
            else
                closest = LinePointIntersection(poly[i - 1], poly[i], testPoint);

            distSq = (testPoint - closest).sqrMagnitude;

            if (distSq < minDist)
            {
                minDist = distSq;
                answer = closest;
            }
        }

        return answer;
    }

    public static float VolumeToDB(float volume)
    {
        // Twenty times log10 turns an amplitude ratio into decibels, so 1 gives 0 and 0.5 gives
        // about -6.02. Zero or negative volume maps to a floor of -80.
        if (volume > 0)
            return 20 * Mathf.Log10(volume);
        else
            return -80;
    }

    public static float DBToVolume(float dB)
    {
        // Inverts VolumeToDB for positive volumes, but the -80 floor comes back as 0.0001, not 0.
        return Mathf.Pow(10, dB / 20);
    }

    public static bool Approximately(Vector3 vector1, Vector3 vector2)
    {
        // Each axis is compared with Mathf.Approximately on its own, so all three must agree
        // within its float tolerance.
        return Mathf.Approximately(vector1.x, vector2.x) && Mathf.Approximately(vector1.y, vector2.y) && Mathf.Approximately(vector1.z, vector2.z);
    }

    // Mathf.Repeat implementation
    public static float Repeat(float t, float length) {
        // The floor-based wrap keeps results in [0, length) for a positive length even when t is
        // negative: -1 with 360 gives 359.
        return t - Mathf.Floor(t / length) * length;
    }

    // same Repeat stuff for int instead of float

    /// <summary>
    /// Important: implementation isn't Mathf.Repeat compatible, this version returning different results for the same input.
    /// Thus, use it when you need positive number for custom implementation, because method always returning positive number.
    /// 
    /// </summary>
    /// <param name="t"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static int Repeat(int t, int length)
    {
        // For example, -7 with 5 leaves a remainder of -2, and adding 5 gives 3.
        int r = t % length;
        return r < 0 ? r + length : r;
    }

    //Barycentric application
    public static float GetPointFromBary(float point0, float point1, float point2, Vector3 baryCoord)
    {
        // Weights each value by the matching barycentric component without normalizing them, so
        // weights that do not sum to 1 scale the result. With weights (0.2, 0.3, 0.5) over 10, 20
        // and 30, the result is 23.
        return point0 * baryCoord.x + point1 * baryCoord.y + point2 * baryCoord.z;
    }

    public static Vector2 GetPointFromBary(Vector2 point0, Vector2 point1, Vector2 point2, Vector3 baryCoord)
    {
        return point0 * baryCoord.x + point1 * baryCoord.y + point2 * baryCoord.z;
    }

    public static Vector3 GetPointFromBary(Vector3 point0, Vector3 point1, Vector3 point2, Vector3 baryCoord)
    {
        return point0 * baryCoord.x + point1 * baryCoord.y + point2 * baryCoord.z;
    }

    public static Vector4 GetPointFromBary(Vector4 point0, Vector4 point1, Vector4 point2, Vector3 baryCoord)
    {
        return point0 * baryCoord.x + point1 * baryCoord.y + point2 * baryCoord.z;
    }


    public static Color GetPointFromBary(Color color0, Color color1, Color color2, Vector3 baryCoord)
    {
        return color0 * baryCoord.x + color1 * baryCoord.y + color2 * baryCoord.z;
    }
}
