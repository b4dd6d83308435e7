namespace PlatformBaseDataTypes
{
    /// <summary>
    /// Circular platform types. The only member is numbered 1, so the default zero names no member.
    /// </summary>
    public enum ECircularPlatformType
    {
        ROTATED_90_1 = 1
    }
}
