/// <summary>
/// Four column kinds numbered 0 to 3; default(ColumnKind) is Normal.
/// </summary>
public enum ColumnKind
{
    Normal = 0,
    Low = 1,
    High = 2,
    Right = 3
}
