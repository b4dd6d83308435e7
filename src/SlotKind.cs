/// <summary>
/// Slot kinds numbered 0 to 7, then Casing jumps to 11.
/// </summary>
public enum SlotKind
{
    Belt = 0,
    Backpack = 1,
    Firearm = 2,
    Inventory = 3,
    EnergyGem = 4,
    Metal = 5,
    QueuedFirearm = 6,
    SuicidePill = 7,
    Casing = 11
}
