/*
 * Holds the game's tuning values as static fields and reads the grade-indexed stat tables through
 * getters that clamp the grade. Static initializers run top to bottom when the type is first used.
 * Fields that copy another field, such as SeedText or the seed copies of RandomSeed, take that
 * value once and do not follow later changes. UpgradeTable is filled at that time by
 * CreateUpgradeTable. Hash computes 32-bit FNV-1a over the characters of a string, and SeedHash
 * and HashWithSalt fold its result into non-negative ranges.
 */
using System;
using Microsoft.Xna.Framework;

public static class GameTuning
{
    /// <summary>
    /// Values are explicit and not consecutive. FirstWeapon to LastWeapon spans 0 to 3, and
    /// RangeStart to RangeEnd spans the 20 codes 38 to 57. Nothing is named for 5 to 36 or 58 to
    /// 63.
    /// </summary>
    public enum CodeValue
    {
        FirstWeapon = 0,
        LastWeapon = 3,
        const_1 = 4,
        const_2 = 37,
        RangeStart = 38,
        RangeEnd = 57,
        ITEM_DRAW_OVERLAY_ARROW_UP = 64
    }

    /// <summary>
    /// One Random shared by every caller, so each draw advances the same sequence; System.Random is
    /// not thread-safe, so draws should stay on one thread.
    /// </summary>
    public static Random Rng = new Random();

    public static string ProjectName = "TreasureHunt";

    /// <summary>
    /// Copied from ProjectName during type initialization; assigning ProjectName afterwards changes
    /// neither SeedText nor the number SeedHash returns.
    /// </summary>
    public static string SeedText = ProjectName;

    // Inventory screen layout (pixels): list columns and menu rows.
    public static int BoardHeight = 660;
    public static int BoardWidth = 440;
    public static int PanelWidth = 100;
    public static int SidebarWidth = 110;
    public static int MenuWidth = 120;

    // Bag, shop and saves.
    public static int DrawLimit = 10;
    public static int[] TierThresholds = new int[] { 15, 20, 30, 40, 50 };
    /// <summary>
    /// Twenty strictly ascending values, from 300 up to 15000.
    /// </summary>
    public static int[] TierIndices = new int[] { 300, 400, 500, 600, 800, 1000, 1200, 1500, 1800, 2200, 2600, 3000, 3500, 4000, 5000, 6000, 7500, 9000, 11000, 15000 };
    public static float CriticalMultiplier = 1.5f;
    public static float ThrowRange = 3f;
    public static float MissChance = 0.5f;
    public static int StartingLives = 10;
    public static float WobbleAmount = 0.25f;

    // Clips (a count of RandomSeed never runs out) and clip sizes per weapon.
    public static int RandomSeed = 9999;
    /// <summary>
    /// This and the other seed fields below copy RandomSeed, which works only because RandomSeed's
    /// initializer runs earlier in the file; a field moved above it would read the default 0. Each
    /// copy is independent, so changing RandomSeed at run time leaves all of them at 9999.
    /// </summary>
    public static int InitialSeed = RandomSeed;
    public static int MaxStacks = 6;
    public static int SeedOffset = RandomSeed;
    public static int SpawnPointCount = 2;
    public static int LetterSeed = RandomSeed;
    public static int AlphabetSize = 40;
    public static int DifficultySeed = RandomSeed;
    public static int DifficultyLevel = 1;
    public static int ResetSeed = RandomSeed;
    public static int ResetCount = 10;
    public static int ComboLimit = 5;

