/*
 * Fills a room given as 15 by 6 with one of five fixed tile patterns. The pattern is chosen by a
 * Random seeded only from the placement position, so one topLeft always draws the same pattern.
 * TryPlace hands that pattern to FindStart and asks the base class to place the room. It writes
 * the pattern's tiles only when that placement succeeds.
 */
using System;
using Base;
using Microsoft.Xna.Framework;

/// <summary>
/// This class extends <see cref="RoomTemplate"/>.
/// A wide room that is filled with one of several fixed tile patterns.
/// </summary>
public sealed class PatternRoomWide : RoomTemplate
{
	#region fields

	/// <summary>
	/// Five patterns of 90 entries each, which is 15 times 6, the width and height passed to the
	/// constructor; each contains a PlayerSpawnTile. Adding or removing a pattern changes which one
	/// a given position draws, since the index range follows patterns.Length.
	/// </summary>
	private TileKind[][] patterns = new TileKind[][]
	{
		new TileKind[]
		{
			RockTile, WallTile, WallTile, WallTile, RockTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, AirTile,
			AirTile, AirTile, AirTile, WallTile, WallTile, AirTile,
			WallTile, WallTile, WallTile, SpaceTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, AirTile, AirTile, AirTile, AirTile,
			WallTile, AirTile, AirTile, AirTile, WallTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, WallTile, WallTile,
			AirTile, AirTile, AirTile, WallTile, AirTile, PlantTile,
			AirTile, AirTile, AirTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, AirTile, AirTile, AirTile, AirTile,
			RockTile, TechnoTile, TechnoTile, TechnoTile, RockTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, WallTile, RockTile,
			AirTile, AirTile, PlayerSpawnTile, WallTile, WallTile, WallTile,
			WallTile, WallTile, SpaceTile, SpaceTile, SpaceTile, WallTile,
			WallTile, WallTile, WallTile, AirTile, SpaceTile, SpaceTile
		},
		new TileKind[]
		{
			AirTile, AirTile, AirTile, AirTile, AirTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, RockTile, WallTile,
			WallTile, WallTile, RockTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			WallTile, WallTile, WallTile, AirTile, WallTile, WallTile,
			AirTile, AirTile, AirTile, WallTile, WallTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, WallTile, AirTile,
			AirTile, AirTile, WallTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, AirTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, AirTile, PlantTile, AirTile, WallTile,
			PlayerSpawnTile, AirTile, RockTile, WallTile, WallTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, RockTile, TechnoTile,
			TechnoTile, TechnoTile, RockTile, SpaceTile, SpaceTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, SpaceTile, SpaceTile,
			SpaceTile, WallTile, WallTile, WallTile, WallTile, WallTile
		},
		new TileKind[]
		{
			AirTile, AirTile, AirTile, AirTile, SpaceTile, RockTile,
			WallTile, WallTile, WallTile, RockTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, AirTile, AirTile, AirTile,
			AirTile, WallTile, WallTile, WallTile, AirTile, WallTile,
			WallTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			AirTile, AirTile, AirTile, WallTile, WallTile, WallTile,
			AirTile, PlantTile, AirTile, WallTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, AirTile, AirTile, RockTile, AirTile,
			WallTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			PlayerSpawnTile, AirTile, RockTile, WallTile, WallTile, RockTile,
			TechnoTile, TechnoTile, TechnoTile, RockTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile,
			WallTile, SpaceTile, WallTile, WallTile, WallTile, WallTile,
			WallTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile
		},
		new TileKind[]
		{
			RockTile, WallTile, WallTile, WallTile, RockTile, SpaceTile,
			SpaceTile, AirTile, AirTile, AirTile, AirTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, WallTile, WallTile, AirTile,
			WallTile, WallTile, WallTile, SpaceTile, AirTile, AirTile,
			AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			WallTile, AirTile, PlantTile, AirTile, WallTile, WallTile,
			WallTile, WallTile, AirTile, AirTile, AirTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, WallTile, AirTile, TechnoTile,
			AirTile, AirTile, AirTile, AirTile, AirTile, AirTile,
			AirTile, AirTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			RockTile, TechnoTile, TechnoTile, TechnoTile, RockTile, WallTile,
			WallTile, RockTile, AirTile, AirTile, PlayerSpawnTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, WallTile, WallTile, WallTile,
			WallTile, WallTile, SpaceTile, SpaceTile, WallTile, AirTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile
		},
		new TileKind[]
		{
			RockTile, PlayerSpawnTile, WallTile, RockTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, RockTile,
			AirTile, WallTile, RockTile, WallTile, AirTile, AirTile,
			WallTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, WallTile, AirTile, AirTile, WallTile,
			WallTile, WallTile, AirTile, WallTile, SpaceTile, SpaceTile,
			SpaceTile, SpaceTile, SpaceTile, SpaceTile, SpaceTile, WallTile,
			WallTile, AirTile, WallTile, WallTile, AirTile, PlantTile,
			AirTile, CoinGrassTile, AirTile, CoinGrassTile, CoinGrassTile, CoinGrassTile,
			AirTile, CoinGrassTile, AirTile, AirTile, PlantTile, WallTile,
			RockTile, TechnoTile, TechnoTile, RockTile, WallTile, WallTile,
			WallTile, WallTile, WallTile, WallTile, WallTile, RockTile,
			TechnoTile, TechnoTile, RockTile, WallTile, WallTile, WallTile,
			WallTile, WallTile, SpaceTile, WallTile, WallTile, WallTile,
			SpaceTile, WallTile, WallTile, WallTile, WallTile, WallTile
		}
	};
	#endregion

	#region	constructors

	/// <summary>
	/// Instantiates a new instance of PatternRoomWide.
	/// </summary>
	public PatternRoomWide()
		:base(new Rectangle(0, 0, 15, 6), false)
	{}
	#endregion
	#region virtual functions

	/// <summary>
	/// Picks a pattern from the position and tries to place the room with its top left corner at
	/// <paramref name="topLeft"/>.
	/// </summary>
	/// <param name="topLeft">An int pair that represents a coordinate of the 
	/// top left point of a block segment.</param>
	/// <returns><c>true</c> if the room was placed.</returns>
	public override bool TryPlace(Microsoft.Xna.Framework.Point topLeft)
	{
		// The seed is topLeft.X plus ten times topLeft.Y, so (3, 2) gives 23. Other positions such
		// as (13, 1) share that seed and therefore draw the same pattern; nothing else is mixed
		// in.
		Random random = new Random(topLeft.X + topLeft.Y*10);
		// The upper bound of Next is exclusive, giving an index from 0 to 4 for the five patterns.
		TileKind[] pattern = patterns[random.Next(0, patterns.Length)];

		// FindStart receives the chosen pattern before base.TryPlace runs, so it works from the
		// same pattern that is later applied.
		FindStart(pattern);
		if(base.TryPlace(topLeft))
		{
			// Width and height are read from TemplateBounds at this point, so the pattern's 90
			// entries must fit that size.
			ApplyTiles(topLeft, TemplateBounds.Width, TemplateBounds.Height, pattern);
			return true;
		}
		// A failed placement writes none of the pattern's tiles here.
		return false;
	}
	#endregion
}
