/*
 * Looks up leaderboard ids by name in a serialized list; the first entry with an equal name wins,
 * and an unknown name gives null.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel
{
    public class SocialManager : Singleton<SocialManager>
    {
        [Serializable]
        public class Leaderboard
        {
            public string name;
            public string id;
        }

        public List<Leaderboard> leaderboards = new List<Leaderboard>();

        public string GetLeaderBoardID(string name)
        {
            Leaderboard leaderboard = leaderboards.Find(l => l.name == name);
            return leaderboard != null ? leaderboard.id : null;
        }
    }
}
