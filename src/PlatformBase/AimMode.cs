/*
 * Names the two aim modes, Walking and UsingTurbo.
 */
namespace PlatformBase
{
    public enum AimMode
    {
        Walking,
        UsingTurbo
    }
}
