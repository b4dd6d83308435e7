/*
 * Models a collectible gem as an inventory item whose worth comes from a WeaponStats grade and
 * roll. The grade picks its kind, thumbnail and title, and the roll places its level between that
 * grade's tuned minimum and maximum. The level sets both the coin value on sale and, once scaled,
 * the energy restored on use. CreateMenu returns shared static menu entries. Their static actions
 * move the gem between the hero's bag, the home level's safe contents and the garden bag, passing
 * the value stored through SetAmount as the slot index to remove. Only a version number and the
 * stats are serialized.
 */
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

public struct EnergyGem : IPlaceable, IDescriptible, IDescriptibleBase, IBinaryWritable, IBindable
{
    // Fields
    private static int SerializationVersion = 0;
    /// <summary>
    /// These entries are built by static field initializers, so the dynamic menu manager from
    /// GameServices has to be available the first time any EnergyGem member is touched. Every gem
    /// shares the same entry objects.
    /// </summary>
    public static MenuEntry InventoryMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "恢复能量", "扔掉", new MenuAction(EnergyGem.RestoreEnergy), new MenuAction(EnergyGem.Discard));
    /// <summary>
    /// Indexed by stats.grade in GetThumbnail, so a grade outside 0 to 9 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string[] ThumbnailPaths = new string[] { "textures/sprites/GemStones/GroundGem01", "textures/sprites/GemStones/GroundGem02", "textures/sprites/GemStones/GroundGem03", "textures/sprites/GemStones/GroundGem04", "textures/sprites/GemStones/GroundGem05", "textures/sprites/GemStones/GroundGem06", "textures/sprites/GemStones/GroundGem07", "textures/sprites/GemStones/GroundGem08", "textures/sprites/GemStones/GroundGem09", "textures/sprites/GemStones/GroundGem10" };
    public static MenuEntry StoreMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "商店", (string) null, new MenuAction(EnergyGem.Store), (MenuAction) null);
    public static MenuEntry PickUpMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "捡起", (string) null, new MenuAction(EnergyGem.PickUp), (MenuAction) null);
    public static MenuEntry BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", (string) null, (MenuAction) null, (MenuAction) null);
    public static MenuEntry SellMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "出售", (string) null, new MenuAction(EnergyGem.Sell), (MenuAction) null);
    private static int QualityOffsetX = 330;
    private static int HealthOffsetX = 280;
    /// <summary>
    /// Ten entries, one per thumbnail, reachable only through GetDescriptions.
    /// </summary>
    private static string[] Descriptions = new string[] { "在古罗马世界\n红石榴石是最普遍\n使用的宝石", "希腊人认为紫水晶\n可以防止中毒，\n而中世纪欧洲战士\n戴紫水晶作为护身符\n去作战。", "传说，有一天，当维纳斯\n睡着时丘比特剪了她的\n指甲。神把他们变成了\n石头后来成为了玛瑙。\n", "阿兹台克人镶嵌绿松石， \n与其他的石头一起，变成挑衅的\n马赛克物体，像面具（一些 \n用人头骨做模子）、\n刀和盾牌。", "有时被误认为祖母绿 \n或是其他绿色宝石，橄榄石 \n也可从橄榄陨石\n里收集。", "坦桑石是一种三色宝石， \n这意味着光进入 \n石头后会被分成三段， \n每段包含一部分\n可见光谱。 ", "翡翠是从拉丁语\nSmaragdus派生来的，其 \n最初起源于 \n希伯来词izmargad或 \n梵语词marakata。", "在印度和中国红宝石被用来装饰铠甲， \n刀鞘，和贵族的马具 \n红宝石被埋在\n建筑物的地基下方  \n以确保好运。", "与化学成分有关， \n翠玉是非常稀缺的。它不同于\n其它玉石之处在于它 \n不仅含有铁和钛，  \n而且含有大量的铬。", "天然金刚石的形成 \n需要含碳材料在\n在高压下非常具体的曝光。\n在陨石撞击的部位\n这些条件可以得到满足。\n" };
    
    private WeaponStats stats;
	/// <summary>
	/// Not serialized and starts at -1. Menu actions pass it to RemoveCommandSlotByIndex as the
	/// slot index to clear.
	/// </summary>
	private int amount;
	/// <summary>
	/// Set only by GetBinding and null until then. Because EnergyGem is a struct, the assignment
	/// lands only on the copy GetBinding was called on.
	/// </summary>
	private Projectile binding;
    
    // Constructors
    public EnergyGem(WeaponStats initialStats)
    {
        this.stats = initialStats;
        this.amount = -1;
        this.binding = null;
    }
    
    // Methods
    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        // Version first, then stats. The amount and binding fields are not written, so a gem read
        // back keeps whatever those fields already held.
        a_binaryWriter.Write(EnergyGem.SerializationVersion);
        this.stats.BinaryWrite(a_binaryWriter);
    }
    
    public void BinaryRead(BinaryReader a_binaryReader)
    {
        // The version is read to keep the stream aligned but its value is not checked.
        a_binaryReader.ReadInt32();
        this.stats = new WeaponStats();
        this.stats.BinaryRead(a_binaryReader);
    }
    
    public Projectile GetBinding(GameObjectPools pools)
    {
        // Takes pooled object 0x76, casts it to GroundGem, and caches it so GetDefault and
        // GetLayer can reach it later.
        this.binding = (GroundGem) pools.GetLockObject(0x76);
        return this.binding;
    }
    
    public Projectile GetDefault()
    {
        return this.binding;
    }
    
    public IObjectDescription GetGenericDescription()
    {
        UiResources genericDescription = new UiResources ();
        genericDescription.TitleFont = GameplayScreen.ms_frontEndFont;
        genericDescription.TextFont = GameplayScreen.ms_frontEndTitleFont;
        genericDescription.BackgroundTexture = GameplayScreen.ms_frontEndBackTextureSelection;
        genericDescription.ButtonATexture = GameplayScreen.ms_buttonA;
        genericDescription.ButtonBTexture = GameplayScreen.ms_buttonB;
        genericDescription.ButtonXTexture = GameplayScreen.ms_buttonX;
        genericDescription.ButtonYTexture = GameplayScreen.ms_buttonY;
        // Same text as GetLabel: the GemType name followed by a fixed suffix.
        genericDescription.Title = this.GetGemKind() + "能量宝石";
        genericDescription.Description = "宝石可以以不同的价格出售。\n\n也可以用来恢复\n你腰带的一些能量。";
        return genericDescription;
    }

    public Texture2D GetThumbnail()
    {
        // Loads through the shared content manager on each call, with the grade choosing the path.
        return GameServices.GetContent().Load<Texture2D>(EnergyGem.ThumbnailPaths[(int)this.stats.grade]);
    }

    public Texture2D GetThumbnailBackground()
    {
        return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Gem");
    }

    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
        // Moves the caller's position down by ref, 90 and then 53 pixels. After the call, a_pos.Y
        // is 143 greater than on entry, so the caller's next drawing starts below both lines.
        a_pos.Y += 90f;
        a_spriteBatch.DrawString(a_spriteFont, ("质量：" + this.GetQuality()), new Vector2(a_pos.X + EnergyGem.QualityOffsetX, a_pos.Y), Color.White, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
        a_pos.Y += 53f;
        a_spriteBatch.DrawString(a_spriteFont, ("( +" + this.GetHealthRestore() + "生命值 )"), new Vector2(a_pos.X + EnergyGem.HealthOffsetX, a_pos.Y), Color.LightCyan, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
    }
    
    public int GetLayer()
    {
        // GetDefault returns null unless GetBinding ran on this same copy, and in that case
        // reading Layer throws NullReferenceException.
        return ((Drawable) this.GetDefault()).Layer;
    }
    
    /// <summary>
    /// Context is where the menu opens, and target chooses between that context's entries. For
    /// example, Storage with target Inventory gives StoreMenu, and Shop with target Shop gives
    /// BuyMenu. Any unmatched pair returns null.
    /// </summary>
    public DynamicMenu CreateMenu(TreasureHero hero, MenuKind context, MenuKind target)
    {
        switch (context)
        {
            case MenuKind.Inventory:
                return EnergyGem.InventoryMenu;

            case MenuKind.Storage:
                switch (target)
                {
                    case MenuKind.Inventory:
                        return EnergyGem.StoreMenu;

                    case MenuKind.Storage:
                        return EnergyGem.PickUpMenu;
                }
                return null;

            case MenuKind.Shop:
                switch (target)
                {
                    case MenuKind.Inventory:
                        return EnergyGem.SellMenu;

                    case MenuKind.Shop:
                        return EnergyGem.BuyMenu;
                }
                return null;
        }
        return null;
    }
    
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
        return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Battery");
    }
    
    public string GetLabel()
    {
        return this.GetGemKind() + "能量宝石";
    }
    
    public int GetLevel()
    {
        // Interpolates linearly from the grade's min to its max by roll read as a percentage, then
        // truncates. For example, min 10, max 50 and roll 25 give 10 + 0.25 * 40 = 20. A roll of 0
        // gives min and a roll of 100 gives max.
        int num = GameTuning.GetFinalStat(this.stats.grade, StatIndex.Min);
        int num2 = GameTuning.GetFinalStat(this.stats.grade, StatIndex.Max);
        int num3 = this.stats.roll;
        return ((int) (num + ((num3 / 100f) * (num2 - num))));
    }
    
    public int GetCost()
    {
        // Sell pays GetLevel, not this value.
        return 0;
    }
    
    public int GetHealthRestore()
    {
        // Scales the level and truncates the result. For example, level 20 with a scale of 0.5
        // restores 10.
        return ((int) (this.GetLevel() * GameTuning.GetReciprocalScale()));
    }
    
    private static void PickUp(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
    {
        TreasureHero treasureHero = (TreasureHero) hero;
        // The item arrives as IDescriptible, so each cast unboxes a separate copy of the gem. The
        // bag add is tried first, and the safe slot is cleared only when that add succeeds, with a
        // different sound for each outcome.
        if (treasureHero.Bag().AddCommandSlot((EnergyGem)item))
        {
            HomeLevel level = treasureHero.CurrentLevel();
            level.GetSafeContents().RemoveCommandSlotByIndex(((EnergyGem)item).GetAmount());
            GameAudio.Instance.PlaySoundEffect(0x2d);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(0x44);
        }
    }
    
    private static void Store(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
    {
        TreasureHero treasureHero = (TreasureHero) hero;
        HomeLevel level = treasureHero.CurrentLevel();
        // Mirrors PickUp in the other direction: the gem is added to the safe first, and the bag
        // slot is removed only if that add succeeds.
        if (level.GetSafeContents().AddCommandSlot((EnergyGem)item))
        {
            SlotContainer bag = treasureHero.Bag();
            bag.RemoveCommandSlotByIndex(((EnergyGem)item).GetAmount());
            GameAudio.Instance.PlaySoundEffect(0x2d);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(0x44);
        }
    }
    
    private static void Sell(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
    {
        EnergyGem gem = (EnergyGem) item;
        int num = gem.GetLevel();
        TreasureHero treasureHero = (TreasureHero) hero;
        // The sale price is the gem's level. It is added both to coins and to the running
        // gem-sales total before the bag slot is cleared.
        treasureHero.SetCoins(treasureHero.Coins() + num);
        treasureHero.SetGemSales(treasureHero.GemSales() + num);
        treasureHero.Bag().RemoveCommandSlotByIndex(gem.GetAmount());
    }
    
    private static void RestoreEnergy(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
    {
        EnergyGem gem = (EnergyGem) item;
        TreasureHero treasureHero = (TreasureHero) hero;
        // The gem is consumed only while energy is below maximum. The restore amount is then added
        // to current energy as it is, and the recycled counter goes up by one gem rather than by
        // the energy gained.
        if (treasureHero.Energy() < treasureHero.MaxEnergy())
        {
            SlotContainer bag = treasureHero.Bag();
            bag.RemoveCommandSlotByIndex(gem.GetAmount());
            treasureHero.SetEnergy(treasureHero.Energy() + gem.GetHealthRestore());
            GameAudio.Instance.PlaySoundEffect(0x3f);
            treasureHero.SetGemsRecycled(treasureHero.GemsRecycled() + 1);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(0x44);
        }
    }
    
    private static void Discard(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
    {
        EnergyGem gem = (EnergyGem) item;
        ((TreasureHero) hero).Bag().RemoveCommandSlotByIndex(gem.GetAmount());
        // The bag slot is already cleared when the garden bag add is tried, and the sound played
        // depends on whether that add succeeded.
        if (((TreasureHero) hero).GardenBag().AddCommandSlot(gem))
        {
            GameAudio.Instance.PlaySoundEffect(0x44);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(0x41);
        }
    }
    
    public GemType GetGemKind()
    {
        // The grade doubles as the GemType value and is the same index used for ThumbnailPaths.
        return (GemType) this.stats.grade;
    }
    
    public byte GetQuality()
    {
        // Quality is the raw roll, the same percentage that GetLevel interpolates with.
        return this.stats.roll;
    }
    
    public static string[] GetDescriptions()
    {
        return EnergyGem.Descriptions;
    }
}
