/*
 * Pairs a PathState with an integer Point position.
 */
using Microsoft.Xna.Framework;

public struct TileInfo
{
    public PathState State;
    public Point Position;
}
