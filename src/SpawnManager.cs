/*
 * Creates, tracks and retires enemy colliders on top of the bullet manager. Spawn maps a kind
 * number to one of three paths: group kinds fan out into several beholders or crabs, snake kinds
 * become a snake head with a link count, and every other kind is taken from the level's object
 * pool, registered as a collider and layer object, and marked in the world grid. Removal is
 * deferred: Despawn, DespawnWithSound and EnergyCollider's exposure check only add to
 * removalQueue. Update runs queued spawns, then queues enemies outside the updated region, then
 * returns queued enemies to the pool. SetLevel must run before Spawn or Update, which read the
 * level through GetLevel2.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformBase;

public sealed class SpawnManager : BulletManager {
	/// <summary>
	/// Iterated by Update, so removals go through removalQueue instead of changing this list inside
	/// the loop.
	/// </summary>
	private List<EnergyCollider> activeEnemies;
	private List<EnergyCollider> removalQueue;
	private CaveBankManager caveLevel;
	private List<SelectionInfo> pendingSpawns;
	
	public SpawnManager(HomeLevel level)
		: base(level) {
		this.activeEnemies = new List<EnergyCollider>();
		this.removalQueue = new List<EnergyCollider>();
		this.pendingSpawns = new List<SelectionInfo>();
	}

	public EnergyCollider Spawn(int kind, Point gridPosition, Point targetCell, int level, Vector2 position) {
		// Group kinds spawn several enemies and return null, so callers get no object for kinds 18
		// to 67.
		if (kind >= 18 && kind <= 42) {
			SpawnGroupA(kind, gridPosition, targetCell, level, position);
			return null;
		}
		if (kind >= 43 && kind <= 67) {
			SpawnGroupB(kind, gridPosition, targetCell, level, position);
			return null;
		}
		// NoIndex acts as a static flag: while it is not -1, kind 14 skips the snake branch and
		// takes the pooled path.
		bool isSnakeHead = SnakeHead.NoIndex == -1 && kind == 14;
		bool isSnakeVariant = kind >= 68 && kind <= 88;
		if (!isSnakeHead && !isSnakeVariant) {
			GameObjectPools pools = ((HomeLevel)GetLevel2().CurrentLevel).GetResourcePool();
			// The pool slot is 36 plus the kind, so kind 5 uses slot 41; that slot must hold an
			// EnergyCollider or the cast throws.
			EnergyCollider enemy = (EnergyCollider)pools.GetLockObject((byte)(36 + kind));
			((Movable)enemy).LocalPosition = position;
			((Drawable)enemy).Visible = true;
			enemy.SetGridPosition(gridPosition);
			enemy.SetTargetCell(targetCell);
			enemy.SetCellType((byte)kind);
			// Marks the cell with 16 while the enemy lives; Despawn later writes the kind back
			// through ClearGridCell.
			SaveStorage.World.cells[gridPosition.X][gridPosition.Y].SetMonsterCode(16);
			this.GetActiveEnemies().Add(enemy);
			((HomeLevel)GetLevel2().CurrentLevel).AddCollider(enemy);
			((LevelBase)GetLevel2().CurrentLevel).LayerObjectsList.Add(enemy);
			// Tint first, then damage level, then SetFrame, which sets both max and current
			// health.
			enemy.SetIndex(level);
			enemy.SetDamageLevel(level);
			enemy.SetFrame(level);
			if (kind == 0 || kind == 1) {
				((Turret)enemy).SetHorizontalFacing(((kind == 0) ? HorizontalDirection.Left : HorizontalDirection.Right));
			}
			if (kind == 13) {
				((Movable)enemy).LocalPosition = new Vector2(position.X, position.Y + 15f);
			}
			return enemy;
		}
		// Example: kind 70 gives 2 links. NoIndex is set to 2, the recursive Spawn(14) takes the
		// pooled path, NoIndex goes back to -1, and the head gets 2 active links. A direct kind 14
		// uses the level as the link count.
		int linkCount = isSnakeHead ? level : (kind - 68);
		SnakeHead.NoIndex = linkCount;
		SnakeHead head = (SnakeHead)Spawn(14, gridPosition, targetCell, level, position);
		SnakeHead.NoIndex = -1;
		head.SetActiveLinkCount(linkCount);
		return head;
	}

	public EnergyCollider SpawnAtCell(int kind, Point gridPosition, Point targetCell, int level) {
		// Example: grid (3,5) with a tile size of 32 spawns at (96,160).
		return this.Spawn(kind, gridPosition, targetCell, level, new Vector2((float)(gridPosition.X * GetLevel2().GetTileSize()), (float)(gridPosition.Y * GetLevel2().GetTileSize())));
	}

	public void SpawnGroupA(int kind, Point gridPosition, Point targetCell, int level, Vector2 position) {
		int a_xSideCount = 0;
		int a_ySideCount = 0;
		// DecodeTileIndex fills in how many horizontal and vertical beholders the kind holds; both
		// loops take offsets from the same Directions entries, starting at index 0.
		BeholderEnemy.DecodeTileIndex((HeroKind)kind, ref a_xSideCount, ref a_ySideCount);
		for (int i = 0; i < a_xSideCount; i++) {
			SpawnBeholder(HeroKind.BeholderHorizontal, gridPosition, targetCell, level, i, position + BeholderEnemy.Directions[i]);
		}
		for (int j = 0; j < a_ySideCount; j++) {
			SpawnBeholder(HeroKind.BeholderVertical, gridPosition, targetCell, level, j, position + BeholderEnemy.Directions[j]);
		}
	}
	
	private void SpawnBeholder(HeroKind kind, Point gridPosition, Point targetCell, int level, int index, Vector2 position) {
		BeholderEnemy enemy = (BeholderEnemy)this.Spawn((byte)kind, gridPosition, targetCell, level, position);
		BouncingPositionUpdater bouncingPositionUpdater = (BouncingPositionUpdater)enemy.PositionUpdater;
		// The heading is π/40 times a value from Rng.Next(1, 40), positive for even indices and
		// negative for odd ones, so neighbouring beholders start off to opposite vertical sides.
		// PenaltyWeights for the variant sets the speed.
		double angle = (double)((index % 2 == 0) ? ((float)GameTuning.Rng.Next(1, 40) * 3.14159274f / 40f) : (-(float)GameTuning.Rng.Next(1, 40) * 3.14159274f / 40f));
		bouncingPositionUpdater.Speed = GameTuning.PenaltyWeights[(int)enemy.GetVariant()] * new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
	}

	public void SpawnGroupB(int kind, Point gridPosition, Point targetCell, int level, Vector2 position) {
		int a_xSideCount = 0;
		int a_ySideCount = 0;
		CrabEnemy.DecodeTileIndex((HeroKind)kind, ref a_xSideCount, ref a_ySideCount);
		for (int i = 0; i < a_xSideCount; i++) {
			SpawnCrab(HeroKind.CrabHorizontal, gridPosition, targetCell, level, i, position + CrabEnemy.Directions[i]);
		}
		for (int j = 0; j < a_ySideCount; j++) {
			SpawnCrab(HeroKind.CrabVertical, gridPosition, targetCell, level, j, position + CrabEnemy.Directions[j]);
		}
	}

	private void SpawnCrab(HeroKind kind, Point gridPosition, Point targetCell, int level, int index, Vector2 position) {
		CrabEnemy enemy = (CrabEnemy)this.Spawn((byte)kind, gridPosition, targetCell, level, position);
		RandomBounceUpdater updater = (RandomBounceUpdater)enemy.PositionUpdater;
		Vector2 direction = RandomBounceUpdater.RandomUnitDirection();
		updater.Speed = GameTuning.CurveOffsets[(int)enemy.GetVariant()] * direction;
		// Horizontal crabs offset both animation clocks by 200 per index (index 2 starts at 400),
		// so a group does not animate in step.
		if (kind == HeroKind.CrabHorizontal) {
			LinearTextureUpdater linearTextureUpdater = (LinearTextureUpdater)enemy.TextureUpdater;
			linearTextureUpdater.Clock = 200 * index;
			TextureUpdaterWrapper wrapper = (TextureUpdaterWrapper)enemy.GetVisual();
			LinearTextureUpdater linearTextureUpdater2 = (LinearTextureUpdater)wrapper.GetUpdater();
			linearTextureUpdater2.Clock = 200 * index;
		}
	}

	public void QueueRemoval(EnergyCollider enemy) {
		// The Contains check stops an enemy from being queued twice and OnActivate from firing
		// again.
		if (!this.removalQueue.Contains(enemy)) {
			this.removalQueue.Add(enemy);
			enemy.OnActivate();
		}
	}

	public void Despawn(EnergyCollider enemy) {
		enemy.ClearGridCell();
		this.QueueRemoval(enemy);
	}

	/// <summary>
	/// Kill uses this path: it queues removal and plays sound effect 52 without restoring the grid
	/// cell.
	/// </summary>
	public void DespawnWithSound(EnergyCollider enemy) {
		this.QueueRemoval(enemy);
		GameAudio.Instance.PlaySoundEffect(52);
	}

	public void QueueSpawn(SelectionInfo spawn) {
		this.pendingSpawns.Add(spawn);
	}

	public override void Register(Bullet2 bullet) {
		base.Register(bullet);
		// Bullets also become level colliders; OnRecycled removes them again.
		this.GetLevel().AddCollider(bullet);
	}

	public override void Recycle(Bullet2 bullet) {
		base.Recycle(bullet);
	}

	public override bool Update(GameTime gameTime) {
		Rectangle region = this.GetLevel2().GetUpdatedRegion();
		foreach (SelectionInfo spawn in this.pendingSpawns) {
			// Queued spawns run first and are then cleared, so each request is served once.
			this.Spawn((int)spawn.Index, spawn.Origin, spawn.Size, (int)spawn.Layer, spawn.Offset);
		}
		this.pendingSpawns.Clear();
		foreach (EnergyCollider enemy in this.GetActiveEnemies()) {
			// Enemies whose CanBeTargeted returns true are never despawned by region here.
			if (!enemy.CanBeTargeted()) {
				// When the target cell is marked, the bounds grow by one cell on each side, so the
				// enemy survives one cell beyond the updated region.
				if (this.GetLevel2().GetWorldLayout().IsMarked(enemy.GetTargetCell())) {
					Rectangle bounds = ((Drawable)enemy).PictureTex.Bounds;
					bounds.Offset(((Movable)enemy).WorldPosition);
					bounds.Inflate(CellGrid.CellWidth, CellGrid.CellHeight);
					if (!region.Intersects(bounds)) {
						Despawn(enemy);
					}
				} else {
					Rectangle bounds2 = ((Drawable)enemy).PictureTex.Bounds;
					bounds2.Offset(((Movable)enemy).WorldPosition);
					if (!region.Intersects(bounds2)) {
						Despawn(enemy);
					}
				}
			}
		}
		foreach (EnergyCollider enemy in this.removalQueue) {
			// Remove returns false for an enemy that is no longer active, so a stale entry is not
			// unlocked or removed twice.
			if (this.GetActiveEnemies().Remove(enemy)) {
				GameObjectPools pools = this.GetLevel().GetResourcePool();
				pools.UnlockObject(enemy);
				this.GetLevel().RemoveCollider(enemy);
				((LevelBase)this.GetLevel()).LayerObjectsList.Remove(enemy);
			}
		}
		this.removalQueue.Clear();
		base.Update(gameTime);
		return true;
	}

	public override void OnRecycled(Bullet2 bullet) {
		this.GetLevel().RemoveCollider(bullet);
	}

	public List<EnergyCollider> GetActiveEnemies() {
		return this.activeEnemies;
	}

	public void SetActiveEnemies(List<EnergyCollider> enemies) {
		this.activeEnemies = enemies;
	}

	public CaveBankManager GetLevel2() {
		return this.caveLevel;
	}

	public void SetLevel(CaveBankManager level) {
		this.caveLevel = level;
	}
}
