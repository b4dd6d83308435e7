/*
 * Represents a shotgun item assembled from five WeaponStats parts; the first two parts give metal
 * grades and the fifth a gem grade, while all five rolls feed interpolated stats. Speed and level
 * blend rolls across GameTuning minimum and maximum tables, and gem bonuses from the fifth part
 * scale the shotgun's own GameTuning constants. GetDamage combines speed, slot, radius and charge
 * for the label. BinaryWrite and BinaryRead keep a fixed order: type id, five parts, tier, stack,
 * mode.
 */
using TreasureHunt;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using System.IO;

public struct ShotgunWeapon2 : IPlaceable, IDescriptible, IDescriptibleBase, IBuildable, IBinaryWritable, IBindable
{
	private static int typeId;

	private int amount;

	private WeaponStats primaryStats;

	private WeaponStats secondaryStats;

	private WeaponStats thirdStats;

	private WeaponStats fourthStats;

	private WeaponStats fifthStats;

	private int tier;

	private int stack;

	private TreasureHero holder;

	private HeroMode mode;

	private Projectile binding;

	private Texture2D thumbnail;

	public ShotgunWeapon2(WeaponStats primary, WeaponStats secondary, WeaponStats third, WeaponStats fourth, WeaponStats fifth, int tierValue, int stackValue)
	{
		this.primaryStats = primary;
		this.secondaryStats = secondary;
		this.thirdStats = third;
		this.fourthStats = fourth;
		this.fifthStats = fifth;
		// GameTuning.RandomSeed passes through unchanged; any other tierValue is stored one lower,
		// so 1 becomes 0, and BinaryRead sets the saved number back without a further decrement.
		this.tier = ((tierValue == GameTuning.RandomSeed) ? GameTuning.RandomSeed : (tierValue - 1));
		this.stack = stackValue;
		this.holder = null;
		this.mode = HeroMode.Unequipped;
		this.amount = -1;
		this.binding = null;
		this.thumbnail = null;
		this.RefreshThumbnail();
	}

	public void RefreshThumbnail()
	{
		this.thumbnail = this.GetThumbnail();
	}

	/// <summary>
	/// Writes out the weapon values.  Ensuring only one id is used for this type.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(typeId);

		this.primaryStats.BinaryWrite(a_binaryWriter);
		this.secondaryStats.BinaryWrite(a_binaryWriter);
		this.thirdStats.BinaryWrite(a_binaryWriter);
		this.fourthStats.BinaryWrite(a_binaryWriter);
		this.fifthStats.BinaryWrite(a_binaryWriter);
		a_binaryWriter.Write(this.tier);
		a_binaryWriter.Write(this.stack);
		a_binaryWriter.Write((int) this.mode);
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		// Skips the type id, then rebuilds each part as a new WeaponStats; any change to
		// BinaryWrite's order must be mirrored here.
		a_binaryReader.ReadInt32();

