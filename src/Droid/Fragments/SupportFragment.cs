/*
 * Shows the support screen and turns each of its four tappable rows into a way to reach help: an
 * in-app chat activity, the phone dialer, an email app, or the support web page. OnCreateView
 * inflates the layout, finds the rows and attaches one click handler to each. Every handler first
 * logs a "get_support" analytics event with a "support_type" value naming the channel, then starts
 * an activity through an Intent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;

namespace SolraFen.Droid.Fragments
{
    //Support
    public class SupportFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// The four tappable rows, looked up from the freshly inflated layout and wired to their
        /// handlers in OnCreateView.
        /// </summary>
        private ConstraintLayout BtnSupportChat;
        private ConstraintLayout BtnSupportPhone;
        private ConstraintLayout BtnSupportEmailTicket;
        private ConstraintLayout BtnSupportCenter;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Reports the screen to analytics every time the view is created, which includes
            // returning to this fragment after its view was destroyed.
            MainApplication.SetFirebaseCurrentScreen(Activity, "SupportFragment", "SupportFragment");
            // Use this to return your custom view for this Fragment
            Android.Views.View view = inflater.Inflate(Resource.Layout.fragment_support, container, false);
            // The layout must contain all four ids, because the Click subscriptions below
            // dereference each result.
            BtnSupportChat = view.FindViewById<ConstraintLayout>(Resource.Id.btn_support_chat);
            BtnSupportPhone = view.FindViewById<ConstraintLayout>(Resource.Id.btn_support_phone);
            BtnSupportEmailTicket = view.FindViewById<ConstraintLayout>(Resource.Id.btn_support_email);
            BtnSupportCenter = view.FindViewById<ConstraintLayout>(Resource.Id.btn_support_center);

            // Each call to OnCreateView inflates new views and overwrites these fields, so each
            // handler is attached once to each view instance.
            BtnSupportChat.Click += BtnSupportChat_Click;
            BtnSupportPhone.Click += BtnSupportPhone_Click;
            BtnSupportEmailTicket.Click += BtnSupportEmailTicket_Click;
            BtnSupportCenter.Click += BtnSupportCenter_Click;

                return view;
        }

        protected void BtnSupportChat_Click(object sender, EventArgs args)
        {
            var eventTrack = new Bundle();
            eventTrack.PutString("support_type", "chat");
            MainApplication.mFirebaseAnaltics.LogEvent("get_support", eventTrack);

            Intent SupportChat = new Intent(Activity, typeof(Activities.SupportChatActivity));
            StartActivity(SupportChat);
        }

        protected void BtnSupportPhone_Click(object sender, EventArgs args)
        {
            var eventTrack = new Bundle();
            eventTrack.PutString("support_type", "phone");
            MainApplication.mFirebaseAnaltics.LogEvent("get_support", eventTrack);

            // ActionDial only opens the dialer with the number filled in; the user still has to
            // place the call.
            var number = "+18005550100" ;
            Intent Phone = new Intent(Intent.ActionDial, Android.Net.Uri.FromParts("tel", number, null));
            StartActivity(Phone);

        }

        protected void BtnSupportEmailTicket_Click(object sender, EventArgs args)
        {
            var eventTrack = new Bundle();
            eventTrack.PutString("support_type", "email");
            MainApplication.mFirebaseAnaltics.LogEvent("get_support", eventTrack);

            // ActionSend takes the recipients as a string array in ExtraEmail, and the subject is
            // prefilled.
            Intent Email = new Intent(Intent.ActionSend);
            Email.SetType("plain/text");
            Email.PutExtra(Intent.ExtraEmail, new string[] { "support@helpdesk.example" });
            Email.PutExtra(Intent.ExtraSubject, "Support Request");
            // Wrapping the intent in a chooser makes Android ask the user which app to send with,
            // even if a default is set.
            StartActivity(Intent.CreateChooser(Email, ""));
        }

        private void BtnSupportCenter_Click(object sender, EventArgs e)
        {
            var eventTrack = new Bundle();
            eventTrack.PutString("support_type", "visit support page");
            MainApplication.mFirebaseAnaltics.LogEvent("get_support", eventTrack);

            // ActionView with an https URI opens the page in whichever app handles web links,
            // usually the browser.
            Intent supportPageUrl = new Intent(Intent.ActionView);
            supportPageUrl.SetFlags(ActivityFlags.GrantReadUriPermission);
            supportPageUrl.SetData(Android.Net.Uri.Parse("https://customersupport.helpdesk.example"));
            StartActivity(supportPageUrl);
        }
    }
}
