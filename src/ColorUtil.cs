using System;
using UnityEngine;

/// <summary>
/// Static helpers that convert between Unity Color and HsvColor. Hue is in degrees; saturation and
/// value are in 0..1.
/// </summary>
public static class HSVUtil {
    /// <summary>
    /// Conversie RGB in HSV
    /// </summary>
    /// <param name="color">Culoarea din sistemul Unity</param>
    /// <returns></returns>
    public static HsvColor ConvertRgbToHsv(Color color) {
        // Channels are scaled to 0..255 and truncated (0.999 becomes 254) because the overload
        // below works in that range.
        return ConvertRgbToHsv((int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
    }
    /// <summary>
    /// Conversie RGB in HSV.
    /// </summary>
    /// <param name="r">Red, 0 pana la 255.</param>
    /// <param name="g">Green, 0 pana la 255.</param>
    /// <param name="b">Blue, 0 pana La 255. </param>
    /// <returns></returns>
    public static HsvColor ConvertRgbToHsv(double r, double b, double g) {
        double  h = 0,
                s,
                min,
                max;

        //Determinam minimul dintre componente
        min = Math.Min(Math.Min(r, g), b);


        //Determinam valoarea maxima pentru a calcula luminozitatea
        max = Math.Max(Math.Max(r, g), b);


        //Calculam Differenta intre componentele minime si maxime
        var diff = max - min;

        // A black input has a max of 0. Saturation is forced to 0 here so the division below never
        // divides by zero.
        if (max.Equals(0))
            s = 0;
        else
            s = diff / max;

        // Grey has no hue. 360 is stored here, and the inversion on return turns it into 0.
        if (s.Equals(0))
            h = 360;
        else {
            //In cazul rosu e cel mai mare avem: (g-b)/diff
            if (r.Equals(max))
                h = (g - b) / diff;
            //In cazual in care verde este cea mai mare valoare avem: 2+(b-r)/diff
            else if (g.Equals(max))
                h = 2 + (b - r) / diff;
            //Cand albastru este cea mai mare valoare avem: 4+(r-g)/diff
            else if (b.Equals(max))
                h = 4 + (r - g) / diff;

            // The sector offsets 0, 2 or 4 plus a fraction span six sectors. Multiplying by 60
            // gives degrees, so 2.5 becomes 150.
            h *= 60;
            // Negative hues from the red sector are wrapped into range. An exact 0 also becomes
            // 360 here.
            if (h <= 0) {
                h += 360;
            }
        }

        //Wrapping Up
        return new HsvColor {
            H = 360 - h,//Inversam valoarea pentru a obtine gradarea corecta 
            S = s,
            V = max / 255//Normalizam inapoi
        };



    }

    /// <summary>
    /// Conversie HSV in RGB
    /// </summary>
    /// <param name="h"></param>
    /// <param name="s"></param>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Color ConvertHsvToRgb(double h, double s, double v, float alpha) {
        double r = 0,
                g = 0,
                b = 0;

        if (s.Equals(0)) {
            r = v;
            g = v;
            b = v;
        } else {
            // A hue of 360 maps to sector 0. Any other hue is divided into sector units, so h is
            // expected to be in 0..360.
            if (h.Equals(360))
                h = 0;
            else
                h /= 60;


            // The sector index should be 0..5. Values of 6 or more fall through to the default
            // case.
            var i = (int)h;

            //Fractional (restul impartirii la 1)
            var fraction = h - i;

            // pv, qv and tv are the lowest, falling and rising channels within a sector. For
            // example, v=1, s=1 and fraction=0.25 give 0, 0.75 and 0.25.
            var pv = v * (1 - s);
            var qv = v * (1 - s * fraction);
            var tv = v * (1 - s * (1 - fraction));

            switch (i) {
                case 0:
                    r = v;
                    g = tv;
                    b = pv;
                    break;

                case 1:
                    r = qv;
                    g = v;
                    b = pv;
                    break;

                case 2:
                    r = pv;
                    g = v;
                    b = tv;
                    break;

                case 3:
                    r = pv;
                    g = qv;
                    b = v;
                    break;

                case 4:
                    r = tv;
                    g = pv;
                    b = v;
                    break;

                default:
                    r = v;
                    g = pv;
                    b = qv;
                    break;
            }
        }

        //In final returnam culoarea unity.
        return new Color((float)r, (float)g, (float)b, alpha);
    }
}

/// <summary>
/// Structura folosita pentru a stoca valoarea obtinuta prin conversia
/// din spatiu RGB in HSV.
/// </summary>
public struct HsvColor
{
    /// <summary>
    /// H is in degrees; S and V are in 0..1, as produced by ConvertRgbToHsv.
    /// </summary>
    public double H;
    public double S;
    public double V;


    /// <summary>
    /// Maps H onto 0..1, so 180 degrees reads as 0.5.
    /// </summary>
    public float normalizedH {
        get {
            return (float)H / 360f;
        }
        set {
            H = ((double)value) * 360;
        }

    }

    public float normalizedS {
        get {
            return (float)S;
        }
        set {
            S = value;
        }

    }

    public float normalizedV {
        get {
            return (float)V;
        }
        set {
            V = value;
        }

    }


    public HsvColor(double h, double s, double v) {
        H = h;
        S = s;
        V = v;
    }

    public override string ToString() {
        // Two decimals per component, for example {120.00,0.50,1.00}.
        return "{" + H.ToString("f2") + "," + S.ToString("f2") + "," + V.ToString("f2") + "}";
    }

}
