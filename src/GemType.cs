/// <summary>
/// Ten gems valued 0 to 9; Count and None both equal 10, one past the last gem.
/// </summary>
public enum GemType
{
    Garnet = 0,
    Amethyst = 1,
    Onyx = 2,
    Turquoise = 3,
    Peridot = 4,
    Tanzanite = 5,
    Emerald = 6,
    Ruby = 7,
    Alexandrite = 8,
    Diamond = 9,
    Count = 10,
    None = 10
}
