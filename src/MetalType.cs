/// <summary>
/// Ten metals valued 0 to 9; Count and None both equal 10.
/// </summary>
public enum MetalType
{
    Copper = 0,
    Iron = 1,
    Silver = 2,
    Chromium = 3,
    Gold = 4,
    Rhenium = 5,
    Platinum = 6,
    Bismuth = 7,
    Titanium = 8,
    Gikonium = 9,
    Count = 10,
    None = 10
}
