/*
 * Makes a home-area actor that, on contact, sets up a HelpMenuTrigger with itself and the hero,
 * and loops a 19-entry frame list through a LinearTextureUpdater. Its description members feed the
 * info panel. The title and text come from two static strings, the thumbnail is whatever frame the
 * animation holds at that moment, and the layer is the actor's own.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Microsoft.Xna.Framework.Content;
using TreasureHunt;

/// <summary>
/// 智者
/// 提供帮助和提示
/// </summary>
public sealed class HelpMate2 : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
	public HelpMate2(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/HelpMate01", "textures/sprites/Home/HelpMate01", clusterSet, hero)
	{
		base.CurrentContactTrigger = new HelpMenuTrigger(this, hero);
		// Repeated entries set the timing. HelpMate01 six times holds the rest pose, 02 to 04 play
		// forward, HelpMate05 seven times holds, and 04 to 02 play back, so the loop eases back
		// into 01 without a jump.
		string[] configNames = new string[]
		{
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate01",
			"textures/sprites/Home/HelpMate02",
			"textures/sprites/Home/HelpMate03",
			"textures/sprites/Home/HelpMate04",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate05",
			"textures/sprites/Home/HelpMate04",
			"textures/sprites/Home/HelpMate03",
			"textures/sprites/Home/HelpMate02"
		};
		// The frame count is taken from the array length, so entries can be added or removed above
		// without touching this call.
		base.TextureUpdater = new LinearTextureUpdater(contentManager, configNames, 150, (uint)configNames.Length);
	}

	public Base.IObjectDescription GetGenericDescription()
	{
		// A fresh UiResources is built on each call from the static GameplayScreen assets, so the
		// actor holds no fonts or textures of its own.
		return new UiResources
		{
			TitleFont = GameplayScreen.ms_frontEndFont,
			TextFont = GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = GameplayScreen.ms_frontEndBackVerboseTexture,
			ButtonATexture = GameplayScreen.ms_buttonA,
			ButtonBTexture = GameplayScreen.ms_buttonB,
			ButtonXTexture = GameplayScreen.ms_buttonX,
			ButtonYTexture = GameplayScreen.ms_buttonY,
			Title = HelpMate2.TitleText,
			Description = HelpMate2.DescriptionText
		};
	}

	public Texture2D GetThumbnail()
	{
		// The thumbnail follows the animation, so two calls can return different frames.
		return base.TextureUpdater.GetTexture();
	}

	public Texture2D GetThumbnailBackground()
	{
		return null;
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
	}

	public int GetLayer()
	{
		return base.Layer;
	}

	private static string TitleText = "智者";

	private static string DescriptionText = "提供帮助和提示。";
}
