using Microsoft.Xna.Framework;

namespace PlatformanceBase
{
    /// <summary>
    /// Builds highscore storage, configured only by the autosave flag it is passed.
    /// </summary>
    public static class DefaultHighscoreStorage
    {
        public static Highscores2.Storage Create(Game a_game, bool a_autosave)
        {
            return new Highscores2.Storage(a_autosave);
        }
    }
}
