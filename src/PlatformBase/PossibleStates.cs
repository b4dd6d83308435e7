/*
 * Four movement states: standing, running, in the air, and falling.
 */
namespace PlatformBase
{
    public enum PossibleStates
    {
        Stand,
        Running,
        InAir,
        Falling
    }
}
