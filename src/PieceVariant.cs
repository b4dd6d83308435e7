/// <summary>
/// Nine variants in row order, so value = row * 3 + column (DownRight = 2 * 3 + 2 = 8).
/// </summary>
public enum PieceVariant
{
    UpLeft = 0,
    UpMiddle = 1,
    UpRight = 2,
    MiddleLeft = 3,
    MiddleMiddle = 4,
    MiddleRight = 5,
    DownLeft = 6,
    DownMiddle = 7,
    DownRight = 8
}
