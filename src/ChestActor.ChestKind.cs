public partial class ChestActor
{
    /// <summary>
    /// default(ChestKind) is Small; values 0 to 4 follow declaration order.
    /// </summary>
    public enum ChestKind
    {
        Small = 0,
        Medium = 1,
        Big = 2,
        BigGold = 3,
        BigDiamond = 4
    }
}
