// Stand-in for the Google Play Games sign-in and leaderboard plug-in (a sign-in service, not rebuilt
// here): activating it lets the local user of UnityEngine.Social sign in, always successfully.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        static PlayGamesClientConfiguration configuration;
        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration clientConfiguration) { configuration = clientConfiguration; }

        public static void Activate()
        {
            UnityEngine.Social.signIn = () =>
            {
                Console.WriteLine("play games: signed in");
                return configuration != null;
            };
        }
    }
}
