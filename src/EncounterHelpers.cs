/*
 * Game-rule helpers. A hair style's values name a character, either from a table of exact matches
 * or by repeatable random picks from word lists. Tick values are placed as points around a centre
 * and kept inside their cell. A drawable can be drawn once with another texture and tint, and
 * weapon stats become gem bonus multipliers. The methods share only the static tables and Period.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

public static class EncounterHelpers
{
	/// <summary>
	/// Row i pairs with the name at index i of specialNames. TryGetSpecialName compares each row's
	/// five entries, after fixed offsets, with five HairStyle values.
	/// </summary>
	private static int[][] specialNameKeys = new int[][]
	{
		new int[]
		{
			9,
			66,
			53,
			32,
			21
		},
		new int[]
		{
			8,
			70,
			47,
			38,
			14
		},
		new int[]
		{
			9,
			71,
			51,
			32,
			24
		},
		new int[]
		{
			6,
			74,
			48,
			32,
			15
		},
		new int[]
		{
			6,
			68,
			56,
			32,
			15
		},
		new int[]
		{
			6,
			66,
			49,
			38,
			26
		},
		new int[]
		{
			7,
			72,
			52,
			38,
			16
		},
		new int[]
		{
			9,
			66,
			53,
			32,
			22
		},
		new int[]
		{
			10,
			69,
			51,
			32,
			23
		},
		new int[]
		{
			7,
			66,
			53,
			38,
			26
		},
		new int[]
		{
			10,
			67,
			54,
			39,
			20
		},
		new int[]
		{
			10,
			68,
			48,
			32,
			21
		},
		new int[]
		{
			0,
			66,
			49,
			38,
			24
		}
	};

	private static string[] specialNames = new string[]
	{
		"Bidus",
		"鲁度特斯",
		"德泽",
		"Pogoflow",
		"桑戈库",
		"约翰尼",
		"泰山",
		"爱德华",
		"艾尔维斯",
		"丢弃",
		"佐罗",
		"尼奥",
		"汉尼巴尔"
	};

	/// <summary>
	/// Shared by GetBonusMultiplier: grade modulo Period picks the gem, and grade divided by Period
	/// sets the strength.
	/// </summary>
	public static int Period = 5;

	/// <summary>
	/// Scans the rows in order and returns the first match. Entry 0 is compared as is with
	/// Values[8], and entries 1 to 4, minus 65, 47, 32 and 14, with Values[5], [4], [3] and [2].
	/// With no match, name is left unchanged and false is returned.
	/// </summary>
	private static bool TryGetSpecialName(HairStyle hairStyle, ref string name)
	{
		for (int i = 0; i < EncounterHelpers.specialNameKeys.Length; i++)
		{
			if (hairStyle.Values[8] == EncounterHelpers.specialNameKeys[i][0] && hairStyle.Values[5] == EncounterHelpers.specialNameKeys[i][1] - 65 && hairStyle.Values[4] == EncounterHelpers.specialNameKeys[i][2] - 47 && hairStyle.Values[3] == EncounterHelpers.specialNameKeys[i][3] - 32 && hairStyle.Values[2] == EncounterHelpers.specialNameKeys[i][4] - 14)
			{
				name = EncounterHelpers.specialNames[i];
				return true;
			}
		}
		return false;
	}

	public static string GenerateName(HairStyle hairStyle)
	{
		string text = string.Empty;
		if (EncounterHelpers.TryGetSpecialName(hairStyle, ref text))
		{
			return text;
		}
		// Each value gets its own decimal place. For example, Values[2], [3], [4], [5] and [8] of
		// 1, 2, 3, 4 and 5 give 1+20+300+4000+50000 = 54321. Values of 10 or more spill into the
		// next place, so different styles can share a seed.
		int seed = hairStyle.Values[2] + hairStyle.Values[3] * 10 + hairStyle.Values[4] * 100 + hairStyle.Values[5] * 1000 + hairStyle.Values[8] * 10000;
		// Seeds of seed, 5x and 25x give three separate sequences for the three picks, and the
		// same hair style yields the same name on a given runtime.
		Random random = new Random(seed);
		Random random2 = new Random(seed * 5);
		Random random3 = new Random(seed * 25);
		string firstPart;
		string middlePart;
		string lastPart;
		// Group 0 draws from one set of three lists, and any other group from a second set.
		if (hairStyle.GetGroup() == 0)
		{
			firstPart = GameTuning.FirstNames[random.Next(0, GameTuning.FirstNames.Length)];
			middlePart = GameTuning.AdjectiveWords[random2.Next(0, GameTuning.AdjectiveWords.Length)];
			lastPart = GameTuning.NounWords[random3.Next(0, GameTuning.NounWords.Length)];
		}
		else
		{
			firstPart = GameTuning.GirlNames[random.Next(0, GameTuning.GirlNames.Length)];
			middlePart = GameTuning.ModifierWords[random2.Next(0, GameTuning.ModifierWords.Length)];
			lastPart = GameTuning.SuffixWords[random3.Next(0, GameTuning.SuffixWords.Length)];
		}
		// Only the first part is followed by a space; the middle and last parts are joined
		// directly.
		return firstPart + " " + middlePart + lastPart;
	}

	/// <summary>
	/// Returns the entry one past index, so index must be at most the table length minus 2.
	/// </summary>
	public static UpgradeStats GetEntryAfter(int index)
	{
		index++;
		return GameTuning.UpgradeTable[index];
	}

	public static Color GetColor(int index)
	{
		return GameTuning.AccentPalette[index];
	}

	/// <summary>
	/// Uses one fraction of the value range both as the angle around the circle and as the share of
	/// the cell diagonal, then clamps the point into the cell.
	/// </summary>
	public static void PlaceOnCircle(ref TileCell tileCell, int column, int row, Vector2 center, out Vector2 result)
	{
		result = new Vector2(center.X, center.Y);
		float fraction = (float)(tileCell.GetTick() - CaveBankManager.minCellValue + 1) / (float)CaveBankManager.cellValueRange;
		double angle = 6.2831853071795862 * (double)fraction;
		// For cost kinds up to 7, the angle snaps to two directions: a fraction below 0.5 points
		// along +X, otherwise along +Y. For example, fraction 0.25 gives angle 0 and a radius of a
		// quarter of DiagonalLength.
		if ((int)CaveBankManager.costKinds[(int)tileCell.GetStratum()] <= 7)
		{
			if ((double)fraction < 0.5)
			{
				angle = 0.0;
			}
			else
			{
				angle = 1.5707963267948966;
			}
		}
		double radius = (double)CellGrid.DiagonalLength * (double)fraction;
		result = center + new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
		EncounterHelpers.ClampToCell(column, row, ref result);
		// If clamping pulled the point back within one pixel of the centre, the opposite direction
		// is tried once and clamped again.
		if ((result - center).Length() < 1f)
		{
			angle += 3.1415926535897931;
			result = center + new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			EncounterHelpers.ClampToCell(column, row, ref result);
		}
	}

	/// <summary>
	/// Converts column and row to the pixel corner of their cell, then clamps position into that
	/// cell, edges included.
	/// </summary>
	public static void ClampToCell(int column, int row, ref Vector2 position)
	{
		Microsoft.Xna.Framework.Point rectTile = CellGrid.ToCellIndex(new Microsoft.Xna.Framework.Point(column * CaveBankManager.roomWidth, row * CaveBankManager.roomWidth));
		Microsoft.Xna.Framework.Point point = CellGrid.ToCellOrigin(rectTile);
		if ((float)point.X > position.X)
		{
			position.X = (float)point.X;
		}
		else if (position.X > (float)(point.X + CellGrid.CellWidth))
		{
			position.X = (float)(point.X + CellGrid.CellWidth);
		}
		// The early return skips the upper Y check, which cannot apply once Y has been raised to
		// the top edge.
		if ((float)point.Y > position.Y)
		{
			position.Y = (float)point.Y;
			return;
		}
		if (position.Y > (float)(point.Y + CellGrid.CellHeight))
		{
			position.Y = (float)(point.Y + CellGrid.CellHeight);
		}
	}

	/// <summary>
	/// Swaps the drawable's texture and tint for the appearance's, runs draw, then restores both,
	/// so the change lasts only for this call.
	/// </summary>
	public static void DrawWithTemporaryAppearance(Base.Drawable drawable, TintedObject appearance, DrawHandler draw, SpriteBatch spriteBatch, Base.DisplayWindow displayWindow)
	{
		Texture2D pictureTex = drawable.PictureTex;
		Color tintColor = drawable.TintColor;
		drawable.PictureTex = appearance.GetTexture();
		drawable.TintColor = appearance.GetTint();
		draw(spriteBatch, displayWindow);
		drawable.PictureTex = pictureTex;
		drawable.TintColor = tintColor;
	}

	/// <summary>
	/// Lowers the tier by one on each call, except when the tier equals GameTuning.RandomSeed,
	/// where it stays.
	/// </summary>
	public static void ConsumeClip(IBuildable buildable)
	{
		int tier = buildable.GetTier();
		if (tier != GameTuning.RandomSeed)
		{
			buildable.SetTier(tier - 1);
		}
	}

	/// <summary>
	/// Applies only when grade modulo Period equals the gem's enum value. The factor is grade
	/// divided by Period plus 1, negated when positive is false, times roll times Padding/10000.
	/// For example, with Period 5, grade 7 matches the gem whose value is 2, the factor is 7/5+1 =
	/// 2, and the result is 1 + 2*roll*Padding/10000.
	/// </summary>
	public static float GetBonusMultiplier(GemType gemType, WeaponStats weaponStats, bool positive)
	{
		if ((int)(weaponStats.grade % EncounterHelpers.Period) == (int)gemType)
		{
			float factor = (float)(weaponStats.grade / EncounterHelpers.Period + 1);
			factor = (positive ? factor : (-factor));
			return 1f + factor * ((float)weaponStats.roll / (1000f / (GameTuning.Padding / 10f)));
		}
		return 1f;
	}

	/// <summary>
	/// Garnet and Peridot pass false, so a match lowers the multiplier below 1 for a positive roll.
	/// </summary>
	public static float GetGarnetBonus(WeaponStats weaponStats)
	{
		return EncounterHelpers.GetBonusMultiplier(GemType.Garnet, weaponStats, false);
	}

	public static float GetAmethystBonus(WeaponStats weaponStats)
	{
		return EncounterHelpers.GetBonusMultiplier(GemType.Amethyst, weaponStats, true);
	}

	public static float GetOnyxBonus(WeaponStats weaponStats)
	{
		return EncounterHelpers.GetBonusMultiplier(GemType.Onyx, weaponStats, true);
	}

	public static float GetTurquoiseBonus(WeaponStats weaponStats)
	{
		return EncounterHelpers.GetBonusMultiplier(GemType.Turquoise, weaponStats, true);
	}

	public static float GetPeridotBonus(WeaponStats weaponStats)
	{
		return EncounterHelpers.GetBonusMultiplier(GemType.Peridot, weaponStats, false);
	}

	/// <summary>
	/// Assumes 30 frames per second: 45 frames gives 1.5 seconds.
	/// </summary>
	public static float FramesToSeconds(float frames)
	{
		return frames / 30f;
	}
}
