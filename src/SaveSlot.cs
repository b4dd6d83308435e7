/*
 * Represents one entry in the save-game list: an existing save, a new-game slot for a difficulty,
 * or a locked slot, told apart by the wrapped RewardCodeInfo's CharacterSelected and Difficulty.
 * It supplies the list label, the detail text and the context menu, whose actions are static
 * handlers shared by every slot. Deleting takes two steps: OnDeleteRequested stores the target
 * path, buffer and index in static fields and shows a confirmation screen, and OnDeleteAccepted
 * acts on those fields. Starting a new game records the chosen difficulty in a static field, then
 * collects a world name through gamepad text input or a NameInputScreen. Both routes end in
 * CreateWorld, which builds the new current save and raises the randomize request.
 */
using System;
using TreasureHunt;
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CommunityExpressNS.BigPicture;

public struct SaveSlot : IPlaceable, IDescriptible, IDescriptibleBase
{
    // Fields
    private RewardCodeInfo saveData;
    /// <summary>
    /// Set to -1 by the constructor. OnDeleteRequested uses it as the entry's index in its buffer,
    /// so it must be set through SetAmount before a delete is requested.
    /// </summary>
    private int amount;

    /// <summary>
    /// Filled by OnDeleteRequested and read by OnDeleteAccepted; a second request before acceptance
    /// overwrites these values.
    /// </summary>
    public static string pendingDeletePath;
    public static ItemBuffer pendingDeleteBuffer;
    public static int pendingDeleteIndex;
    /// <summary>
    /// Written by the OnNew handlers and read later by CreateWorld, which may run only after a text
    /// entry callback.
    /// </summary>
    private static EDifficulty selectedDifficulty = EDifficulty.Normal;
    /// <summary>
    /// Set true once the gamepad text entry callback has finished creating the world.
    /// </summary>
    public static bool worldNameEntered = false;
    public static string NormalGameTitle = "--> 开始普通游戏";
    public static string NormalGameTitleAlt = "--> 开始普通游戏";
    public static string HardcoreGameTitle = "--> 开始专家游戏";
    public static string HardcoreGameTitleAlt = "--> 开始专家游戏";
    public static string IronmanGameTitle = "--> 开始铁人游戏";
    public static string IronmanGameTitleAlt = "--> 开始铁人游戏";
    /// <summary>
    /// Length limit handed to Helper.CorrectString for world names.
    /// </summary>
    public static int MaxWorldNameLength = 32;
    /// <summary>
    /// Horizontal offset, in pixels from a_pos.X, at which DrawSpecificDetails writes its text.
    /// </summary>
    private static int detailsOffsetX = 225;
    /// <summary>
    /// Menu entries are created by static initializers during type initialization, so GameServices
    /// must already provide the dynamic menu manager. Each entry is a single instance returned for
    /// every slot of that kind.
    /// </summary>
    public static MenuEntry SavedGameMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "开始游戏", "删除", new PlatformBase.MenuAction(OnStartGame), new PlatformBase.MenuAction(OnDeleteRequested));
    public static MenuEntry NewNormalMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "新", null, new PlatformBase.MenuAction(OnNewNormal), null);
    public static MenuEntry NewHardcoreMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "新(困难模式)", null, new PlatformBase.MenuAction(OnNewHardcore), null);
    public static MenuEntry NewIronmanMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "新(永久死亡！)", null, new PlatformBase.MenuAction(OnNewIronman), null);
    /// <summary>
    /// Locked slots get an entry with no labels and no actions.
    /// </summary>
    public static MenuEntry LockedMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);
    private static string defaultDescription = string.Empty;
    private static string lockedDescription = string.Empty;
    private static string saveFullMessage = "存档已满：\n删除存档\n才能创建新存档。";
    private static string hardcoreLockedMessage = "先通关普通模式，\n才能解锁专家模式。";
    private static string ironmanLockedMessage = "先通关专家模式，\n才能解锁铁人模式。";

    // Methods
    public SaveSlot(RewardCodeInfo data)
    {
        this.saveData = data;
        // -1 marks that no buffer index has been assigned yet.
        this.amount = -1;
    }

    // Properties
    public RewardCodeInfo GetSaveData()
    {
        return this.saveData;
    }

    public void SetSaveData(RewardCodeInfo data)
    {
        this.saveData = data;
    }

    // Implementation
    public Base.IObjectDescription GetGenericDescription()
    {
        // Builds a new resource bundle on each call; locked slots get lockedDescription and all
        // others defaultDescription. The ButtonA and ButtonY textures are loaded through the
        // content manager using paths from the input icon service.
        return new UiResources()
        {
            TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
            TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
            BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureLoading,
            ButtonATexture = GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonA)),
            ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
            ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
            ButtonYTexture = GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonY)),
            Description = GetSaveData().CharacterSelected == EntryKind.Locked ? SaveSlot.lockedDescription : SaveSlot.defaultDescription
        };
    }

    public Microsoft.Xna.Framework.Graphics.Texture2D GetThumbnail()
    {
        return null;
    }

    public Microsoft.Xna.Framework.Graphics.Texture2D GetThumbnailBackground()
    {
        return null;
    }

    public int GetLayer()
    {
        return 0;
    }

    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
        // a_pos is passed by ref, so the caller's position ends up 100 pixels lower (90 here plus
        // 10 below) whatever the slot kind.
        a_pos.Y += 90;
        if (GetSaveData().CharacterSelected == EntryKind.SavedGame)
        {
            // Fields are joined without padding, so hour 9, minute 5 and second 3 print as
            // "9:5:3".
            string text = GetSaveData().Month + "/" + GetSaveData().Day + "/" + GetSaveData().Year;
            string text2 = GetSaveData().Hour + ":" + GetSaveData().Minute + ":" + GetSaveData().Second;
            string text3 = string.Empty;
            // Normal difficulty adds no extra line; hardcore and ironman append a bracketed mode
            // line.
            switch (GetSaveData().Difficulty)
            {
                case EDifficulty.Hardcore:
                text3 = "\n[Hardcore mode]";
                break;
                case EDifficulty.Ironman:
                text3 = "\n[Ironman mode]";
                break;
                default:
                break;
            }
            a_spriteBatch.DrawString(a_spriteFont, "保存在" + text + "\n位于 " + text2 + text3, new Vector2(a_pos.X + detailsOffsetX, a_pos.Y), Color.White, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
        }
        a_pos.Y += 10;
        if (GetSaveData().CharacterSelected == EntryKind.Locked)
        {
            // Locked slots default to the save-full message; a hardcore or ironman difficulty
            // replaces it with that mode's unlock requirement, drawn in yellow.
            string text4 = saveFullMessage;
            if (GetSaveData().Difficulty == EDifficulty.Hardcore)
            {
                text4 = hardcoreLockedMessage;
            }
            else if (GetSaveData().Difficulty == EDifficulty.Ironman)
            {
                text4 = ironmanLockedMessage;
            }
            a_spriteBatch.DrawString(a_spriteFont, text4, new Vector2(a_pos.X + detailsOffsetX, a_pos.Y), Color.Yellow, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
        }
    }

    public PlatformBase.DynamicMenu CreateMenu(TreasureHero hero, MenuKind menuKind, MenuKind parentMenuKind)
    {
        DynamicMenu result;
        // New-game slots pick the menu for their difficulty, falling back to the normal one.
        // Locked slots get LockedMenu, and every other kind gets the saved-game menu with its
        // start and delete actions.
        if (GetSaveData().CharacterSelected == EntryKind.NewGame)
        {
            switch (GetSaveData().Difficulty)
            {
                case EDifficulty.Normal:
                result = SaveSlot.NewNormalMenu;
                break;
                case EDifficulty.Hardcore:
                result = SaveSlot.NewHardcoreMenu;
                break;
                case EDifficulty.Ironman:
                result = SaveSlot.NewIronmanMenu;
                break;
                default:
                result = SaveSlot.NewNormalMenu;
                break;
            }
        }
        else if (GetSaveData().CharacterSelected == EntryKind.Locked)
        {
            result = SaveSlot.LockedMenu;
        }
        else
        {
            result = SaveSlot.SavedGameMenu;
        }
        return result;
    }

    public void SetAmount(int value)
    {
        this.amount = value;
    }

    public int GetAmount()
    {
        return this.amount;
    }

    public Microsoft.Xna.Framework.Graphics.Texture2D GetIcon()
    {
        return null;
    }

    /// <summary>
    /// Returning null means SaveListControl.AddRow adds no image icon for save slots.
    /// </summary>
    public Microsoft.Xna.Framework.Graphics.Texture2D GetImage()
    {
        return null;
    }

    public string GetLabel()
    {
        // Saved games are labelled with their Seed. Locked slots use the Alt titles and new-game
        // slots the regular titles, each chosen by difficulty with normal as the fallback.
        if (GetSaveData().CharacterSelected == EntryKind.SavedGame)
        {
            return GetSaveData().Seed;
        }
        if (GetSaveData().CharacterSelected == EntryKind.Locked)
        {
            switch (GetSaveData().Difficulty)
            {
                case EDifficulty.Hardcore:
                return SaveSlot.HardcoreGameTitleAlt;
                case EDifficulty.Ironman:
                return SaveSlot.IronmanGameTitleAlt;
                default:
                return SaveSlot.NormalGameTitleAlt;
            }
        }
        switch (GetSaveData().Difficulty)
        {
            case EDifficulty.Hardcore:
            return SaveSlot.HardcoreGameTitle;
            case EDifficulty.Ironman:
            return SaveSlot.IronmanGameTitle;
            default:
            return SaveSlot.NormalGameTitle;
        }
    }

    public int GetLevel()
    {
        return 0;
    }

    public int GetCost()
    {
        return 0;
    }

    private static void OnStartGame(System.Nullable<PlayerIndex> playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        // Unboxes a copy of the slot; playerIndex must have a value, because .Value on an empty
        // nullable throws InvalidOperationException.
        SaveSlot slot = (SaveSlot)item;
        Base.ScreenManager screenManager = slot.GetSaveData().Screen;
        SaveSelectScreen.BeginGameLoading(screenManager, null, new PlayerIndexEventArgs(playerIndex.Value), slot.GetSaveData());
    }

    private static void OnDeleteRequested(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        SaveSlot slot = (SaveSlot)item;
        // These three statics hold the delete target until the confirmation is accepted;
        // cancelling leaves them set.
        SaveSlot.pendingDeletePath = slot.GetSaveData().Key;
        SaveSlot.pendingDeleteBuffer = slot.GetSaveData().HandleParent;
        SaveSlot.pendingDeleteIndex = slot.GetAmount();
        Base.ScreenManager screenManager = slot.GetSaveData().Screen;
        MessageMenuScreen confirmScreen = new MessageMenuScreen("你真的要\n删除这个存档吗？", "TreasureHuntFONT_100");
        confirmScreen.Accepted += SaveSlot.OnDeleteAccepted;
        screenManager.AddScreen(confirmScreen, playerIndex);
    }

    public static void OnDeleteAccepted(object sender, Base.PlayerIndexEventArgs e)
    {
        // Deletes the stored path's directory, then removes the entry at the stored index from the
        // stored buffer; this relies on OnDeleteRequested having run first.
        Base.Serializer serializer = new Base.Serializer();
        serializer.TestDeleteDir(SaveSlot.pendingDeletePath);
        SaveSlot.pendingDeleteBuffer.RemoveAt(SaveSlot.pendingDeleteIndex);
    }

    private static void StartNewGame(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        SaveSlot slot = (SaveSlot)item;
        Base.ScreenManager screenManager = slot.GetSaveData().Screen;
        // Pushes the hero customization screen first, then asks for a world name on top of it.
        IMenuEntriesLayouter gridLayouter = new Base.GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
        screenManager.AddScreen(new HeroCustomizeScreen(GameDifficulty.Normal, gridLayouter), playerIndex);
        string defaultName = GameTuning.ProjectName;
        // When the gamepad text input does not open, a NameInputScreen prefilled with the project
        // name is pushed instead, with CreateWorld as its completion callback.
        if (!GameServices.GetCoreService().ShowGamepadTextInput("世界名字：不同的没名字会生成不同的世界。\n(只限字母和数字)", SaveSlot.OnGamepadTextEntered))
        {
            GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new NameInputScreen("TreasureHuntFONT_100", "TreasureHuntFONT_50", "世界的名称", "不同的名字会生成不同的世界。\n\n输入一个名字然后按下回车：", defaultName, SaveSlot.CreateWorld), playerIndex);
        }
    }

    private static void OnGamepadTextEntered(bool submitted, string text)
    {
        // The text is read back from the core service rather than from the callback arguments.
        // NameInputScreen.Value is cleared first because SanitizeName appends to it.
        string entered = string.Empty;
        NameInputScreen.Value = string.Empty;
        GameServices.GetCoreService().GetGamepadTextInput(out entered);
        // SanitizeName returns true when no usable character was entered, so an empty or
        // all-invalid name falls back to the project name.
        if (SaveSlot.SanitizeName(entered, ref NameInputScreen.Value))
        {
            NameInputScreen.Value = GameTuning.ProjectName;
        }
        // Unregistering after the world is created keeps this callback from firing again for later
        // text input.
        SaveSlot.CreateWorld(null);
        GameServices.GetCoreService().UnregisterGamepadTextInput(SaveSlot.OnGamepadTextEntered);
        SaveSlot.worldNameEntered = true;
    }

    /// <summary>
    /// Each character classified Invalid becomes a space and is appended to output, and the result
    /// stays true only while every produced character is a space. Input of two invalid characters
    /// adds two spaces to output and returns true; empty input also returns true.
    /// </summary>
    private static bool SanitizeName(string input, ref string output)
    {
        bool result = true;
        foreach (char ch in input)
        {
            CharacterKind kind = NameCharacterFilter.Classify(ch);
            char c2 = (kind == CharacterKind.Invalid) ? ' ' : ch;
            if (result)
            {
                result = (c2 == ' ');
            }
            output += c2;
        }
        return result;
    }

    private static void OnNewNormal(Microsoft.Xna.Framework.PlayerIndex? playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        // The difficulty is stored before StartNewGame because CreateWorld reads it only after the
        // name is entered.
        SaveSlot.selectedDifficulty = TreasureHunt.EDifficulty.Normal;
        SaveSlot.StartNewGame(playerIndex, item, hero);
    }

    private static void OnNewHardcore(Microsoft.Xna.Framework.PlayerIndex? playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        SaveSlot.selectedDifficulty = TreasureHunt.EDifficulty.Hardcore;
        SaveSlot.StartNewGame(playerIndex, item, hero);
    }

    private static void OnNewIronman(Microsoft.Xna.Framework.PlayerIndex? playerIndex, Base.IDescriptible item, PlatformBase.HeroBase hero)
    {
        SaveSlot.selectedDifficulty = TreasureHunt.EDifficulty.Ironman;
        SaveSlot.StartNewGame(playerIndex, item, hero);
    }

    /// <summary>
    /// The IAsyncResult is not read, which lets the gamepad path call this with null. A null name
    /// becomes empty and is limited to MaxWorldNameLength before the new saved-game record becomes
    /// SaveStorage.CurrentSave.
    /// </summary>
    public static void CreateWorld(System.IAsyncResult result)
    {
        string text = NameInputScreen.Value;
        lock (HeroCustomizeScreen.RandomizeRequest)
        {
            if (text == null)
            {
                text = string.Empty;
            }
            Helper.CorrectString(ref text, SaveSlot.MaxWorldNameLength);
            SaveStorage.CurrentSave = new RewardCodeInfo(SaveSlot.selectedDifficulty, string.Empty, text, string.Empty, null, null, EntryKind.SavedGame);
            lock (GameTuning.SeedText)
            {
                // The new save's Seed is copied into GameTuning.SeedText before the randomize
                // request is raised.
                GameTuning.SeedText = SaveStorage.CurrentSave.Seed;
            }
            // Setting IsActive inside the RandomizeRequest lock raises the flag only after
            // CurrentSave and SeedText are in place.
            HeroCustomizeScreen.RandomizeRequest.IsActive = true;
        }
    }
}
