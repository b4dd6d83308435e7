/*
 * Builds and runs the home level: a portal pair from the resource pool, a background and an
 * animated door, safe and shop slot containers, and optional tutorial arrows that start hidden.
 * Static fields hold progress that outlives any one instance: nine collected-item flags, one Point
 * per stratum where Point.Zero marks an empty slot, the active slot derived from those points, and
 * a cached completion state with tile counts. BinaryWrite and BinaryRead use one fixed field
 * order, so a change to one needs the same change in the other. ResetState clears the static
 * progress arrays between games.
 */
using System.Collections.Generic;

using System.Dynamic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using System.IO;


using Base;


using PlatformBase;


public sealed class HomeLevel : DynamicLevel, IBinaryWritable
{
	/// <summary>
	/// Written first by BinaryWrite; BinaryRead reads this value and discards it.
	/// </summary>
	static int saveVersion = 0;

	/// <summary>
	/// Capacity for the safe container made in the constructor; BinaryRead replaces that container
	/// with a parameterless one before loading.
	/// </summary>
	static int safeCapacity = 100;

	static int shopCapacity = 50;

	/// <summary>
	/// Set by ScanTiles only; reads as 0 until a scan has run.
	/// </summary>
	static int tileCount = 0;

	static int filledTileCount = 0;

	/// <summary>
	/// Indexed by a piece's variant in ClearSlot; loops in this class assume exactly 9 entries.
	/// </summary>
	static bool[] collectedItems = new bool[9];
	/// <summary>
	/// Index of the first non-empty slot point at index 2 or above, or -1 when all are empty;
	/// recomputed by UpdateActiveSlot.
	/// </summary>
	static int activeSlot = 2;

	/// <summary>
	/// One Point per stratum; Point.Zero means the slot is empty.
	/// </summary>
	static Microsoft.Xna.Framework.Point[] slotPoints = new Microsoft.Xna.Framework.Point[CaveBankManager.GetStratumCount()];


	LoadingScreen loadingScreen;

	DisplayWindow displayWindow;

	GameObjectPools resourcePool;

	List<PlatformBase.Collider> colliders;

	GridBulletManager bulletManager;
	CasingSpawner casingSpawner;

	TeleportPortal portal;

	Movable preShopArrow1;
	Movable preShopArrow2;
	Movable postShopArrow;
	Movable postSaveArrow1;
	Movable postSaveArrow2;
	Movable prePortalArrow;

	SlotContainer safeContents;

	SlotContainer shopStock;

	Movable homeBackground;

	Movable homeDoor;

	/// <summary>
	/// None means no scan has run yet; IsCompleted then triggers ScanTiles and caches Complete or
	/// Incomplete here.
	/// </summary>
	public static PendingAction CompletionState = PendingAction.None;

	/// <summary>
	/// Five groups addressed by a TileKind's offset from TileKind.Build (see HideLayer), with 1, 3,
	/// 2, 6 and 2 entries.
	/// </summary>
	private Drawable[][] layeredDrawables = new Drawable[][]
	{
		new Drawable[1],
		new Drawable[3],
		new Drawable[2],
		new Drawable[6],
		new Drawable[2]
	};

	/// <summary>
	/// The cave centre shifted 60 units left, then right by roomWidth times the entrance offset;
	/// computed once when the instance is created and used as the portal position.
	/// </summary>
	private Vector2 spawnOffset = CaveBankManager.GetCenterPoint() + new Vector2(-60f, 0f) + new Vector2((float)(CaveBankManager.roomWidth * CaveBankManager.GetEntranceOffset()), 0f);

	public static Vector2 StartOffset = new Vector2(0f, 300f);

	/// <summary>
	/// CompletionState and the tile counts are left unchanged here.
	/// </summary>
	public static void ResetState()
	{
		HomeLevel.collectedItems = new bool[9];
		HomeLevel.activeSlot = 2;
		HomeLevel.slotPoints = new Microsoft.Xna.Framework.Point[CaveBankManager.GetStratumCount()];
	}

