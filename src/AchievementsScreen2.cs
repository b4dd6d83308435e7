/*
 * Shows a fixed achievements screen. LoadContent loads a font and a background and adds one blank
 * menu entry. Draw paints the background and eight title/caption pairs in two rows of four, all
 * faded by the screen's transition alpha. Selecting the entry closes the screen. The font loaded
 * in LoadContent is used by the menu entry and by every string in Draw, so LoadContent must run
 * before either is used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using PlatformBase;

class AchievementsScreen2 : MenuScreen
{
    #region Fields

    Texture2D background;

    SpriteFont Font;

    /// <summary>
    /// Titles of the eight achievements. Each is drawn above a caption from the group below, and
    /// Draw pairs them by screen position, not by field name.
    /// </summary>
    string msgFriends = "死亡的朋友";
    string msgLovers = "死亡的爱人";
    string msgAddicts = "死亡的瘾君子";
    string msgKings = "死亡之王！";
    string msgSoon = "马上快到了！";
    string msgExit = "愤怒退出";
    string msgGhostly = "幽灵客人";
    string msgNedOfSwimming = "不会游泳";

    /// <summary>
    /// Captions use '\n' to break onto a second line under their title.
    /// </summary>
    string msgRewUp = "被击中\n100 次";
    string msgRewUpUp = "被击中\n500 次";
    string msgRewUpUp2 = "被击中\n1000 次";
    string msgRewUpUp3 = "被击中\n2000 次";

    string msgRewDown = "迷失在最后一\n个检查点";
    string msgRewDown2 = "中止游戏\n20 次";

    string msgRewExit = "让幽灵杀\n你 10 次";
    string msgRewExit2 = "当游泳时被\n幽灵抓住";

    #endregion

    #region Initialization

    public AchievementsScreen2(IMenuEntriesLayouter layouter)
        : base(layouter)
    {
    }

    #endregion

    public override void LoadContent()
    {
        base.LoadContent();

        // Loaded before the menu entry is built, because the entry takes this font.
        Font = Content.Load<SpriteFont>("TreasureHuntFONT_100");
        background = Content.Load<Texture2D>("textures/backgrounds/flopwardsBG");

        // The only entry has empty text, so no menu item is visible, yet selecting it still raises
        // Selected and reaches StartMenuEntrySelected.
        MenuEntryText startGameMenuEntry = new MenuEntryText(
string.Empty,
Font,
 0
);
        startGameMenuEntry.Selected += StartMenuEntrySelected;
        MenuEntries.Add(startGameMenuEntry);
    }


    void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
        // Selecting the only entry closes the screen, so this is the dismiss action.
        ExitScreen();
    }




    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
        byte transitionAlpha = TransitionAlpha;
        // All three channels equal the alpha, so the background darkens toward black during
        // transitions; for example, alpha 128 gives roughly half brightness.
        Color color = new Color((int)transitionAlpha, (int)transitionAlpha, (int)transitionAlpha);
        spriteBatch.Begin();
        spriteBatch.ScaledDraw(background, new Rectangle(0, 0, background.Width, background.Height), color);
        Color textColor = Helper.FadeColor(Color.White, transitionAlpha);
        Color fadeColor = Helper.FadeColor(Color.LightGray, transitionAlpha);
        Color colorTitle = Helper.FadeColor(Color.DarkRed, transitionAlpha);
        // Titles and captions share scale 0.5, while the heading below uses 0.8.
        float Scale = (float)0.5;
        float ScaleInfo = (float)0.5;
        spriteBatch.ScaledDrawString(Font, "FLOPWARDS!", new Vector2(170f, 105f), colorTitle, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
        // Columns start at x 190, 440, 690 and 940. Each caption sits 10 right of and 25 below its
        // title: 275 to 300 in this row, 540 to 565 in the second.
        spriteBatch.ScaledDrawString(Font, msgFriends, new Vector2(190f, 275f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewUp, new Vector2(200f, 300f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgLovers, new Vector2(440f, 275f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewUpUp, new Vector2(450f, 300f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgAddicts, new Vector2(690f, 275f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewUpUp2, new Vector2(700f, 300f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgKings, new Vector2(940f, 275f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewUpUp3, new Vector2(950f, 300f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgExit, new Vector2(190f, 540f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewDown2, new Vector2(200f, 565f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgNedOfSwimming, new Vector2(440f, 540f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewExit2, new Vector2(450f, 565f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        spriteBatch.ScaledDrawString(Font, msgSoon, new Vector2(690f, 540f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewDown, new Vector2(700f, 565f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);


        spriteBatch.ScaledDrawString(Font, msgGhostly, new Vector2(940f, 540f), textColor, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        spriteBatch.ScaledDrawString(Font, msgRewExit, new Vector2(950f, 565f), fadeColor, 0f, Vector2.Zero, ScaleInfo, SpriteEffects.None, 0f);

        // Runs after every string is queued and before End closes the batch.
        GameServices.GetScreenService().DrawInRewardScreen();


        spriteBatch.End();
        // Base drawing runs only after End, so this screen's batch is already closed.
        base.Draw(gameTime);
    }

}
