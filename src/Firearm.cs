/*
 * Wraps a weapon item with per-shooter firing state: a cooldown in milliseconds, a reload flag, a
 * fire mode and the last computed muzzle position. A shot goes through HasAmmo, then Fire, which
 * positions the muzzle from the shooter's facing, spends one round and sets the cooldown from the
 * scale that the attack effect returns. Update counts the cooldown down each frame. When it
 * expires it either finishes a pending reload or starts one for an empty, tiered weapon, so the
 * same timer serves as both fire delay and reload time. Every firing and reload path dereferences
 * the wrapped item, so it must be set first.
 */
using System;
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;

public sealed class Firearm : IBinaryWritable
{
    /// <summary>
    /// Per-facing muzzle offsets, each with five entries indexed by the shot kind capped at 4. They
    /// are added on top of a fixed base offset for that facing in GetMuzzlePosition.
    /// </summary>
    public static Vector2[] MiddleRightOffsets;

    public static Vector2[] MiddleLeftOffsets;

    public static Vector2[] UpLeftOffsets;

    public static Vector2[] UpRightOffsets;

    public static Vector2[] DownRightOffsets;

    public static Vector2[] DownLeftOffsets;

    /// <summary>
    /// Drives both the muzzle offset index and the reload sound choice, and picks the item type
    /// that BinaryRead creates.
    /// </summary>
    private ItemKind shotKind;

    private FireMode fireMode;

    private IBuildable firearm;

    /// <summary>
    /// Holds the muzzle position last computed by GetMuzzlePosition, which overwrites it on every
    /// shot.
    /// </summary>
    private Vector2 position;

    /// <summary>
    /// Milliseconds left before the next shot or until the reload finishes. It may go negative,
    /// which HasAmmo and Update treat as expired.
    /// </summary>
    private double cooldown;

    private bool reloading;

    private static int version;

    static Firearm()
    {
        Firearm.MiddleRightOffsets = new Vector2[] { new Vector2(3f, -2f), new Vector2(5f, 0f), new Vector2(2f, 1f), new Vector2(2f, -4f), new Vector2(5f, -3f) };
        Firearm.MiddleLeftOffsets = new Vector2[] { new Vector2(-5f, -2f), new Vector2(-8f, 0f), new Vector2(0f, 1f), new Vector2(-8f, -4f), new Vector2(-5f, -3f) };
        Firearm.UpLeftOffsets = new Vector2[] { new Vector2(0f, -5f), new Vector2(-2f, -8f), new Vector2(0f, 0f), new Vector2(-6f, -7f), new Vector2(-2f, -2f) };
        Firearm.UpRightOffsets = new Vector2[] { new Vector2(-3f, -5f), new Vector2(-2f, -8f), new Vector2(1f, 0f), new Vector2(-4f, -7f), new Vector2(-3f, -3f) };
        Firearm.DownRightOffsets = new Vector2[] { new Vector2(-1f, 5f), new Vector2(-2f, 5f), new Vector2(-1f, 0f), new Vector2(-6f, 2f), new Vector2(-2f, 2f) };
        Firearm.DownLeftOffsets = new Vector2[] { new Vector2(0f, 5f), new Vector2(0f, 5f), new Vector2(2f, 0f), new Vector2(-4f, 2f), new Vector2(0f, 2f) };
    }

    /// <summary>
    /// Leaves the wrapped item null, so SetFirearm or BinaryRead must run before any call that uses
    /// it.
    /// </summary>
    public Firearm()
    {
        this.shotKind = ItemKind.Pistol;
        this.fireMode = FireMode.SlotUp;
        this.firearm = null;
    }

    /// <summary>
    /// Takes the shot kind from the item itself, so kind and item start out consistent.
    /// </summary>
    public Firearm(IBuildable weapon)
    {
        this.shotKind = weapon.GetState();
        this.fireMode = FireMode.SlotUp;
        this.firearm = weapon;
    }

