/*
 * Shapes rigidbody and projectile motion: a per-call drag on velocity, plus launch directions and
 * ranges for a projectile of fixed speed under gravity. The firing-vector methods take the
 * horizontal XZ distance to the target, solve a quadratic for the tangent of the elevation angle,
 * and return a unit direction along with a bbTrajectoryResult. The Max variants compute the
 * elevation that reaches farthest for a given height offset. The range methods work the other way,
 * from an elevation, or the best one, to a horizontal distance. No state is shared, so calls can
 * come in any order.
 */
using UnityEngine;

public class bbPhysicsUtility
{
    /// <summary>
    /// Applies a drag force on physics bodies.
    /// </summary>
    /// <param name="rigidbody">
    /// The Rigidbody to apply drag onto.
    /// </param>
    /// <param name="dragCoefficient">
    /// How much of the velocity gets applied as an opposing force.
    /// </param>
    /// <remarks>
    /// Formula: force = velocity - velocity * dragCoefficient
    /// If you wish to use a Drag Constant instead, use formula "force = velocity - (velocity^2) * dragConst". Remember to include squared velocity in the calculation.
    /// </remarks>
    public static void Drag(Rigidbody rigidbody, float dragCoefficient)
    {
        // Removes a clamped fraction of the current velocity on each call, so 0.1 keeps 90
        // percent; the total effect depends on how often the method is called.
        rigidbody.velocity -= rigidbody.velocity * Mathf.Clamp01(dragCoefficient);
    }

    /// <summary>
    /// Gets the projectile vector to fire object at higher arc
    /// </summary>
    /// <param name="highArc">output. The direction to apply to the projectile velocity.</param>
    /// <param name="targetOffset">the direction from the projectile position to the target's position.</param>
    /// <param name="speed">The maximum speed that the projectile can travel. </param>
    /// <param name="gravity">The force of gravity</param>
    /// <returns>
    /// Whether the target can be hit, is too close or is too far (then the output holds the max arc direction vector). </returns>
    public static bbTrajectoryResult ProjectileFiringVectorHigh(out Vector3 highArc, Vector3 targetOffset, float speed, float gravity)
    {
        // the velocity to shoot, calculated in the next codeblock.
        float squareDistanceXZ = (targetOffset.x * targetOffset.x + targetOffset.z * targetOffset.z);

        // A target almost straight above or below leaves no horizontal direction, so a placeholder
        // forward vector is returned with TooClose.
        if (squareDistanceXZ <= Mathf.Epsilon)
        {
            highArc = Vector3.forward; // doesn't really matter as we're basically on top of target
            return bbTrajectoryResult.TooClose;
        }

        float speedsq = speed * speed;
        // c is g·d²/(2v²), and b4ac is the discriminant d² - 4c(c - y) of c·T² + d·T + (c - y) =
        // 0, where T is the tangent of the elevation. This form matches projectile height when
        // gravity is the signed vertical acceleration, negative for downward, which makes c
        // negative.
        float c = gravity * squareDistanceXZ / (2 * speedsq) ;
        float distanceXZ = Mathf.Sqrt(squareDistanceXZ);

        float b4ac = squareDistanceXZ - 4 * c * (c - targetOffset.y);
        float reverseXZ = 1 / distanceXZ;

        // A discriminant at or below epsilon means no real elevation reaches the target at this
        // speed. The fallback then points up at 45 degrees, made from the horizontal unit vector
        // with y set to 1 and normalized.
        if (b4ac <= Mathf.Epsilon)
        {
            highArc.x = targetOffset.x * reverseXZ;
            highArc.y = 1.0f;
            highArc.z = targetOffset.z * reverseXZ;

            highArc.Normalize();

            return bbTrajectoryResult.TooFar;
        }

        // quadratic equation solution
        highArc.x = targetOffset.x * reverseXZ;
        // The horizontal unit vector with y equal to the root T, once normalized, is the launch
        // direction at elevation atan(T). With gravity -9.81, speed 10 and target (10,0,0), c is
        // -4.905, the discriminant is about 3.76, and this root is about 1.22, roughly 50.6
        // degrees.
        highArc.y = (-distanceXZ - Mathf.Sqrt( b4ac )) / (2 * c);
        highArc.z = targetOffset.z * reverseXZ;

        highArc.Normalize();

        return bbTrajectoryResult.Hit;
    }

