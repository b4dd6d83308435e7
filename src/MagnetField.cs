/*
 * Stationary blast bullet that asks to be released on every update. Its damage falls off with
 * squared distance from its centre over the same 300-wide area that ExplosionTrigger uses.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformBase;
using PlatformanceBase;
using TreasureHunt;

public sealed class MagnetField : Bullet2
{
    public MagnetField(ContentManager contentManager, BulletManager manager, BulletKind kind) : base(contentManager, BlockSubtype.Magnet, manager, kind)
    {
        this.DisablePositionUpdater();
    }

    public MagnetField(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, BulletManager manager, BulletKind kind) : base(contentManager, BlockSubtype.Magnet, texture, collisionTexture, colors, manager, kind)
    {
        this.DisablePositionUpdater();
    }

    private void DisablePositionUpdater()
    {
        // With no position updater, the field stays where it was fired.
        base.PositionUpdater = null;
    }

    public override bool Update(GameTime gameTime)
    {
        // Release is requested on every update, before base Update runs.
        Release(null);
        return base.Update(gameTime);
    }

    public override void OnHit(IDamageable target)
    {
        float radius = (float)(ExplosionTrigger.Size / 2);
        float radiusSq = radius * radius;
        PlatformBase.Collidable collidable = (PlatformBase.Collidable)target;
        Point point = base.WorldPosition;
        // Subtracting the negative CenterOffset moves the point 150 right and 150 down, to the
        // centre of the 300-wide area.
        point.X -= (int)ExplosionTrigger.CenterOffset.X;
        point.Y -= (int)ExplosionTrigger.CenterOffset.Y;
        Point point2 = ((PlatformBase.Movable)collidable).WorldPosition;
        point2.X += collidable.CollisionTex.Width / 2;
        point2.Y += collidable.CollisionTex.Height / 2;
        Point offset = new Point(point2.X - point.X, point2.Y - point.Y);
        float distSq = (float)(offset.X * offset.X + offset.Y * offset.Y);
        // The factor is 1 at the centre and reaches 0 at radius 150. A target centre 75 away gives
        // 1 - 5625/22500 = 0.75 of the hit damage; at 150 or farther, nothing is dealt.
        float distanceFactor = 1f - distSq / radiusSq;
        if (distanceFactor > 0f)
        {
            target.TakeDamage(distanceFactor * this.GetHitDamage());
        }
    }
}
