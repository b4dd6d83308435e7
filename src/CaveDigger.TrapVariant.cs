public partial class CaveDigger
{
    /// <summary>
    /// Zero-based values 0 to 3; default(TrapVariant) is const_0.
    /// </summary>
    public enum TrapVariant
    {
        const_0 = 0,
        const_1 = 1,
        const_2 = 2,
        const_3 = 3
    }
}
