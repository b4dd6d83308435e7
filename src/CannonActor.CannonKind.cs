public partial class CannonActor
{
    /// <summary>
    /// Holds one member only, const_0, with the explicit value 0.
    /// </summary>
    public enum CannonKind
    {
        const_0 = 0
    }
}
