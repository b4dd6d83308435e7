/*
 * Contract for objects that move a position on each update and react to collisions on each side;
 * GravityPositionUpdater and LinearPositionUpdater implement it.
 */
using Base;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public interface IPositionUpdater : IUpdatable
    {
        Vector2 GetPosition();

        void SetPosition(Vector2 a_position);

        void RightRepulse(Collidable a_collidable);

        void LeftRepulse(Collidable a_collidable);

        void UpRepulse(Collidable a_collidable);

        void DownRepulse(Collidable a_collidable, bool handlePosition);

        bool AcceptDownCollision(bool a_resolveOnlyDownCollision);
    }
}
