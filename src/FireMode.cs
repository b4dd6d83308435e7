/// <summary>
/// Values 0 to 3 run Up, Right, Down, Left; default is SlotUp.
/// </summary>
public enum FireMode
{
    SlotUp = 0,
    SlotRight = 1,
    SlotDown = 2,
    SlotLeft = 3
}
