/*
 * Generates and streams a cave world of 1078 by 1078 cells, 60 pixels per cell, held in
 * SaveStorage.World. A world with revision 0 is generated in a fixed order: stratum rings by
 * distance from the central home, an open ring and corridor, spoke tunnels and worms, rooms, a
 * pass that links open pockets to the home ring, blocks chosen from open neighbours, and then
 * pieces, traps, monsters and loot. Generation works on the static reachableCells and
 * RoomTemplate.Occupancy grids. Update adds level banks for grid cells and registered entities
 * around the hero. Per-stratum spawn weight tables are built lazily on first request.
 */
using System;
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;
using PlatformBaseDataTypes;

public class CaveBankManager : LevelBankManager
{
    /// <summary>
    /// Pixels per cell on each axis, shared by every pixel-to-cell conversion in this class.
    /// </summary>
    public static int roomWidth = 60;

    /// <summary>
    /// Grid size in cells; with 60-pixel cells the world spans 64680 pixels across, and
    /// GenerateWorld copies both sizes into SaveStorage.World.
    /// </summary>
    public static int gridWidth = 1078;

    public static int gridHeight = 1078;

    /// <summary>
    /// The cell at the centre of the grid (1078 / 2); every distance used for strata, rings and
    /// placement is measured from it.
    /// </summary>
    public static Point entrancePoint = new Point(539, 539);

    /// <summary>
    /// The portal as a pixel position: cell (539, 588), 49 cells below the centre, which lies
    /// inside the ring carved between radii 43 and 50.
    /// </summary>
    public static Vector2 PortalPosition = new Vector2((float)(539 * 60), (float)(588 * 60));

    /// <summary>
    /// Per cell, whether it is open and counts as reached. Carve and MarkCellCarved set it during
    /// generation, and ConnectCaves finally rewrites it so that only open cells joined to the home
    /// ring remain reached.
    /// </summary>
    public static bool[][] reachableCells;

    /// <summary>
    /// PlaceTrap gives each trap a tick of minCellValue + Next(cellValueRange), which is 20 to 59.
    /// </summary>
    public static int minCellValue = 20;

    public static int cellValueRange = 40;

    /// <summary>
    /// One name per stratum index: 11 entries, matching stratumCount.
    /// </summary>
    public static string[] stratumNames = new string[]
    {
        "岩石",
        "家",
        "泥土洞穴",
        "深层泥土",
        "古代遗迹",
        "遗迹深处",
        "地牢",
        "地牢深处",
        "科技废墟",
        "科技核心",
        "天堂之门"
    };

    public static byte[] costKinds = new byte[] { 0, 0, 1, 2, 3, 5, 6, 7, 8, 9, 10 };

    private static int stratumCount = 11;

    /// <summary>
    /// TileFootprint is placed this many cells to the right of the entrance.
    /// </summary>
    private static int entranceOffset = 22;

    /// <summary>
    /// Cells this close to any edge are never opened by Carve and are marked occupied, so caves
    /// stop 30 cells short of the grid edge.
    /// </summary>
    private static int borderSize = 30;

    /// <summary>
    /// Cells nearer than this to the centre get stratum 1. A square of this half-width around the
    /// centre is also marked occupied, so tunnels and worms leave it alone.
    /// </summary>
    private static int homeRadius = 42;

    /// <summary>
    /// Inner and outer radii of the open ring that CarveHomeSurroundings cuts around the home. The
    /// firestorm orbits at 46 and ConnectCaves seeds at 45, both inside this ring.
    /// </summary>
    private static int ringInnerRadius = 43;

    private static int ringOuterRadius = 50;

    /// <summary>
    /// Width in cells of each stratum band outside the home: stratum 2 starts at radius 42, stratum
    /// 3 at 94, and stratum 10 from 458 outward.
    /// </summary>
    private static int ringWidth = 52;

    /// <summary>
    /// Rows are indexed by stratum and columns by (int)ColumnKind; GetBiomeRange reads this table
    /// for the gem and metal kinds that PlaceObjects stores.
    /// </summary>
    private static byte[][] biomeRanges = new byte[][]
    {
        new byte[] { 0, 0, 1, 0 },
        new byte[] { 0, 0, 1, 0 },
        new byte[] { 1, 0, 2, 1 },
        new byte[] { 2, 1, 3, 2 },
        new byte[] { 3, 2, 4, 3 },
        new byte[] { 4, 3, 5, 4 },
        new byte[] { 5, 4, 6, 5 },
        new byte[] { 6, 5, 7, 6 },
        new byte[] { 7, 6, 8, 7 },
        new byte[] { 8, 7, 9, 8 },
        new byte[] { 9, 8, 9, 9 }
    };

    /// <summary>
    /// Four weapon weights per stratum, with each row summing to 100; BuildShopTables copies them
    /// into columns FirstWeapon to FirstWeapon + 3.
    /// </summary>
    private static int[][] weaponWeights = new int[][]
    {
        new int[] { 100, 0, 0, 0 },
        new int[] { 100, 0, 0, 0 },
        new int[] { 70, 30, 0, 0 },
        new int[] { 50, 35, 15, 0 },
        new int[] { 35, 35, 25, 5 },
        new int[] { 25, 30, 30, 15 },
        new int[] { 20, 25, 35, 20 },
        new int[] { 15, 25, 35, 25 },
        new int[] { 10, 25, 35, 30 },
        new int[] { 10, 20, 35, 35 },
        new int[] { 5, 20, 35, 40 }
    };

    /// <summary>
    /// Length of each biomeWeights row; its columns are indexed by GameTuning.CodeValue values.
    /// </summary>
    private static int weightRowLength = 58;

    /// <summary>
    /// This table, negativeYields, primaryLayers and blockTypesByLayer start null and are filled
    /// together by BuildShopTables the first time any getter finds its table missing.
    /// </summary>
    private static int[][] biomeWeights;

    private static int[] negativeYields;

    private static int[] primaryLayers;

    private static List<GameTuning.CodeValue>[] blockTypesByLayer;

    /// <summary>
    /// Twenty flags, of which only the first four are set; GetFixedYieldFlags hands out this array
    /// directly.
    /// </summary>
    private static bool[] fixedYieldFlags = new bool[]
    {
        true, true, true, true, false, false, false, false, false, false,
        false, false, false, false, false, false, false, false, false, false
    };

    private CellGrid m_cellGrid;

    private SpawnManager m_spawnManager;

    private LoadingScreen m_loadingScreen;

    /// <summary>
    /// The cell region around the hero from the last Update; IsPointOutsideRegion tests against it.
    /// </summary>
    private Rectangle m_cellRegion;

    /// <summary>
    /// The pixel region around the hero from the last Update; IsRectOutsideRegion tests against it
    /// with one cell of margin.
    /// </summary>
    private Rectangle m_updatedRegion;

    /// <summary>
    /// Scratch lists that every Update clears and refills instead of allocating new ones.
    /// </summary>
    private List<Point> m_freeCells = new List<Point>();

    private List<CellInfo> m_freeEntities = new List<CellInfo>();

    /// <summary>
    /// Seeded in GenerateWorld and used only by the generation methods; it stays null when a saved
    /// world is loaded.
    /// </summary>
    private Random m_random;

    /// <summary>
    /// Start points for worms: ring cells, the four exits, both corridor ends, and every twelfth
    /// step of each stair and worm. CarveWorm keeps adding to this list while CarveTunnels draws
    /// from it.
    /// </summary>
    private List<Point> m_anchors = new List<Point>();

    public CaveBankManager(DynamicLevel a_level, CellGrid a_cellGrid, SpawnManager a_spawnManager, LoadingScreen a_loadingScreen)
        : base(a_level)
    {
        m_cellGrid = a_cellGrid;
        m_spawnManager = a_spawnManager;
        m_loadingScreen = a_loadingScreen;
        m_spawnManager.SetLevel(this);
        // Only a world that has never been generated has revision 0. GenerateWorld ends by setting
        // the revision to 1, so a loaded save keeps its cells.
        if (SaveStorage.World.revision == 0)
        {
            GenerateWorld();
        }
        if (SaveStorage.World.entities == null)
        {
            SaveStorage.World.entities = new EntityRegistry();
        }
        // Runs on every construction, whether the world was just generated or loaded, and needs
        // the registry ensured above.
        RegisterEntities();
        SaveStorage.World.Recalculate();
    }

