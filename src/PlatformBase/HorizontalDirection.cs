/*
 * Three horizontal directions, with None as the default zero value.
 */
namespace PlatformBase
{
    public enum HorizontalDirection
    {
        None,
        Left,
        Right
    }
}
