/*
 * Builds every pre-allocated game object the level can spawn, so that no sprite, enemy, trap,
 * bullet or pickup is constructed during play. The constructor loads the sprite package and block
 * textures, then calls a series of Create…Pool helpers; each helper sizes one or more numbered
 * pool slots and fills them through InitPool plus FillPool, FillPoolFromFirst or FillPoolProfiled.
 * In most pools the first object loads its own textures and every later object reuses that
 * object's picture, collision texture and collision color array, so creation order inside a pool
 * matters. Pool sizes mostly derive from a single scale factor of 6, and several pools depend on
 * objects built by earlier ones, such as the portals and the spawn manager.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using System;
using System.Diagnostics;

/// <summary>
/// Subclass of MemoryPool that fills the base class's per-slot arrays (m_objectArray,
/// m_objectPoolSizeArray, m_objectPoolIndexArray) once, at construction, and afterwards only serves
/// block textures and the loading screen.
/// </summary>
public sealed class GameObjectPools : MemoryPool
{
	/// <summary>
	/// Loading screen used to report progress while the pools are built; it is already set when the
	/// constructor's helpers call GetLoadingScreen, and SetLoadingScreen can swap it later.
	/// </summary>
	private LoadingScreen loadingScreen;
	/// <summary>
	/// Static initializer, so it runs before the constructor ever uses it: the cave center point
	/// shifted right by roomWidth × ColumnCount × Subdivision × 7 and down by 360, which places the
	/// second movable well away from the first.
	/// </summary>
	public static Vector2 SecondaryPosition = CaveBankManager.GetCenterPoint() + new Vector2(CaveBankManager.roomWidth * CellGrid.ColumnCount * CellGrid.Subdivision * 7, 360f);
	/// <summary>
	/// Hidden movable placed at the cave center point by the constructor; being static, each new
	/// GameObjectPools replaces it.
	/// </summary>
	public static Movable PrimaryMovable;
	/// <summary>
	/// Hidden twin of PrimaryMovable, placed at SecondaryPosition.
	/// </summary>
	public static Movable SecondaryMovable;
	private ContentManager contentManager;
	private ClusterSet clusterSet;
	private TreasureHero hero;
	/// <summary>
	/// Indexed by the numeric BlockType value; entry 0 is never loaded and stays null.
	/// </summary>
	private Texture2D[] blockTextures;
	/// <summary>
	/// One texture per EnergyGem.ThumbnailPaths entry, filled at the end of CreateGroundGemPool.
	/// </summary>
	private Texture2D[] gemThumbnails;
	/// <summary>
	/// The base constructor receives 210; the pool slot indices written here range from 16 up to
	/// 194 for the last rocket digger model, plus whatever the TileKind values used as slot numbers
	/// come to.
	/// </summary>
	public GameObjectPools(ContentManager contentManager, ClusterSet clusterSet, TreasureHero hero, LoadingScreen loadingScreen) : base(210)
	{
		CodeProfiling.Start("PoolConstructor");
		this.loadingScreen = loadingScreen;
		this.contentManager = contentManager;
		this.clusterSet = clusterSet;
		this.hero = hero;
		// Scale factor that most pool sizes multiply, e.g. 6 × 20 = 120 gems per gem kind and 6 ×
		// 15 = 90 bullets per bullet pool.
		float num = 6f;
		DateTime now = DateTime.Now;
		// Seeded from the current millisecond (0–999), so gem and metal values differ between
		// runs; the same Random instance is shared by CreateGemPools and CreateMetalPools.
		Random random = new Random(now.Millisecond);
		// Both movables share one texture path and start invisible, so they take part in
		// positioning without being drawn.
		GameObjectPools.PrimaryMovable = new Movable(this.contentManager, "textures/sprites/Blocks/Dungeon_Half_1");
		GameObjectPools.PrimaryMovable.Visible = false;
		GameObjectPools.PrimaryMovable.LocalPosition = CaveBankManager.GetCenterPoint();
		GameObjectPools.SecondaryMovable = new Movable(this.contentManager, "textures/sprites/Blocks/Dungeon_Half_1");
		GameObjectPools.SecondaryMovable.Visible = false;
		GameObjectPools.SecondaryMovable.LocalPosition = GameObjectPools.SecondaryPosition;
		// The package is read before any Load call below, so every texture request can be served
		// from it; the cast requires the content manager to be a ContentTracker.
		CodeProfiling.Start("LoadPAK");
		((ContentTracker)this.contentManager).ReadPakFile("Content/Sprites.pak");
		CodeProfiling.End();
		CodeProfiling.Start("BlockTextureLoad");
		// Size 137 with loading from index 1 gives entries 1..136; GetBlockTexture indexes this
		// array directly.
		this.blockTextures = new Texture2D[137];
		for (int i = 1; i < 137; i++)
		{
			// Casting the index to BlockType and concatenating it uses the enum's name (or its
			// number if undefined) as the file name, so file names must match the enum members.
			this.blockTextures[i] = this.contentManager.Load<Texture2D>("textures/sprites/Blocks/" + (BlockType)((byte)i));
		}
		CodeProfiling.End();
		CodeProfiling.Start("MakeHalfBlockPool");
		// Two TexturedPlatform pools: 1000 objects in one slot and 2500 in another, keyed by their
		// TileKind value.
		this.CreateBlockPool(this.contentManager, 1000, TileKind.Floor01Orange, TexturedPlatform.MotionKind.const_0);
		CodeProfiling.End();
		CodeProfiling.Start("MakeBlockPool");
		this.CreateBlockPool(this.contentManager, 2500, TileKind.FloorHorisontal01, TexturedPlatform.MotionKind.const_5);
		CodeProfiling.End();
		CodeProfiling.Start("MakeColorableBlockPool");
		// 6 × 200 = 1200 animated blocks.
		int colorableBlockCount = (int)(num * 200f);
		this.CreateColorableBlockPool(this.contentManager, colorableBlockCount, TileKind.ElectricBlock01, TexturedPlatform.MotionKind.ElectricBlock);
		CodeProfiling.End();
		// Runs before the gem pools; its sizes come from counting tiles in TileMap rather than
		// from the scale factor.
		this.CreateRocketDiggerPools(this.contentManager);
		// Single-object pool, so no second factory is needed.
		this.FillPoolFromFirst(111, 1, () => new PilotZone(this.contentManager, this.clusterSet, this.hero)
		{
			Layer = 5
		}, null);
		CodeProfiling.Start("Gems_Pool");
		int gemCount = (int)(num * 20f);
		this.CreateGemPools(this.contentManager, gemCount, random);
		CodeProfiling.End();
		CodeProfiling.Start("Metals_Pool");
		int metalCount = (int)(num * 20f);
		this.CreateMetalPools(this.contentManager, metalCount, random);
		CodeProfiling.End();
		CodeProfiling.Start("WalkableNpcs_Pool");
		// The spawn manager comes from the hero's current level, so the hero must already have a
		// level with a CaveBankManager when pools are built; it is shared by all enemy pools and
		// the enemy bullet pools.
		SpawnManager spawnManager = ((CaveBankManager)this.hero.CurrentLevel().CurrentBankManager).GetLevelRegistry();
		int walkerCount = (int)(num * 20f);
		this.CreateWalkerPools(this.contentManager, walkerCount, spawnManager);
		CodeProfiling.End();
		// Progress message shown between the walker and beholder pools; CreateWalkerPools shows an
		// earlier one part-way through.
		this.GetLoadingScreen().Present("读取中...... (95%)\n\n", "( 添加陷阱 )");
		CodeProfiling.Start("BeholdersPool");
		int beholderCount = (int)(num * 20f);
		this.CreateBeholderPools(this.contentManager, beholderCount, spawnManager);
		CodeProfiling.End();
		CodeProfiling.Start("Crabs_Pool");
		int crabCount = (int)(num * 20f);
		this.CreateCrabPools(this.contentManager, crabCount, spawnManager);
		CodeProfiling.End();
		CodeProfiling.Start("Gears_Pool");
		int gearCount = (int)(num * 20f);
		this.CreateGearPool(this.contentManager, gearCount, spawnManager);
		CodeProfiling.End();
		CodeProfiling.Start("Snakes_Pool");
		// 40 snake heads, fixed rather than scaled; CreateSnakePools adds 20 links per head.
		this.CreateSnakePools(this.contentManager, 40, spawnManager);
		CodeProfiling.End();
		CodeProfiling.Start("HeroBullet_Pool");
		BulletManager heroBullets = this.hero.CurrentLevel().GetActorGroup();
		// Hero bullets take slots 52 to 58 (seven subtypes); enemy bullets below take 59 to 63
		// (five subtypes).
		this.CreateBulletPools(this.contentManager, heroBullets, 52, BulletKind.Hero, num);
		CodeProfiling.End();
		CodeProfiling.Start("NpcBullet_Pool");
		// The spawn manager doubles as the bullet manager for enemy bullets.
		BulletManager npcBullets = spawnManager;
		this.CreateBulletPools(this.contentManager, npcBullets, 59, BulletKind.Enemy, num);
		CodeProfiling.End();
		CodeProfiling.Start("Portal_Pool");
		// Captured by the factory delegates below: portalOpen is set when slot 66 is filled and
		// then read by every closed portal in slot 67, so the open-portal pool must be filled
		// first.
		TeleportPortal portalOpen = null;
		TeleportPortal portalClosed = null;
		// Slot 66 holds one portal, so its second factory is never called.
		this.FillPoolFromFirst(66, 1, delegate
		{
			portalOpen = new TeleportPortal(this.contentManager, this.clusterSet, this.hero, true)
			{
				Layer = 5
			};
			return portalOpen;
		}, delegate
		{
			TeleportPortal result = new TeleportPortal(this.contentManager, portalOpen.PictureTex, portalOpen.CollisionTex, portalOpen.CollisionColorArray, this.clusterSet, this.hero, true)
			{
				Layer = 5
			};
			return result;
		});
		CodeProfiling.End();
		CodeProfiling.Start("WorldPortal_Pool");
		// Ten closed portals; each is linked to the single open portal built above, and the nine
		// later ones reuse the first closed portal's textures.
		this.FillPoolFromFirst(67, 10, delegate
		{
			portalClosed = new TeleportPortal(this.contentManager, this.clusterSet, this.hero, false);
			portalClosed.SetLinkedPortal(portalOpen);
			portalClosed.Layer = 5;
			return portalClosed;
		}, delegate
		{
			TeleportPortal portal = new TeleportPortal(this.contentManager, portalClosed.PictureTex, portalClosed.CollisionTex, portalClosed.CollisionColorArray, this.clusterSet, this.hero, false);
			portal.SetLinkedPortal(portalOpen);
			portal.Layer = 5;
			return portal;
		});
		CodeProfiling.End();
		CodeProfiling.Start("Safe_Pool");
		// Two safes: the first loads textures, the second shares them.
		SafeBox firstSafe = null;
		this.FillPoolFromFirst(73, 2, delegate
		{
			firstSafe = new SafeBox(this.contentManager, this.clusterSet, this.hero)
			{
				Layer = 5
			};
			return firstSafe;
		}, () => new SafeBox(this.contentManager, firstSafe.PictureTex, firstSafe.CollisionTex, firstSafe.CollisionColorArray, this.clusterSet, this.hero)
		{
			Layer = 5
		});
		CodeProfiling.End();
		CodeProfiling.Start("Chest_Pool");
		int chestPoolSize = 10;
		ChestActor firstClosedChest = null;
		// Shared by all chest factories; because FillPoolFromFirst calls its delegates
		// immediately, each pool reads the value it has at that moment, so setting it before each
		// fill keeps closed and opened pools apart.
		bool chestIsOpened = false;
		// Five chest kinds, each with a closed pool in slots 74–78 and an opened pool in slots
		// 79–83, ten chests per pool.
		for (int i = 0; i < 5; i++)
		{
			// Per-iteration copy so each factory keeps its own chest kind.
			int chestIndex = i;
			chestIsOpened = false;
			// chestPoolSize is 10, the same as the opened pool's literal size.
			this.FillPoolFromFirst(74 + chestIndex, chestPoolSize, delegate
			{
				firstClosedChest = new ChestActor(this.contentManager, this.clusterSet, this.hero, chestIsOpened, (ChestActor.ChestKind)chestIndex)
				{
					Layer = 9
				};
				return firstClosedChest;
			}, () => new ChestActor(this.contentManager, firstClosedChest.PictureTex, firstClosedChest.CollisionTex, firstClosedChest.CollisionColorArray, this.clusterSet, this.hero, chestIsOpened, (ChestActor.ChestKind)chestIndex)
			{
				Layer = 9
			});
			ChestActor firstOpenedChest = null;
			// Switched to true only after the closed pool for this kind has been completely
			// filled.
			chestIsOpened = true;
			this.FillPoolFromFirst(79 + chestIndex, 10, delegate
			{
				firstOpenedChest = new ChestActor(this.contentManager, this.clusterSet, this.hero, chestIsOpened, (ChestActor.ChestKind)chestIndex)
				{
					Layer = 9
				};
				return firstOpenedChest;
			}, () => new ChestActor(this.contentManager, firstOpenedChest.PictureTex, firstOpenedChest.CollisionTex, firstOpenedChest.CollisionColorArray, this.clusterSet, this.hero, chestIsOpened, (ChestActor.ChestKind)chestIndex)
			{
				Layer = 9
			});
		}
		CodeProfiling.End();
		CodeProfiling.Start("PuzzlePiece_Pool");
		// 27 single-piece pools, slots 84 through 110.
		for (int i = 84; i <= 110; i++)
		{
			int pieceIndex = i;
			this.FillPoolFromFirst(pieceIndex, 1, delegate
			{
				// The slot offset splits into a kind (offset / 9) and a variant (offset mod 9);
				// e.g. slot 100 gives offset 16, kind 1 and variant 16 − 9 = 7.
				PieceKind pieceKind = (PieceKind)((pieceIndex - 84) / 9);
				PieceVariant pieceVariant = (PieceVariant)(pieceIndex - 84 - (int)pieceKind * 9);
				TreasurePiece piece = new TreasurePiece(this.contentManager, this.clusterSet, this.hero, pieceKind, pieceVariant, 500);
				// Slots 102–110 are exactly kind 2 (offsets 18–26); those pieces get layer 3 and
				// the rest get layer 4.
				if (pieceIndex >= 102 && pieceIndex <= 110)
				{
					piece.Layer = 3;
				}
				else
				{
					piece.Layer = 4;
				}
				return piece;
			}, null);
		}
		CodeProfiling.End();
		CodeProfiling.Start("SaveComputer_Pool");
		// Single save-computer pool in slot 68.
		this.FillPoolFromFirst(68, 1, () => new SaveComputer(this.contentManager, this.clusterSet, this.hero)
		{
			Layer = 5
		}, null);
		CodeProfiling.End();
		CodeProfiling.Start("MovePortal_Pool");
		// Single teleport-computer pool in slot 69.
		this.FillPoolFromFirst(69, 1, () => new TeleportComputer(this.contentManager, this.clusterSet, this.hero)
		{
			Layer = 5
		}, null);
		CodeProfiling.End();
		CodeProfiling.Start("ShopDoor_Pool");
		ShopActor firstShop = null;
		// Ten shop actors sharing the first one's textures.
		this.FillPoolFromFirst(70, 10, delegate
		{
			firstShop = new ShopActor(this.contentManager, this.clusterSet, this.hero)
			{
				Layer = 5
			};
			return firstShop;
		}, () => new ShopActor(this.contentManager, firstShop.PictureTex, firstShop.CollisionTex, firstShop.CollisionColorArray, this.clusterSet, this.hero)
		{
			Layer = 5
		});
		CodeProfiling.End();
		CodeProfiling.Start("HelpMate_Pool");
		// Single HelpMate2 in slot 72.
		this.FillPoolFromFirst(72, 1, () => new HelpMate2(this.contentManager, this.clusterSet, this.hero)
		{
			Layer = 5
		}, null);
		CodeProfiling.End();
		CodeProfiling.Start("CreateCaveDiggers");
		// Four digger variants, 6 × 8 = 48 each; two receive (-1, -1) as their position arguments
		// and two receive fixed points.
		this.CreateCaveDiggerPool(this.contentManager, TileKind.const_123, new Point(17, 16), num, CaveDigger.TrapVariant.const_0);
		this.CreateCaveDiggerPool(this.contentManager, TileKind.const_125, new Point(-1, -1), num, CaveDigger.TrapVariant.const_1);
		this.CreateCaveDiggerPool(this.contentManager, TileKind.const_124, new Point(31, 16), num, CaveDigger.TrapVariant.const_2);
		this.CreateCaveDiggerPool(this.contentManager, TileKind.const_126, new Point(-1, -1), num, CaveDigger.TrapVariant.const_3);
		CodeProfiling.End();
		CodeProfiling.Start("CreateSlidingStones");
		// Four sliding-stone pools of 120 LinearTraps each, all with the same motion kind.
		this.CreateLinearTrapPool(this.contentManager, TileKind.const_129, num, TexturedPlatform.MotionKind.const_8);
		this.CreateLinearTrapPool(this.contentManager, TileKind.const_130, num, TexturedPlatform.MotionKind.const_8);
		this.CreateLinearTrapPool(this.contentManager, TileKind.const_131, num, TexturedPlatform.MotionKind.const_8);
		this.CreateLinearTrapPool(this.contentManager, TileKind.const_132, num, TexturedPlatform.MotionKind.const_8);
		CodeProfiling.End();
		CodeProfiling.Start("CreateSharpSlidingStone");
		// Same sizing as the sliding stones, using LinearOffsetTrap and a different motion kind.
		this.CreateLinearOffsetTrapPool(this.contentManager, TileKind.const_133, num, TexturedPlatform.MotionKind.const_7);
		this.CreateLinearOffsetTrapPool(this.contentManager, TileKind.const_134, num, TexturedPlatform.MotionKind.const_7);
		this.CreateLinearOffsetTrapPool(this.contentManager, TileKind.const_135, num, TexturedPlatform.MotionKind.const_7);
		this.CreateLinearOffsetTrapPool(this.contentManager, TileKind.const_136, num, TexturedPlatform.MotionKind.const_7);
		CodeProfiling.End();
		CodeProfiling.Start("CreateSpikes");
		// Four spike pools of 120, all of spike kind const_0.
		this.CreateSpikeTrapPool(this.contentManager, TileKind.const_137, num);
		this.CreateSpikeTrapPool(this.contentManager, TileKind.const_138, num);
		this.CreateSpikeTrapPool(this.contentManager, TileKind.const_139, num);
		this.CreateSpikeTrapPool(this.contentManager, TileKind.const_140, num);
		CodeProfiling.End();
		CodeProfiling.Start("CreateSpikePlants");
		// Four plant pools of 120, the same SpikeTrap class with spike kind const_1.
		this.CreateSpikePlantPool(this.contentManager, TileKind.const_141, num);
		this.CreateSpikePlantPool(this.contentManager, TileKind.const_142, num);
		this.CreateSpikePlantPool(this.contentManager, TileKind.const_143, num);
		this.CreateSpikePlantPool(this.contentManager, TileKind.const_144, num);
		CodeProfiling.End();
		CodeProfiling.Start("CreateLinearPlatformDamages");
		// A fifth LinearTrap pool with its own motion kind.
		this.CreateLinearTrapPool(this.contentManager, TileKind.const_127, num, TexturedPlatform.MotionKind.const_9);
		CodeProfiling.End();
		CodeProfiling.Start("CreateCircularPlatforms");
		// 6 × 5 = 30 circular traps.
		this.CreateCircularTrapPool(this.contentManager, num);
		CodeProfiling.End();
		CodeProfiling.Start("CreateCircus");
		// Two animated platform pools plus one two-group chaser set.
		this.CreateCircusPools(this.contentManager, num);
		CodeProfiling.End();
		CodeProfiling.Start("CreateBulletDamageChasers");
		int cannonCount;
		// The chaser helper reports how many chaser bullets it made (288), and that count becomes
		// the cannon pool's size.
		this.CreateChaserBulletPools(this.contentManager, num, ChaserBullet.BulletKind.const_0, ChaserBullet.BulletKind.const_1, out cannonCount);
		this.CreateCannonPool(this.contentManager, cannonCount);
		CodeProfiling.End();
		CodeProfiling.Start("CreateDropables");
		// Weapon and pickup pools: five weapon kinds at 30 each, ground gems and minerals at 60
		// each, cash at 60.
		this.CreateRevolverPool(this.contentManager, num);
		this.CreateShotgunPool(this.contentManager, num);
		this.CreateMachineGunPool(this.contentManager, num);
		this.CreateBazookaPool(this.contentManager, num);
		this.CreateBlockCannonPool(this.contentManager, num);
		this.CreateWigPool(this.contentManager, num);
		this.CreateGroundGemPool(this.contentManager, num);
		this.CreateMineralGroundPool(this.contentManager, num);
		this.CreateCashPool(this.contentManager, num);
		CodeProfiling.End();
		// The second End closes the outer "PoolConstructor" section opened at the start.
		CodeProfiling.End();
		// An empty profiling section that is opened and closed immediately.
		CodeProfiling.Start("等待线程");
		CodeProfiling.End();
	}
	/// <summary>
	/// Fills slot 112 with count cannons; the later cannons reuse only the first one's picture
	/// texture.
	/// </summary>
	private void CreateCannonPool(ContentManager contentManager, int count)
	{
		CannonActor firstCannon = null;
		this.FillPoolFromFirst(112, count, delegate
		{
			firstCannon = new CannonActor(contentManager, CannonActor.CannonKind.const_0)
			{
				Layer = 21
			};
			return firstCannon;
		}, () => new CannonActor(contentManager, firstCannon.PictureTex, CannonActor.CannonKind.const_0)
		{
			Layer = 21
		});
	}
	/// <summary>
	/// Builds the chaser bullet pool and 36 chaser group pools; the float_0 argument is not read.
	/// Each group gets a start and end point around the room center that depend on its pool number,
	/// and bulletCount returns the bullet pool size for the caller.
	/// </summary>
	private void CreateChaserBulletPools(ContentManager contentManager, float float_0, ChaserBullet.BulletKind chaserKind, ChaserBullet.BulletKind bulletKind, out int bulletCount)
	{
		int num = 8;
		// 8 × 8 × 4 + 4 × 8 = 256 + 32 = 288, which equals 36 group pools × 8 groups per pool.
		bulletCount = 8 * num * 4 + 4 * num;
		this.CreateChaserBulletPool(contentManager, TileKind.const_181, bulletCount, bulletKind);
		// 8 × 4 + 4 = 36 group pools, occupying slots 145 through 180.
		int num2 = num * 4 + 4;
		// Half a room width, so the base point is the room center (roomWidth / 2, roomWidth / 2).
		int num3 = CaveBankManager.roomWidth / 2;
		for (int i = 0; i < num2; i++)
		{
			// Travel distance grows by one room every four pools: pools 0–3 travel 2 rooms, 4–7
			// travel 3, and pools 32–35 travel 10.
			int distance = (2 + i / 4) * CaveBankManager.roomWidth;
			Vector2 start = new Vector2(num3, num3);
			Vector2 end = new Vector2(num3, num3);
			// i mod 4 picks the side: 0 starts one room above and moves down, 1 starts one room
			// right and moves left, 2 starts one room below and moves up, 3 starts one room left
			// and moves right.
			if (i % 4 == 0)
			{
				start.Y -= CaveBankManager.roomWidth;
				end.Y = start.Y + distance;
			}
			else if (i % 4 == 1)
			{
				start.X += CaveBankManager.roomWidth;
				end.X = start.X - distance;
			}
			else if (i % 4 == 2)
			{
				start.Y += CaveBankManager.roomWidth;
				end.Y = start.Y - distance;
			}
			else
			{
				start.X -= CaveBankManager.roomWidth;
				end.X = start.X + distance;
			}
			// Plain FillPool: every group is built by the same factory and loads its own
			// resources, with no first-object sharing.
			this.FillPool(145 + i, num, delegate
			{
				ITextureUpdater textureUpdater = null;
				// A frame-cycling texture updater is attached only when the chaser kind has more
				// than one texture path; otherwise it stays null.
				if (ChaserBullet.GetTexturePaths()[(int)chaserKind].Length > 1)
				{
					textureUpdater = new LinearTextureUpdater(contentManager, ChaserBullet.BulletTexturePaths[(int)chaserKind], 500, (uint)ChaserBullet.BulletTexturePaths[(int)chaserKind].Length);
				}
				LinearPositionUpdater positionUpdater = new LinearPositionUpdater(start, 230f, start, end, false);
				// The duration is distance × 1000 / 230 in integer math, matching the speed of 230
				// passed to the position updater; e.g. a distance of 460 gives 2000.
				ChaserGroup group = ChaserGroup.Create(contentManager, positionUpdater, distance * 1000 / 230, 1, textureUpdater, ChaserBullet.BulletTexturePaths[(int)chaserKind][0], ChaserBullet.BulletTexturePaths[(int)chaserKind][0], this.clusterSet, this.hero, this, TileKind.const_181);
				group.Layer = 7;
				return group;
			});
		}
	}
	/// <summary>
	/// Fills the slot numbered by tileKind with count ChaserBullets of one kind, later bullets
	/// reusing the first one's textures.
	/// </summary>
	private void CreateChaserBulletPool(ContentManager contentManager, TileKind tileKind, int count, ChaserBullet.BulletKind bulletKind)
	{
		ChaserBullet firstBullet = null;
		this.FillPoolFromFirst((int)tileKind, count, delegate
		{
			firstBullet = new ChaserBullet(contentManager, this.clusterSet, this.hero, bulletKind)
			{
				Layer = 7
			};
			return firstBullet;
		}, () => new ChaserBullet(contentManager, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, this.clusterSet, this.hero, bulletKind)
		{
			Layer = 7
		});
	}
	/// <summary>
	/// Builds two pools of 10 × 20 = 200 animated platforms, then slot 182 with one ChaserGroupSet
	/// holding two textured chaser groups; float_0 is not read.
	/// </summary>
	private void CreateCircusPools(ContentManager contentManager, float float_0)
	{
		this.CreateAnimatedPlatformPool(contentManager, TileKind.const_183, 10, TexturedPlatform.MotionKind.const_11);
		this.CreateAnimatedPlatformPool(contentManager, TileKind.const_184, 10, TexturedPlatform.MotionKind.const_13);
		this.FillPool(182, 1, delegate
		{
			// First group: texture set 12, starting at x 1000 and moving at speed 150 along the x
			// range 0–3000.
			LinearTextureUpdater firstTextures = new LinearTextureUpdater(contentManager, TexturedPlatform.TexturePaths[12], 500, (uint)TexturedPlatform.TexturePaths[12].Length);
			LinearTextureUpdater firstAnimation = new LinearTextureUpdater(contentManager, AnimatedPlatform.AnimatedTexturePaths[12], 500, (uint)AnimatedPlatform.AnimatedTexturePaths[12].Length);
			LinearPositionUpdater firstMotion = new LinearPositionUpdater(new Vector2(1000f, 0f), 150f, new Vector2(0f, 0f), new Vector2(3000f, 0f), false);
			TexturedChaserGroup firstGroup = TexturedChaserGroup.Create(contentManager, firstMotion, 20000, 5, firstTextures, TexturedPlatform.TexturePaths[12][0], TexturedPlatform.CollisionPaths[12], this.clusterSet, this.hero, this, TileKind.const_184, firstAnimation);
			// Second group: texture set 10, starting at x 2000 and moving at speed 250 along the
			// same range.
			LinearTextureUpdater secondTextures = new LinearTextureUpdater(contentManager, TexturedPlatform.TexturePaths[10], 500, (uint)TexturedPlatform.TexturePaths[10].Length);
			LinearTextureUpdater secondAnimation = new LinearTextureUpdater(contentManager, AnimatedPlatform.AnimatedTexturePaths[10], 500, (uint)AnimatedPlatform.AnimatedTexturePaths[10].Length);
			LinearPositionUpdater secondMotion = new LinearPositionUpdater(new Vector2(2000f, 0f), 250f, new Vector2(0f, 0f), new Vector2(3000f, 0f), false);
			TexturedChaserGroup secondGroup = TexturedChaserGroup.Create(contentManager, secondMotion, 12000, 6, secondTextures, TexturedPlatform.TexturePaths[10][0], TexturedPlatform.CollisionPaths[10], this.clusterSet, this.hero, this, TileKind.const_183, secondAnimation);
			// The set is created with room for two groups and the two slots are filled directly
			// through GetChasers.
			ChaserGroupSet groupSet = new ChaserGroupSet(contentManager, 2);
			groupSet.Layer = 7;
			groupSet.GetChasers()[0] = firstGroup;
			groupSet.GetChasers()[1] = secondGroup;
			return groupSet;
		});
	}
	/// <summary>
	/// Fills consecutive slots from firstPoolIndex, one per bullet subtype, with objects tied to
	/// the given bullet manager and kind.
	/// </summary>
	private void CreateBulletPools(ContentManager contentManager, BulletManager bulletManager, int firstPoolIndex, BulletKind bulletKind, float float_0)
	{
		int num = (int)(float_0 * 15f);
		// Hero bullets cover seven subtypes and enemy bullets five, so the two callers' slot
		// ranges do not overlap.
		int num2 = (bulletKind == BulletKind.Hero) ? 7 : 5;
		for (int i = 0; i < num2; i++)
		{
			// Each subtype pool holds float_0 × 15 bullets (90 at scale 6), except subtype 1,
			// which is multiplied by GameTuning.ComboLimit; e.g. a limit of 3 would give 270.
			num = ((i == 1) ? (GameTuning.ComboLimit * (int)(float_0 * 15f)) : ((int)(float_0 * 15f)));
			// Captured per iteration so both factories build the same subtype.
			BlockSubtype subtype = (BlockSubtype)i;
			Bullet2 firstBullet = null;
			this.FillPoolFromFirst(firstPoolIndex + i, num, delegate
			{
				// Explosion, Magnet, Gem and BlockPlacer get dedicated Bullet2 subclasses; every
				// other subtype is a plain Bullet2 built with that subtype.
				switch (subtype)
				{
				default:
					firstBullet = new Bullet2(contentManager, subtype, bulletManager, bulletKind);
					break;
				case BlockSubtype.Explosion:
					firstBullet = new ExplosionTrigger(contentManager, bulletManager, bulletKind);
					break;
				case BlockSubtype.Magnet:
					firstBullet = new MagnetField(contentManager, bulletManager, bulletKind);
					break;
				case BlockSubtype.Gem:
					firstBullet = new GemPickup(contentManager, bulletManager);
					break;
				case BlockSubtype.BlockPlacer:
					firstBullet = new BlockPlacer(contentManager, bulletManager);
					break;
				}
				firstBullet.Layer = 18;
				return firstBullet;
			}, delegate
			{
				Bullet2 bullet = null;
				switch (subtype)
				{
				default:
					bullet = new Bullet2(contentManager, subtype, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, bulletManager, bulletKind);
					break;
				case BlockSubtype.Explosion:
					bullet = new ExplosionTrigger(contentManager, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, bulletManager, bulletKind);
					break;
				case BlockSubtype.Magnet:
					bullet = new MagnetField(contentManager, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, bulletManager, bulletKind);
					break;
				case BlockSubtype.Gem:
					bullet = new GemPickup(contentManager, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, bulletManager);
					break;
				case BlockSubtype.BlockPlacer:
					bullet = new BlockPlacer(contentManager, firstBullet.PictureTex, firstBullet.CollisionTex, firstBullet.CollisionColorArray, bulletManager);
					break;
				}
				bullet.Layer = 18;
				return bullet;
			});
		}
	}
	/// <summary>
	/// 6 × 8 = 48 diggers per variant, each built with the given position and variant.
	/// </summary>
	private void CreateCaveDiggerPool(ContentManager contentManager, TileKind tileKind, Point position, float float_0, CaveDigger.TrapVariant variant)
	{
		int count = (int)(float_0 * 8f);
		CaveDigger firstDigger = null;
		this.FillPoolFromFirst((int)tileKind, count, delegate
		{
			firstDigger = new CaveDigger(contentManager, this.clusterSet, this.hero, position.X, position.Y, variant)
			{
				Layer = 7
			};
			return firstDigger;
		}, () => new CaveDigger(contentManager, firstDigger.PictureTex, firstDigger.CollisionTex, firstDigger.CollisionColorArray, this.clusterSet, this.hero, position.X, position.Y, variant)
		{
			Layer = 7
		});
	}
	/// <summary>
	/// Count is float_0 × 20; with the 10 passed by CreateCircusPools that is 200.
	/// </summary>
	private void CreateAnimatedPlatformPool(ContentManager contentManager, TileKind tileKind, float float_0, TexturedPlatform.MotionKind motionKind)
	{
		int count = (int)(float_0 * 20f);
		AnimatedPlatform firstPlatform = null;
		this.FillPoolFromFirst((int)tileKind, count, delegate
		{
			firstPlatform = new AnimatedPlatform(contentManager, this.clusterSet, this.hero, motionKind)
			{
				Layer = 21
			};
			return firstPlatform;
		}, () => new AnimatedPlatform(contentManager, firstPlatform.PictureTex, firstPlatform.CollisionTex, firstPlatform.CollisionColorArray, this.clusterSet, this.hero, motionKind)
		{
			Layer = 21
		});
	}
	/// <summary>
	/// Uses FillPoolProfiled, so timing for first and later objects appears under the calling
	/// method's name.
	/// </summary>
	private void CreateLinearTrapPool(ContentManager contentManager, TileKind tileKind, float float_0, TexturedPlatform.MotionKind motionKind)
	{
		int count = (int)(float_0 * 20f);
		LinearTrap firstTrap = null;
		this.FillPoolProfiled((int)tileKind, count, delegate
		{
			firstTrap = new LinearTrap(contentManager, this.clusterSet, this.hero, motionKind)
			{
				Layer = 21
			};
			return firstTrap;
		}, () => new LinearTrap(contentManager, firstTrap.PictureTex, firstTrap.CollisionTex, firstTrap.CollisionColorArray, this.clusterSet, this.hero, motionKind)
		{
			Layer = 21
		});
	}
	private void CreateLinearOffsetTrapPool(ContentManager contentManager, TileKind tileKind, float float_0, TexturedPlatform.MotionKind motionKind)
	{
		int count = (int)(float_0 * 20f);
		LinearOffsetTrap firstTrap = null;
		this.FillPoolProfiled((int)tileKind, count, delegate
		{
			firstTrap = new LinearOffsetTrap(contentManager, this.clusterSet, this.hero, motionKind)
			{
				Layer = 21
			};
			return firstTrap;
		}, () => new LinearOffsetTrap(contentManager, firstTrap.PictureTex, firstTrap.CollisionTex, firstTrap.CollisionColorArray, this.clusterSet, this.hero, motionKind)
		{
			Layer = 21
		});
	}
	/// <summary>
	/// Spike traps of kind const_0, 120 per pool at scale 6.
	/// </summary>
	private void CreateSpikeTrapPool(ContentManager contentManager, TileKind tileKind, float float_0)
	{
		int count = (int)(float_0 * 20f);
		SpikeTrap firstSpike = null;
		this.FillPoolProfiled((int)tileKind, count, delegate
		{
			firstSpike = new SpikeTrap(contentManager, this.clusterSet, this.hero, SpikeTrap.SpikeKind.const_0)
			{
				Layer = 7
			};
			return firstSpike;
		}, () => new SpikeTrap(contentManager, firstSpike.PictureTex, firstSpike.CollisionTex, firstSpike.CollisionColorArray, this.clusterSet, this.hero, SpikeTrap.SpikeKind.const_0)
		{
			Layer = 7
		});
	}
	/// <summary>
	/// Same SpikeTrap class as above, but with kind const_1.
	/// </summary>
	private void CreateSpikePlantPool(ContentManager contentManager, TileKind tileKind, float float_0)
	{
		int count = (int)(float_0 * 20f);
		SpikeTrap firstPlant = null;
		this.FillPoolProfiled((int)tileKind, count, delegate
		{
			firstPlant = new SpikeTrap(contentManager, this.clusterSet, this.hero, SpikeTrap.SpikeKind.const_1)
			{
				Layer = 7
			};
			return firstPlant;
		}, () => new SpikeTrap(contentManager, firstPlant.PictureTex, firstPlant.CollisionTex, firstPlant.CollisionColorArray, this.clusterSet, this.hero, SpikeTrap.SpikeKind.const_1)
		{
			Layer = 7
		});
	}
	/// <summary>
	/// Slot 128, all built with motion kind const_14.
	/// </summary>
	private void CreateCircularTrapPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		CircularTrap firstTrap = null;
		this.FillPoolFromFirst(128, count, delegate
		{
			firstTrap = new CircularTrap(contentManager, this.clusterSet, this.hero, TexturedPlatform.MotionKind.const_14)
			{
				Layer = 21
			};
			return firstTrap;
		}, () => new CircularTrap(contentManager, firstTrap.PictureTex, firstTrap.CollisionTex, firstTrap.CollisionColorArray, this.clusterSet, this.hero, TexturedPlatform.MotionKind.const_14)
		{
			Layer = 21
		});
	}
	/// <summary>
	/// The weapon and wig pools share one pattern: float_0 × 5 objects (30 at scale 6) bound to the
	/// level's effect manager and the hero, later ones reusing the first one's textures.
	/// </summary>
	private void CreateWigPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		WigSprite firstWig = null;
		this.FillPoolFromFirst(122, count, delegate
		{
			firstWig = new WigSprite(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 11
			};
			return firstWig;
		}, () => new WigSprite(contentManager, firstWig.PictureTex, firstWig.CollisionTex, firstWig.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 11
		});
	}
	/// <summary>
	/// Revolvers in slot 113; shotguns, machine guns, bazookas and block cannons follow in slots
	/// 114–117 with the same layer 10.
	/// </summary>
	private void CreateRevolverPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		RevolverWeapon firstWeapon = null;
		this.FillPoolFromFirst(113, count, delegate
		{
			firstWeapon = new RevolverWeapon(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 10
			};
			return firstWeapon;
		}, () => new RevolverWeapon(contentManager, firstWeapon.PictureTex, firstWeapon.CollisionTex, firstWeapon.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 10
		});
	}
	private void CreateShotgunPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		ShotgunWeapon firstWeapon = null;
		this.FillPoolFromFirst(114, count, delegate
		{
			firstWeapon = new ShotgunWeapon(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 10
			};
			return firstWeapon;
		}, () => new ShotgunWeapon(contentManager, firstWeapon.PictureTex, firstWeapon.CollisionTex, firstWeapon.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 10
		});
	}
	private void CreateMachineGunPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		MachineGunWeapon firstWeapon = null;
		this.FillPoolFromFirst(115, count, delegate
		{
			firstWeapon = new MachineGunWeapon(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 10
			};
			return firstWeapon;
		}, () => new MachineGunWeapon(contentManager, firstWeapon.PictureTex, firstWeapon.CollisionTex, firstWeapon.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 10
		});
	}
	private void CreateBazookaPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		BazookaSprite firstWeapon = null;
		this.FillPoolFromFirst(116, count, delegate
		{
			firstWeapon = new BazookaSprite(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 10
			};
			return firstWeapon;
		}, () => new BazookaSprite(contentManager, firstWeapon.PictureTex, firstWeapon.CollisionTex, firstWeapon.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 10
		});
	}
	private void CreateBlockCannonPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 5f);
		BlockCannon firstWeapon = null;
		this.FillPoolFromFirst(117, count, delegate
		{
			firstWeapon = new BlockCannon(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 10
			};
			return firstWeapon;
		}, () => new BlockCannon(contentManager, firstWeapon.PictureTex, firstWeapon.CollisionTex, firstWeapon.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 10
		});
	}
	/// <summary>
	/// float_0 × 10 = 60 cash pickups in slot 120 at layer 17.
	/// </summary>
	private void CreateCashPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 10f);
		CashPickup firstCash = null;
		this.FillPoolProfiled(120, count, delegate
		{
			firstCash = new CashPickup(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 17
			};
			return firstCash;
		}, () => new CashPickup(contentManager, firstCash.PictureTex, firstCash.CollisionTex, firstCash.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 17
		});
	}
	/// <summary>
	/// 60 ground gems in slot 118; later gems receive only the first gem's collision texture and
	/// color array, not its picture texture, and the gem thumbnails are loaded once afterwards.
	/// </summary>
	private void CreateGroundGemPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 10f);
		GroundGem firstGem = null;
		this.FillPoolProfiled(118, count, delegate
		{
			firstGem = new GroundGem(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 16
			};
			return firstGem;
		}, () => new GroundGem(contentManager, firstGem.CollisionTex, firstGem.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 16
		});
		// The array length follows ThumbnailPaths, so adding a path adds a thumbnail without
		// further changes.
		this.gemThumbnails = new Texture2D[EnergyGem.ThumbnailPaths.Length];
		for (int i = 0; i < EnergyGem.ThumbnailPaths.Length; i++)
		{
			this.gemThumbnails[i] = contentManager.Load<Texture2D>(EnergyGem.ThumbnailPaths[i]);
		}
	}
	/// <summary>
	/// 60 mineral pickups in slot 119; like ground gems, later ones share only collision data.
	/// </summary>
	private void CreateMineralGroundPool(ContentManager contentManager, float float_0)
	{
		int count = (int)(float_0 * 10f);
		MineralGround firstGround = null;
		this.FillPoolProfiled(119, count, delegate
		{
			firstGround = new MineralGround(contentManager, this.hero.CurrentLevel().GetEffectManager(), this.hero)
			{
				Layer = 16
			};
			return firstGround;
		}, () => new MineralGround(contentManager, firstGround.CollisionTex, firstGround.CollisionColorArray, this.hero.CurrentLevel().GetEffectManager(), this.hero)
		{
			Layer = 16
		});
	}
	/// <summary>
	/// Generic TexturedPlatform pool at layer 22 used for the two block pools the constructor
	/// builds first.
	/// </summary>
	private void CreateBlockPool(ContentManager contentManager, int count, TileKind tileKind, TexturedPlatform.MotionKind motionKind)
	{
		Collidable firstBlock = null;
		this.FillPoolFromFirst((int)tileKind, count, delegate
		{
			firstBlock = new TexturedPlatform(contentManager, this.clusterSet, this.hero, motionKind)
			{
				Layer = 22
			};
			return firstBlock;
		}, () => new TexturedPlatform(contentManager, firstBlock.PictureTex, firstBlock.CollisionTex, firstBlock.CollisionColorArray, this.clusterSet, this.hero, motionKind)
		{
			Layer = 22
		});
	}
	/// <summary>
	/// Counts matching tiles in TileMap per model index, then builds one RocketDigger pool per
	/// index with exactly that many objects, in slots 185–194.
	/// </summary>
	private void CreateRocketDiggerPools(ContentManager contentManager)
	{
		CodeProfiling.Start("MakeRocketDiggerModelPools");
		int[] array = new int[10];
		// The map is visited column by column; the flat index j × TileColumns + i treats Tiles as
		// row-major.
		for (int i = 0; i < TileMap.TileColumns; i++)
		{
			for (int j = 0; j < TileMap.TileRows; j++)
			{
				TileKind tileKind = TileMap.Tiles[j * TileMap.TileColumns + i];
				if (tileKind >= TileKind.UndefinedFont && tileKind <= TileKind.UndefinedFont9)
				{
					// Tiles in the UndefinedFont range and tiles in the FoliageSoft_Default range
					// both add to the same ten counters, so a model index counts both kinds of
					// tile.
					array[tileKind - TileKind.UndefinedFont]++;
				}
				else if (tileKind >= TileKind.FoliageSoft_Default_1 && tileKind <= TileKind.FoliageSoft_Default_10)
				{
					array[tileKind - TileKind.FoliageSoft_Default_1]++;
				}
			}
		}
		for (int modelIndex = 0; modelIndex < 10; modelIndex++)
		{
			int num = array[modelIndex];
			// Indices with no matching tiles get no pool at all, which also avoids
			// FillPoolFromFirst's need for at least one object.
			if (num > 0)
			{
				// The model index doubles as the GemKind passed to each digger.
				GemKind gemKind = (GemKind)modelIndex;
				RocketDigger firstDigger = null;
				this.FillPoolFromFirst(185 + modelIndex, num, delegate
				{
					firstDigger = new RocketDigger(contentManager, this.clusterSet, this.hero, gemKind, 150)
					{
						Layer = 6
					};
					return firstDigger;
				}, () => new RocketDigger(contentManager, firstDigger.PictureTex, firstDigger.CollisionTex, firstDigger.CollisionColorArray, this.clusterSet, this.hero, gemKind, 150)
				{
					Layer = 6
				});
			}
		}
		CodeProfiling.End();
	}
	/// <summary>
	/// Same as CreateBlockPool but with AnimatedPlatform objects, filled through the profiled path.
	/// </summary>
	private void CreateColorableBlockPool(ContentManager contentManager, int count, TileKind tileKind, TexturedPlatform.MotionKind motionKind)
	{
		Collidable firstBlock = null;
		this.FillPoolProfiled((int)tileKind, count, delegate
		{
			firstBlock = new AnimatedPlatform(contentManager, this.clusterSet, this.hero, motionKind)
			{
				Layer = 22
			};
			return firstBlock;
		}, () => new AnimatedPlatform(contentManager, firstBlock.PictureTex, firstBlock.CollisionTex, firstBlock.CollisionColorArray, this.clusterSet, this.hero, motionKind)
		{
			Layer = 22
		});
	}
	/// <summary>
	/// Builds count snake heads in slot 50 and count × 20 links in slot 51; with 40 heads that is
	/// 800 links.
	/// </summary>
	private void CreateSnakePools(ContentManager contentManager, int count, SpawnManager spawnManager)
	{
		// Uniform scale taken from GameTuning.MultiplierD on both axes.
		Vector2 scale = new Vector2(GameTuning.MultiplierD, GameTuning.MultiplierD);
		EnergyCollider firstHead = null;
		this.FillPoolProfiled(50, count, delegate
		{
			firstHead = new SnakeHead(contentManager, spawnManager, Vector2.Zero, scale, this.hero)
			{
				Layer = 19
			};
			return firstHead;
		}, () => new SnakeHead(contentManager, firstHead.PictureTex, firstHead.CollisionTex, firstHead.CollisionColorArray, spawnManager, Vector2.Zero, scale, this.hero)
		{
			Layer = 19
		});
		EnergyCollider firstLink = null;
		this.FillPoolProfiled(51, count * 20, delegate
		{
			firstLink = new SnakeLink(contentManager, spawnManager)
			{
				Layer = 19
			};
			return firstLink;
		}, () => new SnakeLink(contentManager, firstLink.PictureTex, firstLink.CollisionTex, firstLink.CollisionColorArray, spawnManager)
		{
			Layer = 19
		});
	}
	/// <summary>
	/// Gear platforms in slot 49, created at the origin.
	/// </summary>
	private void CreateGearPool(ContentManager contentManager, int count, SpawnManager spawnManager)
	{
		EnergyCollider firstGear = null;
		this.FillPoolFromFirst(49, count, delegate
		{
			firstGear = new GearPlatform(contentManager, spawnManager, Vector2.Zero)
			{
				Layer = 19
			};
			return firstGear;
		}, () => new GearPlatform(contentManager, firstGear.PictureTex, firstGear.CollisionTex, firstGear.CollisionColorArray, spawnManager, Vector2.Zero)
		{
			Layer = 19
		});
	}
	/// <summary>
	/// Four crab variants in slots 45–48, each scaled by its own GameTuning.CurveOffsets entry.
	/// </summary>
	private void CreateCrabPools(ContentManager contentManager, int count, SpawnManager spawnManager)
	{
		for (int i = 0; i < 4; i++)
		{
			int variant = i;
			Vector2 scale = new Vector2(GameTuning.CurveOffsets[i], GameTuning.CurveOffsets[i]);
			EnergyCollider firstCrab = null;
			this.FillPoolProfiled(45 + i, count, delegate
			{
				firstCrab = new CrabEnemy(contentManager, (CrabEnemy.CrabVariant)variant, spawnManager, 0.0, 0f, Vector2.Zero, scale)
				{
					Layer = 19
				};
				return firstCrab;
			}, () => new CrabEnemy(contentManager, firstCrab.PictureTex, firstCrab.CollisionTex, firstCrab.CollisionColorArray, spawnManager, 0.0, 0f, Vector2.Zero, scale, (CrabEnemy.CrabVariant)variant)
			{
				Layer = 19
			});
		}
	}
	/// <summary>
	/// Four beholder variants in slots 41–44, each scaled by its own GameTuning.PenaltyWeights
	/// entry.
	/// </summary>
	private void CreateBeholderPools(ContentManager contentManager, int count, SpawnManager spawnManager)
	{
		for (int i = 0; i < 4; i++)
		{
			int variant = i;
			Vector2 scale = new Vector2(GameTuning.PenaltyWeights[i], GameTuning.PenaltyWeights[i]);
			EnergyCollider firstBeholder = null;
			this.FillPoolProfiled(41 + i, count, delegate
			{
				firstBeholder = new BeholderEnemy(contentManager, (BeholderEnemy.BeholderVariant)variant, spawnManager, 0.0, 0f, Vector2.Zero, scale)
				{
					Layer = 19
				};
				return firstBeholder;
			}, () => new BeholderEnemy(contentManager, firstBeholder.PictureTex, firstBeholder.CollisionTex, firstBeholder.CollisionColorArray, spawnManager, 0.0, 0f, Vector2.Zero, scale, (BeholderEnemy.BeholderVariant)variant)
			{
				Layer = 19
			});
		}
	}
	/// <summary>
	/// Five walker pools in slots 36–40; kinds 0 and 1 use a small sprite offset, the others a
	/// larger one plus a HeroSpriteAnimator.
	/// </summary>
	private void CreateWalkerPools(ContentManager contentManager, int count, SpawnManager spawnManager)
	{
		for (int i = 0; i <= 4; i++)
		{
			// Midway progress update, shown before the third pool is filled.
			if (i == 2)
			{
				this.GetLoadingScreen().Present("读取中...... (80%)\n\n", "( 放置敌人中 )");
			}
			int kind = i;
			EnergyCollider firstWalker = null;
			this.FillPoolProfiled(36 + i, count, delegate
			{
				// Kinds are matched by their HeroKind value; both turret cases build the same
				// Turret class.
				switch ((HeroKind)kind)
				{
				case HeroKind.TurretLeft:
				case HeroKind.TurretRight:
					firstWalker = new Turret(contentManager, "textures/sprites/Hero/hero_idle", Turret.TurretCollisionTexture, spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantOne:
					firstWalker = new MonsterVariantOne(contentManager, "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_COL", spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantTwo:
					firstWalker = new MonsterVariantTwo(contentManager, "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_COL", spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantThree:
					firstWalker = new MonsterVariantThree(contentManager, "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_COL", spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				}
				firstWalker.Layer = 19;
				// Kinds 0 and 1 get offset (-3, -4); every other kind gets (-16, -11) and an
				// animator wrapping the walker itself.
				if (kind == 0 || kind == 1)
				{
					firstWalker.Offset = new Point(-3, -4);
				}
				else
				{
					firstWalker.Offset = new Point(-16, -11);
					firstWalker.TextureUpdater = new HeroSpriteAnimator(firstWalker);
				}
				return firstWalker;
			}, delegate
			{
				EnergyCollider walker = null;
				switch ((HeroKind)kind)
				{
				case HeroKind.TurretLeft:
				case HeroKind.TurretRight:
					walker = new Turret(contentManager, firstWalker.PictureTex, firstWalker.CollisionTex, firstWalker.CollisionColorArray, spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantOne:
					walker = new MonsterVariantOne(contentManager, firstWalker.PictureTex, firstWalker.CollisionTex, firstWalker.CollisionColorArray, spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantTwo:
					walker = new MonsterVariantTwo(contentManager, firstWalker.PictureTex, firstWalker.CollisionTex, firstWalker.CollisionColorArray, spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				case HeroKind.MonsterVariantThree:
					walker = new MonsterVariantThree(contentManager, firstWalker.PictureTex, firstWalker.CollisionTex, firstWalker.CollisionColorArray, spawnManager, 0f, this.hero, Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f);
					break;
				}
				walker.Layer = 19;
				if (kind == 0 || kind == 1)
				{
					walker.Offset = new Point(-3, -4);
				}
				else
				{
					walker.Offset = new Point(-16, -11);
					walker.TextureUpdater = new HeroSpriteAnimator(walker);
				}
				return walker;
			});
		}
	}
	/// <summary>
	/// Ten gem kinds in slots 16–25 at layer 1, count each.
	/// </summary>
	private void CreateGemPools(ContentManager contentManager, int count, Random random)
	{
		for (int i = 0; i < 10; i++)
		{
			int gemIndex = i;
			GemStone firstGem = null;
			this.FillPoolFromFirst(16 + i, count, delegate
			{
				// Next(100, 150) excludes the upper bound, so each gem's value lies in 100–149.
				firstGem = new GemStone(contentManager, this.clusterSet, this.hero, gemIndex, random.Next(100, 150), false)
				{
					Layer = 1
				};
				return firstGem;
			}, () => new GemStone(contentManager, firstGem.PictureTex, firstGem.CollisionTex, firstGem.CollisionColorArray, this.clusterSet, this.hero, gemIndex, random.Next(100, 150), false)
			{
				Layer = 1
			});
		}
	}
	/// <summary>
	/// Ten metal kinds in slots 26–35 at layer 2, with values in 100–149 drawn from the same
	/// Random.
	/// </summary>
	private void CreateMetalPools(ContentManager contentManager, int count, Random random)
	{
		for (int i = 0; i < 10; i++)
		{
			int metalIndex = i;
			MetalBlock firstMetal = null;
			this.FillPoolProfiled(26 + i, count, delegate
			{
				firstMetal = new MetalBlock(contentManager, this.clusterSet, this.hero, metalIndex, random.Next(100, 150), true)
				{
					Layer = 2
				};
				return firstMetal;
			}, () => new MetalBlock(contentManager, firstMetal.PictureTex, firstMetal.CollisionTex, firstMetal.CollisionColorArray, this.clusterSet, this.hero, metalIndex, random.Next(100, 150), true)
			{
				Layer = 2
			});
		}
	}
	/// <summary>
	/// Allocates size empty entries for the slot, records the size, and stores -1 in the slot's
	/// index entry; every fill method calls this first.
	/// </summary>
	private void InitPool(int poolIndex, int size)
	{
		this.m_objectArray[poolIndex] = new MemoryPoolStruct[size];
		for (int i = 0; i < size; i++)
		{
			this.m_objectArray[poolIndex][i] = new MemoryPoolStruct();
		}
		this.m_objectPoolSizeArray[poolIndex] = size;
		this.m_objectPoolIndexArray[poolIndex] = -1;
	}
	/// <summary>
	/// Calls create once per entry, with no sharing between objects.
	/// </summary>
	private void FillPool(int poolIndex, int size, ObjectCreation create)
	{
		this.InitPool(poolIndex, size);
		for (int i = 0; i < size; i++)
		{
			this.m_objectArray[poolIndex][i].CurrentPooled = create();
		}
	}
	/// <summary>
	/// Entry 0 comes from createFirst and entries 1 to size − 1 from createOther, which is how the
	/// later factories can read the first object's textures. With size 1, createOther is never
	/// called, so callers may pass null.
	/// </summary>
	private void FillPoolFromFirst(int poolIndex, int size, ObjectCreation createFirst, ObjectCreation createOther)
	{
		this.InitPool(poolIndex, size);
		// Entry 0 is always written, so size must be at least 1.
		this.m_objectArray[poolIndex][0].CurrentPooled = createFirst();
		for (int i = 1; i < size; i++)
		{
			this.m_objectArray[poolIndex][i].CurrentPooled = createOther();
		}
	}
	/// <summary>
	/// Same fill order as FillPoolFromFirst, wrapped in two profiling sections named after the
	/// calling method.
	/// </summary>
	private void FillPoolProfiled(int poolIndex, int size, ObjectCreation createFirst, ObjectCreation createOther)
	{
		this.InitPool(poolIndex, size);
		// Frame 1 is the Create…Pool helper that called this method; its name prefixes both
		// section labels.
		StackTrace stackTrace = new StackTrace();
		string name = stackTrace.GetFrame(1).GetMethod().Name;
		CodeProfiling.Start(name + "foc");
		this.m_objectArray[poolIndex][0].CurrentPooled = createFirst();
		CodeProfiling.End();
		CodeProfiling.Start(name + "ooc");
		for (int i = 1; i < size; i++)
		{
			this.m_objectArray[poolIndex][i].CurrentPooled = createOther();
		}
		CodeProfiling.End();
	}
	/// <summary>
	/// Returns the texture loaded at construction; BlockType 0 yields null, and values from 137
	/// upward fall outside the array.
	/// </summary>
	public Texture2D GetBlockTexture(BlockType blockType)
	{
		return this.blockTextures[(int)blockType];
	}
	/// <summary>
	/// Replaces the loading screen returned by GetLoadingScreen.
	/// </summary>
	public void SetLoadingScreen(LoadingScreen loadingScreen)
	{
		this.loadingScreen = loadingScreen;
	}
	/// <summary>
	/// Used by the constructor and CreateWalkerPools to post progress text.
	/// </summary>
	public LoadingScreen GetLoadingScreen()
	{
		return this.loadingScreen;
	}
}
