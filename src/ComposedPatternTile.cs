/*
 * Builds an 11 by 13 room from three blocks: a fixed top block, one of three middle blocks picked
 * by a generator seeded from the placement position, and a fixed bottom block. TryPlace copies
 * them in that order into one fresh array, passes it to FindStart, and applies it only if the base
 * placement check succeeds.
 */
using System;
using Microsoft.Xna.Framework;

public sealed class ComposedPatternTile : RoomTemplate
{
    #region Variables

    /// <summary>
    /// 55 entries, five times the width of 11. Index 16 holds the only PlayerSpawnTile in the
    /// assembled room, so the spawn offset is the same for every variant.
    /// </summary>
    TileKind[] topRows = new TileKind[]{
            AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,AirTile,AirTile,SpaceTile,AirTile,RockTile,AirTile,AirTile,
            PlayerSpawnTile,AirTile,AirTile,RockTile,AirTile,SpaceTile,SpaceTile,SpaceTile,
            RockTile,AirTile,RockTile,AirTile,RockTile,AirTile,RockTile,SpaceTile,
            SpaceTile,SpaceTile,SpaceTile,WallTile,CoinIceTile,WallTile,CoinIceTile,WallTile,
            CoinIceTile,WallTile,SpaceTile,SpaceTile,WallTile,WallTile,WallTile,CoinCastleTile,
            WallTile,CoinCastleTile,WallTile,CoinCastleTile,WallTile,WallTile,WallTile};
    /// <summary>
    /// Also 55 entries. With a 33-entry middle block the parts total 143, exactly 11 × 13.
    /// </summary>
    TileKind[] bottomRows = new TileKind[]{
            SpaceTile,WallTile,WallTile,AirTile,AirTile,AirTile,WallTile,
            WallTile,WallTile,WallTile,SpaceTile,SpaceTile,WallTile,WallTile,AirTile,
            WallTile,WallTile,WallTile,AirTile,WallTile,WallTile,SpaceTile,
            SpaceTile,WallTile,WallTile,AirTile,AirTile,AirTile,RockPlantTile,
            AirTile,WallTile,WallTile,SpaceTile,SpaceTile,WallTile,WallTile,
            WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,SpaceTile,
            SpaceTile,SpaceTile,WallTile,WallTile,WallTile,WallTile,WallTile,
            WallTile,WallTile,SpaceTile,SpaceTile};

    /// <summary>
    /// Each variant has 33 entries, three times the width, so the choice of variant never moves
    /// where the bottom block starts.
    /// </summary>
    TileKind[][] middleVariants = new TileKind[][]{new TileKind[]{
            SpaceTile,WallTile,WallTile,AirTile,WallTile,AirTile,WallTile,
            AirTile,WallTile,WallTile,SpaceTile,SpaceTile,WallTile,WallTile,
            CoinEarthTile,WallTile,AirTile,WallTile,CoinEarthTile,WallTile,WallTile,
            SpaceTile,SpaceTile,WallTile,WallTile,ElectricBlockTile,WallTile,AirTile,
            WallTile,ElectricBlockTile,WallTile,WallTile,SpaceTile},
        new TileKind[]{
            SpaceTile,WallTile,WallTile,AirTile,WallTile, CoinEarthTile,WallTile,
            AirTile,WallTile,WallTile,SpaceTile,SpaceTile, WallTile,WallTile,
            CoinEarthTile,WallTile,ElectricBlockTile, WallTile,AirTile,WallTile,
            WallTile,SpaceTile,SpaceTile,WallTile,WallTile,ElectricBlockTile,WallTile,
            AirTile,AirTile,AirTile,WallTile,WallTile,SpaceTile},
        new TileKind[]{
            SpaceTile,WallTile,WallTile,AirTile,WallTile,CoinEarthTile,WallTile,
            AirTile,WallTile,WallTile,SpaceTile,SpaceTile,WallTile,WallTile,
            AirTile,AirTile,ElectricBlockTile,WallTile, CoinEarthTile,WallTile, 
            WallTile,SpaceTile,SpaceTile,WallTile,WallTile,AirTile,WallTile,
            WallTile,WallTile,ElectricBlockTile,WallTile,WallTile,SpaceTile}};

    #endregion

    /// <summary>
    /// TryPlace sizes its buffer from these bounds, so the three blocks must add up to 143 entries.
    /// </summary>
    public ComposedPatternTile()
        : base(new Rectangle(0, 0, 11, 13), false)
    {
    }

    public override bool TryPlace(Point position)
    {
        // Seed = X + 10·Y. For example, (3, 2) gives 23, and (13, 1) also gives 23, so those two
        // positions get the same variant.
        Random random = new Random(position.X + position.Y * 10);
        // The upper bound is exclusive, so the result is 0, 1 or 2, one value per middle variant.
        int variant = random.Next(0, 3);

        TileKind[] tiles = new TileKind[TemplateBounds.Width * TemplateBounds.Height];

        for (int index0 = 0; index0 < topRows.Length; index0++)
        {
            tiles[(index0)] = topRows[index0];
        }
        for (int index0 = 0; index0 < middleVariants[variant].Length; index0++)
        {
            tiles[(index0 + (topRows.Length))] = middleVariants[variant][index0];
        }
        for (int index0 = 0; index0 < bottomRows.Length; index0++)
        {
            // The bottom block starts at 55 + 33 = 88 and ends at index 142.
            tiles[(index0 + (topRows.Length) + (middleVariants[variant].Length))] = bottomRows[index0];
        }
        // Called on the finished array before base.TryPlace, so it runs even when placement is
        // then refused.
        FindStart(tiles);

        if (base.TryPlace(position))
        {
            ApplyTiles(position, TemplateBounds.Width, TemplateBounds.Height, tiles);
            return true;
        }

        return false;
    }
}
