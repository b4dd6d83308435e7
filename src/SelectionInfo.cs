/*
 * Plain data for a selection: an index, integer origin and size points, a layer and a float
 * offset.
 */
using Microsoft.Xna.Framework;

public struct SelectionInfo
{
    public int Index;
    public Point Origin;
    public Point Size;
    public int Layer;
    public Vector2 Offset;
}
