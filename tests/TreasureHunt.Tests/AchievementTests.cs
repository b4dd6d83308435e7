/*
 * Checks achievement unlocking on the shared running game. Reaching the end story on Normal
 * unlocks EndNormal once, with a banner and a code hashed from the world name and the achievement
 * index. Raising the hero's warning level to WaveSize unlocks PistolSniper. Each test resets its
 * achievement first, because the game and its saves are kept between tests.
 */
using System.Reflection;
using Base;
using Treasure_Hunt10;
using Xunit;

[Collection("Game")]
public sealed class AchievementTests
{
    private readonly GameHarness m_game;

    public AchievementTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    [Fact]
    public void ReachingTheEndingShowsItsBannerAndIsStillUnlockedAfterARestartWithItsCodeFromTheSeed()
    {
        SaveStorage.ResetAchievement((int)AchievementIndex.EndNormal);

        ReachEnding("Gamma");

        Assert.Equal("成就解锁！通关一般模式！！！", ShownBanner().Header);
        // The stub's UnlockAchievement adds the name to a set, so false means the game had already
        // unlocked EndNormal.
        Assert.False(CommunityExpressNS.CommunityExpress.Instance.UnlockAchievement("EndNormal"));

        // After Restart the state comes from the reloaded save, so IsDone and the code show that
        // the unlock was written.
        m_game.Restart();
        Assert.True(GameServices.GetAchievementManager().ms_rewardsArray[(int)AchievementIndex.EndNormal].IsDone());
        Assert.Equal(GameTuning.HashWithSalt("Gamma", (int)AchievementIndex.EndNormal), SaveStorage.GetAchievementCode((int)AchievementIndex.EndNormal));
    }

    [Fact]
    public void AnAchievementIsUnlockedOnlyOnceAndKeepsItsFirstCode()
    {
        SaveStorage.ResetAchievement((int)AchievementIndex.EndNormal);
        ReachEnding("Gamma");
        // By 200 frames the first banner has gone, so any banner after the second ending would be
        // that ending's.
        m_game.Frames(200);
        Assert.Null(ShownBanner());

        ReachEnding("Delta");

        Assert.Null(ShownBanner());
        Assert.Equal(GameTuning.HashWithSalt("Gamma", (int)AchievementIndex.EndNormal), SaveStorage.GetAchievementCode((int)AchievementIndex.EndNormal));
    }

    [Fact]
    public void HitsWithoutDamageUnlockOnlyAtTheirTarget()
    {
        SaveStorage.ResetAchievement((int)AchievementIndex.PistolSniper);
        m_game.StartNewGame("Epsilon", TreasureHunt.EDifficulty.Normal);
        TreasureHero hero = m_game.Hero;

        hero.SetWarningLevel(GameTuning.WaveSize - 1);
        Assert.False(GameServices.GetAchievementManager().ms_rewardsArray[(int)AchievementIndex.PistolSniper].IsDone());

        hero.SetWarningLevel(GameTuning.WaveSize);
        Assert.True(GameServices.GetAchievementManager().ms_rewardsArray[(int)AchievementIndex.PistolSniper].IsDone());
        Assert.Equal(GameTuning.HashWithSalt("Epsilon", (int)AchievementIndex.PistolSniper), SaveStorage.GetAchievementCode((int)AchievementIndex.PistolSniper));
    }

    private void ReachEnding(string a_world)
    {
        m_game.StartNewGame(a_world, TreasureHunt.EDifficulty.Normal);
        m_game.Screens.AddScreen(new EndStoryScreen(new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2), m_game.Hero), null);
        m_game.Frames(2);
    }

    private static BaseRewardItem ShownBanner()
    {
        // The private m_shownItem field of the rewards manager, which is null while no banner
        // shows.
        return (BaseRewardItem)typeof(BaseRewardsManager).GetField("m_shownItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameServices.GetAchievementManager());
    }
}
