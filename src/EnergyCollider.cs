/*
 * Pooled enemy collider with health, a short-lived health bar and floating damage numbers, run by
 * a SpawnManager. SpawnManager takes it from the pool, records its grid cell and kind, then calls
 * SetIndex, SetDamageLevel and SetFrame, which tint it and fill its health from the level's scaled
 * stat. Damage flows from TakeDamage to ChangeHealth, and on to Kill once health falls under 0.1.
 * Kill and CheckExposure never remove the object themselves; they hand it to the owner's removal
 * queue. Subclasses override the empty or constant virtual hooks to add contact damage, targeting
 * and hit reactions.
 */
using Microsoft.Xna.Framework;
using PlatformBase;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;

public class EnergyCollider : Collider, IDamageable, IFrameProgress, ITargeted, IContactDamage {
	private DrawHandler drawBaseHandler;
	private Point gridPosition;
	private Point targetCell;
	private byte cellType;
	private SpawnManager owner;
	/// <summary>
	/// Shared by every instance: the full width of the health bar drawn in Draw.
	/// </summary>
	public static int BarWidth = 60;
	private double maxHealth;
	private TintedObject visual;
	private SpriteFont damageFont;
	private ValueDisplay damageDisplay;
	/// <summary>
	/// Starts at zero; SetFrame fills it to the scaled maximum, so an instance has no health until
	/// SetFrame runs.
	/// </summary>
	protected double health;
	/// <summary>
	/// Milliseconds the health bar stays visible; TakeDamage sets it to 1000 and UpdateTimers
	/// counts it down each frame.
	/// </summary>
	protected double invulnerableTime;
	private Texture2D energyTexture;
	private Texture2D energyBackTexture;
	protected float baseScale;
	/// <summary>
	/// Set by Kill so that a second kill is ignored; Lock clears it when the pool hands the object
	/// out again.
	/// </summary>
	private bool disabled;

	public EnergyCollider(ContentManager content, string pictureName, string collisionName, SpawnManager spawnManager)
		: base(content, pictureName, collisionName, string.Empty) {
		// Default maximum; SetFrame overwrites it with the level-scaled value when the manager
		// spawns the enemy.
		this.maxHealth = 100.0;
		Initialize(content, spawnManager);
		this.damageDisplay = new ValueDisplay(GameTuning.ExtraLives, 0, GameTuning.CapacityLimit, 0f, GameTuning.PriceStep, 1f);
	}

	public EnergyCollider(ContentManager content, Texture2D pictureTexture, Texture2D collisionTexture, Color[] collisionColors, SpawnManager spawnManager)
		: base(content, pictureTexture, collisionTexture, collisionColors, string.Empty) {
		this.maxHealth = 100.0;
		Initialize(content, spawnManager);
		this.damageDisplay = new ValueDisplay(GameTuning.ExtraLives, 0, GameTuning.CapacityLimit, 0f, GameTuning.PriceStep, 1f);
	}

	private void Initialize(ContentManager content, SpawnManager spawnManager) {
		this.owner = spawnManager;
		base.CollisionUpdater = new SimpleCollisionUpdater(this, this);
		this.energyTexture = content.Load<Texture2D>("textures/sprites/Energy/energy");
		this.energyBackTexture = content.Load<Texture2D>("textures/sprites/Energy/energyNpcBack");
		this.damageFont = content.Load<SpriteFont>("TreasureHuntFONT_50");
		// Wraps base.Draw as a delegate so EncounterHelpers.DrawWithTemporaryAppearance can draw
		// the plain sprite.
		this.drawBaseHandler = new DrawHandler(this.DrawBase);
	}

	/// <summary>
	/// Clears the disabled flag before the base lock, because a recycled object still carries the
	/// flag Kill set in its previous use.
	/// </summary>
	public override void Lock(int a_poolIndex, int a_objectIndex) {
		SetDisabled(false);
		base.Lock(a_poolIndex, a_objectIndex);
	}

	public virtual void OnActivate() {
	}

	public virtual bool CanBeTargeted() {
		return false;
	}

