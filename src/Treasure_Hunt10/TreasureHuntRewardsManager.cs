/*
 * Fills twenty reward slots during Initialize, one per achievement, each tied to a stored flag and
 * a code from SaveStorage.TreasureHuntData.Rewards and to an AchievementIndex. Because of those
 * reads, Initialize needs the progression data to be loaded first. The check methods compare
 * gameplay values from their callers with GameTuning thresholds, and the grant methods call
 * GrantReward directly. GrantReward unlocks the achievement through the core service and saves
 * progression only when the base class's ProcessReward accepts the index. The reward list control
 * reads the same ms_rewardsArray by row to show check marks.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

using Base;
using TreasureHunt;
using Controls;

namespace Treasure_Hunt10
{
    public sealed class TreasureHuntRewardsManager : BaseRewardsManager
    {
        public TreasureHuntRewardsManager()
        {
        }

        public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            // The array must exist before RegisterReward fills it; its twenty slots match the
            // indices used by the grant calls below and by the reward list's rows.
            ms_rewardsArray = new BaseRewardItem[20];
            m_msgBackground = a_content.Load<Texture2D>("textures/frontend/rewardMsgBackground");
            m_fontScale = 1.0f;

            // The same Point is passed to all twenty rewards, each of which also gets the Point
            // (210, 142).
            Point p = new Point(166, 90);
            // Each slot number here matches the AchievementIndex passed last, which
            // GrantRewardById relies on when it casts the enum straight to a slot index.
            RegisterReward(0, new RewardItemEnumCode("成就解锁！勒罗伊·詹金斯！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.LeroyJenkins, SaveStorage.TreasureHuntData.Rewards.LeroyJenkinsCode, AchievementIndex.LeroyJenkins)); // 0
            RegisterReward(1, new RewardItemEnumCode("成就解锁！胖商人！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.GetRich1000000, SaveStorage.TreasureHuntData.Rewards.GetRich100000Code, AchievementIndex.GetRich1000000)); // 1
            RegisterReward(2, new RewardItemEnumCode("成就解锁！废品商！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.GetRichMetal250000, SaveStorage.TreasureHuntData.Rewards.GetRichMetal30000Code, AchievementIndex.GetRichMetal250000));	// 2
            RegisterReward(3, new RewardItemEnumCode("成就解锁！珠宝商！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.GetRichGem500000, SaveStorage.TreasureHuntData.Rewards.GetRichGem20000Code, AchievementIndex.GetRichGem500000)); // 3
            RegisterReward(4, new RewardItemEnumCode("成就解锁！军火商！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.GetRichWeapon250000, SaveStorage.TreasureHuntData.Rewards.GetRichWeapon10000Code, AchievementIndex.GetRichWeapon250000)); // 4
            RegisterReward(5, new RewardItemEnumCode("成就解锁！天生杀手！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Kill2000Enemies, SaveStorage.TreasureHuntData.Rewards.Kill500EnemiesCode, AchievementIndex.Kill2000Enemies)); //5
            RegisterReward(6, new RewardItemEnumCode("成就解锁！枪手！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Kill500EnemiesPistol, SaveStorage.TreasureHuntData.Rewards.Kill100EnemiesPistolCode, AchievementIndex.Kill500EnemiesPistol)); // 6
            RegisterReward(7, new RewardItemEnumCode("成就解锁！散弹枪专家！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Kill500EnemiesShotgun, SaveStorage.TreasureHuntData.Rewards.Kill100EnemiesShotgunCode, AchievementIndex.Kill500EnemiesShotgun)); //7

            RegisterReward(8, new RewardItemEnumCode("成就解锁！阿尔·卡彭！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Kill500EnemiesMachinegun, SaveStorage.TreasureHuntData.Rewards.Kill100EnemiesMachinegunCode, AchievementIndex.Kill500EnemiesMachinegun));  //8
            RegisterReward(9, new RewardItemEnumCode("成就解锁！士兵！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Kill500EnemiesBazooka, SaveStorage.TreasureHuntData.Rewards.Kill100EnemiesBazookaCode, AchievementIndex.Kill500EnemiesBazooka));  // 9
            RegisterReward(10, new RewardItemEnumCode("成就解锁！无处不在！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.Everywhere, SaveStorage.TreasureHuntData.Rewards.EverywhereCode, AchievementIndex.Everywhere));  // 10
            RegisterReward(11, new RewardItemEnumCode("成就解锁！矿井技艺！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.CreeperHat, SaveStorage.TreasureHuntData.Rewards.CreeperHatCode, AchievementIndex.CreeperHat)); // 11
            RegisterReward(12, new RewardItemEnumCode("成就解锁！钻石！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.LuckyExplorer, SaveStorage.TreasureHuntData.Rewards.LuckyExplorerCode, AchievementIndex.LuckyExplorer)); // 12
            RegisterReward(13, new RewardItemEnumCode("成就解锁！阻击兵！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.PistolSniper, SaveStorage.TreasureHuntData.Rewards.PistolSniperCode, AchievementIndex.PistolSniper)); // 13
            RegisterReward(14, new RewardItemEnumCode("成就解锁！虎之眼！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.EyeOfTheTiger, SaveStorage.TreasureHuntData.Rewards.EyeOfTheTigerCode, AchievementIndex.EyeOfTheTiger)); // 14
            RegisterReward(15, new RewardItemEnumCode("成就解锁！寻宝猎人！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.TreasureHunter, SaveStorage.TreasureHuntData.Rewards.TreasureHunterCode, AchievementIndex.TreasureHunter)); // 15
            RegisterReward(16, new RewardItemEnumCode("成就解锁！好吧那很高！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.High, SaveStorage.TreasureHuntData.Rewards.HighCode, AchievementIndex.High)); // 16
            RegisterReward(17, new RewardItemEnumCode("成就解锁！通关一般模式！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.EndNormal, SaveStorage.TreasureHuntData.Rewards.EndNormalCode, AchievementIndex.EndNormal)); // 17
            RegisterReward(18, new RewardItemEnumCode("成就解锁！通关困难模式！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.EndHardcore, SaveStorage.TreasureHuntData.Rewards.EndHardcoreCode, AchievementIndex.EndHardcore)); // 18
            RegisterReward(19, new RewardItemEnumCode("成就解锁！通关铁人模式！！！", Color.White, p, String.Empty, String.Empty, String.Empty, new Point(210, 142), SaveStorage.TreasureHuntData.Rewards.EndIronman, SaveStorage.TreasureHuntData.Rewards.EndIronmanCode, AchievementIndex.EndIronman)); // 19

            // The base class is initialized only after all twenty slots are registered.
            base.Initialize(a_screenManager, a_content);
        }

        /// <summary>
        /// When ProcessReward returns false, nothing is unlocked and nothing is saved; when it
        /// returns true, the unlock comes before the save.
        /// </summary>
        protected void GrantReward(int rewardIndex)
        {
            if (base.ProcessReward(rewardIndex))
            {
                GameServices.GetCoreService().UnlockAchievement(rewardIndex);
                SaveStorage.SaveProgression();
            }
        }

        /// <summary>
        /// The total kill count is checked on every call, but only the gun in the active slot is
        /// checked against its own threshold. For example, pistol kills count toward reward 6 only
        /// while the pistol is the active gun when this runs.
        /// </summary>
        public void CheckStatsRewards(TreasureHero hero)
        {
            // The comparison uses >=, so every later call that still meets the threshold goes
            // through GrantReward again.
            if (hero.KillCount() >= GameTuning.StartingGold)
            {
                GrantReward(5);
            }

            // The else-if chain allows at most one weapon reward per call, and a slot holding none
            // of these four gun kinds checks nothing.
            if (hero.ActiveGunSlot() == ItemKind.Pistol)
            {
                if (hero.PistolKills() >= GameTuning.UpgradeCostBase)
                {
                    GrantReward(6);
                }
            }
            else if (hero.ActiveGunSlot() == ItemKind.Shotgun)
            {
                if (hero.ShotgunKills() >= GameTuning.RepairCost)
                {
                    GrantReward(7);
                }
            }
            else if (hero.ActiveGunSlot() == ItemKind.MachineGun)
            {
                if (hero.MachineGunKills() >= GameTuning.SellCostBase)
                {
                    GrantReward(8);
                }
            }
            else if (hero.ActiveGunSlot() == ItemKind.Bazooka)
            {
                if (hero.BazookaKills() >= GameTuning.RentCost)
                {
                    GrantReward(9);
                }
            }
        }

        /// <summary>
        /// The caller supplies the value; a value equal to GameTuning.ScoreGoal already qualifies.
        /// </summary>
        public void CheckMilestoneReward1(int value)
        {
            if (value >= GameTuning.ScoreGoal)
            {
                GrantReward(1);
            }
        }

        /// <summary>
        /// Same pattern as above: slot 2 is granted when the value is at or above
        /// GameTuning.BronzeThreshold.
        /// </summary>
        public void CheckMilestoneReward2(int value)
        {
            if (value >= GameTuning.BronzeThreshold)
            {
                GrantReward(2);
            }
        }

        /// <summary>
        /// Slot 3 is granted when the value is at or above GameTuning.SilverThreshold.
        /// </summary>
        public void CheckMilestoneReward3(int value)
        {
            if (value >= GameTuning.SilverThreshold)
            {
                GrantReward(3);
            }
        }

        /// <summary>
        /// Slot 4 is granted when the value is at or above GameTuning.GoldThreshold.
        /// </summary>
        public void CheckMilestoneReward4(int value)
        {
            if (value >= GameTuning.GoldThreshold)
            {
                GrantReward(4);
            }
        }

        /// <summary>
        /// Slot 10 is granted when the value is at or above GameTuning.SpawnIntervalMs.
        /// </summary>
        public void CheckMilestoneReward10(int value)
        {
            if (value >= GameTuning.SpawnIntervalMs)
            {
                GrantReward(10);
            }
        }

        /// <summary>
        /// Unlike the threshold checks, this one needs an exact match: 26 grants slot 11, while 25
        /// or 27 grants nothing.
        /// </summary>
        public void CheckCreeperHatReward(int value)
        {
            if (value == 26)
            {
                GrantReward(11);
            }
        }

        /// <summary>
        /// These grant methods carry no condition of their own; the caller decides when each reward
        /// has been earned.
        /// </summary>
        public void GrantFirstAchievement()
        {
            this.GrantReward(0);
        }

        public void GrantTreasureHunterReward()
        {
            this.GrantReward(15);
        }

        public void GrantLuckyExplorerReward()
        {
            this.GrantReward(12);
        }

        public void GrantPistolSniperReward()
        {
            this.GrantReward(13);
        }

        public void GrantEyeOfTheTigerReward()
        {
            this.GrantReward(14);
        }

        /// <summary>
        /// Both conditions must hold: energy 0 with TileIndex 3 grants slot 16, while energy 0 with
        /// TileIndex 0 grants nothing.
        /// </summary>
        public void CheckHighJumpReward(TreasureHero hero)
        {
            if (hero.Energy() <= 0.0  && hero.TileIndex() > 0)
            {
                this.GrantReward(16);
            }
        }

        /// <summary>
        /// Normal, Hardcore and Ironman map to slots 17, 18 and 19; there is no default case, so
        /// any other difficulty grants nothing.
        /// </summary>
        public void GrantEndGameReward()
        {
            switch (SaveStorage.CurrentSave.Difficulty)
            {
                case EDifficulty.Normal:
                    {
                        this.GrantReward(17);
                        break;
                    }
                case EDifficulty.Hardcore:
                    {
                        this.GrantReward(18);
                        break;
                    }

                case EDifficulty.Ironman:
                    {
                        this.GrantReward(19);
                        break;
                    }
            }
        }

        /// <summary>
        /// Works only because each slot was registered at the same number as its AchievementIndex
        /// value.
        /// </summary>
        public void GrantRewardById(AchievementIndex kind)
        {
            GrantReward((int)kind);
        }
    }
}
