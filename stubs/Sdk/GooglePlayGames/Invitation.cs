// Stand-in for the sign-in SDK's multiplayer invitation (GooglePlayGames.BasicApi.Multiplayer): never received.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
