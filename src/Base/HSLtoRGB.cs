/*
 * Converts hue, saturation and lightness into an XNA Color each time Color is read, so changes to
 * the public fields show on the next read.
 */
using System;
using Microsoft.Xna.Framework;

namespace Base
{
    public class HSLtoRGB
    {
        public float H;
        public float S;
        public float L;

        public HSLtoRGB(float a_h, float a_s, float a_l)
        {
            H = a_h;
            S = a_s;
            L = a_l;
        }

        public Color Color
        {
            get
            {
                // Wraps any hue, negatives included, into 0 to 360 and splits it into six
                // 60-degree sectors; -30 becomes 330, then 5.5, which picks the default case.
                float hue = ((H % 360f) + 360f) % 360f / 60f;
                // Chroma is L times S and m is L minus chroma, so the largest channel always
                // equals L; H 120, S 1, L 1 yields pure green.
                float chroma = L * S;
                float x = chroma * (1f - Math.Abs(hue % 2f - 1f));
                float m = L - chroma;
                float r = 0f;
                float g = 0f;
                float b = 0f;
                switch ((int)hue)
                {
                    case 0: r = chroma; g = x; break;
                    case 1: r = x; g = chroma; break;
                    case 2: g = chroma; b = x; break;
                    case 3: g = x; b = chroma; break;
                    case 4: r = x; b = chroma; break;
                    default: r = chroma; b = x; break;
                }
                return new Color(r + m, g + m, b + m);
            }
        }
    }
}
