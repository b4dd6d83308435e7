/*
 * Animation frame values, spaced three apart and starting at zero.
 */
namespace PlatformBase
{
    public enum AnimationFrame
    {
        Dive = 0,
        Idle = 3,
        Jump = 6,
        Run1 = 9,
        Run2 = 12,
        Run3 = 15
    }
}
