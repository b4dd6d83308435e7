/*
 * A pistol inventory item whose figures are all derived on demand from four WeaponStats, each
 * carrying a grade and a byte roll. Most derived values interpolate a grade's min-to-max range by
 * roll/100, or scale a tuning constant by a gem bonus computed from the gem stats. Firearm wraps
 * it: it calls Activate, reads and writes the stack, auto-reloads only when the tier is above
 * zero, uses GetCharge as reload time and refills to GetSlot. The stats, tier, stack, mode and
 * starter flag are serialized. Holder, amount and the bound projectile are not, and the thumbnail
 * is rebuilt after reading.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

public sealed class PistolItem : IPlaceable, IDescriptible, IDescriptibleBase, IBuildable, IBinaryWritable, IBindable
{
    private static int version;

    private int amount;

    /// <summary>
    /// The four stat blocks: grade sets a kind or range and roll is a 0–255 quality byte. The gem
    /// block feeds every gem-based bonus.
    /// </summary>
    private WeaponStats damageStats;

    private WeaponStats accuracyStats;

    private WeaponStats speedStats;

    private WeaponStats gemStats;

    private int tier;

    private int stack;

    private TreasureHero holder;

    private HeroMode mode;

    /// <summary>
    /// Cached by GetBinding; GetDefault and GetLayer use it and read null until GetBinding has run.
    /// </summary>
    private Projectile projectile;

    private Texture2D thumbnail;

    private bool isStarter;

    public PistolItem(WeaponStats damage, WeaponStats accuracy, WeaponStats speed, WeaponStats gem, int startTier, int startStack)
    {
        this.isStarter = false;
        this.damageStats = damage;
        this.accuracyStats = accuracy;
        this.speedStats = speed;
        this.gemStats = gem;
        // Stores one less than startTier, except when startTier equals GameTuning.RandomSeed,
        // which is kept unchanged.
        this.tier = (startTier == GameTuning.RandomSeed ? GameTuning.RandomSeed : startTier - 1);
        this.stack = startStack;
        this.holder = null;
        this.mode = HeroMode.Unequipped;
        this.amount = -1;
        this.projectile = null;
        this.thumbnail = null;
        this.RefreshThumbnail();
    }

    /// <summary>
    /// Leaves every field at its default, including null stats, so BinaryRead must fill it before
    /// any stat getter is called.
    /// </summary>
    public PistolItem()
    {
    }

    /// <summary>
    /// The starter gun has identical stats in all four blocks, the initial seed tier and a full
    /// stack. Its flag swaps GetLabel to a fixed name.
    /// </summary>
    public PistolItem(bool starter) : this(new WeaponStats(0, 10), new WeaponStats(0, 10), new WeaponStats(0, 10), new WeaponStats(0, 10), GameTuning.InitialSeed, GameTuning.MaxStacks)
    {
        this.isStarter = true;
    }

    public void RefreshThumbnail()
    {
        this.thumbnail = this.GetThumbnail();
    }

    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        a_binaryWriter.Write(PistolItem.version);
        this.damageStats.BinaryWrite(a_binaryWriter);
        this.accuracyStats.BinaryWrite(a_binaryWriter);
        this.speedStats.BinaryWrite(a_binaryWriter);
        this.gemStats.BinaryWrite(a_binaryWriter);
        a_binaryWriter.Write(this.tier);
        a_binaryWriter.Write(this.stack);
        a_binaryWriter.Write((int)this.mode);
        a_binaryWriter.Write(this.isStarter);
    }

    /// <summary>
    /// Must read in exactly the order BinaryWrite writes. The leading version int is read and
    /// discarded.
    /// </summary>
    public void BinaryRead(BinaryReader a_binaryReader)
    {
        a_binaryReader.ReadInt32();
        this.damageStats = new WeaponStats();
        this.damageStats.BinaryRead(a_binaryReader);
        this.accuracyStats = new WeaponStats();
        this.accuracyStats.BinaryRead(a_binaryReader);
        this.speedStats = new WeaponStats();
        this.speedStats.BinaryRead(a_binaryReader);
        this.gemStats = new WeaponStats();
        this.gemStats.BinaryRead(a_binaryReader);
        this.SetTier(a_binaryReader.ReadInt32());
        this.SetStack(a_binaryReader.ReadInt32());
        this.mode = (HeroMode)a_binaryReader.ReadInt32();
        this.isStarter = a_binaryReader.ReadBoolean();
        this.RefreshThumbnail();
    }

    /// <summary>
    /// Takes pooled object 113, casts it to RevolverWeapon and caches it as this item's projectile.
    /// </summary>
    public Projectile GetBinding(GameObjectPools pools)
    {
        this.projectile = (RevolverWeapon)pools.GetLockObject(113);
        return this.projectile;
    }

    public Projectile GetDefault()
    {
        return this.projectile;
    }

    public IObjectDescription GetGenericDescription()
    {
        return ItemHelpers.CreateObjectDescription(this.GetLabel());
    }

    public Texture2D GetThumbnail()
    {
        return ItemHelpers.EnsureRenderTarget(this.thumbnail, this);
    }

    /// <summary>
    /// Returns true only when the helper returns a non-null texture, which then replaces the stored
    /// thumbnail. The helper is called a second time to obtain it.
    /// </summary>
    public bool IsReady()
    {
        if (ItemHelpers.RecreateLostTarget(this.thumbnail, this) != null)
        {
            this.thumbnail = ItemHelpers.RecreateLostTarget(this.thumbnail, this);
            return true;
        }
        return false;
    }

    public Texture2D GetThumbnailBackground()
    {
        return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Revolver");
    }

    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
        ItemHelpers.DrawItemStats(this, ref a_pos, a_spriteBatch, a_spriteFont, false);
    }

    public int GetLayer()
    {
        return this.GetDefault().Layer;
    }

    public DynamicMenu CreateMenu(TreasureHero hero, MenuKind currentMenu, MenuKind targetMenu)
    {
        return ItemHelpers.GetMenuForState(currentMenu, targetMenu, hero, this.GetMode());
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
        return ItemHelpers.LoadBackThumb(this.mode);
    }

    public Texture2D GetImage()
    {
        return ItemHelpers.LoadSlotThumb(this.mode);
    }

    /// <summary>
    /// Packs the damage, accuracy and range kinds in that order.
    /// </summary>
    public IntArrayHolder GetOwner()
    {
        int[] kinds = new int[] { (int)this.GetDamageKind(), (int)this.GetAccuracyKind(), (int)this.GetRangeKind() };
        return new IntArrayHolder(kinds);
    }

    public ItemKind GetState()
    {
        return ItemKind.Pistol;
    }

    /// <summary>
    /// A non-starter label combines the damage with no decimals, the first two characters of the
    /// damage and accuracy kind names joined by '-', and the first three characters of the range
    /// kind name.
    /// </summary>
    public string GetLabel()
    {
        if (!this.isStarter)
        {
            return string.Format("手枪 {0} {1}{2}{3} {4}", new object[] { this.GetDamage().ToString("F0"), this.GetDamageKind().ToString().Remove(2), '-', this.GetAccuracyKind().ToString().Remove(2), this.GetRangeKind().ToString().Remove(3) });
        }
        return "蹩脚的枪";
    }

    /// <summary>
    /// Each stat is interpolated as min + roll/100 × (max − min) and truncated. For example, min
    /// 10, max 30 and roll 50 give 20. The four values are summed and then scaled by
    /// GameTuning.MissChance. Since rolls can exceed 100, a value can pass its max.
    /// </summary>
    public int GetLevel()
    {
        int damageMin = GameTuning.GetBonusStat(this.damageStats.grade, StatIndex.Min);
        int damageMax = GameTuning.GetBonusStat(this.damageStats.grade, StatIndex.Max);
        int damageQuality = this.GetDamageAmount();
        int damageValue = (int)((float)damageMin + (float)damageQuality / 100f * (float)(damageMax - damageMin));
        int accuracyMin = GameTuning.GetBonusStat(this.accuracyStats.grade, StatIndex.Min);
        int accuracyMax = GameTuning.GetBonusStat(this.accuracyStats.grade, StatIndex.Max);
        int accuracyQuality = this.GetAccuracyValue();
        int speedQuality = this.GetSpeedValue();
        int accuracyValue = (int)((float)accuracyMin + (float)accuracyQuality / 100f * (float)(accuracyMax - accuracyMin));
        // The speed roll is interpolated over the accuracy grade's min and max.
        int speedValue = (int)((float)accuracyMin + (float)speedQuality / 100f * (float)(accuracyMax - accuracyMin));
        int gemMin = GameTuning.GetFinalStat(this.gemStats.grade, StatIndex.Min);
        int gemMax = GameTuning.GetFinalStat(this.gemStats.grade, StatIndex.Max);
        int gemQuality = this.GetRangeValue();
        int gemValue = (int)((float)gemMin + (float)gemQuality / 100f * (float)(gemMax - gemMin));
        return (int)((float)(damageValue + accuracyValue + speedValue + gemValue) * GameTuning.MissChance);
    }

    public int GetCost()
    {
        return GameTuning.GetScaledPrice(this.GetLevel());
    }

    public MetalType GetDamageKind()
    {
        return (MetalType)this.damageStats.grade;
    }

    public byte GetDamageAmount()
    {
        return this.damageStats.roll;
    }

    public MetalType GetAccuracyKind()
    {
        return (MetalType)this.accuracyStats.grade;
    }

    public byte GetAccuracyValue()
    {
        return this.accuracyStats.roll;
    }

    public byte GetSpeedValue()
    {
        return this.speedStats.roll;
    }

    /// <summary>
    /// Integer mean of three byte rolls, so the result always fits a byte. For example, 90, 60 and
    /// 31 give 181/3 = 60.
    /// </summary>
    public byte GetAverageStat()
    {
        return (byte)((this.GetDamageAmount() + this.GetAccuracyValue() + this.GetSpeedValue()) / 3);
    }

    public GemType GetRangeKind()
    {
        return (GemType)this.gemStats.grade;
    }

    public byte GetRangeValue()
    {
        return this.gemStats.roll;
    }

    /// <summary>
    /// Averages the interpolated damage value with an accuracy value whose roll is the truncated
    /// mean of the accuracy and speed rolls. It then divides by SwayAmount and multiplies by the
    /// onyx gem bonus from GetRange.
    /// </summary>
    public float GetSpeed()
    {
        int damageMin = GameTuning.GetScaledStat(this.damageStats.grade, StatIndex.Min);
        int damageMax = GameTuning.GetScaledStat(this.damageStats.grade, StatIndex.Max);
        int damageQuality = this.GetDamageAmount();
        float damageSpeed = (float)damageMin + (float)damageQuality / 100f * (float)(damageMax - damageMin);
        int accuracyMin = GameTuning.GetScaledStat(this.accuracyStats.grade, StatIndex.Min);
        int accuracyMax = GameTuning.GetScaledStat(this.accuracyStats.grade, StatIndex.Max);
        int averageQuality = (int)((float)(this.GetAccuracyValue() + this.GetSpeedValue()) / 2f);
        float accuracySpeed = (float)accuracyMin + (float)averageQuality / 100f * (float)(accuracyMax - accuracyMin);
        float average = (damageSpeed + accuracySpeed) / 2f;
        return average / GameTuning.SwayAmount * this.GetRange();
    }

    public float GetRange()
    {
        return EncounterHelpers.GetOnyxBonus(this.gemStats);
    }

    /// <summary>
    /// Grades 2 and 4 give bonus ((2+4)/2+1)/10 = 0.4, so the result is ArcRange × 1.4 × the
    /// amethyst gem bonus.
    /// </summary>
    public float GetHealth()
    {
        float bonus = ((float)(this.damageStats.grade + this.accuracyStats.grade) / 2f + 1f) / 10f;
        return GameTuning.ArcRange * (1f + bonus) * this.GetArmor();
    }

    public float GetArmor()
    {
        return EncounterHelpers.GetAmethystBonus(this.gemStats);
    }

    public float GetWeight()
    {
        return GameTuning.ShootRange * this.GetScale();
    }

    public float GetScale()
    {
        return EncounterHelpers.GetTurquoiseBonus(this.gemStats);
    }

    public float GetRadius()
    {
        return GameTuning.BlastRange * this.GetDelay();
    }

    public float GetDelay()
    {
        return EncounterHelpers.GetGarnetBonus(this.gemStats);
    }

    /// <summary>
    /// Firearm.StartReload uses this as the reload time in milliseconds.
    /// </summary>
    public float GetCharge()
    {
        return GameTuning.HomeRange * this.GetBonus();
    }

    public float GetBonus()
    {
        return EncounterHelpers.GetPeridotBonus(this.gemStats);
    }

    /// <summary>
    /// Always the fixed maximum stack, which Firearm restores after each reload.
    /// </summary>
    public int GetSlot()
    {
        return GameTuning.MaxStacks;
    }

    /// <summary>
    /// Combines speed, slot count, radius and charge through the helper, and GetLabel shows the
    /// result.
    /// </summary>
    public float GetDamage()
    {
        return ItemHelpers.CalculateFireRate(this.GetSpeed(), this.GetSlot(), this.GetRadius(), this.GetCharge());
    }

    public int GetTier()
    {
        return this.tier;
    }

    public int GetStack()
    {
        return this.stack;
    }

    public void SetTier(int value)
    {
        this.tier = value;
    }

    /// <summary>
    /// Echoes the trigger, so Firearm.HasAmmo lets a shot through during a running cooldown
    /// whenever the trigger is true.
    /// </summary>
    public bool Activate(bool trigger)
    {
        return trigger;
    }

    public void SetStack(int value)
    {
        this.stack = value;
    }

    public HeroMode GetMode()
    {
        return this.mode;
    }

    public void SetMode(HeroMode value)
    {
        this.mode = value;
    }

    public TreasureHero GetHolder()
    {
        return this.holder;
    }

    public void SetHolder(TreasureHero hero)
    {
        this.holder = hero;
    }
}
