/*
 * Inventory item that lets the player drop the hero's energy to zero on demand. Its label,
 * description, textures and a single shared menu entry come from fixed statics and the game's
 * content service. Choosing the entry opens a confirmation dialog; on acceptance the hero stored
 * by OnEatSelected gets energy 0 and sound 75 plays. The item saves and loads as a single 32-bit
 * integer.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Base;


    #region SuicidePill

    public struct SuicidePill : IPlaceable, IDescriptible
    {
        #region Static Fields

        /// <summary>
        /// Shared by every instance: OnEatSelected sets it and OnSuicideConfirmed reads it, so
        /// confirmation acts on whichever hero opened the menu last.
        /// </summary>
        private static TreasureHero hero;

        private static int serializedValue = 0;

        private static int baseValue = 225;

        /// <summary>
        /// Built during static initialization, so the dynamic menu manager must already exist when
        /// the type's statics are first initialized; CreateMenu returns this same entry for every
        /// owner and menu kind.
        /// </summary>
        public static MenuEntry Menu = new MenuEntry(GameServices.GetDynamicMenuManager(), "进食和死亡", null,
            new MenuAction(OnEatSelected), null);

        private static string label = "山埃丸";

        private static string description = "最快的回家方法！\n但这需要消耗一个克隆体\n和你背包中的物品。\n当你卡在某处时，\n该功能就很有用。";

        #endregion Static Fields

        #region Fields

        private int amount;

        #endregion Fields

        #region Constructors

        public SuicidePill(int value)
        {
            // Amount starts at −1 until SetAmount changes it.
            this.amount = -1;
        }

        #endregion Constructors

        #region Methods

        public void BinaryWrite(BinaryWriter a_binaryWriter)
        {
            // Writes the static serializedValue (0), not amount, so every pill saves the same four
            // bytes; BinaryRead must keep consuming exactly one Int32 to stay in step.
            a_binaryWriter.Write(SuicidePill.serializedValue);
        }

        public void BinaryRead(BinaryReader a_binaryReader)
        {
            // The value read is discarded, so the stream advances four bytes and amount stays as
            // it was.
            a_binaryReader.ReadInt32();
        }

        public IObjectDescription GetGenericDescription()
        {
            IObjectDescription object1 = new UiResources() {
                TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
                TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
                BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureSelection,
                ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA,
                ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
                ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
                ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY,
                Title = this.GetLabel(),
                Description = description
            };
            return object1;
        }

        public Texture2D GetThumbnail()
        {
            return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/SuicidePill");
        }

        public Texture2D GetThumbnailBackground()
        {
            return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_SuicidePill");
        }

        public int GetLayer()
        {
            return 0;
        }

        public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
        {
        }

        public DynamicMenu CreateMenu(TreasureHero owner, MenuKind sourceKind, MenuKind targetKind)
        {
            return Menu;
        }

        /// <summary>
        /// As this is a struct, SetAmount changes only the instance it is called on; copies,
        /// including boxed copies behind the interfaces, keep their own amount.
        /// </summary>
        public void SetAmount(int value)
        {
            this.amount = value;
        }

        public int GetAmount()
        {
            return this.amount;
        }

        public Texture2D GetIcon()
        {
            return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc");
        }

        public Texture2D GetImage()
        {
            return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Equiped");
        }

        public string GetLabel()
        {
            return SuicidePill.label;
        }

        public int GetLevel()
        {
            return 0;
        }

        public int GetCost()
        {
            return 0;
        }

        private static void OnEatSelected(Nullable<PlayerIndex> playerIndex, IDescriptible item,
            HeroBase heroBase)
        {
            hero = (TreasureHero) heroBase;
            MessageMenuScreen screen1 = new MessageMenuScreen("你真的要自杀吗？", "TreasureHuntFONT_100");
            // Each call creates a new dialog, so the confirmation handler is attached once per
            // dialog.
            screen1.Accepted += new EventHandler<PlayerIndexEventArgs>(SuicidePill.OnSuicideConfirmed);
            GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(screen1, playerIndex);
        }

        public static void OnSuicideConfirmed(object sender, PlayerIndexEventArgs e)
        {
            hero.SetEnergy(0d);
            GameAudio.Instance.PlaySoundEffect(75);
        }

        #endregion Methods
    }

    #endregion SuicidePill
