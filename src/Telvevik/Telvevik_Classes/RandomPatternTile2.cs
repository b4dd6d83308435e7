using System;
using Microsoft.Xna.Framework;

public sealed class RandomPatternTile2 : RoomTemplate
{
    #region Variables

    TileKind[][] layouts = new TileKind[][]{

        #region Style 0
        new TileKind[]{
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_42,
            genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_2,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_42,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_3,
            genum28_16,genum28_16,genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_16,genum28_16,
            genum28_3,
            genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_44,genum28_44,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_2,
            genum28_16,genum28_45,genum28_44,genum28_16,
            genum28_2,
            genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,genum28_16, genum28_7,
            genum28_2,
            genum28_16,genum28_16, genum28_30,genum28_16,
            genum28_2,
            genum28_7,genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_16,genum28_7,genum28_7,
            genum28_16,
            genum28_16,
            genum28_2,genum28_2,genum28_2,
            genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,genum28_16,genum28_7,
            genum28_2,
            genum28_16,genum28_2,genum28_2,genum28_2,genum28_2,genum28_7,
            genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_44,
            genum28_16,
            genum28_16,genum28_44,
            genum28_16,
            genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,genum28_16,genum28_7,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_7,genum28_16,
            genum28_16,genum28_16,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_2,genum28_2,genum28_2,genum28_44,
            genum28_16,genum28_16,
            genum28_44,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_0,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,
            genum28_2,genum28_2,genum28_44,
            genum28_16,genum28_16,genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_2,genum28_2,genum28_2,
            genum28_2,genum28_2,genum28_2,genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_2,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_16,
            genum28_16,genum28_3,genum28_16,
            genum28_16,
            genum28_1,genum28_1,genum28_1,
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_16,
            genum28_16,
            genum28_16,genum28_16,
            genum28_16,
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1},
        #endregion

        #region Style 1
        new TileKind[]{
            genum28_1,genum28_1,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_1,genum28_1,
            genum28_1,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_1,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_27,genum28_27,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_2,genum28_2,genum28_2,genum28_2,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,genum28_2,genum28_16,
            genum28_16,genum28_2,genum28_16,genum28_16,genum28_3,genum28_2,genum28_2,genum28_3,genum28_16,genum28_16,genum28_3,genum28_2,genum28_2,genum28_3,genum28_16,genum28_16,genum28_2,genum28_16,
            genum28_16,genum28_2,genum28_42,genum28_16,genum28_16,genum28_16,genum28_16,genum28_43,genum28_16,genum28_16,genum28_42,genum28_16,genum28_16,genum28_16,genum28_16,genum28_30,genum28_2,genum28_16,
            genum28_16,genum28_2,genum28_7,genum28_7,genum28_3,genum28_16,genum28_46,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_3,genum28_7,genum28_7,genum28_2,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_44,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_2,genum28_2,genum28_2,genum28_3,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_3,genum28_2,genum28_2,genum28_2,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_0,genum28_16,genum28_16,genum28_16,genum28_2,genum28_16,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_16,genum28_2,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_2,genum28_2,genum28_16,genum28_2,genum28_44,genum28_16,genum28_16,genum28_27,genum28_27,genum28_16,genum28_16,genum28_44,genum28_2,genum28_16,genum28_2,genum28_2,genum28_16,
            genum28_16,genum28_2,genum28_2,genum28_16,genum28_3,genum28_2,genum28_2,genum28_2,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,genum28_3,genum28_16,genum28_2,genum28_2,genum28_16,
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_16,genum28_44,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_44,genum28_16,genum28_16,genum28_16,genum28_2,genum28_2,genum28_1,
            genum28_1,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_1},
        #endregion

        #region Style 2
        new TileKind[]{
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_16,genum28_16,genum28_16,
            genum28_0, genum28_16,genum28_16,genum28_16,genum28_1,genum28_1,genum28_1,
            genum28_1,genum28_1, genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_16,
            genum28_16, genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16, genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_2, genum28_2, genum28_2,genum28_2,genum28_3,genum28_16,genum28_16,
            genum28_16,genum28_3, genum28_2,genum28_2,genum28_2,genum28_2,genum28_1,
            genum28_1, genum28_1,genum28_1,genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_2, genum28_3,genum28_3,genum28_16,genum28_3,genum28_3,genum28_2,
            genum28_2, genum28_2,genum28_2,genum28_2,genum28_1,genum28_1,genum28_1,
            genum28_2,genum28_2, genum28_16,genum28_16,genum28_16,genum28_18,genum28_16,
            genum28_16,genum28_16,genum28_18,genum28_16,genum28_16,genum28_16,genum28_2,
            genum28_2,genum28_1,genum28_1,genum28_1,genum28_2,genum28_2,genum28_16,
            genum28_2,genum28_16,genum28_17,genum28_16,genum28_7,genum28_16,genum28_17,
            genum28_16,genum28_2,genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,
            genum28_1,genum28_2,genum28_16,genum28_16,genum28_2,genum28_2,genum28_3,
            genum28_3,genum28_3,genum28_3,genum28_3,genum28_2,genum28_2,genum28_16,
            genum28_16,genum28_2,genum28_1,genum28_1,genum28_1,genum28_2,genum28_45,
            genum28_16,genum28_16,genum28_16,genum28_3,genum28_3,genum28_3,genum28_3,
            genum28_3,genum28_16,genum28_16,genum28_45,genum28_16,genum28_2,genum28_1,
            genum28_1,genum28_1,genum28_2,genum28_2,genum28_16,genum28_16,genum28_16,
            genum28_3,genum28_16,genum28_30,genum28_16,genum28_3,genum28_16,genum28_16,
            genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,genum28_1,genum28_2,
            genum28_2,genum28_2,genum28_16,genum28_16,genum28_3,genum28_16,genum28_3,
            genum28_16,genum28_3,genum28_16,genum28_16,genum28_2,genum28_2,genum28_2,
            genum28_1,genum28_1,genum28_1,genum28_2,genum28_2,genum28_16,genum28_16,
            genum28_16,genum28_3,genum28_16,genum28_16,genum28_16,genum28_3,genum28_16,
            genum28_16,genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,genum28_1,
            genum28_1,genum28_2, genum28_16,genum28_2,genum28_16,genum28_3,genum28_45,
            genum28_45,genum28_16,genum28_3,genum28_16,genum28_2, genum28_16,genum28_2,
            genum28_1,genum28_1,genum28_1, genum28_1,genum28_1,genum28_2,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_2,genum28_1,genum28_1,genum28_1,
            genum28_1,genum28_1,genum28_2,genum28_16,genum28_2,genum28_16,genum28_16,
            genum28_16,genum28_2,genum28_16,genum28_16,genum28_16, genum28_2,genum28_16,
            genum28_2,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,genum28_2,
            genum28_16,genum28_16,genum28_16, genum28_20,genum28_20,genum28_16,genum28_20,
            genum28_20,genum28_16,genum28_16,genum28_16, genum28_2,genum28_1,genum28_1,
            genum28_1,genum28_1,genum28_1,genum28_2,genum28_2,genum28_2,genum28_28,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_28, genum28_2,
            genum28_2,genum28_2,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1,
            genum28_1,genum28_1,genum28_1,genum28_1,genum28_2,genum28_2,genum28_2,
            genum28_2,genum28_1,genum28_1,genum28_1,genum28_1,genum28_1, genum28_1,
            genum28_1,genum28_1, genum28_1},
        #endregion

    };



    #endregion

    public RandomPatternTile2()
        : base(new Rectangle(0, 0, 18, 17), false)
    {
    }

    public override bool TryPlace(Point position)
    {
        Random random = new Random(position.X + position.Y * 10);
        TileKind[] tiles = layouts[random.Next(0, layouts.Length)];

        FindStart(tiles);

        if (base.TryPlace(position))
        {
            ApplyTiles(position, TemplateBounds.Width, TemplateBounds.Height, tiles);
            return true;
        }

        return false;
    }
}
