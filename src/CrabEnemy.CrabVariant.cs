public partial class CrabEnemy
{
    /// <summary>
    /// Cub is 0 and the default; values rise by one to Emperor.
    /// </summary>
    public enum CrabVariant
    {
        Cub = 0,
        Efim = 1,
        Commander = 2,
        Emperor = 3
    }
}
