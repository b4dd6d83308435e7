/*
 * Places an 18 by 17 room by choosing one of three complete layouts with a generator seeded from
 * the placement position. The chosen layout is used whole. TryPlace passes it to FindStart, asks
 * the base class whether the room fits at the position, and applies the tiles only if it does. The
 * seed depends only on the position, so placing at the same point again picks the same layout.
 */
using System;
using Microsoft.Xna.Framework;

public sealed class RandomPatternTile2 : RoomTemplate
{
    #region Variables

    /// <summary>
    /// Three complete layouts, each containing one PlayerSpawnTile. Style 1 is written as 17 lines
    /// of 18 entries, so each source line there is one row, and its spawn tile sits at index 12 ×
    /// 18 = 216. Styles 0 and 2 wrap their entries across lines of uneven length, so their source
    /// lines do not match rows. A layout added here is picked up automatically, because the
    /// selection range comes from layouts.Length.
    /// </summary>
    TileKind[][] layouts = new TileKind[][]{

        #region Style 0
        new TileKind[]{
            AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            BiomeMixTile,
            AirTile,AirTile,AirTile,AirTile,
            WallTile,WallTile,AirTile,AirTile,AirTile,AirTile,BiomeMixTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            RockTile,
            AirTile,AirTile,AirTile,
            WallTile,WallTile,WallTile,WallTile,
            AirTile,AirTile,AirTile,
            RockTile,
            AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            WallTile,WallTile,WallTile,WallTile,WallTile,
            CloudTile,CloudTile,
            WallTile,WallTile,WallTile,WallTile,WallTile,
            AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,AirTile,AirTile,
            WallTile,
            AirTile,DesertTile,CloudTile,AirTile,
            WallTile,
            AirTile,AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,AirTile, TechnoTile,
            WallTile,
            AirTile,AirTile, RockPlantTile,AirTile,
            WallTile,
            TechnoTile,AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            WallTile,WallTile,WallTile,
            AirTile,AirTile,TechnoTile,TechnoTile,
            AirTile,
            AirTile,
            WallTile,WallTile,WallTile,
            AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,AirTile,TechnoTile,
            WallTile,
            AirTile,WallTile,WallTile,WallTile,WallTile,TechnoTile,
            AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            WallTile,WallTile,WallTile,WallTile,CloudTile,
            AirTile,
            AirTile,CloudTile,
            AirTile,
            WallTile,WallTile,WallTile,
            AirTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,AirTile,TechnoTile,
            WallTile,WallTile,WallTile,WallTile,WallTile,
            AirTile,TechnoTile,AirTile,
            AirTile,AirTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,WallTile,WallTile,WallTile,CloudTile,
            AirTile,AirTile,
            CloudTile,AirTile,AirTile,WallTile,WallTile,WallTile,
            AirTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            PlayerSpawnTile,AirTile,AirTile,AirTile,AirTile,
            WallTile,WallTile,WallTile,WallTile,
            AirTile,AirTile,AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,
            WallTile,WallTile,CloudTile,
            AirTile,AirTile,AirTile,
            WallTile,WallTile,WallTile,WallTile,
            AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,WallTile,WallTile,WallTile,
            WallTile,WallTile,WallTile,AirTile,
            WallTile,WallTile,WallTile,WallTile,
            WallTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            AirTile,
            AirTile,RockTile,AirTile,
            AirTile,
            SpaceTile,SpaceTile,SpaceTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            AirTile,
            AirTile,
            AirTile,AirTile,
            AirTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile},
        #endregion

        #region Style 1
        new TileKind[]{
            SpaceTile,SpaceTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,SpaceTile,SpaceTile,
            SpaceTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,SpaceTile,
            AirTile,AirTile,AirTile,AirTile,AirTile,WallTile,WallTile,WallTile,AirTile,AirTile,WallTile,WallTile,WallTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,WallTile,CoinEarthTile,CoinEarthTile,WallTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,WallTile,WallTile,WallTile,WallTile,AirTile,AirTile,WallTile,AirTile,AirTile,WallTile,AirTile,AirTile,WallTile,WallTile,WallTile,WallTile,AirTile,
            AirTile,WallTile,AirTile,AirTile,RockTile,WallTile,WallTile,RockTile,AirTile,AirTile,RockTile,WallTile,WallTile,RockTile,AirTile,AirTile,WallTile,AirTile,
            AirTile,WallTile,BiomeMixTile,AirTile,AirTile,AirTile,AirTile,BiomeMixInvertedTile,AirTile,AirTile,BiomeMixTile,AirTile,AirTile,AirTile,AirTile,RockPlantTile,WallTile,AirTile,
            AirTile,WallTile,TechnoTile,TechnoTile,RockTile,AirTile,PalmTreeTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,RockTile,TechnoTile,TechnoTile,WallTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,CloudTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,WallTile,WallTile,WallTile,RockTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,RockTile,WallTile,WallTile,WallTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,
            PlayerSpawnTile,AirTile,AirTile,AirTile,WallTile,AirTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,AirTile,WallTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,WallTile,WallTile,AirTile,WallTile,CloudTile,AirTile,AirTile,CoinEarthTile,CoinEarthTile,AirTile,AirTile,CloudTile,WallTile,AirTile,WallTile,WallTile,AirTile,
            AirTile,WallTile,WallTile,AirTile,RockTile,WallTile,WallTile,WallTile,AirTile,AirTile,WallTile,WallTile,WallTile,RockTile,AirTile,WallTile,WallTile,AirTile,
            SpaceTile,WallTile,WallTile,AirTile,AirTile,CloudTile,AirTile,AirTile,AirTile,AirTile,AirTile,CloudTile,AirTile,AirTile,AirTile,WallTile,WallTile,SpaceTile,
            SpaceTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,WallTile,SpaceTile},
        #endregion

        #region Style 2
        new TileKind[]{
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,AirTile,AirTile,AirTile,
            PlayerSpawnTile, AirTile,AirTile,AirTile,SpaceTile,SpaceTile,SpaceTile,
            SpaceTile,SpaceTile, SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,AirTile,
            AirTile, AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            AirTile, SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            WallTile, WallTile, WallTile,WallTile,RockTile,AirTile,AirTile,
            AirTile,RockTile, WallTile,WallTile,WallTile,WallTile,SpaceTile,
            SpaceTile, SpaceTile,SpaceTile,WallTile,WallTile,WallTile,WallTile,
            WallTile, RockTile,RockTile,AirTile,RockTile,RockTile,WallTile,
            WallTile, WallTile,WallTile,WallTile,SpaceTile,SpaceTile,SpaceTile,
            WallTile,WallTile, AirTile,AirTile,AirTile,CoinSunkenTile,AirTile,
            AirTile,AirTile,CoinSunkenTile,AirTile,AirTile,AirTile,WallTile,
            WallTile,SpaceTile,SpaceTile,SpaceTile,WallTile,WallTile,AirTile,
            WallTile,AirTile,CoinSkyTile,AirTile,TechnoTile,AirTile,CoinSkyTile,
            AirTile,WallTile,AirTile,WallTile,WallTile,SpaceTile,SpaceTile,
            SpaceTile,WallTile,AirTile,AirTile,WallTile,WallTile,RockTile,
            RockTile,RockTile,RockTile,RockTile,WallTile,WallTile,AirTile,
            AirTile,WallTile,SpaceTile,SpaceTile,SpaceTile,WallTile,DesertTile,
            AirTile,AirTile,AirTile,RockTile,RockTile,RockTile,RockTile,
            RockTile,AirTile,AirTile,DesertTile,AirTile,WallTile,SpaceTile,
            SpaceTile,SpaceTile,WallTile,WallTile,AirTile,AirTile,AirTile,
            RockTile,AirTile,RockPlantTile,AirTile,RockTile,AirTile,AirTile,
            AirTile,WallTile,WallTile,SpaceTile,SpaceTile,SpaceTile,WallTile,
            WallTile,WallTile,AirTile,AirTile,RockTile,AirTile,RockTile,
            AirTile,RockTile,AirTile,AirTile,WallTile,WallTile,WallTile,
            SpaceTile,SpaceTile,SpaceTile,WallTile,WallTile,AirTile,AirTile,
            AirTile,RockTile,AirTile,AirTile,AirTile,RockTile,AirTile,
            AirTile,AirTile,WallTile,WallTile,SpaceTile,SpaceTile,SpaceTile,
            SpaceTile,WallTile, AirTile,WallTile,AirTile,RockTile,DesertTile,
            DesertTile,AirTile,RockTile,AirTile,WallTile, AirTile,WallTile,
            SpaceTile,SpaceTile,SpaceTile, SpaceTile,SpaceTile,WallTile,AirTile,
            AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,AirTile,
            AirTile,AirTile,AirTile,WallTile,SpaceTile,SpaceTile,SpaceTile,
            SpaceTile,SpaceTile,WallTile,AirTile,WallTile,AirTile,AirTile,
            AirTile,WallTile,AirTile,AirTile,AirTile, WallTile,AirTile,
            WallTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,WallTile,
            AirTile,AirTile,AirTile, CoinGrassTile,CoinGrassTile,AirTile,CoinGrassTile,
            CoinGrassTile,AirTile,AirTile,AirTile, WallTile,SpaceTile,SpaceTile,
            SpaceTile,SpaceTile,SpaceTile,WallTile,WallTile,WallTile,ElectricBlockTile,
            WallTile,WallTile,WallTile,WallTile,WallTile,ElectricBlockTile, WallTile,
            WallTile,WallTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,
            SpaceTile,SpaceTile,SpaceTile,SpaceTile,WallTile,WallTile,WallTile,
            WallTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile,SpaceTile, SpaceTile,
            SpaceTile,SpaceTile, SpaceTile},
        #endregion

    };



