using Android.Content;
using SolraFen.Droid.Interfaces;

namespace SolraFen.Droid
{
    /// <summary>
    /// Asks for a rating and, when the user agrees, opens the app's store page (the web page when
    /// no store app is installed).
    /// </summary>
    public class InAppReviewService : IInAppReview
    {
        public void LaunchReview()
        {
            var activity = MainApplication.CurrentActivity;
            if (activity == null)
            {
                return;
            }

            MainApplication.DisplayOKDialog("Enjoying the app?", "Please take a moment to rate it. Your feedback helps us improve.", activity, () =>
            {
                var current = MainApplication.CurrentActivity;
                var package = current.PackageName;

                try
                {
                    current.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + package)));
                }
                catch (ActivityNotFoundException)
                {
                    current.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + package)));
                }

                MainApplication.mFirebaseAnaltics.LogEvent("app_review", new Android.OS.Bundle());
            }, null, true, true, "Rate Now", "Not Now");
        }
    }
}
