/*
 * Fits a rectangular room template into the world grid and writes its tiles into world cells.
 * TryPlace calls IsAreaFree, which recomputes CurrentBounds and checks it against the static
 * Occupancy grid. If that passes, it calls IsPositionAllowed, which checks that the template's
 * spawn tile lands on a reachable cell. On success it marks the rectangle occupied, so later
 * attempts by any template avoid it. FindStart sets the spawn offset from a tile array, and
 * PlaceRandomly runs many seeded TryPlace attempts. ApplyTiles is separate from placement: it
 * carves the world cells and then sets per-kind cell data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class RoomTemplate {
	/// <summary>
	/// When true, a successful TryPlace leaves Occupancy unchanged, so later placements may overlap
	/// this template's area.
	/// </summary>
	private bool skipOccupancy;

	/// <summary>
	/// Static aliases for TileKind values. They are not readonly, so an assignment through any
	/// derived class changes the value seen by every instance.
	/// </summary>
	protected static TileKind PlayerSpawnTile = TileKind.PlayerSpawn;

	protected static TileKind SpaceTile = TileKind.Space;

	protected static TileKind WallTile = TileKind.Wall;

	protected static TileKind RockTile = TileKind.Rock_Default_1;

	protected static TileKind EarthTile = TileKind.Earth_Default_1;

	protected static TileKind HeavenTile = TileKind.Heaven_Default_1;

	protected static TileKind RuinsTile = TileKind.Ruins_Default_1;

	protected static TileKind TechnoTile = TileKind.Techno_Default_1;

	protected static TileKind PlatformTile = TileKind.Platform;

	protected static TileKind WaterPlatformTile = TileKind.WaterPlatform;

	protected static TileKind TorchTile = TileKind.Torch;

	protected static TileKind LavaSourceTile = TileKind.LavaSource;

	protected static TileKind FireTile = TileKind.Fire;

	protected static TileKind WhiteTorchTile = TileKind.WhiteTorch;

	protected static TileKind BlueTorchTile = TileKind.BlueTorch;

	protected static TileKind RedTorchTile = TileKind.RedTorch;

	protected static TileKind AirTile = TileKind.Air;

	protected static TileKind CoinSkyTile = TileKind.CoinSky;

	protected static TileKind CoinSunkenTile = TileKind.CoinSunken;

	protected static TileKind CoinFloatingTile = TileKind.CoinFloating;

	protected static TileKind CoinGrassTile = TileKind.CoinGrass;

	protected static TileKind CoinIceTile = TileKind.CoinIce;

	protected static TileKind CoinCastleTile = TileKind.CoinCastle;

	protected static TileKind CoinDesertTile = TileKind.CoinDesert;

	protected static TileKind CoinLavaTile = TileKind.CoinLava;

	protected static TileKind CoinOceanTile = TileKind.CoinOcean;

	protected static TileKind CoinSandTile = TileKind.CoinSand;

	protected static TileKind CoinEarthTile = TileKind.CoinEarth;

	protected static TileKind ElectricBlockTile = TileKind.ElectricBlock01;

	protected static TileKind PlantTile = TileKind.Plant;

	protected static TileKind RockPlantTile = TileKind.RockPlant;

	protected static TileKind LongGrassTile = TileKind.LongGrass;

	protected static TileKind SandBlockTile = TileKind.SandBlock;

	protected static TileKind SandDarkBlockTile = TileKind.SandDarkBlock;

	protected static TileKind SandDarkenBlockTile = TileKind.SandDarkenBlock;

	protected static TileKind SandBreakableBlockTile = TileKind.SandBreakableBlock;

	protected static TileKind OrganicWaterBlockTile = TileKind.OrganicWaterBlock;

	protected static TileKind LavaRockTile = TileKind.LavaRock;

	protected static TileKind OrganicBreakableBlockTile = TileKind.OrganicBreakableBlock;

	protected static TileKind BlackVineTile = TileKind.BlackVine;

	protected static TileKind RedBlockTile = TileKind.RedBlock;

	protected static TileKind IceBreakableBlockTile = TileKind.IceBreakableBlock;

	protected static TileKind BiomeMixTile = TileKind.BiomeMix;

	protected static TileKind BiomeMixInvertedTile = TileKind.BiomeMixInverted;

	protected static TileKind CloudTile = TileKind.Cloud_Default;

	protected static TileKind DesertTile = TileKind.Desert_Default;

	protected static TileKind PalmTreeTile = TileKind.PalmTree_Default;

	protected static TileKind PlateauTile = TileKind.Plateau_Default;

	protected static TileKind TreeTile = TileKind.Tree_Default;

	protected static TileKind SnowyTreeTile = TileKind.SnowyTree_Default;

	protected static TileKind BadLandTreeTile = TileKind.BadLandTree_Default;

	protected static TileKind DrylandTreeTile = TileKind.DrylandTree_Default;

	protected static TileKind GrassTile = TileKind.Grass_Default;

	protected static TileKind IceTile = TileKind.Ice_Default;

	protected static TileKind BadLandTile = TileKind.BadLand_Default;

	protected static TileKind JungleTile = TileKind.Jungle_Default;

	protected static TileKind Font0Tile = TileKind.UndefinedFont;

	protected static TileKind Font1Tile = TileKind.UndefinedFont1;

	protected static TileKind Font2Tile = TileKind.UndefinedFont2;

	protected static TileKind Font3Tile = TileKind.UndefinedFont3;

	protected static TileKind Font4Tile = TileKind.UndefinedFont4;

	protected static TileKind Font5Tile = TileKind.UndefinedFont5;

	protected static TileKind Font6Tile = TileKind.UndefinedFont6;

	protected static TileKind Font7Tile = TileKind.UndefinedFont7;

	protected static TileKind Font8Tile = TileKind.UndefinedFont8;

	protected static TileKind Font9Tile = TileKind.UndefinedFont9;

	protected static TileKind FoliageSoft1Tile = TileKind.FoliageSoft_Default_1;

	protected static TileKind FoliageSoft2Tile = TileKind.FoliageSoft_Default_2;

	protected static TileKind FoliageSoft3Tile = TileKind.FoliageSoft_Default_3;

	protected static TileKind FoliageSoft4Tile = TileKind.FoliageSoft_Default_4;

	protected static TileKind FoliageSoft5Tile = TileKind.FoliageSoft_Default_5;

	protected static TileKind FoliageSoft6Tile = TileKind.FoliageSoft_Default_6;

	protected static TileKind FoliageSoft7Tile = TileKind.FoliageSoft_Default_7;

	protected static TileKind FoliageSoft8Tile = TileKind.FoliageSoft_Default_8;

	protected static TileKind FoliageSoft9Tile = TileKind.FoliageSoft_Default_9;

	protected static TileKind FoliageSoft10Tile = TileKind.FoliageSoft_Default_10;

	protected static TileKind TreeSoft1Tile = TileKind.TreeSoft_Default_1;

	protected static TileKind TreeSoft3Tile = TileKind.TreeSoft_Default_3;

	protected static TileKind TreeSoft2Tile = TileKind.TreeSoft_Default_2;

	protected static TileKind TreeSoft4Tile = TileKind.TreeSoft_Default_4;

	protected static TileKind TreeSoft5Tile = TileKind.TreeSoft_Default_5;

	/// <summary>
	/// Starting spawn offset. Until FindStartInGrid finds a PlayerSpawn tile or SetSpawnOffset is
	/// called, IsPositionAllowed checks the cell one left and one up from the position.
	/// </summary>
	public static Point DefaultOffset = new Point(-1, -1);

	private Point spawnOffset = DefaultOffset;

	/// <summary>
	/// Records every position passed to TryPlace, whether or not the placement succeeded.
	/// </summary>
	protected Point LastAttempt;

	/// <summary>
	/// Offset (X, Y) and size of the template, relative to a placement position.
	/// </summary>
	protected Rectangle TemplateBounds = default(Rectangle);

	/// <summary>
	/// World-space rectangle from the most recent UpdateCurrentBounds call. MarkOccupiedTiles reads
	/// it, so it must follow a call that set it for the intended position.
	/// </summary>
	protected Rectangle CurrentBounds = default(Rectangle);

	/// <summary>
	/// Occupancy grid indexed [x][y], where 1 means occupied. It is shared by all templates and
	/// must be allocated before IsAreaFree runs, since that method reads its length.
	/// </summary>
	public static byte[][] Occupancy = null;

	/// <summary>
	/// CurrentBounds stays empty until the first placement attempt computes it.
	/// </summary>
	public RoomTemplate(Rectangle bounds, bool skipOccupancy) {
		TemplateBounds = bounds;
		this.skipOccupancy = skipOccupancy;
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so the reachability lookup runs only for an in-range, free
	/// rectangle. IsAreaFree must run first because it sets the CurrentBounds that
	/// MarkOccupiedTiles uses.
	/// </summary>
	public virtual bool TryPlace(Point position) {
		LastAttempt = position;
		bool flag = IsAreaFree(position) && IsPositionAllowed(position);
		if (flag && !skipOccupancy) {
			MarkOccupiedTiles();
		}
		return flag;
	}

	/// <summary>
	/// Shifts the template rectangle by the position. For example, position (10, 20) with
	/// TemplateBounds (2, 3, 5, 4) gives CurrentBounds (12, 23, 5, 4).
	/// </summary>
	public void UpdateCurrentBounds(Point position) {
		CurrentBounds = new Rectangle(position.X + TemplateBounds.X, position.Y + TemplateBounds.Y, TemplateBounds.Width, TemplateBounds.Height);
	}

	public void MarkOccupiedTiles() {
		// Both loops are inclusive, so Width + 1 columns and Height + 1 rows are marked. A width
		// of 5 starting at X = 12 marks columns 12 through 17.
		for (int i = CurrentBounds.X; i <= CurrentBounds.X + CurrentBounds.Width; i++) {
			for (int j = CurrentBounds.Y; j <= CurrentBounds.Y + CurrentBounds.Height; j++) {
				Occupancy[i][j] = 1;
			}
		}
	}

	/// <summary>
	/// Both generators take the same seed hash, with seedOffset scaled by 8 and 23, so the same
	/// world seed and offset replay the same attempts. With a hash of 1000 and an offset of 2, the
	/// seeds are 1016 and 1046. With an offset of 0, both share one seed. Results of TryPlace are
	/// ignored, so each success stays marked and the template can claim several spots.
	/// </summary>
	public void PlaceRandomly(int attempts, int seedOffset) {
		Random random = new Random(GameTuning.SeedHash() + 8 * seedOffset);
		Random random2 = new Random(GameTuning.SeedHash() + 23 * seedOffset);
		for (int i = 0; i < attempts; i++) {
			// Random.Next excludes its upper bound, so x runs from 0 to width − Width − 2. If that
			// bound is negative, Random.Next throws ArgumentOutOfRangeException.
			int x = random.Next(0, SaveStorage.World.width - TemplateBounds.Width - 1);
			int y = random2.Next(0, SaveStorage.World.height - TemplateBounds.Height - 1);
			TryPlace(new Point(x, y));
		}
	}

	/// <summary>
	/// Virtual so derived templates can replace the rule. For example, spawnOffset (3, 4) at
	/// position (10, 20) checks reachableCells[13][24].
	/// </summary>
	public virtual bool IsPositionAllowed(Point position) {
		Point point = new Point(position.X + spawnOffset.X, position.Y + spawnOffset.Y);
		return CaveBankManager.reachableCells[point.X][point.Y];
	}

	/// <summary>
	/// Updates CurrentBounds even when it returns false, so the bounds always reflect the latest
	/// attempt.
	/// </summary>
	private bool IsAreaFree(Point position) {
		UpdateCurrentBounds(position);
		int num = Occupancy.Length;
		// Takes the height from the first column only, so the check assumes all columns have equal
		// length.
		int num2 = Occupancy[0].Length;
		// Uses >= because the inclusive loops below touch index X + Width and Y + Height. A 5-wide
		// rectangle at X = 95 in a 100-column grid would reach index 100, so it is rejected.
		if (CurrentBounds.X < 0 || CurrentBounds.Y < 0 || CurrentBounds.X + CurrentBounds.Width >= num || CurrentBounds.Y + CurrentBounds.Height >= num2) {
			return false;
		}
		// Scans the same inclusive rectangle that MarkOccupiedTiles fills, and returns at the
		// first occupied cell.
		for (int i = CurrentBounds.X; i <= CurrentBounds.X + CurrentBounds.Width; i++) {
			for (int j = CurrentBounds.Y; j <= CurrentBounds.Y + CurrentBounds.Height; j++) {
				if (Occupancy[i][j] == 1) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// The tiles array must hold TemplateBounds.Width × TemplateBounds.Height entries in row-major
	/// order.
	/// </summary>
	public void FindStart(TileKind[] tiles) {
		FindStartInGrid(TemplateBounds.Width, TemplateBounds.Height, tiles);
	}

	public void FindStartInGrid(int width, int height, TileKind[] tiles) {
		// Scans column by column (x in the outer loop). If several PlayerSpawn tiles exist, the
		// one with the smallest x, then the smallest y, wins. If there is none, spawnOffset keeps
		// its previous value.
		for (int i = 0; i < width; i++) {
			for (int num = 0; num < height; num++) {
				// Uses the row-major index y × width + x. In a template 5 wide, the tile at (2, 1)
				// is index 7.
				if (tiles[num * width + i] == TileKind.PlayerSpawn) {
					spawnOffset = new Point(i, num);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Writes a row-major tile array into world cells starting at origin, with no bounds check. The
	/// first pass clears terrain and marks as carved every cell whose tile is not Space. The second
	/// pass adds the per-kind data, so solid kinds refill the terrain the first pass removed. Space
	/// tiles leave the world cell untouched.
	/// </summary>
	public void ApplyTiles(Point origin, int width, int height, TileKind[] tiles) {
		for (int i = 0; i < width; i++) {
			for (int j = 0; j < height; j++) {
				int x = i + origin.X;
				int y = j + origin.Y;
				if (tiles[j * width + i] != TileKind.Space) {
					SaveStorage.World.cells[x][y].SetTerrain(BlockType.None);
					CaveBankManager.MarkCellCarved(x, y);
				}
			}
		}
		for (int k = 0; k < width; k++) {
			for (int l = 0; l < height; l++) {
				int num = k + origin.X;
				int num2 = l + origin.Y;
				// Any kind not handled by a case, including the kinds listed first here, gets only
				// the first-pass carving. Air and PlayerSpawn therefore become empty carved cells.
				switch (tiles[l * width + k]) {
				case TileKind.Air:
				case TileKind.PlayerSpawn:
				case TileKind.Space:
				case TileKind.Dryland_Default:
				case TileKind.Sand_Default:
				case TileKind.Mushroom_Default:
				case TileKind.DungeonBrick:
				case TileKind.DungeonRogue:
				case TileKind.SpecialRogue:
				case TileKind.EarthCave:
				case TileKind.HellCave:
				case TileKind.Pebble:
				case TileKind.Gravel:
				case TileKind.Stone:
				case TileKind.PinkStone:
				case TileKind.EarthGrass:
				case TileKind.Vegetation:
				case TileKind.Mycelium:
				case TileKind.LavaPlatform:
				case TileKind.WaterSource:
				case TileKind.Customize:
				case TileKind.DesertScene:
				case TileKind.SandCastle:
				case TileKind.GrassCastle:
				case TileKind.IceCastle:
				case TileKind.Cross:
				case TileKind.Closed:
				case TileKind.Website:
				case TileKind.Other:
				case TileKind.Platform_End:
					break;
				// Ground and tree biome kinds change only the cell's monster code, leaving the
				// carved terrain empty.
				case TileKind.Grass_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(0);
					break;
				case TileKind.Ice_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(1);
					break;
				case TileKind.BadLand_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(2);
					break;
				case TileKind.Jungle_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(4);
					break;
				case TileKind.Cloud_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(5);
					break;
				case TileKind.Desert_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(7);
					break;
				case TileKind.PalmTree_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(8);
					break;
				case TileKind.Plateau_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(9);
					break;
				case TileKind.Tree_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(11);
					break;
				case TileKind.SnowyTree_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(12);
					break;
				case TileKind.BadLandTree_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(13);
					break;
				case TileKind.DrylandTree_Default:
					SaveStorage.World.cells[num][num2].SetMonsterCode(14);
					break;
				// Terrain is cleared again here. Platform and WaterPlatform get the same object
				// code and surface, so nothing in the cell distinguishes them.
				case TileKind.Platform:
				case TileKind.WaterPlatform:
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.None);
					SaveStorage.World.cells[num][num2].SetObjectCode(52);
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					break;
				// Light and fire kinds set a surface, gem kind 10 and a distinct object code. Fire
				// uses MarkerState.Platform, while the others use UnitySolid.
				case TileKind.LavaSource:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetObjectCode(2);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					break;
				case TileKind.Torch:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode(3);
					break;
				case TileKind.Fire:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.Platform);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode(4);
					break;
				case TileKind.WhiteTorch:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode(5);
					break;
				case TileKind.BlueTorch:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode(6);
					break;
				case TileKind.RedTorch:
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode(7);
					break;
				// Plant kinds set only an object code, leaving the carved cell without terrain.
				case TileKind.Plant:
					SaveStorage.World.cells[num][num2].SetObjectCode(8);
					break;
				case TileKind.RockPlant:
					SaveStorage.World.cells[num][num2].SetObjectCode(9);
					break;
				case TileKind.LongGrass:
					SaveStorage.World.cells[num][num2].SetObjectCode(10);
					break;
				case TileKind.SpikyPlant:
					SaveStorage.World.cells[num][num2].SetObjectCode(11);
					break;
				case TileKind.ThornGrass:
					SaveStorage.World.cells[num][num2].SetObjectCode(12);
					break;
				// Solid block kinds set gem kind 10 and put back a BlockType terrain, overriding
				// the first pass's clearing.
				case TileKind.Wall:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.UndefinedBlock);
					break;
				case TileKind.Rock_Default_1:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.Dungeon_Default_1);
					break;
				case TileKind.Earth_Default_1:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.Earth_Default_1);
					break;
				case TileKind.Heaven_Default_1:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.Heaven_Default_1);
					break;
				case TileKind.Ruins_Default_1:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.Ruins_Default_1);
					break;
				case TileKind.Techno_Default_1:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.Techno_Default_1);
					break;
				case TileKind.ElectricBlock01:
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetTerrain(BlockType.ElectricBlock01);
					break;
				case TileKind.BiomeMix:
					// Gem kind is taken from the biome range of the cell's own stratum.
					SaveStorage.World.cells[num][num2].SetGemKind(CaveBankManager.GetBiomeRange(SaveStorage.World.cells[num][num2].GetStratum(), ColumnKind.Normal));
					break;
				case TileKind.BiomeMixInverted:
					// Uses the next stratum's biome range. The last stratum (count − 1) uses its
					// own range, so the index stays within the strata. With 4 strata, stratum 1
					// uses range 2 and stratum 3 uses range 3.
					if (SaveStorage.World.cells[num][num2].GetStratum() == CaveBankManager.GetStratumCount() - 1) {
						SaveStorage.World.cells[num][num2].SetGemKind(CaveBankManager.GetBiomeRange(SaveStorage.World.cells[num][num2].GetStratum(), ColumnKind.Normal));
					} else {
						SaveStorage.World.cells[num][num2].SetGemKind(CaveBankManager.GetBiomeRange(SaveStorage.World.cells[num][num2].GetStratum() + 1, ColumnKind.Normal));
					}
					break;
				case TileKind.UndefinedFont:
				case TileKind.UndefinedFont1:
				case TileKind.UndefinedFont2:
				case TileKind.UndefinedFont3:
				case TileKind.UndefinedFont4:
				case TileKind.UndefinedFont5:
				case TileKind.UndefinedFont6:
				case TileKind.UndefinedFont7:
				case TileKind.UndefinedFont8:
				case TileKind.UndefinedFont9:
					// The part number comes from the tile's numeric enum value. Results depend on
					// these ten kinds keeping their positions in TileKind.
					SaveStorage.World.cells[num][num2].SetRoboDigPart((byte)(tiles[l * width + k] - 185));
					break;
				case TileKind.FoliageSoft_Default_1:
				case TileKind.FoliageSoft_Default_2:
				case TileKind.FoliageSoft_Default_3:
				case TileKind.FoliageSoft_Default_4:
				case TileKind.FoliageSoft_Default_5:
				case TileKind.FoliageSoft_Default_6:
				case TileKind.FoliageSoft_Default_7:
				case TileKind.FoliageSoft_Default_8:
				case TileKind.FoliageSoft_Default_9:
				case TileKind.FoliageSoft_Default_10:
					// Part and terrain share one offset from the enum value. A kind 2 above the
					// subtracted base gives part 2 and BlockType 114, so TileKind and BlockType
					// orders must stay aligned.
					SaveStorage.World.cells[num][num2].SetRoboDigPart((byte)(tiles[l * width + k] - 195));
					SaveStorage.World.cells[num][num2].SetTerrain((BlockType)(byte)(112 + (tiles[l * width + k] - 195)));
					break;
				case TileKind.TreeSoft_Default_1:
				case TileKind.TreeSoft_Default_2:
				case TileKind.TreeSoft_Default_3:
				case TileKind.TreeSoft_Default_4:
				case TileKind.TreeSoft_Default_5:
					// Maps the five tree kinds to consecutive object codes starting at 46, using
					// their enum distance from the subtracted base.
					SaveStorage.World.cells[num][num2].SetObjectCode((byte)(46 + (tiles[l * width + k] - 205)));
					break;
				// Coin kinds set only a trap code, leaving terrain and surface as carved.
				case TileKind.CoinEarth:
					SaveStorage.World.cells[num][num2].SetTrapCode(1);
					break;
				case TileKind.CoinSunken:
					SaveStorage.World.cells[num][num2].SetTrapCode(6);
					break;
				case TileKind.CoinSky:
					SaveStorage.World.cells[num][num2].SetTrapCode(8);
					break;
				case TileKind.CoinFloating:
					SaveStorage.World.cells[num][num2].SetTrapCode(14);
					break;
				case TileKind.CoinCastle:
					SaveStorage.World.cells[num][num2].SetTrapCode(15);
					break;
				case TileKind.CoinGrass:
					SaveStorage.World.cells[num][num2].SetTrapCode(16);
					break;
				case TileKind.CoinIce:
					SaveStorage.World.cells[num][num2].SetTrapCode(17);
					break;
				case TileKind.CoinDesert:
					SaveStorage.World.cells[num][num2].SetTrapCode(18);
					break;
				case TileKind.CoinSand:
					SaveStorage.World.cells[num][num2].SetTrapCode(19);
					break;
				case TileKind.CoinLava:
					SaveStorage.World.cells[num][num2].SetTrapCode(20);
					break;
				case TileKind.CoinOcean:
					SaveStorage.World.cells[num][num2].SetTrapCode(21);
					break;
				case TileKind.SandBlock:
				case TileKind.SandDarkBlock:
				case TileKind.SandDarkenBlock:
				case TileKind.SandBreakableBlock:
				case TileKind.OrganicWaterBlock:
				case TileKind.LavaRock:
				case TileKind.OrganicBreakableBlock:
				case TileKind.BlackVine:
				case TileKind.RedBlock:
					// These nine kinds share one handler, with each object code derived from its
					// enum value. Their TileKind positions therefore fix their codes.
					SaveStorage.World.cells[num][num2].SetSurface(MarkerState.UnitySolid);
					SaveStorage.World.cells[num][num2].SetGemKind(10);
					SaveStorage.World.cells[num][num2].SetObjectCode((byte)(tiles[l * width + k] - 66));
					break;
				case TileKind.IceBreakableBlock:
					// Unlike the other breakable blocks, this kind sets no surface or gem kind,
					// only a fixed object code.
					SaveStorage.World.cells[num][num2].SetObjectCode(45);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the offset IsPositionAllowed adds to a placement position.
	/// </summary>
	public Point GetSpawnOffset() {
		return spawnOffset;
	}

	/// <summary>
	/// Replaces any offset found by FindStart, which changes which cell IsPositionAllowed checks on
	/// later attempts.
	/// </summary>
	public void SetSpawnOffset(Point offset) {
		spawnOffset = offset;
	}
}
