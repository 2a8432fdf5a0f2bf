/*
 * Two bloom blend modes, Screen (0, the default) and Add (1).
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode
    {
        Screen,
        Add
    }
}
