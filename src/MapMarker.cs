/*
 * Value type pairing a map Point with a BlockType; both fields are public and mutable.
 */
using Microsoft.Xna.Framework;

public struct MapMarker
{
	public MapMarker
	(
		Point a_position,
		BlockType a_block
	)
	{
		this.Position = a_position;
		this.Block = a_block;
	}

	public Point Position;

	public BlockType Block;
}
