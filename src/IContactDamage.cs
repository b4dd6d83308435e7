/// <summary>
/// Lets an object be given a damage level and report its contact damage.
/// </summary>
public interface IContactDamage
{
    void SetDamageLevel(int level);
    float GetContactDamage();
}
