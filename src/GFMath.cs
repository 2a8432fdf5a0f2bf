using UnityEngine;

public class GFMath
{
    public static bool AlmostEqual(Vector2 a, Vector2 b, float eps = 0.01f)
    {
        // Compares squared distance against eps, so the default 0.01 allows a distance of about
        // 0.1.
        return (a - b).sqrMagnitude < eps;
    }

    // fmod redefinition to get rid of negative cases
    // mod(-0.5f, 1) == -0.5f, Mod(-0.5f, 1) == 0.5f
    public static float Mod(float a, float n){
        // Floor instead of truncation keeps the result in [0,n) for positive n, e.g.
        // Mod(-30,360)=330.
        return a - Mathf.Floor(a/n) * n;
    }

    // returns and angle between 0 and 360
    public static float AngleClamp360(float a)
    {
        // C# % keeps the sign of a, so -30 % 360 is -30 and needs the shift below.
        a %= 360;
        if(a < 0) a = 360 + a;
        return a;
    }

    // returns and angle between -180 and 180
    public static float AngleClamp180(float a)
    {
        // Result lies in [-180,180]; 540 becomes 180 and -540 becomes -180.
        a %= 360;
        if(a > 180) a -= 360;
        else if(a < -180) a = 360 + a;
        return a;
    }

    // clockwise diff, takes in account wrap around
    // DIFFERENT from Mathf.DeltaAngle()
    public static float AngleDif(float a, float b)
    {
        float dif = a - b;
        // Result lies in [-180,180). Example: a=10, b=350 gives 20, not -340.
        dif = GFMath.Mod(dif+180, 360) - 180;
        return dif;
    }

    // Mathf.LerpAngle
    public static float AngleLerp(float a, float b, float t)
    {
        // Takes the short way round: from 350 to 10 with t=0.5 gives 0, not 180.
        float dif = AngleDif(b, a);
        return AngleClamp360(a + dif * t);
    }

    // range is clockwise
    public static bool AngleInRange(float a, float min, float max)
    {
        // AngleDif limits the width to under 180, so a wider range such as 0..270 becomes a
        // negative width and matches nothing. Min is inclusive and max exclusive.
        float rangeSize = AngleDif(max, min);
        float dif = AngleDif(a, min);
        return dif >= 0 && dif < rangeSize;
    }

    // smaller relative angle is 'smaller'
    public static int AngleCompare(float a, float b)
    {
        float dif = AngleDif(a, b);
        if(dif == 0.0f) return 0;
        return (dif > 0) ? 1 : -1;
    }

    public static float GetAngleFromPos(float x, float y)
    {
        // Near-zero vectors would normalise badly, so they return 0.
        if(Mathf.Abs(x) < 0.001f && Mathf.Abs(y) < 0.001f) return 0.0f;
        Vector3 dir = new Vector3(x, 0, y);
        dir.Normalize();
        float dotX = Vector3.Dot(dir, Vector3.right);
        float dotZ = Vector3.Dot(dir, Vector3.forward);
        float angleX = Mathf.Acos(dotX) * Mathf.Rad2Deg;
        // Angle is measured in the XZ plane from +X towards +Z, in [0,360); GetDirFromAngle is the
        // inverse.
        return (dotZ >= 0.0f) ? angleX : 360.0f - angleX;
    }

    public static Vector3 GetDirFromAngle(float angle)
    {
        return new Vector3(Mathf.Cos(angle*Mathf.Deg2Rad), 0, Mathf.Sin(angle*Mathf.Deg2Rad));
    }

    // given a range (ex: 0-10) returns the value-ness (ex: 5 -> 0.5)
    // inverse of Mathf.Lerp()
    // Assumes Min is smaller than Max
    public static float GetClampedFactorOfValueInRange(float value, float min, float max)
    {
        if(value < min) value = min;
        else if(value > max) value = max;
        // Divides by zero when min equals max.
        float t = (value - min)/(max - min);
        return t;
    }

    public static float GetFlatDistance(Vector3 a, Vector3 b)
    {
        Vector3 dir = b - a;
        dir.y = 0.0f;
        return dir.magnitude;
    }

