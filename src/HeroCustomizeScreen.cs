/*
 * Runs the hero customisation menu: the player steps through six appearance parts, cycles each
 * part's style and colour, switches between two value groups, and can randomise the look once or
 * continuously. LoadContent wires the render and sprite services, builds a preview hero and a
 * pistol, then randomises a starting appearance. Every change to the appearance goes through
 * RefreshPreview, which re-renders the preview into a render target and regenerates the hero's
 * name. HandleInput acts on presses detected against the previous frame's states, Update services
 * the shared randomise flag and the clock-driven randomiser, and Draw lays out the preview and
 * prompts relative to layoutOrigin. Selecting the start entry saves the appearance and name and
 * opens the story screen.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

internal sealed class HeroCustomizeScreen : MenuScreen
{

    // References to all the game content.
    MenuEntryIcon startEntry;
    Texture2D blackTexture;
    Texture2D backgroundTexture;
    Texture2D selectionTexture;
    Texture2D colorButtonTexture;
    Texture2D arrowKeysTexture;
    Texture2D randomizeButtonTexture;
    Texture2D genderButtonTexture;
    SpriteFont smallFont;
    SpriteFont titleFont;
    SpriteFont labelFont;
    string promptText;
    string titleText = "自定义你的英雄";
    /// <summary>
    /// Toggled by R or gamepad X; while true, Update rerandomises from the clock each frame and
    /// Draw shows the stop label.
    /// </summary>
    bool isRandomizing = false;
    Vector2 descriptionOffset = new Vector2(10f, 340f);
    /// <summary>
    /// The offsets below are added to layoutOrigin, so moving layoutOrigin moves the whole layout;
    /// e.g. the background lands at (430-50, 166-102) = (380, 64).
    /// </summary>
    Vector2 layoutOrigin = new Vector2(430f, 166f);
    Vector2 worldNameOffset = new Vector2(0f, -50f);
    Vector2 randomizePromptOffset = new Vector2(20f, 450f);
    Vector2 genderPromptOffset = new Vector2(20f, 420f);
    Vector2 backgroundOffset = new Vector2(-50f, -102f);
    /// <summary>
    /// Seed of the last clock randomisation; RandomizeFromClock skips the rebuild while the
    /// computed seed is unchanged.
    /// </summary>
    int lastRandomSeed = 0;
    /// <summary>
    /// Its hue is rewritten on every draw from the clock to animate the title and selector colour.
    /// </summary>
    HSLtoRGB titleColor;
    SamplerState samplerState = new SamplerState();
    AppearingString appearingPrompt;
    /// <summary>
    /// Scale handed to the display window; it also divides the layoutOrigin offset passed to
    /// AutoCenter.
    /// </summary>
    int zoom = 4;
    Drawable heroPreview;
    IBuildable previewWeapon;
    DisplayWindow displayWindow;
    /// <summary>
    /// Target the render service draws the idle hero into; it then becomes the preview's texture.
    /// </summary>
    RenderTarget2D heroRenderTarget;
    /// <summary>
    /// Screen offsets per part index, added to layoutOrigin; index 0 sits lowest (y 170) and index
    /// 5 highest (y 15), so the selector climbs as the index grows.
    /// </summary>
    Vector2[] partOffsets = new Vector2[] { new Vector2(200f, 170f),
                                            new Vector2(200f, 110f),
                                            new Vector2(200f, 75f),
                                            new Vector2(200f, 50f),
                                            new Vector2(200f, 40f),
                                            new Vector2(200f, 15f)};
    /// <summary>
    /// Labels in the same order as partOffsets, indexed by selectedPart.
    /// </summary>
    string[] partLabels = new string[] { "裤子：",
                                        "身体：",
                                        "嘴巴：",
                                        "鼻子：",
                                        "眼睛：",
                                        "头顶：" };
    Vector2 selectorOffset = new Vector2(-180f, 0f);
    /// <summary>
    /// Remembered values for group 0; switching groups saves the current array into one of these
    /// arrays and restores the other, so each group keeps its own choices.
    /// </summary>
    int[] maleValues = new int[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Remembered values for group 1, whose styles for parts 0 to 4 run from BaseCounts[i] upward,
    /// so each of those starts at its first group-1 style.
    /// </summary>
    int[] femaleValues = new int[] { HairStyle.BaseCounts[0], HairStyle.BaseCounts[1], HairStyle.BaseCounts[2], HairStyle.BaseCounts[3], HairStyle.BaseCounts[4], 0, 0, 0, 0 };
    string heroName;
    HairStyle appearance;
    /// <summary>
    /// Index 0 to 5 into Values, partOffsets and partLabels; 5 is the top part, which has its own
    /// style limits and colour rules.
    /// </summary>
    int selectedPart;
    /// <summary>
    /// Shared flag that other code can raise to request a fresh random hero; Update checks and
    /// clears it while holding a lock on this object.
    /// </summary>
    public static FlagState RandomizeRequest = new FlagState();

    // GamePad and keyboard states are stored for comparison
    GamePadState previousGamePadState;
    KeyboardState previousKeyboardState;

    public HeroCustomizeScreen(GameDifficulty difficulty, IMenuEntriesLayouter layouter) : base(layouter)
    {
    }

    public override void LoadContent()
    {
        base.LoadContent();

        this.blackTexture = this.Content.Load<Texture2D>("textures/backgrounds/black32x32");
        this.backgroundTexture = this.Content.Load<Texture2D>("textures/backgrounds/introBackground");
        this.selectionTexture = this.Content.Load<Texture2D>("textures/frontend/skin_select");
        // Button icon paths come from the input-icon service rather than fixed texture paths.
        this.colorButtonTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.InputButton_A));
        this.arrowKeysTexture = this.Content.Load<Texture2D>("textures/frontend/InputButtons/key_arrows");
        this.randomizeButtonTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonX));
        this.genderButtonTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.InputButton_X));

        this.smallFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_50");
        this.titleFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_100");
        this.labelFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_33");

        this.promptText = "你想要什么？";

        this.appearingPrompt = new AppearingString(this.promptText, 0.085f);

        this.startEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Start"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));

        MenuEntryIcon startEntryIcon = startEntry;
        // Choosing the start icon runs OnStartSelected, which saves the hero and opens the story
        // screen.
        startEntryIcon.Selected += new EventHandler<PlayerIndexEventArgs>(OnStartSelected);
        base.MenuEntries.Add(startEntry);

        // Both services get the sprite batch, content manager and device before RandomizeHero
        // below, because RefreshPreview renders through the render service.
        GameServices.GetRenderService().SetSpriteBatch(ScreenManager.SpriteBatch);
        GameServices.GetRenderService().SetContentManager(this.ScreenManager.Content);
        GameServices.GetRenderService().GraphicsDevice = this.ScreenManager.GraphicsDevice;

        GameServices.GetSpriteService().SetSpriteBatch(base.ScreenManager.SpriteBatch);
        GameServices.GetSpriteService().SetContentManager(this.ScreenManager.Content);
        GameServices.GetSpriteService().GraphicsDevice = this.ScreenManager.GraphicsDevice;

        this.heroPreview = new TreasureHero(this.Content, "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_COL");

        // Sized to the hero texture, and it must exist before the first RefreshPreview, which
        // draws into it by reference.
        this.heroRenderTarget = new RenderTarget2D(this.ScreenManager.GraphicsDevice, heroPreview.PictureTex.Width, heroPreview.PictureTex.Height);

        // Supplies the weapon that RefreshPreview passes to BuildEntries alongside the appearance.
        WeaponStats stats = new WeaponStats(0, 50);
        this.previewWeapon = new PistolItem(stats, stats, stats, stats, 0, 0);
        new Firearm(previewWeapon);

        // Creates the starting appearance, preview render and name.
        this.RandomizeHero();

        this.displayWindow = new DisplayWindow(this.ScreenManager.GraphicsDevice.Viewport, new float[] { (float)zoom }, 0, new Point(this.ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height), Point.Zero, false, this.ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height, 0, 0);
        // With layoutOrigin (430, 166) these evaluate to -(430-640)/4 = 52.5 and -(166-360)/4 =
        // 48.5, the origin's distance from (640, 360) divided by the zoom.
        this.displayWindow.AutoCenter((-(this.layoutOrigin.X - 640) / (float)this.zoom), (-(this.layoutOrigin.Y - 360) / (float)this.zoom));

        // Wrapped, linearly filtered sampling, bound to slot 0 just before the preview is drawn.
        this.samplerState.AddressU = TextureAddressMode.Wrap;
        this.samplerState.AddressV = TextureAddressMode.Wrap;
        this.samplerState.Filter = TextureFilter.Linear;

        this.titleColor = new HSLtoRGB(0, 1, 1);

        // Start with the top part selected.
        this.selectedPart = 5;
    }

    /// <summary>
    /// Randomises one appearance per group and stores each in its remembered array, then picks a
    /// group at random and loads its values. Because the group-1 pass runs last, appearance already
    /// holds that HairStyle; for group 0 the maleValues are copied into it and its group is
    /// switched to 0. It ends with RefreshPreview so preview and name match.
    /// </summary>
    private void RandomizeHero()
    {
        // Seeded from GameTuning.SeedHash, so the same seed gives the same group choice.
        Random random = new Random(GameTuning.SeedHash());

        int group = random.Next(0, 2);

        this.appearance = new HairStyle(this.maleValues, 0);
        this.appearance.Randomize(GameTuning.SeedHash(), 0);
        // CopyValues takes the target first: the randomised values are stored back into
        // maleValues.
        this.CopyValues(this.maleValues, this.appearance.Values);

        this.appearance = new HairStyle(this.femaleValues, 1);
        this.appearance.Randomize(GameTuning.SeedHash(), 0);
        this.CopyValues(this.femaleValues, this.appearance.Values);

        if (group == 0)
        {
            this.CopyValues(this.appearance.Values, this.maleValues);
        }
        else
        {
            this.CopyValues(this.appearance.Values, this.femaleValues);
        }

        this.appearance.SetGroup(group);
        this.RefreshPreview();
    }

    /// <summary>
    /// Copies source into target element by element for target.Length entries; source must be at
    /// least as long, or indexing throws IndexOutOfRangeException. The target array is written in
    /// place, so every holder of that array sees the change.
    /// </summary>
    private void CopyValues(int[] target, int[] source)
    {
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = source[i];
        }
    }

    /// <summary>
    /// Every change to appearance is followed by this call: it rebuilds the render entries, draws
    /// the idle side view into heroRenderTarget (passed by ref, so the service may replace it),
    /// points the preview at that target and regenerates heroName from the appearance.
    /// </summary>
    private void RefreshPreview()
    {
        GameServices.GetRenderService().BuildEntries(this.appearance, this.previewWeapon, 0);
        GameServices.GetRenderService().RenderIdleFacingSide(base.ScreenManager.SpriteBatch, ref this.heroRenderTarget);

        this.heroPreview.PictureTex = this.heroRenderTarget;

        this.heroName = EncounterHelpers.GenerateName(this.appearance);
    }

    /// <summary>
    /// Reads one player's keyboard and gamepad and acts only on transitions: a key or button counts
    /// when down now and up in the stored previous state, and the stick counts when it crosses ±0.5
    /// this frame, so holding a direction steps once. The previous states are saved at the end, so
    /// the method must run to completion every frame for this detection to hold.
    /// </summary>
    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);

        if (input == null)
        {
            throw new ArgumentNullException("input");
        }

        // ControllingPlayer selects which entry of the per-player state arrays is read.
        int playerIndex = (int)this.ControllingPlayer;
        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        float leftX = gamePadState.ThumbSticks.Left.X;
        float leftY = gamePadState.ThumbSticks.Left.Y;

        if ((keyboardState.IsKeyDown(Keys.R) && !this.previousKeyboardState.IsKeyDown(Keys.R)) ||
            (gamePadState.IsButtonDown(Buttons.X) && !this.previousGamePadState.IsButtonDown(Buttons.X)))
        {
            // Only flips the flag; the randomising itself happens in Update.
            this.isRandomizing = !this.isRandomizing;
        }

        if ((keyboardState.IsKeyDown(Keys.S) && !this.previousKeyboardState.IsKeyDown(Keys.S)) ||
            (gamePadState.IsButtonDown(Buttons.RightShoulder) && !this.previousGamePadState.IsButtonDown(Buttons.RightShoulder)))
        {
            // Swap groups: the current values are saved into the leaving group's array, then the
            // other group's remembered values are loaded, so switching back restores earlier
            // choices.
            if (this.appearance.GetGroup() == 1)
            {
                this.appearance.SetGroup(0);
                this.CopyValues(this.femaleValues, this.appearance.Values);
                this.CopyValues(this.appearance.Values, this.maleValues);
            }
            else
            {
                this.appearance.SetGroup(1);
                this.CopyValues(this.maleValues, this.appearance.Values);
                this.CopyValues(this.appearance.Values, this.femaleValues);
            }
            this.RefreshPreview();
        }

        if ((keyboardState.IsKeyDown(Keys.Left) && !this.previousKeyboardState.IsKeyDown(Keys.Left)) ||
            (keyboardState.IsKeyDown(Keys.NumPad4) && !this.previousKeyboardState.IsKeyDown(Keys.NumPad4)) ||
            (gamePadState.IsButtonDown(Buttons.DPadLeft) && !this.previousGamePadState.IsButtonDown(Buttons.DPadLeft)) ||
            (leftX < -0.5f && previousGamePadState.ThumbSticks.Left.X >= -0.5f))
        {
            // Decrement with wraparound. The top part wraps below 0 to its group's hair maximum;
            // group 0 parts wrap to BaseCounts-1; group 1 parts occupy BaseCounts to
            // BaseCounts+ExtraCounts-1, e.g. with base 3 and extra 2, stepping left from 3 gives
            // 2, below 3, so it wraps to 4.
            this.appearance.Values[this.selectedPart]--;
            if (this.selectedPart == 5)
            {
                if (this.appearance.Values[this.selectedPart] < 0)
                {
                    if (this.appearance.GetGroup() == 0)
                    {
                        this.appearance.Values[this.selectedPart] = HairStyle.ToStyleIndex(AppearanceLimit.HairMax);
                    }
                    else
                    {
                        this.appearance.Values[this.selectedPart] = HairStyle.ToStyleIndex(AppearanceLimit.FHairMax);
                    }
                }
            }
            else if (this.appearance.GetGroup() == 0)
            {
                if (this.appearance.Values[this.selectedPart] < 0)
                {
                    this.appearance.Values[this.selectedPart] = HairStyle.BaseCounts[this.selectedPart] - 1;
                }
            }
            else if (this.appearance.Values[this.selectedPart] < HairStyle.BaseCounts[this.selectedPart])
            {
                this.appearance.Values[this.selectedPart] = HairStyle.ExtraCounts[this.selectedPart] + HairStyle.BaseCounts[this.selectedPart] - 1;
            }

            this.RefreshPreview();
        }

        if ((keyboardState.IsKeyDown(Keys.Right) && !this.previousKeyboardState.IsKeyDown(Keys.Right)) ||
            (keyboardState.IsKeyDown(Keys.NumPad6) && !this.previousKeyboardState.IsKeyDown(Keys.NumPad6)) ||
            (gamePadState.IsButtonDown(Buttons.DPadRight) && !this.previousGamePadState.IsButtonDown(Buttons.DPadRight)) ||
            (leftX > 0.5f && previousGamePadState.ThumbSticks.Left.X <= 0.5f))
        {
            // Increment, mirroring the left step: the top part returns to 0 at its group's hair
            // limit, group 0 parts return to 0 at BaseCounts, and group 1 parts return to
            // BaseCounts; with base 3 and extra 2, stepping right from 4 gives 5, which reaches
            // 3+2, so it becomes 3.
            this.appearance.Values[this.selectedPart]++;
            if (this.selectedPart == 5)
            {
                if (this.appearance.GetGroup() == 0)
                {
                    if (this.appearance.Values[this.selectedPart] >= HairStyle.ToStyleIndex(AppearanceLimit.Hair))
                    {
                        this.appearance.Values[this.selectedPart] = 0;
                    }
                }
                else if (this.appearance.Values[this.selectedPart] >= HairStyle.ToStyleIndex(AppearanceLimit.FHair))
                {
                    this.appearance.Values[this.selectedPart] = 0;
                }
            }
            else if (this.appearance.GetGroup() == 0)
            {
                if (this.appearance.Values[this.selectedPart] >= HairStyle.BaseCounts[this.selectedPart])
                {
                    this.appearance.Values[this.selectedPart] = 0;
                }
            }
            else if (this.appearance.Values[this.selectedPart] >= HairStyle.ExtraCounts[this.selectedPart] + HairStyle.BaseCounts[this.selectedPart])
            {
                this.appearance.Values[this.selectedPart] = HairStyle.BaseCounts[this.selectedPart];
            }

            this.RefreshPreview();
        }

        if ((keyboardState.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) ||
            (keyboardState.IsKeyDown(Keys.NumPad8) && !this.previousKeyboardState.IsKeyDown(Keys.NumPad8)) ||
            (gamePadState.IsButtonDown(Buttons.DPadUp) && !this.previousGamePadState.IsButtonDown(Buttons.DPadUp)) ||
            (leftY > 0.5f && previousGamePadState.ThumbSticks.Left.Y <= 0.5f))
        {
            // Up raises the part index, whose y offset is smaller, so the selector moves up the
            // body; 5 wraps to 0.
            this.selectedPart++;
            if (this.selectedPart > 5)
            {
                this.selectedPart = 0;
            }
        }
        if (keyboardState.IsKeyDown(Keys.Down) && !this.previousKeyboardState.IsKeyDown(Keys.Down) ||
            keyboardState.IsKeyDown(Keys.NumPad2) && !this.previousKeyboardState.IsKeyDown(Keys.NumPad2) ||
            gamePadState.IsButtonDown(Buttons.DPadDown) && !this.previousGamePadState.IsButtonDown(Buttons.DPadDown) ||
            (leftY < -0.5f && previousGamePadState.ThumbSticks.Left.Y >= -0.5f))
        {
            // Down lowers the index, wrapping 0 to 5.
            this.selectedPart--;
            if (this.selectedPart < 0)
            {
                this.selectedPart = 5;
            }
        }

        // Gated by the same test DrawSelection uses to show the colour prompt, so the colour input
        // does nothing while the prompt is hidden.
        if (this.CanChangeColor())
        {
            if ((keyboardState.IsKeyDown(KeyBindings.Keys[20]) && !this.previousKeyboardState.IsKeyDown(KeyBindings.Keys[20])) ||
                (gamePadState.IsButtonDown(Buttons.Y) && !this.previousGamePadState.IsButtonDown(Buttons.Y)))
            {
                // Colour indices sit after the style slots: Values[8] for the top part, Values[7]
                // for part 1 and Values[6] for part 0. Top styles up to 14 cycle PrimaryColors and
                // 15 to 20 cycle SecondaryColors; each index wraps to 0 past its palette's last
                // entry, e.g. with 4 entries, 3 steps to 0.
                if (this.selectedPart == 5 && this.appearance.Values[this.selectedPart] <= 14)
                {
                    this.appearance.Values[8]++;
                    if(this.appearance.Values[8]  > HairStyle.PrimaryColors.Length - 1)
                    {
                        this.appearance.Values[8] = 0;
                    }
                }

                if (this.selectedPart == 5 && this.appearance.Values[this.selectedPart] > 14 && this.appearance.Values[this.selectedPart] <= 20)
                {
                    this.appearance.Values[8]++;
                    if (this.appearance.Values[8] > HairStyle.SecondaryColors.Length - 1)
                    {
                        this.appearance.Values[8] = 0;
                    }
                }

                // Part 1 cycles Values[7] over SecondaryColors; CanChangeColor has already ruled
                // out style 4.
                if (this.selectedPart == 1 && this.appearance.Values[this.selectedPart] != 0)
                {
                    this.appearance.Values[7]++;
                    if (this.appearance.Values[7] > HairStyle.SecondaryColors.Length - 1)
                    {
                        this.appearance.Values[7] = 0;
                    }
                }

                // Part 0 styles 0 and 4 get no colour; other styles cycle Values[6] over
                // AccentColors.
                if (this.selectedPart == 0 && this.appearance.Values[this.selectedPart] != 0 && this.appearance.Values[this.selectedPart] != 4)
                {
                    this.appearance.Values[6]++;
                    if (this.appearance.Values[6] > HairStyle.AccentColors.Length - 1)
                    {
                        this.appearance.Values[6] = 0;
                    }
                }

                this.RefreshPreview();
            }
        }

        // Saved last so the next frame's transition tests compare against this frame.
        this.previousGamePadState = gamePadState;
        this.previousKeyboardState = keyboardState;
    }

    /// <summary>
    /// Builds a seed from the clock and rerandomises the appearance with group 0, but Randomize and
    /// the re-render run only when the seed differs from lastRandomSeed.
    /// </summary>
    private void RandomizeFromClock()
    {
        int seed;
        int group;

        // The cast truncates milliseconds*0.02+1 to 1..20 before multiplying by the second, then 1
        // is added; e.g. 500 ms at second 30 gives (int)11 * 30 + 1 = 331. Seeds span 1 to 1181,
        // and throughout second 0 the seed is always 1.
        seed = (int)(DateTime.Now.Millisecond * 0.02f + 1.0f) * DateTime.Now.Second + 1;
        group = 0;

        if (lastRandomSeed != seed)
        {
            this.appearance.Randomize(seed, group);
            this.RefreshPreview();

            this.lastRandomSeed = seed;
        }
    }

    /// <summary>
    /// True when the selected part and its current style have a colour slot: top styles up to 20,
    /// or parts 0 and 1 with styles other than 0 and 4. HandleInput and DrawSelection both call it,
    /// so one change here updates both the input and the prompt.
    /// </summary>
    private bool CanChangeColor()
    {
        if (this.selectedPart == 5 && this.appearance.Values[this.selectedPart] <= 14)
        {
            return true;
        }
        if (this.selectedPart == 5 && this.appearance.Values[this.selectedPart] >= 14 && this.appearance.Values[this.selectedPart] <= 20)
        {
            return true;
        }
        if (this.selectedPart == 1 && this.appearance.Values[this.selectedPart] != 0 && this.appearance.Values[this.selectedPart] != 4)
        {
            return true;
        }
        if (this.selectedPart == 0 && this.appearance.Values[this.selectedPart] != 0 && this.appearance.Values[this.selectedPart] != 4)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// If SaveSlot.worldNameEntered is set, this selection only clears the flag and returns.
    /// Otherwise the current appearance and name are stored in TreasureHero.CurrentSave and the
    /// story screen is pushed for the player who made the choice.
    /// </summary>
    private void OnStartSelected(object sender, PlayerIndexEventArgs e)
    {
        if (SaveSlot.worldNameEntered)
        {
            SaveSlot.worldNameEntered = false;
            return;
        }

        TreasureHero.CurrentSave = new MenuItemData(this.appearance, this.heroName);

        IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
        base.ScreenManager.AddScreen(new StoryScreen(layouter), e.PlayerIndex);
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        CommunityExpressNS.CommunityExpress.Instance.RunCallbacks();

        // The check and the reset happen inside one lock on the shared flag, so code that also
        // locks it cannot interleave between them.
        lock (HeroCustomizeScreen.RandomizeRequest)
        {
            if (HeroCustomizeScreen.RandomizeRequest.IsActive)
            {
                this.RandomizeHero();
                HeroCustomizeScreen.RandomizeRequest.IsActive = false;
            }
        }
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        this.appearingPrompt.update(gameTime);

        // Called every frame while toggled on; RandomizeFromClock skips frames whose seed is
        // unchanged.
        if (this.isRandomizing)
        {
            this.RandomizeFromClock();
        }
    }

    /// <summary>
    /// StyleNames is one flat list holding every part's styles in part order, so the index is the
    /// value plus the base and extra counts of all earlier parts. E.g. selectedPart 2, with part 0
    /// having 3+1 styles and part 1 2+2, gives offset 8; value 1 reads StyleNames[9].
    /// </summary>
    private string GetPartName()
    {
        int index = 0;
        int offset = 0;

        for (int part = 0; part < this.selectedPart; part++)
        {
            offset += HairStyle.BaseCounts[part] + HairStyle.ExtraCounts[part];
        }

        index = this.appearance.Values[this.selectedPart] + offset;
        return HairStyle.StyleNames[index];
    }

    /// <summary>
    /// TransitionAlpha becomes a grey tint so the screen fades with its transition. The first batch
    /// draws the black fill and the background; the second, back-to-front batch draws the preview
    /// and all prompts, and base.Draw then renders the menu entries.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

        byte b = this.TransitionAlpha;
        Color foreColor = new Color((int)b, (int)b, (int)b);

        spriteBatch.Begin();

        spriteBatch.ScaledDraw(this.blackTexture, new Rectangle(0, 0, this.ScreenManager.GraphicsDevice.Viewport.Width, this.ScreenManager.GraphicsDevice.Viewport.Height), foreColor);
        spriteBatch.ScaledDraw(this.backgroundTexture, new Rectangle((int)(this.layoutOrigin.X + this.backgroundOffset.X), (int)(this.layoutOrigin.Y + this.backgroundOffset.Y), this.backgroundTexture.Width, this.backgroundTexture.Height), foreColor);

        spriteBatch.End();

        spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

        this.ScreenManager.GraphicsDevice.SamplerStates[0] = this.samplerState;
        this.heroPreview.Draw(spriteBatch, this.displayWindow);
        foreColor = this.DrawSelection(spriteBatch, foreColor);

        spriteBatch.End();

        base.Draw(gameTime);
    }

    private Color DrawSelection(SmartSpriteBatch spriteBatch, Color color)
    {
        // Milliseconds times 0.36 spans 0 to about 359.6, so the hue sweeps the colour wheel once
        // per second.
        this.titleColor.H = (DateTime.Now.Millisecond * .36f);

        float scale = 1f;
        // color.R / 255 is integer division of a byte: it is 1 only when the transition alpha is
        // 255 and 0 otherwise, so the title and selector show only once the fade-in completes.
        spriteBatch.ScaledDrawString(this.titleFont, this.titleText, new Vector2(0, -100) + this.layoutOrigin, this.titleColor.Color * (color.R / 255), 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

        spriteBatch.Draw(this.selectionTexture, this.partOffsets[this.selectedPart] + this.layoutOrigin + this.selectorOffset, null, this.titleColor.Color * (color.R / 255), 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

        spriteBatch.ScaledDrawString(this.labelFont, this.partLabels[this.selectedPart] + " " + this.GetPartName(), this.partOffsets[this.selectedPart] + new Vector2(50, 10) + this.layoutOrigin, color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

        float arrowScale;
        Vector2 arrowOffset;

        arrowScale = 1.0f;
        arrowOffset = Vector2.Zero;
        // With the keyboard the arrow icon is drawn at double size and shifted up-left by half its
        // texture size, which keeps its centre where the single-size icon's centre would be.
        if (InputState.ms_usingKeyboard)
        {
            arrowScale = 2.0f;
            arrowOffset = new Vector2(-(this.arrowKeysTexture.Width * 0.5f), -(this.arrowKeysTexture.Height * 0.5f));
        }

        // E.g. for the top part with arrowOffset zero: x = 200 - 180 + 384 + 430 = 834 and y = 15
        // + 166 + 39 = 220.
        spriteBatch.ScaledDraw(this.arrowKeysTexture, new Rectangle((int)(this.partOffsets[this.selectedPart].X + this.selectorOffset.X + 384f + this.layoutOrigin.X + arrowOffset.X), (int)(this.partOffsets[selectedPart].Y + this.layoutOrigin.Y + 39f + arrowOffset.Y), (int)(this.arrowKeysTexture.Width * arrowScale), (int)(this.arrowKeysTexture.Height * arrowScale)), color);

        spriteBatch.ScaledDrawString(this.labelFont, "选择并更变", this.partOffsets[this.selectedPart] + new Vector2(50, 45) + this.layoutOrigin, color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        spriteBatch.ScaledDraw(this.genderButtonTexture, new Rectangle((int)(this.layoutOrigin.X + this.genderPromptOffset.X), (int)(this.layoutOrigin.Y + this.genderPromptOffset.Y), this.genderButtonTexture.Width, this.genderButtonTexture.Height), color);
        spriteBatch.ScaledDrawString(this.smallFont, "切换性别", this.layoutOrigin + this.genderPromptOffset + new Vector2(50, 0), color, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
        spriteBatch.ScaledDraw(this.randomizeButtonTexture, new Rectangle((int)(this.layoutOrigin.X + this.randomizePromptOffset.X), (int)(this.layoutOrigin.Y + this.randomizePromptOffset.Y), this.randomizeButtonTexture.Width, this.randomizeButtonTexture.Height), color);
        string randomizeText = this.isRandomizing ? "随机所有(停止)" : "随机所有 ( 开始)";
        spriteBatch.ScaledDrawString(this.smallFont, randomizeText, this.layoutOrigin + this.randomizePromptOffset + new Vector2(50, 0), color, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

        // The colour prompt uses the same condition that enables the colour input.
        if (this.CanChangeColor())
        {
            spriteBatch.ScaledDraw(this.colorButtonTexture, new Rectangle((int)(this.partOffsets[this.selectedPart].X + 100.0f) + (int)this.layoutOrigin.X, (int)(this.partOffsets[selectedPart].Y + 77.0f) + (int)this.layoutOrigin.Y, this.colorButtonTexture.Width, this.colorButtonTexture.Height), color);
            spriteBatch.ScaledDrawString(this.labelFont, "颜色", this.partOffsets[this.selectedPart] + new Vector2(50, 80) + this.layoutOrigin, color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }

        // Shows the name generated by RefreshPreview at layoutOrigin + descriptionOffset, i.e.
        // (440, 506).
        spriteBatch.ScaledDrawString(this.smallFont, "你是 -- " + this.heroName + " --\n你是什么样子的？", this.descriptionOffset + this.layoutOrigin, color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

        // The world name comes from NameInputScreen.Value and sits 50 pixels above layoutOrigin.
        spriteBatch.ScaledDrawString(this.smallFont, "世界的名称：" + NameInputScreen.Value, this.layoutOrigin + this.worldNameOffset, color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

        // Returned unchanged; Draw assigns it back to foreColor.
        return color;
    }
}