	/// <summary>
	/// Example: Build + 3 gives group 3 with six entries. A kind below Build or more than 4 above
	/// it indexes outside the array and throws. Null entries are skipped.
	/// </summary>
	public void HideLayer(TileKind tileKind)
	{
		int num = (int)tileKind - (int)TileKind.Build;
		for (int i = 0; i < this.layeredDrawables[num].Length; i++)
		{
			if (this.layeredDrawables[num][i] != null)
			{
				this.layeredDrawables[num][i].Visible = false;
			}
		}
	}


	/// <summary>
	/// Both sprites are placed from the entrance cell scaled by roomWidth on both axes, then nudged
	/// by a fixed offset and the entrance offset. The door's four-frame LinearTextureUpdater is
	/// also stored as the level's TextureUpdater, so both share one animation object.
	/// </summary>
	private void LoadHomeDecor(ContentManager contentManager)
	{
		this.homeBackground = new Movable(contentManager, contentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/backgrounds/HomeBackground"));
		this.homeBackground.LocalPosition = new Vector2((float)(CaveBankManager.GetEntrancePoint().X * CaveBankManager.roomWidth), (float)(CaveBankManager.GetEntrancePoint().Y * CaveBankManager.roomWidth)) + new Vector2(-480f, -480f) + new Vector2((float)(CaveBankManager.roomWidth * CaveBankManager.GetEntranceOffset()), 0f);
		this.homeBackground.Layer = 0;
		base.LayerObjectsList.Add(this.homeBackground);
		this.homeDoor = new Movable(contentManager, contentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/sprites/home/HomeDoor01"));
		string[] array = new string[]
		{
			"textures/sprites/home/HomeDoor01",
			"textures/sprites/home/HomeDoor02",
			"textures/sprites/home/HomeDoor03",
			"textures/sprites/home/HomeDoor04"
		};
		base.TextureUpdater = new LinearTextureUpdater(contentManager, array, 250, (uint)array.Length);
		this.homeDoor.TextureUpdater = base.TextureUpdater;
		this.homeDoor.LocalPosition = new Vector2((float)(CaveBankManager.GetEntrancePoint().X * CaveBankManager.roomWidth), (float)(CaveBankManager.GetEntrancePoint().Y * CaveBankManager.roomWidth)) + new Vector2(-450f, 120f) + new Vector2((float)(CaveBankManager.roomWidth * CaveBankManager.GetEntranceOffset()), 0f);
		this.homeDoor.Layer = 21;
		base.LayerObjectsList.Add(this.homeDoor);
	}


	/// <summary>
	/// Reads through GetCollectedItems, so an array installed by SetCollectedItems is checked; it
	/// needs at least 9 entries.
	/// </summary>
	public static bool AllItemsCollected()
	{
		for (int i = 0; i < 9; i++)
		{
			if (!HomeLevel.GetCollectedItems()[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The answer is cached: once a scan has set Complete or Incomplete, later tile changes are not
	/// seen until CompletionState goes back to None or ScanTiles is called directly.
	/// </summary>
	public static bool IsCompleted()
	{
		if (HomeLevel.CompletionState == PendingAction.None)
		{
			HomeLevel.ScanTiles();
		}
		return HomeLevel.CompletionState == PendingAction.Complete;
	}

	/// <summary>
	/// Assumes Complete, then walks the TileColumns by TileRows window from ComputeOrigin. Only
	/// cells whose part value is below 10 are counted; any counted cell with terrain None makes the
	/// state Incomplete. Example: three counted cells, two filled, gives tileCount 3,
	/// filledTileCount 2 and Incomplete.
	/// </summary>
	public static void ScanTiles()
	{
		HomeLevel.CompletionState = PendingAction.Complete;
		HomeLevel.tileCount = 0;
		HomeLevel.filledTileCount = 0;
		Microsoft.Xna.Framework.Point point = TileMap.ComputeOrigin();
		for (int i = 0; i < TileMap.TileColumns; i++)
		{
			for (int j = 0; j < TileMap.TileRows; j++)
			{
				int num = point.X + i;
				int num2 = point.Y + j;
				byte b = CaveBankManager.GetCellGrid()[num][num2].GetRoboDigPart();
				if (b < 10)
				{
					HomeLevel.tileCount++;
					BlockType blockType = CaveBankManager.GetCellGrid()[num][num2].GetTerrain();
					if (blockType != BlockType.None)
					{
						HomeLevel.filledTileCount++;
					}
					else
					{
						HomeLevel.CompletionState = PendingAction.Incomplete;
					}
				}
			}
		}
	}


	/// <summary>
	/// Order matters: the resource pool must be set before the portals are taken from it as lock
	/// objects 66 and 67. The second portal stays hidden and the two are linked both ways. Tutorial
	/// arrows are created, hidden and on layer 23, only when the tutorial option is on and the
	/// hero's help mode is below 9; otherwise those fields stay null.
	/// </summary>
	public HomeLevel(ContentManager contentManager, string name, string path, TreasureHero hero, DisplayWindow displayWindow, CellGrid cellGrid, CaveBankManager bankManager, LoadingScreen loadingScreen) : base(contentManager, name, path, (HeroBase)hero, bankManager.GetTileSize(), bankManager.GetTileSize(), CaveBankManager.GetGridWidth(), CaveBankManager.GetGridHeight(), true, (LevelBankManager)bankManager)
	{
		((LevelBankManager)bankManager).CurrentLevel = this;

		this.displayWindow = displayWindow;
		hero.SetCurrentLevel(this);
		this.bulletManager = new GridBulletManager(this);
		this.casingSpawner = new CasingSpawner(this);
		this.SetResourcePool(new GameObjectPools(contentManager, base.GlobalClusterSet, hero, loadingScreen));
		((ClusterSetPooledStruct)base.GlobalClusterSet).Pool = this.GetResourcePool();
		this.colliders = new List<PlatformBase.Collider>();
		this.SetPortal((TeleportPortal)this.GetResourcePool().GetLockObject(66));
		this.GetPortal().LocalPosition = this.GetSpawnOffset();
		base.LayerObjectsList.Add(this.portal);
		TeleportPortal linkedPortal = (TeleportPortal)this.GetResourcePool().GetLockObject(67);
		linkedPortal.Visible = false;
		base.LayerObjectsList.Add(linkedPortal);
		this.portal.SetLinkedPortal(linkedPortal);
		linkedPortal.SetLinkedPortal(this.portal);
		this.LoadHomeDecor(contentManager);
		this.safeContents = new SlotContainer(HomeLevel.safeCapacity);
		this.shopStock = new SlotContainer(HomeLevel.shopCapacity);
		HelpScreen.ResetCounters();
		if (SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart && (int)hero.HelpMode() < 9)
		{
			this.preShopArrow1 = new Movable(contentManager, "textures/sprites/TutoExtras/preShopArrow1");
			this.preShopArrow1.LocalPosition = new Vector2(33664f, 32735f);
			this.preShopArrow1.Visible = false;
			this.preShopArrow1.Layer = 23;
			base.LayerObjectsList.Add(this.preShopArrow1);
			this.preShopArrow2 = new Movable(contentManager, "textures/sprites/TutoExtras/preShopArrow2");
			this.preShopArrow2.LocalPosition = new Vector2(33834f, 32535f);
			this.preShopArrow2.Visible = false;
			this.preShopArrow2.Layer = 23;
			base.LayerObjectsList.Add(this.preShopArrow2);
			this.postShopArrow = new Movable(contentManager, "textures/sprites/TutoExtras/postShopArrow");
			this.postShopArrow.LocalPosition = new Vector2(33860f, 32330f);
			this.postShopArrow.Visible = false;
			this.postShopArrow.Layer = 23;
			base.LayerObjectsList.Add(this.postShopArrow);
			this.postSaveArrow1 = new Movable(contentManager, "textures/sprites/TutoExtras/postSaveArrow1");
			this.postSaveArrow1.LocalPosition = new Vector2(33934f, 32075f);
			this.postSaveArrow1.Visible = false;
			this.postSaveArrow1.Layer = 23;
			base.LayerObjectsList.Add(this.postSaveArrow1);
			this.postSaveArrow2 = new Movable(contentManager, "textures/sprites/TutoExtras/postSaveArrow2");
			this.postSaveArrow2.LocalPosition = new Vector2(33484f, 32115f);
			this.postSaveArrow2.Visible = false;
			this.postSaveArrow2.Layer = 23;
			base.LayerObjectsList.Add(this.postSaveArrow2);
			this.prePortalArrow = new Movable(contentManager, "textures/sprites/TutoExtras/prePortalArrow");
			this.prePortalArrow.LocalPosition = new Vector2(33664f, 32355f);
			this.prePortalArrow.Visible = false;
			this.prePortalArrow.Layer = 23;
			base.LayerObjectsList.Add(this.prePortalArrow);
		}
	}

	/// <summary>
	/// Reports no background collision for any collider.
	/// </summary>
	public override bool HandleBackgroundCollision(PlatformBase.Collider a_collider, ref CollisionStruct a_collisionStruct)
	{
		return false;
	}

	/// <summary>
	/// The base level updates before bullets and casings; the method always returns true.
	/// </summary>
	public override bool Update(GameTime gameTime)
	{
		base.Update(gameTime);
		this.bulletManager.Update(gameTime);
		this.casingSpawner.Update(gameTime);
		return true;
	}

	/// <summary>
	/// Layout: version, hero data, portal, linked portal, background, door and pool secondary
	/// position as float pairs, then safe, shop, nine bools and one int pair per slot point. The
	/// slot count comes from the array length, so the reader must see the same stratum count.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(HomeLevel.saveVersion);
		TreasureHero hero = (TreasureHero)base.CurrentHero;
		hero.BinaryWrite(a_binaryWriter);

		a_binaryWriter.Write(this.GetPortal().LocalPosition.X);
		a_binaryWriter.Write(this.GetPortal().LocalPosition.Y);
		a_binaryWriter.Write(this.GetPortal().GetLinkedPortal().LocalPosition.X);
		a_binaryWriter.Write(this.GetPortal().GetLinkedPortal().LocalPosition.Y);

		a_binaryWriter.Write(this.GetHomeBackground().LocalPosition.X);
		a_binaryWriter.Write(this.GetHomeBackground().LocalPosition.Y);
		a_binaryWriter.Write(this.homeDoor.LocalPosition.X);
		a_binaryWriter.Write(this.homeDoor.LocalPosition.Y);

		a_binaryWriter.Write(GameObjectPools.SecondaryPosition.X);
		a_binaryWriter.Write(GameObjectPools.SecondaryPosition.Y);

		this.GetSafeContents().BinaryWrite(a_binaryWriter);
		this.GetShopStock().BinaryWrite(a_binaryWriter);

		for (int i = 0; i < 9; i++)
		{
			a_binaryWriter.Write(HomeLevel.collectedItems[i]);
		}
		for (int j = 0; j < HomeLevel.slotPoints.Length; j++)
		{
			a_binaryWriter.Write(HomeLevel.slotPoints[j].X);
			a_binaryWriter.Write(HomeLevel.slotPoints[j].Y);
		}
	}

	/// <summary>
	/// Mirrors BinaryWrite field for field. New containers replace the constructed ones before
	/// loading. Item flags are written into the existing static array in place. The active slot is
	/// not stored but recomputed from the loaded points.
	/// </summary>
	public void BinaryRead(BinaryReader a_binaryReader)
	{
		a_binaryReader.ReadInt32();
		TreasureHero hero = (TreasureHero)base.CurrentHero;
		hero.BinaryRead(a_binaryReader);
		Vector2 zero = Vector2.Zero;
		zero.X = a_binaryReader.ReadSingle();
		zero.Y = a_binaryReader.ReadSingle();
		this.GetPortal().LocalPosition = zero;
		Vector2 zero2 = Vector2.Zero;
		zero2.X = a_binaryReader.ReadSingle();
		zero2.Y = a_binaryReader.ReadSingle();
		((Movable)this.GetPortal().GetLinkedPortal()).LocalPosition = zero2;
		Vector2 zero3 = Vector2.Zero;
		zero3.X = a_binaryReader.ReadSingle();
		zero3.Y = a_binaryReader.ReadSingle();
		this.GetHomeBackground().LocalPosition = zero3;
		Vector2 zero4 = Vector2.Zero;
		zero4.X = a_binaryReader.ReadSingle();
		zero4.Y = a_binaryReader.ReadSingle();
		this.homeDoor.LocalPosition = zero4;

		GameObjectPools.SecondaryPosition.X = a_binaryReader.ReadSingle();
		GameObjectPools.SecondaryPosition.Y = a_binaryReader.ReadSingle();

		this.SetSafeContents(new SlotContainer());
		this.GetSafeContents().BinaryRead(a_binaryReader);
		this.SetShopStock(new SlotContainer());
		this.GetShopStock().BinaryRead(a_binaryReader);
		for (int i = 0; i < 9; i++)
		{
			HomeLevel.collectedItems[i] = a_binaryReader.ReadBoolean();
		}
		for (int j = 0; j < HomeLevel.slotPoints.Length; j++)
		{
			HomeLevel.slotPoints[j] = default(Microsoft.Xna.Framework.Point);
			HomeLevel.slotPoints[j].X = a_binaryReader.ReadInt32();
			HomeLevel.slotPoints[j].Y = a_binaryReader.ReadInt32();
		}
		HomeLevel.UpdateActiveSlot();
	}

	/// <summary>
	/// Example: a piece with variant 4 sets flag 4, empties the given slot, then the active slot
	/// moves to the next non-empty slot.
	/// </summary>
	public static void ClearSlot(TreasurePiece piece, int slotIndex)
	{
		HomeLevel.GetCollectedItems()[(int)piece.GetPieceVariant()] = true;
		// Taken by reference so the assignment empties the entry inside the static array itself.
		ref Microsoft.Xna.Framework.Point ptr = ref HomeLevel.GetSlotPoints()[slotIndex];
		ptr = Microsoft.Xna.Framework.Point.Zero;
		HomeLevel.UpdateActiveSlot();
	}

	/// <summary>
	/// Indices 0 and 1 are never considered. Example: slots 2 and 3 empty and slot 4 set gives 4;
	/// no set slot gives -1.
	/// </summary>
	static void UpdateActiveSlot()
	{
		int num = -1;
		for (int i = 2; i < CaveBankManager.GetStratumCount(); i++)
		{
			if (HomeLevel.GetSlotPoints()[i] != Microsoft.Xna.Framework.Point.Zero)
			{
				num = i;
				break;
			}
		}
		HomeLevel.activeSlot = num;
	}

	/// <summary>
	/// Examples: active 5 gives 4; active 2 gives 0, skipping 1; no active slot (-1) gives 10.
	/// </summary>
	public static int GetPreviousSlot()
	{
		int result;
		if (HomeLevel.activeSlot == -1)
		{
			result = 10;
		}
		else
		if (HomeLevel.activeSlot != 2)
		{
			result = HomeLevel.activeSlot - 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Registered colliders are tested against the level alone, then the hero and every bullet
	/// against the collider list. The list is walked with foreach, so adding or removing colliders
	/// during these calls throws InvalidOperationException.
	/// </summary>
	public void ResolveCollisions()
	{
		foreach (PlatformBase.Collider collider in this.colliders)
		{
			base.HandleCollision(collider, null);
		}
		base.HandleCollision(base.CurrentHero, this.colliders);
		foreach (PlatformBase.Collider bullet in this.GetActorGroup().GetBullets())
		{
			base.HandleCollision(bullet, this.colliders);
		}
	}

	/// <summary>
	/// Duplicates are allowed; RemoveCollider removes only the first match.
	/// </summary>
	public void AddCollider(PlatformBase.Collider collider)
	{
		this.colliders.Add(collider);
	}

	public void RemoveCollider(PlatformBase.Collider collider)
	{
		this.colliders.Remove(collider);
	}

	public DisplayWindow GetDisplayWindow()
	{
		return this.displayWindow;
	}

	public void SetDisplayWindow(DisplayWindow displayWindow)
	{
		this.displayWindow = displayWindow;
	}

	public GameObjectPools GetResourcePool()
	{
		return this.resourcePool;
	}

	public void SetResourcePool(GameObjectPools resourcePool)
	{
		this.resourcePool = resourcePool;
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<PlatformBase.Collider> GetColliders()
	{
		return this.colliders;
	}


	/// <summary>
	/// Returns the GridBulletManager that Update advances and whose bullets ResolveCollisions
	/// tests.
	/// </summary>
	public GridBulletManager GetActorGroup()
	{
		return this.bulletManager;
	}

	public CasingSpawner GetEffectManager()
	{
		return this.casingSpawner;
	}

	public TeleportPortal GetPortal()
	{
		return this.portal;
	}

	public void SetPortal(TeleportPortal portal)
	{
		this.portal = portal;
	}

	/// <summary>
	/// Null unless the constructor's tutorial condition held; the same holds for the other arrow
	/// getters below.
	/// </summary>
	public PlatformBase.Movable GetPreShopArrow1()
	{
		return this.preShopArrow1;
	}

	public void SetPreShopArrow1(PlatformBase.Movable arrow)
	{
		this.preShopArrow1 = arrow;
	}

	public PlatformBase.Movable GetPreShopArrow2()
	{
		return this.preShopArrow2;
	}

	public void SetPreShopArrow2(PlatformBase.Movable arrow)
	{
		this.preShopArrow2 = arrow;
	}

	public PlatformBase.Movable GetPostShopArrow()
	{
		return this.postShopArrow;
	}

	public void SetPostShopArrow(PlatformBase.Movable arrow)
	{
		this.postShopArrow = arrow;
	}

	public PlatformBase.Movable GetPostSaveArrow1()
	{
		return this.postSaveArrow1;
	}

	public void SetPostSaveArrow1(PlatformBase.Movable arrow)
	{
		this.postSaveArrow1 = arrow;
	}

	public PlatformBase.Movable GetPostSaveArrow2()
	{
		return this.postSaveArrow2;
	}

	public void SetPostSaveArrow2(PlatformBase.Movable arrow)
	{
		this.postSaveArrow2 = arrow;
	}

	public PlatformBase.Movable GetPrePortalArrow()
	{
		return this.prePortalArrow;
	}

	public void SetPrePortalArrow(PlatformBase.Movable arrow)
	{
		this.prePortalArrow = arrow;
	}

	public Vector2 GetSpawnOffset()
	{
		return this.spawnOffset;
	}

	public SlotContainer GetSafeContents()
	{
		return this.safeContents;
	}

	public void SetSafeContents(SlotContainer slots)
	{
		this.safeContents = slots;
	}

	public SlotContainer GetShopStock()
	{
		return this.shopStock;
	}

	public void SetShopStock(SlotContainer slots)
	{
		this.shopStock = slots;
	}

	public PlatformBase.Movable GetHomeBackground()
	{
		return this.homeBackground;
	}

	public void SetHomeBackground(PlatformBase.Movable background)
	{
		this.homeBackground = background;
	}

	/// <summary>
	/// Returns the shared static array itself, so writes through it change saved progress.
	/// </summary>
	public static bool[] GetCollectedItems()
	{
		return HomeLevel.collectedItems;
	}

	public static void SetCollectedItems(bool[] items)
	{
		HomeLevel.collectedItems = items;
	}

	public static int GetActiveSlot()
	{
		return HomeLevel.activeSlot;
	}

	/// <summary>
	/// Overwritten the next time UpdateActiveSlot runs, for example after BinaryRead or ClearSlot.
	/// </summary>
	public static void SetActiveSlot(int slot)
	{
		HomeLevel.activeSlot = slot;
	}

	public static Microsoft.Xna.Framework.Point[] GetSlotPoints()
	{
		return HomeLevel.slotPoints;
	}

	/// <summary>
	/// The length of the new array sets how many point pairs BinaryWrite emits and BinaryRead
	/// expects.
	/// </summary>
	public static void SetSlotPoints(Microsoft.Xna.Framework.Point[] points)
	{
		HomeLevel.slotPoints = points;
	}

	/// <summary>
	/// Meaningful only after ScanTiles has run.
	/// </summary>
	public static int GetTileCount()
	{
		return HomeLevel.tileCount;
	}

	public static int GetFilledTileCount()
	{
		return HomeLevel.filledTileCount;
	}

	public Drawable[][] GetLayeredDrawables()
	{
		return this.layeredDrawables;
	}

	public void SetLayeredDrawables(Drawable[][] drawables)
	{
		this.layeredDrawables = drawables;
	}
}
