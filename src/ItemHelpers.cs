/*
 * Weapon items for the inventory, storage, shop and garden screens are rolled, fired, drawn and
 * moved here. GenerateRandomItem seeds one Random and passes it through RollBaseStats and the
 * Roll*PartStats helpers, so a seed always gives the same weapon. PlayAttackEffect turns an item's
 * getters and upgrade scales into bullets and sounds. DrawItemStats draws stat rows against the
 * gun of the same kind the holder has equipped. GetMenuForState picks one of the shared static
 * MenuEntry objects, and each entry's delegates call the move methods at the bottom of the class.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Base;

public static class ItemHelpers
{
	/// <summary>
	/// Layout values for DrawItemStats: each row moves the pen down by lineHeight, and the label,
	/// value and difference columns start at cumulative x offsets from position.X.
	/// </summary>
	private static int lineHeight = 20;

	private static int labelOffset = 150;

	private static int valueOffset = 150;

	private static int differenceOffset = 100;

	/// <summary>
	/// Indexed by the numeric value of a StatComparison, so the enum's order must line up with
	/// these colours: white, green, then red.
	/// </summary>
	private static Microsoft.Xna.Framework.Color[] comparisonColors = new Microsoft.Xna.Framework.Color[] { Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.LawnGreen, Microsoft.Xna.Framework.Color.Red };

	/// <summary>
	/// Gaps this small or smaller count as Equal in CompareStats, so float noise does not turn a
	/// row green or red.
	/// </summary>
	private static float comparisonTolerance = 0.001f;

	/// <summary>
	/// These entries are built by the static initializer, which calls
	/// GameServices.GetDynamicMenuManager() when ItemHelpers is first used, so the manager must
	/// exist before that. GetMenuForState hands out these same shared instances; it never makes
	/// copies.
	/// </summary>
	public static MenuEntry InventoryMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "装备", "扔掉", new PlatformBase.MenuAction(EquipItem), new PlatformBase.MenuAction(DropItem));

	public static MenuEntry StoreMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "商店", (string)null, new PlatformBase.MenuAction(StoreItem), (PlatformBase.MenuAction)null);

	public static MenuEntry PickUpMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "捡起", (string)null, new PlatformBase.MenuAction(PickUpItem), (PlatformBase.MenuAction)null);

	public static MenuEntry BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", (string)null, new PlatformBase.MenuAction(BuyItem), (PlatformBase.MenuAction)null);

	public static MenuEntry SellMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "出售", (string)null, new PlatformBase.MenuAction(SellItem), (PlatformBase.MenuAction)null);

	/// <summary>
	/// An entry with no text and no actions, returned by GetMenuForState when an equipped item must
	/// not offer any action.
	/// </summary>
	public static MenuEntry EmptyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), (string)null, (string)null, (PlatformBase.MenuAction)null, (PlatformBase.MenuAction)null);

	public static MenuEntry WeaponMenu = new WeaponMenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	/// <summary>
	/// Damage per second for a burst weapon, with delays in milliseconds. Example: 10 damage, 3
	/// shots, 100 ms between shots, 200 ms base gives 500 ms per cycle, so 2 cycles per second
	/// times 30 damage per cycle is 60. A total time of zero makes the float division give infinity
	/// rather than throw.
	/// </summary>
	public static float CalculateFireRate(float damagePerShot, int shotCount, float delayBetweenShots, float baseDelay)
	{
		float totalTime = baseDelay + (float)shotCount * delayBetweenShots;
		float cyclesPerSecond = 1000f / totalTime;
		float damagePerCycle = damagePerShot * (float)shotCount;
		return cyclesPerSecond * damagePerCycle;
	}

	/// <summary>
	/// Returns true when the bag has room. The result is taken before any side effects. The garden
	/// drop hint fires at most once per arming: it fires when the portal tip is armed and the item
	/// is of a kind the hero lacks, or out-damages the equipped gun of that kind, and the tip is
	/// then disarmed.
	/// </summary>
	public static bool CheckGardenDropHelp(TreasureHero hero, IBuildable item)
	{
		bool result = !hero.CheckFullBag();
		if (hero.PortalTipArmed())
		{
			ItemKind kind = item.GetState();
			if (!hero.HasGun(kind) || (hero.HasGun(kind) && item.GetDamage() > hero.GetGun(kind).GetFirearm().GetDamage()))
			{
				TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.DropObjects;
				hero.SetPortalTipArmed(false);
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a weapon that depends only on level and seed. A roll of 0 to 99 picks a weighted
	/// kind. PickWeightedIndex's 100 result is mapped to 0, and any kind without a case below
	/// returns null. Pistols are the only path that honours forceBest.
	/// </summary>
	public static Firearm GenerateRandomItem(int level, int seed, int minRoll, int maxRoll, bool forceBest)
	{
		System.Random random = new System.Random(seed);
		int roll = random.Next(0, 100);
		byte kindIndex = CaveBankManager.PickWeightedIndex(CaveBankManager.GetBiomeWeights()[level], GameTuning.CodeValue.FirstWeapon, GameTuning.CodeValue.LastWeapon, roll, 100);
		kindIndex = ((kindIndex != 100) ? kindIndex : ((byte)0));
		// Seven slots are declared but each kind uses only the ones its constructor needs. A
		// pistol takes slots 1, 3, 4 and 7, so its rolls land in those positions.
		WeaponStats stats1 = default(WeaponStats);
		WeaponStats stats2 = default(WeaponStats);
		WeaponStats stats3 = default(WeaponStats);
		WeaponStats stats4 = default(WeaponStats);
		WeaponStats stats5 = default(WeaponStats);
		WeaponStats stats6 = default(WeaponStats);
		WeaponStats stats7 = default(WeaponStats);
		switch ((ItemKind)kindIndex)
		{
		default:
			return null;
		case ItemKind.Pistol:
			ItemHelpers.RollFourPartStats(level, random, ref stats1, ref stats3, ref stats4, ref stats7, minRoll, maxRoll, forceBest);
			return new Firearm(new PistolItem(stats1, stats3, stats4, stats7, GameTuning.InitialSeed, GameTuning.MaxStacks));
		case ItemKind.Shotgun:
			ItemHelpers.RollFivePartStats(level, random, ref stats1, ref stats3, ref stats4, ref stats5, ref stats7, minRoll, maxRoll);
			return new Firearm(new ShotgunWeapon2(stats1, stats3, stats4, stats5, stats7, GameTuning.SeedOffset, GameTuning.SpawnPointCount));
		case ItemKind.MachineGun:
			ItemHelpers.RollFivePartStats(level, random, ref stats1, ref stats3, ref stats4, ref stats5, ref stats7, minRoll, maxRoll);
			return new Firearm(new MachineGunWeapon2(stats1, stats3, stats4, stats5, stats7, GameTuning.LetterSeed, GameTuning.AlphabetSize));
		case ItemKind.Bazooka:
			ItemHelpers.RollSevenPartStats(level, random, ref stats1, ref stats2, ref stats3, ref stats4, ref stats5, ref stats6, ref stats7, minRoll, maxRoll);
			return new Firearm(new WeaponItem(stats1, stats2, stats3, stats4, stats5, stats6, stats7, GameTuning.DifficultySeed, GameTuning.DifficultyLevel));
		}
	}

	/// <summary>
	/// Draws grades for one weapon. Example: a base grade of 5 gives a primary grade of 4 to 6; 0
	/// gives 0 to 1; 9 gives 8 to 9. forceBest raises the lower bound to the upper one, so the top
	/// grade is guaranteed. Random.Next's upper bound is exclusive, hence highest + 1. The base
	/// grade must stay in 0 to 9, or lowest exceeds highest and Random.Next throws. The bonus grade
	/// is 0 to 4 up to level 6, and 5 to 9 above it.
	/// </summary>
	public static void RollBaseStats(int level, Random random, ref byte primaryGrade, ref byte secondaryGrade, ref byte bonusGrade, bool forceBest)
	{
		int baseGrade = CaveBankManager.GetBiomeRange(level, ColumnKind.High);
		CaveBankManager.GetBiomeRange(level, ColumnKind.Low);
		CaveBankManager.GetStratumCount();
		int lowest = ((baseGrade > 0) ? (baseGrade - 1) : baseGrade);
		int highest = ((baseGrade < 9) ? (baseGrade + 1) : 9);
		lowest = ((!forceBest) ? lowest : highest);
		primaryGrade = (byte)random.Next(lowest, highest + 1);
		secondaryGrade = (byte)baseGrade;
		bonusGrade = ((level <= 6) ? ((byte)random.Next(0, 5)) : ((byte)(random.Next(0, 5) + 5)));
	}

	/// <summary>
	/// Draws happen in a fixed order: the three grade draws, then one roll per slot from stats1
	/// onward. Reordering them changes which weapon a given seed produces. Each roll is in
	/// [minRoll, maxRoll), so minRoll must not exceed maxRoll, and values above 255 wrap when cast
	/// to byte.
	/// </summary>
	public static void RollFourPartStats(int level, Random random, ref WeaponStats stats1, ref WeaponStats stats2, ref WeaponStats stats3, ref WeaponStats stats4, int minRoll, int maxRoll, bool forceBest)
	{
		byte primaryGrade = 0;
		byte secondaryGrade = 0;
		byte bonusGrade = 0;
		ItemHelpers.RollBaseStats(level, random, ref primaryGrade, ref secondaryGrade, ref bonusGrade, forceBest);
		stats1.grade = primaryGrade;
		stats1.roll = (byte)random.Next(minRoll, maxRoll);
		stats2.grade = secondaryGrade;
		stats2.roll = (byte)random.Next(minRoll, maxRoll);
		stats3.grade = secondaryGrade;
		stats3.roll = (byte)random.Next(minRoll, maxRoll);
		stats4.grade = bonusGrade;
		stats4.roll = (byte)random.Next(minRoll, maxRoll);
	}

	/// <summary>
	/// Same draw order as the four-part version, with a middle band of three secondary-grade slots;
	/// forceBest is always false here.
	/// </summary>
	public static void RollFivePartStats(int level, Random random, ref WeaponStats stats1, ref WeaponStats stats2, ref WeaponStats stats3, ref WeaponStats stats4, ref WeaponStats stats5, int minRoll, int maxRoll)
	{
		byte primaryGrade = 0;
		byte secondaryGrade = 0;
		byte bonusGrade = 0;
		ItemHelpers.RollBaseStats(level, random, ref primaryGrade, ref secondaryGrade, ref bonusGrade, false);
		stats1.grade = primaryGrade;
		stats1.roll = (byte)random.Next(minRoll, maxRoll);
		stats2.grade = secondaryGrade;
		stats2.roll = (byte)random.Next(minRoll, maxRoll);
		stats3.grade = secondaryGrade;
		stats3.roll = (byte)random.Next(minRoll, maxRoll);
		stats4.grade = secondaryGrade;
		stats4.roll = (byte)random.Next(minRoll, maxRoll);
		stats5.grade = bonusGrade;
		stats5.roll = (byte)random.Next(minRoll, maxRoll);
	}

	/// <summary>
	/// Two slots take the primary grade, four take the base grade and the last takes the bonus
	/// grade, all drawn in slot order from the shared Random.
	/// </summary>
	public static void RollSevenPartStats(int level, Random random, ref WeaponStats stats1, ref WeaponStats stats2, ref WeaponStats stats3, ref WeaponStats stats4, ref WeaponStats stats5, ref WeaponStats stats6, ref WeaponStats stats7, int minRoll, int maxRoll)
	{
		byte primaryGrade = 0;
		byte secondaryGrade = 0;
		byte bonusGrade = 0;
		ItemHelpers.RollBaseStats(level, random, ref primaryGrade, ref secondaryGrade, ref bonusGrade, false);
		stats1.grade = primaryGrade;
		stats1.roll = (byte)random.Next(minRoll, maxRoll);
		stats2.grade = primaryGrade;
		stats2.roll = (byte)random.Next(minRoll, maxRoll);
		stats3.grade = secondaryGrade;
		stats3.roll = (byte)random.Next(minRoll, maxRoll);
		stats4.grade = secondaryGrade;
		stats4.roll = (byte)random.Next(minRoll, maxRoll);
		stats5.grade = secondaryGrade;
		stats5.roll = (byte)random.Next(minRoll, maxRoll);
		stats6.grade = secondaryGrade;
		stats6.roll = (byte)random.Next(minRoll, maxRoll);
		stats7.grade = bonusGrade;
		stats7.roll = (byte)random.Next(minRoll, maxRoll);
	}

	/// <summary>
	/// Returns a default-constructed firearm for the four gun kinds. Every other kind becomes a
	/// BlockCannon2 that carries the kind with both numeric arguments zero.
	/// </summary>
	public static IBuildable CreateItemOfKind(ItemKind kind)
	{
		ItemKind selectedKind = kind;
		switch (selectedKind)
		{
		default:
			return new BlockCannon2(kind, 0, 0);
		case ItemKind.Shotgun:
			return new ShotgunWeapon2();
		case ItemKind.MachineGun:
			return new MachineGunWeapon2();
		case ItemKind.Pistol:
			return new PistolItem();
		case ItemKind.Bazooka:
			return new WeaponItem();
		}
	}

	/// <summary>
	/// Fires one shot, or a spread of shots, and writes the cooldown back through reloadDelay:
	/// GetRadius times the reload scale. Range is GetWeight times the weight scale for every kind.
	/// Speed is GetHealth along direction, and the GetSpeed value, scaled differently per kind,
	/// becomes bullet hit damage. Only the cannon path skips the power scale and sets no hit
	/// damage.
	/// </summary>
	public static void PlayAttackEffect(BulletManager bulletManager, bool isHeroShot, IBuildable item, Microsoft.Xna.Framework.Vector2 origin, Microsoft.Xna.Framework.Vector2 direction, ref double reloadDelay, bool useItemTexture, UpgradeStats upgrades)
	{
		reloadDelay = (double)item.GetRadius() * upgrades.GetReloadScale();
		float range = item.GetWeight() * upgrades.GetWeightScale();
		ItemKind kind = item.GetState();
		ItemKind selectedKind = kind;
		if (selectedKind != ItemKind.Pistol)
		{
			switch (selectedKind)
			{
			default:
			{
				// Cannon path. DiggerRemover fires the special shot and skips the block assignment
				// below. The sound id is 36 to 39, or 40 to 43 with the item texture, chosen by
				// the current millisecond mod 4.
				bool isSpecialCannon = kind == ItemKind.DiggerRemover;
				Microsoft.Xna.Framework.Vector2 velocity = item.GetHealth() * direction;
				TileKind shotKind = ((!isSpecialCannon) ? TileKind.BlockCannonShot : TileKind.SpecialCannonShot);
				Bullet2 bullet = bulletManager.Fire(shotKind, origin, velocity, range);
				int soundBase = ((!useItemTexture) ? 36 : 40);
				GameAudio.Instance.PlaySoundEffect(soundBase + DateTime.Now.Millisecond % 4);
				// The casts below require item to be a BlockCannon2 and the fired bullet to be a
				// BlockPlacer; anything else throws InvalidCastException. The block type is the
				// kind's value minus 4 plus 102, so a kind value of 6 gives 104.
				if (useItemTexture)
				{
					((Base.Drawable)bullet).PictureTex = ((BlockCannon2)item).LoadCannonTexture();
					if (!isSpecialCannon)
					{
						((BlockPlacer)bullet).SetBlockKind((BlockType)(byte)((int)item.GetState() - 4 + 102));
					}
				}
				break;
			}
			case ItemKind.Shotgun:
			{
				// The scaled damage is split evenly across ComboLimit pellets, so together they
				// deal the single-shot amount.
				float pelletSpeed = item.GetSpeed() * upgrades.GetCooldownScale();
				pelletSpeed /= (float)GameTuning.ComboLimit;
				for (int i = 0; i < GameTuning.ComboLimit; i++)
				{
					Microsoft.Xna.Framework.Vector2 velocity = item.GetHealth() * direction * upgrades.GetPowerScale();
					// Each pellet gets a random sideways offset in -150 to +150. The first is
					// forced to +150 and the last to -150, so the fan always spans the full width.
					// With a ComboLimit of 1 the lone pellet ends at -150, because the last-pellet
					// check runs after the first.
					int maxSpread = 150;
					int spread = GameTuning.Rng.Next(2 * maxSpread + 1) - maxSpread;
					if (i == 0)
					{
						spread = maxSpread;
					}
					if (i == GameTuning.ComboLimit - 1)
					{
						spread = -maxSpread;
					}
					// The offset goes on X whenever the direction has any vertical part, otherwise
					// on Y, which keeps it perpendicular for axis-aligned shots.
					if (!(direction.Y == 0f))
					{
						velocity.X += (float)spread;
					}
					else
					{
						velocity.Y += (float)spread;
					}
					TileKind shotKind = ((!isHeroShot) ? TileKind.EnemyShotgunShot : TileKind.HeroShotgunShot);
					Bullet2 bullet = bulletManager.Fire(shotKind, origin, velocity, range);
					GameAudio.Instance.PlaySoundEffect(10 + DateTime.Now.Millisecond % 4);
					bullet.SetHitDamage(pelletSpeed);
				}
				break;
			}
			case ItemKind.MachineGun:
			{
				Microsoft.Xna.Framework.Vector2 velocity = item.GetHealth() * direction * upgrades.GetPowerScale();
				TileKind shotKind = ((!isHeroShot) ? TileKind.EnemyMachineGunShot : TileKind.HeroMachineGunShot);
				Bullet2 bullet = bulletManager.Fire(shotKind, origin, velocity, range);
				GameAudio.Instance.PlaySoundEffect(20 + DateTime.Now.Millisecond % 4);
				bullet.SetHitDamage(item.GetSpeed() * upgrades.GetAmmoScale());
				break;
			}
			case ItemKind.Bazooka:
			{
				Microsoft.Xna.Framework.Vector2 velocity = item.GetHealth() * direction * upgrades.GetPowerScale();
				TileKind shotKind = ((!isHeroShot) ? TileKind.EnemyRifleShot : TileKind.HeroRifleShot);
				Bullet2 bullet = bulletManager.Fire(shotKind, origin, velocity, range);
				GameAudio.Instance.PlaySoundEffect(30 + DateTime.Now.Millisecond % 4);
				bullet.SetHitDamage(item.GetSpeed() * upgrades.GetSpreadScale());
				break;
			}
			}
		}
		else
		{
			// Pistol path: sound ids 0 to 3, and hit damage scaled by the range upgrade value.
			Microsoft.Xna.Framework.Vector2 velocity = item.GetHealth() * direction * upgrades.GetPowerScale();
			TileKind shotKind = ((!isHeroShot) ? TileKind.EnemyPistolShot : TileKind.HeroPistolShot);
			Bullet2 bullet = bulletManager.Fire(shotKind, origin, velocity, range);
			GameAudio.Instance.PlaySoundEffect(DateTime.Now.Millisecond % 4);
			bullet.SetHitDamage(item.GetSpeed() * upgrades.GetRangeScaleValue());
		}
	}

	/// <summary>
	/// Fills a description panel from the shared GameplayScreen fonts and textures, with no
	/// description text. A null title throws from the ToString call.
	/// </summary>
	public static Base.IObjectDescription CreateObjectDescription(string title)
	{
		return new UiResources
		{
			TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
			TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureSelection,
			ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA,
			ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
			ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
			ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY,
			Title = title.ToString(),
			Description = null
		};
	}

	/// <summary>
	/// Draws the stat rows in a fixed order (GetSpeed, GetRadius, GetCharge, shot speed, range) and
	/// advances position.Y so the caller can keep drawing below. With hideComparison the GetSpeed
	/// row and the bonus text are skipped and every row stays white. Otherwise each row is coloured
	/// against the holder's gun of the same kind, or green with no difference text when there is
	/// none.
	/// </summary>
	public static void DrawItemStats(IBuildable item, ref Microsoft.Xna.Framework.Vector2 position, SpriteBatch spriteBatch, SpriteFont font, bool hideComparison)
	{
		float range = EncounterHelpers.FramesToSeconds(item.GetWeight());
		float shotSpeed = EncounterHelpers.FramesToSeconds(item.GetHealth());
		Firearm equipped = (!hideComparison) ? item.GetHolder().GetGun(item.GetState()) : null;
		IBuildable equippedItem = ((equipped != null) ? equipped.GetFirearm() : null);
		StatComparison comparison = StatComparison.Equal;
		int colorIndex = 0;
		if (!hideComparison)
		{
			float damage = item.GetSpeed();
			comparison = ((equippedItem != null) ? ItemHelpers.CompareStats(damage, equippedItem.GetSpeed()) : StatComparison.Better);
			colorIndex = (int)comparison;
			spriteBatch.DrawString(font, "伤害：", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			spriteBatch.DrawString(font, damage.ToString("F0") + "生命值", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			if (equippedItem != null)
			{
				spriteBatch.DrawString(font, ItemHelpers.FormatDifference(equippedItem.GetSpeed(), damage, "F0"), new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset + (float)differenceOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			}
			position.Y += (float)lineHeight;
		}
		float loadTime = item.GetRadius();
		if (!hideComparison)
		{
			// Load and reload times are negated before comparing, so shorter counts as better.
			// Example: 300 against an equipped 400 compares -300 with -400, gives Better and
			// green, and the difference reads "( -100 )".
			comparison = ((equippedItem != null) ? ItemHelpers.CompareStats(0f - loadTime, 0f - equippedItem.GetRadius()) : StatComparison.Better);
			colorIndex = (int)comparison;
			if (equippedItem != null)
			{
				spriteBatch.DrawString(font, ItemHelpers.FormatDifference(equippedItem.GetRadius(), loadTime, "F0"), new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset + (float)differenceOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			}
		}
		spriteBatch.DrawString(font, "装载：", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		spriteBatch.DrawString(font, loadTime.ToString("F0") + " 毫秒", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		position.Y += (float)lineHeight;
		float reloadTime = item.GetCharge();
		if (!hideComparison)
		{
			comparison = ((equippedItem != null) ? ItemHelpers.CompareStats(0f - reloadTime, 0f - equippedItem.GetCharge()) : StatComparison.Better);
			colorIndex = (int)comparison;
			if (equippedItem != null)
			{
				spriteBatch.DrawString(font, ItemHelpers.FormatDifference(equippedItem.GetCharge(), reloadTime, "F0"), new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset + (float)differenceOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			}
		}
		spriteBatch.DrawString(font, "装弹：", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		spriteBatch.DrawString(font, reloadTime.ToString("F0") + " 毫秒", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		position.Y += (float)lineHeight;
		// Stays 0 when nothing is equipped; it is only read when an equipped item exists.
		float equippedShotSpeed = 0f;
		if (equippedItem != null)
		{
			equippedShotSpeed = EncounterHelpers.FramesToSeconds(equippedItem.GetHealth());
		}
		if (!hideComparison)
		{
			comparison = ((equippedItem != null) ? ItemHelpers.CompareStats(shotSpeed, equippedShotSpeed) : StatComparison.Better);
			colorIndex = (int)comparison;
			if (equippedItem != null)
			{
				spriteBatch.DrawString(font, ItemHelpers.FormatDifference(equippedShotSpeed, shotSpeed, "F1"), new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset + (float)differenceOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			}
		}
		spriteBatch.DrawString(font, "射速：", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		spriteBatch.DrawString(font, shotSpeed.ToString("F1") + " m/s", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		position.Y += (float)lineHeight;
		float equippedRange = 0f;
		if (equippedItem != null)
		{
			equippedRange = EncounterHelpers.FramesToSeconds(equippedItem.GetWeight());
		}
		if (!hideComparison)
		{
			comparison = ((equippedItem != null) ? ItemHelpers.CompareStats(range, equippedRange) : StatComparison.Better);
			colorIndex = (int)comparison;
			if (equippedItem != null)
			{
				spriteBatch.DrawString(font, ItemHelpers.FormatDifference(equippedRange, range, "F1"), new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset + (float)differenceOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
			}
		}
		spriteBatch.DrawString(font, "射程：", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		spriteBatch.DrawString(font, range.ToString("F1") + " 米", new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset + (float)valueOffset, position.Y), comparisonColors[colorIndex], 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		position.Y += (float)lineHeight;
		if (!hideComparison)
		{
			string bonusText = ItemHelpers.BuildBonusText(item);
			spriteBatch.DrawString(font, bonusText, new Microsoft.Xna.Framework.Vector2(position.X + (float)labelOffset, position.Y), Microsoft.Xna.Framework.Color.Turquoise, 0f, Microsoft.Xna.Framework.Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		}
	}

	/// <summary>
	/// Shows newValue minus currentValue in brackets, with an explicit plus for gains; ToString
	/// already supplies the minus. Example: 12.34 with F1 gives "( +12.3 )". An exact zero yields
	/// an empty string, so nothing visible is drawn.
	/// </summary>
	private static string FormatDifference(float currentValue, float newValue, string format)
	{
		float difference = newValue - currentValue;
		if (difference == 0f)
		{
			return string.Empty;
		}
		string text = difference.ToString(format);
		if (difference > 0f)
		{
			text = "+" + difference.ToString(format);
		}
		return "( " + text + " )";
	}

	/// <summary>
	/// Example: 1.0005 against 1.0 is within the 0.001 tolerance and returns Equal; 1.01 returns
	/// Better.
	/// </summary>
	private static StatComparison CompareStats(float newValue, float currentValue)
	{
		if (newValue > currentValue)
		{
			if (newValue - currentValue > ItemHelpers.comparisonTolerance)
			{
				return StatComparison.Better;
			}
			return StatComparison.Equal;
		}
		if (currentValue - newValue > ItemHelpers.comparisonTolerance)
		{
			return StatComparison.Worse;
		}
		return StatComparison.Equal;
	}

	/// <summary>
	/// The header is always present, so the result is never empty. Each multiplier other than 1
	/// adds a line showing how much of the current value comes from that multiplier. Example:
	/// GetSpeed 120 with GetRange 1.2 gives 120 - 100 = 20. Multiplier values of zero make the
	/// float division give infinity.
	/// </summary>
	private static string BuildBonusText(IBuildable item)
	{
		string text = "奖励：";
		if (item.GetRange() != 1f)
		{
			float bonus = item.GetSpeed() - item.GetSpeed() / item.GetRange();
			text = text + "伤害 + " + bonus.ToString("F0") + "生命值\n";
		}
		if (item.GetDelay() != 1f)
		{
			// The sign is flipped for time stats: radius 80 with delay 0.8 gives -80 + 100 = 20,
			// printed after a minus as a reduction.
			float bonus = (0f - item.GetRadius()) + item.GetRadius() / item.GetDelay();
			text = text + "装载 - " + bonus.ToString("F0") + " ms\n";
		}
		if (item.GetScale() != 1f)
		{
			float bonus = item.GetWeight() - item.GetWeight() / item.GetScale();
			bonus = EncounterHelpers.FramesToSeconds(bonus);
			text = text + "范围 + " + bonus.ToString("F1") + " 米\n";
		}
		if (item.GetArmor() != 1f)
		{
			float bonus = item.GetHealth() - item.GetHealth() / item.GetArmor();
			bonus = EncounterHelpers.FramesToSeconds(bonus);
			text = text + "射速 + " + bonus.ToString("F1") + " m/s\n";
		}
		if (item.GetBonus() != 1f)
		{
			float bonus = (0f - item.GetCharge()) + item.GetCharge() / item.GetBonus();
			text = text + "装弹 - " + bonus.ToString("F0") + " ms\n";
		}
		return text;
	}

	/// <summary>
	/// Creates targets only when the caller has none yet. CreateTargets fills a three-slot array,
	/// and only the first target is returned.
	/// </summary>
	public static Microsoft.Xna.Framework.Graphics.Texture2D EnsureRenderTarget(Microsoft.Xna.Framework.Graphics.Texture2D texture, IBuildable item)
	{
		if (texture == null)
		{
			RenderTarget2D[] renderTargets = new Microsoft.Xna.Framework.Graphics.RenderTarget2D[3];
			GameServices.GetSpriteService().CreateTargets(ref renderTargets, item);
			texture = renderTargets[0];
		}
		return texture;
	}

	/// <summary>
	/// The texture must be a RenderTarget2D or the cast throws. Returns null when the content is
	/// intact, so a caller keeps its existing texture on null and swaps only on a non-null result.
	/// </summary>
	public static Microsoft.Xna.Framework.Graphics.Texture2D RecreateLostTarget(Microsoft.Xna.Framework.Graphics.Texture2D texture, IBuildable item)
	{
		if (((RenderTarget2D)texture).IsContentLost)
		{
			RenderTarget2D[] renderTargets = new Microsoft.Xna.Framework.Graphics.RenderTarget2D[3];
			GameServices.GetSpriteService().CreateTargets(ref renderTargets, item);
			return renderTargets[0];
		}
		return null;
	}

	/// <summary>
	/// Only HeroMode.Current gets the highlighted back thumbnail. ContentManager caches assets by
	/// name, so repeated calls reuse the loaded texture.
	/// </summary>
	public static Microsoft.Xna.Framework.Graphics.Texture2D LoadBackThumb(HeroMode mode)
	{
		if (mode != HeroMode.Current)
		{
			return GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc");
		}
		return GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Current");
	}

	/// <summary>
	/// Any mode other than Unequipped shows the equipped marker.
	/// </summary>
	public static Microsoft.Xna.Framework.Graphics.Texture2D LoadSlotThumb(HeroMode mode)
	{
		HeroMode selectedMode = mode;
		if (selectedMode != HeroMode.Unequipped)
		{
			return GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/Equiped");
		}
		return GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc");
	}

	/// <summary>
	/// Picks the menu from where the item is and which screen is open. An equipped item gets the
	/// empty menu in inventory, in storage opened from inventory, and in the shop. Selling also
	/// needs the hero's help mode at 9 or above. Weapons always get the weapon menu. Pairs without
	/// a case get null, so callers must handle null.
	/// </summary>
	public static DynamicMenu GetMenuForState(MenuKind itemLocation, MenuKind context, TreasureHero hero, HeroMode mode)
	{
		MenuKind location = itemLocation;
		switch (location)
		{
		default:
			return null;
		case MenuKind.Inventory:
			if (mode != HeroMode.Unequipped)
			{
				return ItemHelpers.EmptyMenu;
			}
			return ItemHelpers.InventoryMenu;
		case MenuKind.Storage:
		{
			MenuKind source = context;
			switch (source)
			{
			default:
				return null;
			case MenuKind.Inventory:
				if (mode != HeroMode.Unequipped)
				{
					return ItemHelpers.EmptyMenu;
				}
				return ItemHelpers.StoreMenu;
			case MenuKind.Storage:
				return ItemHelpers.PickUpMenu;
			}
		}
		case MenuKind.Shop:
		{
			MenuKind source = context;
			switch (source)
			{
			case MenuKind.Inventory:
				if (mode != HeroMode.Unequipped || (int)hero.HelpMode() < 9)
				{
					return ItemHelpers.EmptyMenu;
				}
				return ItemHelpers.SellMenu;
			case MenuKind.Storage:
			default:
				return null;
			case MenuKind.Shop:
				return ItemHelpers.BuyMenu;
			}
		}
		case MenuKind.Weapons:
			return ItemHelpers.WeaponMenu;
		}
	}

	/// <summary>
	/// Wraps the item in a new Firearm and equips it, then plays sound 45. The casts require a
	/// TreasureHero and an IBuildable.
	/// </summary>
	public static void AssignToHero(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		TreasureHero treasureHero = (TreasureHero)hero;
		IBuildable buildable = (IBuildable)item;
		treasureHero.EquipGun(new Firearm(buildable));
		GameAudio.Instance.PlaySoundEffect(45);
	}

	public static void EquipItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		// The help check runs before the assignment, so it sees the hero's equipment unchanged.
		HelpScreen.TryShowInventoryHelp(GameServices.GetDynamicMenuManager().ScreenManager, playerIndex, (TreasureHero)hero, (IBuildable)item);
		ItemHelpers.AssignToHero(playerIndex, item, hero);
	}

	/// <summary>
	/// The item goes into the bag first, and is removed from the safe only if that add succeeds, so
	/// a full bag leaves everything in place and plays sound 68. GetAmount serves as the item's
	/// slot index in the safe.
	/// </summary>
	private static void PickUpItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		SlotContainer bag = ((TreasureHero)hero).Bag();
		if (bag.AddStateBlock(new Firearm((IBuildable)item)))
		{
			HomeLevel level = ((TreasureHero)hero).CurrentLevel();
			SlotContainer levelSlots = level.GetSafeContents();
			levelSlots.RemoveStateBlockByIndex(((IPlaceable)item).GetAmount());
			GameAudio.Instance.PlaySoundEffect(45);
			HelpScreen.TryShowSafeHelp(GameServices.GetDynamicMenuManager().ScreenManager, playerIndex, (TreasureHero)hero);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
	}

	private static void BuyItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		IBuildable buildable = (IBuildable)item;
		float price = ((IPlaceable)buildable).GetCost();
		TreasureHero treasureHero = (TreasureHero)hero;
		SlotContainer bag = ((TreasureHero)hero).Bag();
		// The price is a float compared against whole coins and truncated when deducted, so a
		// price of 9.7 costs 9 coins. The full-bag check comes before any coins move, so a failed
		// purchase changes nothing.
		if (treasureHero.Coins() >= price && !treasureHero.CheckFullBag())
		{
			treasureHero.SetCoins(treasureHero.Coins() - (int)price);
			treasureHero.CurrentLevel().GetShopStock().RemoveStateBlockByIndex(((IPlaceable)buildable).GetAmount());
			bag.AddStateBlock(new Firearm(buildable));
			bag.OnCleared();
			GameAudio.Instance.PlaySoundEffect(61);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
	}

	/// <summary>
	/// Same add-then-remove order as PickUpItem, in the other direction: the bag slot is freed only
	/// once the safe has accepted the item.
	/// </summary>
	private static void StoreItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		HomeLevel level = ((TreasureHero)hero).CurrentLevel();
		SlotContainer levelSlots = level.GetSafeContents();
		if (levelSlots.AddStateBlock(new Firearm((IBuildable)item)))
		{
			SlotContainer bag = ((TreasureHero)hero).Bag();
			bag.RemoveStateBlockByIndex(((IPlaceable)item).GetAmount());
			GameAudio.Instance.PlaySoundEffect(45);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
	}

	/// <summary>
	/// No checks and no sound. GetLevel is the sale value and is added both to the hero's coins and
	/// to the running weapon sales total before the bag slot at GetAmount is cleared.
	/// </summary>
	private static void SellItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		IBuildable buildable = (IBuildable)item;
		int value = ((IPlaceable)buildable).GetLevel();
		TreasureHero treasureHero = (TreasureHero)hero;
		treasureHero.SetCoins(treasureHero.Coins() + value);
		treasureHero.SetWeaponSales(treasureHero.WeaponSales() + value);
		treasureHero.Bag().RemoveStateBlockByIndex(((IPlaceable)buildable).GetAmount());
	}

	/// <summary>
	/// Unlike the other moves, the bag slot is cleared before the garden bag is tried, so the
	/// outcome of the add only chooses between sound 68 and sound 65.
	/// </summary>
	private static void DropItem(PlayerIndex? playerIndex, IDescriptible item, HeroBase hero)
	{
		IBuildable buildable = (IBuildable)item;
		SlotContainer bag = ((TreasureHero)hero).Bag();
		bag.RemoveStateBlockByIndex(((IPlaceable)buildable).GetAmount());
		if (((TreasureHero)hero).GardenBag().AddStateBlock(new Firearm((IBuildable)item)))
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(65);
		}
	}
}
