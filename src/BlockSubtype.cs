/// <summary>
/// Names seven block subtypes with explicit values from 0 to 6.
/// </summary>
public enum BlockSubtype
{
    Pistol = 0,
    Shotgun = 1,
    MachineGun = 2,
    Explosion = 3,
    Magnet = 4,
    Gem = 5,
    BlockPlacer = 6
}
