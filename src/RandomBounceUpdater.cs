/*
 * A position updater that moves by its speed on every update. Each time its countdown runs out, it
 * turns to a random axis-aligned direction while keeping the speed magnitude.
 */
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class RandomBounceUpdater : BouncingPositionUpdater
{
    /// <summary>
    /// Starts at 0, so the first Update with any elapsed time already picks a direction.
    /// </summary>
    private float timeUntilTurn;

    private static float TurnInterval = 1300f;

    public RandomBounceUpdater(Vector2 position, Vector2 speed) : base(position, speed)
    {
    }

    public override bool Update(GameTime gameTime)
    {
        this.timeUntilTurn -= (float)gameTime.ElapsedGameTime.Milliseconds;
        if (this.timeUntilTurn < 0f)
        {
            Vector2 direction = RandomBounceUpdater.RandomUnitDirection();
            // The magnitude is kept: a speed of (3,4) has length 5, so turning to (0,-1) gives
            // (0,-5).
            base.Speed = base.Speed.Length() * direction;
            this.timeUntilTurn = RandomBounceUpdater.TurnInterval;
        }
        base.PositionX += base.Speed.X;
        base.PositionY += base.Speed.Y;
        return true;
    }

    /// <summary>
    /// Returns one of (1,0), (-1,0), (0,1) or (0,-1).
    /// </summary>
    public static Vector2 RandomUnitDirection()
    {
        Vector2 zero = Vector2.Zero;
        int sign = GameTuning.Rng.Next(0, 2);
        if (sign == 0)
        {
            sign = -1;
        }
        if (GameTuning.Rng.Next(0, 2) == 1)
        {
            zero.X = (float)sign;
        }
        else
        {
            zero.Y = (float)sign;
        }
        return zero;
    }
}
