/*
 * A reward item whose code is the current save's seed hashed with an achievement index as salt, so
 * a given save and index always yield the same code.
 */
using Base;
using BaseDataTypes;
using PlatformBase;
using Microsoft.Xna.Framework;
using System;

public sealed class RewardItemEnumCode : RewardItemBoolCode
{
	public RewardItemEnumCode(String a_name, Color a_color, Point a_size, String a_class, String a_subclass,
		String a_instance, Point a_position, BoolClass a_boolFlagVariable, IntClass a_intFlagVariable, AchievementIndex a_kills)
		: base(a_name, a_color, a_size, a_class, a_subclass, a_instance, a_position, a_boolFlagVariable, a_intFlagVariable)
	{
		codeKind = a_kills;
	}

	public override int GenerateCode()
	{
		return GameTuning.HashWithSalt(SaveStorage.CurrentSave.Seed, (Int32)codeKind);
	}

	private AchievementIndex codeKind;
}
