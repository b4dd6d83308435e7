using System;
 using Microsoft.Xna.Framework;
 using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

 


#region PatternTile

    internal sealed class PatternTile : RoomTemplate
    {
        private TileKind[] firstPattern = new TileKind[] {
            RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1,
            RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1,
            RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1,
            RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1,
            RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_0, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2,
            RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16,
            RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2,
            RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2,
            RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16,
            RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_2, RoomTemplate.genum28_2,
            RoomTemplate.genum28_16};

        private TileKind[] secondPattern = new TileKind[] {
            RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_0, RoomTemplate.genum28_1, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_16,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_2,
            RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_1, RoomTemplate.genum28_16, RoomTemplate.genum28_16, RoomTemplate.genum28_2, RoomTemplate.genum28_2, RoomTemplate.genum28_2,
            RoomTemplate.genum28_1};
        #region Constructors

        public PatternTile()
            : base(new Rectangle(0, 0, 10, 10), true)
        {
        }

        #endregion Constructors

        #region Methods

        public override bool TryPlace(Point point)
        {
            Random random = new Random(GameTuning.SeedHash() + point.X + point.Y);
            TileKind[] pattern;
            if (random.Next(0, 2) == 0)
                pattern = this.firstPattern;
            else
                pattern = this.secondPattern;
            FindStart(pattern);
            if (base.TryPlace(point))
            {
                ApplyTiles(point, this.TemplateBounds.Width, this.TemplateBounds.Height, pattern);
                return true;
            }
            return false;
        }
        #endregion Methods
    }

#endregion PatternTile
