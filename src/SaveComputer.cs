/*
 * Makes a save point that sets up a SaveGameTrigger on contact and loops four frames. It also
 * manages a help text shared through static fields. Contact sets a per-instance touched flag. The
 * next Update turns that flag into showHelp and clears it. While the hero stays in contact, the
 * info panel shows ActiveHelpText, which other code can change. Once contact ends, ActiveHelpText
 * is reset to the default.
 */
using Microsoft.Xna.Framework;
using PlatformBase;
using Microsoft.Xna.Framework.Graphics;
using Base;
using Microsoft.Xna.Framework.Content;
using TreasureHunt;

/// <summary>
/// 保存电脑，储档点
/// </summary>
public sealed class SaveComputer : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
	public SaveComputer(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/SaveComputer", "textures/sprites/Home/SaveComputer", clusterSet, hero)
	{
		base.CurrentContactTrigger = new SaveGameTrigger(this, hero);
		string[] configNames = new string[]
		{
			"textures/sprites/Home/SaveComputer01",
			"textures/sprites/Home/SaveComputer02",
			"textures/sprites/Home/SaveComputer03",
			"textures/sprites/Home/SaveComputer02"
		};
		base.TextureUpdater = new LinearTextureUpdater(contentManager, configNames, 300, (uint)configNames.Length);
	}

	public override bool Update(GameTime gameTime)
	{
		// Keeps the old value so the moment the hero leaves can be detected. Example: contact
		// during one frame sets touched, so this Update sets showHelp false. The next Update
		// without contact sets it true while flag is false, so the text resets.
		bool flag = SaveComputer.showHelp;
		// These fields are static, so with several SaveComputers the last one updated decides
		// showHelp for all of them.
		SaveComputer.showHelp = !this.touched;
		// Cleared each update, so contact must be reported again every frame to keep the help text
		// hidden.
		this.touched = false;
		if (!flag && SaveComputer.showHelp)
		{
			SaveComputer.ActiveHelpText = SaveComputer.DefaultHelpText;
		}
		return base.Update(gameTime);
	}

	public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
	{
		// Set before the base handling, so the next Update sees the contact even if the base call
		// returns early.
		this.touched = true;
		return base.HandleContact(a_collider, ref collisionStruct);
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
			Title = SaveComputer.TitleText,
			Description = (SaveComputer.showHelp ? SaveComputer.DefaultHelpText : SaveComputer.ActiveHelpText)
		};
	}

	public Texture2D GetThumbnail()
	{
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

	private bool touched;

	private static string TitleText = "储存电脑";

	public static string DefaultHelpText = "在这里储存游戏。";

	public static string ActiveHelpText = DefaultHelpText;

	/// <summary>
	/// Starts true, so before any contact the panel shows the default text.
	/// </summary>
	public static bool showHelp = true;
}
