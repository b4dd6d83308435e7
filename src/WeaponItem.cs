/*
 * Represents a bazooka inventory item whose stats come from seven grade and roll pairs: the first
 * two share the primary grade, the next four share the tertiary grade, and the last holds a gem
 * grade. Speed, health, level and cost each move between tuning minimums and maximums in
 * proportion to the rolls read as percentages, and gem bonuses scale them. The fire-rate figure
 * built from these values also heads the item's label. The struct writes itself to a fixed binary
 * layout, caches a thumbnail render target and gets its projectile from the object pools through
 * GetBinding.
 */
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public struct WeaponItem : IPlaceable, IDescriptible, IDescriptibleBase, IBuildable, IBinaryWritable, IBindable {
    /// <summary>
    /// Written as the first int of every serialized item; BinaryRead reads it and discards it.
    /// </summary>
    private static int version;
    private int amount;
    /// <summary>
    /// Each stats field holds a grade and a roll. Rolls are divided by 100 when interpolating, so 0
    /// maps to a range's minimum and 100 to its maximum.
    /// </summary>
    private WeaponStats primaryStats;
    private WeaponStats secondaryStats;
    private WeaponStats tertiaryStats;
    private WeaponStats quaternaryStats;
    private WeaponStats quinaryStats;
    private WeaponStats senaryStats;
    private WeaponStats finalStats;
    private int tier;
    private int stack;
    private TreasureHero holder;
    private HeroMode mode;
    private Projectile projectile;
    private Texture2D thumbnail;
 
    public WeaponItem(WeaponStats primary, WeaponStats secondary, WeaponStats tertiary, WeaponStats quaternary, WeaponStats quinary, WeaponStats senary, WeaponStats final, int tierValue, int stackValue) {
        this.primaryStats = primary;
        this.secondaryStats = secondary;
        this.tertiaryStats = tertiary;
        this.quaternaryStats = quaternary;
        this.quinaryStats = quinary;
        this.senaryStats = senary;
        this.finalStats = final;
        // Stores one less than the given tier unless it equals RandomSeed, which is kept as is.
        // For example, a tierValue of 3 is stored as 2. BinaryRead restores the stored value
        // without this adjustment.
        this.tier = tierValue == GameTuning.RandomSeed ? GameTuning.RandomSeed : (tierValue - 1);
        this.stack = stackValue;
        this.holder = null;
        this.mode = HeroMode.Unequipped;
        this.amount = -1;
        this.projectile = null;
        this.thumbnail = null;
        // Runs last because a struct constructor must assign every field, thumbnail included,
        // before it can call an instance method.
        this.RefreshThumbnail();
    }

    public void RefreshThumbnail() {
        this.thumbnail = this.GetThumbnail();
    }

    /// <summary>
    /// The layout is an int version, then seven grade and roll byte pairs in field order, then
    /// tier, stack and mode as ints. BinaryRead must consume exactly this order.
    /// </summary>
    public void BinaryWrite(BinaryWriter a_binaryWriter) {
        a_binaryWriter.Write(version);
        this.primaryStats.BinaryWrite(a_binaryWriter);
        this.secondaryStats.BinaryWrite(a_binaryWriter);
        this.tertiaryStats.BinaryWrite(a_binaryWriter);
        this.quaternaryStats.BinaryWrite(a_binaryWriter);
        this.quinaryStats.BinaryWrite(a_binaryWriter);
        this.senaryStats.BinaryWrite(a_binaryWriter);
        this.finalStats.BinaryWrite(a_binaryWriter);
        a_binaryWriter.Write(this.tier);
        a_binaryWriter.Write(this.stack);
        a_binaryWriter.Write((int) this.mode);
    }

    /// <summary>
    /// Holder, amount and projectile are not part of the layout and keep whatever values the struct
    /// already had. The thumbnail is rebuilt at the end.
    /// </summary>
    public void BinaryRead(BinaryReader a_binaryReader) {
        a_binaryReader.ReadInt32();
        this.primaryStats = new WeaponStats();
        this.primaryStats.BinaryRead(a_binaryReader);
        this.secondaryStats = new WeaponStats();
        this.secondaryStats.BinaryRead(a_binaryReader);
        this.tertiaryStats = new WeaponStats();
        this.tertiaryStats.BinaryRead(a_binaryReader);
        this.quaternaryStats = new WeaponStats();
        this.quaternaryStats.BinaryRead(a_binaryReader);
        this.quinaryStats = new WeaponStats();
        this.quinaryStats.BinaryRead(a_binaryReader);
        this.senaryStats = new WeaponStats();
        this.senaryStats.BinaryRead(a_binaryReader);
        this.finalStats = new WeaponStats();
        this.finalStats.BinaryRead(a_binaryReader);
        this.SetTier(a_binaryReader.ReadInt32());
        this.SetStack(a_binaryReader.ReadInt32());
        this.mode = (HeroMode) a_binaryReader.ReadInt32();
        this.RefreshThumbnail();
    }

    public Projectile GetBinding(GameObjectPools pools) {
        // Takes a locked object from the pools, casts it and caches it so that GetDefault and
        // GetLayer can return it afterwards.
        projectile = (BazookaSprite) pools.GetLockObject(116);
        return projectile;
    }

    public Projectile GetDefault() {
        return projectile;
    }

    public IObjectDescription GetGenericDescription() {
        return ItemHelpers.CreateObjectDescription(this.GetLabel());
    }

    public Texture2D GetThumbnail() {
        return ItemHelpers.EnsureRenderTarget(this.thumbnail, this);
    }

    /// <summary>
    /// Returns true only when the helper hands back a texture, which then becomes the new
    /// thumbnail. Otherwise the cached thumbnail is left as it was.
    /// </summary>
    public bool IsReady() {
        if (ItemHelpers.RecreateLostTarget(this.thumbnail, this) != null) {
            this.thumbnail = ItemHelpers.RecreateLostTarget(this.thumbnail, this);
            return true;
        }
        return false;
    }

    public Texture2D GetThumbnailBackground() {
        return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Revolver");
    }

    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont) {
        ItemHelpers.DrawItemStats(this, ref a_pos, a_spriteBatch, a_spriteFont, false);
    }

    public int GetLayer() {
        // Relies on GetBinding having run first, because projectile is null until then.
        return ((Drawable) this.GetDefault()).Layer;
    }

    public DynamicMenu CreateMenu(TreasureHero hero, MenuKind currentMenu, MenuKind previousMenu) {
        return ItemHelpers.GetMenuForState(currentMenu, previousMenu, hero, this.GetMode());
    }

    public void SetAmount(int value) {
        this.amount = value;
    }

    public int GetAmount() {
        return this.amount;
    }

    public Texture2D GetIcon() {
        return ItemHelpers.LoadBackThumb(this.mode);
    }

    public Texture2D GetImage() {
        return ItemHelpers.LoadSlotThumb(this.mode);
    }

    /// <summary>
    /// Packs the primary metal, secondary metal and gem types, in that order.
    /// </summary>
    public IntArrayHolder GetOwner() {
        return new IntArrayHolder(new int[] { (int) this.GetPrimaryType(), (int) this.GetSecondaryType(), (int) this.GetFinalType() });
    }

    public ItemKind GetState() {
        return ItemKind.Bazooka;
    }

    public float GetSpeed() {
        // Speed mixes two interpolations: the primary grade's range at the mean of the first two
        // rolls, and the tertiary grade's range at the mean of the other four. For example, a
        // range of 10 to 30 with rolls 41 and 60 gives (41+60)/2 = 50 by integer division, so the
        // result is 10 + 0.5 * 20 = 20. The two results are averaged, divided by NudgeAmount and
        // multiplied by the gem range bonus.
        int num4 = GameTuning.GetScaledStat(this.primaryStats.grade, StatIndex.Min);
        int num5 = GameTuning.GetScaledStat(this.primaryStats.grade, StatIndex.Max);
        int num3 = (this.GetPrimaryRoll() + this.GetSecondaryRoll()) / 2;
        float num = num4 + ( (num3 / 100f) * (num5 - num4));
        int num6 = GameTuning.GetScaledStat(this.tertiaryStats.grade, StatIndex.Min);
        int num7 = GameTuning.GetScaledStat(this.tertiaryStats.grade, StatIndex.Max);
        int num2 = ((((this.GetTertiaryRoll() + this.GetQuaternaryRoll()) + this.GetQuinaryRoll()) + this.GetSenaryRoll()) / 4);
        float num8 = num6 + ( (num2 / 100f) * (num7 - num6));
        float num9 = (num + num8) / 2f;
        return (num9 / GameTuning.NudgeAmount) * this.GetRange();
    }

    public float GetRange() {
        return EncounterHelpers.GetOnyxBonus(this.finalStats);
    }

    public float GetHealth() {
        // Averages the primary and tertiary grades, adds one and divides by ten. Grades 2 and 3
        // give (2.5 + 1) / 10 = 0.35, so health is ParticleLife * 1.35 times the armor bonus.
        float num = ((((int)this.primaryStats.grade + (int)this.tertiaryStats.grade) / 2f) + 1f) / 10f;
        return (GameTuning.ParticleLife * (1f + num)) * this.GetArmor();
    }

    public float GetArmor() {
        return EncounterHelpers.GetAmethystBonus(this.finalStats);
    }

    public float GetWeight() {
        return GameTuning.SoundCooldown * this.GetScale();
    }

    public float GetScale() {
        return EncounterHelpers.GetTurquoiseBonus(this.finalStats);
    }

    public float GetRadius() {
        return GameTuning.MusicFade * this.GetDelay();
    }

    public float GetDelay() {
        return EncounterHelpers.GetGarnetBonus(this.finalStats);
    }

    public float GetCharge() {
        return GameTuning.DayLength * this.GetBonus();
    }

    public float GetBonus() {
        return EncounterHelpers.GetPeridotBonus(this.finalStats);
    }

    public int GetSlot() {
        return GameTuning.DifficultyLevel;
    }

    /// <summary>
    /// Fire rate combines speed, the fixed difficulty slot, radius and charge. GetLabel prints this
    /// value with no decimals.
    /// </summary>
    public float GetDamage() {
        return ItemHelpers.CalculateFireRate(this.GetSpeed(), this.GetSlot(), this.GetRadius(), this.GetCharge());
    }

    public int GetTier() {
        return this.tier;
    }

    public int GetStack() {
        return this.stack;
    }

    public void SetTier(int value) {
        this.tier = value;
    }

    public void SetStack(int value) {
        this.stack = value;
    }

    public bool Activate(bool enabled) {
        return false;
    }

    public HeroMode GetMode() {
        return this.mode;
    }

    public void SetMode(HeroMode value) {
        // Because WeaponItem is a struct, this setter and the others change only the copy they are
        // called on.
        this.mode = value;
    }

    public TreasureHero GetHolder() {
        return this.holder;
    }

    public void SetHolder(TreasureHero value) {
        this.holder = value;
    }

    public string GetLabel() {
        // Joins a fixed prefix, the damage with no decimals, the first two letters of each metal
        // name and the first three letters of the gem name.
        return string.Concat(new object[] {
            "火箭炮", this.GetDamage().ToString("F0"), " ", ((MetalType) this.GetPrimaryType()).ToString().Remove(2), "-",
            ((MetalType) this.GetSecondaryType()).ToString().Remove(2), " ", ((GemType) this.GetFinalType()).ToString().Remove(3), " "
        });
    }

    public int GetLevel() {
        // Unlike GetSpeed, this interpolates each roll on its own and truncates it to int before
        // summing the seven values. For example, a range of 5 to 15 with a roll of 33 yields
        // (int)(5 + 0.33 * 10) = 8. The sum is then scaled by MissChance and truncated again, and
        // GetCost prices the item from it.
        int num7 = GameTuning.GetBonusStat(this.primaryStats.grade, StatIndex.Min);
        int num8 = GameTuning.GetBonusStat(this.primaryStats.grade, StatIndex.Max);
        int num11 = this.GetPrimaryRoll();
        int num12 = this.GetSecondaryRoll();
        int num = (int) (num7 + ((num11 / 100f) * (num8 - num7)));
        int num2 = (int) (num7 + ((num12 / 100f) * (num8 - num7)));
        int num9 = GameTuning.GetBonusStat(this.tertiaryStats.grade, StatIndex.Min);
        int num10 = GameTuning.GetBonusStat(this.tertiaryStats.grade, StatIndex.Max);
        int num13 = this.GetTertiaryRoll();
        int num14 = this.GetQuaternaryRoll();
        int num15 = this.GetQuinaryRoll();
        int num16 = this.GetSenaryRoll();
        int num3 = (int) (num9 + ((num13 / 100f) * (num10 - num9)));
        int num4 = (int) (num9 + ((num14 / 100f) * (num10 - num9)));
        int num5 = (int) (num9 + ((num15 / 100f) * (num10 - num9)));
        int num6 = (int) (num9 + ((num16 / 100f) * (num10 - num9)));
        int num17 = GameTuning.GetFinalStat(this.finalStats.grade, StatIndex.Min);
        int num18 = GameTuning.GetFinalStat(this.finalStats.grade, StatIndex.Max);
        int num19 = this.GetFinalRoll();
        int num20 = (int) (num17 + ((num19 / 100f) * (num18 - num17)));
        int num21 = ((((((num + num2) + num3) + num4) + num5) + num6) + num20);
        return (int) (num21 * GameTuning.MissChance);
    }

    public int GetCost() {
        return GameTuning.GetScaledPrice(this.GetLevel());
    }

    public MetalType GetPrimaryType() {
        return (MetalType) this.primaryStats.grade;
    }

    public byte GetPrimaryRoll() {
        return this.primaryStats.roll;
    }

    public byte GetSecondaryRoll() {
        return this.secondaryStats.roll;
    }

    public MetalType GetSecondaryType() {
        // Reads the tertiary grade, which the four middle rolls share and which GetSpeed and
        // GetHealth also use for the second group.
        return (MetalType) this.tertiaryStats.grade;
    }

    public byte GetTertiaryRoll() {
        return this.tertiaryStats.roll;
    }

    public byte GetQuaternaryRoll() {
        return this.quaternaryStats.roll;
    }

    public byte GetQuinaryRoll() {
        return this.quinaryStats.roll;
    }

    public byte GetSenaryRoll() {
        return this.senaryStats.roll;
    }

    public byte GetAverageRoll() {
        // Integer mean of the six non-gem rolls. Six bytes sum to at most 1530, so dividing by 6
        // always fits back into a byte.
        return
            (byte)(((((((this.GetPrimaryRoll() + this.GetSecondaryRoll()) + this.GetTertiaryRoll()) + this.GetQuaternaryRoll()) + this.GetQuinaryRoll()) +
                     this.GetSenaryRoll()) / 6));
    }

    public GemType GetFinalType() {
        return (GemType) this.finalStats.grade;
    }

    public byte GetFinalRoll() {
        return this.finalStats.roll;
    }
}
/// <summary>
/// Holds a grade and a roll as two bytes, written and read in that order.
/// </summary>
public struct WeaponStats : IBinaryWritable
{
    public byte grade;
    public byte roll;
    public WeaponStats(byte gradeValue, byte rollValue)
    {
        grade = gradeValue;
        roll = rollValue;
    }

    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        a_binaryWriter.Write(grade);
        a_binaryWriter.Write(roll);
    }

    public void BinaryRead(BinaryReader a_binaryReader)
    {
        grade = a_binaryReader.ReadByte();
        roll = a_binaryReader.ReadByte();
    }
}
