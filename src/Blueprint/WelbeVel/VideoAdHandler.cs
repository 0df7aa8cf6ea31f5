using System;
using UnityEngine.Advertisements;

namespace WelbeVel
{
    public class VideoAdHandler : Singleton<VideoAdHandler>
    {
        public string placementId = "rewardedVideo";

        // Shows a rewarded video; onFinished is called when it was watched to the end.
        public void ShowAdvertisement(Action onFinished)
        {
            Advertisement.Show(placementId, new ShowOptions
            {
                resultCallback = (result) =>
                {
                    if (result == ShowResult.Finished)
                    {
                        onFinished();
                    }
                }
            });
        }
    }
}
