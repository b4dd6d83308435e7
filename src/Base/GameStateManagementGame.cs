/*
 * A game base class that replaces the default content manager with a ContentTracker and exposes
 * the trial-mode flag from the XNA Guide.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Base
{
    public class GameStateManagementGame : Game
    {
        public GameStateManagementGame()
        {
            Content = new ContentTracker(Services, "Content");
        }

        public static bool IsTrialMode()
        {
            return Guide.IsTrialMode;
        }

        public static void OnExitingTrialMode(Game a_game)
        {
            // Creates Highscores2.Network only when no instance exists yet.
            if (Highscores2.Network.Instance == null)
            {
                Highscores2.Network.Create(a_game);
            }
        }
    }
}
