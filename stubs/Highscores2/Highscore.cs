// Stands in for Highscores2 (the highscore library the game was built with): one highscore.
using System;

namespace Highscores2
{
    public class Highscore
    {
        public DateTime Date;
        public string Gamertag;
        public string Gametype;
        public int Score;
        public int Duration;
        public int Completion;
        public string Note;

        public Highscore()
        {
        }

        public Highscore(DateTime a_date, string a_gamertag, string a_gametype, int a_score, int a_duration, int a_completion, string a_note)
        {
            Date = a_date;
            Gamertag = a_gamertag;
            Gametype = a_gametype;
            Score = a_score;
            Duration = a_duration;
            Completion = a_completion;
            Note = a_note;
        }
    }
}
