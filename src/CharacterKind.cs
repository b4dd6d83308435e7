// What NameCharacterFilter.Classify makes of a character of a world name.
public enum CharacterKind
{
    /// <summary>
    /// Member zero, so a default CharacterKind is Invalid.
    /// </summary>
    Invalid,
    Letter,
    Digit,
    Space
}
