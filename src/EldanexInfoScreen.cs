/*
 * Shows a full-screen background image with a set of fixed-position icon buttons and, when
 * exception storing is on, an entry that opens stored exception details. LoadContent loads the
 * background and then adds the entries. If storing is already on at that point, the exception
 * entry comes before the seven buttons in MenuEntries. HandleInput passes each input frame to a
 * gamepad combo, and entering the whole sequence toggles the screen manager's network debug
 * drawing. The first completion also switches exception storing on and appends the exception
 * entry. Draw paints the background, faded by the transition alpha, before the base class draws
 * the entries over it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Base;
using Microsoft.Xna.Framework.Input;
using PlatformanceBase;

internal sealed class EldanexInfoScreen : MenuScreen
{
	private Texture2D backgroundTexture;

	/// <summary>
	/// Recognises the button sequence built in the constructor, and only the controlling player's
	/// pad is checked against it in HandleInput.
	/// </summary>
	private InputCombo debugCombo;

	public EldanexInfoScreen(IMenuEntriesLayouter imenuEntriesLayouter_0) : base(imenuEntriesLayouter_0)
	{
		
		// Eleven single-button pad states: D-pad up, left, down, right, then X, Y, X, then right,
		// down, left, up, so the sequence reads the same backwards.
		debugCombo = new InputCombo(new GamePadState[]
        {
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadUp
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadLeft
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadDown
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadRight
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.X
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.Y
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.X
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadRight
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadDown
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadLeft
            }),
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[]
            {
                Buttons.DPadUp
            })
        });
	}

	public override void LoadContent()
	{
		base.LoadContent();
		// Draw uses this texture's width and height for its destination rectangle, so it has to be
		// loaded before the first draw.
		backgroundTexture = Content.Load<Texture2D>("textures/backgrounds/eldanexScreen");
		AddExceptionInfosEntry();
		AddLinkButtons();
	}

	private void AddExceptionInfosEntry()
	{
		// The guard keeps the entry present only while storing is on. HandleInput calls this again
		// after turning storing on, and that appends the entry after the seven buttons rather than
		// before them.
		if (ExceptionHandler.StoreExceptionInfos)
		{
			MenuEntryIcon menuEntryIcon;

			menuEntryIcon = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Excep"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
			menuEntryIcon.Selected += new EventHandler<PlayerIndexEventArgs>(OnExceptionInfosSelected);
			base.MenuEntries.Add(menuEntryIcon);
		}
	}

	private void AddLinkButtons()
	{
		MenuEntryIcon menuEntryIcon;


		// Each button uses the same texture for both icon states. Three contact buttons sit in a
		// column at x 574 (y 272, 341, 409), the rate button is at x 574, y 18, and three game
		// buttons are at x 44 (y 82, 208, 333). IsScaledDrawing is cleared on each one.
		menuEntryIcon = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"));
		menuEntryIcon.Position = new Vector2(574f, 272f);
		menuEntryIcon.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon);
		MenuEntryIcon menuEntryIcon1 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"));
		menuEntryIcon1.Position = new Vector2(574f, 341f);
		menuEntryIcon1.IsScaledDrawing = false;
        base.MenuEntries.Add(menuEntryIcon1);
		MenuEntryIcon menuEntryIcon2 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexContact_button"));
		menuEntryIcon2.Position = new Vector2(574f, 409f);
		menuEntryIcon2.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon2);
		MenuEntryIcon menuEntryIcon3 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_rateGame_button"), Content.Load<Texture2D>("textures/frontend/WP7_rateGame_button"));
		menuEntryIcon3.Position = new Vector2(574f, 18f);
		menuEntryIcon3.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon3);
		MenuEntryIcon menuEntryIcon4 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"));
		menuEntryIcon4.Position = new Vector2(44f, 82f);
		menuEntryIcon4.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon4);
		MenuEntryIcon menuEntryIcon5 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"));
		menuEntryIcon5.Position = new Vector2(44f, 208f);
		menuEntryIcon5.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon5);
		MenuEntryIcon menuEntryIcon6 = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"), Content.Load<Texture2D>("textures/frontend/WP7_eldanexGame_button"));
		menuEntryIcon6.Position = new Vector2(44f, 333f);
		menuEntryIcon6.IsScaledDrawing = false;
		base.MenuEntries.Add(menuEntryIcon6);
	}

	private void OnExceptionInfosSelected(object sender, PlayerIndexEventArgs e)
	{
		// Opens the exception details screen on top of this one for the player who selected the
		// entry.
		base.ScreenManager.AddScreen(new ExceptionInfosScreen(0.3f), e.PlayerIndex);
	}

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
    }

	public override void HandleInput(InputState input)
	{
		base.HandleInput(input);
		// The combo reports true on the frame the full sequence completes. Example: the first
		// completion flips the debug flag from false to true, turns storing on and adds the entry.
		// A second completion flips the flag back but adds nothing, because storing is already on.
		if (this.debugCombo.HandleInput(input, (int)base.ControllingPlayer.Value))
		{
			ScreenManager.ms_drawNetworkDebugInfos = !ScreenManager.ms_drawNetworkDebugInfos;
			if (!ExceptionHandler.StoreExceptionInfos)
			{
				ExceptionHandler.StoreExceptionInfos = true;
				this.AddExceptionInfosEntry();
			}
		}
	}

	public override void Draw(GameTime gameTime)
	{
		SpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
		byte alpha;
		alpha = base.TransitionAlpha;
		// TransitionAlpha is used as the grey level for all three channels. At 255 the image is
		// drawn unchanged and at 128 it is drawn at half brightness, so it fades with the screen
		// transition.
		Color color = new Color((int)alpha, (int)alpha, (int)alpha);
		spriteBatch.Begin();
		spriteBatch.Draw(this.backgroundTexture, new Rectangle(0, 0, this.backgroundTexture.Width, this.backgroundTexture.Height), color);
		spriteBatch.End();
		// The base draw comes after End, so the menu entries appear over the background.
		base.Draw(gameTime);
	}


}
