/*
 * Names a surface, floor, ceiling or one of the walls, together with a direction along it.
 */
namespace PlatformBase
{
    public enum Direction2
    {
        None,
        FloorRight,
        FloorLeft,
        RightWallDown,
        RightWallUp,
        CeilingLeft,
        CeilingRight,
        LeftWallUp,
        LeftWallDown
    }
}
