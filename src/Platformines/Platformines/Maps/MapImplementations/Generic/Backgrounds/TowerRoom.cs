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
	private TileKind[] layoutA = new TileKind[] 
	{
		genum28_1, genum28_16, genum28_0, genum28_16, genum28_1, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_1, genum28_2, genum28_16,
		genum28_16, genum28_2, genum28_1, genum28_2, genum28_21, genum28_22,
		genum28_2, genum28_1, genum28_2, genum28_28, genum28_22, genum28_2,
		genum28_1, genum28_2, genum28_21, genum28_16, genum28_2, genum28_1,
		genum28_2, genum28_21, genum28_2, genum28_2, genum28_1, genum28_2,
		genum28_21, genum28_22, genum28_2, genum28_1, genum28_2, genum28_28,
		genum28_16, genum28_2, genum28_1
	};
	private TileKind[] layoutB = new TileKind[] 
	{
		genum28_1, genum28_16, genum28_0, genum28_16, genum28_1, genum28_16,
		genum28_16, genum28_16, genum28_16, genum28_16, genum28_2, genum28_16,
		genum28_16, genum28_16, genum28_2, genum28_2, genum28_16, genum28_16,
		genum28_16, genum28_2, genum28_2, genum28_27, genum28_16, genum28_27,
		genum28_2, genum28_2, genum28_16, genum28_7, genum28_16, genum28_2,
		genum28_2, genum28_27, genum28_16, genum28_27, genum28_2, genum28_2,
		genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_16,
		genum28_16, genum28_16, genum28_2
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
		Random random = new Random(topLeft.X + topLeft.Y*10);
		TileKind[] layout = random.Next(0, 2) == 0 ? layoutA : layoutB;
		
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
