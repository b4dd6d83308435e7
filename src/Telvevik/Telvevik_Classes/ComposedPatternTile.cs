using System;
using Microsoft.Xna.Framework;

public sealed class ComposedPatternTile : RoomTemplate
{
    #region Variables

    TileKind[] topRows = new TileKind[]{
            genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,genum28_16,
            genum28_16,genum28_16,genum28_16,genum28_1,genum28_16,genum28_3,genum28_16,genum28_16,
            genum28_0,genum28_16,genum28_16,genum28_3,genum28_16,genum28_1,genum28_1,genum28_1,
            genum28_3,genum28_16,genum28_3,genum28_16,genum28_3,genum28_16,genum28_3,genum28_1,
            genum28_1,genum28_1,genum28_1,genum28_2,genum28_21,genum28_2,genum28_21,genum28_2,
            genum28_21,genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,genum28_2,genum28_22,
            genum28_2,genum28_22,genum28_2,genum28_22,genum28_2,genum28_2,genum28_2};
    TileKind[] bottomRows = new TileKind[]{
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_16,genum28_16,genum28_2,
            genum28_2,genum28_2,genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,genum28_16,
            genum28_2,genum28_2,genum28_2,genum28_16,genum28_2,genum28_2,genum28_1,
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_16,genum28_16,genum28_30,
            genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,
            genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,genum28_1,
            genum28_1,genum28_1,genum28_2,genum28_2,genum28_2,genum28_2,genum28_2,
            genum28_2,genum28_2,genum28_1,genum28_1};

    TileKind[][] middleVariants = new TileKind[][]{new TileKind[]{
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_2,genum28_16,genum28_2,
            genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,
            genum28_27,genum28_2,genum28_16,genum28_2,genum28_27,genum28_2,genum28_2,
            genum28_1,genum28_1,genum28_2,genum28_2,genum28_28,genum28_2,genum28_16,
            genum28_2,genum28_28,genum28_2,genum28_2,genum28_1},
        new TileKind[]{
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_2, genum28_27,genum28_2,
            genum28_16,genum28_2,genum28_2,genum28_1,genum28_1, genum28_2,genum28_2,
            genum28_27,genum28_2,genum28_28, genum28_2,genum28_16,genum28_2,
            genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,genum28_28,genum28_2,
            genum28_16,genum28_16,genum28_16,genum28_2,genum28_2,genum28_1},
        new TileKind[]{
            genum28_1,genum28_2,genum28_2,genum28_16,genum28_2,genum28_27,genum28_2,
            genum28_16,genum28_2,genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,
            genum28_16,genum28_16,genum28_28,genum28_2, genum28_27,genum28_2, 
            genum28_2,genum28_1,genum28_1,genum28_2,genum28_2,genum28_16,genum28_2,
            genum28_2,genum28_2,genum28_28,genum28_2,genum28_2,genum28_1}};

    #endregion

    public ComposedPatternTile()
        : base(new Rectangle(0, 0, 11, 13), false)
    {
    }

    public override bool TryPlace(Point position)
    {
        Random random = new Random(position.X + position.Y * 10);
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
            tiles[(index0 + (topRows.Length) + (middleVariants[variant].Length))] = bottomRows[index0];
        }
        FindStart(tiles);

        if (base.TryPlace(position))
        {
            ApplyTiles(position, TemplateBounds.Width, TemplateBounds.Height, tiles);
            return true;
        }

        return false;
    }
}
