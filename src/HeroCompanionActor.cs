/*
 * An armed actor that follows a jetpack path, watches for its owner hero and fires its firearm
 * once the owner has stayed in range long enough. SetIndex seeds a firearm and a look from the
 * grid cell. Each Update rebuilds that look if its render target was lost, advances the firearm,
 * counts down the sight timer, tries to fire and updates the shot flash. Damage taken raises the
 * owner's warning level and activates the actor, and Kill drops the firearm and any hair style as
 * pickups.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using PlatformanceBase;
using System;

public class HeroCompanionActor : EnergyCollider
{
  private HeroBase ownerHero;
  private HairStyle hairStyle;
  private double sightTimer;
  private bool ownerInSight;
  private bool activated;
  private Movable shotEffect;
  private Movable[] shotEffects;
  private Firearm movement;

  public HeroCompanionActor(ContentManager content, string texturePath, string collisionPath, SpawnManager spawnManager, float scale, HeroBase hero, Vector2 origin, Vector2 destination, float speed, Vector2 sway, float swayFrequency, float lowerLimit, float leftLimit)
    : base(content, texturePath, collisionPath, spawnManager)
  {
    this.Initialize(content, spawnManager, hero, origin, destination, speed, sway, swayFrequency, lowerLimit, leftLimit);
  }

  public HeroCompanionActor(ContentManager content, Texture2D texture, Texture2D collisionTexture, Color[] collisionData, SpawnManager spawnManager, float scale, HeroBase hero, Vector2 origin, Vector2 destination, float speed, Vector2 sway, float swayFrequency, float lowerLimit, float leftLimit)
    : base(content, texture, collisionTexture, collisionData, spawnManager)
  {
    this.Initialize(content, spawnManager, hero, origin, destination, speed, sway, swayFrequency, lowerLimit, leftLimit);
  }

  private void Initialize(ContentManager content, SpawnManager spawnManager, HeroBase hero, Vector2 origin, Vector2 destination, float speed, Vector2 sway, float swayFrequency, float lowerLimit, float leftLimit)
  {
    this.SetOwnerHero(hero);
    this.PositionUpdater = new JetpackPathUpdater(origin, destination, speed, sway, swayFrequency, lowerLimit, leftLimit, this);
    TreasureHero.CreateShotEffects(content, ref this.shotEffects, ref this.shotEffect, this.GetOwnerHero());
  }

  public void SetHorizontalFacing(HorizontalDirection direction)
  {
    this.m_hor = direction;
  }

  /// <summary>
  /// Resets the sight timer before pooling, so a reused instance waits the full delay again.
  /// </summary>
  public override void Lock(int a_poolIndex, int a_objectIndex)
  {
    this.ResetSightTimer();
    base.Lock(a_poolIndex, a_objectIndex);
  }

  public override void SetDamageLevel(int volume)
  {
    // The scaled Power stat times the decay rate becomes the contact damage that GetContactDamage
    // returns.
    this.baseScale = GameTuning.GetScaledStat(volume, StatIndex.Power) * GameTuning.DecayRate;
  }

  public override float GetContactDamage()
  {
    return this.baseScale;
  }

  public override float GetProgress()
  {
    return (float) this.GetHealth();
  }

  public override void OnHitBy(TreasureHero hero)
  {
    hero.TakeDamage(this.GetContactDamage());
    this.SetActivated(true);
  }

  public override void SetIndex(int index)
  {
    HeroSpriteAnimator animator = (HeroSpriteAnimator) this.TextureUpdater;
    // Example: cell (3, 2) gives 3 + 2 * 100 = 203 plus the seed hash, so with an unchanged hash
    // the same cell yields the same firearm and look.
    int seed = this.GetGridPosition().X + this.GetGridPosition().Y * 100 + GameTuning.SeedHash();
    this.SetMovement(ItemHelpers.GenerateRandomItem(index, seed, 40, 91, false));
    // Next(0, 2) yields 0 or 1, picking one of two variants.
    int variant = new Random(seed).Next(0, 2);
    this.hairStyle = GameServices.GetRenderService().BuildCharacterFrame(ref animator, this.GetMovement().GetFirearm(), index, seed, variant);
  }

  /// <summary>
  /// Rebuilds the look from the stratum of the companion's own grid cell.
  /// </summary>
  public void ReloadTilePose()
  {
    this.SetIndex(CaveBankManager.GetCellGrid()[this.GetGridPosition().X][this.GetGridPosition().Y].GetStratum());
  }

  public override TintedObject GetTarget()
  {
    return null;
  }

  public override void TakeDamage(float damage)
  {
    // Incoming damage is scaled by the stats entry chosen from the hair style value, which is 0
    // without a hair style.
    base.TakeDamage(damage * EncounterHelpers.GetEntryAfter(this.GetStyleValue()).GetDamageScale());
    this.SetActivated(true);
    TreasureHero hero = (TreasureHero) this.GetOwnerHero();
    hero.SetWarningLevel(hero.WarningLevel() + 1);
  }

  public override bool Kill(int index)
  {
    // Drops happen only once base Kill succeeds: the firearm spawns at the world position, and a
    // hair style, if any, follows as an inventory item while a tick is recorded on the owner.
    if (!base.Kill(index))
      return false;
    ((HomeLevel) this.GetOwner().GetLevel2().CurrentLevel).GetEffectManager().TrySpawn(GameTuning.TierCount, this.GetMovement().GetFirearm(), new Vector2((float) this.WorldPosition.X, (float) this.WorldPosition.Y));
    if (this.hairStyle != null)
    {
      ((HomeLevel) this.GetOwner().GetLevel2().CurrentLevel).GetEffectManager().TrySpawn(GameTuning.RetryLimit, (IBindable) new InventoryItem(this.hairStyle), new Vector2((float) this.WorldPosition.X, (float) this.WorldPosition.Y));
      ((TreasureHero) this.GetOwnerHero()).RecordTick();
    }
    return true;
  }

  public override int GetDeathIndex()
  {
    return GameTuning.StartLane;
  }

  public override bool Update(GameTime gameTime)
  {
    if (this.TextureUpdater is HeroSpriteAnimator)
    {
      HeroSpriteAnimator animator = (HeroSpriteAnimator) this.TextureUpdater;
      // A lost render target means the generated frames are gone, so they are rebuilt from the
      // cell before the frame is drawn.
      if (animator.GetRenderTargets()[0].IsContentLost)
        this.ReloadTilePose();
    }
    base.Update(gameTime);
    this.GetMovement().Update(gameTime);
    this.UpdateSightTimer(gameTime);
    this.TrySpawnMovable();
    ((Drawable) this.shotEffect).Update(gameTime);
    return true;
  }

  public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
  {
    base.Draw(spriteBatch, a_displayWindow);
    ((Drawable) this.shotEffect).Draw(spriteBatch, a_displayWindow);
  }

  public override void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
  {
    // With no facing the companion stays put horizontally but still receives vertical input.
    if (this.GetFacing() == FacingDirection.None)
      a_moveX = 0.0f;
    base.HandleEntry(a_moveX, a_moveY, a_gameTimeDelta);
    ((GravityPositionUpdater) this.PositionUpdater).HandleEntry(a_moveX, a_moveY, a_gameTimeDelta);
  }

  public override bool TestAndHandleJump()
  {
    (this.PositionUpdater as GravityPositionUpdater).SpeedY = -6.46f;
    return true;
  }

  private bool CanFire()
  {
    // Firing needs ammo, the owner in sight and a sight timer below zero; the sight check runs
    // only when there is ammo.
    if (!this.GetMovement().HasAmmo(false))
      return false;
    return this.UpdateReachState() && this.sightTimer < 0.0;
  }

  private void ResetSightTimer()
  {
    this.sightTimer = (double) GameTuning.SightRange;
  }

  private bool IsOwnerInSight()
  {
    Microsoft.Xna.Framework.Point location1 = this.WorldPosition;
    Microsoft.Xna.Framework.Point location2 = ((Movable) this.GetOwnerHero()).WorldPosition;
    // The owner counts as seen within 60 pixels vertically, within the firearm's weight
    // horizontally and not behind the facing direction. Example: offset (100, 20), weight 150,
    // direction (1, 0) gives dot 100, so seen; direction (-1, 0) gives -100, so not seen.
    Vector2 a = new Vector2((float) (location2.X - location1.X), (float) (location2.Y - location1.Y));
    if ((double) Math.Abs(a.Y) > 60.0)
      return false;
    if ((double) Math.Abs(a.X) > (double) this.GetMovement().GetFirearm().GetWeight())
      return false;
    return (double) Vector2.Dot(a, this.Direction) >= 0.0;
  }

  private void UpdateSightTimer(GameTime gameTime)
  {
    // Once at or below zero the timer stops counting and holds the value CanFire tests.
    if (this.sightTimer <= 0.0)
      return;
    double totalMilliseconds = gameTime.ElapsedGameTime.TotalMilliseconds;
    this.sightTimer -= totalMilliseconds;
  }

  public void TrySpawnMovable()
  {
    if (!this.CanFire())
      return;
    float speed = 2f;
    UpgradeStats stats = EncounterHelpers.GetEntryAfter(this.GetStyleValue());
    this.GetMovement().Fire(this.GetOwner(), false, this, this.Direction, speed, true, stats);
    int level = (int) this.GetMovement().GetFirearm().GetState();
    // The level is capped at 3, so shotEffects needs entries at indices 0 to 3, and states above 3
    // reuse the last one.
    if (level > 3)
      level = 3;
    this.shotEffect = this.shotEffects[level];
    this.shotEffect.LocalPosition = this.GetMovement().GetPosition() + GameTuning.vector2_0[level];
    ((LinearTextureUpdater) (this.shotEffect.TextureUpdater as HeroFxTextureUpdater)).Clock = 0;
    this.shotEffect.Visible = true;
  }

  private int GetStyleValue()
  {
    // Element 5 of the hair style values picks the stats entry used for damage scaling and firing.
    if (this.hairStyle != null)
      return this.hairStyle.Values[5];
    return 0;
  }

  public HeroBase GetOwnerHero()
  {
    return this.ownerHero;
  }

  public void SetOwnerHero(HeroBase hero)
  {
    this.ownerHero = hero;
  }

  public FacingDirection GetFacing()
  {
    return ((JetpackPathUpdater) this.PositionUpdater).GetMoveMode();
  }

  public void SetFacing(FacingDirection facing)
  {
    ((JetpackPathUpdater) this.PositionUpdater).SetMoveMode(facing);
  }

  public Firearm GetMovement()
  {
    return this.movement;
  }

  public void SetMovement(Firearm firearm)
  {
    this.movement = firearm;
    if (this.movement == null || this.movement.GetFirearm() == null || (firearm == null || firearm.GetFirearm() == null))
      return;
    this.movement.GetFirearm().SetTier(firearm.GetFirearm().GetTier());
    this.movement.GetFirearm().SetStack(firearm.GetFirearm().GetStack());
  }

  public bool IsActivated()
  {
    return this.activated;
  }

  public void SetActivated(bool value)
  {
    this.activated = value;
  }

  public bool UpdateReachState()
  {
    bool flag;
    // The timer restarts only when the owner enters sight after being out of it, so the delay
    // counts from first sighting and keeps running while the owner stays visible.
    if ((flag = this.IsOwnerInSight()) && !this.ownerInSight)
      this.ResetSightTimer();
    this.ownerInSight = flag;
    return this.ownerInSight;
  }
}
