// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform), a sign-in service: signing out signs the local user out.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void SignOut() { SocialService.authenticated = false; }
    }
}
