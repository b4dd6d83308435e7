// Bounds of the hero's top style (hair or hat, part 5) as indices into HairStyle.StyleNames:
// the top styles start at 65 (HairStyle.ToStyleIndex) and the hats at 80 (HairStyle.ToHatIndex).
public enum AppearanceLimit
{
    /// <summary>
    /// Several names share 76 or 80, so turning those values back into text may give either name.
    /// </summary>
    FirstLongHair = 76,
    Hair = 76,
    HairMax = 75,
    FHair = 80,
    FHairMax = 79,
    FirstHat = 80
}
