/// <summary>
/// Lets an object have its hit damage set and then read back.
/// </summary>
public interface IDamageDealer
{
    void SetHitDamage(float damage);
    float GetHitDamage();
}
