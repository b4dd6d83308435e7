/*
 * Bundles what a reward code needs: difficulty, key, seed, a compact timestamp split into date and
 * time parts, and references to the screen manager, item buffer and selected character.
 */
using Base;
using System;

public struct RewardCodeInfo
{
	public RewardCodeInfo(TreasureHunt.EDifficulty a_difficulty, String a_key, String a_seed, String a_timestamp, ScreenManager a_screenManager, ItemBuffer a_handleParent, EntryKind a_characterSelected)
	{
		Difficulty	  = a_difficulty;
		Key			  = a_key;
		Seed		  = a_seed;
		Timestamp		  = a_timestamp;
		Screen		  = a_screenManager;
		HandleParent	  = a_handleParent;
		CharacterSelected = a_characterSelected;
		Day		  = String.Empty;
		Month		  = String.Empty;
		Year		  = String.Empty;
		Hour		  = String.Empty;
		Minute		  = String.Empty;
		Second		  = String.Empty;

		this.ParseTimestamp(Timestamp);
	}

	private void ParseTimestamp(String a_timestamp)
	{
		// An empty timestamp leaves every part empty; any other needs at least 14 characters, four
		// for the year and two each for month, day, hour, minute and second, or Substring throws.
		if (a_timestamp != String.Empty)
		{
			Year = a_timestamp.Substring(0	, 4);
			Month = a_timestamp.Substring(4	, 2);
			Day = a_timestamp.Substring(6	, 2);
			Hour = a_timestamp.Substring(8	, 2);
			Minute = a_timestamp.Substring(10	, 2);
			Second = a_timestamp.Substring(12	, 2);
		}
	}

	/// <summary>
	/// Replaces Key with "T", seed, timestamp and difficulty code joined; as a struct method it
	/// changes only the instance it is called on.
	/// </summary>
	public void BuildKey()
	{
		Key = "T"
						+ Seed
						+ Timestamp
						+ DifficultyListControl.GetDifficultyCode(Difficulty);
	}

	public TreasureHunt.EDifficulty  Difficulty;
	public String					 Key;
	public String					 Seed;
	public String					 Timestamp;
	public ScreenManager		    Screen;
	public ItemBuffer				 HandleParent;
	public EntryKind				 CharacterSelected;

	public String Day;
	public String Month;
	public String Year;
	public String Hour;
	public String Minute;
	public String Second;
}
