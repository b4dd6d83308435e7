/*
 * Step kinds: walking or jumping.
 */
namespace PlatformBase
{
    public enum StepKind
    {
        Walk,
        Jump
    }
}
