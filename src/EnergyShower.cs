/*
 * Animated home-base actor that refills the hero's energy on contact and can describe itself in an
 * info panel. The constructor attaches an EnergyShowerTrigger for the contact behaviour and a
 * LinearTextureUpdater for the animation. The IDescriptible members build that panel from
 * GameplayScreen's shared fonts and textures plus this class's static title and description.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using PlatformBase;
using Base;
using Microsoft.Xna.Framework.Graphics;
using TreasureHunt;

public sealed class EnergyShower : SimpleCollisionActor, IDescriptible
{
	public EnergyShower(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/EnergyShower01", "textures/sprites/Home/EnergyShower01", clusterSet, hero)
	{
		// Contact handling is delegated entirely to this trigger, which receives both this actor
		// as the described source and the hero.
		base.CurrentContactTrigger = new EnergyShowerTrigger(this, hero);
		string[] textures = new string[]
		{
			"textures/sprites/Home/EnergyShower01",
			"textures/sprites/Home/EnergyShower02",
			"textures/sprites/Home/EnergyShower03",
			"textures/sprites/Home/EnergyShower04"
		};
		// The frame count is taken from the array length, so adding a path here needs no other
		// change.
		base.TextureUpdater = new LinearTextureUpdater(contentManager, textures, 150, (uint)textures.Length);
	}

	public IObjectDescription GetGenericDescription()
	{
		return new UiResources
		{
			TitleFont = GameplayScreen.ms_frontEndFont,
			TextFont = GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = GameplayScreen.ms_frontEndBackVerboseTexture,
			ButtonATexture = GameplayScreen.ms_buttonA,
			ButtonBTexture = GameplayScreen.ms_buttonB,
			ButtonXTexture = GameplayScreen.ms_buttonX,
			ButtonYTexture = GameplayScreen.ms_buttonY,
			Title = EnergyShower.title,
			Description = EnergyShower.description
		};
	}

	public Texture2D GetThumbnail()
	{
		// Returns whichever animation frame is current, so the thumbnail animates along with the
		// sprite.
		return base.TextureUpdater.GetTexture();
	}

	public Texture2D GetThumbnailBackground()
	{
		// No background is drawn behind the thumbnail.
		return null;
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
	}

	public int GetLayer()
	{
		return base.Layer;
	}

	private static string title = "Energy shower";
	private static string description = "补充能量";
}
