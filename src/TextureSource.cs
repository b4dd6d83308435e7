/*
 * Supplies the tinted-object base with a fixed texture that is given at construction and returned
 * unchanged on every request.
 */
using System.CodeDom.Compiler;
using System.Security.Principal;
using System.Security.Permissions;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public sealed class TextureSource : TintedObject
{
	private Texture2D texture;

	public TextureSource(Texture2D a_texture)
	{
		texture = a_texture;
	}

	public override Texture2D GetTexture()
	{
		return texture;
	}
}
