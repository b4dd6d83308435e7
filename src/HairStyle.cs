/*
 * Stores an appearance as nine integers plus a group number, fills them from a seeded generator
 * and maps them to colours. Randomize draws indices 0 to 4 from ranges set by the group, then a
 * style into index 5, then colour indices 6 to 8 only where those earlier choices call for them.
 * The colour getters read the same indices back, so their thresholds have to stay in step with
 * Randomize.
 */
using System;
using Microsoft.Xna.Framework;
using PlatformBase;

public sealed class HairStyle
{
	/// <summary>
	/// colours needs at least nine entries; only the first nine are copied, and a_mask becomes the
	/// group that Randomize and PickStyle branch on.
	/// </summary>
	public HairStyle(int[] colours, int a_mask)
	{
		for (int i = 0; i < Values.Length; i++)
		{
			Values[i] = colours[i];
		}
		m_group = a_mask;
	}

	public HairStyle(HairStyle a_colours)
	{
		m_group = a_colours.m_group;
		for (int i = 0; i < Values.Length; i++)
		{
			Values[i] = a_colours.Values[i];
		}
	}

	public void Randomize(int seed, int limitIndex)
	{
		// The same seed repeats the same result, and every draw below comes from this one
		// generator, so reordering the draws changes what a given seed produces.
		Random random = new Random(seed + 10);
		if (m_group == 0)
		{
			Values[0] = random.Next(0, BaseCounts[0]);
			Values[1] = random.Next(0, BaseCounts[1]);
			Values[2] = random.Next(0, BaseCounts[2]);
			Values[3] = random.Next(0, BaseCounts[3]);
			Values[4] = random.Next(0, BaseCounts[4]);
		}
		else
		{
			// Non-zero groups draw past the base range: for index 2, group 0 gives 0 to 12 while
			// any other group gives 13 to 17.
			Values[0] = random.Next(0, ExtraCounts[0]) + BaseCounts[0];
			Values[1] = random.Next(0, ExtraCounts[1]) + BaseCounts[1];
			Values[2] = random.Next(0, ExtraCounts[2]) + BaseCounts[2];
			Values[3] = random.Next(0, ExtraCounts[3]) + BaseCounts[3];
			Values[4] = random.Next(0, ExtraCounts[4]) + BaseCounts[4];
		}
		if (limitIndex == 0)
		{
			PickStyle(random);
		}
		else
		{
			// With a limit index, half the outcomes (0 to 4 out of 0 to 9) take the style from the
			// tuning table, less 65 as ToStyleIndex does, and the rest fall back to PickStyle.
			int num = random.Next(0, 10);
			if (num < 5)
			{
				Values[5] = (int)GameTuning.genum61_0[limitIndex] - 65;
			}
			else
			{
				PickStyle(random);
			}
		}
		// A drawn 1 at indices 0 and 1 becomes 2; only group 0 can draw a 1 here, since other
		// groups start at 4.
		if (Values[0] == 1)
		{
			Values[0] = 2;
		}
		if (Values[1] == 1)
		{
			Values[1] = 2;
		}
		if (Values[1] != 0 && Values[1] != 4)
		{
			Values[7] = random.Next(0, SecondaryColors.Length);
		}
		else
		{
			Values[7] = 0;
		}
		if (Values[0] != 0 && Values[0] != 4)
		{
			Values[6] = random.Next(0, AccentColors.Length);
		}
		else
		{
			Values[6] = 0;
		}
		// Index 8 follows GetColor's ranges: styles up to 14 pick from PrimaryColors, 15 to 20
		// from SecondaryColors, and above 20 it stays 0 because GetColor returns White there.
		if (Values[5] > 20)
		{
			Values[8] = 0;
			return;
		}
		if (Values[5] <= 14)
		{
			Values[8] = random.Next(0, PrimaryColors.Length);
			return;
		}
		Values[8] = random.Next(0, SecondaryColors.Length);
	}

	private void PickStyle(Random random)
	{
		if (GetGroup() == 0)
		{
			// The upper bound is exclusive, so group 0 stops below the style index of
			// FirstLongHair and other groups stop below FirstHat.
			Values[5] = random.Next(0, HairStyle.ToStyleIndex(AppearanceLimit.FirstLongHair));
			return;
		}
		Values[5] = random.Next(0, HairStyle.ToStyleIndex(AppearanceLimit.FirstHat));
	}

	public Color GetColor()
	{
		if (Values[5] <= 14)
		{
			return HairStyle.PrimaryColors[Values[8]];
		}
		if (Values[5] <= 20)
		{
			return HairStyle.SecondaryColors[Values[8]];
		}
		return Color.White;
	}

	/// <summary>
	/// Index 0 is tinted through Values[7] and other indices defer to EncounterHelpers; both give
	/// White when index 1 is 0 or 4, matching where Randomize leaves Values[7] at 0.
	/// </summary>
	public Color GetSecondaryPartColor(int index)
	{
		if (Values[1] != 0 && Values[1] != 4)
		{
			if (index == 0)
			{
				return HairStyle.SecondaryColors[Values[7]];
			}
			return EncounterHelpers.GetColor(index);
		}
		return Color.White;
	}

	public Color GetAccentPartColor(int index)
	{
		if (Values[0] != 0 && Values[0] != 4)
		{
			if (index == 0)
			{
				return HairStyle.AccentColors[Values[6]];
			}
			return EncounterHelpers.GetColor(index);
		}
		return Color.White;
	}

