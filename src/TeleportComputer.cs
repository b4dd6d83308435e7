/*
 * Makes a home-area actor that loops six frames, teleport_CPU01 to teleport_CPU06, and sets up a
 * PortalTrigger with itself and the hero on contact. Its info panel uses the shared GameplayScreen
 * fonts and button textures with a static title and description. The thumbnail is whatever frame
 * the animation holds when it is asked for.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

/// <summary>
/// 世界传送门电脑
/// 用这个电脑打开小地图，将世界传送门移动到你发现的任何地方。
/// </summary>
public sealed class TeleportComputer : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
	public TeleportComputer(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/teleport_CPU01","textures/sprites/Home/teleport_CPU01", clusterSet, hero)
	{
		string[] configNames = new string[]
		{
			"textures/sprites/Home/teleport_CPU01",
			"textures/sprites/Home/teleport_CPU02",
			"textures/sprites/Home/teleport_CPU03",
			"textures/sprites/Home/teleport_CPU04",
			"textures/sprites/Home/teleport_CPU05",
			"textures/sprites/Home/teleport_CPU06"
		};
		// The frame count is taken from the array length, so frames can be added above without
		// editing this call.
		base.TextureUpdater = new LinearTextureUpdater(contentManager, configNames, 100, (uint)configNames.Length);
		base.CurrentContactTrigger = new PortalTrigger(this, hero);
	}

	public Base.IObjectDescription GetGenericDescription()
	{
		// Built anew on each call. Only Title and Description differ from the other home actors'
		// panels.
		return new UiResources
		{
			TitleFont = GameplayScreen.ms_frontEndFont,
			TextFont = GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = GameplayScreen.ms_frontEndBackVerboseTexture,
			ButtonATexture = GameplayScreen.ms_buttonA,
			ButtonBTexture = GameplayScreen.ms_buttonB,
			ButtonXTexture = GameplayScreen.ms_buttonX,
			ButtonYTexture = GameplayScreen.ms_buttonY,
			Title = TeleportComputer.TitleText,
			Description = TeleportComputer.DescriptionText
		};
	}

	public Texture2D GetThumbnail()
	{
		// The thumbnail follows the animation, so it can differ between calls.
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

	private static string TitleText = "世界传送门电脑";

	/// <summary>
	/// The embedded \n characters split the text into four lines for the panel.
	/// </summary>
	private static string DescriptionText = "用这个电脑打开\n小地图，将世界传送门\n移动到你发现的\n任何地方。";
}
