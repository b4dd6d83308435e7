/*
 * Lays out a cave room as a chain of 6 wide segments: an entry block, a random run of corridors
 * and 10 tall shafts, then an exit block. TryPlace walks the same path twice. The first walk only
 * measures the covered box into TemplateBounds before base placement. If placement succeeds, the
 * second walk writes each segment's tiles. Both walks seed Random the same way from
 * GameTuning.SeedHash() and topLeft, and no draw depends on measureOnly, so both follow one path.
 */
using System;
using Base;
using Microsoft.Xna.Framework;

/// <summary>
/// This class extends <see cref="RoomTemplate"/>.
/// A cave room built from a randomly winding chain of segments.
/// </summary>
public sealed class CaveRoom : RoomTemplate
{
	/// <summary>
	/// The numeric values drive the transitions. random.Next(1, 3) returns 1 or 2, which picks
	/// Right or Down, and random.Next(3, 6) returns 3, 4 or 5, which picks Left, Done or Up, so
	/// renumbering a member changes which moves these draws can produce.
	/// </summary>
	private enum GenerationState
	{
		Right = 1,
		Down = 2,
		Left = 3,
		Done = 4,
		Up = 5
	}

	#region fields
	/// <summary>
	/// Height in tiles of a shaft segment; the descend and ascend tables each hold 10 rows of 6,
	/// matching the 6 by shaftHeight size they are applied with.
	/// </summary>
	private int shaftHeight = 10;
	/// <summary>
	/// Thirty entries, one 6 by 5 block, the size the entry segment is applied with.
	/// </summary>
	private TileKind[] entryTiles = new TileKind[]
	{
		AirTile, AirTile, AirTile, PlayerSpawnTile, AirTile, RockTile,
		AirTile, AirTile, AirTile, AirTile, TechnoTile, RockTile,
		RockTile, RockTile, RockTile, AirTile, AirTile, AirTile,
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile
	};
	private TileKind[] corridorTiles = new TileKind[]
	{
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		CoinSunkenTile, AirTile, CoinSunkenTile, AirTile, CoinSunkenTile, AirTile,
		CoinSkyTile, AirTile, CoinSkyTile, AirTile, CoinSkyTile, AirTile,
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile
	};
	private TileKind[] exitTiles = new TileKind[]
	{
		RockTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		RockTile, RockTile, AirTile, JungleTile, AirTile, RockTile,
		RockTile, RockTile, AirTile, RockPlantTile, AirTile, AirTile,
		RockTile, RockTile, BiomeMixTile, RockTile, BiomeMixTile, AirTile,
		SpaceTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		SpaceTile, SpaceTile, RockTile, RockTile, RockTile, RockTile
	};
	private TileKind[] descendTiles = new TileKind[]
	{
		RockTile, RockTile, RockTile, RockTile, RockTile, SpaceTile,
		AirTile, AirTile, AirTile, RockTile, RockTile, SpaceTile,
		AirTile, CoinEarthTile, AirTile, RockTile, RockTile, SpaceTile,
		AirTile, AirTile, AirTile, RockTile, RockTile, SpaceTile,
		TechnoTile, AirTile, AirTile, RockTile, RockTile, SpaceTile,
		AirTile, AirTile, RockTile, RockTile, RockTile, SpaceTile,
		AirTile, AirTile, RockTile, RockTile, WallTile, SpaceTile,
		AirTile, RockTile, RockTile, WallTile, SpaceTile, SpaceTile,
		RockTile, RockTile, RockTile, SpaceTile, SpaceTile, SpaceTile,
		RockTile, RockTile, WallTile, SpaceTile, SpaceTile, SpaceTile
	};
	private TileKind[] ascendTiles = new TileKind[]
	{
		SpaceTile, RockTile, RockTile, RockTile, RockTile, RockTile,
		SpaceTile, RockTile, RockTile, AirTile, AirTile, AirTile,
		SpaceTile, RockTile, RockTile, AirTile, CoinEarthTile, AirTile,
		SpaceTile, RockTile, RockTile, AirTile, AirTile, AirTile,
		SpaceTile, RockTile, RockTile, AirTile, AirTile, TechnoTile,
		SpaceTile, RockTile, RockTile, RockTile, AirTile, AirTile,
		SpaceTile, WallTile, RockTile, RockTile, AirTile, AirTile,
		SpaceTile, SpaceTile, WallTile, RockTile, RockTile, AirTile,
		SpaceTile, SpaceTile, WallTile, RockTile, RockTile, RockTile,
		SpaceTile, SpaceTile, SpaceTile, WallTile, RockTile, RockTile
	};
	#endregion
	#region constructors

	/// <summary>
	/// Instantiates a new instance of CaveRoom.
	/// </summary>
	public CaveRoom()
		:base(new Rectangle(0, 0, 6, 5), false)
	{}
	#endregion
	#region virtual functions

