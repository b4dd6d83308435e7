/*
 * Makes a storage actor that sets up an OpenContactTrigger on contact. One constructor loads the
 * Safe texture by path, and the other takes prepared textures and a color array. Both end in
 * Initialize, so the trigger and animation are set up the same way either way. The stored
 * SlotContainer is kept in a field behind a getter and setter, and it is null until SetContents is
 * called.
 */
using PlatformBase;
using TreasureHunt;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;
using Microsoft.Xna.Framework;

public sealed class SafeBox : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
	public SafeBox(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, "textures/sprites/Home/Safe", "textures/sprites/Home/Safe", clusterSet, hero)
	{
		this.Initialize(hero, contentManager);
	}

	/// <summary>
	/// Skips the path-based loading and passes the given textures and colors straight to the base
	/// actor. The trigger and animation still come from Initialize.
	/// </summary>
	public SafeBox(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, ClusterSet clusterSet, TreasureHero hero) : base(contentManager, texture, collisionTexture, colors, clusterSet, hero)
	{
		this.Initialize(hero, contentManager);
	}

	private void Initialize(TreasureHero hero, ContentManager contentManager)
	{
		base.CurrentContactTrigger = new OpenContactTrigger(this, hero);
		// Both entries are the same texture, so the updater cycles without any visible change and
		// the safe looks still.
		string[] configNames = new string[]
		{
			"textures/sprites/Home/Safe",
			"textures/sprites/Home/Safe"
		};
		// The frame count is taken from the array length, and 100 is passed unchanged to the
		// updater.
		base.TextureUpdater = new LinearTextureUpdater(contentManager, configNames, 100, (uint)configNames.Length);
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
			Title = SafeBox.TitleText,
			Description = SafeBox.DescriptionText
		};
	}

	public Texture2D GetThumbnail()
	{
		// The thumbnail is the updater's current frame, which here is always the Safe texture.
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

	public SlotContainer GetContents()
	{
		// Returns null if SetContents has not been called on this instance.
		return this.contents;
	}

	public void SetContents(SlotContainer contents)
	{
		this.contents = contents;
	}

	private static string TitleText = "安全";

	private static string DescriptionText = "储存物品。";

	private SlotContainer contents;
}
