// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the sign-in,
// leaderboard and achievement service behind it. Not rebuilt: SocialService holds what the service would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        void LoadScores(Action<bool> callback);
        IScore localUserScore { get; }
        IScore[] scores { get; }
    }
}

namespace UnityEngine
{
    // The service's side (not Unity's API): its players, boards and reported achievements, given by the host.
    public static class SocialService
    {
        public static string localUserID;
        public static bool refuseSignIn;
        public static readonly Dictionary<string, string> players = new Dictionary<string, string>();
        public static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        internal static bool authenticated;

        internal static void Reset()
        {
            localUserID = "player";
            refuseSignIn = authenticated = false;
            players.Clear();
            boards.Clear();
            achievements.Clear();
        }
    }

    public static class Social
    {
        /// <summary>
        /// Each read builds a new profile with the current localUserID, whereas Unity returns the
        /// active platform's one local user object.
        /// </summary>
        public static ILocalUser localUser { get { return new UserProfile { id = SocialService.localUserID }; } }

        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Where(SocialService.players.ContainsKey).Select(id => (IUserProfile)new UserProfile { id = id }).ToArray());
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            SocialService.achievements[achievementID] = progress;
            if (callback != null) callback(true);
        }

        class UserProfile : ILocalUser
        {
            public string id { get; set; }

            public string userName { get { return SocialService.players.TryGetValue(id, out var name) ? name : ""; } }

            public bool authenticated { get { return SocialService.authenticated; } }

            public void Authenticate(Action<bool> callback)
            {
                SocialService.authenticated = !SocialService.refuseSignIn;
                callback(SocialService.authenticated);
            }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        // Ranked by time, smaller first; the local user has no score when the player is not on the board.
        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore localUserScore { get; private set; }
            public IScore[] scores { get; private set; }

            public void LoadScores(Action<bool> callback)
            {
                if (id == null || !SocialService.boards.TryGetValue(id, out var board))
                {
                    callback(false);
                    return;
                }
                // Scores rank by ascending value from 1 upward. Unity's userScope, range and
                // timeScope filters do not exist here, so every entry on the board is returned.
                scores = board.OrderBy(s => s.Value).Select((s, i) => (IScore)new Score { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray();
                localUserScore = scores.FirstOrDefault(s => s.userID == SocialService.localUserID);
                callback(true);
            }
        }
    }
}
