// Stands in for Highscores2 (the highscore library the game was built with): its clock.
using System;

namespace Highscores2
{
    public static class Timing
    {
        public static long NowTicks
        {
            get { return DateTime.Now.Ticks; }
        }
    }
}
