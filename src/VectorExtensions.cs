using UnityEngine;

public static class VectorExtensions
{
    /// <summary>
    /// Calculates the angle between two vectors in 3D space with a ZX plane orientation.
    /// </summary>
    /// <returns>The angle in radians.</returns>
    /// <param name="origin">Space positioning centralized at this vector.</param>
    /// <param name="other">Target direction to calculate angle.</param>
    public static float AngleBetweenInRadians(this Vector3 origin, Vector3 other)
    {
        // Normalizing scales y along with x and z, so y never changes the Atan2 result.
        Vector3 vectorFromCenter = other - origin;
        Vector3 normalizedVector = vectorFromCenter.normalized;

        // The result is in (−π, π]. For example, from the origin to (0, 5, 1) gives π/2. Equal
        // points give 0.
        float angle = Mathf.Atan2(normalizedVector.z, normalizedVector.x);

        return angle;
    }

    /// <summary>
    /// Calculates the angle between two vectors in 2D space.
    /// </summary>
    /// <returns>The angle in radians.</returns>
    /// <param name="origin">Space positioning centralized at this vector.</param>
    /// <param name="other">Target direction to calculate angle.</param>
    public static float AngleBetweenInRadians(this Vector2 origin, Vector2 other)
    {
        Vector2 vectorFromCenter = other - origin;
        Vector2 normalizedVector = vectorFromCenter.normalized;

        // The result is in (−π, π]. For example, from (1, 1) to (1, 3) gives π/2.
        float angle = Mathf.Atan2(normalizedVector.y, normalizedVector.x);

        return angle;
    }

    /// <summary>
    /// Creates a 2D Vector based on a given angle.
    /// </summary>
    /// <returns>The 2D angular position.</returns>
    /// <param name="angleInRadians">Angle in radians.</param>
    public static Vector2 Create2DAngularPosition(float angleInRadians)
    {
        // This is a unit vector. For example, π/2 gives (0, 1), and π gives (−1, 0).
        float x = Mathf.Cos(angleInRadians);
        float y = Mathf.Sin(angleInRadians);

        return new Vector2(x, y);
    }

    /// <summary>
    /// Creates a 3D Vector with a ZX plane orientation based on a given angle.
    /// </summary>
    /// <returns>The 3D angular position.</returns>
    /// <param name="angleInRadians">Angle in radians.</param>
    public static Vector3 Create3DAngularPosition(float angleInRadians)
    {
        // This is a unit vector on the ground plane. For example, π/2 gives (0, 0, 1).
        float x = Mathf.Cos(angleInRadians);
        float z = Mathf.Sin(angleInRadians);

        return new Vector3(x, 0f, z);
    }

    /// <summary>
    /// Converts a 3D Coordinate to 2D, according to our scenario.
    /// </summary>
    /// <returns>The 2D vector.</returns>
    /// <param name="coordinates">3D Coordinate.</param>
    public static Vector2 ConvertTo2D(this Vector3 coordinates)
    {
        // The height is dropped and z becomes y. For example, (1, 2, 3) becomes (1, 3).
        return new Vector2(coordinates.x, coordinates.z);
    }

    /// <summary>
    /// Converts the 2D coordinate to an 3D vector whereas the y axis is the ground.
    /// </summary>
    /// <returns>The converted 3D vector.</returns>
    /// <param name="coordinates">2D coordinate.</param>
    /// <param name="y">Value of y component.</param>
    public static Vector3 ConvertTo3D(this Vector2 coordinates, float y)
    {
        // This undoes ConvertTo2D when the same height is passed. For example, (1, 3) with y 2
        // gives (1, 2, 3).
        return new Vector3(coordinates.x, y, coordinates.y);
    }

    public static bool IsStoppedOnlyXAndZ(this Vector3 velocity)
    {
        // y is ignored, so an object that only rises or falls counts as stopped.
        return (Mathf.Approximately(velocity.x, 0) && Mathf.Approximately(velocity.z, 0));
    }

    public static bool IsStopped(this Vector3 velocity)
    {
        // Mathf.Approximately uses a tiny tolerance, so only near-zero components count as
        // stopped.
        return (Mathf.Approximately(velocity.x, 0) && Mathf.Approximately(velocity.y, 0) && Mathf.Approximately(velocity.z, 0));
    }
}
