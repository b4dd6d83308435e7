using Microsoft.Xna.Framework;

public class CellInfo
{
	public bool IsActive;

	public Rectangle Bounds;

	public PlatformKind Kind;
}