    #region Coordinates

    /// <summary>
    /// Uses truncating division, so pixel (125, 61) gives cell (2, 1). CellToWorld returns the
    /// top-left pixel of a cell, so a round trip drops the remainder.
    /// </summary>
    public static Point WorldToCell(Point a_position)
    {
        return new Point(a_position.X / roomWidth, a_position.Y / roomWidth);
    }

    public static Point CellToWorld(Point a_cell)
    {
        return new Point(a_cell.X * roomWidth, a_cell.Y * roomWidth);
    }

    public static Point PixelsToCell(int a_x, int a_y)
    {
        return WorldToCell(new Point(a_x, a_y));
    }

    public int GetTileSize()
    {
        return roomWidth;
    }

    public static int GetGridWidth()
    {
        return gridWidth;
    }

    public static int GetGridHeight()
    {
        return gridHeight;
    }

    public static Point GetEntrancePoint()
    {
        return entrancePoint;
    }

    public static int GetEntranceOffset()
    {
        return entranceOffset;
    }

    public static Vector2 GetCenterPoint()
    {
        return new Vector2((float)(entrancePoint.X * roomWidth), (float)(entrancePoint.Y * roomWidth));
    }

    public static TileCell[][] GetCellGrid()
    {
        return SaveStorage.World.cells;
    }

    public CellGrid GetWorldLayout()
    {
        return m_cellGrid;
    }

    public SpawnManager GetLevelRegistry()
    {
        return m_spawnManager;
    }

    private static bool IsInside(int a_x, int a_y)
    {
        return a_x >= 0 && a_y >= 0 && a_x < SaveStorage.World.width && a_y < SaveStorage.World.height;
    }

    public static bool HasBlock(int a_x, int a_y)
    {
        return SaveStorage.World.cells[a_x][a_y].GetTerrain() != BlockType.None;
    }

    public static bool IsOpenCell(int a_x, int a_y)
    {
        return IsInside(a_x, a_y) && !HasBlock(a_x, a_y);
    }

    /// <summary>
    /// Converts the cell to coordinates local to TileMap's origin and looks it up row-major (y *
    /// TileColumns + x). Cells off the tile map, or on a Techno_Default_1 tile, count as out of
    /// range.
    /// </summary>
    public static bool IsCellInRange(Point a_cell)
    {
        Point origin = TileMap.ComputeOrigin();
        int x = a_cell.X - origin.X;
        int y = a_cell.Y - origin.Y;
        if (x < 0 || y < 0 || x >= TileMap.TileColumns || y >= TileMap.TileRows)
        {
            return false;
        }
        return TileMap.Tiles[y * TileMap.TileColumns + x] != TileKind.Techno_Default_1;
    }

    /// <summary>
    /// An inclusive range of BlockType values, so the declared order of BlockType members decides
    /// which codes count as solid.
    /// </summary>
    public static bool IsTileCodeSolid(BlockType a_blockType)
    {
        return a_blockType >= BlockType.BuildColorTurquoise && a_blockType <= BlockType.BuildVolcanoRock;
    }

    /// <summary>
    /// Takes a pixel position, not a cell. Positions outside the grid give 0, a stratum that
    /// GetRingStratum never produces.
    /// </summary>
    public static byte GetDepthAt(Point a_position)
    {
        Point cell = WorldToCell(a_position);
        if (!IsInside(cell.X, cell.Y))
        {
            return 0;
        }
        return SaveStorage.World.cells[cell.X][cell.Y].GetStratum();
    }

    #endregion

    #region Strata and shop tables

    public static int GetStratumCount()
    {
        return stratumCount;
    }

    public static byte GetBiomeRange(int a_stratum, ColumnKind a_kind)
    {
        return biomeRanges[a_stratum][(int)a_kind];
    }

    /// <summary>
    /// Walks the weights from a_first to a_last inclusive with a running sum and returns the offset
    /// of the first weight whose sum exceeds a_roll. For example, weights 70 and 30 with roll 80
    /// give 1, because 80 ≥ 70 but 80 &lt; 100. A roll at or above the full sum returns a_total,
    /// cast to byte.
    /// </summary>
    public static byte PickWeightedIndex(int[] a_weights, GameTuning.CodeValue a_first, GameTuning.CodeValue a_last, int a_roll, int a_total)
    {
        int sum = 0;
        for (int i = (int)a_first; i <= (int)a_last; i++)
        {
            sum += a_weights[i];
            if (a_roll < sum)
            {
                return (byte)(i - (int)a_first);
            }
        }
        return (byte)a_total;
    }

    /// <summary>
    /// Lazy getter: the first call to any of the four table getters builds every table at once.
    /// </summary>
    public static int[][] GetBiomeWeights()
    {
        if (biomeWeights == null)
        {
            BuildShopTables();
        }
        return biomeWeights;
    }

    public static int[] GetNegativeYields()
    {
        if (negativeYields == null)
        {
            BuildShopTables();
        }
        return negativeYields;
    }

    public static int[] GetPrimaryLayers()
    {
        if (primaryLayers == null)
        {
            BuildShopTables();
        }
        return primaryLayers;
    }

    public static List<GameTuning.CodeValue>[] GetBlockTypesByLayer()
    {
        if (blockTypesByLayer == null)
        {
            BuildShopTables();
        }
        return blockTypesByLayer;
    }

    public static bool[] GetFixedYieldFlags()
    {
        return fixedYieldFlags;
    }

    private static void BuildShopTables()
    {
        // Inclusive count of BlockType values from BuildColorTurquoise to BuildCrate01; these
        // tables hold one entry per value in that range.
        int cannonCount = BlockType.BuildCrate01 - BlockType.BuildColorTurquoise + 1;
        negativeYields = new int[cannonCount];
        primaryLayers = new int[cannonCount];
        blockTypesByLayer = new List<GameTuning.CodeValue>[stratumCount];
        for (int i = 0; i < stratumCount; i++)
        {
            blockTypesByLayer[i] = new List<GameTuning.CodeValue>();
        }
        for (int i = 0; i < cannonCount; i++)
        {
            int layer;
            // Items 0 and 1 get a yield of 20 and layer 1. Items 2 to 8 take their own index as
            // layer. Items 9 to 19 take i - 8, kept within 2..10. From item 20 on, each pair
            // shares a layer; for example, item 23 gives 2 + 3 / 2 = 3.
            if (i < 2)
            {
                negativeYields[i] = 20;
                layer = 1;
            }
            else if (i < 9)
            {
                layer = i;
            }
            else if (i < 20)
            {
                layer = Math.Min(Math.Max(i - 8, 2), stratumCount - 1);
            }
            else
            {
                layer = 2 + (i - 20) / 2;
            }
            primaryLayers[i] = layer;
            // Only items with no yield that lie outside 9..19 are listed per layer, so items 0, 1
            // and 9 to 19 keep a layer but appear in no list.
            if (negativeYields[i] == 0 && (i < 9 || i >= 20))
            {
                blockTypesByLayer[layer].Add(GameTuning.CodeValue.ITEM_DRAW_OVERLAY_ARROW_UP + i);
            }
        }
        biomeWeights = new int[stratumCount][];
        for (int s = 0; s < stratumCount; s++)
        {
            int[] row = new int[weightRowLength];
            for (int i = 0; i < weaponWeights[s].Length; i++)
            {
                row[(int)GameTuning.CodeValue.FirstWeapon + i] = weaponWeights[s][i];
            }
            // Cannon columns start at const_1 and stop at const_2 or at the item count. An item
            // qualifies when it lies outside 9..19 and its layer is at most the stratum; strata 0
            // to 2 all share the stratum-2 set.
            List<int> cannons = new List<int>();
            for (int i = 0; i < cannonCount && (int)GameTuning.CodeValue.const_1 + i <= (int)GameTuning.CodeValue.const_2; i++)
            {
                if ((i < 9 || i >= 20) && primaryLayers[i] <= Math.Max(s, 2))
                {
                    cannons.Add((int)GameTuning.CodeValue.const_1 + i);
                }
            }
            // Shift 0 puts the heaviest cannon weight on the first column. The hats below are
            // shifted by stratum, so deeper strata favour later hat columns.
            SpreadWeights(row, cannons, 0);
            List<int> hats = new List<int>();
            for (int i = (int)GameTuning.CodeValue.RangeStart; i <= (int)GameTuning.CodeValue.RangeEnd; i++)
            {
                hats.Add(i);
            }
            SpreadWeights(row, hats, s);
            biomeWeights[s] = row;
        }
    }