	/// <summary>
	/// Writes the enemy's own kind back into its grid cell, replacing the 16 that Spawn stored
	/// there; SpawnManager.Despawn calls this, while the kill and exposure paths here do not, so
	/// they leave the 16 in place.
	/// </summary>
	public virtual void ClearGridCell() {
		SaveStorage.World.cells[GetGridPosition().X][GetGridPosition().Y].SetMonsterCode(this.GetCellType());
	}

	/// <summary>
	/// Example: SetFrame(3) sets max health to GameTuning.GetScaledStat(3, StatIndex.Health) and
	/// resets current health to that full value.
	/// </summary>
	public virtual void SetFrame(int level) {
		SetMaxHealth(GameTuning.GetScaledStat(level, StatIndex.Health));
		health = GetMaxHealth();
	}

	public virtual void SetDamageLevel(int value) {
	}

	public virtual float GetContactDamage() {
		return 0f;
	}

	public virtual float GetProgress() {
		return 0f;
	}

	/// <summary>
	/// Spawn passes the level here, so the tint follows the level; the visual must be set first or
	/// GetVisual() is null and the call throws.
	/// </summary>
	public virtual void SetIndex(int index) {
		GetVisual().SetTint(EncounterHelpers.GetColor(index));
	}

	public virtual TintedObject GetTarget() {
		return GetVisual();
	}

