/*
 * Outcome of a round: still playing, won or lost; HeroBase starts at PLAYING.
 */
namespace PlatformBase
{
    public enum EGameStatus
    {
        PLAYING,
        WIN,
        LOSE
    }
}
