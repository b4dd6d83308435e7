/*
 * Four facing modes named All, Diagonal, Horizontal and None.
 */
namespace PlatformBase
{
    public enum FacingDirection
    {
        All,
        Diagonal,
        Horizontal,
        None
    }
}