	/// <summary>
	/// Only bullets of the Hero faction deliver their hit; other bullets are ignored here, and a
	/// TreasureHero goes to the OnHitBy hook. The result is true in every case.
	/// </summary>
	public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct) {
		base.HandleContact(a_collider, ref collisionStruct);
		if (a_collider is Bullet2 && ((Bullet2)a_collider).GetFaction() == BulletKind.Hero) {
			((Bullet2)a_collider).OnHit(this);
		} else if (a_collider is TreasureHero) {
			OnHitBy((TreasureHero)a_collider);
		}
		return true;
	}

	public virtual void OnHitBy(TreasureHero hero) {
	}

	public virtual void TakeDamage(float amount) {
		// Restarts the 1000 ms bar display on every hit, even when the bar is already showing.
		invulnerableTime = 1000.0;
		ChangeHealth(GetHealth() - (double)amount);
	}

	public virtual bool Kill(int deathIndex) {
		// A disabled collider has already died, so it neither records a second kill nor queues
		// itself again.
		if (IsDisabled()) {
			return false;
		}
		// The level's current hero must be a TreasureHero, or this cast throws.
		TreasureHero hero = (TreasureHero)((LevelBase)GetOwner().GetLevel()).CurrentHero;
		hero.RecordKill();
		GetOwner().DespawnWithSound(this);
		SetDisabled(true);
		// The base GetDeathIndex returns -1, so only subclasses that return a positive index spawn
		// a death effect.
		if (deathIndex > 0) {
			// Value is max health × DerivedScale × HitChance, truncated; with 100 health, a scale
			// of 0.5 and a chance of 0.2 it is 10.
			int a_hp = (int)(GetMaxHealth() * (double)GameTuning.DerivedScale * (float)GameTuning.HitChance);
			((HomeLevel)GetOwner().GetLevel2().CurrentLevel).GetEffectManager().TrySpawn(deathIndex, new CasingSlot(a_hp), new Vector2((float)base.WorldPosition.X, (float)base.WorldPosition.Y));
		}
		return true;
	}

	public virtual int GetDeathIndex() {
		return -1;
	}

	public override bool Update(GameTime gameTime) {
		base.Update(gameTime);
		// An exposed enemy is only queued here; the actual removal happens later in
		// SpawnManager.Update.
		CheckExposure();
		if (GetVisual() != null) {
			GetVisual().Update(gameTime);
		}
		UpdateTimers(gameTime);
		return true;
	}

	private void CheckExposure() {
		// A depth of 1 or less counts as open, and the enemy stays only if one of its four
		// orthogonal neighbour cells is deeper than 1. If all four neighbours are at depth 1 it is
		// queued; with one neighbour at depth 2 it is kept.
		byte depth = CaveBankManager.GetDepthAt(base.WorldPosition);
		if (depth <= 1) {
			Point cell = CaveBankManager.PixelsToCell(base.WorldPosition.X, base.WorldPosition.Y);
			bool exposed = true;
			if (CaveBankManager.GetDepthAt(CaveBankManager.CellToWorld(new Point(cell.X, cell.Y - 1))) > 1 || CaveBankManager.GetDepthAt(CaveBankManager.CellToWorld(new Point(cell.X + 1, cell.Y))) > 1 || CaveBankManager.GetDepthAt(CaveBankManager.CellToWorld(new Point(cell.X, cell.Y + 1))) > 1 || CaveBankManager.GetDepthAt(CaveBankManager.CellToWorld(new Point(cell.X - 1, cell.Y))) > 1) {
				exposed = false;
			}
			if (exposed) {
				// Queues without ClearGridCell, so the grid cell keeps the code Spawn wrote.
				GetOwner().QueueRemoval(this);
			}
		}
	}

	private void UpdateTimers(GameTime gameTime) {
		double elapsed = gameTime.ElapsedGameTime.TotalMilliseconds;
		// Counts down only while non-negative, so the value stops just below zero instead of
		// drifting further.
		if (invulnerableTime >= 0.0) {
			invulnerableTime -= elapsed;
		}
		damageDisplay.UpdateTime(gameTime);
	}

	public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow) {
		if (GetVisual() != null) {
			EncounterHelpers.DrawWithTemporaryAppearance(this, GetVisual(), drawBaseHandler, spriteBatch, a_displayWindow);
		}
		base.Draw(spriteBatch, a_displayWindow);
		if (invulnerableTime > 0.0 && GetHealth() > 0.0) {
			// The fill width scales BarWidth by the health fraction, so 25 of 100 health gives 15
			// pixels. The fill sits 16 pixels above the world position and is 2 pixels tall.
			Rectangle a_rectangle = new Rectangle(base.WorldPosition.X, base.WorldPosition.Y - 16, (int)((double)EnergyCollider.BarWidth * GetHealth() / GetMaxHealth()), 2);
			a_displayWindow.TransformSpriteRectangle(a_rectangle, out a_rectangle, false);
			// The backing copies the transformed fill rectangle, takes the full BarWidth and grows
			// by one pixel up and down. It is drawn first so the fill lies on top.
			Rectangle backRectangle = a_rectangle;
			backRectangle.Width = EnergyCollider.BarWidth;
			backRectangle.Inflate(0, 1);
			spriteBatch.Draw(this.energyBackTexture, backRectangle, Color.White);
			spriteBatch.Draw(this.energyTexture, a_rectangle, Color.White);
		}
		damageDisplay.Draw(a_displayWindow, spriteBatch, damageFont, Color.HotPink, base.OffsetedSpriteRectangle.Center, string.Empty);
	}

	public void DrawBase(SpriteBatch spriteBatch, DisplayWindow displayWindow) {
		base.Draw(spriteBatch, displayWindow);
	}

	public Point GetGridPosition() {
		return gridPosition;
	}

	public void SetGridPosition(Point value) {
		gridPosition = value;
	}

	public Point GetTargetCell() {
		return targetCell;
	}

	public void SetTargetCell(Point value) {
		targetCell = value;
	}

	public byte GetCellType() {
		return cellType;
	}

	public void SetCellType(byte value) {
		cellType = value;
	}

	public SpawnManager GetOwner() {
		return owner;
	}

	public double GetMaxHealth() {
		return maxHealth;
	}

	public void SetMaxHealth(double value) {
		maxHealth = value;
	}

	public double GetHealth() {
		return health;
	}

	public void ChangeHealth(double value) {
		// The change truncates toward zero: a drop from 100 to 92.5 records -7, and a loss under
		// one whole point records nothing because 0 is not negative. Increases never reach the
		// display.
		int change = (int)(value - health);
		if ((float)change < 0f) {
			damageDisplay.Add(change);
		}
		health = value;
		// The threshold is the float 0.1 widened to double; the kill uses GetDeathIndex, so
		// subclasses choose the effect.
		if (health < 0.10000000149011612) {
			Kill(GetDeathIndex());
		}
	}

	public TintedObject GetVisual() {
		return visual;
	}

	public void SetVisual(TintedObject value) {
		visual = value;
	}

	public bool IsDisabled() {
		return disabled;
	}

	public void SetDisabled(bool value) {
		disabled = value;
	}
}