    /// <summary>
    /// Shares 100 among the columns, peaking at column a_shift * count / stratumCount and falling
    /// by one per step away from it. For example, three columns with shift 0 get raw weights 4, 3
    /// and 2 (total 9), which floor to 44, 33 and 22; the lost 1 goes to the first column, giving
    /// 45, 33 and 22. An empty list leaves the row untouched.
    /// </summary>
    private static void SpreadWeights(int[] a_row, List<int> a_columns, int a_shift)
    {
        if (a_columns.Count == 0)
        {
            return;
        }
        int total = 0;
        int[] raw = new int[a_columns.Count];
        for (int i = 0; i < raw.Length; i++)
        {
            int distance = Math.Abs(i - a_shift * raw.Length / stratumCount);
            raw[i] = 1 + Math.Max(0, raw.Length - distance);
            total += raw[i];
        }
        int given = 0;
        for (int i = 0; i < raw.Length; i++)
        {
            a_row[a_columns[i]] = raw[i] * 100 / total;
            given += a_row[a_columns[i]];
        }
        a_row[a_columns[0]] += 100 - given;
    }

    #endregion

    #region Fog markers and colours

    public static bool HasMarker(int a_x, int a_y)
    {
        return SaveStorage.World.cells[a_x][a_y].GetSurface() != MarkerState.None;
    }

    /// <summary>
    /// Gives the chosen state to every cell that has object code 1 and no surface state yet.
    /// PlaceObjects puts code 1 on three spots per stratum and on the portal cell. Cells already
    /// marked keep their state.
    /// </summary>
    public static void SetMarkers(MarkerState a_state)
    {
        TileCell[][] cells = SaveStorage.World.cells;
        for (int i = 0; i < SaveStorage.World.width; i++)
        {
            for (int j = 0; j < SaveStorage.World.height; j++)
            {
                if (cells[i][j].GetObjectCode() == 1 && cells[i][j].GetSurface() == MarkerState.None)
                {
                    cells[i][j].SetSurface(a_state);
                }
            }
        }
    }

    /// <summary>
    /// Works on a disc of radius 3 cells around the pixel position (dx² + dy² ≤ 9, so offset (2, 2)
    /// is in and (3, 1) is not). The centre becomes PressureSwitch if it was None,
    /// HalfPressureSwitch or Shown. Other unmarked cells in the disc become HalfPressureSwitch, and
    /// any other state is left alone.
    /// </summary>
    public void ToggleMarker(Point a_position)
    {
        Point cell = WorldToCell(a_position);
        int radius = 3;
        TileCell[][] cells = SaveStorage.World.cells;
        for (int i = cell.X - radius; i <= cell.X + radius; i++)
        {
            for (int j = cell.Y - radius; j <= cell.Y + radius; j++)
            {
                if (!IsInside(i, j) || (i - cell.X) * (i - cell.X) + (j - cell.Y) * (j - cell.Y) > radius * radius)
                {
                    continue;
                }
                MarkerState state = cells[i][j].GetSurface();
                if (i == cell.X && j == cell.Y)
                {
                    if (state == MarkerState.None || state == MarkerState.HalfPressureSwitch || state == MarkerState.Shown)
                    {
                        cells[i][j].SetSurface(MarkerState.PressureSwitch);
                    }
                }
                else if (state == MarkerState.None)
                {
                    cells[i][j].SetSurface(MarkerState.HalfPressureSwitch);
                }
            }
        }
    }

