// Stand-in for the Google Play Games types that src/GooglePlayGames names in its delegates.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
