/*
 * Contract for reacting to the A button, given the hero and its collision.
 */
namespace PlatformBase
{
    public interface IInputHandler
    {
        bool OnlyResolveAButtonIfHasBeenReleased();

        void HandleAPressed(HeroBase a_hero, CollisionStruct a_collisionStruct);
    }
}