	public static int ToStyleIndex(AppearanceLimit limit)
	{
		// Subtracting 65 maps a limit to a style index: an enum value of 80 gives 15, which equals
		// HatStartIndex and is hat index 0 under ToHatIndex.
		return (int)limit - 65;
	}

	public static int ToHatIndex(AppearanceLimit limit)
	{
		return (int)limit - 80;
	}

	public int GetGroup()
	{
		return m_group;
	}

	public void SetGroup(int group)
	{
		m_group = group;
	}

	public int[] Values = new int[9];

	private int m_group;

	/// <summary>
	/// Kept parallel to SecondaryColors by position; InventoryItem.GetLabel looks these up with the
	/// same index 8 value.
	/// </summary>
	public static string[] ColorNames = new string[]
	{
		"白色",
		"桔色",
		"蓝色",
		"棕色",
		"灰色",
		"桃红色",
		"红色",
		"黄金",
		"南瓜",
		"杏仁",
		"绿色",
		"黄色",
		"卡其色",
		"黑色"
	};

	public static string[] StyleNames = new string[]
	{
		"BareLegs",
		"深黑裤子",
		"浅色裤子",
		"中等裤子",
		"女士腿",
		"女士长袜",
		"女式紧身裤",
		"光上身",
		"深色上衣",
		"浅色上衣",
		"中等上衣",
		"女士皮肤",
		"女式紧身裤",
		"茄克",
		"破旧的",
		"Winnin",
		"口哨",
		"咧嘴笑",
		"宽阔的",
		"肥胖",
		"火枪手",
		"直率",
		"吸血鬼",
		"凝灰岩",
		"雪茄",
		"残暴",
		"山羊胡",
		"可爱",
		"撅嘴",
		"红嘴唇",
		"穆什",
		"shout",
		"拳击手",
		"肥胖",
		"水管工",
		"大",
		"小丑",
		"钩状的",
		"大",
		"达利",
		"猪",
		"象少女的",
		"矮个子",
		"聆听",
		"脸红的",
		"钻石",
		"雀斑",
		"询问者",
		"刀片",
		"困倦的",
		"红色阴影",
		"艾尔维斯",
		"惊奇",
		"小",
		"盗贼",
		"老鹰",
		"简单",
		"重型",
		"亚洲",
		"长眉毛",
		"Closed Blue",
		"爱嬉戏的",
		"太阳阴影",
		"星星阴影",
		"宝来坞",
		"爆炸头",
		"维加斯",
		"胭脂鱼",
		"短而四面张开的发式",
		"摇滚歌手",
		"科学家",
		"曼加",
		"流行乐",
		"莫霍克",
		"平顶",
		"60年代",
		"马尾",
		"猪尾",
		"公主",
		"面包",
		"棒球",
		"面具",
		"厨师",
		"运动",
		"潜水装备",
		"宽边帽",
		"纸板",
		"印第安酋长",
		"头骨",
		"巴拉克拉法帽",
		"世仇",
		"爬行者",
		"圆顶礼帽",
		"独裁者",
		"冒险",
		"精灵",
		"防毒面具",
		"骑士",
		"军队",
		"秃顶"
	};

	public static Color[] PrimaryColors = new Color[]
	{
		Color.White,
		Color.SlateGray,
		Color.CornflowerBlue,
		Color.Green,
		Color.HotPink,
		new Color(125, 50, 180),
		Color.Yellow,
		new Color(247, 148, 29),
		Color.SandyBrown,
		new Color(109, 58, 11),
		new Color(45, 40, 40)
	};

	public static Color[] SecondaryColors = new Color[]
	{
		Color.White,
		new Color(247, 148, 29),
		Color.CornflowerBlue,
		Color.SaddleBrown,
		Color.SlateGray,
		Color.HotPink,
		Color.DarkRed,
		Color.DarkGoldenrod,
		Color.OrangeRed,
		Color.BlanchedAlmond,
		Color.Green,
		Color.Yellow,
		Color.Khaki,
		new Color(45, 40, 40)
	};

	public static Color[] AccentColors = new Color[]
	{
		Color.White,
		Color.CadetBlue,
		Color.SaddleBrown,
		Color.SlateGray,
		Color.OrangeRed,
		Color.Yellow,
		Color.Green,
		Color.HotPink,
		new Color(120, 115, 70),
		new Color(45, 40, 40)
	};


	public static int HatStartIndex =15;

    /// <summary>
    /// Static initializers run in text order, so these tables must stay below the colour arrays
    /// whose lengths they read. Randomize uses entries 0 to 4 as range sizes.
    /// </summary>
    public static int[] BaseCounts = new int[]
	{
		4,
		4,
		13,
		9,
		11,
		35,
		HairStyle.AccentColors.Length,
		HairStyle.SecondaryColors.Length,
		HairStyle.PrimaryColors.Length
	};

	public static int[] ExtraCounts = new int[]
	{
		3,
		3,
		5,
		6,
		7,
		35,
		HairStyle.AccentColors.Length,
		HairStyle.SecondaryColors.Length,
		HairStyle.PrimaryColors.Length
	};

	/// <summary>
	/// GetLabel turns index 8 into one of these member names for wigs, the same index GetColor uses
	/// in PrimaryColors; Count equals that table's 11 entries.
	/// </summary>
	public enum HairColor
	{
		White = 0,
		Gray = 1,
		Blue = 2,
		Green = 3,
		HotPink = 4,
		Indigo = 5,
		Blond = 6,
		Orange = 7,
		Brown = 8,
		Dark = 9,
		Black = 10,
		Count = 11
	}
}
