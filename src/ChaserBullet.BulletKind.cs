public partial class ChaserBullet
{
    /// <summary>
    /// Two values; an unassigned BulletKind field holds const_0, the zero value.
    /// </summary>
    public enum BulletKind
    {
        const_0 = 0,
        const_1 = 1
    }
}
