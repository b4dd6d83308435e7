/*
 * Game-over menu with a random outcome picture from EndResultScreen.OutcomeTextures, a title and
 * one pulsing icon entry. Choosing that entry and cancelling both go through OnCancel. OnCancel
 * hands the ScreenManager to LoadingScreen together with the two main menu screens.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class GameOverScreen : MenuScreen
{
    private Texture2D backgroundTexture;

    private SpriteFont titleFont;

    public GameOverScreen(IMenuEntriesLayouter layouter)
        : base(layouter)
    {
    }

    public override void LoadContent()
    {
        base.LoadContent();
        // Same random pick as the non-challenge path of EndResultScreen, made here at load time
        // instead of in the constructor.
        this.backgroundTexture = base.Content.Load<Texture2D>(EndResultScreen.OutcomeTextures[new Random().Next(EndResultScreen.OutcomeTextures.Length)]);
        this.titleFont = base.Content.Load<SpriteFont>("TreasureHuntFONT_100");
        MenuEntryIcon next = new MenuEntryIcon(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Next"), base.Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
        next.IsPulsing = true;
        // Selecting the only entry runs OnCancel, so confirming and cancelling leave the screen
        // the same way.
        next.Selected += base.OnCancel;
        base.MenuEntries.Add(next);
    }

    protected override void OnCancel(PlayerIndex playerIndex)
    {
        GridMenuLayouter layouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
        // Both exits load the two main menu screens, the second one laid out as a single-column
        // grid.
        LoadingScreen.Load(base.ScreenManager, false, null, string.Empty, "TreasureHuntFONT_100", new GameScreen[]
        {
            new MainMenuScreen2(),
            new MainMenuScreen(layouter)
        });
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        byte alpha = base.TransitionAlpha;
        Color color = new Color((int)alpha, (int)alpha, (int)alpha);
        spriteBatch.Begin();
        spriteBatch.ScaledDraw(this.backgroundTexture, new Rectangle(0, 0, (int)SmartSpriteBatch.ReferenceWidth, (int)SmartSpriteBatch.ReferenceHeight), color);
        spriteBatch.ScaledDrawString(this.titleFont, "游戏结束", new Vector2(192f, 72f), color);
        spriteBatch.End();
        // base.Draw runs after this batch has ended, so the menu entries are drawn over the
        // background and title.
        base.Draw(gameTime);
    }
}
