/*
 * Phases of a screen: transitioning on, active, transitioning off, hidden.
 */
namespace Base
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }
}
