/// <summary>
/// Two kinds, Shop as 0 and Inventory as 1; default is Shop.
/// </summary>
public enum ControlKind
{
    Shop = 0,
    Inventory = 1
}
