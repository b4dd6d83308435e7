/*
 * Shows the intro story before play: a background image scrolls back and forth horizontally under
 * a fixed top overlay while the story text is revealed progressively. A single start entry hands
 * off to game loading with the current save. LoadContent must run before Update or Draw, since
 * both use the animation, text and textures it creates.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


internal sealed class StoryScreen : MenuScreen
{
    private MenuEntryIcon startEntry;
    private Texture2D storyImage;
    private Texture2D storyTop;
    private Texture2D extraTexture1;
    private Texture2D extraTexture2;
    private Texture2D extraTexture3;
    private Texture2D extraTexture4;
    private SpriteFont storyFont;
    private string storyText;
    private AppearingString appearingStory;
    private AnimationFloat secondaryAnimation;
    private AnimationFloat scrollAnimation;
    private Rectangle leftArea;
    private Rectangle rightArea;

    #region Constructors

    public StoryScreen(IMenuEntriesLayouter layouter)
            : base(layouter)
    {
        // 0x88 is 136 and 0x47b is 1147, so the two 136 × 280 areas start at x 0 and x 1147, both
        // at y 130.
        this.leftArea = new Rectangle(0, 130, 0x88, 280);
        this.rightArea = new Rectangle(0x47b, 130, 0x88, 280);
    }

    #endregion Constructors

    #region Methods

    public override void LoadContent()
    {
        base.LoadContent();
        this.storyImage = this.Content.Load<Texture2D>("textures/backgrounds/storyImage");
        this.storyTop = this.Content.Load<Texture2D>("textures/backgrounds/storyTop");
        // Moves the image's x from 225 to −400 and back; since Update feeds it milliseconds, the
        // 0x4e20 (20000) duration makes one leg last about 20 seconds.
        this.scrollAnimation = new AnimationFloat(225f, -400f, 0x4e20) {
            PlayingMode = Animation.PlayMode.PingPong,
            InterpolationType = Animation.Interpolation.Linear
        };
        this.scrollAnimation.Play();
        this.storyFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_50");
        this.storyText =
            "下面可是一个残酷的世界...\n\n" +
            "罗博迪戈几乎被摧毁...\n\n" +
            "你必须探索矿井，收集\n所有必要的组件，重建之。\n\n" +
            "找到财宝，换来武器！\n\n" +
            "祝你好运！";
        this.appearingStory = new AppearingString(this.storyText, 0.045f);
        this.startEntry = new MenuEntryIcon(
            this.Content.Load<Texture2D>("textures/frontend/menuIcon_Start"),
            this.Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
        // Selecting the start entry runs OnStartSelected, which passes the sender and event data
        // to SaveSelectScreen.BeginGameLoading together with SaveStorage.CurrentSave.
        this.startEntry.Selected += new System.EventHandler<PlayerIndexEventArgs>(OnStartSelected);
        base.MenuEntries.Add(this.startEntry);
    }

    private void OnStartSelected(object sender, PlayerIndexEventArgs e)
    {
        SaveSelectScreen.BeginGameLoading(base.ScreenManager, sender, e, SaveStorage.CurrentSave);
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        // ElapsedGameTime.Milliseconds is only the millisecond component (0–999) of the TimeSpan,
        // so a frame longer than a second advances the scroll by less than its real length.
        this.scrollAnimation.update(gameTime.ElapsedGameTime.Milliseconds);
        this.appearingStory.update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        byte transitionAlpha = base.TransitionAlpha;
        // Putting the transition alpha in all three colour channels at full opacity darkens
        // everything toward black during transitions rather than making it transparent.
        Color color = new Color((int) transitionAlpha, (int) transitionAlpha, (int) transitionAlpha);
        spriteBatch.Begin();
        // Only the x coordinate animates; y stays at 72 and the image keeps its own width and
        // height.
        spriteBatch.ScaledDraw(this.storyImage,
            new Rectangle((int) this.scrollAnimation.GetCurrentValue(), 72,
                this.storyImage.Width, this.storyImage.Height), color);
        spriteBatch.ScaledDraw(this.storyTop, new Rectangle(0, 0, this.storyTop.Width,
            this.storyTop.Height), color);
        float scale = 1f;
        spriteBatch.ScaledDrawString(this.storyFont, this.appearingStory.ResultString,
            new Vector2(600f, 150f), color, 0f,
            Vector2.Zero, scale, SpriteEffects.None, 0f);
        spriteBatch.End();
        // The base menu is drawn after this batch ends, so the start entry appears over the story
        // art.
        base.Draw(gameTime);
    }

    #endregion Methods
}
