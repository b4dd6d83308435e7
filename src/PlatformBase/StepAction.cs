/*
 * The kinds of step action: move left, move right, or set speed.
 */
namespace PlatformBase
{
    public enum StepAction
    {
        MoveLeft,
        MoveRight,
        SetSpeed
    }
}
