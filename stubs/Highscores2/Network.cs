// Stands in for Highscores2 (the highscore library the game was built with): its online exchange of
// highscores. Instance is null until the game leaves trial mode and creates it; there is no server here,
// so the Network made then exchanges nothing.
using Microsoft.Xna.Framework;

namespace Highscores2
{
    public sealed class Network
    {
        public static Network Instance;

        public static void Create(Game a_game)
        {
            Instance = new Network();
        }
    }
}
