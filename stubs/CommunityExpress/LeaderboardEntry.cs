// Stands in for the CommunityExpress Steamworks wrapper (Steam): one row of a Steam leaderboard.
// (The game also imports a namespace CommunityExpress; the leaderboard row lives there.)
namespace CommunityExpress
{
    public class LeaderboardEntry
    {
        public string Leaderboard;
        public string PersonaName;
        public int Score;
        public int Duration;
        public string Note;
    }
}
