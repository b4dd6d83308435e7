/*
 * Vertical direction with three values: none, down or up.
 */
namespace PlatformBase
{
    public enum EVert
    {
        None,
        Down,
        Up
    }
}
