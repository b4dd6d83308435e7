/*
 * A popup menu that, in trial mode, asks the player to buy the game and otherwise shows a
 * congratulation. The trial flag is read once in the constructor and copied to
 * EndResultScreen.ms_challengeEnded. That flag then decides both the entries LoadContent adds and
 * the message Draw shows. Buy calls BuyGame for the choosing player, and continue closes the popup
 * through OnCancel.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;

public sealed class TrialPromptScreen : BuyGameMenuScreen
{
    private GameDifficulty difficulty;

    private Hero hero;

    private bool isTrial;

    private SpriteFont font;

    public TrialPromptScreen(GameDifficulty a_difficulty, Hero a_hero)
        : base(new GridMenuLayouter(2, 320, 100, new Vector2(380f, 480f)))
    {
        this.difficulty = a_difficulty;
        this.hero = a_hero;
        // The flag is read only here, so a purchase made while the popup is open changes neither
        // its entries nor its message.
        this.isTrial = GameStateManagementGame.IsTrialMode();
        EndResultScreen.ms_challengeEnded = this.isTrial;
        base.IsPopup = true;
    }

    public override void LoadContent()
    {
        base.LoadContent();
        this.font = base.Content.Load<SpriteFont>("TreasureHuntFONT_50");
        if (this.isTrial)
        {
            MenuEntryText buyEntry = new MenuEntryText("购买游戏", this.font, 0);
            buyEntry.Selected += this.OnBuySelected;
            base.MenuEntries.Add(buyEntry);
        }
        MenuEntryText continueEntry = new MenuEntryText("继续", this.font, 1);
        continueEntry.Selected += base.OnCancel;
        base.MenuEntries.Add(continueEntry);
    }

    private void OnBuySelected(object sender, PlayerIndexEventArgs e)
    {
        base.BuyGame(e.PlayerIndex);
    }

    public override void Draw(GameTime gameTime)
    {
        // The background dims by two thirds of the transition alpha, so 255 gives 170.
        base.ScreenManager.FadeBackBufferToBlack(base.TransitionAlpha * 2 / 3);
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        Color color = Color.White * (base.TransitionAlpha / 255f);
        string message = this.isTrial ? "试玩版结束！\n购买完整版继续冒险。" : "恭喜！";
        spriteBatch.Begin();
        spriteBatch.ScaledDrawString(this.font, message, new Vector2(380f, 300f), color);
        spriteBatch.End();
        base.Draw(gameTime);
    }
}
