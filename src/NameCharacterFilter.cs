using Base;
using CommunityExpressNS.BigPicture;

// The game's link to Steam (CommunityExpress): achievements, highscore leaderboards, stats, the Big Picture
// gamepad text input for the world name, and the filter of the characters a world name may hold.
public sealed class NameCharacterFilter
{
    // Sends the unlock of an achievement (AchievementIndex) to Steam.
    public void UnlockAchievement(int a_achievementIndex)
    {
        // The Steam achievement name is the AchievementIndex member name, so renaming a member
        // changes which achievement is unlocked.
        CommunityExpressNS.CommunityExpress.Instance.UnlockAchievement(((AchievementIndex)a_achievementIndex).ToString());
    }

    // Submits the score (the clone count) of the finished world to the leaderboard of its difficulty.
    public void UploadScore(int a_score)
    {
        int minutes;
        int seconds;
        Time.Get(out minutes, out seconds);
        // The duration is sent in whole seconds, e.g. 2 minutes 5 seconds become 60 * 2 + 5 = 125.
        // The current save's seed goes along with the score.
        CommunityExpressNS.CommunityExpress.Instance.UploadLeaderboardScore(GetLeaderboardName((GameDifficulty)SaveStorage.CurrentSave.Difficulty), a_score, 60 * minutes + seconds, SaveStorage.CurrentSave.Seed);
    }

    // Fetches the best scores of a difficulty from Steam.
    public Highscores2.Highscore[] DownloadHighscores(GameMode a_mode, GameDifficulty a_difficulty)
    {
        string leaderboard = GetLeaderboardName(a_difficulty);
        CommunityExpress.LeaderboardEntry[] entries = CommunityExpressNS.CommunityExpress.Instance.DownloadLeaderboardScores(leaderboard, Highscores2.Storage.MaxHighscoresPerGametypeOnline);
        // The result matches the downloaded entries one to one, so an empty download gives an
        // empty array.
        Highscores2.Highscore[] highscores = new Highscores2.Highscore[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            highscores[i] = new Highscores2.Highscore(System.DateTime.MinValue, entries[i].PersonaName, leaderboard, entries[i].Score, entries[i].Duration, 0, entries[i].Note);
        }
        return highscores;
    }

    // Opens the Steam Big Picture text input; false when it is not available (then the game asks with its own screen).
    public bool ShowGamepadTextInput(string a_description, GamepadTextInputDismissed a_onDismissed)
    {
        CommunityExpressNS.CommunityExpress steam = CommunityExpressNS.CommunityExpress.Instance;
        // The text is capped at the save slot's world name length, so whatever Steam returns fits
        // a world name.
        if (!steam.ShowGamepadTextInput(a_description, (uint)SaveSlot.MaxWorldNameLength))
        {
            return false;
        }
        // The handler is attached only when the input opened. The caller must pass the same
        // delegate to UnregisterGamepadTextInput, or it stays attached for later inputs.
        steam.GamepadTextInputDismissed += a_onDismissed;
        return true;
    }

    public void GetGamepadTextInput(out string a_text)
    {
        a_text = CommunityExpressNS.CommunityExpress.Instance.GetEnteredGamepadText();
    }

    public void UnregisterGamepadTextInput(GamepadTextInputDismissed a_onDismissed)
    {
        CommunityExpressNS.CommunityExpress.Instance.GamepadTextInputDismissed -= a_onDismissed;
    }

    public void RecordEvent(EventCode a_code, int a_value)
    {
        // The stat name is the EventCode member name, so renaming a member writes a different
        // Steam stat.
        CommunityExpressNS.CommunityExpress.Instance.SetStat(a_code.ToString(), a_value);
    }

    // A world name holds letters, digits and spaces.
    public static CharacterKind Classify(char a_character)
    {
        // Only ASCII letters and digits pass; accented letters, tabs and other whitespace are
        // Invalid.
        if ((a_character >= 'a' && a_character <= 'z') || (a_character >= 'A' && a_character <= 'Z'))
        {
            return CharacterKind.Letter;
        }
        if (a_character >= '0' && a_character <= '9')
        {
            return CharacterKind.Digit;
        }
        if (a_character == ' ')
        {
            return CharacterKind.Space;
        }
        return CharacterKind.Invalid;
    }

    private static string GetLeaderboardName(GameDifficulty a_difficulty)
    {
        // The leaderboard is named after the GameDifficulty member, so renaming a member sends its
        // scores to a different leaderboard.
        return GameTuning.ProjectName + "_" + a_difficulty.ToString();
    }
}
