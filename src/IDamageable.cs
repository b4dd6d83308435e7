/// <summary>
/// Lets an object receive an amount of damage through one call.
/// </summary>
public interface IDamageable
{
    void TakeDamage(float damage);
}
