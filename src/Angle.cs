/*
 * Holds an angle in degrees inside a ValueCapsule<float> and converts it to radians on request.
 * Sine, cosine and tangent come from tables that the static constructor fills once at 0.1-degree
 * steps. Each lookup wraps the angle into [0, 360) and truncates it to a table slot.
 */
using UnityEngine;
public class Angle : ValueCapsule<float>
{
    const int precision = 3600;
    const float precisionF = precision;
    const float divPrecision = 1f / 10f;
    const float precisionDiv = 1f / divPrecision;

    static readonly float[] sinCache;
    static readonly float[] cosCache;
    static readonly float[] tanCache;

    public Angle() : this(0, DegOrRad.Degree) {}
    public Angle(float angle, DegOrRad degOrRad) : base()
    {
        switch (degOrRad)
        {
            case DegOrRad.Degree:
                this.deg = angle;
                break;
            case DegOrRad.Radian:
                this.deg = angle * Mathf.Rad2Deg; 
                break;
        }
    }

    static Angle()
    {
        sinCache = new float[precision];
        cosCache = new float[precision];
        tanCache = new float[precision];

        for (int i = 0; i < precision; i++)
        {
            // Slot i holds the value at i/10 degrees, so the 3600 slots cover 0 to 359.9.
            sinCache[i] = Mathf.Sin(divPrecision * i * Mathf.Deg2Rad);
            cosCache[i] = Mathf.Cos(divPrecision * i * Mathf.Deg2Rad);
            tanCache[i] = Mathf.Tan(divPrecision * i * Mathf.Deg2Rad);
        }
    }

    public float deg
    {
        get { return value; }
        set { this.value = value; }
    }

    public float rad
    {
        get { return deg * Mathf.Deg2Rad; }
        set { deg = value * Mathf.Rad2Deg; }
    }

    /* 0 ~ 360도로 변환하여 반환 */
    public float in360
    {
        get { return DegreeInner360(value); }
    }

    public float sin { get { return Sin(deg); } }
    public float cos { get { return Cos(deg); } }
    public float tan { get { return Tan(deg); } }

    public static float Sin(float degree)
    {
        // Example: -30.07 wraps to 329.93, and times 10 that is 3299.3. It truncates to slot 3299,
        // so the result is sin(329.9°); angles round down to the step below, not to the nearest
        // one.
        return sinCache[(int)(DegreeInner360(degree) * precisionDiv)];
    }
    public static float Cos(float degree)
    {
        return cosCache[(int)(DegreeInner360(degree) * precisionDiv)];
    }
    public static float Tan(float degree)
    {
        return tanCache[(int)(DegreeInner360(degree) * precisionDiv)];
    }

    static float DegreeInner360(float degree)
    {
        float f = degree;
        // Shifts by one turn per pass until the value lies in [0, 360), e.g. 725 → 365 → 5 and -30
        // → 330.
        while (f >= 360f || f < 0f)
        {
            if (f >= 360f)
                f -= 360f;
            if (f < 0f)
                f += 360f;
        }

        return f;
    }
}
