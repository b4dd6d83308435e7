using Microsoft.Xna.Framework.Content;

/// <summary>
/// This class extends 
/// <see cref="PlatformBase.Movable"/>
/// .
/// Instantiates a new instance of BrickWall.
/// </summary>
public sealed class BrickWall : PlatformBase.Movable
{
	#region constructors

	/// <summary>
	/// Instantiates a new instance of BrickWall.
	/// </summary>
	/// <param name="content">A 
	/// <see cref="Microsoft.Xna.Framework.Content.ContentManager"/>
	/// .</param>
	public BrickWall(ContentManager content) : base(content, GetTexturePath())
	{
	}
	#endregion
	#region static functions
	/// <summary>
	/// The field is public and mutable. Each constructor reads it through GetTexturePath before the
	/// base constructor runs, so a change affects only walls built afterwards.
	/// </summary>
	public static string TexturePath = "textures/sprites/Wall/brick_04x04";

	/// <summary>
	/// Returns a string that represents a path to the sprite sheet(s).
	/// </summary>
	/// <returns>A 
	/// <see cref="string"/>
	/// displaying a path to the object's textures.</returns>
	public static string GetTexturePath()
	{
		return TexturePath;
	}
	#endregion
}
