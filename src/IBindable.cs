/// <summary>
/// Supplies a Projectile, either obtained through GameObjectPools or as a default.
/// </summary>
public interface IBindable
{
    Projectile GetBinding(GameObjectPools pools);
    Projectile GetDefault();
}
