/// <summary>
/// Three difficulty values, 0 to 2; TreasureHunt.EDifficulty repeats the same names and values.
/// </summary>
public enum GameDifficulty
{
    Normal = 0,
    Hardcore = 1,
    Ironman = 2
}
