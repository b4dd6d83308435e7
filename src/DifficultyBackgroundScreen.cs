using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using PlatformBase;

/// <summary>
/// This class extends 
/// <see cref="Base.SingleControlScreen"/>
/// and shows a <see cref="HighscoreListPanel"/> as its root control, drawn over a black overlay
/// and under a background chosen by the difficulty.
/// </summary>
public sealed class DifficultyBackgroundScreen : SingleControlScreen
{
	#region fields
	private GameDifficulty difficulty;
	private PlayerIndex playerIndex;
	private GameMode mode;
	private Texture2D overlayTexture;
	private Texture2D backgroundTexture;
	private double timer;
	#endregion
	#region constructors

	/// <summary>
	/// Instantiates a new instance of DifficultyBackgroundScreen.
	/// </summary>
	/// <param name="playerIndex">The 
	/// <see cref="Microsoft.Xna.Framework.PlayerIndex"/> 
	/// for the local device.</param>
	/// <param name="difficulty">The <see cref="GameDifficulty"/>
	/// that selects the background.</param>
	/// <param name="mode">The <see cref="GameMode"/>
	/// passed on to the root control.</param>
	public DifficultyBackgroundScreen(PlayerIndex playerIndex, GameDifficulty difficulty, GameMode mode)
	{
		this.playerIndex = playerIndex;
		this.difficulty = difficulty;
		this.mode = mode;
		this.timer = 0;
	}
	#endregion
	#region static functions
	/// <summary>
	/// Indexed by (int)difficulty, so the order must follow GameDifficulty's underlying values. Any
	/// value outside 0..2 throws IndexOutOfRangeException in LoadContent.
	/// </summary>
	private static string[] BackgroundPaths = new string[]
	{
		"textures/backgrounds/nearestBackground_EASY",
		"textures/backgrounds/nearestBackground_MED",
		"textures/backgrounds/nearestBackground_HARD"
	};
	#endregion
	#region functions

	/// <summary>
	/// Sets up a new instance of 
	/// <see cref="HighscoreListPanel"/> 
	/// as the screen's root control.
	/// </summary>
	public void CreateRootControl()
	{
		float scale = 1;
		this.RootControl = new HighscoreListPanel(base.ScreenManager.GraphicsDevice, base.ScreenManager.Game.Content,
			base.ScreenManager.Font, playerIndex, difficulty, mode, scale);
	}

	#region interface support
	#region virtual functions

	/// <summary>
	/// Loads the background and overlay textures through the game's shared content manager
	/// and creates the root control.
	/// </summary>
	public override void LoadContent()
	{
		ContentManager content = base.ScreenManager.Game.Content;
		this.backgroundTexture = content.Load<Texture2D>(BackgroundPaths[(int)difficulty]);
		this.overlayTexture = content.Load<Texture2D>("textures/backgrounds/black32x32");
		// The root control is created before base.LoadContent, so it already exists when the base
		// class loads.
		this.CreateRootControl();

		base.LoadContent();
	}

	/// <summary>
	/// Unloads graphics content for this screen. The textures stay with the shared content manager.
	/// </summary>
	public override void UnloadContent()
	{
	}

	/// <summary>
	/// Handles input for the screen; a menu cancel exits it.
	/// </summary>
	/// <param name="input">An 
	/// <see cref="Base.InputState"/>
	/// instance.</param>
	public override void HandleInput(InputState input)
	{
		base.HandleInput(input);
		PlayerIndex cancellingPlayer;			
		if(input.IsMenuCancel(base.ControllingPlayer, out cancellingPlayer))
		{
			this.ExitScreen();
		}
	}

	/// <summary>
	/// Draws the overlay, then the root control, then the background, all faded by the
	/// transition alpha.
	/// </summary>
	/// <param name="gameTime">
	/// 				<see cref="Microsoft.Xna.Framework.GameTime"/>
	/// object that is updated through the game loop.</param>
	public override void Draw(GameTime gameTime)
	{
		SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
		GraphicsDevice graphicsDevice = this.ScreenManager.GraphicsDevice;

		Viewport viewport = graphicsDevice.Viewport;
		Rectangle rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);

		byte transitionAlpha = base.TransitionAlpha;
		// Only the colour channels carry the transition value and alpha stays 255. The fade
		// therefore darkens rather than turns transparent: a value of 128 draws the textures at
		// about half brightness, fully opaque.
		Color color = new Color(transitionAlpha, transitionAlpha, transitionAlpha);
		spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

		spriteBatch.Draw(this.overlayTexture, rectangle, color);
		spriteBatch.End();
		// The root control is drawn between the two batches. The background comes last and lies
		// over the control wherever its pixels are opaque.
		base.Draw(gameTime);

		spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
		spriteBatch.Draw(backgroundTexture, rectangle, color);
		spriteBatch.End();
	}

	/// <summary>
	/// Updates the screen and counts down its timer while it is not negative.
	/// </summary>
	/// <param name="otherScreenHasFocus">Whether another screen has the focus.</param>
	/// <param name="coveredByOtherScreen">Whether another screen covers this one.</param>
	/// <param name="gameTime">
	/// 				<see cref="Microsoft.Xna.Framework.GameTime"/>
	/// object that is updated through the game loop.</param>
	public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
	{
		base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		// The timer starts at 0. The first update makes it negative, for example 0 - 16.7 = -16.7
		// ms, and every later update returns here, so it only ever counts once.
		if(timer < 0)
			return;
		timer -= gameTime.ElapsedGameTime.TotalMilliseconds;
	}
	#endregion
	#endregion
	#endregion
}