    /// <summary>
    /// Mirrors BinaryWrite field for field: it discards the version int, then reads kind and mode
    /// bytes. It then creates a fresh item of that kind, which reads its own fields from the same
    /// stream, so the kind must be set before the item is created.
    /// </summary>
    public void BinaryRead(BinaryReader a_binaryReader)
    {
        a_binaryReader.ReadInt32();
        this.SetShotKind((ItemKind)a_binaryReader.ReadByte());
        this.SetFireMode((FireMode)a_binaryReader.ReadByte());
        this.firearm = ItemHelpers.CreateItemOfKind(this.GetShotKind());
        ((IBinaryWritable)this.firearm).BinaryRead(a_binaryReader);
    }

    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        a_binaryWriter.Write(Firearm.version);
        a_binaryWriter.Write((byte)this.GetShotKind());
        a_binaryWriter.Write((byte)this.GetFireMode());
        ((IBinaryWritable)this.firearm).BinaryWrite(a_binaryWriter);
    }

    /// <summary>
    /// A cooldown still running (zero or more) blocks the shot unless the item's Activate returns
    /// true; with a pistol that just echoes the trigger. Once the cooldown has gone negative, only
    /// a positive stack is needed.
    /// </summary>
    public bool HasAmmo(bool trigger)
    {
        if (!this.firearm.Activate(trigger) && this.cooldown >= 0)
        {
            return false;
        }
        return this.GetFirearm().GetStack() > 0;
    }

    /// <summary>
    /// The attack effect reports its cooldown scale through the ref argument, and the new cooldown
    /// is that scale times cooldownFactor. The stack is decremented with no lower bound here.
    /// </summary>
    public void Fire(BulletManager bullets, bool playerShot, Collider shooter, Vector2 direction, float cooldownFactor, bool silent, UpgradeStats upgrades)
    {
        double cooldownScale = 0;
        ItemHelpers.PlayAttackEffect(bullets, playerShot, this.GetFirearm(), this.GetMuzzlePosition(shooter), direction, ref cooldownScale, silent, upgrades);
        IBuildable weapon = this.GetFirearm();
        weapon.SetStack(weapon.GetStack() - 1);
        this.SetCooldown((double)cooldownFactor * cooldownScale);
    }

    /// <summary>
    /// Starts from the shooter's world position minus (20,14), then adds a facing-specific base
    /// plus the table entry. For example, facing right and level with index 4 gives
    /// (-20,-14)+(55,32)+(5,-3), which is (40,15) from the shooter. Only indexes above 4 are
    /// capped.
    /// </summary>
    private Vector2 GetMuzzlePosition(Collider shooter)
    {
        int offsetIndex = (int)this.shotKind;
        if (offsetIndex >= 4)
        {
            offsetIndex = 4;
        }
        this.SetPosition(new Vector2((float)(shooter.WorldPosition.X - 20), (float)(shooter.WorldPosition.Y - 14)));
        if (shooter.Vert == EVert.None)
        {
            if (shooter.Hor == HorizontalDirection.Right)
            {
                this.SetPosition(this.GetPosition() + (new Vector2(55f, 32f) + Firearm.MiddleRightOffsets[offsetIndex]));
            }
            else
            {
                this.SetPosition(this.GetPosition() + (new Vector2(5f, 32f) + Firearm.MiddleLeftOffsets[offsetIndex]));
            }
            return this.GetPosition();
        }
        if (shooter.Vert == EVert.Up)
        {
            if (shooter.Hor == HorizontalDirection.Right)
            {
                this.SetPosition(this.GetPosition() + (new Vector2(20f, 4f) + Firearm.UpRightOffsets[offsetIndex]));
            }
            else
            {
                this.SetPosition(this.GetPosition() + (new Vector2(40f, 4f) + Firearm.UpLeftOffsets[offsetIndex]));
            }
            return this.GetPosition();
        }
        // Any vertical facing other than None, Up or Down returns the shifted start position with
        // no facing offset.
        if (shooter.Vert != EVert.Down)
        {
            return this.GetPosition();
        }
        if (shooter.Hor == HorizontalDirection.Right)
        {
            this.SetPosition(this.GetPosition() + (new Vector2(37f, 61f) + Firearm.DownRightOffsets[offsetIndex]));
        }
        else
        {
            this.SetPosition(this.GetPosition() + (new Vector2(23f, 61f) + Firearm.DownLeftOffsets[offsetIndex]));
        }
        return this.GetPosition();
    }

    public ItemKind GetShotKind()
    {
        return this.shotKind;
    }

    public void SetShotKind(ItemKind kind)
    {
        this.shotKind = kind;
    }

    public Vector2 GetPosition()
    {
        return this.position;
    }

    public void SetPosition(Vector2 value)
    {
        this.position = value;
    }

    public FireMode GetFireMode()
    {
        return this.fireMode;
    }

    public void SetFireMode(FireMode mode)
    {
        this.fireMode = mode;
    }

    public IBuildable GetFirearm()
    {
        return this.firearm;
    }

    public void SetFirearm(IBuildable weapon)
    {
        this.firearm = weapon;
    }

    public double GetCooldown()
    {
        return this.cooldown;
    }

    public void SetCooldown(double value)
    {
        this.cooldown = value;
    }

    public bool IsReloading()
    {
        return this.reloading;
    }

    public void SetReloading(bool value)
    {
        this.reloading = value;
    }

    /// <summary>
    /// Subtracts elapsed game time, so cooldown values are in milliseconds.
    /// </summary>
    public void Update(GameTime gameTime)
    {
        double totalMilliseconds = gameTime.ElapsedGameTime.TotalMilliseconds;
        this.cooldown = this.cooldown - totalMilliseconds;
        if (this.cooldown < 0)
        {
            // Finishing a reload consumes a clip and refills the stack to the item's slot count.
            if (this.IsReloading())
            {
                this.SetReloading(false);
                EncounterHelpers.ConsumeClip(this.GetFirearm());
                IBuildable weapon = this.GetFirearm();
                weapon.SetStack(this.GetFirearm().GetSlot());
                return;
            }
            // An empty weapon reloads automatically only if its tier is above zero.
            if (this.GetFirearm().GetStack() == 0 && this.GetFirearm().GetTier() > 0)
            {
                this.StartReload();
                return;
            }
        }
    }

    /// <summary>
    /// Repeated calls during a reload are ignored, so the timer is not restarted. The reload length
    /// comes from the item's GetCharge.
    /// </summary>
    public void StartReload()
    {
        if (this.IsReloading())
        {
            return;
        }
        this.cooldown = (double)this.GetFirearm().GetCharge();
        this.SetReloading(true);
        // Kinds 4 through 37 share one reload sound; any other kind derives its sound id from its
        // numeric value.
        if ((int)this.GetShotKind() >= 4 && (int)this.GetShotKind() <= 37)
        {
            GameAudio.Instance.PlaySoundEffect(0x2c);
            return;
        }
        GameAudio.Instance.PlaySoundEffect(4 + (int)this.shotKind * 10);
    }
}