    /// <summary>
    /// Checks a full square of side 2 * a_radius + 1, not a disc. Cells beyond the grid are
    /// ignored, so an area at the edge can still be clear.
    /// </summary>
    public bool IsAreaClear(int a_x, int a_y, int a_radius)
    {
        for (int i = a_x - a_radius; i <= a_x + a_radius; i++)
        {
            for (int j = a_y - a_radius; j <= a_y + a_radius; j++)
            {
                if (IsInside(i, j) && HasMarker(i, j))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Skips the outermost row and column on each side and counts cells that are open and carry any
    /// surface state.
    /// </summary>
    public static int CountOpenInterior()
    {
        int count = 0;
        TileCell[][] cells = SaveStorage.World.cells;
        for (int i = 1; i < SaveStorage.World.width - 1; i++)
        {
            for (int j = 1; j < SaveStorage.World.height - 1; j++)
            {
                if (cells[i][j].GetTerrain() == BlockType.None && cells[i][j].GetSurface() != MarkerState.None)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public static void MarkDeepCells()
    {
        TileCell[][] cells = SaveStorage.World.cells;
        // The passage's object code is 46 plus the offset of SecretPassage after Build in
        // TileKind. Matching cells get object code 54, the value every cell is created with and
        // which IsFreeCell treats as empty, and become Shown.
        int passage = 46 + (TileKind.SecretPassage - TileKind.Build);
        for (int i = 0; i < SaveStorage.World.width; i++)
        {
            for (int j = 0; j < SaveStorage.World.height; j++)
            {
                if (cells[i][j].GetObjectCode() == passage)
                {
                    cells[i][j].SetObjectCode(54);
                    cells[i][j].SetSurface(MarkerState.Shown);
                }
            }
        }
    }

    public byte GetCellLayerA(int a_x, int a_y)
    {
        return SaveStorage.World.cells[a_x][a_y].GetGemKind();
    }

    /// <summary>
    /// Deterministic per cell: the same (x, y) always yields the same value from 1 to 6, because
    /// Hash never returns a negative number.
    /// </summary>
    public byte GetCellSubtype(int a_x, int a_y)
    {
        return (byte)(1 + (Hash(a_x, a_y) % 6));
    }

    /// <summary>
    /// Samples every second cell from (a_x, a_y) across 2 * column count by 2 * row count cells,
    /// which is column count + 1 by row count + 1 samples, and averages the palette colour of each
    /// sample's stratum. The palette needs an entry for every stratum value. If no sample falls
    /// inside the grid, a_color keeps its value.
    /// </summary>
    public void ComputeAverageColor(int a_x, int a_y, ref Color a_color, Color[] a_palette)
    {
        int r = 0;
        int g = 0;
        int b = 0;
        int count = 0;
        for (int i = a_x; i <= a_x + 2 * CellGrid.GetColumnCount(); i += 2)
        {
            for (int j = a_y; j <= a_y + 2 * CellGrid.GetRowCount(); j += 2)
            {
                if (IsInside(i, j))
                {
                    Color color = a_palette[SaveStorage.World.cells[i][j].GetStratum()];
                    r += color.R;
                    g += color.G;
                    b += color.B;
                    count++;
                }
            }
        }
        if (count > 0)
        {
            a_color = new Color(r / count, g / count, b / count);
        }
    }

    /// <summary>
    /// Mixes the two coordinates with multiplications that wrap inside unchecked. The final mask
    /// clears the sign bit, so callers can take remainders without getting negative variants.
    /// </summary>
    private static int Hash(int a_x, int a_y)
    {
        unchecked
        {
            int h = a_x * 73856093 ^ a_y * 19349663;
            h ^= h >> 13;
            h *= 1274126177;
            return h & 0x7FFFFFFF;
        }
    }

    #endregion

    #region Streaming

    public override void Update(GameTime a_gameTime)
    {
        Point position = CurrentLevel.CurrentHero.WorldPosition;
        // Both regions are refreshed before base.Update, so any region query made during it
        // answers for the hero's current position.
        m_cellRegion = m_cellGrid.GetPaddedBoundsFromPoint(position, 1f);
        m_updatedRegion = m_cellGrid.GetPaddedWorldBoundsFromPoint(position, 1f);
        base.Update(a_gameTime);
        Rectangle cells = m_cellRegion;
        // The grid extent counted in CellGrid blocks of column count by row count cells; the
        // padded region is clipped to it so that no bank is made off the grid.
        int columns = gridWidth / CellGrid.GetColumnCount();
        int rows = gridHeight / CellGrid.GetRowCount();
        cells = Rectangle.Intersect(cells, new Rectangle(0, 0, columns, rows));
        m_freeCells.Clear();
        m_cellGrid.CollectFreeInRect(ref cells, ref m_freeCells);
        // Each cell the grid reports free in the clipped rectangle gets a new TileMapLayer bank.
        // Each registered entity found unloaded within the pixel region gets a PlatformLayer.
        foreach (Point cell in m_freeCells)
        {
            AddBank(new TileMapLayer(this, cell, null));
        }
        m_freeEntities.Clear();
        SaveStorage.World.entities.FindUnloadedIntersecting(ref m_updatedRegion, ref m_freeEntities);
        foreach (CellInfo entity in m_freeEntities)
        {
            AddBank(new PlatformLayer(this, entity));
        }
    }

    public Rectangle GetUpdatedRegion()
    {
        return m_updatedRegion;
    }

    public bool IsPointOutsideRegion(Point a_cell)
    {
        return !m_cellRegion.Contains(a_cell);
    }

    /// <summary>
    /// The pixel region is grown by one cell on every side first, so a rectangle up to one cell
    /// outside it still counts as inside.
    /// </summary>
    public bool IsRectOutsideRegion(Rectangle a_rectangle)
    {
        Rectangle region = m_updatedRegion;
        region.Inflate(CellGrid.CellWidth, CellGrid.CellHeight);
        return !region.Intersects(a_rectangle);
    }

    /// <summary>
    /// Hands the collidable to the TileMapLayer bank at its cell; if no such bank is loaded,
    /// nothing happens.
    /// </summary>
    public void LoadCollidable(Collidable a_collidable)
    {
        Point cell = CellGrid.ToCellIndex(a_collidable.WorldPosition);
        foreach (LevelBank bank in m_banks)
        {
            TileMapLayer layer = bank as TileMapLayer;
            if (layer != null && layer.GetLocation() == cell)
            {
                layer.Load(a_collidable);
                return;
            }
        }
    }

    /// <summary>
    /// Removes the collidable from the first bank whose object list holds it; if no bank holds it,
    /// nothing happens.
    /// </summary>
    public void UnloadCollidable(Collidable a_collidable)
    {
        foreach (LevelBank bank in m_banks)
        {
            if (bank.LayerObjectsList.Contains(a_collidable))
            {
                bank.Unload(a_collidable);
                return;
            }
        }
    }

    private void RegisterEntities()
    {
        // The orbit radius is 46 cells (2760 pixels), inside the carved ring. The bounds square
        // reaches four cells past the orbit on each side: with the centre at 32340 pixels, its
        // left edge is 32340 - 2760 - 240 = 29340 and its side is 6000.
        int radius = 46 * roomWidth;
        Vector2 center = GetCenterPoint();
        CircularMotionEntity firestorm = new CircularMotionEntity();
        firestorm.Kind = PlatformKind.BASE_FIRESTORM_0;
        firestorm.Bounds = new Rectangle((int)center.X - radius - 4 * roomWidth, (int)center.Y - radius - 4 * roomWidth, 2 * radius + 8 * roomWidth, 2 * radius + 8 * roomWidth);
        firestorm.motionParams = new CircularPositionUpdaterParams
        {
            DistanceToParentPivot = (float)radius,
            StartAngle = 0f,
            AngularSpeed = 0.15f,
            CircularPlatformType = default(ECircularPlatformType)
        };
        SaveStorage.World.entities.Register(firestorm);
        // The nest covers the dragon corridor, converted from cells to pixels.
        Point dragons = GetDragonCorridor().Location;
        CellInfo dragonNest = new CellInfo();
        dragonNest.Kind = PlatformKind.FIREDRAGON_E_1;
        dragonNest.Bounds = new Rectangle(dragons.X * roomWidth, dragons.Y * roomWidth, GetDragonCorridor().Width * roomWidth, GetDragonCorridor().Height * roomWidth);
        SaveStorage.World.entities.Register(dragonNest);
    }

    /// <summary>
    /// A cell rectangle starting 3 cells left of and above the cell of
    /// GameObjectPools.SecondaryPosition, 3300 / 60 + 6 = 61 cells wide and 7 high.
    /// CarveHomeSurroundings opens its middle 5 rows.
    /// </summary>
    private static Rectangle GetDragonCorridor()
    {
        Point start = WorldToCell(new Point((int)GameObjectPools.SecondaryPosition.X, (int)GameObjectPools.SecondaryPosition.Y));
        return new Rectangle(start.X - 3, start.Y - 3, 3300 / roomWidth + 6, 7);
    }

    #endregion

    #region Generation

    /// <summary>
    /// Lets code outside this class mark a cell as reached during generation; it only works after
    /// GenerateWorld has created reachableCells.
    /// </summary>
    public static void MarkCellCarved(int a_x, int a_y)
    {
        reachableCells[a_x][a_y] = true;
    }

    /// <summary>
    /// Distance is measured from the cell's centre, hence the 0.5. Inside radius 42 the stratum is
    /// 1. Beyond that, each 52 cells adds one, shifted by the noise, and the result is clamped to
    /// 2..10; for example, distance 100 with noise 0 gives 2 + 58 / 52 = 3.
    /// </summary>
    private static byte GetRingStratum(int a_x, int a_y, float a_noise)
    {
        float dx = (float)a_x + 0.5f - (float)entrancePoint.X;
        float dy = (float)a_y + 0.5f - (float)entrancePoint.Y;
        float distance = (float)Math.Sqrt((double)(dx * dx + dy * dy));
        if (distance < (float)homeRadius)
        {
            return 1;
        }
        int stratum = 2 + (int)((distance - (float)homeRadius + a_noise) / (float)ringWidth);
        return (byte)Math.Min(Math.Max(stratum, 2), stratumCount - 1);
    }

    private void Present(string a_text, string a_detail)
    {
        if (m_loadingScreen != null)
        {
            m_loadingScreen.Present(a_text, a_detail);
        }
    }

    private void GenerateWorld()
    {
        m_random = new Random(GameTuning.SeedHash());
        TileGrid world = SaveStorage.World;
        world.width = gridWidth;
        world.height = gridHeight;
        world.entities = new EntityRegistry();
        float[][] noise = BuildNoise(16, 14f);
        world.cells = new TileCell[gridWidth][];
        reachableCells = new bool[gridWidth][];
        RoomTemplate.Occupancy = new byte[gridWidth][];
        for (int i = 0; i < gridWidth; i++)
        {
            world.cells[i] = new TileCell[gridHeight];
            reachableCells[i] = new bool[gridHeight];
            RoomTemplate.Occupancy[i] = new byte[gridHeight];
            for (int j = 0; j < gridHeight; j++)
            {
                byte stratum = GetRingStratum(i, j, SampleNoise(noise, i, j, 16));
                // Every cell starts solid but unresolved (UndefinedBlock), with no surface state,
                // its ring stratum, and the same content values 16, 54, 58 and 10 that IsFreeCell
                // later reads as empty.
                world.cells[i][j] = new TileCell(BlockType.UndefinedBlock, MarkerState.None, stratum, 0, 10, 10, 16, 54, 58, 10);
            }
        }
        HomeLevel.ResetState();
        new TileMap().DrawTiles();
        new TileFootprint().TryPlace(new Point(entrancePoint.X + entranceOffset, entrancePoint.Y));
        // The border band and the home square are marked occupied, so only Carve calls with
        // a_anywhere can open them; the 7 by 5 block around the portal is reserved the same way.
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                if (i < borderSize || j < borderSize || i >= gridWidth - borderSize || j >= gridHeight - borderSize || (Math.Abs(i - entrancePoint.X) <= homeRadius && Math.Abs(j - entrancePoint.Y) <= homeRadius))
                {
                    RoomTemplate.Occupancy[i][j] = 1;
                }
            }
        }
        Point portal = WorldToCell(new Point((int)PortalPosition.X, (int)PortalPosition.Y));
        for (int i = portal.X - 3; i <= portal.X + 3; i++)
        {
            for (int j = portal.Y - 2; j <= portal.Y + 2; j++)
            {
                RoomTemplate.Occupancy[i][j] = 1;
            }
        }
        // Order matters here. The ring and corridor seed m_anchors before the worms need them.
        // ConnectCaves must see every tunnel and room. ResolveBlocks picks blocks from the final
        // open neighbours. PlaceObjects relies on the reached cells that ConnectCaves leaves
        // behind.
        CarveHomeSurroundings();
        Present("读取中... (15%)\n\n", "( 创造洞穴 )");
        CarveTunnels();
        Present("读取中... (25%)\n\n", "( 创造房间 )");
        PlaceRooms();
        ConnectCaves();
        Present("读取中... (40%)\n\n", "( 增加宝藏 )");
        ResolveBlocks();
        PlaceObjects();
        // Set last, so the constructor does not regenerate this world on a later load.
        world.revision = 1;
    }

    /// <summary>
    /// A coarse grid with one value per a_step cells, each in [-a_amplitude, a_amplitude). The two
    /// extra columns and rows let SampleNoise read index + 1 at the last cell: 1077 / 16 = 67, and
    /// 69 entries exist.
    /// </summary>
    private float[][] BuildNoise(int a_step, float a_amplitude)
    {
        int columns = gridWidth / a_step + 2;
        int rows = gridHeight / a_step + 2;
        float[][] noise = new float[columns][];
        for (int i = 0; i < columns; i++)
        {
            noise[i] = new float[rows];
            for (int j = 0; j < rows; j++)
            {
                noise[i][j] = ((float)m_random.NextDouble() * 2f - 1f) * a_amplitude;
            }
        }
        return noise;
    }

    /// <summary>
    /// A bilinear blend of the four surrounding coarse values; for example, x = 24 with step 16
    /// blends columns 1 and 2 at u = 0.5.
    /// </summary>
    private static float SampleNoise(float[][] a_noise, int a_x, int a_y, int a_step)
    {
        int i = a_x / a_step;
        int j = a_y / a_step;
        float u = (float)(a_x % a_step) / (float)a_step;
        float v = (float)(a_y % a_step) / (float)a_step;
        float top = MathHelper.Lerp(a_noise[i][j], a_noise[i + 1][j], u);
        float bottom = MathHelper.Lerp(a_noise[i][j + 1], a_noise[i + 1][j + 1], u);
        return MathHelper.Lerp(top, bottom, v);
    }

    /// <summary>
    /// Cells in the border band are never opened, and occupied cells are opened only when
    /// a_anywhere is true. Opening a cell sets its terrain to None and marks it as reached.
    /// </summary>
    private void Carve(int a_x, int a_y, bool a_anywhere)
    {
        if (a_x < borderSize || a_y < borderSize || a_x >= gridWidth - borderSize || a_y >= gridHeight - borderSize)
        {
            return;
        }
        if (!a_anywhere && RoomTemplate.Occupancy[a_x][a_y] != 0)
        {
            return;
        }
        SaveStorage.World.cells[a_x][a_y].SetTerrain(BlockType.None);
        reachableCells[a_x][a_y] = true;
    }

    /// <summary>
    /// The r² + r test rounds the disc out: radius 1 opens the full 3 by 3 square, and radius 2
    /// opens the 5 by 5 square minus its four corners, which is 21 cells.
    /// </summary>
    private void CarveDisc(int a_x, int a_y, int a_radius, bool a_anywhere)
    {
        for (int i = -a_radius; i <= a_radius; i++)
        {
            for (int j = -a_radius; j <= a_radius; j++)
            {
                if (i * i + j * j <= a_radius * a_radius + a_radius)
                {
                    Carve(a_x + i, a_y + j, a_anywhere);
                }
            }
        }
    }

    private void CarveHomeSurroundings()
    {
        Point c = entrancePoint;
        for (int i = c.X - ringOuterRadius - 1; i <= c.X + ringOuterRadius + 1; i++)
        {
            for (int j = c.Y - ringOuterRadius - 1; j <= c.Y + ringOuterRadius + 1; j++)
            {
                float dx = (float)(i - c.X) + 0.5f;
                float dy = (float)(j - c.Y) + 0.5f;
                float distance = (float)Math.Sqrt((double)(dx * dx + dy * dy));
                if (distance >= (float)ringInnerRadius && distance < (float)ringOuterRadius)
                {
                    Carve(i, j, true);
                    // Every ring cell whose coordinates sum to a multiple of 23 also becomes a
                    // worm start.
                    if ((i + j) % 23 == 0)
                    {
                        m_anchors.Add(new Point(i, j));
                    }
                }
            }
        }
        // No tunnel breaks into home and garden: the hero leaves home through the portal, and enters the garden
        // (where ToggleMode equips the block cannons of the first piece) through the home's secret passage, which
        // the second piece opens (TreasurePiece.CollectPiece). Caves still start from these ring cells.
        int exit = ringInnerRadius + 2;
        // Four extra worm starts at 45 cells from the centre, inside the ring band: above, left,
        // right and below.
        m_anchors.Add(new Point(c.X, c.Y - exit));
        m_anchors.Add(new Point(c.X - exit, c.Y - 8));
        m_anchors.Add(new Point(c.X + exit, c.Y + 1));
        m_anchors.Add(new Point(c.X + 1, c.Y + exit));
        Rectangle corridor = GetDragonCorridor();
        // The corridor is opened regardless of occupancy, leaving its top and bottom rows solid,
        // and each end becomes a worm start.
        for (int i = corridor.Left; i < corridor.Right; i++)
        {
            for (int j = corridor.Top + 1; j < corridor.Bottom - 1; j++)
            {
                Carve(i, j, true);
            }
        }
        m_anchors.Add(new Point(corridor.Left, corridor.Center.Y));
        m_anchors.Add(new Point(corridor.Right - 1, corridor.Center.Y));
    }

    private void CarveTunnels()
    {
        int spokes = 24;
        for (int k = 0; k < spokes; k++)
        {
            // There are 24 spokes, each at a random angle within the first 60% of its 15-degree
            // sector. Each runs from radius 47, inside the ring, out to between 470 and 509 cells.
            double angle = (k + m_random.NextDouble() * 0.6) * Math.PI * 2.0 / spokes;
            Point from = new Point(entrancePoint.X + (int)(Math.Cos(angle) * 47.0), entrancePoint.Y + (int)(Math.Sin(angle) * 47.0));
            int reach = 470 + m_random.Next(40);
            Point to = new Point(entrancePoint.X + (int)(Math.Cos(angle) * reach), entrancePoint.Y + (int)(Math.Sin(angle) * reach));
            CarveStairs(from, to);
        }
        int interior = (gridWidth - 2 * borderSize) * (gridHeight - 2 * borderSize);
        // Worms run until about a fifth of the interior is open (1018 × 1018 / 5 = 207264 cells)
        // or until 6000 worms have run. Starts are drawn from m_anchors, which the worms keep
        // growing.
        int target = interior / 5;
        int carved = CountCarved();
        for (int worm = 0; worm < 6000 && carved < target; worm++)
        {
            Point start = m_anchors[m_random.Next(m_anchors.Count)];
            carved += CarveWorm(start.X, start.Y);
        }
    }

    /// <summary>
    /// Counts only reached cells outside occupied areas, so cells opened with a_anywhere inside
    /// occupied areas do not count toward the worm target.
    /// </summary>
    private int CountCarved()
    {
        int count = 0;
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                if (reachableCells[i][j] && RoomTemplate.Occupancy[i][j] == 0)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// While the vertical gap dominates, each step moves one row and one column, reversing sideways
    /// every 8 to 15 steps, which cuts a zigzag staircase. Otherwise each step moves one column and
    /// climbs a row with a chance of about 2|dy| / (|dx| + 1). The sideways wander can miss the
    /// exact target, so 4000 steps bound the walk; it also stops 4 cells before the border band.
    /// </summary>
    private void CarveStairs(Point a_from, Point a_to)
    {
        int x = a_from.X;
        int y = a_from.Y;
        int directionX = (a_to.X >= x) ? 1 : -1;
        int run = 0;
        int turn = 8 + m_random.Next(8);
        int step = 0;
        while ((x != a_to.X || y != a_to.Y) && step < 4000)
        {
            int dx = a_to.X - x;
            int dy = a_to.Y - y;
            if (Math.Abs(dy) > Math.Abs(dx))
            {
                y += Math.Sign(dy);
                x += directionX;
                if (++run >= turn)
                {
                    run = 0;
                    directionX = -directionX;
                }
            }
            else
            {
                x += Math.Sign(dx);
                if (dy != 0 && m_random.Next(Math.Abs(dx) + 1) < Math.Abs(dy) * 2)
                {
                    y += Math.Sign(dy);
                }
            }
            if (x < borderSize + 4 || y < borderSize + 4 || x >= gridWidth - borderSize - 4 || y >= gridHeight - borderSize - 4)
            {
                break;
            }
            // Opens a 3 by 3 block at each step, respecting occupancy; every twelfth step that
            // lands on an unoccupied cell also adds a worm start.
            CarveDisc(x, y, 1, false);
            if (step % 12 == 0 && RoomTemplate.Occupancy[x][y] == 0)
            {
                m_anchors.Add(new Point(x, y));
            }
            step++;
        }
    }

    /// <summary>
    /// A mostly horizontal worm. A third of worms are zigzags with slope ±1 that reverse every 6 to
    /// 19 steps; the rest keep a slope in [-0.6, 0.6] that is re-rolled 1 step in 40 and reverse
    /// direction 1 step in 80. Drift collects the slope plus ±0.2 noise and moves one row per whole
    /// unit. Radius is 1 or 2, length is 60 to 219 steps, and 1 step in 90 opens a cavern of radius
    /// 3 to 6.
    /// </summary>
    private int CarveWorm(int a_x, int a_y)
    {
        int carved = 0;
        int x = a_x;
        int y = a_y;
        int directionX = (m_random.Next(2) == 0) ? -1 : 1;
        bool zigzag = m_random.Next(3) == 0;
        float slope = zigzag ? ((m_random.Next(2) == 0) ? -1f : 1f) : ((float)m_random.NextDouble() * 2f - 1f) * 0.6f;
        float drift = 0f;
        int radius = 1 + m_random.Next(2);
        int length = 60 + m_random.Next(160);
        int turn = 6 + m_random.Next(14);
        for (int step = 0; step < length; step++)
        {
            x += directionX;
            drift += slope + ((float)m_random.NextDouble() - 0.5f) * 0.4f;
            if (drift >= 1f)
            {
                y++;
                drift -= 1f;
            }
            else if (drift <= -1f)
            {
                y--;
                drift += 1f;
            }
            if (x < borderSize + 4 || y < borderSize + 4 || x >= gridWidth - borderSize - 4 || y >= gridHeight - borderSize - 4)
            {
                break;
            }
            if (zigzag)
            {
                if (step % turn == turn - 1)
                {
                    directionX = -directionX;
                }
            }
            else
            {
                if (m_random.Next(40) == 0)
                {
                    slope = ((float)m_random.NextDouble() * 2f - 1f) * 0.6f;
                }
                if (m_random.Next(80) == 0)
                {
                    directionX = -directionX;
                }
            }
            bool cavern = m_random.Next(90) == 0;
            int r = cavern ? 3 + m_random.Next(4) : radius;
            // Counts the disc's cells that are neither reached nor occupied before carving it;
            // this count is the estimate CarveTunnels adds to its total.
            for (int i = -r; i <= r; i++)
            {
                for (int j = -r; j <= r; j++)
                {
                    int cx = x + i;
                    int cy = y + j;
                    if (i * i + j * j <= r * r + r && !reachableCells[cx][cy] && RoomTemplate.Occupancy[cx][cy] == 0)
                    {
                        carved++;
                    }
                }
            }
            CarveDisc(x, y, r, false);
            if (step % 12 == 0 && RoomTemplate.Occupancy[x][y] == 0)
            {
                m_anchors.Add(new Point(x, y));
            }
        }
        return carved;
    }

    private void PlaceRooms()
    {
        new CaveRoom().PlaceRandomly(700, 1);
        new TowerRoom().PlaceRandomly(500, 2);
        new PatternRoomWide().PlaceRandomly(500, 3);
        new RandomPatternTile().PlaceRandomly(400, 4);
        new RandomPatternTile2().PlaceRandomly(400, 5);
        new SupportBeamRule().PlaceRandomly(500, 6);
        new TileBoard().PlaceRandomly(60, 7);
        new RoomLayoutGenerator().PlaceRandomly(500, 8);
        new PatternTile2().PlaceRandomly(400, 9);
        new ComposedPatternTile().PlaceRandomly(500, 10);
        new CaveTile().PlaceRandomly(500, 11);
        new PatternTile().PlaceRandomly(500, 12);
    }

    private void ConnectCaves()
    {
        TileCell[][] cells = SaveStorage.World.cells;
        int[] component = new int[gridWidth * gridHeight];
        Queue<int> queue = new Queue<int>();
        // The seed cell is 45 cells below the centre, inside the open ring. Cells are indexed y *
        // 1078 + x, so (2, 3) is 3236. The first flood labels with 1 every open cell joined to the
        // seed and leaves the queue empty for reuse.
        int start = (entrancePoint.Y + ringInnerRadius + 2) * gridWidth + entrancePoint.X;
        component[start] = 1;
        queue.Enqueue(start);
        FloodOpen(queue, component, 1);
        // A breadth-first search then spreads from all labelled cells through open cells and
        // through solid cells outside occupied areas, recording each cell's parent. Labelled cells
        // are their own parent, and -1 means unvisited.
        int[] parent = new int[gridWidth * gridHeight];
        for (int k = 0; k < parent.Length; k++)
        {
            parent[k] = -1;
            if (component[k] == 1)
            {
                queue.Enqueue(k);
                parent[k] = k;
            }
        }
        while (queue.Count > 0)
        {
            int index = queue.Dequeue();
            int x = index % gridWidth;
            int y = index / gridWidth;
            for (int d = 0; d < 4; d++)
            {
                int nx = x + ((d == 0) ? 1 : ((d == 1) ? -1 : 0));
                int ny = y + ((d == 2) ? 1 : ((d == 3) ? -1 : 0));
                if (nx < borderSize || ny < borderSize || nx >= gridWidth - borderSize || ny >= gridHeight - borderSize)
                {
                    continue;
                }
                int next = ny * gridWidth + nx;
                // Skips cells already visited and solid cells in occupied areas, so connecting
                // paths never cut through the border, the home or other reserved cells.
                if (parent[next] != -1 || RoomTemplate.Occupancy[nx][ny] != 0 && cells[nx][ny].GetTerrain() != BlockType.None)
                {
                    continue;
                }
                parent[next] = index;
                // Reaching an unvisited open cell means a separate pocket. The parent chain back
                // to the labelled area is opened 3 cells wide and labelled, then the pocket is
                // flooded and its cells become new sources with themselves as parents.
                if (cells[nx][ny].GetTerrain() == BlockType.None)
                {
                    int path = index;
                    while (component[path] != 1)
                    {
                        int px = path % gridWidth;
                        int py = path / gridWidth;
                        if (cells[px][py].GetTerrain() != BlockType.None)
                        {
                            CarveDisc(px, py, 1, false);
                        }
                        component[path] = 1;
                        path = parent[path];
                    }
                    component[next] = 1;
                    queue.Enqueue(next);
                    Queue<int> region = new Queue<int>();
                    region.Enqueue(next);
                    List<int> added = FloodOpen(region, component, 1);
                    foreach (int cell in added)
                    {
                        parent[cell] = cell;
                        queue.Enqueue(cell);
                    }
                }
                else
                {
                    queue.Enqueue(next);
                }
            }
        }
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                // Afterwards only open cells joined to the seed count as reached; open pockets the
                // search could not connect lose their reached flag.
                reachableCells[i][j] = component[j * gridWidth + i] == 1 && cells[i][j].GetTerrain() == BlockType.None;
            }
        }
    }

    /// <summary>
    /// A four-neighbour flood over open cells that are still labelled 0. It returns every index it
    /// dequeues, seeds included, and leaves a_queue empty.
    /// </summary>
    private List<int> FloodOpen(Queue<int> a_queue, int[] a_component, int a_label)
    {
        List<int> added = new List<int>();
        TileCell[][] cells = SaveStorage.World.cells;
        while (a_queue.Count > 0)
        {
            int index = a_queue.Dequeue();
            added.Add(index);
            int x = index % gridWidth;
            int y = index / gridWidth;
            for (int d = 0; d < 4; d++)
            {
                int nx = x + ((d == 0) ? 1 : ((d == 1) ? -1 : 0));
                int ny = y + ((d == 2) ? 1 : ((d == 3) ? -1 : 0));
                if (nx < 0 || ny < 0 || nx >= gridWidth || ny >= gridHeight)
                {
                    continue;
                }
                int next = ny * gridWidth + nx;
                if (a_component[next] == 0 && cells[nx][ny].GetTerrain() == BlockType.None)
                {
                    a_component[next] = a_label;
                    a_queue.Enqueue(next);
                }
            }
        }
        return added;
    }

    private void ResolveBlocks()
    {
        TileCell[][] cells = SaveStorage.World.cells;
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                // Resolved cells never become None, so the scan order does not change which block
                // any cell gets.
                if (cells[i][j].GetTerrain() != BlockType.UndefinedBlock)
                {
                    continue;
                }
                int theme = GetTheme(cells[i][j].GetStratum());
                bool openAbove = j > 0 && cells[i][j - 1].GetTerrain() == BlockType.None;
                bool openBelow = j < gridHeight - 1 && cells[i][j + 1].GetTerrain() == BlockType.None;
                bool openLeft = i > 0 && cells[i - 1][j].GetTerrain() == BlockType.None;
                bool openRight = i < gridWidth - 1 && cells[i + 1][j].GetTerrain() == BlockType.None;
                int variant = Hash(i, j);
                int block;
                // The case is chosen by which neighbours are open: above and below, above only,
                // left only, right only, then below or both sides, else enclosed. Each case covers
                // a range of codes per theme, with a variant taken from Hash. For example, theme
                // 2, open above only and variant % 4 = 1 give 26 + 8 + 1 = 35.
                if (openAbove && openBelow)
                {
                    block = 66 + theme * 3 + variant % 3;
                }
                else if (openAbove)
                {
                    block = 26 + theme * 4 + variant % 4;
                }
                else if (openLeft && !openRight)
                {
                    block = 81 + theme * 2 + variant % 2;
                }
                else if (openRight && !openLeft)
                {
                    block = 91 + theme * 2 + variant % 2;
                }
                else if (openBelow || openLeft)
                {
                    block = 1 + theme * 5 + variant % 5;
                }
                else
                {
                    block = 46 + theme * 4 + variant % 4;
                }
                cells[i][j].SetTerrain((BlockType)(byte)block);
            }
        }
    }

    /// <summary>
    /// Strata 2 and 3 map to theme 0, 4 and 5 to 2, 6 and 7 to 3, 8 and 9 to 1, and 10 to 4; strata
    /// 0 and 1 fall through to 3.
    /// </summary>
    private static int GetTheme(int a_stratum)
    {
        switch (a_stratum)
        {
            case 2:
            case 3:
                return 0;
            case 4:
            case 5:
                return 2;
            case 6:
            case 7:
                return 3;
            case 8:
            case 9:
                return 1;
            case 10:
                return 4;
            default:
                return 3;
        }
    }

    /// <summary>
    /// A free cell is reached, unoccupied and open, and still holds the content values every cell
    /// is created with: object 54, trap 58, monster 16, gem and metal 10. Any placement therefore
    /// makes a cell no longer free.
    /// </summary>
    private bool IsFreeCell(int a_x, int a_y)
    {
        TileCell cell = SaveStorage.World.cells[a_x][a_y];
        return reachableCells[a_x][a_y] && RoomTemplate.Occupancy[a_x][a_y] == 0 && cell.GetTerrain() == BlockType.None && cell.GetObjectCode() == 54 && cell.GetTrapCode() == 58 && cell.GetMonsterCode() == 16 && cell.GetGemKind() == 10 && cell.GetMetalKind() == 10;
    }

    /// <summary>
    /// Also needs a solid cell below and an open cell above. It reads the rows above and below
    /// without a bounds check, and its callers only pass cells inside the border band.
    /// </summary>
    private bool IsFloorCell(int a_x, int a_y)
    {
        return IsFreeCell(a_x, a_y) && SaveStorage.World.cells[a_x][a_y + 1].GetTerrain() != BlockType.None && SaveStorage.World.cells[a_x][a_y - 1].GetTerrain() == BlockType.None;
    }

    /// <summary>
    /// Makes up to 200000 random interior tries for a cell of the given stratum whose truncated
    /// distance from the centre lies within the band. Point.Zero lies in the border band and can
    /// never qualify, so it signals failure.
    /// </summary>
    private Point FindCell(int a_stratum, bool a_floor, int a_minDistance, int a_maxDistance)
    {
        for (int attempt = 0; attempt < 200000; attempt++)
        {
            int x = borderSize + m_random.Next(gridWidth - 2 * borderSize);
            int y = borderSize + m_random.Next(gridHeight - 2 * borderSize);
            int dx = x - entrancePoint.X;
            int dy = y - entrancePoint.Y;
            int distance = (int)Math.Sqrt((double)(dx * dx + dy * dy));
            if (distance < a_minDistance || distance > a_maxDistance || SaveStorage.World.cells[x][y].GetStratum() != a_stratum)
            {
                continue;
            }
            if (a_floor ? IsFloorCell(x, y) : IsFreeCell(x, y))
            {
                return new Point(x, y);
            }
        }
        return Point.Zero;
    }

    private void PlaceObjects()
    {
        TileCell[][] cells = SaveStorage.World.cells;
        for (int stratum = 2; stratum < stratumCount; stratum++)
        {
            // Each stratum's piece goes in the outer two-thirds of its band; for example, stratum
            // 3 has inner radius 94, giving distances 111 to 146. If that search fails, the piece
            // may go anywhere in the stratum. Its object code runs from 18 to 26, and its slot
            // point is recorded in HomeLevel.
            int inner = homeRadius + (stratum - 2) * ringWidth;
            Point piece = FindCell(stratum, true, inner + ringWidth / 3, inner + ringWidth);
            if (piece == Point.Zero)
            {
                piece = FindCell(stratum, true, 0, gridWidth);
            }
            cells[piece.X][piece.Y].SetObjectCode((byte)(18 + stratum - 2));
            cells[piece.X][piece.Y].SetSurface(MarkerState.UnitySolid);
            HomeLevel.GetSlotPoints()[stratum] = piece;
            // Three more floor cells per stratum get object code 1, the cells SetMarkers later
            // acts on; a failed search places nothing.
            for (int k = 0; k < 3; k++)
            {
                Point spot = FindCell(stratum, true, 0, gridWidth);
                if (spot != Point.Zero)
                {
                    cells[spot.X][spot.Y].SetObjectCode(1);
                }
            }
        }
        // The portal cell also gets object code 1, so SetMarkers reaches it as well.
        Point portal = WorldToCell(new Point((int)PortalPosition.X, (int)PortalPosition.Y));
        cells[portal.X][portal.Y].SetObjectCode(1);
        for (int i = borderSize; i < gridWidth - borderSize; i++)
        {
            for (int j = borderSize; j < gridHeight - borderSize; j++)
            {
                int stratum = cells[i][j].GetStratum();
                if (stratum < 2 || !IsFreeCell(i, j))
                {
                    continue;
                }
                bool floor = IsFloorCell(i, j);
                // Rolls one value out of 10000 per free cell in strata 2 and up. Below 25, a floor
                // cell gets an object (codes 8 to 12, mostly 8). Below 85 + 6 × stratum (115 at
                // stratum 5), the cell gets a trap; non-floor rolls under 25 also land here. Below
                // 300 it gets a monster, below 550 a gem if beside a wall, and below 800 a metal
                // if on a floor. Cells holding a piece or code 1 fail IsFreeCell and are skipped.
                int roll = m_random.Next(10000);
                if (floor && roll < 25)
                {
                    int kind = (roll < 15) ? 0 : ((roll < 21) ? 1 : (2 + m_random.Next(3)));
                    cells[i][j].SetObjectCode((byte)(8 + kind));
                }
                else if (roll < 25 + 60 + stratum * 6)
                {
                    PlaceTrap(i, j, stratum, floor);
                }
                else if (roll < 300)
                {
                    PlaceMonster(i, j, stratum, floor);
                }
                else if (roll < 550 && IsBesideWall(i, j))
                {
                    // One gem in five takes the next stratum's range, capped at stratum 10.
                    int gem = (m_random.Next(5) == 0) ? GetBiomeRange(Math.Min(stratum + 1, stratumCount - 1), ColumnKind.Normal) : GetBiomeRange(stratum, ColumnKind.Normal);
                    cells[i][j].SetGemKind((byte)gem);
                }
                else if (roll < 800 && floor)
                {
                    cells[i][j].SetMetalKind((byte)GetBiomeRange(stratum, (m_random.Next(3) == 0) ? ColumnKind.Low : ColumnKind.Normal));
                }
            }
        }
    }

    private bool IsBesideWall(int a_x, int a_y)
    {
        return HasBlock(a_x - 1, a_y) || HasBlock(a_x + 1, a_y) || HasBlock(a_x, a_y - 1) || HasBlock(a_x, a_y + 1);
    }

    /// <summary>
    /// Floor cells take codes 0 to 4 on rolls under 45, and other cells take 13 on rolls under 55.
    /// Groups encode a count and how many of it are horizontal, with count = 1 + Next(min(4, 1 +
    /// stratum / 3)); stratum 2 therefore always gets 1, and stratum 9 up to 4. For example, count
    /// 3 with 1 horizontal gives 18 + 5 + 2 = 25. The second group starts at 43, and rolls of 92
    /// and above from stratum 4 give 70 + Next(min(18, 2 × stratum)).
    /// </summary>
    private void PlaceMonster(int a_x, int a_y, int a_stratum, bool a_floor)
    {
        TileCell[][] cells = SaveStorage.World.cells;
        int roll = m_random.Next(100);
        int code;
        if (a_floor && roll < 45)
        {
            code = m_random.Next(0, 5);
        }
        else if (roll < 55)
        {
            code = 13;
        }
        else if (roll < 75)
        {
            int count = 1 + m_random.Next(Math.Min(4, 1 + a_stratum / 3));
            int horizontal = m_random.Next(count + 1);
            code = 18 + horizontal * 5 + (count - horizontal);
        }
        else if (roll < 92 || a_stratum < 4)
        {
            int count = 1 + m_random.Next(Math.Min(4, 1 + a_stratum / 3));
            int horizontal = m_random.Next(count + 1);
            code = 43 + horizontal * 5 + (count - horizontal);
        }
        else
        {
            code = 68 + 2 + m_random.Next(Math.Min(18, a_stratum * 2));
        }
        cells[a_x][a_y].SetMonsterCode((byte)code);
    }

    /// <summary>
    /// Early returns leave the cell untouched and without a tick. Under 20 gives codes 0 to 3, and
    /// under 30 gives 4. Under 50 gives 6 plus a free neighbour's direction, with half shifted by 4
    /// (6 to 13). Under 75 gives 14 or 18 on floors only. Otherwise a run of length 2 + Next(min(9,
    /// 1 + stratum)) is encoded as 22 + (length - 2) × 4 + direction, at most 57, so every code
    /// stays below the empty value 58.
    /// </summary>
    private void PlaceTrap(int a_x, int a_y, int a_stratum, bool a_floor)
    {
        TileCell[][] cells = SaveStorage.World.cells;
        int code;
        int roll = m_random.Next(100);
        if (roll < 20)
        {
            code = m_random.Next(0, 4);
        }
        else if (roll < 30)
        {
            code = 4;
        }
        else if (roll < 50)
        {
            code = 6 + FindOpenDirection(a_x, a_y, 1);
            if (code < 6)
            {
                return;
            }
            if (m_random.Next(2) == 0)
            {
                code += 4;
            }
        }
        else if (roll < 75)
        {
            if (!a_floor)
            {
                return;
            }
            code = 14 + ((m_random.Next(2) == 0) ? 0 : 4);
        }
        else
        {
            int direction = m_random.Next(4);
            int length = 2 + m_random.Next(Math.Min(9, 1 + a_stratum));
            if (!IsLaserRun(a_x, a_y, direction, length))
            {
                return;
            }
            code = 22 + (length - 2) * 4 + direction;
        }
        cells[a_x][a_y].SetTrapCode((byte)code);
        cells[a_x][a_y].SetTick((byte)(minCellValue + m_random.Next(cellValueRange)));
    }

    /// <summary>
    /// Tries the four neighbours at a_distance, starting from a random direction (0 up, 1 right, 2
    /// down, 3 left), and returns the first open one, or -1 if none is open.
    /// </summary>
    private int FindOpenDirection(int a_x, int a_y, int a_distance)
    {
        int first = m_random.Next(4);
        for (int k = 0; k < 4; k++)
        {
            int direction = (first + k) % 4;
            int x = a_x + ((direction == 1) ? a_distance : ((direction == 3) ? -a_distance : 0));
            int y = a_y + ((direction == 2) ? a_distance : ((direction == 0) ? -a_distance : 0));
            if (IsOpenCell(x, y))
            {
                return direction;
            }
        }
        return -1;
    }

    /// <summary>
    /// Direction 0 runs down, 1 left, 2 up and 3 right. The cell one step behind the start must
    /// hold a block, and a_length cells from the start, the start included, must be open and inside
    /// the grid.
    /// </summary>
    private bool IsLaserRun(int a_x, int a_y, int a_direction, int a_length)
    {
        int stepX = (a_direction == 1) ? -1 : ((a_direction == 3) ? 1 : 0);
        int stepY = (a_direction == 0) ? 1 : ((a_direction == 2) ? -1 : 0);
        int wallX = a_x - stepX;
        int wallY = a_y - stepY;
        if (!HasBlock(wallX, wallY))
        {
            return false;
        }
        for (int k = 0; k < a_length; k++)
        {
            if (!IsOpenCell(a_x + stepX * k, a_y + stepY * k))
            {
                return false;
            }
        }
        return true;
    }

    #endregion
}
