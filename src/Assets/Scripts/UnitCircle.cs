using UnityEngine;

// Directions and angles on the unit circle, in degrees.
public static class UnitCircle
{
    // The point (cos, sin) of the angle.
    public static Vector2 FromDegrees(float degrees)
    {
        return new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad));
    }

    public static Vector2 FromAngle(float degrees) { return FromDegrees(degrees); }
    public static Vector2 Direction(float degrees) { return FromDegrees(degrees); }
    public static Vector2 PointAt(float degrees) { return FromDegrees(degrees); }
    public static Vector2 At(float degrees) { return FromDegrees(degrees); }
    public static Vector2 Point(float degrees) { return FromDegrees(degrees); }

    // The counterclockwise angle from one direction to the other, in [0, 360).
    public static float Angle360(Vector2 from, Vector2 to)
    {
        return Mathf.Repeat((Mathf.Atan2(to.y, to.x) - Mathf.Atan2(from.y, from.x)) * Mathf.Rad2Deg, 360f);
    }

    public static float Angle(Vector2 from, Vector2 to) { return Angle360(from, to); }
}
