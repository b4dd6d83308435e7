/*
 * Public static fields hold shared layout values: Vector2 values for the OK, yes/no,
 * yes/no/cancel, yes/no-above and hundreds popups and for option headings, plus one integer row
 * spacing.
 */
using Microsoft.Xna.Framework;
using Controls;
namespace Treasure_Hunt10
{
	public static class LayoutConstants
	{
        /// <summary>
        /// OkPopup1 and OkPopup4 hold the same value but are separate fields, so changing one
        /// leaves the other as it is.
        /// </summary>
        public static Vector2 OkPopup1 = new Vector2(896f, 108.00001f);
        public static Vector2 OkPopup2 = new Vector2(844.80005f, 72f);
        public static Vector2 OkPopup3 = new Vector2(896f, 216.00002f);
        public static Vector2 OkPopup4 = new Vector2(896f, 108.00001f);

        public static Vector2 YesNoPopup1 = new Vector2(332.8f, 410.4f);
        public static Vector2 YesNoPopup2 = new Vector2(268.8f, 410.4f);
        public static Vector2 YesNoPopup3 = new Vector2(192f, 410.4f);

        public static Vector2 YesNoCancelPopup1 = new Vector2(281.6f, 576f);

        public static Vector2 YesNoCancelPopup2 = new Vector2(960f, 540f);

        public static Vector2 YesNoAbovePopup1 = new Vector2(1049.6f, 489.6f);

        public static Vector2 YesNoAbovePopup2 = new Vector2(640f, 180f);

        public static Vector2 HundredsPopup1 = new Vector2(832f, 467.99997f);

        public static Vector2 HundredsPopup2 = new Vector2(384f, 216.00002f);

        public static Vector2 OptionsHeading1 = new Vector2(65f, 105f);
        public static Vector2 OptionsHeading2 = new Vector2(30f, 60f);

        /// <summary>
        /// None of these fields is readonly, so a value assigned at run time is seen by every later
        /// reader.
        /// </summary>
        public static int DefaultRowSpacing = 125;

    }
}