    #endregion

    /// <summary>
    /// The bounds are fixed at 18 wide and 17 high. TryPlace passes these same dimensions to
    /// ApplyTiles for whichever layout is chosen, so each layout is read against them.
    /// </summary>
    public RandomPatternTile2()
        : base(new Rectangle(0, 0, 18, 17), false)
    {
    }

    public override bool TryPlace(Point position)
    {
        // Seed example: position (4, 7) gives 4 + 7 × 10 = 74. Positions with the same X + 10·Y,
        // such as (14, 6) and (4, 7), share a seed and therefore a layout. A negative sum from
        // negative coordinates is still a valid seed.
        Random random = new Random(position.X + position.Y * 10);
        // The upper bound of Next is exclusive, so with three layouts the index is 0, 1 or 2. The
        // stored array itself is taken, not a copy. Every call that lands on the same style
        // therefore passes the same array object to FindStart and ApplyTiles.
        TileKind[] tiles = layouts[random.Next(0, layouts.Length)];

        // Called with the chosen layout before the fit check, so it runs whether or not the room
        // ends up being placed.
        FindStart(tiles);

        // The base class decides whether the room can go at this position. This method writes no
        // tiles unless that check returns true.
        if (base.TryPlace(position))
        {
            // Width and height come from TemplateBounds, not from the array. The layout's entry
            // count is therefore what has to match 18 × 17 = 306.
            ApplyTiles(position, TemplateBounds.Width, TemplateBounds.Height, tiles);
            return true;
        }

        // A refused placement returns false with no tiles applied by this method. A caller
        // retrying the same position gets the same seed and so the same layout again.
        return false;
    }
}
