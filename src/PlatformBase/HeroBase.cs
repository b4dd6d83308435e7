/*
 * Player character with a game status, a jump speed and two effect slots. Input goes to the base
 * Collider and, when the position updater is a GravityPositionUpdater, to that updater too. A jump
 * sets an upward speed only when such an updater exists and the hero is not rising.
 */
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class HeroBase : Collider
    {
        public EGameStatus GameStatus = EGameStatus.PLAYING;

        /// <summary>
        /// Applied as a negative vertical speed, because positive Y is the direction gravity pulls
        /// in this updater.
        /// </summary>
        public float JumpSpeed = 3.8f;

        public Movable CurrentHitFx;

        public Movable CurrentDieFx;

        public HeroBase(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath, string.Empty)
        {
        }

        public override void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
        {
            base.HandleEntry(a_moveX, a_moveY, a_gameTimeDelta);
            GravityPositionUpdater gravityPositionUpdater = PositionUpdater as GravityPositionUpdater;
            if (gravityPositionUpdater != null)
            {
                gravityPositionUpdater.HandleEntry(a_moveX, a_moveY, a_gameTimeDelta);
            }
        }

        public override bool TestAndHandleJump()
        {
            GravityPositionUpdater gravityPositionUpdater = PositionUpdater as GravityPositionUpdater;
            // Refuses while rising, so a jump cannot be repeated during an ascent; standing still
            // or falling both allow it.
            if (gravityPositionUpdater == null || gravityPositionUpdater.Speed.Y < 0f)
            {
                return false;
            }
            gravityPositionUpdater.SpeedY = -JumpSpeed;
            return true;
        }
    }
}
