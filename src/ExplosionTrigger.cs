/*
 * Pooled projectile that detonates once, either when released or when it hits something. The
 * detonation spawns explosion bullets centred on its position with its own hit damage and plays a
 * sound. A triggered flag, cleared each time the pool locks the object, stops the blast from
 * repeating.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformanceBase;
using TreasureHunt;

public sealed class ExplosionTrigger : Bullet2
{
    public static int Size = 300;

    /// <summary>
    /// Half of Size on each axis, (-150, -150), so a Size-wide blast placed at position plus this
    /// offset is centred on that position.
    /// </summary>
    public static Vector2 CenterOffset = new Vector2((float)(-ExplosionTrigger.Size / 2), (float)(-ExplosionTrigger.Size / 2));

    private bool triggered;

    public ExplosionTrigger(ContentManager contentManager, BulletManager manager, BulletKind kind) : base(contentManager, BlockSubtype.Explosion, manager, kind)
    {
    }

    public ExplosionTrigger(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, BulletManager manager, BulletKind kind) : base(contentManager, BlockSubtype.Explosion, texture, collisionTexture, colors, manager, kind)
    {
    }

    public override void Lock(int a_poolIndex, int a_objectIndex)
    {
        // Cleared before base Lock so that a reused pooled instance can detonate again.
        this.SetTriggered(false);
        base.Lock(a_poolIndex, a_objectIndex);
    }

    public override void OnHit(IDamageable target)
    {
        Release(null);
    }

    public override void Release(PlatformBase.Collidable collidable)
    {
        // Release can be reached both from OnHit and from outside; only the first call after Lock
        // spawns a blast.
        if (this.IsTriggered())
        {
            return;
        }
        this.SetTriggered(true);
        base.Release(collidable);
        Microsoft.Xna.Framework.Point worldPosition = base.WorldPosition;
        // For example, a world position of (400, 200) puts the blast at (250, 50).
        Vector2 blastPosition = new Vector2((float)worldPosition.X, (float)worldPosition.Y) + ExplosionTrigger.CenterOffset;
        // Hero shots also spawn a PlayerExplosion in the actor group. The Explosion in the level
        // registry is spawned for every faction.
        if (this.GetFaction() == BulletKind.Hero)
        {
            BulletManager actorGroup = this.GetManager().GetLevel().GetActorGroup();
            Bullet2 playerBlast = actorGroup.Fire(TileKind.PlayerExplosion, blastPosition, Vector2.Zero, 0f);
            playerBlast.SetHitDamage(this.GetHitDamage());
        }
        BulletManager levelRegistry = ((CaveBankManager)this.GetManager().GetLevel().CurrentBankManager).GetLevelRegistry();
        Bullet2 blast = levelRegistry.Fire(TileKind.Explosion, blastPosition, Vector2.Zero, 0f);
        blast.SetHitDamage(this.GetHitDamage());
        GameAudio.Instance.PlaySoundEffect(35);
    }

    public bool IsTriggered()
    {
        return this.triggered;
    }

    public void SetTriggered(bool value)
    {
        this.triggered = value;
    }
}
