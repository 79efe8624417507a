/*
 * Shows the screen opened from the dashboard's bell item: it supplies activitynotification as
 * LayoutResource, and its OnCreate does nothing beyond calling the base.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SolraFen.Droid.Activities
{
	[Activity(Label = "NotificationActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class NotificationActivity : BaseActivity
	{
		protected override int LayoutResource => Resource.Layout.activitynotification;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
	}
}
