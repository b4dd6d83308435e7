/*
 * Moves a bullet in a straight line by its own velocity, and sends every collision side to one
 * handler that releases the bullet. Position and velocity live here; the IPositionUpdater
 * accessors forward to them. A hero bullet that hits anything except a BeholderEnemy resets the
 * hero's effect counter before it is released.
 */
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;
public sealed class MovingBodyUpdater : IUpdatable, IPositionUpdater
{
    public MovingBodyUpdater(Bullet2 a_bullet, BulletManager a_bulletManager)
    {
        this.bullet = a_bullet;
        this.bulletManager = a_bulletManager;
    }

    public Vector2 GetPosition()
    {
        return this.GetCurrentPosition();
    }

    public void SetPosition(Vector2 a_position)
    {
        this.SetCurrentPosition(a_position);
    }

    public void RightRepulse(Collidable a_collidable)
    {
        this.HandleCollision(a_collidable);
    }

    public void LeftRepulse(Collidable a_collidable)
    {
        this.HandleCollision(a_collidable);
    }

    public void UpRepulse(Collidable a_collidable)
    {
        this.HandleCollision(a_collidable);
    }

    public void DownRepulse(Collidable a_collidable, bool handlePosition)
    {
        this.HandleCollision(a_collidable);
    }

    /// <summary>
    /// Down collisions are always accepted, whatever the flag says.
    /// </summary>
    public bool AcceptDownCollision(bool a_resolveOnlyDownCollision)
    {
        return true;
    }

    public void HandleCollision(Collidable a_collidable)
    {
        // Only hero-faction bullets reset the counter, and hits on a BeholderEnemy are excluded.
        if (this.bullet.GetFaction() == BulletKind.Hero && !(a_collidable is BeholderEnemy))
        {
            TreasureHero.SetFxCounter(0);
        }
        this.bullet.Release(a_collidable);
    }

    public bool Update(GameTime gameTime)
    {
        // Example: a 16 ms frame at velocity (100, 0) moves the body 1.6 units right; only the
        // frame's millisecond component is used.
        float seconds = (float)gameTime.ElapsedGameTime.Milliseconds * 0.001f;
        this.SetCurrentPosition(this.GetCurrentPosition() + this.GetVelocity() * seconds);
        // Always reports true, with no condition for stopping.
        return true;
    }

    public Vector2 GetCurrentPosition()
    {
        return this.position;
    }

    public void SetCurrentPosition(Vector2 a_position)
    {
        this.position = a_position;
    }

    public Vector2 GetVelocity()
    {
        return this.velocity;
    }

    public void SetVelocity(Vector2 a_velocity)
    {
        this.velocity = a_velocity;
    }

    private BulletManager bulletManager;
    private Bullet2 bullet;
    private Vector2 position;
    private Vector2 velocity;
}
