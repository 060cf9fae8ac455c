/*
 * Geometry helpers for rays on the XZ plane: flattening vectors, a 90-degree turn, an interval
 * test shrunk by tolerance, segment intersection, a head-on meeting test and an angle bisector.
 * All comparisons share the 0.001 tolerance.
 */
using UnityEngine;

public static class VectorExtensions
{
    private const float Tolerance = 0.001f;

    public static bool FrontHit(out Vector3 hit, Vector3 s00, Vector3 s01,
        Vector3 s10, Vector3 s11)
    {
        hit = Vector3.zero;
        var dir00 = (s00 - s10).normalized;
        var dir11 = (s01 - s11).normalized;
        // Continues only when s10→s00 and s11→s01 point in opposite directions, with their dot
        // product within tolerance of -1.
        if (Mathf.Abs(Vector3.Dot(dir00, dir11) + 1f) > Tolerance)
            return false;
        var dir01 = (s11 - s00).normalized;
        if (Mathf.Abs(Vector3.Dot(dir01, (s01 - s11).normalized) + 1f) < Tolerance)
            return false;
        hit = Vector3.Lerp(s01, s11, 0.5f);
        return true;
    }

    public static Vector3 Perp2D(this Vector3 a)
    {
        // Turns (x,y,z) into (z,y,-x); for example, (1,0,0) becomes (0,0,-1).
        var t = a.x;
        a.x = a.z;
        a.z = -t;
        return a;
    }

    public static bool InsideInterval(this float t, float a = 0, float b = 1)
    {
        // With the defaults, only t strictly between 0.001 and 0.999 passes.
        return t > a + Tolerance && t < b - Tolerance;
    }

    public static bool LineLineIntersection2(out Vector3 intersection, Vector3 o1, Vector3 r1, Vector3 o2, Vector3 r2)
    {
        o1 = o1.ForcePlaneXZ();
        o2 = o2.ForcePlaneXZ();
        r1 = r1.ForcePlaneXZ();
        r2 = r2.ForcePlaneXZ();

        var segment1 = r1 - o1;
        var segment2 = r2 - o2;

        intersection = Vector3.zero;
        //Are the lines parallel? If so, no intersection possible.
        var k = Vector3.Dot(segment1, segment2.Perp2D());
        if (k * k < Tolerance)
            return false;
        // f1 and f2 are fractions along o1→r1 and o2→r2. Example: o1=(0,0,0), r1=(2,0,0),
        // o2=(1,0,-1), r2=(1,0,1) give k=4, f1=f2=0.5 and an intersection at (1,0,0).
        var f1 = Vector3.Dot(o2 - o1, segment2.Perp2D()) / k;
        var f2 = Vector3.Dot(o1 - o2, segment1.Perp2D()) / Vector3.Dot(segment2, segment1.Perp2D());
        if (!f1.InsideInterval() || !f2.InsideInterval())
            return false;
        intersection = Vector3.Lerp(o1, r1, f1);
        return true;
    }

    public static Vector3 BisectorDir(Vector3 a, Vector3 b, Vector3 c)
    {
        a = a.OverrideAtIndex(1, 0);
        b = b.OverrideAtIndex(1, 0);
        c = c.OverrideAtIndex(1, 0);
        var d1 = a - b;
        var d2 = c - b;

        var perp = Vector3.Cross(d1, d2);
        var angle = Vector3.Angle(d1, d2);
        // Rotating d1 by half the angle about the normal of d1 and d2 turns it along the bisector;
        // the negated result points away from the angle and keeps the length of a-b. Example: b at
        // the origin, a=(1,0,0) and c=(0,0,1) give about (-0.71,0,-0.71).
        var vec = Quaternion.AngleAxis(angle / 2.0f, perp) * d1;
        return -vec;
    }

    public static Vector3 ForcePlaneXZ(this Vector3 v)
    {
        v.y = 0;
        return v;
    }

    public static Vector3 OverrideAtIndex(this Vector3 v, int index, float value)
    {
        v[index] = value;
        return v;
    }
}
