using System;
using Microsoft.Xna.Framework;
using Base;
using PlatformBase;

public sealed class PatternTile2 : RoomTemplate
{
    public PatternTile2()
        : base(new Rectangle(0, 0, 18, 18), false)
    {
    }
    private TileKind[][] layouts = new TileKind[][] 
    { 
    new TileKind[]{
        RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_0,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,
        RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,
        RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,
        RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,
        RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,
        RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_2,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_2,RoomTemplate.genum28_1,
        RoomTemplate.genum28_1,RoomTemplate.genum28_2,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_2,RoomTemplate.genum28_1,
        RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,
        RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,
        RoomTemplate.genum28_1,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_16,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_2,RoomTemplate.genum28_1}
    };
    public override bool TryPlace(Point point)
    {
        var pointGenerator = new Random(point.X + point.Y * 10);
        var content = layouts[pointGenerator.Next(0, layouts.Length)];
        FindStart(content);
        if (base.TryPlace(point))
        {
            ApplyTiles(point, this.TemplateBounds.Width, this.TemplateBounds.Height, content);
            return true;
        }
        return false;
    }
}
