/*
 * Describes a bazooka sprite that sets a fixed draw offset after either base constructor runs.
 * OnTarget gives the hero a Firearm built from the owner, shows weapon help and plays a grab
 * effect. CanHit defers to a helper check.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

public sealed class BazookaSprite : Projectile
{
	public BazookaSprite(ContentManager contentManager, CasingSpawner casingSpawner, TreasureHero hero) : base(contentManager, BazookaSprite.TemplateTexturePath, BazookaSprite.ColorTexturePath, casingSpawner, hero)
	{
		this.ApplyDrawOffset();
	}
	public BazookaSprite(ContentManager contentManager, Texture2D templateTexture, Texture2D colorTexture, Color[] colors, CasingSpawner casingSpawner, TreasureHero hero) : base(contentManager, templateTexture, colorTexture, colors, casingSpawner, hero)
	{
		this.ApplyDrawOffset();
	}
	public static string TemplateTexturePath = "textures/sprites/Weapons/bazookaGabarit";
	public static string ColorTexturePath = "textures/sprites/Weapons/bazooka_col";
	/// <summary>
	/// Point is a struct, so each sprite copies the value at construction. Later changes affect
	/// only sprites created afterwards.
	/// </summary>
	public static Point DrawOffset = new Point(-1, -14);
	private void ApplyDrawOffset()
	{
		base.Offset = BazookaSprite.DrawOffset;
	}
	public override void OnTarget(TreasureHero hero)
	{
		// The explicit cast throws if the owner is not an IBuildable.
		hero.Bag().AddStateBlock(new Firearm((IBuildable)base.GetOwner()));
		HelpScreen.ShowWeaponHelp(hero, (IBuildable)base.GetOwner());
		hero.PlayGrabEffect(this.m_spriteRectangle);
	}
	public override bool CanHit(TreasureHero hero)
	{
		return ItemHelpers.CheckGardenDropHelp(hero, (IBuildable)base.GetOwner());
	}
}
