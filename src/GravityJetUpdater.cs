/*
 * Responds to collisions for a hero's gravity-driven movement. Each side hit zeroes the speed on
 * that axis (conditionally for UpRepulse) and pushes the position a fixed amount back out. A
 * landing also applies fall damage and may show pending help.
 */
using Microsoft.Xna.Framework;
using PlatformBase;


public sealed class GravityJetUpdater : GravityJetPositionUpdater
{
    private TreasureHero hero;

    private bool isActive;

    #region Constructors

    public GravityJetUpdater(Vector2 position, Vector2 size, float factor, Vector2 speed, float maxSpeed,
            float gravity, float jumpHeight, TreasureHero owner)
            : base(position, size, factor, speed, maxSpeed, gravity, jumpHeight)
    {
        this.hero = owner;
    }

    #endregion Constructors

    #region Methods

    public override void RightRepulse(Collidable a_collidable)
    {
        this.SpeedX = 0f;
        this.PositionX += -2f;
    }

    public override void LeftRepulse(Collidable a_collidable)
    {
        this.SpeedX = 0f;
        this.PositionX += 2f;
    }

    public override void UpRepulse(Collidable a_collidable)
    {
        // Vertical speed is cleared only when it is zero or negative; a positive value is kept,
        // while the 2-unit push in +Y always applies.
        if (this.SpeedY <= 0f)
        {
            this.SpeedY = 0f;
        }

        this.PositionY += 2f;
    }

    public override void DownRepulse(Collidable a_collidable, bool handlePosition)
    {
        // Landing damage begins above an unclamped vertical speed of 11: at 14, f is 3 and the
        // hero takes ChanceRoll × 4; at 11 or less only the landing itself is handled.
        float f = this.UnclampedSpeedY - 11f;
        if (f > 0f)
        {
            this.hero.TakeDamage(GameTuning.ChanceRoll * (1f + f));
            GameServices.GetAchievementManager().CheckHighJumpReward(this.hero);
        }
        this.NotifyLanding(handlePosition);
        // Speed is zeroed only after the damage check has read the incoming speed.
        this.SpeedY = 0f;
        if (handlePosition)
        {
            this.PositionY += -1f;
        }
    }

    private void NotifyLanding(bool handlePosition)
    {
        if (handlePosition)
        {
            HelpScreen.ShowPendingHelp();
        }
    }

    #endregion Methods
}
