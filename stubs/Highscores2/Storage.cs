// Stands in for Highscores2 (the highscore library the game was built with): the local highscore table,
// kept for real in <Base.Serializer.RootPath>/Highscores.xml. Higher Score is better, then higher Duration
// (the game stores both negated: fewer hits and less time rank first).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Highscores2
{
    public sealed class Storage
    {
        public const int MaxHighscoresPerGametypeOnline = 10;
        private const int MaxHighscoresPerGametypeLocal = 50;
        private const string FileName = "Highscores.xml";

        public static Storage Instance;

        private readonly bool m_autosave;
        private List<Highscore> m_highscores = new List<Highscore>();

        public Storage(bool a_autosave)
        {
            m_autosave = a_autosave;
            Load();
            Instance = this;
        }

        public static void GetGamerAndNetworkInfo(PlayerIndex a_player, ref string a_gamerName, ref ENetworkStatus a_networkStatus)
        {
            a_gamerName = Environment.UserName;
            a_networkStatus = ENetworkStatus.Offline;
        }

        public void AddHighscore(Highscore a_highscore, ENetworkStatus a_networkStatus)
        {
            int index = 0;
            while (index < m_highscores.Count && !IsBetter(a_highscore, m_highscores[index]))
            {
                index++;
            }
            m_highscores.Insert(index, a_highscore);

            int kept = 0;
            for (int i = 0; i < m_highscores.Count; i++)
            {
                if (m_highscores[i].Gametype != a_highscore.Gametype)
                {
                    continue;
                }
                kept++;
                if (kept > MaxHighscoresPerGametypeLocal)
                {
                    m_highscores.RemoveAt(i);
                    i--;
                }
            }

            if (m_autosave)
            {
                StartSaving();
            }
        }

        public void StartSaving()
        {
            Directory.CreateDirectory(Base.Serializer.RootPath);
            using (FileStream stream = File.Create(GetFilePath()))
            {
                new XmlSerializer(typeof(List<Highscore>)).Serialize(stream, m_highscores);
            }
        }

        private void Load()
        {
            string path = GetFilePath();
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    m_highscores = (List<Highscore>)new XmlSerializer(typeof(List<Highscore>)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                m_highscores = new List<Highscore>();
            }
        }

        private static bool IsBetter(Highscore a_left, Highscore a_right)
        {
            if (a_left.Score != a_right.Score)
            {
                return a_left.Score > a_right.Score;
            }
            return a_left.Duration > a_right.Duration;
        }

        private static string GetFilePath()
        {
            return Path.Combine(Base.Serializer.RootPath, FileName);
        }
    }
}
