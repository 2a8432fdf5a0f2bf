/*
 * Two tweak levels, Basic (0, the default) and Complex (1).
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum TweakMode34
    {
        Basic,
        Complex
    }
}
