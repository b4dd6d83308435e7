/// <summary>
/// Eight indices numbered 0 to 7 in declaration order.
/// </summary>
public enum StatIndex
{
    Min = 0,
    Max = 1,
    Average = 2,
    Power = 3,
    Speed = 4,
    Health = 5,
    AnimationUp = 6,
    OuterWhiteDot = 7
}