		this.primaryStats = new WeaponStats();
		this.primaryStats.BinaryRead(a_binaryReader);
		this.secondaryStats = new WeaponStats();
		this.secondaryStats.BinaryRead(a_binaryReader);
		this.thirdStats = new WeaponStats();
		this.thirdStats.BinaryRead(a_binaryReader);
		this.fourthStats = new WeaponStats();
		this.fourthStats.BinaryRead(a_binaryReader);
		this.fifthStats = new WeaponStats();
		this.fifthStats.BinaryRead(a_binaryReader);
		this.SetTier(a_binaryReader.ReadInt32());
		this.SetStack(a_binaryReader.ReadInt32());
		this.mode = (HeroMode) a_binaryReader.ReadInt32();
		this.RefreshThumbnail();
	}

	public Projectile GetBinding(GameObjectPools pools)
	{
		// Stores pooled object 114 on this struct instance; until this runs, GetDefault returns
		// null and GetLayer cannot read a layer.
		this.binding = (ShotgunWeapon) pools.GetLockObject(114);
		return this.binding;
	}

	public Projectile GetDefault()
	{
		return this.binding;
	}

	public IObjectDescription GetGenericDescription()
	{
		return ItemHelpers.CreateObjectDescription(this.GetLabel());
	}

	public Texture2D GetThumbnail()
	{
		return ItemHelpers.EnsureRenderTarget(this.thumbnail, this);
	}

	public bool IsReady()
	{
		// When RecreateLostTarget yields a texture, it becomes the cached thumbnail and true is
		// returned; otherwise nothing changes and false is returned.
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

	public DynamicMenu CreateMenu(TreasureHero hero, MenuKind menuKind, MenuKind parentKind)
	{
		return ItemHelpers.GetMenuForState(menuKind, parentKind, hero, this.GetMode());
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

	public IntArrayHolder GetOwner()
	{
		// Carries the primary metal, secondary metal and gem grades, in that order; the third and
		// fourth parts do not appear.
		return new IntArrayHolder(new int[]
		{
			(int) this.GetPrimaryKind(),
			(int) this.GetSecondaryKind(),
			(int) this.GetFifthKind()
		});
	}

	public ItemKind GetState()
	{
		return ItemKind.Shotgun;
	}

	public float GetSpeed()
	{
		// The primary roll acts as a percentage along its grade's range: min 6, max 18 and roll 25
		// give 6 + 0.25 × 12 = 9.
		int value = GameTuning.GetScaledStat(this.primaryStats.grade, StatIndex.Min);
		int value2 = GameTuning.GetScaledStat(this.primaryStats.grade, StatIndex.Max);
		int num = (int) this.GetPrimaryLevel();
		float num2 = (float) value + (float)num / 100f * (float)(value2 - value);
		int value3 = GameTuning.GetScaledStat(this.secondaryStats.grade, StatIndex.Min);
		int value4 = GameTuning.GetScaledStat(this.secondaryStats.grade, StatIndex.Max);
		// The secondary, third and fourth rolls are averaged with integer division, so 10, 10 and
		// 11 give 10, and the result is placed on the secondary grade's range.
		int num3 = (int) ((this.GetSecondaryLevel() + this.GetThirdLevel() + this.GetFourthLevel()) / 3);
		float num4 = (float) value3 + (float)num3 / 100f * (float)(value4 - value3);
		float num5 = (num2 + num4) / 2f;
		// The mean of both interpolated values is divided by GameTuning.BobAmount and multiplied
		// by the onyx bonus.
		return num5 / GameTuning.BobAmount * this.GetRange();
	}

	public float GetRange()
	{
		return EncounterHelpers.GetOnyxBonus(this.fifthStats);
	}

	public float GetHealth()
	{
		// Grades 0 and 1 give (0 + 1) / 2 + 1 = 1.5, so health is TravelTime × 1.15 × the amethyst
		// bonus.
		float num = ((float) this.primaryStats.grade + (float) this.secondaryStats.grade) / 2f + 1f;
		float num2 = num / 10f;
		return GameTuning.TravelTime * (1f + num2) * this.GetArmor();
	}

	public float GetArmor()
	{
		return EncounterHelpers.GetAmethystBonus(this.fifthStats);
	}

	/// <summary>
	/// Weight, radius and charge pair LaunchDelay, ReloadTime and CooldownTime with the turquoise,
	/// garnet and peridot bonuses of the fifth part.
	/// </summary>
	public float GetWeight()
	{
		return GameTuning.LaunchDelay * this.GetScale();
	}

	public float GetScale()
	{
		return EncounterHelpers.GetTurquoiseBonus(this.fifthStats);
	}

	public float GetRadius()
	{
		return GameTuning.ReloadTime * this.GetDelay();
	}

	public float GetDelay()
	{
		return EncounterHelpers.GetGarnetBonus(this.fifthStats);
	}

	public float GetCharge()
	{
		return GameTuning.CooldownTime * this.GetBonus();
	}

	public float GetBonus()
	{
		return EncounterHelpers.GetPeridotBonus(this.fifthStats);
	}

	public int GetSlot()
	{
		return GameTuning.SpawnPointCount;
	}

	public float GetDamage()
	{
		// Uses the fixed SpawnPointCount slot with three derived stats, so any change in a roll,
		// grade or gem bonus alters damage and hence the label.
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

	public bool Activate(bool bool_0)
	{
		// Returns whatever it is given.
		return bool_0;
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

	public string GetLabel()
	{
		// The prefix runs straight into the damage with no space; each Remove keeps two letters of
		// a metal name or three of the gem name, and a shorter name makes Remove throw.
		return string.Concat(new object[]
		{
			"散弹枪",
			this.GetDamage().ToString("F0"),
			" ",
			this.GetPrimaryKind().ToString().Remove(2),
			"-",
			this.GetSecondaryKind().ToString().Remove(2),
			" ",
			this.GetFifthKind().ToString().Remove(3),
			" "
		});
	}

	public int GetLevel()
	{
		int value = GameTuning.GetBonusStat(this.primaryStats.grade, StatIndex.Min);
		int value2 = GameTuning.GetBonusStat(this.primaryStats.grade, StatIndex.Max);
		int num = (int) this.GetPrimaryLevel();
		// Each part's value is truncated before the sum: min 4, max 12 and roll 25 give 6.
		int num2 = (int) ((float) value + (float)num / 100f * (float)(value2 - value));
		int value3 = GameTuning.GetBonusStat(this.secondaryStats.grade, StatIndex.Min);
		int value4 = GameTuning.GetBonusStat(this.secondaryStats.grade, StatIndex.Max);
		int num3 = (int) this.GetSecondaryLevel();
		int num4 = (int) this.GetThirdLevel();
		int num5 = (int) this.GetFourthLevel();
		// The third and fourth rolls reuse the secondary grade's range rather than ranges of their
		// own grades.
		int num6 = (int) ((float) value3 + (float)num3 / 100f * (float)(value4 - value3));
		int num7 = (int) ((float) value3 + (float)num4 / 100f * (float)(value4 - value3));
		int num8 = (int) ((float) value3 + (float)num5 / 100f * (float)(value4 - value3));
		// Only the gem part uses GetFinalStat for its range.
		int value5 = GameTuning.GetFinalStat(this.fifthStats.grade, StatIndex.Min);
		int value6 = GameTuning.GetFinalStat(this.fifthStats.grade, StatIndex.Max);
		int num9 = (int) this.GetFifthLevel();
		int num10 = (int) ((float) value5 + (float)num9 / 100f * (float)(value6 - value5));
		int num11 = num2 + num6 + num7 + num8 + num10;
		// The sum of five values is scaled by GameTuning.MissChance and truncated; GetCost turns
		// this into a price.
		return (int) ((float) num11 * GameTuning.MissChance);
	}

	public int GetCost()
	{
		return GameTuning.GetScaledPrice(this.GetLevel());
	}

	public MetalType GetPrimaryKind()
	{
		return (MetalType) this.primaryStats.grade;
	}

	public byte GetPrimaryLevel()
	{
		return this.primaryStats.roll;
	}

	public MetalType GetSecondaryKind()
	{
		return (MetalType) this.secondaryStats.grade;
	}

	public byte GetSecondaryLevel()
	{
		return this.secondaryStats.roll;
	}

	public byte GetThirdLevel()
	{
		return this.thirdStats.roll;
	}

	public byte GetFourthLevel()
	{
		return this.fourthStats.roll;
	}

	public byte GetAverageLevel()
	{
		// Covers the first four rolls only and truncates: 10, 20, 30 and 41 give 25.
		return (byte) ((float) (this.GetPrimaryLevel() + this.GetSecondaryLevel() + this.GetThirdLevel() + this.GetFourthLevel()) / 4f);
	}

	public GemType GetFifthKind()
	{
		return (GemType) this.fifthStats.grade;
	}

	public byte GetFifthLevel()
	{
		return this.fifthStats.roll;
	}
}
