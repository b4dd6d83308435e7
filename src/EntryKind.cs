// Kind of a row of the save list: the new-game row of a difficulty, a locked row, or a saved world.
public enum EntryKind
{
    /// <summary>
    /// Zero, so an unset EntryKind reads as None.
    /// </summary>
    None,
    NewGame,
    Locked,
    SavedGame
}
