/*
 * Shows the closing story once the game is finished, and advances difficulty unlocks along the
 * way. The constructor compares the difficulty of the current save with the highest unlocked
 * difficulty and moves Normal to Hardcore or Hardcore to Ironman, saving progression; it also
 * uploads the death count as a score and grants the end reward. LoadContent reads the unlock flags
 * set by the constructor to build the story text. It also starts a one-shot scroll of the story
 * image and adds a single save-and-quit entry. Update advances the scroll and the text reveal, and
 * Draw renders both, dimmed by the transition alpha.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
internal sealed class EndStoryScreen : MenuScreen
{
    public EndStoryScreen(IMenuEntriesLayouter a_layouter, TreasureHero a_hero) : base(a_layouter)
    {
        this.hero = a_hero;
        // An unlock happens only when the finished run's difficulty equals the highest unlocked
        // one; replaying Normal after Hardcore is already unlocked changes nothing.
        if (TreasureHunt.EDifficulty.Normal.Equals(SaveStorage.CurrentSave.Difficulty) && SaveStorage.TreasureHuntData.EDifficulty == TreasureHunt.EDifficulty.Normal)
        {
            this.unlockedHardcore = true;
            SaveStorage.TreasureHuntData.EDifficulty = TreasureHunt.EDifficulty.Hardcore;
            SaveStorage.SaveProgression();
        }
        else if (TreasureHunt.EDifficulty.Hardcore.Equals(SaveStorage.CurrentSave.Difficulty) && SaveStorage.TreasureHuntData.EDifficulty == TreasureHunt.EDifficulty.Hardcore)
        {
            // Finishing Hardcore while Hardcore is the highest unlocked difficulty opens Ironman
            // and saves that progression at once.
            this.unlockedIronman = true;
            SaveStorage.TreasureHuntData.EDifficulty = TreasureHunt.EDifficulty.Ironman;
            SaveStorage.SaveProgression();
        }
        else if (TreasureHunt.EDifficulty.Ironman.Equals(SaveStorage.CurrentSave.Difficulty))
        {
            // Finishing Ironman unlocks nothing further and only switches LoadContent to the
            // alternate text.
            this.finishedIronman = true;
        }
        // Runs on every construction, after the unlock step; the uploaded value is the hero's
        // death count.
        this.SubmitScore();
        GameServices.GetAchievementManager().GrantEndGameReward();
    }

    /// <summary>
    /// The empty override means cancel input triggers no base handling, so the save-and-quit entry
    /// is the way off this screen.
    /// </summary>
    protected override void OnCancel(PlayerIndex playerIndex)
    {
    }

    private void SubmitScore()
    {
        GameServices.GetCoreService().UploadScore(this.hero.DeathCount());
    }

    public override void LoadContent()
    {
        base.LoadContent();
        this.storyImage = base.Content.Load<Texture2D>("textures/backgrounds/endStoryImage");
        this.storyTop = base.Content.Load<Texture2D>("textures/backgrounds/storyTop");
        this.storyFont = base.Content.Load<SpriteFont>("TreasureHuntFONT_50");
        // Moves the image's Y coordinate from -680 to 70 over 15000 units, played once at a
        // constant rate; Update feeds it elapsed milliseconds.
        this.scrollAnimation = new AnimationFloat(-680f, 70f, 15000);
        this.scrollAnimation.PlayingMode = Base.Animation.PlayMode.Once;
        this.scrollAnimation.InterpolationType = Base.Animation.Interpolation.Linear;
        this.scrollAnimation.Play();
        // This branch depends on flags the constructor already set, so the unlock lines appear
        // only for an unlock made in this same finish.
        if (!this.finishedIronman)
        {
            this.storyText = "使用罗博迪戈我一直\n挖掘到地壳……\n                                                  \n当我终于出来的时候 \n世界已经改变了……\n                                                  \n这是什么 ！！？？！！\n                                                  \n不！！！ \n                                                  \n我必须退回去 ！！\n\n < 查看排行榜！ >";
            if (this.unlockedHardcore)
            {
                this.storyText += "\n< 解锁专家模式！ >";
            }
            if (this.unlockedIronman)
            {
                this.storyText += "\n< 解锁铁人模式！ >";
            }
        }
        else
        {
            this.storyText = "哇……\n                                                  \n了不起！                                                  \n不可思议！                                                  \n你成功了……                                                 \n你是真正的矿井之王！";
        }
        // Update advances the reveal, and Draw shows its ResultString rather than storyText.
        this.appearingStory = new AppearingString(this.storyText, 0.03f);
        // The pad or keyboard halo is chosen once, at load time, from the input mode active at
        // that moment.
        string str = "textures/frontend/menuIconHaloControlsPAD";
        if (InputState.ms_usingKeyboard)
        {
            str = "textures/frontend/menuIconHaloControlsKB";
        }
        MenuEntryIconWithText menuEntryIconWithText = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_SaveAndQuit"), base.Content.Load<Texture2D>(str), "保存并退出\n（你一直可以 \n读取这个存档）", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
        menuEntryIconWithText.TextOnlyIfSelected = true;
        menuEntryIconWithText.FontScale = 1f;
        menuEntryIconWithText.SelectedColor = Color.White;
        // Selecting the entry saves the game and loads the main menu.
        menuEntryIconWithText.Selected += this.OnSaveAndQuitSelected;
        base.MenuEntries.Add(menuEntryIconWithText);
    }

    private void OnSaveAndQuitSelected(object sender, PlayerIndexEventArgs e)
    {
        // Reuses the in-level save path, which also sets the save computer's help text and plays
        // the click sound.
        SaveGameTrigger.SaveGame(new PlayerIndex?(e.PlayerIndex), null, this.hero);
        IMenuEntriesLayouter iMenuEntriesLayouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
        // Replaces the current screens with the two main menu screens behind a loading screen.
        LoadingScreen.Load(base.ScreenManager, false, null, string.Empty, "TreasureHuntFONT_100", new GameScreen[]
        {
            new MainMenuScreen2(),
            new MainMenuScreen(iMenuEntriesLayouter)
        });
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        // ElapsedGameTime.Milliseconds is only the millisecond component of the frame time, in the
        // same units as the 15000 duration.
        this.scrollAnimation.update(gameTime.ElapsedGameTime.Milliseconds);
        this.appearingStory.update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        byte transitionAlpha = base.TransitionAlpha;
        // Equal RGB from the transition alpha gives a grey tint that fades both image and text; at
        // alpha 255 they draw untinted.
        Color color = new Color((int)transitionAlpha, (int)transitionAlpha, (int)transitionAlpha);
        spriteBatch.Begin();
        // Example: at start the image sits at Y -680, above the top edge, and slides down to a
        // resting Y of 70, always at X 225.
        spriteBatch.ScaledDraw(this.storyImage, new Rectangle(225, (int)this.scrollAnimation.GetCurrentValue(), this.storyImage.Width, this.storyImage.Height), color);
        spriteBatch.ScaledDraw(this.storyTop, new Rectangle(0, 0, this.storyTop.Width, this.storyTop.Height), color);
        float scale = 1f;
        spriteBatch.ScaledDrawString(this.storyFont, this.appearingStory.ResultString, new Vector2(600f, 150f), color, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
        spriteBatch.End();
        base.Draw(gameTime);
    }

    private TreasureHero hero;

    /// <summary>
    /// The constructor's if/else-if chain sets at most one of these three flags.
    /// </summary>
    private bool unlockedHardcore = false;

    private bool unlockedIronman = false;

    private bool finishedIronman = false;

    private Texture2D storyImage;

    private Texture2D storyTop;

    private SpriteFont storyFont;

    private string storyText;

    private AppearingString appearingStory;

    private AnimationFloat scrollAnimation;
}
