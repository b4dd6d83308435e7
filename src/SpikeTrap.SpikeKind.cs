public partial class SpikeTrap
{
    /// <summary>
    /// Two values, with const_0 as the default zero.
    /// </summary>
    public enum SpikeKind
    {
        const_0 = 0,
        const_1 = 1
    }
}
