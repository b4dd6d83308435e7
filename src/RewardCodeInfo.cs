using Base;
using System;

public struct RewardCodeInfo
{
	public RewardCodeInfo(TreasureHunt.EDifficulty a_difficulty, String a_key, String a_seed, String a_code, ScreenManager a_screenManager, ItemBuffer a_handleParent, EntryKind a_characterSelected)
	{
		Difficulty	  = a_difficulty;
		Key			  = a_key;
		Seed		  = a_seed;
		RawCode		  = a_code;
		Screen		  = a_screenManager;
		HandleParent	  = a_handleParent;
		CharacterSelected = a_characterSelected;
		CodePart3		  = String.Empty;
		CodePart2		  = String.Empty;
		CodePart1		  = String.Empty;
		CodePart4		  = String.Empty;
		CodePart5		  = String.Empty;
		CodePart6		  = String.Empty;

		this.ParseCode(RawCode);
	}

	private void ParseCode(String a_code)
	{
		if (a_code != String.Empty)
		{
			CodePart1 = a_code.Substring(0	, 4);
			CodePart2 = a_code.Substring(4	, 2);
			CodePart3 = a_code.Substring(6	, 2);
			CodePart4 = a_code.Substring(8	, 2);
			CodePart5 = a_code.Substring(10	, 2);
			CodePart6 = a_code.Substring(12	, 2);
		}
	}

	public void BuildKey()
	{
		Key = "T"
						+ Seed
						+ RawCode
						+ DifficultyListControl.GetDifficultyCode(Difficulty);
	}

	public TreasureHunt.EDifficulty  Difficulty;
	public String					 Key;
	public String					 Seed;
	public String					 RawCode;
	public ScreenManager		    Screen;
	public ItemBuffer				 HandleParent;
	public EntryKind				 CharacterSelected;

	public String CodePart3;
	public String CodePart2;
	public String CodePart1;
	public String CodePart4;
	public String CodePart5;
	public String CodePart6;
}
