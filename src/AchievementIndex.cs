// The 20 achievements, in the order TreasureHuntRewardsManager registers them.
public enum AchievementIndex
{
    /// <summary>
    /// No member sets a value, so each takes its position: LeroyJenkins is 0 and EndIronman is 19,
    /// and inserting a member shifts every later value.
    /// </summary>
    LeroyJenkins,
    GetRich1000000,
    GetRichMetal250000,
    GetRichGem500000,
    GetRichWeapon250000,
    Kill2000Enemies,
    Kill500EnemiesPistol,
    Kill500EnemiesShotgun,
    Kill500EnemiesMachinegun,
    Kill500EnemiesBazooka,
    Everywhere,
    CreeperHat,
    LuckyExplorer,
    PistolSniper,
    EyeOfTheTiger,
    TreasureHunter,
    High,
    EndNormal,
    EndHardcore,
    EndIronman
}
