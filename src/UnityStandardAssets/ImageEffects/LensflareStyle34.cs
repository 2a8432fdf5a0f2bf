/*
 * Three lens flare styles: Ghosting (0, the default), Anamorphic (1) and Combined (2).
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined
    }
}
