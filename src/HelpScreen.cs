/*
 * Shows the game's paged help and tutorial popups and decides when each one should appear. Static
 * methods read the hero's tutorial progress (HelpMode) and its per-mode TutorialStates, and some
 * of them advance that progress. They then either push a HelpScreen at once or park a single
 * HelpRequest that ShowPendingHelp later turns into a screen; other static methods only set
 * GameplayScreen.ms_displayGardenHelp for the gameplay screen to act on. An instance is built for
 * one EHelpMode; LoadContent loads that mode's textures and buttons from the m_helpTextureData row
 * indexed by the mode, the Next button steps through the pages and Draw paints the current one.
 * Initialize must run before any mode check, and the static hint counters persist across all
 * screens until ResetCounters.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using TreasureHunt;

/// <summary>
/// Popup menu screen for one EHelpMode. m_pageIndex selects which page of that mode's layout row is
/// drawn, and the menu entries (Next, Close, Close-and-never-show) are chosen once in LoadContent
/// from the mode, the page count and the hero's tutorial state.
/// </summary>
internal sealed class HelpScreen : MenuScreen
{
    /// <summary>
    /// Mouse icons drawn after an "or" in Draw, only while the keyboard is in use and only in three
    /// mode and page cases; they are loaded for every mode regardless.
    /// </summary>
    Texture2D m_mouseScroll;
    Texture2D m_mouseRight;
    Texture2D m_mouseLeft;

    /// <summary>
    /// Position of the "n / total" page counter, shared by all instances; Draw shows the counter
    /// for every mode except NewEquipedWeapon.
    /// </summary>
    static Vector2 m_pageIndexPosition = new Vector2(1100, 600);

    /// <summary>
    /// m_fontText draws the page counter, the Labels text and the "or" hints, and m_fontTitle draws
    /// the Descriptions text; the menu buttons load their own font instance in LoadContent.
    /// </summary>
    SpriteFont m_fontText;
    SpriteFont m_fontButton;
    SpriteFont m_fontTitle;

    /// <summary>
    /// Accessors over the instance state; the rest of the class goes through them rather than the
    /// fields. SetPageIndex does no range check, and Draw indexes every per-page array with the
    /// page index, so the value must stay below the length of the mode's Titles array.
    /// </summary>
    public EHelpMode GetMode() { return m_helpMode; }

    public void SetMode(EHelpMode helpMode) { m_helpMode = helpMode; }

    /// <summary>
    /// Returns the hero passed to the constructor; LoadContent reads this mode's TutorialStates
    /// entry through it and OnContinueNeverSelected writes to it.
    /// </summary>
    public TreasureHero GetSaveData() { return m_gameInfo; }

    public void SetSaveData(TreasureHero gameInfo) { m_gameInfo = gameInfo; }

    public int GetPageIndex() { return m_pageIndex; }

    public void SetPageIndex(int pageIndex) { m_pageIndex = pageIndex; }

    EHelpMode m_helpMode;
    /// <summary>
    /// Zero-based page of the current mode. It starts at 0, and within this class only
    /// OnNextEntrySelected moves it, always forward by one.
    /// </summary>
    int m_pageIndex = 0;
    /// <summary>
    /// Milliseconds left during which the menu entries are neither drawn nor selectable. The
    /// constructor sets it to sframes (1500) for modes from Death through VisitTipMan and to 0 for
    /// all others, and Update counts it down.
    /// </summary>
    int m_frames;
    TreasureHero m_gameInfo;

    /// <summary>
    /// Background texture for each page, one per Titles entry, so its length is the page count used
    /// by the Next button and the page counter.
    /// </summary>
    Texture2D[] m_texture;
    /// <summary>
    /// Optional hint image for each page, loaded from Hints; null entries stay null and Draw skips
    /// them.
    /// </summary>
    Texture2D[] m_optionalScreenShot;
    /// <summary>
    /// For each page, a list of extra images loaded from Lines, mostly button icons; null slots are
    /// skipped in Draw.
    /// </summary>
    Texture2D[][] m_optionalScreenShotExtra;
    /// <summary>
    /// Reused builder for the page counter text, with capacity 100 and maximum 150 characters; Draw
    /// clears and refills it on every frame instead of allocating a new string.
    /// </summary>
    StringBuilder m_helpPageIndex = new StringBuilder(100, 150);

    /// <summary>
    /// Per-mode flag indexed by (int)EHelpMode and filled by InitTableOfHelpMode. When the flag is
    /// true, ShowHelpScreen defers the mode through ms_pendingHelpRequest instead of pushing a
    /// screen at once.
    /// </summary>
    static bool[] ms_perModeData;

    /// <summary>
    /// Builds a popup for one mode with 0.1 s transitions in both directions. The page always
    /// starts at 0, and the Next-button test in LoadContent relies on that.
    /// </summary>
    public HelpScreen(IMenuEntriesLayouter layout, TreasureHero gameInfo, EHelpMode helpMode)
        : base(layout)
    {
        IsPopup = true;

        TransitionOnTime = TimeSpan.FromSeconds(0.1);
        TransitionOffTime = TimeSpan.FromSeconds(0.1);

        m_gameInfo = gameInfo;
        m_helpMode = helpMode;
        m_pageIndex = 0;

        // Relies on enum order: every mode whose value lies between Death and VisitTipMan
        // inclusive gets the input delay, not only those two.
        bool isExtra = GetMode() >= EHelpMode.Death && GetMode() <= EHelpMode.VisitTipMan;
        m_frames = isExtra ? sframes : 0;

        // Tutorial modes up to and including HelpMate play one sound effect when the screen is
        // built; every later mode plays the other one.
        if (helpMode <= EHelpMode.HelpMate)
        {
            GameAudio.Instance.PlaySoundEffect(73);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(74);
        }
    }

    /// <summary>
    /// Maps a small index to a mode for GetPageMode. Indices 0 to 2 give Tuto_1_PreShop, 3 gives
    /// Tuto_8_Portal and 4 gives Death; any other index throws IndexOutOfRangeException.
    /// </summary>
    static EHelpMode[] ms_eHelpModeByIndex = new EHelpMode[]{ EHelpMode.Tuto_1_PreShop,
                                                    EHelpMode.Tuto_1_PreShop,
                                                    EHelpMode.Tuto_1_PreShop,
                                                    EHelpMode.Tuto_8_Portal,
                                                    EHelpMode.Death};
    /// <summary>
    /// Set true when a help screen closes through OnContinueSelected. IsSelectPressed clears it
    /// whenever no select input is down, so within this class it stays true only until the select
    /// key or button is released.
    /// </summary>
    public static bool closedByPlayer = false;
    /// <summary>
    /// Counters and thresholds for the timed hints. Each counter counts qualifying calls to its
    /// update method, not elapsed time, and is static, so the count survives across screens until
    /// ResetCounters or a firing hint zeroes it.
    /// </summary>
    static int ms_bestWeaponFrames = 0;
    /// <summary>
    /// Multiplied by (active slot - 1) in UpdateTimedHelp; for example, active slot 3 gives a
    /// threshold of 2 * 300 = 600 qualifying calls.
    /// </summary>
    static int ms_bestWeaponDelay = 300;

    static int ms_newWeaponTypeFrames = 0;
    /// <summary>
    /// The VisitTipMan hint fires again after every 1000 qualifying calls.
    /// </summary>
    static int ms_newWeaponTypeDelay = 1000;

    static int ms_badBeltFrames = 0;
    /// <summary>
    /// The BadBelt hint needs only 5 counted calls before it can fire.
    /// </summary>
    static int ms_badBeltDelay = 5;

    /// <summary>
    /// Input delay in milliseconds, given to m_frames for the Death-to-VisitTipMan range of modes.
    /// </summary>
    static int sframes = 1500;
    /// <summary>
    /// Holds at most one deferred help request. ShowHelpScreen only fills the slot when it is
    /// empty, so a second deferred mode is dropped until ShowPendingHelp clears the slot or
    /// SetPendingRequest replaces its contents.
    /// </summary>
    static HelpRequest ms_pendingHelpRequest = null;

    /// <summary>
    /// Must run once before IsModeEnabled or ShowHelpScreen, which index ms_perModeData and throw
    /// NullReferenceException while it is still null.
    /// </summary>
    public static void Initialize()
    {
        InitTableOfHelpMode();
    }

    static void InitTableOfHelpMode()
    {
        // Thirty flags, one for each mode index from 0 to 29. Indices 13 to 16, 21 to 24 and 29
        // are true, so those modes are deferred; all others show immediately.
        ms_perModeData = new bool[]
                            { false, false, false, false, false, false, false, false, false, false, false,
                              false, false, true, true, true, true, false, false, false, false, true, true,
                              true, true, false, false, false, false, true};
    }

    /// <summary>
    /// Returns the deferral flag for a mode; a mode whose integer value is 30 or more throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static bool IsModeEnabled(EHelpMode helpMode)
    {
        return ms_perModeData[(int)helpMode];
    }

    /// <summary>
    /// Zeroes all three hint counters, so every timed hint waits its full delay again.
    /// </summary>
    public static void ResetCounters()
    {
        ms_bestWeaponFrames = 0;
        ms_newWeaponTypeFrames = 0;
        ms_badBeltFrames = 0;
    }

    /// <summary>
    /// i must be from 0 to 4, the length of ms_eHelpModeByIndex.
    /// </summary>
    public static EHelpMode GetPageMode(int i)
    {
        return ms_eHelpModeByIndex[i];
    }

    /// <summary>
    /// At or before Tuto_1_PreShop it offers the jump page. If progress sits exactly on
    /// Tuto_0_Jump, it also hides the first tutorial hint tile layer and advances once, so a hero
    /// already at Tuto_1_PreShop sees the page again but is not advanced. At Tuto_9_Garden or later
    /// it offers HelpMate, and the states in between show nothing. "Offers" means ShowHelpScreen
    /// may still skip the page when its state is Never.
    /// </summary>
    public static void TryShowStartHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() <= EHelpMode.Tuto_1_PreShop)
        {
            ShowHelpScreen(screenManager, playerIndex, gameInfo, EHelpMode.Tuto_0_Jump);

            if (gameInfo.HelpMode() == EHelpMode.Tuto_0_Jump)
            {
                gameInfo.CurrentLevel().HideLayer(TileKind.TutorialHint1);
                gameInfo.AdvanceHelp();
            }
        }
        else if (gameInfo.HelpMode() >= EHelpMode.Tuto_9_Garden)
        {
            ShowHelpScreen(screenManager, playerIndex, gameInfo, EHelpMode.HelpMate);
        }
    }

    /// <summary>
    /// Called with the menu the player just acted on, and does nothing from HelpMate onward. The
    /// first test closes a finished step when the matching menu is used: jump with Shop, post-save
    /// with Storage, post-safe with Inventory. The second test runs on the possibly advanced
    /// progress, so if that advance lands on the matching pre-step state, the same call also shows
    /// its page.
    /// </summary>
    public static void TryShowTutorialAfterAction(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo, MenuKind res)
    {
        if (gameInfo.HelpMode() < EHelpMode.HelpMate)
        {
            if ((gameInfo.HelpMode() == EHelpMode.Tuto_0_Jump && res == MenuKind.Shop)
                || (gameInfo.HelpMode() == EHelpMode.Tuto_3_PostSave && res == MenuKind.Storage)
                || (gameInfo.HelpMode() == EHelpMode.Tuto_5_PostSafe && res == MenuKind.Inventory))
            {
                gameInfo.AdvanceHelp();
            }

            // Pre-step states paired with the menu that teaches them: pre-shop with Shop, pre-safe
            // with Storage and pre-inventory with Inventory. The page is chosen from the current
            // progress value itself.
            if ((gameInfo.HelpMode() == EHelpMode.Tuto_1_PreShop && res == MenuKind.Shop)
                || (gameInfo.HelpMode() == EHelpMode.Tuto_4_PreSafe && res == MenuKind.Storage)
                || (gameInfo.HelpMode() == EHelpMode.Tuto_6_PreInventory && res == MenuKind.Inventory))
            {
                ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
            }
        }
    }

    /// <summary>
    /// Offers the portal page only while progress sits on Tuto_8_Portal. It never advances;
    /// CompletePortalTutorial does that.
    /// </summary>
    public static void TryShowPortalHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_8_Portal)
        {
            ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
        }
    }

    /// <summary>
    /// From Tuto_1_PreShop it advances first, offers the page for the state it lands on, then hides
    /// the second hint tile layer.
    /// </summary>
    public static void TryShowShopHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_1_PreShop)
        {
            gameInfo.AdvanceHelp();
            ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
            gameInfo.CurrentLevel().HideLayer(TileKind.TutorialHint2);
        }

        // Runs whether or not the tutorial branch did, so every call restarts the BadBelt hint
        // delay from zero.
        ms_badBeltFrames = 0;
    }

    /// <summary>
    /// Advances onto the state whose page is offered, then advances again so progress moves past
    /// it. The mode is passed by value, so the second advance does not change what the screen or a
    /// deferred request shows.
    /// </summary>
    public static void TryShowPostShopHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_2_PostShop)
        {
            gameInfo.AdvanceHelp();
            ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
            gameInfo.AdvanceHelp();
            gameInfo.CurrentLevel().HideLayer(TileKind.TutorialHint3);
        }
    }

    /// <summary>
    /// Same advance, offer, advance pattern as TryShowPostShopHelp for the safe step, without
    /// hiding any tile layer.
    /// </summary>
    public static void TryShowSafeHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_4_PreSafe)
        {
            gameInfo.AdvanceHelp();
            ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
            gameInfo.AdvanceHelp();
        }
    }

    /// <summary>
    /// In the pre-inventory step it behaves like TryShowPostShopHelp and hides the fourth hint
    /// layer. Otherwise, if the hero has no gun of obj's item kind, it only flags NewEquipedWeapon
    /// for the gameplay screen to show; nothing is pushed here.
    /// </summary>
    public static void TryShowInventoryHelp(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo, IBuildable obj)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_6_PreInventory)
        {
            gameInfo.AdvanceHelp();
            ShowHelpScreen(screenManager, playerIndex, gameInfo, gameInfo.HelpMode());
            gameInfo.AdvanceHelp();
            gameInfo.CurrentLevel().HideLayer(TileKind.TutorialHint4);
        }
        else
        {
            ItemKind itemType = obj.GetState();

            if (!gameInfo.HasGun(itemType))
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.NewEquipedWeapon;
            }
        }
    }

    /// <summary>
    /// Advances twice from Tuto_8_Portal without showing anything; any other state is left
    /// unchanged.
    /// </summary>
    public static void CompletePortalTutorial(ScreenManager screenManager, PlayerIndex? playerIndex, TreasureHero gameInfo)
    {
        if (gameInfo.HelpMode() == EHelpMode.Tuto_8_Portal)
        {
            gameInfo.AdvanceHelp();
            gameInfo.AdvanceHelp();
        }
    }

    /// <summary>
    /// Each call in which a hint's state is On and TileIndex is above 1 counts one step toward that
    /// hint. When the count reaches the hint's threshold, the method writes the mode into
    /// GameplayScreen.ms_displayGardenHelp and restarts the counter; a later hint in the same call
    /// overwrites an earlier one.
    /// </summary>
    public static void UpdateTimedHelp(TreasureHero gameInfo)
    {
        if (gameInfo.TutorialStates()[(int)EHelpMode.VisitedNBlocks] == TutorialStatus.On && gameInfo.TileIndex() > 1)
        {
            // Returning here also skips the VisitTipMan check below for this call.
            if (HomeLevel.GetActiveSlot() == -1)
                return;

            // Increments, then compares. With active slot 3 and a delay of 300, the hint fires on
            // the 600th qualifying call; slot 1 gives threshold 0 and slot 0 gives -300, so both
            // fire on every qualifying call.
            if (++ms_bestWeaponFrames >= (HomeLevel.GetActiveSlot() - 1) * ms_bestWeaponDelay)
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.VisitedNBlocks;
                ms_bestWeaponFrames = 0;
            }
        }

        // Independent of the first hint, with its own counter and a fixed threshold of 1000.
        if (gameInfo.TutorialStates()[(int)EHelpMode.VisitTipMan] == TutorialStatus.On && gameInfo.TileIndex() > 1)
        {
            if (++ms_newWeaponTypeFrames >= ms_newWeaponTypeDelay)
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.VisitTipMan;
                ms_newWeaponTypeFrames = 0;
            }
        }
    }

    public static void UpdateBadBeltHelp(TreasureHero gameInfo)
    {
        // The counter moves only while BadBelt is On.
        if (gameInfo.TutorialStates()[(int)EHelpMode.BadBelt] == TutorialStatus.On)
        {
            // The increment is the first operand, so it runs even when the tile or difficulty
            // tests fail. The counter therefore keeps rising past 5, and the hint fires on the
            // first call in which TileIndex is above 2 and Difficulty is below SlotCount.
            if (++ms_badBeltFrames >= ms_badBeltDelay && gameInfo.TileIndex() > 2 && gameInfo.Difficulty() < gameInfo.SlotCount())
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.BadBelt;
                ms_badBeltFrames = 0;
            }
        }
    }

    /// <summary>
    /// Turns the deferred request into a screen on the ScreenManager and player it stored, using
    /// the same grid layout as ShowHelpScreen, then clears the slot so the next deferred mode can
    /// be queued. Does nothing when no request is waiting.
    /// </summary>
    public static void ShowPendingHelp()
    {
        if (ms_pendingHelpRequest != null)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter(3, 100 + 95 + 80, 100 + 95 + 80, LayoutConstants.YesNoCancelPopup1);
            // Uses the manager, hero, mode and player captured when the request was made, not
            // current values.
            ms_pendingHelpRequest.Screens.AddScreen(new HelpScreen(layouter, ms_pendingHelpRequest.Hero, ms_pendingHelpRequest.Help), ms_pendingHelpRequest.ControllingPlayer);
            ms_pendingHelpRequest = null;
        }
    }

    /// <summary>
    /// Does nothing for a mode whose state is Never; Off and On both pass. Deferred modes, those
    /// for which IsModeEnabled is true, are parked only if no other request is waiting and are
    /// otherwise dropped; all other modes are pushed at once.
    /// </summary>
    public static void ShowHelpScreen(
        ScreenManager screenManager,
        PlayerIndex? playerIndex,
        TreasureHero gameInfo,
        EHelpMode helpMode)
    {
        if (gameInfo.TutorialStates()[(int)helpMode] != TutorialStatus.Never)
        {
            if (IsModeEnabled(helpMode))
            {
                if (ms_pendingHelpRequest == null)
                {
                    ms_pendingHelpRequest = new HelpRequest(screenManager, playerIndex, gameInfo, helpMode);
                }
            }
            else
            {
                // 100 + 95 + 80 = 275 for both numeric arguments; ShowPendingHelp builds an
                // identical layout.
                IMenuEntriesLayouter layouter = new GridMenuLayouter(3, 100 + 95 + 80, 100 + 95 + 80, LayoutConstants.YesNoCancelPopup1);
                screenManager.AddScreen(new HelpScreen(layouter, gameInfo, helpMode), playerIndex);
            }
        }
    }

    /// <summary>
    /// Resets a hero's tutorial states in place: entries 0 to 10 become Off and 11 to 29 become On,
    /// so the array must hold at least 30 entries.
    /// </summary>
    public static void SetTutorialFlags(ref TutorialStatus[] tabWeaponSlots)
    {
        for (int i = 0; i <= 10; i++)
        {
            tabWeaponSlots[i] = TutorialStatus.Off;
        }

        for (int i = 11; i <= 29; i++)
        {
            tabWeaponSlots[i] = TutorialStatus.On;
        }
    }

    /// <summary>
    /// Starts from the SetTutorialFlags layout and turns each On entry into Never. The result is 0
    /// to 10 Off and 11 to 29 Never, so ShowHelpScreen skips those modes from then on.
    /// </summary>
    public static void MarkTutorialsSeen(ref TutorialStatus[] tabWeaponSlots)
    {
        SetTutorialFlags(ref tabWeaponSlots);

        for (int i = 0; i < 30; i++)
        {
            if (tabWeaponSlots[i] == TutorialStatus.On)
                tabWeaponSlots[i] = TutorialStatus.Never;
        }
    }

    /// <summary>
    /// Summarises the first 30 states and ignores Off entries. It returns Both when at least one
    /// entry is On and one is Never, On when only On entries appear, and Never otherwise, including
    /// an all-Off array. After SetTutorialFlags the result is On; after MarkTutorialsSeen it is
    /// Never.
    /// </summary>
    public static TutorialProgress GetTutorialProgress(TutorialStatus[] tabWeaponSlots)
    {
        bool isOneOn = false;
        bool isOneNever = false;

        for (int i = 0; i < 30; i++)
        {
            if (tabWeaponSlots[i] != TutorialStatus.Off)
            {
                isOneOn    |= (tabWeaponSlots[i] == TutorialStatus.On);
                isOneNever |= (tabWeaponSlots[i] == TutorialStatus.Never);
            }
        }

        if (isOneNever && isOneOn)
            return TutorialProgress.Both;

        if (isOneOn)
            return TutorialProgress.On;

        return TutorialProgress.Never;
    }

    /// <summary>
    /// Returns true if the key at index 5 of KeyBindings.Keys, the extra key (unless it is
    /// Keys.None), or gamepad A or X is down. Only the false path has a side effect: it clears
    /// closedByPlayer, so callers that poll this see the flag reset once every select input is
    /// released.
    /// </summary>
    public static bool IsSelectPressed(KeyboardState keyboardState, GamePadState gamePadState, Keys extraKey)
    {
        if (!keyboardState.IsKeyDown(KeyBindings.Keys[5]))
        {
            if (extraKey == Keys.None || !keyboardState.IsKeyDown(extraKey))
            {
                if (gamePadState.Buttons.A != ButtonState.Pressed && gamePadState.Buttons.X != ButtonState.Pressed)
                {
                    closedByPlayer = false;
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Compares a found item with the hero's gun of the same item kind. Having no such gun flags
    /// NewWeaponType; strictly higher damage flags BestWeapon; equal or lower damage sets nothing.
    /// </summary>
    public static void ShowWeaponHelp(TreasureHero gameInfo, IBuildable obj)
    {
        ItemKind itemType = obj.GetState();

        if (!gameInfo.HasGun(itemType))
        {
            GameplayScreen.ms_displayGardenHelp = EHelpMode.NewWeaponType;
        }
        else
        {
            if (obj.GetDamage() > gameInfo.GetGun(itemType).GetFirearm().GetDamage())
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.BestWeapon;
            }
        }
    }

    /// <summary>
    /// Replaces any waiting request outright, whereas ShowHelpScreen keeps the first one; passing
    /// null cancels the waiting request.
    /// </summary>
    public static void SetPendingRequest(HelpRequest request)
    {
        ms_pendingHelpRequest = request;
    }

    /// <summary>
    /// Adds nothing to base input handling; selection is gated in OnSelectEntry and cancel in
    /// OnCancel.
    /// </summary>
    public override void HandleInput(Base.InputState input)
    {
        base.HandleInput(input);
    }

    /// <summary>
    /// Loads the fonts and every page's textures for the current mode up front, then adds up to
    /// three menu entries in a fixed order: Next, Close, then Close-and-never-show. It reads
    /// m_helpMode, m_pageIndex and the hero, so it depends on the values the constructor set.
    /// </summary>
    public override void LoadContent()
    {
        base.LoadContent();

        m_fontButton = Content.Load<SpriteFont>("TreasureHuntFONT_33");
        m_fontText = Content.Load<SpriteFont>("TreasureHuntFONT_50");
        m_fontTitle = Content.Load<SpriteFont>("TreasureHuntFONT_100");

        // The number of background paths fixes the page count, and one texture is loaded per page.
        string[] texturePath = m_helpTextureData[(int)m_helpMode].Titles;

        m_texture = new Texture2D[texturePath.Length];
        for (int ind = 0; ind < texturePath.Length; ind++)
        {
            m_texture[ind] = Content.Load<Texture2D>(m_helpTextureData[(int)m_helpMode].Titles[ind]);
        }

        string[] optionalScreenShot = m_helpTextureData[(int)m_helpMode].Hints;

        m_optionalScreenShot = new Texture2D[optionalScreenShot.Length];
        // A null hint path leaves a null slot, which Draw skips instead of drawing.
        for (int ind = 0; ind < optionalScreenShot.Length; ind++)
        {
            if (optionalScreenShot[ind] != null)
            {
                m_optionalScreenShot[ind] = Content.Load<Texture2D>(optionalScreenShot[ind]);
            }
            else
            {
                m_optionalScreenShot[ind] = null;
            }
        }

        string[][] optionalScreenShotExtra = m_helpTextureData[(int)m_helpMode].Lines;

        // Each page's inner image array gets the same length as its Lines entry, and null paths
        // are kept as null slots.
        m_optionalScreenShotExtra = new Texture2D[m_helpTextureData[(int)m_helpMode].Lines.Length][];

        for (int i = 0; i < optionalScreenShotExtra.Length; i++)
        {
            m_optionalScreenShotExtra[i] = new Texture2D[optionalScreenShotExtra[i].Length];

            if (optionalScreenShotExtra[i] != null)
            {
                for (int ind = 0; ind < optionalScreenShotExtra[i].Length; ind++)
                {
                    if (optionalScreenShotExtra[i][ind] != null)
                    {
                        m_optionalScreenShotExtra[i][ind] = Content.Load<Texture2D>(optionalScreenShotExtra[i][ind]);
                    }
                    else
                    {
                        m_optionalScreenShotExtra[i][ind] = null;
                    }
                }
            }
        }

        // Loaded for every mode, although Draw uses them only in three keyboard cases.
        m_mouseScroll = Content.Load<Texture2D>("textures/frontend/inputButtons/MouseScroll");
        m_mouseRight  = Content.Load<Texture2D>("textures/frontend/inputButtons/MouseRight");
        m_mouseLeft   = Content.Load<Texture2D>("textures/frontend/inputButtons/MouseLeft");

        // Next appears for every tutorial mode before HelpMate, even single-page ones, where
        // selecting it closes the screen. For other modes the page index is still 0 here, so Next
        // appears only when the mode has more than one page; for example, a three-page mode gets
        // Next and a one-page mode does not.
        if ((GetMode() >= EHelpMode.Tuto_0_Jump && GetMode() < EHelpMode.HelpMate) || GetPageIndex() < m_helpTextureData[(int)m_helpMode].Titles.Length - 1)
        {
            MenuEntryIconWithText menuButtonNext = new MenuEntryIconWithText(
                    this.Content.Load<Texture2D>("textures/frontend/helpIconNext"),
                    this.Content.Load<Texture2D>("textures/frontend/helpIconHalo"),
                    "",
                    this.Content.Load<SpriteFont>("TreasureHuntFONT_33"),
                    LayoutConstants.OptionsHeading2);
            menuButtonNext.TextOnlyIfSelected = true;
            menuButtonNext.FontScale = 1.00f;
            menuButtonNext.SelectedColor = Color.White;
            menuButtonNext.Selected += OnNextEntrySelected;
            this.MenuEntries.Add(menuButtonNext);
        }

        // HelpMate is the only mode that gets a plain close entry.
        if (GetMode() == EHelpMode.HelpMate)
        {
            MenuEntryIconWithText menuButtonContinue = new MenuEntryIconWithText(
                    this.Content.Load<Texture2D>("textures/frontend/helpIconClose"),
                    this.Content.Load<Texture2D>("textures/frontend/helpIconHalo"),
                    "关闭",
                    this.Content.Load<SpriteFont>("TreasureHuntFONT_33"),
                    LayoutConstants.OptionsHeading2);
            menuButtonContinue.TextOnlyIfSelected = true;
            menuButtonContinue.FontScale = 1.00f;
            menuButtonContinue.SelectedColor = Color.White;
            menuButtonContinue.Selected += OnContinueSelected;
            this.MenuEntries.Add(menuButtonContinue);
        }

        // The close-and-never-show entry appears only while this mode's state is On, so a mode in
        // the Off state can be closed but not silenced.
        if (GetSaveData().TutorialStates()[(int)GetMode()] == TutorialStatus.On)
        {
            MenuEntryIconWithText menuButtonContinue = new MenuEntryIconWithText(
                    this.Content.Load<Texture2D>("textures/frontend/helpIconKill"),
                    this.Content.Load<Texture2D>("textures/frontend/helpIconHalo"),
                    "关闭并\n永不显示",
                    this.Content.Load<SpriteFont>("TreasureHuntFONT_33"),
                    LayoutConstants.OptionsHeading2);
            menuButtonContinue.TextOnlyIfSelected = true;
            menuButtonContinue.FontScale = 1.00f;
            menuButtonContinue.SelectedColor = Color.White;
            menuButtonContinue.Selected += OnContinueNeverSelected;
            this.MenuEntries.Add(menuButtonContinue);
        }
    }

    /// <summary>
    /// Back or cancel is ignored in tutorial modes from Tuto_0_Jump up to, but not including,
    /// HelpMate, so those pages close only through their menu entries.
    /// </summary>
    protected override void OnCancel(PlayerIndex playerIndex)
    {
        if (GetMode() >= EHelpMode.Tuto_0_Jump && GetMode() < EHelpMode.HelpMate)
            return;

        base.OnCancel(playerIndex);
    }

    /// <summary>
    /// Ignores every entry until the m_frames delay has run out, matching Draw, which hides the
    /// entries for the same period.
    /// </summary>
    protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
    {
        if (m_frames > 0)
            return;

        base.OnSelectEntry(entryIndex, playerIndex);
    }

    /// <summary>
    /// Moves to the next page, or on the last page behaves exactly like the close entry. With 3
    /// pages, successive selections go from page 0 to 1, from 1 to 2, then close.
    /// </summary>
    void OnNextEntrySelected(object sender, PlayerIndexEventArgs e)
    {
        if (GetPageIndex() < m_helpTextureData[(int)m_helpMode].Titles.Length - 1)
        {
            SetPageIndex(GetPageIndex() + 1);
        }
        else
        {
            OnContinueSelected(sender, e);
        }
    }

    /// <summary>
    /// Marks the close as player-driven, exits, and for the three post-step tutorials (PostShop,
    /// PostSafe, PostInventory) also asks the inventory screen to exit through its static flag.
    /// </summary>
    void OnContinueSelected(object sender, PlayerIndexEventArgs e)
    {
        closedByPlayer = true;

        ExitScreen();

        if (GetMode() < EHelpMode.HelpMate)
        {
            if (GetMode() == EHelpMode.Tuto_2_PostShop || GetMode() == EHelpMode.Tuto_5_PostSafe || GetMode() == EHelpMode.Tuto_7_PostInventory)
            {
                InventoryScreen.exitRequested = true;
            }
        }
    }

    void OnContinueNeverSelected(object sender, PlayerIndexEventArgs e)
    {
        // Writes Never into the hero's state for this mode before closing, so later ShowHelpScreen
        // calls skip the mode.
        GetSaveData().TutorialStates()[(int)GetMode()] = TutorialStatus.Never;

        OnContinueSelected(sender, e);
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        if (m_frames > 0)
        {
            // Subtracts the millisecond part of the elapsed frame time; 1500 ms runs out after 94
            // frames of 16 ms. The value may go below zero, which both OnSelectEntry and Draw
            // treat as finished.
            m_frames -= gameTime.ElapsedGameTime.Milliseconds;
        }
    }

    /// <summary>
    /// Draws the current page in one sprite batch: the background, the optional hint image, the
    /// extra images, the two text blocks, the page counter and, in three keyboard cases, an "or"
    /// with a mouse icon. The menu entries come from base.Draw after the batch ends, and the
    /// transition fade runs last.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

        spriteBatch.Begin();

        // Copies a viewport-sized region from the texture's top-left corner to the screen origin
        // at full brightness.
        spriteBatch.Draw(m_texture[GetPageIndex()], Vector2.Zero, new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height), Color.White);

        // The position is read for every page, even one without a hint image, so HintPositions
        // needs an entry for each page.
        Vector2 optionalSSPosition = m_helpTextureData[(int)m_helpMode].HintPositions[GetPageIndex()];

        if (m_optionalScreenShot[GetPageIndex()] != null)
        {
            spriteBatch.Draw(m_optionalScreenShot[GetPageIndex()], optionalSSPosition,
                            new Rectangle(0, 0, m_optionalScreenShot[GetPageIndex()].Width, m_optionalScreenShot[GetPageIndex()].Height), Color.White);
        }

        // The loop length comes from LinePositions, while the images come from the loaded Lines
        // array, so each page's Lines entry must be at least as long as its LinePositions entry.
        for (int i = 0; i < m_helpTextureData[(int)m_helpMode].LinePositions[GetPageIndex()].Length; i++)
        {
            Vector2 optionalSSPositionN = m_helpTextureData[(int)m_helpMode].LinePositions[GetPageIndex()][i];

            if (m_optionalScreenShotExtra[GetPageIndex()][i] != null)
            {
                spriteBatch.Draw(m_optionalScreenShotExtra[GetPageIndex()][i], optionalSSPositionN,
                                new Rectangle(0, 0, m_optionalScreenShotExtra[GetPageIndex()][i].Width, m_optionalScreenShotExtra[GetPageIndex()][i].Height), Color.White);
            }
        }

        // Descriptions use the title font and Labels the text font, both at layer depth 0.5 with
        // no scaling or rotation.
        spriteBatch.DrawString(
            m_fontTitle,
            m_helpTextureData[(int)m_helpMode].Descriptions[GetPageIndex()],
            m_helpTextureData[(int)m_helpMode].DescriptionPositions[GetPageIndex()],
            Color.White,
            0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

        spriteBatch.DrawString(
            m_fontText,
            m_helpTextureData[(int)m_helpMode].Labels[GetPageIndex()],
            m_helpTextureData[(int)m_helpMode].LabelPositions[GetPageIndex()],
            Color.White,
            0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

        // NewEquipedWeapon pages show no counter.
        if (m_helpMode != EHelpMode.NewEquipedWeapon)
        {
            // Clears and refills the reused builder as the one-based page, a slash and the page
            // count; page index 1 of a three-page mode gives "2 / 3".
            m_helpPageIndex.Length = 0;
            m_helpPageIndex.Concat(GetPageIndex() + 1);
            m_helpPageIndex.Append(" / ");
            m_helpPageIndex.Concat(m_helpTextureData[(int)m_helpMode].Titles.Length);

            spriteBatch.DrawString(
                m_fontText,
                m_helpPageIndex,
                m_pageIndexPosition,
                Color.White,
                0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
        }

        // With the keyboard in use, puts an "or" and the scroll-wheel icon beside the row of
        // button icons.
        if (m_helpMode == EHelpMode.NewEquipedWeapon && InputState.ms_usingKeyboard)
        {
            spriteBatch.DrawString(
                m_fontText,
                "or",
                new Vector2(715, 445),
                Color.White,
                0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

            spriteBatch.Draw(
                m_mouseScroll,
                new Vector2(745, 446),
                new Rectangle(0, 0, m_mouseScroll.Width, m_mouseScroll.Height), Color.White);
        }

        // Same "or" plus icon pattern for the right mouse button, on the third page of the jump
        // tutorial only.
        if (m_helpMode == EHelpMode.Tuto_0_Jump && InputState.ms_usingKeyboard && GetPageIndex() == 2)
        {
            spriteBatch.DrawString(
                m_fontText,
                "or",
                        new Vector2(340, 445),
                Color.White,
                0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

            spriteBatch.Draw(
                m_mouseRight,
                        new Vector2(370, 446),
                new Rectangle(0, 0, m_mouseRight.Width, m_mouseRight.Height), Color.White);
        }

        // Same pattern for the left mouse button on the first page of the post-inventory tutorial.
        if (m_helpMode == EHelpMode.Tuto_7_PostInventory && InputState.ms_usingKeyboard && GetPageIndex() == 0)
        {
            spriteBatch.DrawString(
                m_fontText,
                "or",
                        new Vector2(520, 446),
                Color.White,
                0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

            // 520 + 50 = 570 and 847 - 401 = 446, the same icon row height as the other mouse
            // hints.
            spriteBatch.Draw(
                m_mouseLeft,
                        new Vector2(520 + 50, 847 - 401),
                new Rectangle(0, 0, m_mouseLeft.Width, m_mouseLeft.Height), Color.White);
        }

        spriteBatch.End();

        // Menu entries are drawn only once the input delay is over, in a separate pass after End.
        if (m_frames <= 0)
        {
            base.Draw(gameTime);
        }

        // While a transition is under way, the back buffer is faded by 255 - TransitionAlpha.
        if (TransitionPosition > 0)
        {
            ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }

    #region TablesDesData

    /// <summary>
    /// One layout per help mode, indexed by (int)EHelpMode, thirty rows in mode order. Each row
    /// holds parallel per-page arrays: background paths (Titles, whose length is the page count),
    /// two text blocks with their positions, an optional hint image with its position, and for each
    /// page a list of extra image paths, mostly GetButtonTexturePath icons, with their positions.
    /// new string[1] means a single null slot, so nothing is drawn there. The field initializer
    /// runs for each new HelpScreen, so icons follow the icon set active then. An offset such as
    /// (90, 320) + (39, 169) = (129, 489) places an icon relative to the hint image drawn at (90,
    /// 320).
    /// </summary>
    TextLayout[] m_helpTextureData = new TextLayout[]
    {
        new TextLayout(new string[] {
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault"
                                    },
            new string[] {
                                        "欢迎",
                                        "跳跃"
                                    },
            new Vector2[] {
                                        new Vector2(190, 280),
                                        new Vector2(190, 280)
                                    },
            new string[] {
                                        "我是智者。\n\n我要教你\n在矿井生存\n的基本技能…",
                                        "你的靴子 \n可以连跳5次。\n\n跳跃方法是"
                                    },
            new Vector2[] {
                                        new Vector2(190, 360),
                                        new Vector2(170, 360)
                                    },
            new string[] {
                                        "textures/backgrounds/Help/ExtraMines",
                                        "textures/backgrounds/Help/ExtraJumps"
                                    },
            new Vector2[] {
                                        new Vector2(525, 100),
                                        new Vector2(655, 115)
                                    },
            new string[][] {
                                        new string[1],
                                        new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.JUMP) }
                                    },
            new Vector2[][] {
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(302, 446) }
                                    }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(340, 465) },
            new string[] { "欢迎光临本店。\n在这里，你可以出售和购买物品。\n\n使用左，右，上，下，\n浏览界面。" },
            new Vector2[] { new Vector2(340, 285) },
            new string[1],
            new Vector2[] { new Vector2(129, 329) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(158, 522) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { "好！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你会看到你的新腰带充满了能量。\n\n现在也是保存进度的好时机。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[] { "textures/backgrounds/Help/ExtraSave" },
            new Vector2[] { new Vector2(920, 322) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] {
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault"
                                    },
            new string[] {
                                        string.Empty,
                                        "你需要火力"
                                    },
            new Vector2[] {
                                        new Vector2(190, 280),
                                        new Vector2(190, 280)
                                    },
            new string[] {
                                        "保存进度。\n\n记住要经常保存你的进度。",
                                        "你现在的枪是废物！\n\n保险箱里有个更好用的。"
                                    },
            new Vector2[] {
                                        new Vector2(190, 280),
                                        new Vector2(190, 360)
                                    },
            new string[] {
                                        null,
                                        "textures/backgrounds/Help/ExtraSafe"
                                    },
            new Vector2[] {
                                        new Vector2(0, 0),
                                        new Vector2(790, 290)
                                    },
            new string[][] {
                                        new string[1],
                                        new string[1]
                                    },
            new Vector2[][] {
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) }
                                    }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(340, 455) },
            new string[] { "欢迎使用保险箱。\n在这里，你可以存储或取回珍贵的物品。" },
            new Vector2[] { new Vector2(280, 350) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "好。你刚刚把手枪放到背包里。\n\n现在打开你的物品栏。" },
            new Vector2[] { new Vector2(190, 400) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/helpDefault" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "下一步是物品栏。\n\n现在你装备新枪。" },
            new Vector2[] { new Vector2(200, 280) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpWeapon01" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "不错。\n\n现在你可以看到新手枪前\n黄色的小手说明已经装备好了。\n这就是你当前的武器。\n\n用你的武器开火\n\n你可以向所有4个方向射击。" },
            new Vector2[] { new Vector2(190, 280) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.FIRE) } },
            new Vector2[][] { new Vector2[] { new Vector2(470, 446) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { string.Empty },
            new Vector2[] { new Vector2(450, 80) },
            new string[] { "使用世界地图可以从你家\n传送到任何\n矿里已发现的\n地方。\n\n是时候探索矿井\n享受乐趣了！" },
            new Vector2[] { new Vector2(280, 250) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[1],
            new string[] { string.Empty },
            new Vector2[] { new Vector2(190, 280) },
            new string[1],
            new Vector2[] { new Vector2(190, 280) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] {
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/helpRobodig01Tipman",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault",
                                        "textures/backgrounds/Help/HelpDefault"
                                    },
            new string[] {
                                        "我是智者",
                                        "Turning tips on/off",
                                        string.Empty,
                                        "游戏地图",
                                        "雾",
                                        "选择不同武器",
                                        "比较武器参数",
                                        "生存技巧",
                                        "重建罗博迪戈",
                                        string.Empty,
                                        string.Empty,
                                        "扔掉物品",
                                        "宝石可以恢复一些能量值"
                                    },
            new Vector2[] {
                                        new Vector2(300, 300),
                                        new Vector2(300, 250),
                                        new Vector2(300, 250),
                                        new Vector2(150, 250),
                                        new Vector2(300, 250),
                                        new Vector2(190, 280),
                                        new Vector2(350, 150),
                                        new Vector2(200, 250),
                                        new Vector2(680, 140),
                                        new Vector2(190, 280),
                                        new Vector2(190, 280),
                                        new Vector2(650, 180),
                                        new Vector2(190, 250)
                                    },
            new string[] {
                                        "如果你需要，我可以给你更多建议。",
                                        "你可以在选项菜单里打开和关闭所有提示。\n\n打开游戏菜单，按下",
                                        "在游戏选项菜单中，你还可以:\n\n   \u00A0\u00A0\u00A0 - 查看控制列表，\n\n   \u00A0\u00A0\u00A0 - 打开关闭音乐。\n\n\n从主菜单中选择（离开当前游戏）\n你可以切换全屏模式。",
                                        "探索同时你可以打开地图\n\n在地图画面内 \n你可以平移和缩放。\n\n问号显示的是大红箱子。",
                                        "煤矿里充满了浓雾。\n当你探索时会揭开迷雾。\n\n你可以通过雾的存在与否\n来感知自己到了哪里。",
                                        "\n\n你可以通过-选择武器按钮- \n在装备武器之间切换\n\n你装备装备的武器显示在显示条上。",
                                        "当你浏览武器时，\n你会在选择窗口看到\n属性有不同的颜色:\n\n- 绿色：属性高于 \n  \u00A0\u00A0你当前装备的武器\n- 红色：属性低于\n\n另外，作为一个经验法则，查看武器名称:\n武器的的类型右边有个数字显示\n武器的整体威力：越大越好。",
                                        "离家越远越危险。\n\n当雾开始变色时说明你进入更深的地方了。\n这意味着你正在进入矿井的困难阶层。\n\n如果你开始死太多，也许退一点点，\n挣些钱，并升级你的装备。",
                                        "你应该重建罗博迪戈\n然后我们才能逃离矿井。\n\n一些大石头仍然堵在那，\n\n\n其它需要增加使用 \n大炮。",
                                        "你可以在物品栏里装备大炮作为武器。\n\n你可以在显示栏和大炮之间切换。\n\n使用-砖块大炮-射击，添加炮弹\n\n使用-砖块清除器-射击，移除砖块",
                                        "我会让你找出哪块砖块去了哪里:)",
                                        "有时你需要从物品栏里\n扔掉物品\n释放空间。\n\n扔掉物品方法：进入物品栏\n选择物品，并按下扔掉按钮。",
                                        "当你的能量越来越低时：\n\n你可以使用从包里使用宝石 \n恢复一定的能量：\n\n打开你的物品栏，选择一个宝石 \n并按下-增加能量-按钮。"
                                    },
            new Vector2[] {
                                        new Vector2(300, 380),
                                        new Vector2(300, 330),
                                        new Vector2(300, 250),
                                        new Vector2(150, 330),
                                        new Vector2(300, 330),
                                        new Vector2(190, 360),
                                        new Vector2(150, 250),
                                        new Vector2(200, 330),
                                        new Vector2(680, 220),
                                        new Vector2(190, 300),
                                        new Vector2(190, 300),
                                        new Vector2(650, 260),
                                        new Vector2(590, 320)
                                    },
            new string[] {
                                        null,
                                        null,
                                        null,
                                        "textures/backgrounds/Help/ExtraMap",
                                        "textures/backgrounds/Help/ExtraFog",
                                        "textures/backgrounds/Help/ExtraWeaponHud",
                                        "textures/backgrounds/Help/ExtraWeapon",
                                        null,
                                        null,
                                        null,
                                        null,
                                        "textures/backgrounds/Help/ExtraDrop",
                                        "textures/backgrounds/Help/ExtraGemRecycle"
                                    },
            new Vector2[] {
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(755, 227),
                                        new Vector2(900, 170),
                                        new Vector2(915, 404),
                                        new Vector2(655, 230),
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(90, 320),
                                        new Vector2(190, 320)
                                    },
            new string[][] {
                                        new string[1],
                                        new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.GAME_OPTIONS) },
                                        new string[1],
                                        new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.MAP_BUTTON) },
                                        new string[1],
                                        new string[] {
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON1),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON2),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON3),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON4)
                                        },
                                        new string[1],
                                        new string[1],
                                        new string[1],
                                        new string[1],
                                        new string[1],
                                        new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.DROP_SELECTED_SLOT) },
                                        new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonY) }
                                    },
            new Vector2[][] {
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(700, 385) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(668, 329) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(592, 446), new Vector2(622, 446), new Vector2(652, 446), new Vector2(682, 446) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(90, 320) + new Vector2(39, 169) },
                                        new Vector2[] { new Vector2(190, 320) + new Vector2(27, 200) }
                                    }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "death" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你刚刚死了…\n\n好消息是：你还有一个克隆体。\n\n坏消息是：保险公司会向你收取\n你现金余额的5%为克隆体的价钱。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] {
                                        "textures/backgrounds/Help/helpRobodig01",
                                        "textures/backgrounds/Help/HelpDefaultTip",
                                        "textures/backgrounds/Help/HelpDefaultTip"
                                    },
            new string[] {
                                        "重建罗博迪戈",
                                        string.Empty,
                                        string.Empty
                                    },
            new Vector2[] {
                                        new Vector2(680, 140),
                                        new Vector2(190, 280),
                                        new Vector2(190, 280)
                                    },
            new string[] {
                                        "你应该重建罗博迪戈\n然后我们才能逃离矿井。\n\n一些大石头仍然堵在那，\n\n\n其余需要使用砖块大炮\n添加上去。",
                                        "你可以在物品栏里装备大炮作为武器。\n\n你可以在显示栏和大炮之间切换。\n\n使用-砖块大炮-射击，添加炮弹\n\n使用-砖块清除器-射击，移除砖块",
                                        "我会让你找出哪块砖块去了哪里:)"
                                    },
            new Vector2[] {
                                        new Vector2(680, 220),
                                        new Vector2(190, 300),
                                        new Vector2(190, 300)
                                    },
            new string[3],
            new Vector2[] {
                                        new Vector2(900, 170),
                                        new Vector2(900, 170),
                                        new Vector2(900, 170)
                                    },
            new string[][] {
                                        new string[1],
                                        new string[1],
                                        new string[1]
                                    },
            new Vector2[][] {
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) },
                                        new Vector2[] { new Vector2(0, 0) }
                                    }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "新武器类型！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你刚刚发现了一种新武器类型！\n\n打开物品栏，使之高亮\n\n并且装备它。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "能量低" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你的能量现在太低了。\n\n你应该在附近找个地方\n传送回家，并自动补充你的能量。\n\n还要注意的是随着你能量的减少 \n你的光圈半径也在减小。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[] { "textures/backgrounds/Help/ExtraHalfEnergy" },
            new Vector2[] { new Vector2(880, 300) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "宝石可以恢复一些能量值" },
            new Vector2[] { new Vector2(190, 250) },
            new string[] { "你已经损失了大约四分之一的能量。\n\n你可以使用包里的宝石 \n恢复一定的能量：\n\n打开你的物品栏，选择一个宝石 \n并按下-增加能量-按钮。" },
            new Vector2[] { new Vector2(590, 320) },
            new string[] { "textures/backgrounds/Help/ExtraGemRecycle" },
            new Vector2[] { new Vector2(190, 320) },
            new string[][] { new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonY) } },
            new Vector2[][] { new Vector2[] { new Vector2(190, 320) + new Vector2(27, 200) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "物品栏已满" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你的背包已满。\n\n找到一个地方传送回家\n在商店卖出你的宝物。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[] { "textures/backgrounds/Help/ExtraFull" },
            new Vector2[] { new Vector2(760, 280) },
            new string[][] { new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.INVENTORY_BUTTON) } },
            new Vector2[][] { new Vector2[] { new Vector2(760, 280) + new Vector2(10, 42) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "恭喜！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你已经找到了第一个罗博迪戈砖块大炮\n和罗博迪戈砖块清除器。\n\n（我正在更新地图，替你加上下一个砖块大炮的位置。）" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "恭喜！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你已经找到了第二个罗博迪戈大炮。\n\n使用它来启动重建你家旁边的罗博迪戈。\n\n（我正在更新地图，替你加上下一个砖块大炮的位置。）" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "恭喜！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你已经找到了另一个罗博迪戈大炮。\n\n用它来重建你家旁边的罗博迪戈。\n\n（我正在更新地图，替你加上下一个砖块大炮的位置。）" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefault" },
            new string[] { "就是它了！" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你找到最后的罗博迪戈砖块大炮。\n\n重建罗博迪戈\n我们就能逃出矿井了！" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "更好的武器" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你找到比目前所用更好的武器！\n\n打开物品栏装备它，获得更强大的火力。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpWeapon02" },
            new string[] { "选择不同武器" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你刚刚装备了一种新武器！\n\n你可以使用 -选择武器- 按钮\n在不同的武器之间切换 \n\n你目前的武器显示在显示栏中。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(900, 170) },
            new string[][] {
                                        new string[] {
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON1),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON2),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON3),
                                            GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON4)
                                        }
                                    },
            new Vector2[][] {
                                        new Vector2[] { new Vector2(592, 446), new Vector2(622, 446), new Vector2(652, 446), new Vector2(682, 446) }
                                    }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/helpRobodig02" },
            new string[] { "任务中" },
            new Vector2[] { new Vector2(290, 180) },
            new string[] { "跟你说，我有一个很重要的任务要给你：\n\n罗博迪戈大炮散落在矿井里。\n\n你应该到地图上的地点拿到 \n大炮。 ( 按下     )\n\n你还可以使用显示仪\n上的远程感知器找到它。" },
            new Vector2[] { new Vector2(290, 260) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.MAP_BUTTON) } },
            new Vector2[][] { new Vector2[] { new Vector2(521, 400) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "你可以卖出物品" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "你捡起的物品可以卖到商店。\n\n这样你就够钱升级装备了。" },
            new Vector2[] { new Vector2(190, 360) },
            new string[] { "textures/backgrounds/Help/ExtraSell" },
            new Vector2[] { new Vector2(846, 360) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "这些零件有些粗糙" },
            new Vector2[] { new Vector2(190, 280) },
            new string[] { "我是不是该建议你在家附近狩猎，这样容易点呢？\n\n购买一条更好的能量带和一些新武器\n能让金钱来得更容易。\n\n然后再回来大开杀戒吧！" },
            new Vector2[] { new Vector2(190, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "忘了卖？" },
            new Vector2[] { new Vector2(350, 280) },
            new string[] { "在回去矿井之前\n别忘了出售你口袋中的东西。" },
            new Vector2[] { new Vector2(350, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "你的护盾还没满！" },
            new Vector2[] { new Vector2(350, 280) },
            new string[] { "等你的能量充满以后\n再回矿井吧。" },
            new Vector2[] { new Vector2(350, 360) },
            new string[1],
            new Vector2[] { new Vector2(0, 0) },
            new string[][] { new string[1] },
            new Vector2[][] { new Vector2[] { new Vector2(0, 0) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "扔掉物品" },
            new Vector2[] { new Vector2(750, 280) },
            new string[] { "可惜了，你捡不起\n这件上好的武器...\n你的物品栏满了。\n\n你可以在物品栏\n扔掉物品\n为旅行包腾出空间。" },
            new Vector2[] { new Vector2(750, 360) },
            new string[] { "textures/backgrounds/Help/ExtraDrop" },
            new Vector2[] { new Vector2(190, 320) },
            new string[][] { new string[] { GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.DROP_SELECTED_SLOT) } },
            new Vector2[][] { new Vector2[] { new Vector2(190, 320) + new Vector2(39, 169) } }
        ),
        new TextLayout(new string[] { "textures/backgrounds/Help/HelpDefaultTip" },
            new string[] { "应做的明智之事" },
            new Vector2[] { new Vector2(350, 280) },
            new string[] { "1. 你应该偶尔来拜访我。\n我有一些对你有用的建议。\n\n2. 别忘了在电脑上\n经常存档。" },
            new Vector2[] { new Vector2(350, 360) },
            new string[] { "textures/backgrounds/Help/ExtraTipman" },
            new Vector2[] { new Vector2(125, 250) },
            new string[][] { new string[] { "textures/backgrounds/Help/ExtraSave" } },
            new Vector2[][] { new Vector2[] { new Vector2(932, 347) } }
        )
    };

    #endregion
}
