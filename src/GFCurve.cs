/// <summary>
/// The easing shapes that GFMath.CurvedDistribution uses to remap a 0..1 input.
/// </summary>
public enum GFCurve
{
    Linear,

    EasyIn,
    EasyIn3,
    EasyInSin,

    EasyOut,
    EasyOut3,
    EasyOutSin,

    EasyInOut,
    EasyInOutBezier,

    BellSin,
    Bell02,
    Bell05,
    Bell,
    Bell2,
    Bell4,
    Bell8,

    WaveIn2,
    WaveIn4,
    WaveIn8,

    WaveOut2,
    WaveOut4,
    WaveOut8
}
