// Stands in for the CommunityExpress Steamworks wrapper (Steam). There is no Steam client and no network here:
// achievements and stats are kept in memory, leaderboard scores the game uploads are kept in
// <Base.Serializer.RootPath>/SteamLeaderboards.xml so that they can be downloaded again, Big Picture is off
// and the gamepad text input is not available.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CommunityExpressNS.BigPicture;

namespace CommunityExpressNS
{
    public sealed class CommunityExpress
    {
        private const string LeaderboardFileName = "SteamLeaderboards.xml";

        private static readonly CommunityExpress ms_instance = new CommunityExpress();

        private readonly HashSet<string> m_unlockedAchievements = new HashSet<string>();
        private readonly Dictionary<string, int> m_stats = new Dictionary<string, int>();

        public event GamepadTextInputDismissed GamepadTextInputDismissed;

        public static CommunityExpress Instance
        {
            get { return ms_instance; }
        }

        public bool IsRunningInBigPicture
        {
            get { return false; }
        }

        // Steam would deliver its pending callbacks here; without a Steam client none are pending.
        public void RunCallbacks()
        {
        }

        public bool UnlockAchievement(string a_name)
        {
            return m_unlockedAchievements.Add(a_name);
        }

        public void SetStat(string a_name, int a_value)
        {
            m_stats[a_name] = a_value;
        }

        // The Big Picture text input cannot be shown here, so GamepadTextInputDismissed never fires.
        public bool ShowGamepadTextInput(string a_description, uint a_maxLength)
        {
            return false;
        }

        public string GetEnteredGamepadText()
        {
            return string.Empty;
        }

        public void UploadLeaderboardScore(string a_leaderboard, int a_score, int a_duration, string a_note)
        {
            List<global::CommunityExpress.LeaderboardEntry> entries = LoadLeaderboards();
            global::CommunityExpress.LeaderboardEntry entry = new global::CommunityExpress.LeaderboardEntry();
            entry.Leaderboard = a_leaderboard;
            entry.PersonaName = Environment.UserName;
            entry.Score = a_score;
            entry.Duration = a_duration;
            entry.Note = a_note;
            entries.Add(entry);

            Directory.CreateDirectory(Base.Serializer.RootPath);
            using (FileStream stream = File.Create(GetLeaderboardFilePath()))
            {
                new XmlSerializer(typeof(List<global::CommunityExpress.LeaderboardEntry>)).Serialize(stream, entries);
            }
        }

        // The best a_count rows of a leaderboard: lowest score first, then shortest duration.
        public global::CommunityExpress.LeaderboardEntry[] DownloadLeaderboardScores(string a_leaderboard, int a_count)
        {
            List<global::CommunityExpress.LeaderboardEntry> entries = LoadLeaderboards().FindAll(e => e.Leaderboard == a_leaderboard);
            entries.Sort((a, b) => (a.Score != b.Score) ? a.Score.CompareTo(b.Score) : a.Duration.CompareTo(b.Duration));
            if (entries.Count > a_count)
            {
                entries.RemoveRange(a_count, entries.Count - a_count);
            }
            return entries.ToArray();
        }

        private static List<global::CommunityExpress.LeaderboardEntry> LoadLeaderboards()
        {
            string path = GetLeaderboardFilePath();
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        return (List<global::CommunityExpress.LeaderboardEntry>)new XmlSerializer(typeof(List<global::CommunityExpress.LeaderboardEntry>)).Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            return new List<global::CommunityExpress.LeaderboardEntry>();
        }

        private static string GetLeaderboardFilePath()
        {
            return Path.Combine(Base.Serializer.RootPath, LeaderboardFileName);
        }
    }
}
