/*
 * Three HDR bloom settings: Auto (0, the default), On (1) and Off (2).
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off
    }
}
