/*
 * Holds one cell's load flag, rectangle and platform kind.
 */
using Microsoft.Xna.Framework;

public class CellInfo
{
	public bool IsLoaded;

	public Rectangle Bounds;

	public PlatformKind Kind;
}
