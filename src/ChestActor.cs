/*
 * Builds a treasure chest actor whose closed and open sprites depend on its ChestKind, and whose
 * contents live in a SlotContainer. Both constructors share Initialize, which sets the contact
 * trigger, creates the container, and preloads both sprites so SetOpen can swap them. SpawnRewards
 * adjusts the incoming index for the big chest kinds, empties gaps in the container and hands off
 * to FillArray. FillArray then rolls a count for each of ten columns of a min/max table pair and
 * adds that many items of the matching type.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using PlatformBase;
using TreasureHunt;

// Token: 0x02000480 RID: 1152
public sealed partial class ChestActor : SimpleCollisionActor
{
    // Token: 0x040023C0 RID: 9152
    private static string[] m_textures = new string[]
    {
        "textures/sprites/Chest/ChestSmall",
        "textures/sprites/Chest/ChestMedium",
        "textures/sprites/Chest/ChestBig",
        "textures/sprites/Chest/ChestBig",
        "textures/sprites/Chest/ChestBig"
    };

    // Token: 0x040023C1 RID: 9153
    private static string[] m_texturesOpen = new string[]
    {
        "textures/sprites/Chest/ChestSmallOpen",
        "textures/sprites/Chest/ChestMediumOpen",
        "textures/sprites/Chest/ChestBigOpen",
        "textures/sprites/Chest/ChestBigOpen",
        "textures/sprites/Chest/ChestBigOpen"
    };

    // Token: 0x040023C2 RID: 9154
    private Point m_pLocalPosition;

    // Token: 0x040023C4 RID: 9156
    private static int m_nTreasureCapacity = 15;

    // Token: 0x040023C5 RID: 9157
    private Texture2D m_closedSprite;

    // Token: 0x040023C6 RID: 9158
    private Texture2D m_openSprite;

    // Token: 0x040023C7 RID: 9159
    private SlotContainer m_treasureHolder;

    // Token: 0x040023C8 RID: 9160
    private bool m_isOpened;

    // Token: 0x040023C9 RID: 9161
    private ChestKind m_evolutionLevel;

    // Token: 0x06001FA9 RID: 8105 RVA: 0x000E246C File Offset: 0x000E066C
    public ChestActor(ContentManager contentManager, ClusterSet _clusterSet, TreasureHero _hero, bool _isOpened, ChestKind _evolutionLevel) : base(contentManager, (!_isOpened) ? m_textures[(int) _evolutionLevel] : m_texturesOpen[(int) _evolutionLevel], (!_isOpened) ? m_textures[(int) _evolutionLevel] : m_texturesOpen[(int) _evolutionLevel], _clusterSet, _hero)
    {
        // The base gets the open or closed texture path from _isOpened for both its map and draw
        // textures.
        Initialize(_hero, contentManager, _isOpened, _evolutionLevel);
    }

    // Token: 0x06001FAA RID: 8106 RVA: 0x000E2588 File Offset: 0x000E0788
    public ChestActor(ContentManager contentManager, Texture2D mapTex, Texture2D drawTex, Color[] cData, ClusterSet _clusterSet, TreasureHero _hero, bool _isOpened, ChestKind _evolutionLevel) : base(contentManager, mapTex, drawTex, cData, _clusterSet, _hero)
    {
        Initialize(_hero, contentManager, _isOpened, _evolutionLevel);
    }

    // Token: 0x06001FAC RID: 8108 RVA: 0x000E2698 File Offset: 0x000E0898
    private void  Initialize(TreasureHero _hero, ContentManager contentManager, bool _isOpened, ChestKind _evolutionLevel)
    {
        // The trigger is given this chest and the hero, so contact with the hero is routed through
        // it.
        base.CurrentContactTrigger = new TilePlacementTrigger(this, _hero);
        // Every chest gets a new container of capacity m_nTreasureCapacity (15), so chests never
        // share contents.
        SetEntityPool(new SlotContainer(m_nTreasureCapacity));
        m_isOpened = _isOpened;
        // Both textures are loaded here whatever _isOpened is, which lets SetOpen switch sprites
        // without touching the ContentManager.
        m_closedSprite = contentManager.Load<Texture2D>(m_textures[(int) _evolutionLevel]);
        m_openSprite = contentManager.Load<Texture2D>(m_texturesOpen[(int) _evolutionLevel]);
        m_evolutionLevel = _evolutionLevel;
    }

    // Token: 0x06001FAD RID: 8109 RVA: 0x000E26F8 File Offset: 0x000E08F8
    public void SpawnRewards(int _numberOfTreasures)
    {
        // Only BigGold and BigDiamond shift the index. Other kinds pass it through unchanged.
        if (m_evolutionLevel == ChestKind.BigGold || m_evolutionLevel == ChestKind.BigDiamond)
        {
            // BigDiamond raises the index by one and BigGold lowers it by one. For example,
            // BigGold with 0 gives -1, which the next line clamps back to 0.
            _numberOfTreasures = ((m_evolutionLevel != ChestKind.BigDiamond) ? (_numberOfTreasures - 1) : (_numberOfTreasures + 1));
            _numberOfTreasures = ((_numberOfTreasures < 0) ? 0 : _numberOfTreasures);
            // If the raise reached GetStratumCount(), the index is pulled back by one. For
            // example, with a count of 5, BigDiamond at 4 becomes 5, then 4.
            _numberOfTreasures = ((_numberOfTreasures == CaveBankManager.GetStratumCount()) ? (_numberOfTreasures - 1) : _numberOfTreasures);
        }
        int num = CaveBankManager.GetBiomeRange(_numberOfTreasures, ColumnKind.Right);
        // Compact runs before any AddCommand or AddStateBlock call, so new entries go into a
        // compacted container.
        GetEntityPool().Compact();
        // The seed depends on the tile position. For example, tile (3, 2) gives SeedHash() + 3 +
        // 20.
        int num2 = GameTuning.SeedHash() + GetTilePosition().X + GetTilePosition().Y * 10;
        int[][] array = GameTuning.StageTables[(int) m_evolutionLevel];
        // Rows come in min/max pairs, so this picks a pair index from 0 to array.Length/2 - 1.
        int num3 = GameTuning.Rng.Next(0, array.Length / 2);
        FillArray(num, _numberOfTreasures, num2, num3, array);
    }

    // Token: 0x06001FAE RID: 8110 RVA: 0x000E27C4 File Offset: 0x000E09C4
    private void  FillArray(int _yTreasure, int _xTreasure, int _randomizeSeed, int _tableOfChestValuesIndex, int[][] _valuesOfChestType)
    {
        Random random = GameTuning.Rng;
        // The pair index becomes a row index. Row 2k holds the minimum counts and row 2k+1 the
        // maximum counts.
        _tableOfChestValuesIndex *= 2;
        // The upper bound of Next is exclusive, so the +1 makes the maximum reachable. For
        // example, a min of 1 and a max of 3 yields 1, 2 or 3 items.
        int num = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][0], _valuesOfChestType[_tableOfChestValuesIndex + 1][0] + 1);
        // This is one below _yTreasure, clamped so 0 stays 0.
        int yPosition = ((_yTreasure > 0) ? (_yTreasure - 1) : _yTreasure);
        for (int i = 0; i < num; i++)
        {
            GetEntityPool().AddCommand((GemType) yPosition, (byte) random.Next(GameTuning.ArmorCap, GameTuning.ShieldCap));
        }
        int num2 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][1], _valuesOfChestType[_tableOfChestValuesIndex + 1][1] + 1);
        for (int j = 0; j < num2; j++)
        {
            GetEntityPool().AddCommand((GemType) _yTreasure, (byte) random.Next(GameTuning.ArmorCap, GameTuning.ShieldCap));
        }
        // This is one above _yTreasure, but only while _yTreasure is below 9.
        int yPosition2 = (_yTreasure < 9) ? (_yTreasure + 1) : _yTreasure;
        int num3 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][2], _valuesOfChestType[_tableOfChestValuesIndex + 1][2] + 1);
        for (int k = 0; k < num3; k++)
        {
            GetEntityPool().AddCommand((GemType) yPosition2, (byte) random.Next(GameTuning.ShieldRegen, GameTuning.ArmorRegen));
        }
        int num4 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][3], _valuesOfChestType[_tableOfChestValuesIndex + 1][3] + 1);
        for (int l = 0; l < num4; l++)
        {
            // Each item's seed is offset by l*100, so items in this loop get different seeds.
            GetEntityPool().AddStateBlock(ItemHelpers.GenerateRandomItem(_xTreasure, _randomizeSeed + l * 100, GameTuning.ArmorCap, GameTuning.ShieldCap, false));
        }
        int num5 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][4], _valuesOfChestType[_tableOfChestValuesIndex + 1][4] + 1);
        // This is the next stratum, capped at GetStratumCount() - 1 so it stays in range.
        int xPosition = (_xTreasure < CaveBankManager.GetStratumCount() - 1) ? (_xTreasure + 1) : _xTreasure;
        for (int m = 0; m < num5; m++)
        {
            // The seeds follow the same base and step as the earlier loop, but use the higher
            // stratum and a different value range.
            GetEntityPool().AddStateBlock(ItemHelpers.GenerateRandomItem(xPosition, _randomizeSeed + m * 100, GameTuning.ShieldRegen, GameTuning.ArmorRegen, false));
        }
        int num6 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][5], _valuesOfChestType[_tableOfChestValuesIndex + 1][5] + 1);
        for (int n = 0; n < num6; n++)
        {
            // The slot size is the final Power stat for _yTreasure times RegenRate, truncated to
            // int.
            GetEntityPool().AddBufferSlotWithSize((int) (GameTuning.GetFinalStat(_yTreasure, StatIndex.Power) * GameTuning.RegenRate));
        }
        int num7 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][6], _valuesOfChestType[_tableOfChestValuesIndex + 1][6] + 1);
        for (int num8 = 0; num8 < num7; num8++)
        {
            // This is the same stat scaled by RegenInterval instead.
            GetEntityPool().AddBufferSlotWithSize((int) (GameTuning.GetFinalStat(_yTreasure, StatIndex.Power) * GameTuning.RegenInterval));
        }
        int num9 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][7], _valuesOfChestType[_tableOfChestValuesIndex + 1][7] + 1);
        for (int num10 = 0; num10 < num9; num10++)
        {
            // Gems from column 7 come from the current stratum. Column 8 uses the next stratum,
            // capped the same way as column 4.
            GetEntityPool().AddQueuedState(ItemMenus.RollRandomGem(_xTreasure));
        }
        int num11 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][8], _valuesOfChestType[_tableOfChestValuesIndex + 1][8] + 1);
        int xPosition2 = (_xTreasure < CaveBankManager.GetStratumCount() - 1) ? (_xTreasure + 1) : _xTreasure;
        for (int num12 = 0; num12 < num11; num12++)
        {
            GetEntityPool().AddQueuedState(ItemMenus.RollRandomGem(xPosition2));
        }
        int num13 = random.Next(_valuesOfChestType[_tableOfChestValuesIndex][9], _valuesOfChestType[_tableOfChestValuesIndex + 1][9] + 1);
        for (int num14 = 0; num14 < num13; num14++)
        {
            // Column 9 adds sensors built from _xTreasure.
            GetEntityPool().AddSensor(InventoryItem.CreateAppearance(_xTreasure));
        }
    }

    // Token: 0x06001FAF RID: 8111 RVA: 0x000BFB3D File Offset: 0x000BDD3D
    public SlotContainer GetEntityPool()
    {
        // This returns the container that Initialize created and SpawnRewards fills.
        return m_treasureHolder;
    }

    // Token: 0x06001FB0 RID: 8112 RVA: 0x000E2AA4 File Offset: 0x000E0CA4
    public void SetEntityPool(SlotContainer _treasureHolder)
    {
        m_treasureHolder = _treasureHolder;
    }

    // Token: 0x06001FB1 RID: 8113 RVA: 0x000BFB45 File Offset: 0x000BDD45
    public bool GetIsOpen()
    {
        return m_isOpened;
    }

    // Token: 0x06001FB2 RID: 8114 RVA: 0x000E2AAD File Offset: 0x000E0CAD
    public void SetOpen(bool _isOpened)
    {
        // The flag and the displayed texture are updated together, so GetIsOpen always matches the
        // sprite shown.
        m_isOpened = _isOpened;
        base.PictureTex = (m_isOpened ? m_openSprite : m_closedSprite);
    }

    // Token: 0x06001FB3 RID: 8115 RVA: 0x000BFB50 File Offset: 0x000BDD50
    public Point GetTilePosition()
    {
        // This is Point.Zero until SetTilePosition is called, and SpawnRewards reads it for its
        // seed.
        return m_pLocalPosition;
    }

    // Token: 0x06001FB4 RID: 8116 RVA: 0x000BFB58 File Offset: 0x000BDD58
    public void SetTilePosition(Point _pLocalPosition)
    {
        // Set this before SpawnRewards, or the seed will use the default position.
        m_pLocalPosition = _pLocalPosition;
    }

    // Token: 0x06001FB5 RID: 8117 RVA: 0x000BFA60 File Offset: 0x000BDC60
    public ChestKind GetChestKind()
    {
        // This is the kind that selects the sprites, the reward table and the index shift in
        // SpawnRewards.
        return m_evolutionLevel;
    }
}
