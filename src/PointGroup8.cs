/// <summary>
/// Holds a Point8 for each of eight compass directions, plus an isValid flag.
/// </summary>
public struct PointGroup8
{
    public Point8 north;

    public Point8 northEast;

    public Point8 east;

    public Point8 southEast;

    public Point8 south;

    public Point8 southWest;

    public Point8 west;

    public Point8 northWest;

    public bool isValid;
}
