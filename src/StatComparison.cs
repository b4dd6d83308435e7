/// <summary>
/// The result of comparing a stat, with Equal as the default zero.
/// </summary>
public enum StatComparison
{
    Equal = 0,
    Better = 1,
    Worse = 2
}