    // Weapon bases: damage divisor, shot speed (px/s), range (px), load (ms), reload (ms).
    public static float SwayAmount = 1f;
    public static float ArcRange = 600f;
    public static float ShootRange = 450f;
    public static float BlastRange = 250f;
    public static float HomeRange = 1200f;
    public static float BobAmount = 0.5f;
    public static float TravelTime = 500f;
    public static float LaunchDelay = 250f;
    public static float ReloadTime = 500f;
    public static float CooldownTime = 1500f;
    public static float JitterAmount = 3f;
    public static float MaxDistance = 750f;
    public static float MinDistance = 550f;
    public static float PanDistance = 80f;
    public static float FallDistance = 2500f;
    public static float NudgeAmount = 0.3f;
    public static float ParticleLife = 350f;
    public static float SoundCooldown = 600f;
    public static float MusicFade = 100f;
    public static float DayLength = 2000f;
    public static float TurnTime = 400f;
    public static float RoundTime = 300f;
    public static float PauseTime = 300f;
    public static float OffsetY = 500f;
    public static float Padding = 40f;
    /// <summary>
    /// Four offsets, each with equal x and y, ranging from -12 to -24.
    /// </summary>
    public static Vector2[] vector2_0 = new Vector2[] { new Vector2(-12f, -12f), new Vector2(-16f, -16f), new Vector2(-12f, -12f), new Vector2(-24f, -24f) };

    // Hair (index 0 = none, 1..15 = hair styles) and hats (16..35): extra jumps, damage taken,
    // pistol, shotgun, machine gun and bazooka damage, reload, load, shot speed, range.
    public static UpgradeStats[] UpgradeTable = CreateUpgradeTable();

