using System;
using Base;
using Microsoft.Xna.Framework;

/// <summary>
/// This class extends <see cref="RoomTemplate"/>.
/// A narrow, tall room that is filled with one of two tile layouts.
/// </summary>
public sealed class TowerRoom : RoomTemplate
{
	#region fields
	/// <summary>
	/// Each layout has 45 entries, matching the 5 by 9 template bounds that TryPlace passes to
	/// ApplyTiles.
	/// </summary>
	private TileKind[] layoutA = new TileKind[] 
	{
		SpaceTile, AirTile, PlayerSpawnTile, AirTile, SpaceTile, AirTile,
		AirTile, AirTile, AirTile, SpaceTile, WallTile, AirTile,
		AirTile, WallTile, SpaceTile, WallTile, CoinIceTile, CoinCastleTile,
		WallTile, SpaceTile, WallTile, ElectricBlockTile, CoinCastleTile, WallTile,
		SpaceTile, WallTile, CoinIceTile, AirTile, WallTile, SpaceTile,
		WallTile, CoinIceTile, WallTile, WallTile, SpaceTile, WallTile,
		CoinIceTile, CoinCastleTile, WallTile, SpaceTile, WallTile, ElectricBlockTile,
		AirTile, WallTile, SpaceTile
	};
	private TileKind[] layoutB = new TileKind[] 
	{
		SpaceTile, AirTile, PlayerSpawnTile, AirTile, SpaceTile, AirTile,
		AirTile, AirTile, AirTile, AirTile, WallTile, AirTile,
		AirTile, AirTile, WallTile, WallTile, AirTile, AirTile,
		AirTile, WallTile, WallTile, CoinEarthTile, AirTile, CoinEarthTile,
		WallTile, WallTile, AirTile, TechnoTile, AirTile, WallTile,
		WallTile, CoinEarthTile, AirTile, CoinEarthTile, WallTile, WallTile,
		AirTile, AirTile, AirTile, WallTile, WallTile, AirTile,
		AirTile, AirTile, WallTile
	};
	#endregion
	#region constructors

	/// <summary>
	/// Instantiates a new instance of TowerRoom.
	/// </summary>
	public TowerRoom()
		:base(new Rectangle(0, 0, 5, 9), false)
	{}
	#endregion
	#region virtual functions

	/// <summary>
	/// Picks a layout from the position and tries to place the room with its top left corner at
	/// <paramref name="topLeft"/>.
	/// </summary>
	/// <param name="topLeft">An int pair that represents a coordinate of the top 
	/// left point of a block segment.</param>
	/// <returns><c>true</c> if the room was placed.</returns>
	public override bool TryPlace(Microsoft.Xna.Framework.Point topLeft)
	{
		// Seeding from the position makes the layout choice repeat for the same corner. Different
		// corners can share a seed: (1,2) and (11,1) both give 21.
		Random random = new Random(topLeft.X + topLeft.Y*10);
		TileKind[] layout = random.Next(0, 2) == 0 ? layoutA : layoutB;
		
		// The start is located on the chosen layout before placement is tried; tiles are written
		// only when base placement succeeds.
		FindStart(layout);
		if(base.TryPlace(topLeft))
		{
			ApplyTiles(topLeft, TemplateBounds.Width, TemplateBounds.Height, layout);
			return true;
		}
		return false;
	}
	#endregion
}
