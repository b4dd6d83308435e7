/// <summary>
/// Two bullet kinds, with Hero as 0 and Enemy as 1.
/// </summary>
public enum BulletKind
{
    Hero = 0,
    Enemy = 1
}
