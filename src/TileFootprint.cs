/*
 * Stamps a fixed 21-by-25 room into the world, centered on a requested point. TryPlace turns the
 * center into a top-left origin and lets the base class decide whether placement succeeds. On
 * success it writes the layout with ApplyTiles, then resets the stratum of selected cells with
 * ClearFlaggedTiles. Both steps read the same row-major layout array, so its length must equal the
 * template width times its height.
 */
using Microsoft.Xna.Framework;

/// <summary>
/// The room's whole shape is held in the layout array, and the base class receives the matching
/// bounds from the constructor.
/// </summary>
sealed class TileFootprint : RoomTemplate
{
    /// <summary>
    /// Row-major grid of 25 rows with 21 entries each, so column i of row j sits at index j * 21 +
    /// i; for example column 19 of row 8 is index 8 * 21 + 19 = 187, the single PlatformTile. The
    /// first and last rows hold only SpaceTile.
    /// </summary>
    TileKind[] layout = new TileKind[]
	{
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, AirTile, AirTile, AirTile, AirTile, AirTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, WallTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, BiomeMixTile, SpaceTile,
		SpaceTile, AirTile, AirTile, AirTile, WallTile, WallTile, WallTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, SpaceTile,
		SpaceTile, AirTile, AirTile, WallTile, WallTile, WallTile, WallTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, SpaceTile,
		AirTile, AirTile, EarthTile, WallTile, WallTile, WaterPlatformTile, WaterPlatformTile, WallTile, TechnoTile, WaterPlatformTile, WaterPlatformTile, TreeSoft3Tile, TechnoTile, WallTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, AirTile, EarthTile, WallTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TreeSoft3Tile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, PlatformTile, AirTile,
		AirTile, AirTile, EarthTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TechnoTile, WallTile, WallTile, WallTile, TechnoTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, AirTile,
		AirTile, AirTile, EarthTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TreeSoft4Tile, WaterPlatformTile, WaterPlatformTile, TreeSoft4Tile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, AirTile, AirTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TreeSoft4Tile, WaterPlatformTile, WaterPlatformTile, TreeSoft4Tile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, AirTile, AirTile, AirTile,
		AirTile, EarthTile, EarthTile, WallTile, WaterPlatformTile, RedTorchTile, WaterPlatformTile, WaterPlatformTile, TreeSoft4Tile, WaterPlatformTile, TorchTile, TreeSoft4Tile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, LavaSourceTile, WaterPlatformTile, WallTile, WallTile, WallTile, AirTile,
		AirTile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, TreeSoft5Tile, TreeSoft5Tile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, TreeSoft2Tile, TreeSoft2Tile, TreeSoft2Tile, TechnoTile, TechnoTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, AirTile, AirTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, WallTile, WallTile, WaterPlatformTile, FireTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, AirTile, AirTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TechnoTile, WallTile, WaterPlatformTile, WaterPlatformTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile,
		TechnoTile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, TechnoTile, WallTile, WaterPlatformTile, BlueTorchTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, TechnoTile, TechnoTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, EarthTile, EarthTile, EarthTile, EarthTile, WallTile, WallTile, WallTile, WaterPlatformTile, TechnoTile, TechnoTile, TechnoTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, WallTile, WallTile, TreeSoft1Tile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile,
		SpaceTile, SpaceTile, AirTile, AirTile, AirTile, AirTile, WallTile, WallTile, WaterPlatformTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile, WallTile, WaterPlatformTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, BiomeMixTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile, WaterPlatformTile, WaterPlatformTile, WaterPlatformTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile, WallTile, WallTile, WallTile, WallTile, AirTile, AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
		SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile
	};
    /// <summary>
    /// The 21 by 25 rectangle must match the row length and row count of layout, since TryPlace and
    /// ClearFlaggedTiles take their loop limits from these bounds.
    /// </summary>
    public TileFootprint()
        : base(new Rectangle(0, 0, 21, 25), false)
    {
    }
    /// <summary>
    /// No position is refused here, so whether a placement can fail depends only on base.TryPlace.
    /// </summary>
    public override bool IsPositionAllowed(Point position)
    {
        return true;
    }

    public override bool TryPlace(Point position)
    {
        // Integer division shifts the center point to the top-left corner: 21 / 2 = 10 and 25 / 2
        // = 12, so a request at (100, 200) gives origin (90, 188). Odd sizes leave the exact
        // center cell under the requested point.
        Point origin = new Point(position.X - this.TemplateBounds.Width / 2, position.Y - this.TemplateBounds.Height / 2);
        // The base class receives the corner rather than the center, and nothing is written to the
        // world when it returns false.
        if (base.TryPlace(origin))
        {
            // Tiles are written before the stratum pass, so ClearFlaggedTiles acts on cells that
            // already hold the new layout.
            this.ApplyTiles(origin, this.TemplateBounds.Width, this.TemplateBounds.Height, this.layout);
            // Runs with the same origin and bounds as ApplyTiles, so every cell it touches lies
            // inside the area that was just stamped.
            this.ClearFlaggedTiles(origin, this.TemplateBounds.Width, this.TemplateBounds.Height, this.layout);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks every cell of a width-by-height layout and sets stratum 0 on the world cell under each
    /// one that counts as solid. Air, space, platform, biome-mix and plant entries are skipped, and
    /// so is a wall sitting directly above a platform.
    /// </summary>
    public void ClearFlaggedTiles(Point origin, int width, int height, TileKind[] tiles)
    {
        // Columns are the outer loop, but no cell depends on another, so the visiting order has no
        // effect on the result.
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Row-major lookup that matches the layout array's order; the array must hold at
                // least width * height entries.
                TileKind kind = tiles[j * width + i];
                // Any kind not on this list is handled, including kinds added to layout later, so
                // a new non-solid kind must be added here or its cells will be reset too.
                if (kind != RoomTemplate.AirTile && kind != RoomTemplate.SpaceTile && kind != RoomTemplate.PlatformTile && kind != RoomTemplate.BiomeMixTile && kind != RoomTemplate.PlantTile)
                {
                    // The lookup one row down is evaluated only for WallTile, because &&
                    // short-circuits. In this layout the bottom row is all SpaceTile, so the index
                    // never passes the end of the array.
                    if (!(kind == RoomTemplate.WallTile && tiles[(j + 1) * width + i] == RoomTemplate.PlatformTile))
                    {
                        // Layout coordinates are turned into world coordinates by adding the
                        // origin that TryPlace computed.
                        int x = i + origin.X;
                        int y = j + origin.Y;
                        // World cells are indexed column first, as cells[x][y], which is the
                        // reverse of the layout's row-major order.
                        SaveStorage.World.cells[x][y].SetStratum(0);
                    }
                }
            }
        }
    }
}
