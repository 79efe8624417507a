/*
 * Lists the account's pay-per-view events in two sections: events already ordered in a vertical
 * list and events still available in a grid. OnCreate replaces the shared OrderedPPVEvents and
 * AvailablePPVEvents with new lists and builds the two adapters on those same list objects, so
 * LoadPPVs can refill them in place and only notify the adapters. LoadPPVs fetches the events on a
 * background task, sorts them by their Ordered attribute, copies every showtime into shared
 * storage that PPVDetailsActivity reads, and shows or hides each section. Tapping an item opens
 * PPVDetailsActivity with the item's position and list type, and OnResume reloads after that
 * screen reports a completed order.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.ViewModels.API;
using System.Threading.Tasks;
using Android.Content.PM;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "PPVIndexActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PPVIndexActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_ppv_index;

        private TextView LblTopPPVMessage { get; set; }

        private TextView TxtUpcomingPPVEvents { get; set; }
        private View RVUpcomingPPVUnderline;
        private RecyclerView RVUpcomingPPV;
        private RecyclerView.LayoutManager RVUpcomingPPVLayoutManager;
        private PPVUpcomingAdapter RVUpcomingPPVAdapter;

        private TextView TxtAvailablePPVEvents { get; set; }
        private View RVAvailablePPVUnderline;
        private RecyclerView RVAvailablePPV;
        private RecyclerView.LayoutManager RVAvailablePPVLayoutManager;
        private PPVUpcomingAdapter RVAvailablePPVAdapter;

        private ScrollView PPVIndexMainScrollView;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Pay-Per-View Events");

            this.PPVIndexMainScrollView = FindViewById<ScrollView>(Resource.Id.PPVIndexMainScrollView);
            this.LblTopPPVMessage = FindViewById<TextView>(Resource.Id.LblTopPPVMessage);
            this.TxtUpcomingPPVEvents = FindViewById<TextView>(Resource.Id.TxtUpcomingPPVEvents);
            this.TxtAvailablePPVEvents = FindViewById<TextView>(Resource.Id.TxtAvailablePPVEvents);
            
            // LoadPPVs clears and refills these same lists instead of replacing them, and the
            // adapters below are built on them.
            MainApplication.Shared.OrderedPPVEvents = new System.Collections.Generic.List<PPVEventData>();
            MainApplication.Shared.AvailablePPVEvents = new System.Collections.Generic.List<PPVEventData>();

            this.RVUpcomingPPVAdapter = new PPVUpcomingAdapter(MainApplication.Shared.OrderedPPVEvents);
            this.RVAvailablePPVAdapter = new PPVUpcomingAdapter(MainApplication.Shared.AvailablePPVEvents);

            this.RVUpcomingPPVUnderline = FindViewById<View>(Resource.Id.RVUpcomingPPVUnderline);
            this.RVUpcomingPPV = FindViewById<RecyclerView>(Resource.Id.RVUpcomingPPV);
            RVUpcomingPPV.FocusableInTouchMode = false;
            this.RVUpcomingPPV.SetAdapter(RVUpcomingPPVAdapter);
            this.RVUpcomingPPVLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            this.RVUpcomingPPV.SetLayoutManager(RVUpcomingPPVLayoutManager);
            
            this.RVAvailablePPVUnderline = FindViewById<View>(Resource.Id.RVAvailablePPVUnderline);
            this.RVAvailablePPV = FindViewById<RecyclerView>(Resource.Id.RVAvailablePPV);
            RVAvailablePPV.FocusableInTouchMode = false;
            this.RVAvailablePPV.SetAdapter(RVAvailablePPVAdapter);
            float width = Resources.DisplayMetrics.WidthPixels;
            // One grid column per started 1500 pixels of screen width: 1080 px gives ceil(0.72) =
            // 1 column, 1600 px gives 2.
            var columnCount = (int)Math.Ceiling(width / 1500);
            this.RVAvailablePPVLayoutManager = new GridLayoutManager(Android.App.Application.Context, columnCount);
            this.RVAvailablePPV.SetLayoutManager(RVAvailablePPVLayoutManager);

            // Ordered items open details with type "Ordered" and available ones with "Available",
            // which selects the shared list PPVDetailsActivity indexes.
            this.RVUpcomingPPVAdapter.ItemClick += GoToUpcomingDetails;
            this.RVAvailablePPVAdapter.ItemClick += GoToDetails;
            
            LoadPPVs();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The flag is cleared before reloading so one order causes one reload; the scroll view
            // is reset to the top first.
            if (MainApplication.Shared.ReloadPPV)
            {
                MainApplication.Shared.ReloadPPV = false;
                this.PPVIndexMainScrollView = FindViewById<ScrollView>(Resource.Id.PPVIndexMainScrollView);
                this.PPVIndexMainScrollView.FullScroll(FocusSearchDirection.Up);
                LoadPPVs();
            }
        }

        public void LoadPPVs()
        {
            // Runs the request on a worker task; Wait blocks only that worker while the callbacks
            // move UI work back to the UI thread.
            Task.Factory.StartNew(() =>
            {
                PPVService.PPV_By_Account(new ApiRequest<EmptyRequestViewModel>(), response =>
                {
                    RunOnUiThread(() => {
                        // A null response keeps the previous list contents and only shows the top
                        // message.
                        if (response != null)
                        {
                            // All four shared collections are cleared before the refill, so events
                            // or showtimes from an earlier load do not linger.
                            MainApplication.Shared.AllPPVEvents.Clear();
                            MainApplication.Shared.AvailablePPVEvents.Clear();
                            MainApplication.Shared.OrderedPPVEvents.Clear();
                            MainApplication.Shared.AllPPVEventShowtimes.Clear();
                            foreach (PPVEventData ppvEvent in response.Data)
                            {
                                // An empty or null Ordered value marks the event as still
                                // available; any other value puts it in the ordered list. Every
                                // event also goes into AllPPVEvents.
                                if (string.IsNullOrEmpty(ppvEvent.Attributes.Ordered))
                                {
                                    MainApplication.Shared.AvailablePPVEvents.Add(ppvEvent);
                                }
                                else
                                {
                                    MainApplication.Shared.OrderedPPVEvents.Add(ppvEvent);
                                }
                                MainApplication.Shared.AllPPVEvents.Add(ppvEvent);
                            }

                            // Showtimes for all events are stored together; PPVDetailsActivity
                            // filters them by the event's show Ids.
                            foreach (PPVIncluded showtime in response.Included)
                            {
                                MainApplication.Shared.AllPPVEventShowtimes.Add(showtime);
                            }

                            // An empty section hides its header, underline and list together; the
                            // adapter is notified only when the section is shown.
                            if (MainApplication.Shared.AvailablePPVEvents.Count == 0)
                            {
                                TxtAvailablePPVEvents.Visibility = ViewStates.Gone;
                                RVAvailablePPVUnderline.Visibility = ViewStates.Gone;
                                RVAvailablePPV.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                TxtAvailablePPVEvents.Visibility = ViewStates.Visible;
                                RVAvailablePPVUnderline.Visibility = ViewStates.Visible;
                                RVAvailablePPV.Visibility = ViewStates.Visible;
                                RVAvailablePPVAdapter.NotifyDataSetChanged();
                            }

                            if (MainApplication.Shared.OrderedPPVEvents.Count == 0)
                            {
                                TxtUpcomingPPVEvents.Visibility = ViewStates.Gone;
                                RVUpcomingPPVUnderline.Visibility = ViewStates.Gone;
                                RVUpcomingPPV.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                TxtUpcomingPPVEvents.Visibility = ViewStates.Visible;
                                RVUpcomingPPVUnderline.Visibility = ViewStates.Visible;
                                RVUpcomingPPV.Visibility = ViewStates.Visible;
                                RVUpcomingPPVAdapter.NotifyDataSetChanged();
                            }

                            // The top message shows only when both sections are empty.
                            if (MainApplication.Shared.OrderedPPVEvents.Count == 0 && MainApplication.Shared.AvailablePPVEvents.Count == 0)
                            {
                                LblTopPPVMessage.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                LblTopPPVMessage.Visibility = ViewStates.Gone;
                            }
                        }
                        else
                        {
                            LblTopPPVMessage.Visibility = ViewStates.Visible;
                        }
                    });
                }, error =>
                {
                    RunOnUiThread(() => {
                        // On error the top message appears and the lists keep whatever they held
                        // before.
                        LblTopPPVMessage.Visibility = ViewStates.Visible;
                    });
                }, MainApplication.CurrentUserInfo.AccountNumber, true).Wait();
            });
        }

        protected void GoToUpcomingDetails(object sender, PPVUpcomingAdapterClickEventArgs args)
        {
            // ClearTop closes activities above an existing PPVDetailsActivity in the task, and
            // SingleTop reuses it if it is already on top instead of creating another.
            Intent intent = new Intent(Plugin.CurrentActivity.CrossCurrentActivity.Current.AppContext, typeof(PPVDetailsActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            // The adapter position equals the index into OrderedPPVEvents because the adapter is
            // built on that list.
            intent.PutExtra("SelectedPPVIndex", args.Position);
            intent.PutExtra("SelectedPPVIndexType", "Ordered");
            StartActivity(intent);
        }

        protected void GoToDetails(object sender, PPVUpcomingAdapterClickEventArgs args)
        {
            Intent intent = new Intent(Plugin.CurrentActivity.CrossCurrentActivity.Current.AppContext, typeof(PPVDetailsActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            intent.PutExtra("SelectedPPVIndex", args.Position);
            intent.PutExtra("SelectedPPVIndexType", "Available");
            StartActivity(intent);
        }
    }
}
