/*
 * Builds a 20 x 10 room from fixed 5 x 5 tile chunks and one 5 x 10 side column. TryPlace first
 * lets the base template decide whether the point is accepted, and only then stamps chunks through
 * ApplyTiles. Two System.Random instances are seeded from the point's coordinates, so each
 * position gets the same result on every call. One generator picks whether the column sits on the
 * right or the left; the other picks which of three bottomTiles variants fills each bottom slot.
 * The top chunks always appear in the fixed order of topTiles.
 */
using System;
using Microsoft.Xna.Framework;

/// <summary>
/// The room template composed from static chunk data.
/// </summary>
public sealed class RoomLayoutGenerator : RoomTemplate
{
    /// <summary>
    /// The static data in array.
    /// </summary>
    private TileKind[] rightColumnTiles = new TileKind[]
    {
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.SnowyTreeTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.LongGrassTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.RockTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile
    };

    /// <summary>
    /// The static data in array.
    /// </summary>
    private TileKind[] leftColumnTiles = new TileKind[]
    {
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.SnowyTreeTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.LongGrassTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.RockTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile
    };

    /// <summary>
    /// The static data in array.
    /// </summary>
    private TileKind[][] topTiles = new TileKind[][]
    {
        new TileKind[]
        {
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.TreeTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.BiomeMixTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile
        },
        new TileKind[]
        {
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.PlateauTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile
        },
        new TileKind[]
        {
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.PlateauTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile
        }
    };

    /// <summary>
    /// The static data in array.
    /// </summary>
    private TileKind[][] bottomTiles = new TileKind[][]
    {
        new TileKind[]
        {
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.TreeTile,
RoomTemplate.AirTile,
RoomTemplate.RockTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.RockTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile
        },
        new TileKind[]
        {
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.WallTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.RockTile,
RoomTemplate.RockTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile
        },
        new TileKind[]
        {
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.PlateauTile,
RoomTemplate.AirTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.AirTile,
RoomTemplate.RockTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.RockTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile,
RoomTemplate.SpaceTile,
RoomTemplate.WallTile,
RoomTemplate.WallTile
        }
    };

    /// <summary>
    /// Defines the template bounds as 20 x 10.
    /// </summary>
    public RoomLayoutGenerator() : base(new Rectangle(0, 0, 20, 10), false)
    {
    }

    /// <summary>
    /// Tries to place the chunks at the given position.
    /// </summary>
    /// <param name="point">position of the chunk</param>
    /// <returns>true if the chunks were placed</returns>
    public override bool TryPlace(Point point)
    {
        // Seeding from the point's coordinates makes each position reproduce the same layout; for
        // point (3, 4) this seed is 3 * 2 + 4 * 22 = 94.
        Random random = new Random(point.X * 2 + point.Y * 22);
        // A second generator with different coordinate weights drives only the bottom chunk
        // choices; for point (3, 4) its seed is 3 * 18 + 4 * 3 = 66.
        Random random2 = new Random(point.X * 18 + point.Y * 3);
        // This draw advances random, so the side choice in num3 is its second value; removing it
        // would change which layout each position gets.
        random.Next(0, 3);
        // The draw advances random2, so the first bottom chunk is chosen by its second value.
        int maxValue = random2.Next(0, 3);
        // num and num2 are the chunk width and height in tiles: each topTiles and bottomTiles
        // entry holds 25 = 5 x 5 tiles, and each column array holds 50 = 5 x 10.
        int num = 5;
        int num2 = 5;
        // One slot per template tile, width times height of TemplateBounds; with the constructor's
        // 20 x 10 rectangle that is 200, and index 130 below must fall inside it.
        TileKind[] array = new TileKind[this.TemplateBounds.Width * this.TemplateBounds.Height];
        // Only this slot is set; every other entry keeps the enum's default value when FindStart
        // receives the array.
        array[130] = RoomTemplate.PlayerSpawnTile;
        this.FindStart(array);
        // Chunks are stamped only after the base template accepts the point; on refusal nothing is
        // written and false is returned.
        if (base.TryPlace(point))
        {
            // Next(0, 2) yields 0 or 1: 0 puts the tall column on the right edge, 1 puts it on the
            // left.
            int num3 = random.Next(0, 2);
            if (num3 == 0)
            {
                // With the column on the right, the top chunks take x offsets 0, 5 and 10 in
                // topTiles order.
                for (int i = 0; i < 3; i++)
                {
                    random.Next(0, 3);
                    // Each chunk is placed at (point.X + i * 5, point.Y); for point (100, 40) and
                    // i = 2 that is (110, 40).
                    this.ApplyTiles(new Point(i * num + point.X, point.Y), num, num2, this.topTiles[i]);
                }
                // The column starts at x offset 15, filling the remaining width to 20 tiles, and
                // its height num2 * 2 covers both chunk rows.
                this.ApplyTiles(new Point(3 * num + point.X, point.Y), num, num2 * 2, this.rightColumnTiles);
                for (int j = 0; j < 3; j++)
                {
                    // Each bottom slot draws its own variant index from 0 to 2, so the same
                    // variant may repeat across slots.
                    maxValue = random2.Next(0, 3);
                    // The literal 5 equals num2, so the bottom row sits directly under the top
                    // row.
                    this.ApplyTiles(new Point(j * num + point.X, 5 + point.Y), num, num2, this.bottomTiles[maxValue]);
                }
            }
            else
            {
                // With the column on the left, the top chunks shift right by num to x offsets 5,
                // 10 and 15.
                for (int k = 0; k < 3; k++)
                {
                    random.Next(0, 3);
                    this.ApplyTiles(new Point(k * num + point.X + num, point.Y), num, num2, this.topTiles[k]);
                }
                // The left column takes x offsets 0 to 4 over the full 10-tile height.
                this.ApplyTiles(new Point(point.X, point.Y), num, num2 * 2, this.leftColumnTiles);
                for (int l = 0; l < 3; l++)
                {
                    maxValue = random2.Next(0, 3);
                    // Same random bottom choice as the other branch, shifted by num; for point
                    // (100, 40) and l = 0 the chunk lands at (105, 45).
                    this.ApplyTiles(new Point(l * num + point.X + num, 5 + point.Y), num, num2, this.bottomTiles[maxValue]);
                }
            }
            // Returned once both rows and the column are applied, whichever side was chosen.
            return true;
        }
        return false;
    }
}
