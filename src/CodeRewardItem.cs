/*
 * Reward item whose integer code is computed from the shared seed text and the achievement kind
 * given at construction; all other data passes straight to the base reward item.
 */
using System;
using Base;
using BaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using TreasureHunt;

public sealed class CodeRewardItem : RewardItemIntCode
{
    private AchievementIndex codeKind_m;

    public CodeRewardItem(string a_header, Color a_headerColor, Point a_gridSize, 
        string a_gridContentID, string a_rewardId, string a_descriptionFile, Point a_headerGridCellOffset,
        IntClass a_currentScore, int a_requiredScore, IntClass parZScore, AchievementIndex a_codeKind)
        : base(a_header, a_headerColor, a_gridSize, a_gridContentID, a_rewardId, a_descriptionFile, a_headerGridCellOffset,
        a_currentScore, a_requiredScore, parZScore)
    {
        codeKind_m = a_codeKind;
    }

    /// <summary>
    /// The result depends on GameTuning.SeedText and the numeric value of codeKind_m, so choosing a
    /// difficulty, which replaces the seed, changes the code for every kind.
    /// </summary>
    public override int GenerateCode()
    {
        return GameTuning.HashWithSalt(GameTuning.SeedText, (Int32)codeKind_m);
    }
}
