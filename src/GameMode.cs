// Which highscores a difficulty screen shows.
public enum GameMode
{
    /// <summary>
    /// Zero, so an unset GameMode reads as Local.
    /// </summary>
    Local,
    Online,
    Steam
}