    /// <summary>
    /// Gets the projectile vector to fire object at lower arc
    /// </summary>
    /// <param name="lowArc">output. The direction to apply to the projectile velocity.</param>
    /// <param name="targetOffset">the direction from the projectile position to the target's position.</param>
    /// <param name="speed">The maximum speed that the projectile can travel. </param>
    /// <param name="gravity">The force of gravity</param>
    /// <returns>
    /// Whether the target can be hit, is too close or is too far (then the output holds the max arc direction vector). </returns>
    public static bbTrajectoryResult ProjectileFiringVectorLow(out Vector3 lowArc, Vector3 targetOffset, float speed, float gravity)
    {
        // the velocity to shoot, calculated in the next codeblock.
        float squareDistanceXZ = (targetOffset.x * targetOffset.x + targetOffset.z * targetOffset.z);

        if (squareDistanceXZ <= Mathf.Epsilon)
        {
            lowArc = Vector3.forward; // doesn't really matter as we're basically on top of target
            return bbTrajectoryResult.TooClose;
        }

        float speedsq = speed * speed;
        float c = gravity * squareDistanceXZ / (2 * speedsq) ;
        float distanceXZ = Mathf.Sqrt(squareDistanceXZ);

        float b4ac = squareDistanceXZ - 4 * c * (c - targetOffset.y);
        float reverseXZ = 1 / distanceXZ;

        if (b4ac <= Mathf.Epsilon)
        {
            lowArc.x = targetOffset.x * reverseXZ;
            lowArc.y = 1.0f;
            lowArc.z = targetOffset.z * reverseXZ;

            lowArc.Normalize();

            return bbTrajectoryResult.TooFar;
        }

        // quadratic equation solution
        lowArc.x = targetOffset.x * reverseXZ;
        // The plus root gives the flatter path; the same example yields about 0.82, roughly 39.4
        // degrees, mirroring the high arc about 45.
        lowArc.y = (-distanceXZ + Mathf.Sqrt(b4ac)) / (2 * c);
        lowArc.z = targetOffset.z * reverseXZ;

        lowArc.Normalize();

        return bbTrajectoryResult.Hit;
    }

    public static bool ProjectileFiringVectorMax(out Vector3 maxArc, Vector3 targetOffset, float speed, float gravity)
    {
        float offsetSqrMagXZ = (targetOffset.x * targetOffset.x + targetOffset.z * targetOffset.z);

        if (offsetSqrMagXZ <= Mathf.Epsilon)
        {
            maxArc = Vector3.forward;
            return false;
        }

        // b is -2·g·y and c is v², so sinThetaMax is sqrt((b+c)/(b+2c)). On level ground b is 0,
        // which gives sqrt(1/2), or 45 degrees.
        float b = -2 * gravity * targetOffset.y;
        float c = speed * speed;

        float sinThetaMax = Mathf.Sqrt((b + c)/(b + c + c));
        // Dividing by the horizontal distance lets the next lines scale x and z to a horizontal
        // part of length sinThetaMax, with y set to sqrt(1 - sinThetaMax²). maxArc is therefore
        // already unit length without calling Normalize.
        float cosThetaMax = sinThetaMax / Mathf.Sqrt(offsetSqrMagXZ);

        maxArc.x = targetOffset.x * cosThetaMax;
        maxArc.y = Mathf.Sqrt(1f - sinThetaMax * sinThetaMax);
        maxArc.z = targetOffset.z * cosThetaMax;
        return true;
    }

