/// <summary>
/// Holds three int dimensions and a jagged three-level array of int cells.
/// </summary>
public struct MapData
{
    public int Width;
    public int Height;
    public int Depth;
    public int[][][] Cells;
}
