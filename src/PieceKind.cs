/// <summary>
/// Three piece kinds numbered 0 to 2, with Block as the default zero.
/// </summary>
public enum PieceKind
{
    Block = 0,
    Puzzle = 1,
    Lack = 2
}
