/*
 * Stamps one of two fixed 10 × 10 tile layouts into the level. TryPlace seeds a Random from the
 * game's seed hash plus the target point and uses it to choose a layout. It then runs FindStart on
 * that layout and writes the tiles only when the base template accepts the placement. Because the
 * seed depends only on the hash and the point, the same hash and point always yield the same
 * layout.
 */
using System;
 using Microsoft.Xna.Framework;
 using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

 


#region PatternTile

    internal sealed class PatternTile : RoomTemplate
    {
        /// <summary>
        /// Holds 100 entries, matching the 10 × 10 size; the source lines wrap every nine entries,
        /// so they do not mark rows. The single PlayerSpawnTile is entry 50.
        /// </summary>
        private TileKind[] firstPattern = new TileKind[] {
            RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile,
            RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile,
            RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile,
            RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile,
            RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.PlayerSpawnTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile,
            RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile,
            RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile,
            RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile,
            RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile,
            RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.WallTile, RoomTemplate.WallTile,
            RoomTemplate.AirTile};

        /// <summary>
        /// Also 100 entries, with its single PlayerSpawnTile at entry 59; it is chosen whenever the
        /// random draw returns 1.
        /// </summary>
        private TileKind[] secondPattern = new TileKind[] {
            RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.PlayerSpawnTile, RoomTemplate.SpaceTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.AirTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.WallTile,
            RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.SpaceTile, RoomTemplate.AirTile, RoomTemplate.AirTile, RoomTemplate.WallTile, RoomTemplate.WallTile, RoomTemplate.WallTile,
            RoomTemplate.SpaceTile};
        #region Constructors

        /// <summary>
        /// The 10 × 10 size matches the 100 entries in each pattern, and TryPlace passes
        /// TemplateBounds width and height to ApplyTiles with those arrays.
        /// </summary>
        public PatternTile()
            : base(new Rectangle(0, 0, 10, 10), true)
        {
        }

        #endregion Constructors

        #region Methods

        public override bool TryPlace(Point point)
        {
            // The seed is the hash plus X plus Y, so points with the same coordinate sum, such as
            // (3, 5) and (5, 3), get the same draw; sums past int range wrap unless the build uses
            // checked arithmetic.
            Random random = new Random(GameTuning.SeedHash() + point.X + point.Y);
            TileKind[] pattern;
            // Next(0, 2) returns 0 or 1, giving each pattern an even chance.
            if (random.Next(0, 2) == 0)
                pattern = this.firstPattern;
            else
                pattern = this.secondPattern;
            // FindStart runs before the placement test and therefore also on attempts that
            // base.TryPlace rejects.
            FindStart(pattern);
            if (base.TryPlace(point))
            {
                // ApplyTiles is called only after the base check passes; the false path makes no
                // tile writes here.
                ApplyTiles(point, this.TemplateBounds.Width, this.TemplateBounds.Height, pattern);
                return true;
            }
            return false;
        }
        #endregion Methods
    }

#endregion PatternTile
