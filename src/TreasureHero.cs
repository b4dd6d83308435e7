/*
 * Models the player character of a treasure-hunting platformer. It owns the effect sprites, two
 * bags, four gun slots and four item slots, an energy pool, a coin purse and lifetime statistics
 * that feed achievement checks. Input arrives through HandleEntry, TestAndHandleJump, ReleaseJump
 * and FireActiveGun. The per-frame Update and OnMove drive energy regeneration, effect animation,
 * tile tracking and the switch between walking and turbo mode when the hero enters or leaves
 * stratum 1. Setters such as SetEnergy and SetCoins carry the side effects (death, floating gain
 * and loss numbers, one-shot help tips, achievement checks), and portal travel hides and freezes
 * the hero until the level's display window reports a finished scroll. BinaryWrite and BinaryRead
 * persist everything in one fixed order, and the bag must be read before the slots because slot
 * restoration scans it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using TreasureHunt;
using Base;
using PlatformBase;
using PlatformanceBase;

public sealed class TreasureHero : Hero, IDamageable, IBinaryWritable
{
    // Fields
    public static MenuItemData CurrentSave;
    /// <summary>
    /// Written as the first int of every BinaryWrite; BinaryRead reads that int back and ignores
    /// its value.
    /// </summary>
    private static int saveVersion = 0;
    /// <summary>
    /// Added to the portal position in MoveIntoPortal when the hero arrives at start or while the
    /// help mode is Tuto_0_Jump.
    /// </summary>
    public static Vector2 StartOffset = new Vector2(-60f, 0x21c);
    /// <summary>
    /// Used instead of StartOffset when MoveIntoPortal is told the hero is returning and not
    /// arriving at start.
    /// </summary>
    public static Vector2 ReturnOffset = new Vector2(360f, 0f);
    /// <summary>
    /// Suffix handed to the coin gain and loss displays when they draw.
    /// </summary>
    public static string CurrencySymbol = "$";

    // Events
    private EventHandler activeSlotChanged;
    /// <summary>
    /// Main inventory; besides holding loot, its category counts and entry lists are where ReadGuns
    /// and ReadItems recover equipped gear after loading.
    /// </summary>
    private SlotContainer bag;
    /// <summary>
    /// While this container holds live entries, Update drops its contents behind the hero as a
    /// trail every 500 ms.
    /// </summary>
    private SlotContainer gardenBag;
    private HomeLevel currentLevel;
    /// <summary>
    /// Gun slots indexed by casting ItemKind to int; null means empty, and the active slot must
    /// hold a gun before GetActiveGun is dereferenced.
    /// </summary>
    private Firearm[] guns = new Firearm[4];
    /// <summary>
    /// Item slots indexed by casting FireMode to int; they replace the guns for firing, updating
    /// and sprite building while the mode is UsingTurbo.
    /// </summary>
    private Firearm[] items = new Firearm[4];
    /// <summary>
    /// Thirty entries, matching the fixed loops in WriteHelpState and ReadHelpState; a different
    /// size needs both loops changed with it.
    /// </summary>
    private TutorialStatus[] tutorialStates = new TutorialStatus[30];
    private FireMode activeItemSlot = FireMode.SlotUp;
    private ItemKind activeGunSlot = ItemKind.Pistol;
    /// <summary>
    /// Flips only in ToggleMode and decides whether the gun slots or the item slots are in use.
    /// </summary>
    private AimMode mode;
    private Movable jumpEffect;
    private Movable currentShotEffect;
    private Movable grabEffect;
    /// <summary>
    /// Four effects indexed 0 to 3; FireActiveGun clamps the firearm state into that range before
    /// picking one.
    /// </summary>
    private Movable[] shotEffects;
    private EHelpMode helpMode;
    private PlatformBase.HorizontalDirection horizontalDirection;
    private EVert verticalDirection;
    private Microsoft.Xna.Framework.Point tile;
    private Microsoft.Xna.Framework.Point previousTile;
    private SpriteFont font;
    /// <summary>
    /// Floating numbers drawn at the hero's centre; SetCoins and SetEnergy feed them the
    /// whole-number change, with losses passed as negative values.
    /// </summary>
    private ValueDisplay coinGainDisplay = new ValueDisplay(3, 2, GameTuning.CapacityLimit, GameTuning.CapacityMin, GameTuning.PriceStep, 1f);
    private ValueDisplay coinLossDisplay = new ValueDisplay(1, 0, (3f * GameTuning.CapacityLimit), GameTuning.CapacityMin, 0, 1f);
    private ValueDisplay energyLossDisplay = new ValueDisplay(GameTuning.ExtraLives, 0, GameTuning.CapacityLimit, GameTuning.CapacityMin, GameTuning.PriceStep, 1f);
    private ValueDisplay energyGainDisplay = new ValueDisplay(GameTuning.ExtraLives, 0, GameTuning.CapacityLimit, GameTuning.CapacityMin, GameTuning.PriceStep, 1f);
    /// <summary>
    /// One-shot help flags: each is cleared when its tip is shown, and MoveIntoPortal sets all five
    /// again whenever the hero enters a non-home portal.
    /// </summary>
    private bool quarterEnergyTipArmed = true;
    private bool gemWarningArmed = true;
    private bool fullBagArmed = true;
    private bool towerTipArmed = true;
    private bool portalTipArmed = true;
    /// <summary>
    /// Set by ReleaseJump and consumed by the next UpdateJump call, which performs the extra jump.
    /// </summary>
    private bool airJumpPending;
    private bool boostJumpEnabled = true;
    /// <summary>
    /// True during the first part of a boosted jump; UpdateJump adds the second push once
    /// boostFrames passes boostFrameLimit, and ReleaseJump or an extra jump cancels it.
    /// </summary>
    private bool boostActive;
    /// <summary>
    /// Set by HandleDeath and cleared only by FullRefill and PartialRefill; while set,
    /// FireActiveGun does nothing and HandleDeath does not run again.
    /// </summary>
    private bool isDead;
    /// <summary>
    /// SetDifficulty, called from the constructor, overwrites this starting value before it is
    /// used.
    /// </summary>
    private double maxEnergy = 450.0;
    private double energy;
    private double maxTime = 300000.0;
    private float moveScale = 1f;
    private float jumpScale = 1f;
    /// <summary>
    /// Multipliers of JumpSpeed; negative values push along negative Y. A held boosted jump adds
    /// -1.25 and then -0.7, so -1.95 × JumpSpeed in total, against -1.7 for a plain jump.
    /// </summary>
    private float boostJumpFactor = -1.25f;
    private float boostFactor = -0.7f;
    /// <summary>
    /// Distance to the active home slot in half-room units, -1 until MoveToTile first measures one.
    /// </summary>
    private float tileDistance = -1f;
    private float previousTileDistance = -1f;
    private int coins = 100;
    private int collisionWidth;
    private int collisionHeight;
    private int boostFrames;
    private int boostFrameLimit = 6;
    /// <summary>
    /// Strata of the current and previous tile, -1 before the first tile change; Update regenerates
    /// energy while TileIndex is 1 or below, which includes this -1.
    /// </summary>
    private int previousTileIndex = -1;
    private int tileIndex = -1;
    private int warningLevel;
    /// <summary>
    /// Next write position in the tickTimes ring; it wraps back to 0 on reaching
    /// GameTuning.MaxLevel.
    /// </summary>
    private int tickIndex;
    private int difficulty;
    private int slotCount = 4;
    private int maxTile = 1;
    private int deathCount;
    private int bigChestsOpened;
    private double trailTimer = 500.0;
    private int treasureCount;
    private int metalSales;
    private int gemSales;
    private int weaponSales;
    private int killCount;
    private int pistolKills;
    private int shotgunKills;
    private int machineGunKills;
    private int bazookaKills;
    private int portalsActivated;
    private int bulletsFired;
    private int gemsRecycled;
    public static int GemTarget = 0;
    private static int fxCounter = 0;
    /// <summary>
    /// Jumps since the last landing: OnReparented sets 0, a ground jump sets 1, and each extra jump
    /// in UpdateJump adds one. It starts at -1 until the first landing or jump.
    /// </summary>
    private int airJumps = -1;
    /// <summary>
    /// Base of the extra-jump limit, which is this value plus the id of the encounter entry for the
    /// current progression stage.
    /// </summary>
    private int landingWindow = 5;
    /// <summary>
    /// Ring of DateTime tick stamps used by RecordTick; a zero entry marks a slot not yet written.
    /// </summary>
    private long[] tickTimes = new long[GameTuning.MaxLevel];

    // Methods
    public TreasureHero(ContentManager contentManager, string assetName, string assetPath) : 
        base(contentManager, assetName, assetPath)
    {
        // Collision size is cached once here for the distance measurement in MoveToTile.
        this.collisionWidth = base.CollisionTex.Width;
        this.collisionHeight = base.CollisionTex.Height;
        this.font = contentManager.Load<SpriteFont>("TreasureHuntFONT_50");
        // Fills shotEffects and points currentShotEffect at its first entry, so Update and Draw
        // have an effect to work on before the first shot.
        CreateShotEffects(contentManager, ref this.shotEffects, ref this.currentShotEffect, this);
        // In every effect set, the frame-count argument given to the updater matches the number of
        // texture names listed.
        string[] str = new string[] { "textures/sprites/Hero/jumpFX01", "textures/sprites/Hero/jumpFX02", "textures/sprites/Hero/jumpFX03", "textures/sprites/Hero/jumpFX04", "textures/sprites/Hero/jumpFX05" };
        this.jumpEffect = new Movable(contentManager, "textures/sprites/HeroHit/fx01");
        HeroFxTextureUpdater updater = new HeroFxTextureUpdater(contentManager, str, 80, 5, this.jumpEffect, this);
        this.jumpEffect.TextureUpdater = updater;
        this.jumpEffect.Visible = false;
        str = new string[] { "textures/sprites/grabFX/fx05", "textures/sprites/grabFX/fx04", "textures/sprites/grabFX/fx03", "textures/sprites/grabFX/fx02", "textures/sprites/grabFX/fx01" };
        this.grabEffect = new Movable(contentManager, "textures/sprites/grabFX/fx01");
        updater = new HeroFxTextureUpdater(contentManager, str, 0x20, 5, this.grabEffect, this);
        this.grabEffect.TextureUpdater = updater;
        this.grabEffect.Visible = false;
        str = new string[] { "textures/sprites/HeroHit/fx01", "textures/sprites/HeroHit/fx02", "textures/sprites/HeroHit/fx03", "textures/sprites/HeroHit/fx04", "textures/sprites/HeroHit/fx05" };
        Movable movable = new Movable(contentManager, "textures/sprites/HeroHit/fx01");
        updater = new HeroFxTextureUpdater(contentManager, str, 0x2d, 5, movable, this);
        movable.TextureUpdater = updater;
        movable.Visible = false;
        // The hit and die effects are stored on the base hero properties, where TakeDamage,
        // HandleDeath, Update and Draw reach them.
        this.CurrentHitFx = movable;
        // Eight distinct frames followed by the ninth name twelve times make the twenty frames the
        // death updater is told to play, so the last image stays up for more than half the
        // animation.
        str = new string[] { "textures/sprites/HeroDie/fx01", "textures/sprites/HeroDie/fx02", "textures/sprites/HeroDie/fx03", "textures/sprites/HeroDie/fx04", "textures/sprites/HeroDie/fx05", "textures/sprites/HeroDie/fx06", "textures/sprites/HeroDie/fx07", "textures/sprites/HeroDie/fx08", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09", "textures/sprites/HeroDie/fx09" };
        Movable drawable = new Movable(contentManager, "textures/sprites/HeroDie/fx01");
        GardenHelpTrigger dieUpdater = new GardenHelpTrigger(contentManager, str, 100, 20, drawable, this);
        drawable.TextureUpdater = dieUpdater;
        drawable.Visible = false;
        this.CurrentDieFx = drawable;
        // The bag size comes from GameTuning.DrawLimit; CreateBag can later swap in another size
        // while keeping the contents.
        this.bag = new SlotContainer(GameTuning.DrawLimit);
        this.SetGardenBag(new SlotContainer(100));
        // Difficulty is 0 when the tutorial runs at start, otherwise 1, and SetDifficulty also
        // sets the maximum energy from GameTuning.GetBaseReward.
        this.SetDifficulty(SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart ? 0 : 1);
        HelpScreen.SetTutorialFlags(ref this.tutorialStates);
        SetFxCounter(0);
        // Zero stamps mark ring slots as unwritten, which stops RecordTick from granting its
        // achievement before the ring has filled once.
        for (int i = 0; i < GameTuning.MaxLevel; i++)
        {
            this.tickTimes[i] = 0L;
        }
        this.tickIndex = 0;
        // Without the opening tutorial the help mode goes straight to HelpMate.
        if (!SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart)
        {
            this.SetHelpMode(EHelpMode.HelpMate);
        }
    }


    /// <summary>
    /// Builds four muzzle-flash effects, one for each firearm state 0 to 3, each hidden until
    /// FireActiveGun shows it. Both ref parameters are overwritten: the array with the new effects
    /// and the current effect with the first of them. It is static and takes a HeroBase, so any
    /// hero can use it.
    /// </summary>
    public static void CreateShotEffects(ContentManager contentManager, ref Movable[] effects, ref Movable currentEffect, HeroBase hero)
    {
        string[] str = new string[] { "textures/sprites/Hero/gun00FX01", "textures/sprites/Hero/gun00FX02", "textures/sprites/Hero/gun00FX03" };
        Movable movable = new Movable(contentManager, "textures/sprites/Hero/gun00FX01");
        HeroFxTextureUpdater updater = new HeroFxTextureUpdater(contentManager, str, 20, 3, movable, hero);
        movable.TextureUpdater = updater;
        movable.Visible = false;
        str = new string[] { "textures/sprites/Hero/gun01FX01", "textures/sprites/Hero/gun01FX02", "textures/sprites/Hero/gun01FX03" };
        Movable movable2 = new Movable(contentManager, "textures/sprites/Hero/gun01FX01");
        updater = new HeroFxTextureUpdater(contentManager, str, 50, 3, movable2, hero);
        movable2.TextureUpdater = updater;
        movable2.Visible = false;
        str = new string[] { "textures/sprites/Hero/gun02FX01", "textures/sprites/Hero/gun02FX02", "textures/sprites/Hero/gun02FX03" };
        Movable movable3 = new Movable(contentManager, "textures/sprites/Hero/gun02FX01");
        updater = new HeroFxTextureUpdater(contentManager, str, 20, 3, movable3, hero);
        movable3.TextureUpdater = updater;
        movable3.Visible = false;
        str = new string[] { "textures/sprites/Hero/gun03FX01", "textures/sprites/Hero/gun03FX02", "textures/sprites/Hero/gun03FX03", "textures/sprites/Hero/gun03FX04", "textures/sprites/Hero/gun03FX05" };
        Movable movable4 = new Movable(contentManager, "textures/sprites/Hero/gun03FX01");
        updater = new HeroFxTextureUpdater(contentManager, str, 60, 5, movable4, hero);
        movable4.TextureUpdater = updater;
        movable4.Visible = false;
        effects = new Movable[] { movable, movable2, movable3, movable4 };
        currentEffect = effects[0];
    }

    /// <summary>
    /// Moves the tutorial to the next EHelpMode value (the current value plus one) and then shows
    /// or hides the arrows for that step.
    /// </summary>
    public void AdvanceHelp()
    {
        this.SetHelpMode(this.HelpMode() + 1);
        this.ApplyHelpArrows();
    }

    private void ApplyHelpArrows()
    {
        // Only these six steps touch arrows, and each hides what the step before it showed, so the
        // arrows are hidden again only when the steps are entered in order.
        switch (this.HelpMode())
        {
            case EHelpMode.Tuto_1_PreShop:
                this.CurrentLevel().GetPreShopArrow1().Visible = true;
                this.CurrentLevel().GetPreShopArrow2().Visible = true;
                break;


            case EHelpMode.Tuto_2_PostShop:
                this.CurrentLevel().GetPreShopArrow1().Visible = false;
                this.CurrentLevel().GetPreShopArrow2().Visible = false;
                this.CurrentLevel().GetPostShopArrow().Visible = true;
                break;

            case EHelpMode.Tuto_3_PostSave:
                this.CurrentLevel().GetPostShopArrow().Visible = false;
                this.CurrentLevel().GetPostSaveArrow1().Visible = true;
                this.CurrentLevel().GetPostSaveArrow2().Visible = true;
                break;

            case EHelpMode.Tuto_5_PostSafe:
                this.CurrentLevel().GetPostSaveArrow1().Visible = false;
                this.CurrentLevel().GetPostSaveArrow2().Visible = false;
                break;

            case EHelpMode.Tuto_8_Portal:
                this.CurrentLevel().GetPrePortalArrow().Visible = true;
                break;

            case EHelpMode.Tuto_9_Garden:
                this.CurrentLevel().GetPrePortalArrow().Visible = false;
                break;
        }
    }

    /// <summary>
    /// charged is passed through to Fire, and force is passed to HasAmmo; a dead hero cannot fire
    /// at all.
    /// </summary>
    public void FireActiveGun(bool charged, bool force)
    {
        if (!this.isDead)
        {
            // Walking mode fires the active gun and any other mode fires the active item; the
            // chosen slot must hold a firearm.
            Firearm gun = (this.Mode() == AimMode.Walking) ? this.GetActiveGun() : this.GetActiveItem();
            if (gun.HasAmmo(force))
            {
                float num = 1f;
                gun.Fire(this.CurrentLevel().GetActorGroup(), true, this, base.Direction, num, charged, EncounterHelpers.GetEntryAfter(this.GetProgressionStage()));
                this.SetBulletsFired(this.BulletsFired() + 1);
                // The firearm state picks the flash, and states above 3 share the fourth effect;
                // for example, state 5 uses shotEffects[3].
                int index = (int) gun.GetFirearm().GetState();
                if (index > 3)
                {
                    index = 3;
                }
                this.currentShotEffect = this.shotEffects[index];
                // The flash is placed at the gun position plus a per-state offset from
                // GameTuning.vector2_0.
                this.currentShotEffect.LocalPosition = gun.GetPosition() + GameTuning.vector2_0[index];
                HeroFxTextureUpdater updater = this.currentShotEffect.TextureUpdater as HeroFxTextureUpdater;
                // Resetting the clock restarts the animation even when the previous flash is still
                // playing.
                updater.Clock = 0;
                this.currentShotEffect.Visible = true;
            }
        }
    }

    /// <summary>
    /// Adds one kill to the total and to the tally of the active gun slot, whichever mode fired the
    /// shot, then lets the achievement manager re-check all stat rewards against this hero.
    /// </summary>
    public void RecordKill()
    {
        this.SetKillCount(this.KillCount() + 1);
        switch (this.ActiveGunSlot())
        {
            case ItemKind.Pistol:
                this.SetPistolKills(this.PistolKills() + 1);
                break;

            case ItemKind.Shotgun:
                this.SetShotgunKills(this.ShotgunKills() + 1);
                break;

            case ItemKind.MachineGun:
                this.SetMachineGunKills(this.MachineGunKills() + 1);
                break;

            case ItemKind.Bazooka:
                this.SetBazookaKills(this.BazookaKills() + 1);
                break;
        }
        GameServices.GetAchievementManager().CheckStatsRewards(this);
    }

    /// <summary>
    /// Runs once per life: the isDead guard absorbs further calls from SetEnergy at zero energy
    /// until a refill clears it.
    /// </summary>
    private void HandleDeath()
    {
        if (!this.isDead)
        {
            this.isDead = true;
            this.deathCount++;
            GameAudio.Instance.PlaySoundEffect(0x35);
            // Drops the bag's contents into the effect manager at the hero's position with a
            // horizontal offset of 0, the same call Update makes for the garden trail with ±5.
            this.Bag().Draw(this.CurrentLevel().GetEffectManager(), new Vector2((float) base.WorldPosition.X, (float) base.WorldPosition.Y), 0);
            // The die effect sits 15 left of and 0x19 above the hero's world position, the same
            // offset the hit and jump effects use.
            Vector2 vector = new Vector2((float) (base.WorldPosition.X - 15), (float) (base.WorldPosition.Y - 0x19));
            this.CurrentDieFx.LocalPosition = vector;
            GardenHelpTrigger textureUpdater = (GardenHelpTrigger) this.CurrentDieFx.TextureUpdater;
            textureUpdater.Clock = 0;
            this.CurrentDieFx.Visible = true;
            // Hiding the hero and stopping gravity also makes OnPreReparent refuse any reparenting
            // while dead.
            base.Visible = false;
            GravityPositionUpdater positionUpdater = base.PositionUpdater as GravityPositionUpdater;
            if (positionUpdater.IsActive)
            {
                positionUpdater.IsActive = false;
            }
            HelpScreen.UpdateBadBeltHelp(this);
        }
    }

    /// <summary>
    /// Returns whether the bag is full. On the first full result since the tip was last armed, it
    /// also requests the full-bag help screen; later full results only return true.
    /// </summary>
    public bool CheckFullBag()
    {
        bool flag;
        if (flag = this.Bag().IsFull())
        {
            if (this.FullBagArmed())
            {
                GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.FullBag;
                this.SetFullBagArmed(false);
            }
        }
        return flag;
    }

    /// <summary>
    /// Every collidable that reaches here must implement IContactDamage or the cast throws
    /// InvalidCastException; the hit is always reported as handled.
    /// </summary>
    public override bool HandleHit(Collidable a_collidable)
    {
        this.TakeDamage(((IContactDamage) a_collidable).GetContactDamage());
        return true;
    }

    /// <summary>
    /// Reparenting is allowed only while gravity is active, so a hero hidden for portal travel or
    /// death is not attached to a parent.
    /// </summary>
    public override bool OnPreReparent()
    {
        return base.OnPreReparent() && ((GravityPositionUpdater) base.PositionUpdater).IsActive;
    }

    /// <summary>
    /// Gaining a parent counts as landing and resets the jump counter to 0; losing a parent leaves
    /// the counter unchanged.
    /// </summary>
    public override void OnReparented()
    {
        base.OnReparented();
        if (base.Parent != null)
        {
            this.airJumps = 0;
        }
    }

    /// <summary>
    /// Only horizontal input is scaled; for example, MoveScale 0.5 turns a move of 4 into 2 before
    /// the base class applies it.
    /// </summary>
    public override void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
    {
        a_moveX *= this.MoveScale();
        base.HandleEntry(a_moveX, a_moveY, a_gameTimeDelta);
    }

    /// <summary>
    /// Starts a jump only when vertical speed is zero or positive, since negative speed means the
    /// hero is already moving in the jump direction. With boosting on, this first push is -1.25 ×
    /// JumpSpeed × JumpScale, and UpdateJump adds the rest later unless the jump is released first.
    /// Returns true when a jump started.
    /// </summary>
    public override bool TestAndHandleJump()
    {
        GravityPositionUpdater positionUpdater = (GravityPositionUpdater) base.PositionUpdater;
        if (positionUpdater.Speed.Y >= 0.0)
        {
            if (!this.boostJumpEnabled)
            {
                positionUpdater.SpeedY += -1.7f * base.JumpSpeed * this.JumpScale();
            }
            else
            {
                this.boostActive = true;
                positionUpdater.SpeedY += this.boostJumpFactor * base.JumpSpeed * this.JumpScale();
            }
            this.airJumpPending = false;
            // Setting the counter to 1 makes ReleaseJump's limit count from this ground jump.
            this.airJumps = 1;
            return true;
        }
        return false;
    }

    public void PlayGrabEffect(Microsoft.Xna.Framework.Rectangle rectangle)
    {
        this.grabEffect.SpriteRectangle = rectangle;
        HeroFxTextureUpdater updater = this.grabEffect.TextureUpdater as HeroFxTextureUpdater;
        updater.Clock = 0;
        this.grabEffect.Visible = true;
    }

    /// <summary>
    /// Called per frame; it finishes a held boost and performs any extra jump armed by ReleaseJump.
    /// </summary>
    public void UpdateJump()
    {
        if (this.boostJumpEnabled && this.boostActive)
        {
            this.boostFrames++;
            // boostFrames counts calls, so with boostFrameLimit 6 the second push lands on the
            // seventh call after the jump.
            if (this.boostFrames > this.boostFrameLimit)
            {
                GravityPositionUpdater positionUpdater = base.PositionUpdater as GravityPositionUpdater;
                positionUpdater.SpeedY += (this.boostFactor * base.JumpSpeed) * this.JumpScale();
                this.boostActive = false;
                this.boostFrames = 0;
            }
        }
        if (this.airJumpPending)
        {
            // An extra jump cancels a running boost so the delayed push cannot stack on top of it.
            if (this.boostJumpEnabled)
            {
                this.boostActive = false;
                this.boostFrames = 0;
            }
            this.airJumps++;
            // The sound is chosen after counting. With LandingWindow 5 and an entry id of 0, the
            // jumps that bring airJumps to 2, 3 and 4 play one sound, and the jump that reaches 5
            // plays the other.
            if (this.airJumps < (this.LandingWindow() + EncounterHelpers.GetEntryAfter(this.GetProgressionStage()).GetId()))
            {
                GameAudio.Instance.PlaySoundEffect(0x2e);
            }
            else
            {
                GameAudio.Instance.PlaySoundEffect(0x2f);
            }
            this.airJumpPending = false;
            GravityPositionUpdater leftRightUpdater = base.PositionUpdater as GravityPositionUpdater;
            // Speed is set rather than added, so an extra jump gives the same upward speed however
            // fast the hero was falling.
            leftRightUpdater.SpeedY = -1.7f * base.JumpSpeed * this.JumpScale();
            Vector2 vector = new Vector2((float) (base.WorldPosition.X - 15), (float) (base.WorldPosition.Y - 0x19));
            this.jumpEffect.LocalPosition = vector;
            HeroFxTextureUpdater updater = this.jumpEffect.TextureUpdater as HeroFxTextureUpdater;
            updater.Clock = 0;
            this.jumpEffect.Visible = true;
        }
    }

    /// <summary>
    /// Arms an extra jump while the counter is below LandingWindow plus the stage entry id (with 5
    /// and 2, while airJumps is 6 or less). It also ends a running boost so its second push is
    /// never applied.
    /// </summary>
    public void ReleaseJump()
    {
        if ((this.airJumps < (this.LandingWindow() + EncounterHelpers.GetEntryAfter(this.GetProgressionStage()).GetId())) && !this.airJumpPending)
        {
            this.airJumpPending = true;
        }
        if (this.boostJumpEnabled && this.boostActive)
        {
            this.boostActive = false;
            this.boostFrames = 0;
        }
    }


    public void SetTutorialFlags()
    {
        // The array is passed by reference so HelpScreen can fill or replace this hero's tutorial
        // states.
        HelpScreen.SetTutorialFlags(ref this.tutorialStates);
    }

    public void MarkTutorialsSeen()
    {
        HelpScreen.MarkTutorialsSeen(ref this.tutorialStates);
    }

    /// <summary>
    /// Passes atStart as true, so the hero always lands at the start offset; fullRefill then
    /// chooses between full energy and a tenth of it.
    /// </summary>
    public void EnterPortal(bool fullRefill)
    {
        this.MoveIntoPortal(this.CurrentLevel().GetPortal(), true, fullRefill);
        if (fullRefill)
        {
            this.FullRefill();
        }
        else
        {
            this.PartialRefill();
        }
    }

    public void FullRefill()
    {
        // Death is cleared before the energy is set, so SetEnergy runs its checks on a living
        // hero.
        this.isDead = false;
        this.SetEnergy(this.MaxEnergy());
    }

    public void PartialRefill()
    {
        this.isDead = false;
        // A tenth of the maximum (400 gives 40), which is also low enough to trigger the
        // quarter-energy tip when it is armed and TileIndex is 2 or more.
        this.SetEnergy(this.MaxEnergy() / 10.0);
    }

    /// <summary>
    /// Replaces the bag with one of the new size that holds copies of the old contents and the old
    /// freed count; SetBag notifies the old bag before the swap.
    /// </summary>
    public void CreateBag(int size)
    {
        SlotContainer newBag = new SlotContainer(size);
        newBag.CopyFrom(this.Bag());
        newBag.SetFreedCount(this.Bag().GetFreedCount());
        this.SetBag(newBag);
    }

    /// <summary>
    /// Tests the corner at the world position and the three corners offset by the collision texture
    /// size, and returns true if any of them falls in the cell, so a hero straddling a border is on
    /// up to four cells.
    /// </summary>
    public bool IsOnTile(Microsoft.Xna.Framework.Point cell)
    {
        Microsoft.Xna.Framework.Point worldPosition = base.WorldPosition;
        if (CaveBankManager.WorldToCell(worldPosition) == cell)
        {
            return true;
        }
        if (CaveBankManager.WorldToCell(new Microsoft.Xna.Framework.Point(worldPosition.X + base.CollisionTex.Width, worldPosition.Y)) == cell)
        {
            return true;
        }
        if (CaveBankManager.WorldToCell(new Microsoft.Xna.Framework.Point(worldPosition.X + base.CollisionTex.Width, worldPosition.Y + base.CollisionTex.Height)) == cell)
        {
            return true;
        }
        if (CaveBankManager.WorldToCell(new Microsoft.Xna.Framework.Point(worldPosition.X, worldPosition.Y + base.CollisionTex.Height)) == cell)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the hit effect, counts the hit, subtracts the damage scaled by the stage entry (10
    /// damage at scale 1.5 removes 15 energy) and resets the warning level. The sound is one of
    /// four consecutive ids picked by the current millisecond modulo 4.
    /// </summary>
    public void TakeDamage(float damage)
    {
        Vector2 vector = new Vector2((float) (base.WorldPosition.X - 15), (float) (base.WorldPosition.Y - 0x19));
        this.CurrentHitFx.LocalPosition = vector;
        HeroFxTextureUpdater updater = this.CurrentHitFx.TextureUpdater as HeroFxTextureUpdater;
        updater.Clock = 0;
        this.CurrentHitFx.Visible = true;
        base.NbHits++;
        this.SetEnergy(this.Energy() - (damage * EncounterHelpers.GetEntryAfter(this.GetProgressionStage()).GetDamageScale()));
        this.SetWarningLevel(0);
        GameAudio.Instance.PlaySoundEffect(0x30 + (DateTime.Now.Millisecond % 4));
    }

    /// <summary>
    /// Puts the hero in front of the portal, plus an offset chosen by tutorial step and arrival
    /// kind, then hides and freezes it until the display window finishes scrolling.
    /// </summary>
    public void MoveIntoPortal(TeleportPortal portal, bool atStart, bool returning)
    {
        Vector2 vector = portal.LocalPosition;
        if ((this.HelpMode() == EHelpMode.Tuto_0_Jump) || atStart)
        {
            vector += StartOffset;
        }
        else if (returning)
        {
            vector += ReturnOffset;
        }
        GameAudio.Instance.PlaySoundEffect(0x38);
        // Detaching from the parent makes the position set below count from the level and not from
        // a parent.
        if (base.Parent != null)
        {
            base.Parent = null;
        }
        base.LocalPosition = vector + TeleportPortal.playerPositionOffsetInFrontOfPortal;
        base.ResetSpeed();
        // A home portal only enables the portal hint; any other portal re-arms all five one-shot
        // tips for the new trip.
        if (portal.IsHomePortal())
        {
            TeleportPortal.EnableHint();
        }
        else
        {
            this.quarterEnergyTipArmed = true;
            this.gemWarningArmed = true;
            this.fullBagArmed = true;
            this.towerTipArmed = true;
            this.portalTipArmed = true;
        }
        base.Visible = false;
        GravityPositionUpdater positionUpdater = base.PositionUpdater as GravityPositionUpdater;
        if (positionUpdater != null)
        {
            positionUpdater.IsActive = false;
        }
        // OnPortalScrolled removes this subscription itself, so each portal move shows the hero
        // again exactly once.
        this.CurrentLevel().GetDisplayWindow().ScrollProcessed += new EventHandler(this.OnPortalScrolled);
    }

    /// <summary>
    /// The stage is entry 5 of the current save's style values, so a save must be set before any
    /// jump, shot or damage that asks for it.
    /// </summary>
    public int GetProgressionStage()
    {
        return GetSave().GetStyle().Values[5];
    }

    /// <summary>
    /// Undoes the hiding done in MoveIntoPortal. Removing a newly created delegate works because
    /// delegates compare equal by target and method.
    /// </summary>
    public void OnPortalScrolled(object sender, EventArgs e)
    {
        base.ResetSpeed();
        base.Visible = true;
        GravityPositionUpdater positionUpdater = base.PositionUpdater as GravityPositionUpdater;
        if (positionUpdater != null)
        {
            positionUpdater.IsActive = true;
        }
        this.CurrentLevel().GetDisplayWindow().ScrollProcessed -= new EventHandler(this.OnPortalScrolled);
    }

    /// <summary>
    /// After storing the stamp and advancing, the index points at the oldest stamp, so the test
    /// measures the time covered by the last MaxLevel calls. With MaxLevel 3, the third call
    /// compares its stamp with the first.
    /// </summary>
    public void RecordTick()
    {
        long ticks = DateTime.Now.Ticks;
        this.tickTimes[this.tickIndex] = ticks;
        this.tickIndex++;
        if (this.tickIndex >= GameTuning.MaxLevel)
        {
            this.tickIndex = 0;
        }
        // Unwritten slots hold 0, so the difference is the whole current tick count and the test
        // fails until the ring has wrapped once.
        if ((ticks - this.tickTimes[this.tickIndex]) < GameTuning.TimeLimitTicks)
        {
            GameServices.GetAchievementManager().GrantFirstAchievement();
        }
    }

    /// <summary>
    /// Combines the handler with a snapshot of the field and publishes the result with
    /// CompareExchange; if another thread changed the field in between, it retries with the newer
    /// value.
    /// </summary>
    public void AddActiveSlotChangedHandler(EventHandler handler)
    {
        EventHandler current;
        EventHandler previous = this.activeSlotChanged;
        do
        {
            current = previous;
            EventHandler combined =  (EventHandler)Delegate.Combine(current, handler);
            previous = Interlocked.CompareExchange<EventHandler>(ref this.activeSlotChanged, combined, current);
        }
        while (previous != current);
    }

    /// <summary>
    /// The same retry loop for removal; removing a handler that is not in the list leaves the list
    /// as it was.
    /// </summary>
    public void RemoveActiveSlotChangedHandler(EventHandler handler)
    {
        EventHandler source;
        EventHandler previous = this.activeSlotChanged;
        do
        {
            source = previous;
            EventHandler remaining = (EventHandler)Delegate.Remove(source, handler);
            previous = Interlocked.CompareExchange<EventHandler>(ref this.activeSlotChanged, remaining, source);
        }
        while (previous != source);
    }




    public static int GetFxCounter()
    {
        return fxCounter;
    }

    /// <summary>
    /// The reward is requested on every call that sets a value at or above GameTuning.MaxWaves, not
    /// only the first such call.
    /// </summary>
    public static void SetFxCounter(int value)
    {
        fxCounter = value;
        if (fxCounter >= GameTuning.MaxWaves)
        {
            GameServices.GetAchievementManager().GrantEyeOfTheTigerReward();
        }
    }

    public override bool Update(GameTime gameTime)
    {
        HeroSpriteAnimator updater = base.TextureUpdater as HeroSpriteAnimator;
        // When the render targets have lost their content, they are rebuilt from the active gun
        // and the save style before the base update uses them.
        if (updater.GetRenderTargets()[0].IsContentLost)
        {
            GameServices.GetRenderService().BuildRenderedParts(ref updater, this.GetActiveGun().GetFirearm(), CurrentSave.GetStyle(), 0);
        }
        base.Update(gameTime);
        double totalMilliseconds = gameTime.ElapsedGameTime.TotalMilliseconds;
        // Regeneration on stratum 1 or lower adds MaxEnergy × ShakeDecay / (Difficulty + 1) per
        // call, without regard to elapsed time; difficulty 1 therefore refills at half the rate of
        // difficulty 0.
        if (this.TileIndex() <= 1)
        {
            this.SetEnergy(this.Energy() + ((this.MaxEnergy() * GameTuning.ShakeDecay) / ((double) (this.Difficulty() + 1))));
            if (this.Energy() < this.MaxEnergy())
            {
                GameAudio.Instance.PlaySoundEffect(0x40);
            }
        }
        // Exactly zero energy is nudged below zero so SetEnergy clamps it and runs HandleDeath,
        // which also catches energy that reached zero exactly through a refill or damage.
        if (this.Energy() == 0.0)
        {
            this.SetEnergy((double) -9.999999747378752e-006f);
        }
        this.energyLossDisplay.UpdateTime(gameTime);
        this.energyGainDisplay.UpdateTime(gameTime);
        this.coinLossDisplay.UpdateTime(gameTime);
        this.coinGainDisplay.UpdateTime(gameTime);
        // Only the firearm for the current mode is updated.
        Firearm gun = (this.Mode() == AimMode.Walking) ? this.GetActiveGun() : this.GetActiveItem();
        gun.Update(gameTime);
        this.jumpEffect.Update(gameTime);
        this.currentShotEffect.Update(gameTime);
        this.grabEffect.Update(gameTime);
        this.CurrentHitFx.Update(gameTime);
        this.CurrentDieFx.Update(gameTime);
        if (this.GardenBag().GetLiveCount() != 0)
        {
            // The countdown fires after at least 500 ms of frames; the frame that draws the trail
            // resets the timer without subtracting that frame's time.
            if (this.trailTimer < 0.0)
            {
                int num3;
                Microsoft.Xna.Framework.Point worldPosition = base.WorldPosition;
                // The trail is drawn 5 units against or along the facing, by the sign given to the
                // bag's draw call.
                if (base.Hor == PlatformBase.HorizontalDirection.Left)
                {
                    num3 = -5;
                }
                else
                {
                    num3 = 5;
                }
                this.GardenBag().Draw(this.CurrentLevel().GetEffectManager(), new Vector2((float) worldPosition.X, (float) worldPosition.Y), num3);
                this.trailTimer = 500.0;
            }
            else
            {
                this.trailTimer -= totalMilliseconds;
            }
        }
        return true;
    }

    public override void OnMove()
    {
        base.OnMove();
        // Tracks the centre of the offset sprite rectangle, toggles the bank manager's marker
        // there and moves to a new tile only when the centre's cell changes.
        CaveBankManager currentBankManager = this.CurrentLevel().CurrentBankManager as CaveBankManager;
        Microsoft.Xna.Framework.Point a = new Microsoft.Xna.Framework.Point(base.OffsetedSpriteRectangle.X + (base.OffsetedSpriteRectangle.Width / 2), base.OffsetedSpriteRectangle.Y + (base.OffsetedSpriteRectangle.Height / 2));
        currentBankManager.ToggleMarker(a);
        Microsoft.Xna.Framework.Point point3 = CaveBankManager.WorldToCell(a);
        if (point3 != this.Tile())
        {
            this.MoveToTile(point3);
            HelpScreen.UpdateTimedHelp(this);
        }
    }

    /// <summary>
    /// The early return lets callers pass the current cell without resetting directions or
    /// distances.
    /// </summary>
    private void MoveToTile(Microsoft.Xna.Framework.Point cell)
    {
        if (cell == this.Tile())
        {
            return;
        }
        this.previousTile = this.tile;
        this.tile = cell;
        // The stratum is read from the world grid indexed by X and then Y, so the cell must lie
        // inside the grid.
        int num = SaveStorage.World.cells[this.tile.X][this.tile.Y].GetStratum();
        this.previousTileIndex = this.tileIndex;
        this.tileIndex = num;
        if (this.TileIndex() != this.PreviousTileIndex())
        {
            if (this.TileIndex() > this.MaxTile())
            {
                this.SetMaxTile(this.TileIndex());
            }
            // Entering or leaving stratum 1 toggles the mode, and other changes do not: 2→1
            // toggles, 1→3 toggles back, 2→3 leaves it.
            if ((this.TileIndex() == 1) || (this.PreviousTileIndex() == 1))
            {
                this.ToggleMode();
            }
        }
        // Directions are reset first, so with no active home slot they stay None.
        this.horizontalDirection = PlatformBase.HorizontalDirection.None;
        this.verticalDirection = EVert.None;
        if (HomeLevel.GetActiveSlot() != -1)
        {
            Microsoft.Xna.Framework.Point point3 = HomeLevel.GetSlotPoints()[HomeLevel.GetActiveSlot()];
            // The slot centre is its cell coordinates plus one half, times roomWidth on both axes.
            Vector2 vector = new Vector2((point3.X + 0.5f) * CaveBankManager.roomWidth, (point3.Y + 0.5f) * CaveBankManager.roomWidth);
            Microsoft.Xna.Framework.Point worldPosition = base.WorldPosition;
            // Distance is measured from the far corner of the collision box, not from the sprite
            // centre.
            Vector2 vector2 = new Vector2((float) (worldPosition.X + this.collisionWidth), (float) (worldPosition.Y + this.collisionHeight));
            float num2 = vector2.X - vector.X;
            float num3 = vector2.Y - vector.Y;
            float num4 = (float) Math.Sqrt((double) ((num2 * num2) + (num3 * num3)));
            this.previousTileDistance = this.tileDistance;
            // Expressed in half-room units: with roomWidth 100, 150 pixels gives 3.
            this.tileDistance = (num4 * 2f) / CaveBankManager.roomWidth;
            this.UpdateDirections(num2, num3);
        }
    }

    /// <summary>
    /// Uses a 10-pixel dead zone on each axis. A positive deltaX means the hero lies beyond the
    /// target on X, so the direction toward it is Left; a positive deltaY likewise gives Up. Deltas
    /// within ±10 keep the None set by MoveToTile.
    /// </summary>
    private void UpdateDirections(float deltaX, float deltaY)
    {
        if (deltaX > 10f)
        {
            this.horizontalDirection = PlatformBase.HorizontalDirection.Left;
        }
        else if (deltaX < -10f)
        {
            this.horizontalDirection = PlatformBase.HorizontalDirection.Right;
        }
        if (deltaY > 10f)
        {
            this.verticalDirection = EVert.Up;
        }
        else if (deltaY < -10f)
        {
            this.verticalDirection = EVert.Down;
        }
    }

    /// <summary>
    /// The mode is switched before re-equipping, so the slot setter sees the new mode and rebuilds
    /// the sprite from the item or gun that is now in use.
    /// </summary>
    private void ToggleMode()
    {
        if (this.Mode() == AimMode.Walking)
        {
            this.mode = AimMode.UsingTurbo;
            this.EquipItem(this.GetActiveItem());
            GameAudio.PlayLastTrack();
            GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Garden;
            // Entering turbo mode also sets the garden help request and rescans the home tiles;
            // leaving it only stops the music.
            HomeLevel.ScanTiles();
        }
        else
        {
            this.mode = AimMode.Walking;
            this.EquipGun(this.GetActiveGun());
            GameAudio.Instance.StopMusic();
        }
        GameAudio.Instance.PlaySoundEffect(0x36);
    }

    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        // Effects are drawn after the hero so they appear on top, and the four floating displays
        // come last, all anchored at the sprite centre.
        base.Draw(spriteBatch, a_displayWindow);
        this.jumpEffect.Draw(spriteBatch, a_displayWindow);
        this.currentShotEffect.Draw(spriteBatch, a_displayWindow);
        this.grabEffect.Draw(spriteBatch, a_displayWindow);
        this.CurrentHitFx.Draw(spriteBatch, a_displayWindow);
        this.CurrentDieFx.Draw(spriteBatch, a_displayWindow);
        this.energyGainDisplay.Draw(a_displayWindow, spriteBatch, this.font, new Color(0xc0, 0xfe, 0xfc), base.OffsetedSpriteRectangle.Center, string.Empty);
        this.energyLossDisplay.Draw(a_displayWindow, spriteBatch, this.font, Color.Red, base.OffsetedSpriteRectangle.Center, string.Empty);
        this.coinGainDisplay.Draw(a_displayWindow, spriteBatch, this.font, Color.Green, base.OffsetedSpriteRectangle.Center, CurrencySymbol);
        this.coinLossDisplay.Draw(a_displayWindow, spriteBatch, this.font, Color.Orange, base.OffsetedSpriteRectangle.Center, CurrencySymbol);
    }

    /// <summary>
    /// Counts the occupied gun slots among the four.
    /// </summary>
    public int CountGuns()
    {
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            if (this.guns[i] != null)
            {
                num++;
            }
        }
        return num;
    }

    public double MaxEnergy()
    {
        return this.maxEnergy;
    }

    public void SetMaxEnergy(double value)
    {
        this.maxEnergy = value;
    }

    public double MaxTime()
    {
        return this.maxTime;
    }

    public void SetMaxTime(double value)
    {
        this.maxTime = value;
    }

    public double Energy()
    {
        return this.energy;
    }

    public void SetEnergy(double value)
    {
        // The old value is kept so the displayed change is measured against the energy before
        // clamping.
        double num = this.energy;
        this.energy = value;
        // Negative values clamp to zero and trigger death, and values above the maximum clamp to
        // it; the checks below see the clamped energy.
        if (this.energy < 0.0)
        {
            this.energy = 0.0;
            this.HandleDeath();
        }
        else if (this.energy > this.MaxEnergy())
        {
            this.energy = this.MaxEnergy();
        }
        // Works on truncated whole numbers: 100.7 → 99.2 shows a loss of 1, while 100.2 → 100.9
        // shows nothing.
        int num2 = ((int) this.energy) - ((int) num);
        if (num2 < 0)
        {
            this.energyLossDisplay.Add(num2);
        }
        else if (num2 > 0)
        {
            this.energyGainDisplay.Add(num2);
        }
        // The gem tip needs energy at or below three quarters (300 of 400), a nonzero count in bag
        // category 4 and stratum 2 or deeper.
        if (this.GemWarningArmed() && ((this.energy <= ((3.0 * this.MaxEnergy()) / 4.0)) && (this.Bag().GetCategoryCounts()[4] != 0) && (this.TileIndex() >= 2)))
        {
            GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Gem;
            this.SetGemWarningArmed(false);
        }
        // The quarter tip fires between 0 (exclusive) and a quarter of the maximum (100 of 400) at
        // stratum 2 or deeper, once per arming.
        if (this.quarterEnergyTipArmed && ((this.energy > 0.0) && (this.energy <= (this.MaxEnergy() / 4.0)) && (this.TileIndex() >= 2)))
        {
            GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.QuarterEnergy;
            this.quarterEnergyTipArmed = false;
        }
    }

    public SlotContainer Bag()
    {
        return this.bag;
    }

    public void SetBag(SlotContainer value)
    {
        // The current bag is told about its replacement before the field changes, so a bag must
        // already exist when this is called.
        this.Bag().OnStateChanged(value);
        this.bag = value;
    }

    public SlotContainer GardenBag()
    {
        return this.gardenBag;
    }

    public void SetGardenBag(SlotContainer value)
    {
        this.gardenBag = value;
    }

    public void EquipGun(Firearm gun)
    {
        // Whatever occupied the slot before is marked Unequipped before the new gun takes its
        // place.
        if (this.HasGun(gun.GetFirearm().GetState()))
        {
            this.guns[(int) gun.GetShotKind()].GetFirearm().SetMode(HeroMode.Unequipped);
        }
        this.guns[(int) gun.GetShotKind()] = gun;
        gun.GetFirearm().SetMode(HeroMode.Equipped);
        // Equipping into the active slot re-runs SetActiveGunSlot so the new gun becomes Current;
        // any other slot only clears the bag's state. Both paths then recount the freed slots.
        if (gun.GetShotKind() == this.ActiveGunSlot())
        {
            this.SetActiveGunSlot(gun.GetShotKind());
        }
        else
        {
            this.Bag().OnCleared();
        }
        this.UpdateFreedCount();
    }

    public Firearm GetActiveGun()
    {
        return this.guns[(int) this.activeGunSlot];
    }

    public ItemKind ActiveGunSlot()
    {
        return this.activeGunSlot;
    }

    public void SetActiveGunSlot(ItemKind slot)
    {
        // The previously current gun is demoted to Equipped before the slot changes.
        if (this.guns[(int) this.ActiveGunSlot()] != null)
        {
            this.guns[(int) this.ActiveGunSlot()].GetFirearm().SetMode(HeroMode.Equipped);
        }
        this.activeGunSlot = slot;
        // The new slot must already hold a gun, since it is marked Current without a null check.
        this.guns[(int) this.ActiveGunSlot()].GetFirearm().SetMode(HeroMode.Current);
        HeroSpriteAnimator textureUpdater = base.TextureUpdater as HeroSpriteAnimator;
        if ((textureUpdater != null) && (this.Mode() == AimMode.Walking))
        {
            // The sprite is rebuilt only in walking mode, because turbo mode draws the active item
            // instead.
            GameServices.GetRenderService().BuildRenderedParts(ref textureUpdater, this.GetActiveGun().GetFirearm(), CurrentSave.GetStyle(), 0);
        }
        if (this.activeSlotChanged != null)
        {
            this.activeSlotChanged(null, EventArgs.Empty);
        }
        this.Bag().OnCleared();
    }

    public bool HasGun(ItemKind slot)
    {
        return (this.guns[(int) slot] != null);
    }

    public Firearm GetGun(ItemKind slot)
    {
        return this.guns[(int) slot];
    }

    public void EquipItem(Firearm item)
    {
        // Mirrors EquipGun for the item slots, keyed by FireMode.
        if (this.HasItem(item.GetFireMode()))
        {
            this.items[(int) item.GetFireMode()].GetFirearm().SetMode(HeroMode.Unequipped);
        }
        this.items[(int) item.GetFireMode()] = item;
        item.GetFirearm().SetMode(HeroMode.Equipped);
        if (item.GetFireMode() == this.ActiveItemSlot())
        {
            this.SetActiveItemSlot(item.GetFireMode());
        }
        else
        {
            this.Bag().OnCleared();
        }
        this.UpdateFreedCount();
    }

    public Firearm GetActiveItem()
    {
        return this.items[(int) this.activeItemSlot];
    }

    public FireMode ActiveItemSlot()
    {
        return this.activeItemSlot;
    }

    public void SetActiveItemSlot(FireMode slot)
    {
        // Mirrors SetActiveGunSlot: the old item is demoted, the new item becomes Current, the
        // sprite is rebuilt only in turbo mode, listeners are notified and the bag is cleared.
        if (this.items[(int) this.ActiveItemSlot()] != null)
        {
            this.items[(int) this.ActiveItemSlot()].GetFirearm().SetMode(HeroMode.Equipped);
        }
        this.activeItemSlot = slot;
        this.items[(int) this.ActiveItemSlot()].GetFirearm().SetMode(HeroMode.Current);
        HeroSpriteAnimator textureUpdater = base.TextureUpdater as HeroSpriteAnimator;
        if ((textureUpdater != null) && (this.Mode() == AimMode.UsingTurbo))
        {
            GameServices.GetRenderService().BuildRenderedParts(ref textureUpdater, this.GetActiveItem().GetFirearm(), CurrentSave.GetStyle(), 0);
        }
        if (this.activeSlotChanged != null)
        {
            this.activeSlotChanged(null, EventArgs.Empty);
        }
        this.Bag().OnCleared();
    }

    public bool HasItem(FireMode slot)
    {
        return (this.items[(int) slot] != null);
    }

    public Firearm GetItem(FireMode slot)
    {
        return this.items[(int) slot];
    }

    public void EquipStartingGear()
    {
        // The first item is a gem piece chosen by the first entry of TreasurePiece.pieceOrder
        // counted from FirstBlock, and it goes into SlotUp.
        Firearm gun = ItemMenus.CreateGemItem(ItemKind.FirstBlock + TreasurePiece.pieceOrder[0]);
        gun.SetFireMode(FireMode.SlotUp);
        // Each item enters the bag before it is equipped, so the bag holds the entries that
        // ReadItems later restores from.
        this.Bag().AddQueuedStateWithCapacityCheck(gun, false);
        gun.SetFireMode(FireMode.SlotUp);
        this.EquipItem(gun);
        // SlotUp becomes the active item; the DiggerRemover in SlotRight is equipped but not
        // selected.
        this.SetActiveItemSlot(FireMode.SlotUp);
        Firearm gun2 = ItemMenus.CreateGemItem(ItemKind.DiggerRemover);
        this.Bag().AddQueuedStateWithCapacityCheck(gun2, false);
        gun2.SetFireMode(FireMode.SlotRight);
        this.EquipItem(gun2);
    }

    public static MenuItemData GetSave()
    {
        return CurrentSave;
    }

    public static void SetSave(MenuItemData value)
    {
        CurrentSave = value;
    }

    public bool CanJetPack()
    {
        // Requires the position updater to be a GravityJetPositionUpdater; any other type makes
        // the cast throw.
        return ((GravityJetPositionUpdater) base.PositionUpdater).IsJetPackAllowed;
    }

    public void SetCanJetPack(bool value)
    {
        GravityJetPositionUpdater positionUpdater = (GravityJetPositionUpdater) base.PositionUpdater;
        positionUpdater.IsJetPackAllowed = value;
    }

    public HomeLevel CurrentLevel()
    {
        return this.currentLevel;
    }

    public void SetCurrentLevel(HomeLevel value)
    {
        this.currentLevel = value;
    }

    public int LandingWindow()
    {
        return this.landingWindow;
    }

    public void SetLandingWindow(int value)
    {
        this.landingWindow = value;
    }

    public int Coins()
    {
        return this.coins;
    }

    public void SetCoins(int value)
    {
        int num = this.coins;
        // The gain sound plays only on an increase.
        if (value > this.coins)
        {
            GameAudio.Instance.PlaySoundEffect(0x3b);
        }
        this.coins = value;
        int num2 = this.coins - num;
        if (num2 < 0)
        {
            this.coinLossDisplay.Add(num2);
        }
        else if (num2 > 0)
        {
            this.coinGainDisplay.Add(num2);
            // Only gains add to the lifetime treasure count, so going from 100 to 150 coins adds
            // 50, and spending never lowers it.
            this.SetTreasureCount(this.TreasureCount() + num2);
        }
    }

    public int MaxTile()
    {
        return this.maxTile;
    }

    public void SetMaxTile(int value)
    {
        this.maxTile = value;
    }

    public int Difficulty()
    {
        return this.difficulty;
    }

    public void SetDifficulty(int value)
    {
        this.difficulty = value;
        // Current energy keeps its value until the next SetEnergy call clamps it to the new
        // maximum.
        this.SetMaxEnergy(GameTuning.GetBaseReward(this.difficulty));
    }

    public int SlotCount()
    {
        return this.slotCount;
    }

    public string GetSaveName()
    {
        return CurrentSave.GetName();
    }

    public float MoveScale()
    {
        return this.moveScale;
    }

    public void SetMoveScale(float value)
    {
        this.moveScale = value;
    }

    public float JumpScale()
    {
        return this.jumpScale;
    }

    public void SetJumpScale(float value)
    {
        this.jumpScale = value;
    }

    public Microsoft.Xna.Framework.Point Tile()
    {
        return this.tile;
    }

    public Microsoft.Xna.Framework.Point PreviousTile()
    {
        return this.previousTile;
    }

    public int PreviousTileIndex()
    {
        return this.previousTileIndex;
    }

    public int TileIndex()
    {
        return this.tileIndex;
    }

    public float PreviousTileDistance()
    {
        return this.previousTileDistance;
    }

    public float TileDistance()
    {
        return this.tileDistance;
    }

    public PlatformBase.HorizontalDirection HorizontalDirection()
    {
        return this.horizontalDirection;
    }

    public EVert VerticalDirection()
    {
        return this.verticalDirection;
    }

    public AimMode Mode()
    {
        return this.mode;
    }

    public ValueDisplay CoinDisplay()
    {
        return this.coinGainDisplay;
    }

    public ValueDisplay CoinLossDisplay()
    {
        return this.coinLossDisplay;
    }

    public TutorialStatus[] TutorialStates()
    {
        return this.tutorialStates;
    }

    public EHelpMode HelpMode()
    {
        return this.helpMode;
    }

    public void SetHelpMode(EHelpMode value)
    {
        this.helpMode = value;
    }

    public bool GemWarningArmed()
    {
        return this.gemWarningArmed;
    }

    public void SetGemWarningArmed(bool value)
    {
        this.gemWarningArmed = value;
    }

    public bool TowerTipArmed()
    {
        return this.towerTipArmed;
    }

    public void SetTowerTipArmed(bool value)
    {
        this.towerTipArmed = value;
    }

    public bool PortalTipArmed()
    {
        return this.portalTipArmed;
    }

    public void SetPortalTipArmed(bool value)
    {
        this.portalTipArmed = value;
    }

    public bool FullBagArmed()
    {
        return this.fullBagArmed;
    }

    public void SetFullBagArmed(bool value)
    {
        this.fullBagArmed = value;
    }

    public long GetPlayedTime()
    {
        // Played time lives in the shared Time store, not in this hero.
        return Time.GetTotalPlayedTime();
    }

    public void SetPlayedTime(long value)
    {
        Time.Set(value);
    }

    public int DeathCount()
    {
        return this.deathCount;
    }

    public void SetDeathCount(int value)
    {
        this.deathCount = value;
    }

    public int BigChestsOpened()
    {
        return this.bigChestsOpened;
    }

    public void SetBigChestsOpened(int value)
    {
        this.bigChestsOpened = value;
        // The reward is granted only when the count equals the target exactly, so a call that
        // moves past the target without landing on it grants nothing.
        if (this.bigChestsOpened == GetBigChestCount())
        {
            GameServices.GetAchievementManager().GrantTreasureHunterReward();
        }
    }

    public static int GetBigChestCount()
    {
        return GemTarget;
    }

    public static void SetGemTarget(int value)
    {
        GemTarget = value;
    }

    public int TreasureCount()
    {
        return this.treasureCount;
    }

    public void SetTreasureCount(int value)
    {
        this.treasureCount = value;
        // Each of these statistic setters passes the new total to its achievement check.
        GameServices.GetAchievementManager().CheckMilestoneReward1(this.treasureCount);
    }

    public int MetalSales()
    {
        return this.metalSales;
    }

    public void SetMetalSales(int value)
    {
        this.metalSales = value;
        GameServices.GetAchievementManager().CheckMilestoneReward2(this.metalSales);
    }

    public int GemSales()
    {
        return this.gemSales;
    }

    public void SetGemSales(int value)
    {
        this.gemSales = value;
        GameServices.GetAchievementManager().CheckMilestoneReward3(this.gemSales);
    }

    public int WeaponSales()
    {
        return this.weaponSales;
    }

    public void SetWeaponSales(int value)
    {
        this.weaponSales = value;
        GameServices.GetAchievementManager().CheckMilestoneReward4(this.weaponSales);
    }

    public int KillCount()
    {
        return this.killCount;
    }

    public void SetKillCount(int value)
    {
        this.killCount = value;
    }

    public int PistolKills()
    {
        return this.pistolKills;
    }

    public void SetPistolKills(int value)
    {
        this.pistolKills = value;
    }

    public int ShotgunKills()
    {
        return this.shotgunKills;
    }

    public void SetShotgunKills(int value)
    {
        this.shotgunKills = value;
    }

    public int MachineGunKills()
    {
        return this.machineGunKills;
    }

    public void SetMachineGunKills(int value)
    {
        this.machineGunKills = value;
    }

    public int BazookaKills()
    {
        return this.bazookaKills;
    }

    public void SetBazookaKills(int value)
    {
        this.bazookaKills = value;
    }

    public int PortalsActivated()
    {
        return this.portalsActivated;
    }

    public void SetPortalsActivated(int value)
    {
        this.portalsActivated = value;
        GameServices.GetAchievementManager().CheckMilestoneReward10(this.portalsActivated);
    }

    public int BulletsFired()
    {
        return this.bulletsFired;
    }

    public void SetBulletsFired(int value)
    {
        this.bulletsFired = value;
    }

    public int GemsRecycled()
    {
        return this.gemsRecycled;
    }

    public void SetGemsRecycled(int value)
    {
        this.gemsRecycled = value;
    }

    public int WarningLevel()
    {
        return this.warningLevel;
    }

    public void SetWarningLevel(int value)
    {
        this.warningLevel = value;
        // TakeDamage resets this level to 0; the reward is requested on every call that sets it to
        // GameTuning.WaveSize or more.
        if (this.warningLevel >= GameTuning.WaveSize)
        {
            GameServices.GetAchievementManager().GrantPistolSniperReward();
        }
    }

    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        // Writes the version, bag, guns, items, coins, difficulty, save record, deepest stratum,
        // help state and statistics, in the order BinaryRead expects.
        a_binaryWriter.Write(saveVersion);
        this.Bag().BinaryWrite(a_binaryWriter);
        this.WriteGuns(a_binaryWriter);
        this.WriteItems(a_binaryWriter);
        a_binaryWriter.Write(this.Coins());
        a_binaryWriter.Write(this.Difficulty());
        GetSave().BinaryWrite(a_binaryWriter);
        a_binaryWriter.Write(this.MaxTile());
        this.WriteHelpState(a_binaryWriter);
        this.WriteStats(a_binaryWriter);
    }

    public void BinaryRead(BinaryReader a_binaryReader)
    {
        // The version number is read and discarded.
        a_binaryReader.ReadInt32();
        // A fresh bag is read before the slots because ReadGuns and ReadItems restore equipped
        // entries from it.
        this.SetBag(new SlotContainer());
        this.Bag().BinaryRead(a_binaryReader);
        this.ReadGuns(a_binaryReader);
        this.ReadItems(a_binaryReader);
        // Going through SetCoins plays the gain sound, shows the gain and raises treasureCount,
        // but ReadStats overwrites that count later.
        this.SetCoins(a_binaryReader.ReadInt32());
        this.SetDifficulty(a_binaryReader.ReadInt32());
        // The save record sits between difficulty and the deepest stratum in the stream, mirroring
        // BinaryWrite.
        SetSave(default(MenuItemData));
        CurrentSave.BinaryRead(a_binaryReader);
        this.SetMaxTile(a_binaryReader.ReadInt32());
        this.ReadHelpState(a_binaryReader);
        this.ReadStats(a_binaryReader);
    }

    private void WriteGuns(BinaryWriter writer)
    {
        // Format: the active slot, the number of occupied slots, then each occupied gun in slot
        // order.
        writer.Write((int) this.activeGunSlot);
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            if (this.guns[i] != null)
            {
                num++;
            }
        }
        writer.Write(num);
        for (int j = 0; j < 4; j++)
        {
            if (this.guns[j] != null)
            {
                this.guns[j].BinaryWrite(writer);
            }
        }
    }

    private void ReadGuns(BinaryReader reader)
    {
        this.activeGunSlot = (ItemKind) reader.ReadInt32();
        int num = reader.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            Firearm gun = new Firearm();
            gun.BinaryRead(reader);
            // Each gun goes into the slot named by its own shot kind, so slot positions come from
            // the records and not from their order.
            this.guns[(int) gun.GetShotKind()] = gun;
        }
        this.RestoreGunsFromBag();
    }

    private void RestoreGunsFromBag()
    {
        // Walks the first category-2 entries of the bag's state blocks and puts each one not
        // marked Unequipped into the slot given by its firearm state.
        for (int i = 0; i < this.Bag().GetCategoryCounts()[2]; i++)
        {
            Firearm gun = this.Bag().GetStateBlocks()[i];
            if (gun.GetFirearm().GetMode() != HeroMode.Unequipped)
            {
                this.guns[(int) gun.GetFirearm().GetState()] = gun;
            }
        }
    }

    private void WriteItems(BinaryWriter writer)
    {
        // Same format as WriteGuns, for the item slots.
        writer.Write((int) this.activeItemSlot);
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            if (this.items[i] != null)
            {
                num++;
            }
        }
        writer.Write(num);
        for (int j = 0; j < 4; j++)
        {
            if (this.items[j] != null)
            {
                this.items[j].BinaryWrite(writer);
            }
        }
    }

    private void ReadItems(BinaryReader reader)
    {
        this.activeItemSlot = (FireMode) reader.ReadInt32();
        int num = reader.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            Firearm item = new Firearm();
            item.BinaryRead(reader);
            this.items[(int) item.GetFireMode()] = item;
        }
        this.RestoreItemsFromBag();
    }

    private void RestoreItemsFromBag()
    {
        // Walks the first category-6 entries of the bag's queued states and slots every item not
        // marked Unequipped by its fire mode.
        for (int i = 0; i < this.Bag().GetCategoryCounts()[6]; i++)
        {
            Firearm item = this.Bag().GetQueuedStates()[i];
            if (item.GetFirearm().GetMode() != HeroMode.Unequipped)
            {
                this.items[(int) item.GetFireMode()] = item;
            }
        }
    }

    private void WriteHelpState(BinaryWriter writer)
    {
        // The help mode followed by all thirty tutorial states, each as an int.
        writer.Write((int) this.HelpMode());
        for (int i = 0; i < 30; i++)
        {
            writer.Write((int) this.tutorialStates[i]);
        }
    }

    private void ReadHelpState(BinaryReader reader)
    {
        this.helpMode = (EHelpMode) reader.ReadInt32();
        for (int i = 0; i < 30; i++)
        {
            this.tutorialStates[i] = (TutorialStatus) reader.ReadInt32();
        }
    }

    private void WriteStats(BinaryWriter writer)
    {
        // One Int64 for played time, then fifteen Int32 counters; ReadStats must keep this exact
        // order.
        writer.Write(this.GetPlayedTime());
        writer.Write(this.deathCount);
        writer.Write(this.bigChestsOpened);
        writer.Write(GemTarget);
        writer.Write(this.treasureCount);
        writer.Write(this.metalSales);
        writer.Write(this.gemSales);
        writer.Write(this.weaponSales);
        writer.Write(this.killCount);
        writer.Write(this.pistolKills);
        writer.Write(this.shotgunKills);
        writer.Write(this.machineGunKills);
        writer.Write(this.bazookaKills);
        writer.Write(this.portalsActivated);
        writer.Write(this.bulletsFired);
        writer.Write(this.gemsRecycled);
    }

    private void ReadStats(BinaryReader reader)
    {
        // Counters are assigned directly rather than through their setters, so loading triggers no
        // achievement checks.
        this.SetPlayedTime(reader.ReadInt64());
        this.deathCount = reader.ReadInt32();
        this.bigChestsOpened = reader.ReadInt32();
        GemTarget = reader.ReadInt32();
        this.treasureCount = reader.ReadInt32();
        this.metalSales = reader.ReadInt32();
        this.gemSales = reader.ReadInt32();
        this.weaponSales = reader.ReadInt32();
        this.killCount = reader.ReadInt32();
        this.pistolKills = reader.ReadInt32();
        this.shotgunKills = reader.ReadInt32();
        this.machineGunKills = reader.ReadInt32();
        this.bazookaKills = reader.ReadInt32();
        this.portalsActivated = reader.ReadInt32();
        this.bulletsFired = reader.ReadInt32();
        this.gemsRecycled = reader.ReadInt32();
    }

    /// <summary>
    /// Freed count is 1 plus every occupied gun and item slot: two guns and one item give 4.
    /// </summary>
    private void UpdateFreedCount()
    {
        int num = 1;
        for (int i = 0; i < 4; i++)
        {
            if (this.guns[i] != null)
            {
                num++;
            }
            if (this.items[i] != null)
            {
                num++;
            }
        }
        this.Bag().SetFreedCount(num);
    }

    public void SaveGame()
    {
        // Hands this hero to the current save record.
        CurrentSave.AttachHero(this);
    }
}
