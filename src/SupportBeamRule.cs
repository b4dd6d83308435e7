/*
 * A room template that places a beam of random width 10 to 29. The width is seeded from the seed
 * hash and the origin. On success it stamps tiles in two-column strips, using the pillar pattern
 * where the column offset is a multiple of 6 and the beam pattern elsewhere.
 */
using System;
using PlatformBase;
using Microsoft.Xna.Framework;

internal sealed class SupportBeamRule : RoomTemplate
{
    private TileKind[] beamTiles = new TileKind[]
    {
        RoomTemplate.AirTile,
        RoomTemplate.AirTile,
        RoomTemplate.PlayerSpawnTile,
        RoomTemplate.AirTile,
        RoomTemplate.TechnoTile,
        RoomTemplate.TechnoTile,
        RoomTemplate.SpaceTile,
        RoomTemplate.WallTile
    };

    private TileKind[] pillarTiles = new TileKind[]
    {
        RoomTemplate.AirTile,
        RoomTemplate.AirTile,
        RoomTemplate.AirTile,
        RoomTemplate.AirTile,
        RoomTemplate.TechnoTile,
        RoomTemplate.AirTile,
        RoomTemplate.SpaceTile,
        RoomTemplate.AirTile
    };

    public SupportBeamRule() : base(new Rectangle(0, 0, 2, 4), false)
    {
    }

    public override bool TryPlace(Point origin)
    {
        int step = 2;
        // Seeding with the seed hash plus the origin gives the same width whenever the same origin
        // is tried under the same hash.
        Random random = new Random(GameTuning.SeedHash() + origin.X + origin.Y);
        this.TemplateBounds.Width = random.Next(10, 30);
        base.FindStartInGrid(2, 4, this.beamTiles);
        if (base.TryPlace(origin))
        {
            // With width 10, the loop runs for i = 0, 2, 4 and 6. Offsets 0 and 6 are multiples of
            // 6, so those strips get pillars.
            for (int i = 0; i < this.TemplateBounds.Width - step; i += step)
            {
                if (i % 6 == 0)
                {
                    base.ApplyTiles(new Point(origin.X + i, origin.Y), step, this.TemplateBounds.Height, this.pillarTiles);
                }
                else
                {
                    base.ApplyTiles(new Point(origin.X + i, origin.Y), step, this.TemplateBounds.Height, this.beamTiles);
                }
            }
            return true;
        }
        return false;
    }
}
