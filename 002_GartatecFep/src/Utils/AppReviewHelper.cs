/*
 * Runs the Google Play in-app review flow. A review request is made first, and only when it
 * succeeds is the returned ReviewInfo passed to the launch call. OnCompleteListener bridges each
 * Play Core task completion to C# delegates, so a failure at either step reaches the same onFailed
 * callback with that task's exception.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Google.Android.Play.Core.Review;
using Com.Google.Android.Play.Core.Tasks;
using System;

namespace Gartatec.Fep.Utils
{
    public static class AppReviewHelper
    {
        /// <summary>
        /// Starts the flow with no callbacks, so both outcomes are ignored.
        /// </summary>
        public static void ShowReview(Activity activity)
        {
            ShowReview(activity, null, null);
        }

        public static void ShowReview(Activity activity, Action onSucceed, Action<Exception> onFailed)
        {
            IReviewManager manager = ReviewManagerFactory.Create(activity);
            manager.RequestReviewFlow().AddOnCompleteListener(new OnCompleteListener(info =>
            {
                manager.LaunchReviewFlow(activity, info).AddOnCompleteListener(new OnCompleteListener(r =>
                {
                    // The launch result is not used; a successful launch task alone counts as
                    // success.
                    onSucceed?.Invoke();
                }, onFailed));
            }, onFailed));
        }
    }

    public class OnCompleteListener : Java.Lang.Object, IOnCompleteListener
    {
        public Action<ReviewInfo> _onSucceedAction;

        public Action<Exception> _onFailedAction;

        public OnCompleteListener(Action<ReviewInfo> onSucceed, Action<Exception> onFailed)
        {
            _onSucceedAction = onSucceed;
            _onFailedAction = onFailed;
        }

        public void OnComplete(Task task)
        {
            if (task.IsSuccessful)
            {
                var info = task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo))) as ReviewInfo;
                _onSucceedAction?.Invoke(info);
            }
            else
            {
                var e = task.Exception;
                _onFailedAction?.Invoke(e);
            }
        }
    }
}
