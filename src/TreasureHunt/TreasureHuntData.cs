/*
 * Holds per-player settings and achievement progress: a difficulty, an options record with a
 * volume state and a positional key-binding array, and a rewards record whose achievement entries
 * pair a flag (MyBool) with a counter (MyInt). ResetGameAndGamerParams restores defaults by
 * setting the difficulty, rebuilding options through InitOptionsParams and clearing each listed
 * flag and counter. ResetAchie and GetAchieCode take a plain int, cast it to AchievementIndex and
 * map it to one flag/counter pair, so callers address achievements by number.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using System.Globalization;
using System.Threading;

namespace TreasureHunt
{
    public class TreasureHuntData
    {
        /// <summary>
        /// Holds the enum's zero value until ResetGameAndGamerParams sets it to Normal.
        /// </summary>
        public EDifficulty EDifficulty;
        /// <summary>
        /// Created with the instance so the reset and lookup methods can write into its members
        /// directly; the reset methods change members of this object and never replace it.
        /// </summary>
        public BBRewards Rewards = new BBRewards();
        public BBFlopwards Flopwards = new BBFlopwards();
        /// <summary>
        /// InitOptionsParams keeps this object but swaps its KeyboardConfiguration array, so
        /// FullScreen and IncludesTutorialAtStart survive a reset unchanged.
        /// </summary>
        public BBOptions Options = new BBOptions();

        /// <summary>
        /// Only field initializers run here, so Volume and the key array keep the BBOptions
        /// defaults until InitOptionsParams is called.
        /// </summary>
        public TreasureHuntData()
        {
        }

        /// <summary>
        /// Sets volume on and installs a fresh 25-entry binding array, then adjusts three slots by
        /// culture; calling it again discards any bindings the player changed.
        /// </summary>
        public void InitOptionsParams()
        {
            this.Options.Volume = VolumeStates.On;            
            // A new array is assigned, so code still holding the old array keeps the old bindings.
            // Slots are by index, and D, Escape, R, S and Enter each fill more than one slot.
            this.Options.KeyboardConfiguration = new Keys[] { Keys.W, Keys.S, Keys.A, Keys.D, Keys.Space, Keys.Q, Keys.F, Keys.E, Keys.D, Keys.LeftControl, Keys.R, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.Tab, Keys.Escape, Keys.Escape ,Keys.D , Keys.Enter, Keys.C , Keys.R , Keys.S, Keys.H, Keys.P};

            // The culture is read from the calling thread at call time, and only the exact name
            // "fr-FR" matches, so "fr-CA" or "fr-BE" keep the W/A/Q bindings.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            if (ci.Name == "fr-FR")
            {
                // With this branch slot 0 becomes Z, slot 2 becomes Q and slot 5 becomes A; these
                // are the keys that sit where W, A and Q sit when an AZERTY layout is used, while
                // slots 1 and 3 stay S and D.
                this.Options.KeyboardConfiguration[0] = Keys.Z;
                this.Options.KeyboardConfiguration[2] = Keys.Q;
                this.Options.KeyboardConfiguration[5] = Keys.A;
            }
        }


        /// <summary>
        /// Order: difficulty, then options (volume on, bindings rebuilt, culture checked again),
        /// then all 20 achievement pairs cleared. Flopwards, FullScreen and IncludesTutorialAtStart
        /// are not touched.
        /// </summary>
        public void ResetGameAndGamerParams()
        {
            this.EDifficulty = EDifficulty.Normal;
            this.InitOptionsParams();
            // Each achievement is reset as a pair, flag to false and counter to 0; the pairs match
            // those in ResetAchie, so this block has the same effect as calling ResetAchie for
            // every index.
            this.Rewards.LeroyJenkins.MyBool = false;
            this.Rewards.LeroyJenkinsCode.MyInt = 0;
            this.Rewards.GetRich1000000.MyBool = false;
            this.Rewards.GetRichMetal250000.MyBool = false;
            this.Rewards.GetRichGem500000.MyBool = false;
            this.Rewards.GetRichWeapon250000.MyBool = false;
            // These four counters are the ones ResetAchie and GetAchieCode pair with the four
            // GetRich flags cleared just above, e.g. GetRich1000000 goes with GetRich100000Code.
            this.Rewards.GetRich100000Code.MyInt = 0;
            this.Rewards.GetRichMetal30000Code.MyInt = 0;
            this.Rewards.GetRichGem20000Code.MyInt = 0;
            this.Rewards.GetRichWeapon10000Code.MyInt = 0;
            this.Rewards.Kill2000Enemies.MyBool = false;
            this.Rewards.Kill500EnemiesPistol.MyBool = false;
            this.Rewards.Kill500EnemiesShotgun.MyBool = false;
            this.Rewards.Kill500EnemiesMachinegun.MyBool = false;
            this.Rewards.Kill500EnemiesBazooka.MyBool = false;
            // Same pairing pattern: Kill2000Enemies goes with Kill500EnemiesCode, and each
            // Kill500Enemies weapon flag goes with its Kill100Enemies counter.
            this.Rewards.Kill500EnemiesCode.MyInt = 0;
            this.Rewards.Kill100EnemiesPistolCode.MyInt = 0;
            this.Rewards.Kill100EnemiesShotgunCode.MyInt = 0;
            this.Rewards.Kill100EnemiesMachinegunCode.MyInt = 0;
            this.Rewards.Kill100EnemiesBazookaCode.MyInt = 0;
            this.Rewards.Everywhere.MyBool = false;
            this.Rewards.EverywhereCode.MyInt = 0;
            this.Rewards.CreeperHat.MyBool = false;
            this.Rewards.CreeperHatCode.MyInt = 0;
            this.Rewards.LuckyExplorer.MyBool = false;
            this.Rewards.LuckyExplorerCode.MyInt = 0;
            this.Rewards.PistolSniper.MyBool = false;
            this.Rewards.PistolSniperCode.MyInt = 0;
            this.Rewards.EyeOfTheTiger.MyBool = false;
            this.Rewards.EyeOfTheTigerCode.MyInt = 0;
            this.Rewards.TreasureHunter.MyBool = false;
            this.Rewards.TreasureHunterCode.MyInt = 0;
            this.Rewards.High.MyBool = false;
            this.Rewards.HighCode.MyInt = 0;
            this.Rewards.EndNormal.MyBool = false;
            this.Rewards.EndNormalCode.MyInt = 0;
            this.Rewards.EndHardcore.MyBool = false;
            this.Rewards.EndHardcoreCode.MyInt = 0;
            this.Rewards.EndIronman.MyBool = false;
            this.Rewards.EndIronmanCode.MyInt = 0;
            
        }
        /// <summary>
        /// The int is cast without a range check; a value with no matching case, such as -1, falls
        /// to default and changes nothing. Passing the index of High, for example, clears the High
        /// flag and sets HighCode to 0.
        /// </summary>
        public void ResetAchie(int a_index)
        {
            switch ((AchievementIndex)a_index)
            {
                case AchievementIndex.LeroyJenkins: this.Rewards.LeroyJenkins.MyBool = false; this.Rewards.LeroyJenkinsCode.MyInt = 0; break;
                case AchievementIndex.GetRich1000000: this.Rewards.GetRich1000000.MyBool = false; this.Rewards.GetRich100000Code.MyInt = 0; break;
                case AchievementIndex.GetRichMetal250000: this.Rewards.GetRichMetal250000.MyBool = false; this.Rewards.GetRichMetal30000Code.MyInt = 0; break;
                case AchievementIndex.GetRichGem500000: this.Rewards.GetRichGem500000.MyBool = false; this.Rewards.GetRichGem20000Code.MyInt = 0; break;
                case AchievementIndex.GetRichWeapon250000: this.Rewards.GetRichWeapon250000.MyBool = false; this.Rewards.GetRichWeapon10000Code.MyInt = 0; break;
                case AchievementIndex.Kill2000Enemies: this.Rewards.Kill2000Enemies.MyBool = false; this.Rewards.Kill500EnemiesCode.MyInt = 0; break;
                case AchievementIndex.Kill500EnemiesPistol: this.Rewards.Kill500EnemiesPistol.MyBool = false; this.Rewards.Kill100EnemiesPistolCode.MyInt = 0; break;
                case AchievementIndex.Kill500EnemiesShotgun: this.Rewards.Kill500EnemiesShotgun.MyBool = false; this.Rewards.Kill100EnemiesShotgunCode.MyInt = 0; break;
                case AchievementIndex.Kill500EnemiesMachinegun: this.Rewards.Kill500EnemiesMachinegun.MyBool = false; this.Rewards.Kill100EnemiesMachinegunCode.MyInt = 0; break;
                case AchievementIndex.Kill500EnemiesBazooka: this.Rewards.Kill500EnemiesBazooka.MyBool = false; this.Rewards.Kill100EnemiesBazookaCode.MyInt = 0; break;
                case AchievementIndex.Everywhere: this.Rewards.Everywhere.MyBool = false; this.Rewards.EverywhereCode.MyInt = 0; break;
                case AchievementIndex.CreeperHat: this.Rewards.CreeperHat.MyBool = false; this.Rewards.CreeperHatCode.MyInt = 0; break;
                case AchievementIndex.LuckyExplorer: this.Rewards.LuckyExplorer.MyBool = false; this.Rewards.LuckyExplorerCode.MyInt = 0; break;
                case AchievementIndex.PistolSniper: this.Rewards.PistolSniper.MyBool = false; this.Rewards.PistolSniperCode.MyInt = 0; break;
                case AchievementIndex.EyeOfTheTiger: this.Rewards.EyeOfTheTiger.MyBool = false; this.Rewards.EyeOfTheTigerCode.MyInt = 0; break;
                case AchievementIndex.TreasureHunter: this.Rewards.TreasureHunter.MyBool = false; this.Rewards.TreasureHunterCode.MyInt = 0; break;
                case AchievementIndex.High: this.Rewards.High.MyBool = false; this.Rewards.HighCode.MyInt = 0; break;
                case AchievementIndex.EndNormal: this.Rewards.EndNormal.MyBool = false; this.Rewards.EndNormalCode.MyInt = 0; break;
                case AchievementIndex.EndHardcore: this.Rewards.EndHardcore.MyBool = false; this.Rewards.EndHardcoreCode.MyInt = 0; break;
                case AchievementIndex.EndIronman: this.Rewards.EndIronman.MyBool = false; this.Rewards.EndIronmanCode.MyInt = 0; break; 
                default: break;
            }
        }

        /// <summary>
        /// Returns only the counter half of the pair, never the flag.
        /// </summary>
        public int GetAchieCode(int a_index)
        {
            switch ((AchievementIndex)a_index)
            {
                case AchievementIndex.LeroyJenkins: return this.Rewards.LeroyJenkinsCode.MyInt;
                case AchievementIndex.GetRich1000000: return this.Rewards.GetRich100000Code.MyInt;
                case AchievementIndex.GetRichMetal250000: return  this.Rewards.GetRichMetal30000Code.MyInt;
                case AchievementIndex.GetRichGem500000: return  this.Rewards.GetRichGem20000Code.MyInt;
                case AchievementIndex.GetRichWeapon250000: return  this.Rewards.GetRichWeapon10000Code.MyInt;
                case AchievementIndex.Kill2000Enemies: return  this.Rewards.Kill500EnemiesCode.MyInt;
                case AchievementIndex.Kill500EnemiesPistol: return  this.Rewards.Kill100EnemiesPistolCode.MyInt;
                case AchievementIndex.Kill500EnemiesShotgun: return  this.Rewards.Kill100EnemiesShotgunCode.MyInt;
                case AchievementIndex.Kill500EnemiesMachinegun: return  this.Rewards.Kill100EnemiesMachinegunCode.MyInt;
                case AchievementIndex.Kill500EnemiesBazooka: return  this.Rewards.Kill100EnemiesBazookaCode.MyInt;
                case AchievementIndex.Everywhere: return  this.Rewards.EverywhereCode.MyInt;
                case AchievementIndex.CreeperHat: return  this.Rewards.CreeperHatCode.MyInt;
                case AchievementIndex.LuckyExplorer: return  this.Rewards.LuckyExplorerCode.MyInt;
                case AchievementIndex.PistolSniper: return  this.Rewards.PistolSniperCode.MyInt;
                case AchievementIndex.EyeOfTheTiger: return  this.Rewards.EyeOfTheTigerCode.MyInt;
                case AchievementIndex.TreasureHunter: return  this.Rewards.TreasureHunterCode.MyInt;
                case AchievementIndex.High: return  this.Rewards.HighCode.MyInt;
                case AchievementIndex.EndNormal: return  this.Rewards.EndNormalCode.MyInt;
                case AchievementIndex.EndHardcore: return  this.Rewards.EndHardcoreCode.MyInt;
                case AchievementIndex.EndIronman: return  this.Rewards.EndIronmanCode.MyInt; 
                // An unknown index yields 0, the same value as a freshly reset counter, so a
                // caller cannot tell the two apart from the result.
                default: return 0;
            }
        }
    }

    /// <summary>
    /// Options record: defaults apply only until InitOptionsParams replaces the volume and
    /// bindings.
    /// </summary>
    public class BBOptions
    {
        public VolumeStates Volume;
        public bool FullScreen;
        /// <summary>
        /// Same 25-slot length as the array built in InitOptionsParams; slot 4 and slots 8, 10 and
        /// 15 to 24 hold the same keys in both, while slots 0–3, 5–7, 9 and 11–14 differ (arrows
        /// here versus W/S/A/D there).
        /// </summary>
        public Keys[] KeyboardConfiguration = new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Space, Keys.Enter, Keys.M, Keys.I, Keys.D, Keys.LeftAlt, Keys.R, Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.Tab, Keys.Escape, Keys.Escape, Keys.D, Keys.Enter, Keys.C, Keys.R, Keys.S, Keys.H, Keys.P };
        /// <summary>
        /// Starts true, and neither reset method here sets it back.
        /// </summary>
        public bool IncludesTutorialAtStart = true;
    }
}
