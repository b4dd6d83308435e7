/// <summary>
/// Three hero states: Unequipped is 0, Equipped is 1 and Current is 2.
/// </summary>
public enum HeroMode
{
    Unequipped = 0,
    Equipped = 1,
    Current = 2
}
