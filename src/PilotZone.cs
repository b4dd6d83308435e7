/*
 * Makes a home-area actor that sets up a MineExitTrigger on contact and loops five frames through
 * a LinearTextureUpdater. Its info panel always shows the title. The instruction text appears only
 * until HomeLevel reports completion, after which the description is empty.
 */
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;
using Base;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

public sealed class PilotZone : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
	public PilotZone(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/PilotZone01", "textures/sprites/Home/PilotZone01", clusterSet, hero)
	{
		// The first frame is loaded and kept apart from the animation, so the thumbnail stays
		// fixed instead of following the current frame.
		this.thumbnail = contentManager.Load<Texture2D>("textures/sprites/Home/PilotZone01");
		base.CurrentContactTrigger = new MineExitTrigger(this, hero);
		// PilotZone03 appears second-last as well, so the loop runs 01, 02, 03, 04, 03 and then
		// back to 01.
		string[] configNames = new string[]
		{
			"textures/sprites/Home/PilotZone01",
			"textures/sprites/Home/PilotZone02",
			"textures/sprites/Home/PilotZone03",
			"textures/sprites/Home/PilotZone04",
			"textures/sprites/Home/PilotZone03"
		};
		base.TextureUpdater = new LinearTextureUpdater(contentManager, configNames, 150, (uint)configNames.Length);
	}

	public Base.IObjectDescription GetGenericDescription()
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
			Title = PilotZone.TitleText,
			Description = (HomeLevel.IsCompleted() ? string.Empty : PilotZone.DescriptionText)
		};
	}

	public Texture2D GetThumbnail()
	{
		return this.thumbnail;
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

	private static string TitleText = "试点地区";

	/// <summary>
	/// The embedded \n characters break the text into three lines for the panel.
	/// </summary>
	private static string DescriptionText = "使用砖块大炮建造\n罗博迪戈，返回这\n里发射，逃离矿井。";

	private Texture2D thumbnail;
}
