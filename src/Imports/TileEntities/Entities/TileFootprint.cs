using Microsoft.Xna.Framework;

sealed class TileFootprint : RoomTemplate
{
    TileKind[] layout = new TileKind[]
	{
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_42, genum28_1,
		genum28_1, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_2, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_1,
		genum28_1, genum28_16, genum28_16, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_1,
		genum28_16, genum28_16, genum28_4, genum28_2, genum28_2, genum28_9, genum28_9, genum28_2, genum28_7, genum28_9, genum28_9, genum28_77, genum28_7, genum28_2, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_16, genum28_4, genum28_2, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_77, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_8, genum28_16,
		genum28_16, genum28_16, genum28_4, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_7, genum28_2, genum28_2, genum28_2, genum28_7, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_16,
		genum28_16, genum28_16, genum28_4, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_79, genum28_9, genum28_9, genum28_79, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_79, genum28_9, genum28_9, genum28_79, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_16, genum28_16, genum28_16,
		genum28_16, genum28_4, genum28_4, genum28_2, genum28_9, genum28_15, genum28_9, genum28_9, genum28_79, genum28_9, genum28_10, genum28_79, genum28_9, genum28_9, genum28_9, genum28_11, genum28_9, genum28_2, genum28_2, genum28_2, genum28_16,
		genum28_16, genum28_7, genum28_7, genum28_7, genum28_7, genum28_7, genum28_80, genum28_80, genum28_7, genum28_7, genum28_7, genum28_7, genum28_78, genum28_78, genum28_78, genum28_7, genum28_7, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_2, genum28_2, genum28_9, genum28_12, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_9, genum28_9, genum28_9, genum28_9, genum28_7, genum28_2, genum28_9, genum28_9, genum28_2, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_7, genum28_7, genum28_7, genum28_7, genum28_7, genum28_7, genum28_7, genum28_2, genum28_9, genum28_14, genum28_9, genum28_9, genum28_9, genum28_7, genum28_7, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_4, genum28_4, genum28_4, genum28_4, genum28_2, genum28_2, genum28_2, genum28_9, genum28_7, genum28_7, genum28_7, genum28_9, genum28_9, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_76, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_1, genum28_1, genum28_16, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_9, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2, genum28_2, genum28_9, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_42, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2, genum28_9, genum28_9, genum28_9, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
		genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1
	};
    public TileFootprint()
        : base(new Rectangle(0, 0, 21, 25), false)
    {
    }
    public override bool IsPositionAllowed(Point position)
    {
        return true;
    }

    public override bool TryPlace(Point position)
    {
        Point origin = new Point(position.X - this.TemplateBounds.Width / 2, position.Y - this.TemplateBounds.Height / 2);
        if (base.TryPlace(origin))
        {
            this.ApplyTiles(origin, this.TemplateBounds.Width, this.TemplateBounds.Height, this.layout);
            this.ClearFlaggedTiles(origin, this.TemplateBounds.Width, this.TemplateBounds.Height, this.layout);
            return true;
        }
        return false;
    }

    public void ClearFlaggedTiles(Point origin, int width, int height, TileKind[] tiles)
    {
        for (int i = 3; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                TileKind kind = tiles[j * width + i];
                if (kind != RoomTemplate.genum28_16 && kind != RoomTemplate.genum28_1 && kind != RoomTemplate.genum28_8 && kind != RoomTemplate.genum28_42 && kind != RoomTemplate.genum28_29)
                {
                    if (!(kind == RoomTemplate.genum28_2 && tiles[(j + 1) * width + i] == RoomTemplate.genum28_8))
                    {
                        int x = i + origin.X;
                        int y = j + origin.Y;
                        SaveStorage.gclass59_0.gstruct12_0[x][y].method_5(0);
                    }
                }
            }
        }
    }
}