    /// <summary>
    /// Gets the projectile vector to fire object
    /// </summary>
    /// <param name="lowArc">output. The lower arc firing direction to apply to the projectile velocity.</param>
    /// <param name="highArc">output. The higher arc of direction to apply to the projectile velocity.</param>
    /// <param name="targetOffset">the direction from the projectile position to the target's position.</param>
    /// <param name="speed">The maximum speed that the projectile can travel. </param>
    /// <param name="gravity">The force of gravity</param>
    /// <returns>
    /// Whether the target can be hit, is too close or is too far (then both outputs hold the max arc direction vector). </returns>
    public static bbTrajectoryResult ProjectileFiringVectors(out Vector3 lowArc, out Vector3 highArc, Vector3 targetOffset, float speed, float gravity)
    {
        // the velocity to shoot, calculated in the next codeblock.
        float squareDistanceXZ = (targetOffset.x  * targetOffset.x + targetOffset.z * targetOffset.z);

        if (squareDistanceXZ <= Mathf.Epsilon)
        {
            lowArc = highArc = Vector3.forward; // doesn't really matter as we're basically on top of target
            return bbTrajectoryResult.TooClose;
        }

        float speedSq = speed * speed;
        float commonQuotient = gravity * squareDistanceXZ / (2 * speedSq) ;
        float b4ac = squareDistanceXZ - 4 * commonQuotient * (commonQuotient - targetOffset.y);

        float distanceXZ = Mathf.Sqrt(squareDistanceXZ);

        float reverseXZ = 1 / distanceXZ;

        if (b4ac <= Mathf.Epsilon)
        {
            lowArc.x = targetOffset.x * reverseXZ;
            lowArc.y = 1.0f;
            lowArc.z = targetOffset.z * reverseXZ;

            lowArc.Normalize();

            highArc = lowArc;

            return bbTrajectoryResult.TooFar;
        }

        // Both arcs share the same horizontal unit vector and differ only in y, so one copy is
        // made before the roots fill in the vertical parts.
        lowArc.x = targetOffset.x * reverseXZ;
        lowArc.y = 0;
        lowArc.z = targetOffset.z * reverseXZ;
        highArc = lowArc;

        b4ac = Mathf.Sqrt(b4ac);
        // reverseXZ is reused to hold 1/(2c) and b4ac now holds its square root, so each root
        // needs only one multiply.
        reverseXZ = 1 / ( 2 * commonQuotient );

        // quadratic equation solution
        lowArc.y = (-distanceXZ + b4ac) * reverseXZ;
        lowArc.Normalize();

        highArc.y = (-distanceXZ - b4ac) * reverseXZ;
        highArc.Normalize();

        return bbTrajectoryResult.Hit;
    }

    /// <summary>
    /// Gets the projectile range (distance travelling across XZ plane) from the given elevation angle and target height difference.
    /// </summary>
    /// <param name="argElevationAngle">The elevation angle of the projectile, in radians.</param>
    /// <param name="targetHeightOffset">The height difference to the target.</param>
    /// <param name="speed">The speed of projectile</param>
    /// <param name="gravity">The force of gravity</param>
    /// <returns></returns>
    public static float ProjectileRange(float argElevationAngle, float targetHeightOffset, float speed, float gravity)
    {
        // On level ground the range reduces to v²·sin(2θ)/g, with the angle in radians.
        if (Mathf.Abs( targetHeightOffset ) <= Mathf.Epsilon ) {
            return speed * speed * Mathf.Sin(2 * argElevationAngle) / gravity;
        }

        float uSinAtheta = speed * Mathf.Sin(argElevationAngle);
        // Otherwise the flight lasts until the height returns to targetHeightOffset, giving
        // v·cosθ/g·(v·sinθ + sqrt(v²·sin²θ - 2·g·h)). A target higher than the arc can reach makes
        // the square root argument negative, and the result is NaN.
        return speed * Mathf.Cos(argElevationAngle) / gravity * ( uSinAtheta + Mathf.Sqrt(
            uSinAtheta * uSinAtheta - 2 * gravity * targetHeightOffset ) );
    }

    /// <summary>
    /// Gets the max projectile range for any arbitary projectile elevationAngle,
    /// </summary>
    /// <returns>The range max.</returns>
    /// <param name="targetHeightOffset">Target height offset.</param>
    /// <param name="speed">Speed.</param>
    /// <param name="gravity">Gravity.</param>
    public static float ProjectileRangeMax(float targetHeightOffset, float speed, float gravity)
    {
        if (Mathf.Abs(targetHeightOffset) <= Mathf.Epsilon)
        {
            // Level ground reaches farthest at 45 degrees, where sin(2θ) is 1, leaving v²/g.
            return speed * speed / gravity;
        }

        float b = -2 * gravity * targetHeightOffset;
        float c = speed * speed;

        // Uses the same sinThetaMax as ProjectileFiringVectorMax, here as the horizontal factor,
        // while cosTheta holds the vertical launch speed v·sqrt(1 - sinThetaMax²), so the return
        // mirrors ProjectileRange. With h of 0, both parts are v/√2 and the result reduces to
        // v²/g.
        float sinThetaMax = Mathf.Sqrt((b + c) / (b + c + c));

        float cosTheta = speed * Mathf.Sqrt(1 - sinThetaMax * sinThetaMax);

        return speed * sinThetaMax / gravity * (cosTheta + Mathf.Sqrt(cosTheta * cosTheta - 2 * gravity * targetHeightOffset));
    }
}
