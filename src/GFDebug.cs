/*
 * Moves points between screen pixels, a centred -1..1 screen space and world space through
 * Camera.main, and draws debug outlines from them with Debug.DrawLine.
 */
using UnityEngine;

public class GFDebug
{
    // 2D

    public static Vector2 ScreenToViewport(Vector2 p)
    {
        // The result runs from 1 to -1 and centres on the screen: on an 800-wide screen, x=0 gives
        // 1, x=400 gives 0 and x=800 gives -1.
        return new Vector2(1 - 2 * p.x / Screen.width, 1 - 2 * p.y / Screen.height);
    }

    public static Vector2 ViewportToScreen(Vector2 p)
    {
        // The inverse of ScreenToViewport: (0,0) maps to the screen centre.
        return new Vector2((1 - p.x) * Screen.width / 2, (1 - p.y) * Screen.height / 2);
    }

    public static Vector3 ViewportToWorld(Vector2 p, float depth = 0.5f)
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(p.x, p.y, depth));
    }

    public static Vector2 WorldToViewport(Vector3 p)
    {
        Vector3 v = Camera.main.WorldToViewportPoint(p);
        return new Vector2(v.x, v.y);
    }

    public static Vector3 ScreenToWorld(Vector2 p, float depth = 0.5f)
    {
        // depth becomes the z of the screen point, so it sets how far from the camera the world
        // point lies.
        Vector3 screenPos = new Vector3(p.x, p.y, depth);
        return Camera.main.ScreenToWorldPoint(screenPos);
    }

    public static Vector2 WorldToScreen(Vector3 p)
    {
        Vector3 v = Camera.main.WorldToScreenPoint(p);
        return new Vector2(v.x, v.y);
    }

    public static void Draw2DRect(Vector2 center, float w, float h, Color color)
    {
        float z = Camera.main.nearClipPlane + 0.05f; // a bit in front of the near plane

        // The corners are offset in pixels before projection, so w and h are pixel sizes and the
        // outline keeps its screen size wherever the camera moves.
        Vector3 p0 = ScreenToWorld(center + new Vector2(-w / 2, -h / 2), z);
        Vector3 p1 = ScreenToWorld(center + new Vector2(w / 2, -h / 2), z);
        Vector3 p2 = ScreenToWorld(center + new Vector2(w / 2, h / 2), z);
        Vector3 p3 = ScreenToWorld(center + new Vector2(-w / 2, h / 2), z);

        Debug.DrawLine(p0, p1, color);
        Debug.DrawLine(p1, p2, color);
        Debug.DrawLine(p2, p3, color);
        Debug.DrawLine(p3, p0, color);
    }

    public static void Draw2DDot(Vector2 center, Color color)
    {
        // The dot is a 4-pixel square drawn through the pixel-based Draw2DRect.
        float size = 4;
        Draw2DRect(center, size, size, color);
    }

    public static void Draw2DRect(Rect rect, Color color)
    {
        Draw2DRect(rect.center, rect.width, rect.height, color);
    }

    public static void DrawDot(Vector3 center, Color color)
    {
        // The arms follow the camera's right and up axes so the cross faces the viewer, reaching
        // 0.2 world units on each side.
        Vector3 right = Camera.main.transform.right * 0.2f;
        Vector3 top = Camera.main.transform.up * 0.2f;
        Debug.DrawLine(center - right, center + right, color);
        Debug.DrawLine(center - top, center + top, color);
    }
}
