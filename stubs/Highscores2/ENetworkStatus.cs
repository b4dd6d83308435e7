// Stands in for Highscores2 (the highscore library the game was built with): the player's network state.
namespace Highscores2
{
    public enum ENetworkStatus
    {
        Offline,
        Online
    }
}
