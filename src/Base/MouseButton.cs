/*
 * Names the three mouse buttons: left, middle and right.
 */
namespace Base
{
    public enum MouseButton
    {
        Left,
        Middle,
        Right
    }
}
