/*
 * Wraps an ITextureUpdater as a tinted object, forwarding updates and texture requests to it.
 */
using Base;
using PlatformBase;
using BaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

public sealed class TextureUpdaterWrapper : TintedObject
{
	public TextureUpdaterWrapper(ITextureUpdater a_updater)
	{
		updater = a_updater;
	}

	/// <summary>
	/// Always returns true and drops the forwarded call's result; the updater must also implement
	/// IUpdatable, or the cast throws.
	/// </summary>
	public override Boolean Update(GameTime gameTime)
	{
		((IUpdatable)updater).Update(gameTime);

		return true;
	}

	public override Texture2D GetTexture()
	{
		return updater.GetTexture();
	}

	public ITextureUpdater GetUpdater()
	{
		return updater;
	}

	private ITextureUpdater updater;
}
