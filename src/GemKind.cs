/// <summary>
/// Lists ten gem models, with values 0 through 9 in declaration order.
/// </summary>
public enum GemKind
{
    Model01 = 0,
    Model02 = 1,
    Model03 = 2,
    Model04 = 3,
    Model05 = 4,
    Model06 = 5,
    Model07 = 6,
    Model08 = 7,
    Model09 = 8,
    Model10 = 9
}
