// Stand-in for Unity Ads (UnityEngine.Advertisements), the ad service: no video plays, every ad reports Finished.
// UnityEngine.Analytics is only imported by the game: its namespace is here, empty of anything it uses.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed, Skipped, Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            // The callback runs inside Show, before it returns; Unity Ads calls it later.
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    internal class Placeholder
    {
    }
}
