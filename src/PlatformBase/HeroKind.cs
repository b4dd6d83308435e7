/*
 * Hero kinds as byte values; from 5 on they step by two, so 6, 8 and 10 name no kind.
 */
namespace PlatformBase
{
    public enum HeroKind : byte
    {
        TurretLeft = 0,
        TurretRight = 1,
        MonsterVariantOne = 2,
        MonsterVariantTwo = 3,
        MonsterVariantThree = 4,
        BeholderVertical = 5,
        BeholderHorizontal = 7,
        CrabVertical = 9,
        CrabHorizontal = 11
    }
}
