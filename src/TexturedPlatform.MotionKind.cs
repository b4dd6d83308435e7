public partial class TexturedPlatform
{
    /// <summary>
    /// Fifteen kinds numbered 0 to 14; only 6 has a descriptive name, ElectricBlock.
    /// </summary>
    public enum MotionKind
    {
        const_0 = 0,
        const_1 = 1,
        const_2 = 2,
        const_3 = 3,
        const_4 = 4,
        const_5 = 5,
        ElectricBlock = 6,
        const_7 = 7,
        const_8 = 8,
        const_9 = 9,
        const_10 = 10,
        const_11 = 11,
        const_12 = 12,
        const_13 = 13,
        const_14 = 14
    }
}