    // Loot: gem and weapon rolls of chests, chest contents, cash dropped by kills.
    public static int ArmorCap = 20;
    public static int ShieldCap = 60;
    public static int ShieldRegen = 50;
    public static int ArmorRegen = 95;
    public static float RegenRate = 1f;
    public static float RegenInterval = 3f;
    public static float DerivedScale = 0.25f;
    public static float HitChance = 0.5f;
    // Per chest kind, pairs of rows {min, max}; columns: gems (lower, same, higher stratum), weapons (same, next),
    // small cash, big cash, cannons (same, next), hats.
    public static int[][][] StageTables = new int[][][]
    {
        new int[][]
        {
            new int[] { 1, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, new int[] { 3, 2, 0, 1, 0, 2, 0, 0, 0, 0 },
            new int[] { 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, new int[] { 2, 3, 1, 1, 0, 1, 1, 1, 0, 0 }
        },
        new int[][]
        {
            new int[] { 1, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, new int[] { 3, 3, 1, 1, 0, 2, 1, 1, 0, 1 },
            new int[] { 0, 2, 0, 1, 0, 0, 0, 0, 0, 0 }, new int[] { 2, 4, 1, 1, 1, 2, 1, 1, 0, 0 }
        },
        new int[][]
        {
            new int[] { 1, 2, 0, 1, 0, 1, 0, 0, 0, 0 }, new int[] { 3, 4, 1, 2, 1, 3, 1, 1, 1, 1 },
            new int[] { 0, 2, 1, 1, 0, 1, 0, 0, 0, 0 }, new int[] { 2, 4, 2, 2, 1, 2, 1, 1, 1, 1 }
        },
        new int[][]
        {
            new int[] { 2, 2, 1, 1, 0, 2, 1, 0, 0, 0 }, new int[] { 4, 5, 2, 2, 1, 4, 2, 1, 1, 1 },
            new int[] { 1, 3, 1, 1, 1, 1, 1, 0, 0, 0 }, new int[] { 3, 5, 3, 2, 1, 3, 2, 1, 1, 1 }
        },
        new int[][]
        {
            new int[] { 2, 3, 1, 1, 1, 2, 1, 1, 0, 0 }, new int[] { 4, 6, 3, 2, 2, 4, 2, 1, 1, 1 },
            new int[] { 1, 3, 2, 1, 1, 2, 1, 0, 1, 0 }, new int[] { 3, 6, 4, 3, 2, 4, 3, 1, 1, 1 }
        }
    };

    // Hero: energy regeneration at home, popups, fog of war, movement.
    public static double ShakeDecay = 0.005;
    public static float CapacityLimit = 1500f;
    public static float CapacityMin = 40f;
    public static float PriceStep = 300f;
    public static int ExtraLives = 2;
    public static int ReplayCap = 60;
    public static int HistorySize = 20;
    public static float DoubleRate = 2.5f;
    public static float GrowthRate = 1f;
    public static float ChanceRoll = 5f;
    public static int FrameRate = 48;
    public static Base.MouseButton SecondaryMouseButton = Base.MouseButton.Middle;
    public static Base.MouseButton TertiaryMouseButton = Base.MouseButton.Right;

    // Achievement targets.
    public static int MaxLevel = 10;
    /// <summary>
    /// TimeSpan.TicksPerMinute is 600,000,000 ticks of 100 ns each, so this limit is exactly one
    /// minute.
    /// </summary>
    public static long TimeLimitTicks = TimeSpan.TicksPerMinute;
    public static int WaveSize = 20;
    public static int MaxWaves = 20;
    public static int StartingGold = 2000;
    public static int UpgradeCostBase = 500;
    public static int RepairCost = 500;
    public static int SellCostBase = 500;
    public static int RentCost = 500;
    public static int ScoreGoal = 1000000;
    public static int BronzeThreshold = 250000;
    public static int SilverThreshold = 500000;
    public static int GoldThreshold = 250000;
    public static int SpawnIntervalMs = 300;

    // Monsters and traps: contact damage factors (the damage is taken every frame of contact: about one point a
    // frame in the first stratum), speeds (px per frame), health factors, drop chances (1 in N).
    public static float RecoilAmount = 0.1f;
    public static float SpreadRate = 0.075f;
    public static float DecayRate = 0.04f;
    public static float FreezeRate = 0.05f;
    public static float BurnRate = 0.1f;
    public static float DriftRate = 0.075f;
    public static float FadeAmount = 0.05f;
    public static float ImpactRate = 0.05f;
    public static int MaxHealth = 100;
    /// <summary>
    /// This and the next three weight arrays each hold four ascending values; an index outside 0 to
    /// 3 throws IndexOutOfRangeException.
    /// </summary>
    public static float[] BonusWeights = new float[] { 1f, 1.5f, 2.5f, 4f };
    public static float[] CurveWeights = new float[] { 0.6f, 1f, 1.8f, 3f };
    public static float[] PenaltyWeights = new float[] { 1.5f, 2f, 2.5f, 3f };
    public static float[] CurveOffsets = new float[] { 1f, 1.5f, 2f, 2.5f };
    public static float EdgeBias = 1.2f;
    public static float EdgeSpread = 6f;
    public static float MultiplierA = 1.15f;
    public static float MultiplierB = 5f;
    public static float MultiplierC = 0.5f;
    public static float MultiplierD = 2f;
    public static float MultiplierE = 1.1f;
    public static float MultiplierF = 5f;
    public static int StartRow = 2;
    public static int StartColumn = 3;
    public static int StartSlot = 1;
    public static int StartLane = 1;
    public static int TierCount = 3;
    public static int RetryLimit = 2;
    public static int SightRange = 800;
    public static int MaxEnemies = 10;
    public static int KeyCost = 300;
    public static int ChestCost = 600;
    public static int ShopPriceLow = 1000;
    public static int ShopPriceRange = 2000;
    public static int ShopPriceMin = 800;
    public static int ShopPriceSpan = 1200;
    public static float ZoomMin = 4f;
    public static float ZoomMax = 2f;

    // Colours per stratum: fog, background tint, map, block tint.
    public static Color[] PrimaryPalette = new Color[]
    {
        new Color(20, 30, 60), new Color(25, 25, 20), new Color(40, 28, 18), new Color(35, 30, 25), new Color(20, 35, 40), new Color(30, 20, 40),
        new Color(45, 20, 15), new Color(15, 35, 20), new Color(40, 40, 50), new Color(50, 15, 30), new Color(10, 10, 25), new Color(5, 5, 5)
    };
    /// <summary>
    /// The Primary, Secondary, Tertiary and Accent palettes and genum61_0 each hold twelve entries,
    /// so a single index from 0 to 11 is valid in all five.
    /// </summary>
    public static Color[] SecondaryPalette = new Color[]
    {
        new Color(200, 220, 255), new Color(255, 255, 255), new Color(235, 215, 190), new Color(220, 210, 200), new Color(190, 225, 235), new Color(215, 195, 235),
        new Color(240, 190, 170), new Color(185, 230, 195), new Color(225, 225, 240), new Color(245, 175, 205), new Color(170, 170, 220), new Color(150, 150, 150)
    };
    public static Color[] TertiaryPalette = new Color[]
    {
        new Color(90, 120, 200), new Color(120, 110, 90), new Color(140, 100, 60), new Color(120, 105, 90), new Color(70, 125, 140), new Color(110, 80, 140),
        new Color(150, 70, 50), new Color(60, 125, 75), new Color(130, 130, 150), new Color(160, 60, 100), new Color(50, 50, 110), new Color(40, 40, 40)
    };
    public static Color[] AccentPalette = new Color[]
    {
        Color.White, Color.CornflowerBlue, Color.SandyBrown, Color.LightGray, Color.Turquoise, Color.MediumPurple,
        Color.OrangeRed, Color.LightGreen, Color.Silver, Color.HotPink, Color.SlateBlue, Color.Gold
    };
    /// <summary>
    /// Three entries, each double the one before: 2, 4, 8.
    /// </summary>
    public static float[] ComboMultipliers = new float[] { 2f, 4f, 8f };
    /// <summary>
    /// Twelve consecutive raw values, 80 through 91, cast to AppearanceLimit in order; a cast like
    /// this does not require them to be named members of the enum.
    /// </summary>
    public static AppearanceLimit[] genum61_0 = new AppearanceLimit[]
    {
        (AppearanceLimit)80, (AppearanceLimit)81, (AppearanceLimit)82, (AppearanceLimit)83, (AppearanceLimit)84, (AppearanceLimit)85,
        (AppearanceLimit)86, (AppearanceLimit)87, (AppearanceLimit)88, (AppearanceLimit)89, (AppearanceLimit)90, (AppearanceLimit)91
    };

    // Name parts of the generated characters.
    public static string[] FirstNames = new string[] { "杰克", "汤姆", "比利", "山姆", "马克", "雷克斯", "乔", "麦克斯" };
    /// <summary>
    /// This array and the five name arrays around it hold eight entries each, so one index from 0
    /// to 7 is valid for all of them.
    /// </summary>
    public static string[] AdjectiveWords = new string[] { "勇敢的", "疯狂的", "幸运的", "沉默的", "贪婪的", "快速的", "大胆的", "老" };
    public static string[] NounWords = new string[] { "矿工", "猎人", "挖掘者", "船长", "枪手", "探险家", "牛仔", "铁匠" };
    public static string[] GirlNames = new string[] { "莉莉", "安娜", "露西", "艾玛", "萨拉", "米娅", "佐伊", "凯特" };
    public static string[] ModifierWords = new string[] { "美丽的", "狂野的", "聪明的", "甜蜜的", "危险的", "闪亮的", "神秘的", "勇敢的" };
    public static string[] SuffixWords = new string[] { "女矿工", "女猎人", "公主", "女王", "女枪手", "探险家", "女牛仔", "女巫" };

    // Stat tables by grade (metal or gem grade, or stratum for monsters and traps), columns in StatIndex order:
    // Min, Max, Average, Power, Speed, Health, AnimationUp, OuterWhiteDot.
    private static int[][] scaledStats = new int[][]
    {
        new int[] { 10, 20, 0, 12, 8, 60, 10, 0 },
        new int[] { 15, 30, 0, 15, 10, 90, 13, 0 },
        new int[] { 22, 45, 0, 19, 13, 135, 16, 0 },
        new int[] { 34, 68, 0, 23, 16, 200, 20, 0 },
        new int[] { 50, 100, 0, 29, 20, 300, 25, 0 },
        new int[] { 76, 152, 0, 37, 24, 450, 31, 0 },
        new int[] { 114, 228, 0, 46, 31, 680, 38, 0 },
        new int[] { 170, 340, 0, 57, 38, 1020, 48, 0 },
        new int[] { 256, 512, 0, 72, 48, 1540, 60, 0 },
        new int[] { 384, 768, 0, 90, 60, 2300, 75, 0 }
    };

    /// <summary>
    /// Only the first two columns are non-zero, so any other column read through GetBonusStat
    /// returns 0 for every grade.
    /// </summary>
    private static int[][] bonusStats = new int[][]
    {
        new int[] { 8, 15, 0, 0, 0, 0, 0, 0 },
        new int[] { 15, 30, 0, 0, 0, 0, 0, 0 },
        new int[] { 30, 55, 0, 0, 0, 0, 0, 0 },
        new int[] { 50, 95, 0, 0, 0, 0, 0, 0 },
        new int[] { 90, 170, 0, 0, 0, 0, 0, 0 },
        new int[] { 160, 300, 0, 0, 0, 0, 0, 0 },
        new int[] { 280, 520, 0, 0, 0, 0, 0, 0 },
        new int[] { 480, 900, 0, 0, 0, 0, 0, 0 },
        new int[] { 820, 1500, 0, 0, 0, 0, 0, 0 },
        new int[] { 1400, 2600, 0, 0, 0, 0, 0, 0 }
    };

    /// <summary>
    /// Columns 4 to 6 are zero in every row. The last column starts at 60 for grade 0, then 100,
    /// and rises by 50 per grade to 500 at grade 9.
    /// </summary>
    private static int[][] finalStats = new int[][]
    {
        new int[] { 12, 22, 15, 50, 0, 0, 0, 60 },
        new int[] { 22, 45, 25, 90, 0, 0, 0, 100 },
        new int[] { 45, 80, 40, 160, 0, 0, 0, 150 },
        new int[] { 75, 140, 65, 280, 0, 0, 0, 200 },
        new int[] { 135, 255, 100, 480, 0, 0, 0, 250 },
        new int[] { 240, 450, 160, 820, 0, 0, 0, 300 },
        new int[] { 420, 780, 250, 1400, 0, 0, 0, 350 },
        new int[] { 720, 1350, 400, 2400, 0, 0, 0, 400 },
        new int[] { 1230, 2250, 650, 4000, 0, 0, 0, 450 },
        new int[] { 2100, 3900, 1000, 6800, 0, 0, 0, 500 }
    };

    /// <summary>
    /// Five entries for belts 0 to 4; GetBaseReward clamps the belt, so belt 7 yields 550 and belt
    /// -1 yields 100.
    /// </summary>
    private static int[] energyByBelt = new int[] { 100, 160, 250, 380, 550 };

    /// <summary>
    /// Belt 0 costs 0; GetLevelPrice clamps the belt the same way as for energyByBelt.
    /// </summary>
    private static int[] priceByBelt = new int[] { 0, 2000, 8000, 25000, 60000 };

    /// <summary>
    /// Builds the 36 upgrade rows read as UpgradeTable. The loop gives indices 0 to 15 one
    /// identical row, a zero count with every factor 1f. Indices 16 to 35 are then set one by one,
    /// each differing from that row in at least one argument. Index 35, for example, has count 1,
    /// first factor 0.8f and the next four factors 1.25f. Assigning index 36 would throw unless the
    /// array size is raised.
    /// </summary>
    private static UpgradeStats[] CreateUpgradeTable()
    {
        UpgradeStats[] table = new UpgradeStats[36];
        for (int i = 0; i < 16; i++)
        {
            table[i] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        }
        table[16] = new UpgradeStats(0, 1f, 1f, 1f, 1.1f, 1f, 1f, 1f, 1f, 1f);
        table[17] = new UpgradeStats(0, 0.9f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[18] = new UpgradeStats(0, 1f, 1f, 1.1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[19] = new UpgradeStats(1, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[20] = new UpgradeStats(0, 0.85f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[21] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1.15f);
        table[22] = new UpgradeStats(0, 0.95f, 1.1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[23] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1.2f, 1f);
        table[24] = new UpgradeStats(0, 1f, 1.1f, 1.1f, 1.1f, 1.1f, 1f, 1f, 1f, 1f);
        table[25] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1f, 0.85f, 1f, 1f, 1f);
        table[26] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1.15f, 1f, 1f, 1f, 1f);
        table[27] = new UpgradeStats(0, 1f, 1f, 1f, 1f, 1f, 1f, 0.85f, 1f, 1f);
        table[28] = new UpgradeStats(0, 1f, 1.2f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[29] = new UpgradeStats(0, 0.9f, 1f, 1f, 1.2f, 1f, 1f, 1f, 1f, 1f);
        table[30] = new UpgradeStats(1, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1.1f);
        table[31] = new UpgradeStats(2, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[32] = new UpgradeStats(0, 0.75f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[33] = new UpgradeStats(0, 0.7f, 1f, 1.15f, 1f, 1f, 1f, 1f, 1f, 1f);
        table[34] = new UpgradeStats(0, 1f, 1.2f, 1.2f, 1.2f, 1.2f, 0.9f, 1f, 1f, 1f);
        table[35] = new UpgradeStats(1, 0.8f, 1.25f, 1.25f, 1.25f, 1.25f, 1f, 1f, 1f, 1f);
        return table;
    }

    /// <summary>
    /// Clamps the grade into 0 to table.Length - 1, so out-of-range grades read the first or last
    /// row: grade 12 in a ten-row table reads row 9, and grade -3 reads row 0. The column (int)stat
    /// is not clamped and must be 0 to 7, the width of every row.
    /// </summary>
    private static int GetStat(int[][] table, int grade, StatIndex stat)
    {
        if (grade < 0)
        {
            grade = 0;
        }
        if (grade >= table.Length)
        {
            grade = table.Length - 1;
        }
        return table[grade][(int)stat];
    }

    public static int GetScaledStat(int grade, StatIndex stat)
    {
        return GetStat(scaledStats, grade, stat);
    }

    public static int GetBonusStat(int grade, StatIndex stat)
    {
        return GetStat(bonusStats, grade, stat);
    }

    public static int GetFinalStat(int grade, StatIndex stat)
    {
        return GetStat(finalStats, grade, stat);
    }

    /// <summary>
    /// Triples the value, so 500 becomes 1500; in the default unchecked context a value above
    /// int.MaxValue / 3 wraps around.
    /// </summary>
    public static int GetScaledPrice(int value)
    {
        return value * 3;
    }

    public static int GetBaseReward(int belt)
    {
        return energyByBelt[Math.Min(Math.Max(belt, 0), energyByBelt.Length - 1)];
    }

    public static int GetLevelPrice(int belt)
    {
        return priceByBelt[Math.Min(Math.Max(belt, 0), priceByBelt.Length - 1)];
    }

    /// <summary>
    /// With DrawLimit 10, a bag of 15 gives (15 - 10) * 15 * 20 = 1500. A bag of exactly 10 gives
    /// 0, and a smaller bag gives a negative reward.
    /// </summary>
    public static int GetTierReward(int bagSize)
    {
        return (bagSize - DrawLimit) * bagSize * 20;
    }

    /// <summary>
    /// Returns the same constant on every call, independent of any field.
    /// </summary>
    public static float GetReciprocalScale()
    {
        return 1.5f;
    }

    /// <summary>
    /// Masking with 0x7fffffff clears the sign bit, so the result lies in 0 to int.MaxValue; it
    /// changes only if SeedText is reassigned.
    /// </summary>
    public static int SeedHash()
    {
        return Hash(SeedText) & 0x7fffffff;
    }

    public static int HashWithSalt(string text, int salt)
    {
        // The salt is spread by salt * 7919 + 104729 and XORed into the string hash. Casting to
        // uint before the modulo keeps the result non-negative, in 0 to 999,999. Salt 0 XORs with
        // 104729 and salt 1 with 112648. Large salts make the int product wrap in the default
        // unchecked context.
        return (int)((uint)(Hash(text) ^ (salt * 7919 + 104729)) % 1000000u);
    }

    private static int Hash(string text)
    {
        // 2166136261 and 16777619 are the 32-bit FNV offset basis and prime; null text skips the
        // loop and returns the basis reinterpreted as int.
        uint hash = 2166136261u;
        if (text != null)
        {
            foreach (char c in text)
            {
                // XOR before multiply is the FNV-1a order. It works on UTF-16 chars rather than
                // bytes, so non-ASCII text hashes differently from byte-wise FNV-1a.
                hash = (hash ^ c) * 16777619u;
            }
        }
        // The cast keeps the bits, so hashes of 2^31 or more come out negative; the callers above
        // undo this by masking or by recasting to uint.
        return (int)hash;
    }
}
