/// <summary>
/// Item kinds. The values jump from 4 to 13, so 5 through 12 have no name.
/// </summary>
public enum ItemKind
{
    Pistol = 0,
    Shotgun = 1,
    MachineGun = 2,
    Bazooka = 3,
    EmeraldPaint = 4,
    DiggerRemover = 13,
    FirstBlock = 14
}
