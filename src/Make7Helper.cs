/*
 * Planar geometry helpers; Distance ignores z, and Angle gives the direction from b to a.
 */
using UnityEngine;


public static class Make7Helper
{
    public static float Distance(Vector3 a, Vector3 b)
    {
        a.z = 0;
        b.z = 0;
        return Vector3.Distance(a, b);
    }
    public static float Angle(Vector2 a, Vector2 b)
    {
        Vector2 d = a - b;
        d.Normalize();
        // Result is in degrees from -180 to 180.
        return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
    }
}