	/// <summary>
	/// Measures the cave path and tries to place the room with its top left corner at
	/// <paramref name="topLeft"/>; on success the path's tiles are written.
	/// </summary>
	/// <param name="topLeft">An int pair that represents a coordinate of the top left 
	/// point of a block segment.</param>
	/// <returns><c>true</c> if the room was placed.</returns>
	public override bool TryPlace(Microsoft.Xna.Framework.Point topLeft)
	{
		// Hands the entry block and its 6 by 5 size to FindStartInGrid before the path is measured
		// and placed.
		FindStartInGrid(6, 5, entryTiles);
		// The measuring pass writes no tiles; it only sets TemplateBounds, so base.TryPlace runs
		// with the box of this position's path.
		TracePath(topLeft, true);

		if(base.TryPlace(topLeft))
		{
			// Tiles are written only after placement succeeds, and the rebuilt seed makes this
			// pass lay tiles along exactly the measured path.
			TracePath(topLeft, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks the segment chain from topLeft. With measureOnly it records the covered box in
	/// TemplateBounds; otherwise it writes each segment's tiles. x and y always hold the top left
	/// of the next segment.
	/// </summary>
	private Point TracePath(Point topLeft, bool measureOnly)
	{
		int x = topLeft.X;
		int y = topLeft.Y;

		int minX = topLeft.X;
		int maxX = topLeft.X;
		int minY = topLeft.Y;
		int maxY = topLeft.Y;
		if(!measureOnly)
			ApplyTiles(new Point(x, y), 6, 5, entryTiles);
		x += 6;
		ExpandBounds(x, y, ref minX, ref maxX, ref minY, ref maxY);

		// nextState is chosen inside the switch and only takes effect after the bounds update at
		// the end of the iteration.
		GenerationState state = GenerationState.Right;
		GenerationState nextState = GenerationState.Right;
		// Seed example: with topLeft (2, 3) the seed is SeedHash() plus 203. Positions can
		// collide, because (0, 203) gives the same sum.
		Random random = new Random(GameTuning.SeedHash()+topLeft.X*100+topLeft.Y);
		// After 30 iterations finishing turns on. Down and Left then lead to Done, and Right is
		// forced into Down once the run counter runs out, so the loop ends within a few more
		// steps.
		int stepsLeft = 30;
		bool finishing = false;
		// runLeft is one counter shared by Right and Left steps, reset to runLength whenever it
		// runs out and a turn is forced.
		int runLength = 3;
		int runLeft = runLength;
		// Set only in the measuring pass, when any Down step runs; it widens the stored box at the
		// end.
		bool descended = false;
		while(state != GenerationState.Done)
		{
			if(--stepsLeft < 1)
			{
				finishing = true;
			}
			switch(state)
			{
				case GenerationState.Right:
					if(!measureOnly)
						ApplyTiles(new Point(x, y), 6, 5, corridorTiles);
					x += 6;

					// When the shared run counter runs out, Down is forced; otherwise the draw
					// gives Right or Down, so a Right step never leads straight to Done.
					if(--runLeft < 1)
					{
						nextState = GenerationState.Down;
						runLeft = runLength;
					}
					else			
						nextState = (GenerationState)random.Next(1, 3);
					break;

				case GenerationState.Down:
					if(!measureOnly)
						ApplyTiles(new Point(x, y), 6, shaftHeight, descendTiles);
					else
						descended = true;
					// The shaft is written at the old x; the cursor then moves back 6 and down 5
					// for the next segment.
					x -= 6;
					y += 5;
					nextState = finishing ? GenerationState.Done : (GenerationState)random.Next(3, 6);
					break;

				case GenerationState.Left:
					if(!measureOnly)
						ApplyTiles(new Point(x, y), 6, 5, corridorTiles);
					x -= 6;

					// When the run counter runs out after a Left step, Up is forced unless the
					// walk is finishing.
					if(--runLeft < 1)
					{
						nextState = finishing ? GenerationState.Done : GenerationState.Up;
						runLeft = runLength;
					}
					else
						nextState = finishing ? GenerationState.Done : (GenerationState)random.Next(3, 6);
					break;

				case GenerationState.Up:
					if(!measureOnly)
						ApplyTiles(new Point(x, y), 6, shaftHeight, ascendTiles);
					x += 6;
					// Up also adds 5 to y. y only grows along the walk, so minY stays topLeft.Y.
					y += 5;
					nextState = (GenerationState)random.Next(1, 3);
					break;
			}
			// The bounds take the next segment's top left, not the far corner of the segment just
			// written.
			ExpandBounds(x, y, ref minX, ref maxX, ref minY, ref maxY);
			state = nextState;
		}
		if(!measureOnly)
			ApplyTiles(new Point(x, y), 6, 5, exitTiles);
		// Stepping past the exit block by 6 and 5 records its far corner as the box's bottom
		// right.
		x += 6;
		y += 5;
		ExpandBounds(x, y, ref minX, ref maxX, ref minY, ref maxY);
					
		if(measureOnly)
		{
			// A shaft's right side is missed by the tracked corners, so one segment width is
			// added. Example: topLeft (0, 0); entry moves x to 6, one Right step moves it to 12,
			// then Down writes the shaft at 12 and moves back to 6. maxX is 12, and the +6 gives
			// 18, the shaft's right edge.
			maxX += descended ? 6 : 0;
			// Stored relative to topLeft, so the Y offset is 0 and the X offset is 0 or negative.
			TemplateBounds = new Rectangle(minX-topLeft.X, minY-topLeft.Y,
				maxX-minX, maxY-minY);
		}
		return topLeft;
	}

	/// <summary>
	/// Grows the min and max corners to include (x, y), checking each axis separately.
	/// </summary>
	private static void ExpandBounds(int x, int y, ref int minX, ref int maxX, ref int minY,
		ref int maxY)
	{
		if(x < minX)
			minX = x;
		if(x > maxX)
			maxX = x;
		if(y < minY)
			minY = y;
		if(y > maxY)
			maxY = y;
	}
	#endregion
}
