public partial class BeholderEnemy
{
    /// <summary>
    /// The explicit values 0 to 3 fix each member's number regardless of order.
    /// </summary>
    public enum BeholderVariant
    {
        Zil = 0,
        Efim = 1,
        Commander = 2,
        Emperor = 3
    }
}
