/*
 * A collectible piece placed on a world grid cell, drawn from a texture chosen by piece kind and
 * variant. A hero's contact trigger is attached when the piece is created. CollectPiece handles
 * pickup: it checks bag space except in slot 2, marks the world cell and hides the piece. It also
 * runs slot- and tile-specific help or level changes, and outside slot 2 it queues a Firearm built
 * from the piece into the hero's bag. The description panel drops its hint text once every item is
 * collected.
 */
using System.Runtime.CompilerServices;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

public sealed class TreasurePiece : SimpleCollisionActor, IDescriptible
{
    /// <summary>
    /// A permutation of 0–8 mapping a variant to a build order. CollectPiece adds 14 to it to form
    /// the item kind, and the kind-0 texture for variant v is numbered pieceOrder[v]+1.
    /// </summary>
    public static int[] pieceOrder;

    private PieceKind pieceKind;

    private PieceVariant pieceVariant;

    private Point gridPosition;

    private Texture2D thumbnail;

    private static string titleText;

    private static string descriptionText;

    /// <summary>
    /// Indexed by kind, then variant, then animation frame. Kind 0 holds block textures, kind 1
    /// nine positional puzzle pieces, and kind 2 repeats a single placeholder. Every entry has one
    /// frame, so Initialize installs no animation updater.
    /// </summary>
    public static string[][][] textureTable;

    /// <summary>
    /// The first frame path is given to the base for both texture arguments. The collider must be a
    /// TreasureHero, since Initialize casts it.
    /// </summary>
    public TreasurePiece(ContentManager content, ClusterSet clusterSet, Collider collider, PieceKind kind, PieceVariant variant, int animationSpeed) : base(content, TreasurePiece.textureTable[(int)kind][(int)variant][0], TreasurePiece.textureTable[(int)kind][(int)variant][0], clusterSet, collider)
    {
        this.Initialize(content, kind, variant, animationSpeed, (TreasureHero)collider);
    }

    public Point GetGridPosition()
    {
        return this.gridPosition;
    }

    public void SetGridPosition(Point position)
    {
        this.gridPosition = position;
    }

    public PieceKind GetPieceKind()
    {
        return this.pieceKind;
    }

    public void SetPieceKind(PieceKind kind)
    {
        this.pieceKind = kind;
    }

    public PieceVariant GetPieceVariant()
    {
        return this.pieceVariant;
    }

    public void SetPieceVariant(PieceVariant variant)
    {
        this.pieceVariant = variant;
    }

