/*
 * Android-only sharing through a Java plugin class reached with AndroidJavaObject. Tweet asks the
 * plugin to share a message and an image path. If the plugin reports success and a reward was
 * requested, AddShareReward restores one life through AppManager. CanShare asks the same class
 * whether sharing is possible.
 */
using UnityEngine;

namespace Panel
{
    public class SocialManager : SingletonBase<SocialManager>
    {
        public void Tweet(string message, string imagePath, bool isReward)
        {
            AndroidJavaObject obj =
                 new AndroidJavaObject("jp.co.peltalin.panel.Twitter");

            if (obj.Call<bool>("share", message, imagePath))
            {
                if (isReward)
                {
                    AddShareReward();                   
                }

            }
        }

        public void AddShareReward()
        {
            AppManager.Instance.RecoveryLife(1);
        }

        public bool CanShare()
        {
            AndroidJavaObject obj =
                 new AndroidJavaObject("jp.co.peltalin.panel.Twitter");
            return obj.Call<bool>("CanShare");
        }
    }
}
