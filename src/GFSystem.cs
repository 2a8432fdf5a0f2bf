/*
 * Holds render-queue constants and small helpers: logging assertions, screen-to-unit scaling,
 * hh:mm:ss formatting, and setting the render queue on every child mesh material.
 */
using UnityEngine;

public class GFSystem
{
    public const int RenderQueueBackground          = 1000;
    public const int RenderQueueGeometry            = 2000;
    public const int RenderQueueAlphaTest           = 2450;
    public const int RenderQueueTransparent         = 3000;
    public const int RenderQueueOverlay             = 4000;

    public const int RenderQueueDefault             = 2000;


    // log function with assert, if true continue, else return error message
    public static void Assert(bool condition, string error = "")
    {
        // A failed condition only logs an error; execution carries on.
        if(!condition) Debug.LogError(error);
    }

    // transform to [0,1],[0-1] range
    public static Vector2 ScreenToUnit(Vector2 pos)
    {
        return new Vector2(pos.x / Screen.width, pos.y / Screen.height);
    }

    // hh:mm:ss
    public static string FormatTime(float seconds)
    {
        // The fraction is truncated and hours do not wrap at 24. For example, 3725.9 leaves h=1,
        // m=2, s=5 and gives "01:02:05".
        int totalSeconds  = (int)seconds;
        int h             = totalSeconds/3600;
        totalSeconds     -= h * 60 * 60;
        int m             = totalSeconds/60;
        totalSeconds     -= m*60;
        return string.Format("{0:00}:{1:00}:{2:00}",h, m, totalSeconds);
    }

    public static void SetRenderQueue(GameObject obj, int value)
    {
        MeshRenderer[] renderers = obj.GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer mr in renderers)
        {
            // Renderer.materials yields per-renderer material instances, so the queue changes only
            // on this object's renderers, not on the shared material assets.
            foreach(Material mat in mr.materials)
            {
                mat.renderQueue = value;
            }
        }
    }
}
