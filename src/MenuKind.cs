/// <summary>
/// MetalItem.CreateMenu tests these values both as context and as action.
/// </summary>
public enum MenuKind
{
    Inventory = 0,
    Storage = 1,
    Shop = 2,
    Weapons = 3,
    Details = 4,
    Preview = 5
}
