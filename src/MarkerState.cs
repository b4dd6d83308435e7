/// <summary>
/// Stored as a byte with explicit values, so reordering the members does not renumber them.
/// </summary>
public enum MarkerState : byte
{
    None = 0,
    Shown = 1,
    PressureSwitch = 2,
    HalfPressureSwitch = 3,
    UnitySolid = 4,
    Platform = 5
}
