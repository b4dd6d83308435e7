/*
 * Small static helpers for fading colors and cleaning text.
 */
using System.IO;
using Microsoft.Xna.Framework;

namespace Base
{
    public static class Helper
    {
        public static Color FadeColor(Color a_color, byte a_alpha)
        {
            // Multiplying scales every channel, alpha included, so an alpha of 128 both halves the
            // color's brightness and makes it translucent.
            return a_color * (a_alpha / 255f);
        }

        public static void CorrectString(ref string a_text, int a_maxLength)
        {
            if (a_text == null)
            {
                a_text = string.Empty;
            }
            // Null becomes empty, then every character not allowed in file names is removed before
            // the text is cut to a_maxLength characters.
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                a_text = a_text.Replace(invalid.ToString(), string.Empty);
            }
            if (a_text.Length > a_maxLength)
            {
                a_text = a_text.Substring(0, a_maxLength);
            }
        }
    }
}
