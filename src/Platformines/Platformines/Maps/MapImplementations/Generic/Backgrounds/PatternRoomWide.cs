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

	private TileKind[][] patterns = new TileKind[][]
	{
		new TileKind[]
		{
			genum28_3, genum28_2, genum28_2, genum28_2, genum28_3, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_16,
			genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_16,
			genum28_2, genum28_2, genum28_2, genum28_1, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_16, genum28_16, genum28_16, genum28_16,
			genum28_2, genum28_16, genum28_16, genum28_16, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2,
			genum28_16, genum28_16, genum28_16, genum28_2, genum28_16, genum28_29,
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16,
			genum28_3, genum28_7, genum28_7, genum28_7, genum28_3, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_3,
			genum28_16, genum28_16, genum28_0, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_1, genum28_1, genum28_1, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_16, genum28_1, genum28_1
		},
		new TileKind[]
		{
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_3, genum28_2,
			genum28_2, genum28_2, genum28_3, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_2, genum28_2, genum28_2, genum28_16, genum28_2, genum28_2,
			genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_16,
			genum28_16, genum28_16, genum28_2, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_16, genum28_29, genum28_16, genum28_2,
			genum28_0, genum28_16, genum28_3, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_3, genum28_7,
			genum28_7, genum28_7, genum28_3, genum28_1, genum28_1, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_1, genum28_1,
			genum28_1, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2
		},
		new TileKind[]
		{
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_1, genum28_3,
			genum28_2, genum28_2, genum28_2, genum28_3, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_2, genum28_2, genum28_2, genum28_16, genum28_2,
			genum28_2, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_16, genum28_16, genum28_16, genum28_2, genum28_2, genum28_2,
			genum28_16, genum28_29, genum28_16, genum28_2, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_3, genum28_16,
			genum28_2, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_0, genum28_16, genum28_3, genum28_2, genum28_2, genum28_3,
			genum28_7, genum28_7, genum28_7, genum28_3, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2,
			genum28_2, genum28_1, genum28_2, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1
		},
		new TileKind[]
		{
			genum28_3, genum28_2, genum28_2, genum28_2, genum28_3, genum28_1,
			genum28_1, genum28_16, genum28_16, genum28_16, genum28_16, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_2, genum28_2, genum28_16,
			genum28_2, genum28_2, genum28_2, genum28_1, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_2, genum28_16, genum28_29, genum28_16, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_16, genum28_16, genum28_16, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_2, genum28_16, genum28_7,
			genum28_16, genum28_16, genum28_16, genum28_16, genum28_16, genum28_16,
			genum28_16, genum28_16, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_3, genum28_7, genum28_7, genum28_7, genum28_3, genum28_2,
			genum28_2, genum28_3, genum28_16, genum28_16, genum28_0, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_1, genum28_1, genum28_2, genum28_16,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1
		},
		new TileKind[]
		{
			genum28_3, genum28_0, genum28_2, genum28_3, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_3,
			genum28_16, genum28_2, genum28_3, genum28_2, genum28_16, genum28_16,
			genum28_2, genum28_1, genum28_1, genum28_1, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_2, genum28_16, genum28_16, genum28_2,
			genum28_2, genum28_2, genum28_16, genum28_2, genum28_1, genum28_1,
			genum28_1, genum28_1, genum28_1, genum28_1, genum28_1, genum28_2,
			genum28_2, genum28_16, genum28_2, genum28_2, genum28_16, genum28_29,
			genum28_16, genum28_20, genum28_16, genum28_20, genum28_20, genum28_20,
			genum28_16, genum28_20, genum28_16, genum28_16, genum28_29, genum28_2,
			genum28_3, genum28_7, genum28_7, genum28_3, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_2, genum28_2, genum28_2, genum28_3,
			genum28_7, genum28_7, genum28_3, genum28_2, genum28_2, genum28_2,
			genum28_2, genum28_2, genum28_1, genum28_2, genum28_2, genum28_2,
			genum28_1, genum28_2, genum28_2, genum28_2, genum28_2, genum28_2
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
		Random random = new Random(topLeft.X + topLeft.Y*10);
		TileKind[] pattern = patterns[random.Next(0, patterns.Length)];

		FindStart(pattern);
		if(base.TryPlace(topLeft))
		{
			ApplyTiles(topLeft, TemplateBounds.Width, TemplateBounds.Height, pattern);
			return true;
		}
		return false;
	}
	#endregion
}