    /// <summary>
    /// Always ends with the sound 0x44 and no other change when a non-starting slot has a full bag.
    /// </summary>
    public static void CollectPiece(PlayerIndex? controllingPlayer, IDescriptible description, HeroBase hero)
    {
        bool isStartingSlot = HomeLevel.GetActiveSlot() == 2;
        if (!isStartingSlot && ((TreasureHero)hero).CheckFullBag())
        {
            GameAudio.Instance.PlaySoundEffect(0x44);
            return;
        }
        TreasureHero caller = (TreasureHero)hero;
        TreasurePiece callee = (TreasurePiece)description;
        // Writes object code 54 into the piece's world cell.
        SaveStorage.World.cells[callee.GetGridPosition().X][callee.GetGridPosition().Y].SetObjectCode(54);
        GameAudio.Instance.PlaySoundEffect(0x43);
        // Slot 2 equips starting gear instead of adding an item, while slot 3 marks deep cells,
        // hides secret-passage tiles and advances help.
        if (isStartingSlot)
        {
            caller.EquipStartingGear();
        }
        else if (HomeLevel.GetActiveSlot() == 3)
        {
            CaveBankManager.MarkDeepCells();
            caller.CurrentLevel().HideLayer(TileKind.SecretPassage);
            caller.AdvanceHelp();
        }
        callee.Visible = false;
        HomeLevel.ClearSlot(callee, caller.TileIndex());
        // Help mode is chosen by the hero's tile index: 2, 3 and 11 get their own modes and any
        // other index gets OtherBlock.
        switch (caller.TileIndex())
        {
            case 2:
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.FirstBlock;
                break;
            }
            case 3:
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.SecondBlock;
                break;
            }
            case 11:
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.LastBlock;
                break;
            }
            default:
            {
                GameplayScreen.ms_displayGardenHelp = EHelpMode.OtherBlock;
                break;
            }
        }
        if (!isStartingSlot)
        {
            // For example, variant 2 maps through pieceOrder to 3, which gives kind 17 for the
            // queued block cannon.
            int kind = 14 + TreasurePiece.pieceOrder[(int)callee.GetPieceVariant()];
            caller.Bag().AddQueuedState(new Firearm(new BlockCannon2((ItemKind)kind, GameTuning.ResetSeed, GameTuning.ResetCount)));
        }
    }

    public static void ShowFoundBlockMessage(PlayerIndex? controllingPlayer, bool foundRemover)
    {
        // Adds a line about the block remover only when foundRemover is true.
        string message = (!foundRemover ? "Congratulations! \nYou have just found a new block.\nYou can use it to rebuild RoboDig." : "Congratulations! \nYou have just found a new block.\nYou have also found the block remover.\nYou can use them to rebuild RoboDig.");
        InfoMessageScreen messageScreen = new InfoMessageScreen(message, "TreasureHuntFONT_100");
        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(messageScreen, controllingPlayer);
    }

    static TreasurePiece()
    {
        TreasurePiece.titleText = "奇怪的面板";
        TreasurePiece.descriptionText = "找到分散在世界各地\n的9片奇怪的碎片\n来解锁矿井的秘密。\n（你的传感器会指示下一片的位置）";
        TreasurePiece.pieceOrder = new int[] { 0, 1, 3, 4, 2, 7, 6, 5, 8 };
        TreasurePiece.textureTable = new string[][][] { new string[][] {
            new string[] { "textures/sprites/Blocks/BuildDigger01Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger02Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger04Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger05Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger03Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger08Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger07Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger06Canon" }, new string[] { "textures/sprites/Blocks/BuildDigger09Canon" } }, new string[][] { new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceUpLeft" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceUpMiddle" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceUpRight" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceMiddleLeft" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceMiddleMiddle" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceMiddleRight" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceDownLeft" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceDownMiddle" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceDownRight" } }, new string[][] { new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" }, new string[] { "textures/sprites/PuzzlePieces/PuzzlePieceLack" } } };
    }

    public int GetLayer()
    {
        return base.Layer;
    }

    public IObjectDescription GetGenericDescription()
    {
        // Builds a fresh panel description on each call, with the description left empty once
        // every item has been collected.
        return new UiResources()
        {
            TitleFont = GameplayScreen.ms_frontEndFont,
            TextFont = GameplayScreen.ms_frontEndTitleFont,
            BackgroundTexture = GameplayScreen.ms_frontEndBackVerboseTexture,
            ButtonATexture = GameplayScreen.ms_buttonA,
            ButtonBTexture = GameplayScreen.ms_buttonB,
            ButtonXTexture = GameplayScreen.ms_buttonX,
            ButtonYTexture = GameplayScreen.ms_buttonY,
            Title = TreasurePiece.titleText,
            Description = (!HomeLevel.AllItemsCollected() ? TreasurePiece.descriptionText : string.Empty)
        };
    }

    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
    }

    public Texture2D GetThumbnail()
    {
        return this.thumbnail;
    }

    public Texture2D GetThumbnailBackground()
    {
        return null;
    }

    /// <summary>
    /// Loads the first frame as the thumbnail and attaches a contact trigger tied to the hero, kind
    /// and variant. An updater with animationSpeed is created only for entries with more than one
    /// frame.
    /// </summary>
    private void Initialize(ContentManager content, PieceKind kind, PieceVariant variant, int animationSpeed, TreasureHero hero)
    {
        this.thumbnail = content.Load<Texture2D>(TreasurePiece.textureTable[(int)kind][(int)variant][0]);
        this.CurrentContactTrigger = new HeroContactMenuTrigger(this, hero, kind, variant);
        this.pieceKind = kind;
        this.pieceVariant = variant;
        if (TreasurePiece.textureTable[(int)kind][(int)variant].Length > 1)
        {
            LinearTextureUpdater linearTextureUpdater = new LinearTextureUpdater(content, TreasurePiece.textureTable[(int)kind][(int)variant], animationSpeed, (uint)((int)TreasurePiece.textureTable[(int)kind][(int)variant].Length));
            base.TextureUpdater = linearTextureUpdater;
        }
    }
}
