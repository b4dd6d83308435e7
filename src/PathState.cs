/// <summary>
/// Four path states numbered 0 to 3, with Closed as the default zero.
/// </summary>
public enum PathState
{
    Closed = 0,
    Unvisited = 1,
    FrontierA = 2,
    FrontierB = 3
}
