/*
 * Finds where lines, segments and rays meet a circle. LineVsCircle solves the quadratic for the
 * infinite line, and the other methods choose among the roots it returns.
 */
using UnityEngine;

public partial class GFIntersection
{
    /// <summary>
    /// Of two hits, this returns the one nearer lineStart, and it returns Vector2.zero when there
    /// is none.
    /// </summary>
    public static Vector2 SegmentVsCircle(float cx, float cy, float radius, Vector2 lineStart, Vector2 lineEnd)
    {
        Vector2 result0, result1;
        int nb = LineVsCircle(cx, cy, radius, lineStart, lineEnd, out result0, out result1);
        if (nb == 1) return result0;
        if (nb == 2)
        {
            float d0 = Distance(result0, lineStart);
            float d1 = Distance(result1, lineStart);
            if (d0 < d1) return result0; else return result1;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Points the infinite line through lineStart and lineEnd has in common with the circle: 0, 1 (a
    /// tangent) or 2, in result0 and result1. Unused results are Vector2.zero.
    /// </summary>
    public static int LineVsCircle(float cx, float cy, float radius, Vector2 lineStart, Vector2 lineEnd, out Vector2 result0, out Vector2 result1)
    {
        result0 = Vector2.zero;
        result1 = Vector2.zero;
        Vector2 d = lineEnd - lineStart;
        Vector2 f = lineStart - new Vector2(cx, cy);
        float a = Vector2.Dot(d, d);
        float b = 2 * Vector2.Dot(f, d);
        float c = Vector2.Dot(f, f) - radius * radius;
        // This solves |f + t*d|² = r², i.e. a*t² + b*t + c = 0. For a unit circle at the origin
        // and a line from (-2,0) to (2,0): a=16, b=-16, c=3, disc=64, so t=0.25 gives (-1,0) and
        // t=0.75 gives (1,0).
        float disc = b * b - 4 * a * c;
        // When a is 0 or less, start and end coincide and there is no direction to solve along.
        if (a <= 0 || disc < 0) return 0;
        if (disc == 0)
        {
            result0 = lineStart + d * (-b / (2 * a));
            return 1;
        }
        float sqrt = Mathf.Sqrt(disc);
        // The smaller root comes first, so result0 lies earlier along the start-to-end direction.
        result0 = lineStart + d * ((-b - sqrt) / (2 * a));
        result1 = lineStart + d * ((-b + sqrt) / (2 * a));
        return 2;
    }

    private static float Distance(Vector2 p1, Vector2 p2)
    {
        return (p2 - p1).magnitude;
    }

    // find intersection of an open Ray vs closed Circle
    public static bool DirVsCircle(Vector2 circleCenter, float circleRadius, Vector2 start, Vector2 end, out Vector2 intersection)
    {
        Vector2 result0 = Vector2.zero, result1 = Vector2.zero;
        intersection = Vector2.zero;
        int nb = LineVsCircle(circleCenter.x, circleCenter.y, circleRadius, start, end, out result0, out result1);
        if (nb == 0) return false;
        Vector2 dir = (end - start).normalized;
        float t0 = Vector2.Dot(result0 - start, dir);
        // -1 marks a missing second point as lying behind the start.
        float t1 = -1;
        if (nb == 2) t1 = Vector2.Dot(result1 - start, dir);
        if (t0 < 0 && t1 < 0) return false;
        // Points behind the start get a huge distance, so the comparison below picks the nearest
        // point ahead.
        if (t0 < 0) t0 = 9999999.0f;
        if (t1 < 0) t1 = 9999999.0f;
        if (t0 < t1)
        {
            intersection = result0;
            return true;
        }
        else
        {
            intersection = result1;
            return true;
        }
    }
}
