/*
 * Defines an 18 by 18 room template whose tiles come from a fixed list of layouts. Placement picks
 * a layout with a generator seeded from the target point and lets FindStart scan that layout. Only
 * after the base class accepts the point does it pass the tiles to ApplyTiles. Because the base
 * check runs before ApplyTiles, a rejected point never gets this template's tiles applied.
 */
using System;
using Microsoft.Xna.Framework;
using Base;
using PlatformBase;

/// <summary>
/// The list holds one layout, so the seeded choice always yields the same tiles. Any layout added
/// to the list should hold 324 entries to match the 18 by 18 bounds given to the base class.
/// </summary>
public sealed class PatternTile2 : RoomTemplate
{
    /// <summary>
    /// Bounds start at the origin with width and height 18; TryPlace later reads that width and
    /// height back from TemplateBounds for ApplyTiles.
    /// </summary>
    public PatternTile2()
        : base(new Rectangle(0, 0, 18, 18), false)
    {
    }
    /// <summary>
    /// The one inner array is written as 18 source lines of 18 tile kinds, 324 in all, equal to
    /// width times height. It contains a single PlayerSpawnTile entry. The field is built per
    /// instance, so each template holds its own arrays.
    /// </summary>
    private TileKind[][] layouts = new TileKind[][] 
    { 
    new TileKind[]{
        RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.PlayerSpawnTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,
        RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,
        RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,
        RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,
        RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,
        RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.WallTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.WallTile,RoomTemplate.SpaceTile,
        RoomTemplate.SpaceTile,RoomTemplate.WallTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.WallTile,RoomTemplate.SpaceTile,
        RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,
        RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,
        RoomTemplate.SpaceTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.AirTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.WallTile,RoomTemplate.SpaceTile}
    };
    /// <summary>
    /// Returns true only when the base placement succeeds and the tiles have been passed to
    /// ApplyTiles. On a false return, ApplyTiles is not called.
    /// </summary>
    public override bool TryPlace(Point point)
    {
        // The seed is X plus ten times Y, so a point yields the same choice each time on the same
        // runtime. Point (3, 2) seeds 23. Distinct points can share a seed: (13, 0) and (3, 1)
        // both give 13.
        var pointGenerator = new Random(point.X + point.Y * 10);
        // The upper bound of Next is exclusive, so the index stays inside the list; with one
        // layout it is always 0.
        var content = layouts[pointGenerator.Next(0, layouts.Length)];
        // FindStart receives the chosen layout before the base check, so it sees the same tiles
        // that ApplyTiles later gets.
        FindStart(content);
        if (base.TryPlace(point))
        {
            // The bounds width and height tell ApplyTiles the grid shape of the flat layout; here
            // that is 18 by 18.
            ApplyTiles(point, this.TemplateBounds.Width, this.TemplateBounds.Height, content);
            return true;
        }
        return false;
    }
}
