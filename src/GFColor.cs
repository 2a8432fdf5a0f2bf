/*
 * Converts Unity colors to and from a packed 32-bit ARGB integer and blends two colors channel by
 * channel.
 */
using UnityEngine;

public class GFColor
{
    public static uint ColorToUint(Color c)
    {
        uint a = (uint)Mathf.RoundToInt(c.a * 255);
        uint r = (uint)Mathf.RoundToInt(c.r * 255);
        uint g = (uint)Mathf.RoundToInt(c.g * 255);
        uint b = (uint)Mathf.RoundToInt(c.b * 255);
        // Alpha fills the top byte, then red, green and blue, so opaque red (1,0,0,1) packs to
        // 0xFFFF0000.
        return (a << 24) | (r << 16) | (g << 8) | (b);
    }

    public static Color UintToColor(uint u)
    {
        // No mask is needed here because nothing sits above bit 31.
        uint a = (u >> 24);
        uint r = (u >> 16) & 0xFF;
        uint g = (u >> 8) & 0xFF;
        uint b = (u & 0xFF);
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    public static Color Lerp(Color a, Color b, float t)
    {
        // t is not clamped, so values outside 0..1 extrapolate past either color.
        float minus = (1 - t);
        return new Color(
            a.r * minus + b.r * t,
            a.g * minus + b.g * t,
            a.b * minus + b.b * t,
            a.a * minus + b.a * t);
    }
}