    public static Vector3 GetFlatDir(Vector3 a, Vector3 b)
    {
        Vector3 dir = b - a;
        dir.y = 0.0f;
        return dir.normalized;
    }

    // for a <= c <= b will return 0 <= x <= 1
    public static float GetFactorBetween(float a, float b, float c)
    {
        // Values outside a..b extrapolate; a equal to b divides by zero.
        return (c - a)/(b - a);
    }

    // for a <= c <= b will return 0 <= x <= 1
    public static float GetFactorBetween(int a, int b, int c)
    {
        return (float)(c - a)/(float)(b - a);
    }

    // Given a curve type and a normalized input value (0-1) 
    // will return another normalized input value (0-1) with
    // the given distribution
    public static float CurvedDistribution(float x, GFCurve type)
    {
        switch(type){
            case GFCurve.Linear: {
                return x;
            }
            case GFCurve.EasyIn: {
                return x*x;
            }
            case GFCurve.EasyIn3: {
                return x*x*x;
            }
            case GFCurve.EasyInSin: {
                return 1 - Mathf.Cos(x * Mathf.PI/2);
            }
            case GFCurve.EasyOut: {
                return 1 - (1-x)*(1-x);
            }
            case GFCurve.EasyOut3: {
                return 1 - (1-x)*(1-x)*(1-x);
            }
            case GFCurve.EasyOutSin: {
                return Mathf.Sin(x * Mathf.PI/2);
            }
            case GFCurve.EasyInOut: {
                // At x=0.5 this gives 0.25/0.5 = 0.5. The denominator never reaches zero on 0..1.
                return x*x/(2*(x*x-x)+1);
            }
            case GFCurve.EasyInOutBezier: {
                return x*x*(3-2*x);
            }
            case GFCurve.BellSin: {
                return Mathf.Sin(x*Mathf.PI);
            }
            case GFCurve.Bell02: {
                // Bell curves peak at 1 when x=0.5 and are 0 at both ends. The exponent sets the
                // sharpness.
                return Mathf.Pow(4*x*(1-x), 0.2f);
            }
            case GFCurve.Bell05: {
                return Mathf.Sqrt(4*x*(1-x));
            }
            case GFCurve.Bell: {
                return 4*x*(1-x);
            }
            case GFCurve.Bell2: {
                return 16*x*x*(1-x)*(1-x);
            }
            case GFCurve.Bell4: {
                return Mathf.Pow(4*x*(1-x), 4);
            }
            case GFCurve.Bell8: {
                return Mathf.Pow(4*x*(1-x), 8);
            }
            case GFCurve.WaveIn2: {
                // Wave curves leave 0..1, going negative and oscillating.
                return Mathf.Cos(x*2*Mathf.PI)*x;
            }
            case GFCurve.WaveIn4: {
                return Mathf.Cos(x*4*Mathf.PI)*x;
            }
            case GFCurve.WaveIn8: {
                return Mathf.Cos(x*8*Mathf.PI)*x;
            }
            case GFCurve.WaveOut2: {
                return Mathf.Sin(x*2*Mathf.PI)*(1-x);
            }
            case GFCurve.WaveOut4: {
                return Mathf.Sin(x*4*Mathf.PI)*(1-x);
            }
            case GFCurve.WaveOut8: {
                return Mathf.Sin(x*8*Mathf.PI)*(1-x);
            }
        }
        // Any curve not handled above gives 0.
        return 0.0f;
    }

    // Normal Distribution
    public static float NormalDistribution(float x, float mu, float sigma) {
        return Mathf.Exp(-0.5f*(x-mu)*(x-mu)/(sigma*sigma))/(sigma*Mathf.Sqrt(2*Mathf.PI));
    }

    // normal distribution is 4 * (1-x). idea here is skew more this distribution in a direction
    // p : 1.0 normal 0.5 towards 1, 2 towards 0
    // careful with asymptotes
    public static float BellDistribution(float x, float p)
    {
        // Negative x(1-x), when x is outside 0..1, with a fractional p gives NaN.
        return Mathf.Pow(4*x*(1-x), p);
    }
}
