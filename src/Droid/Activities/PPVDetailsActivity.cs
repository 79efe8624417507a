/*
 * Shows one pay-per-view event chosen on the index screen and lets the user order one of its
 * showtimes. OnCreate reads a list type and position from the intent and takes the event from the
 * matching shared list on MainApplication.Shared. LoadPPVDetails then finds the event's attributes
 * and showtimes in the shared AllPPVEvents and AllPPVEventShowtimes collections, and UpdateUI
 * fills the views and the showtime spinner, so LoadPPVDetails must run first. A spinner pick sets
 * the showtime to order; the order button asks for confirmation, sends the order on a background
 * task, and on success sets ReloadPPV so the index screen refreshes when it resumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolraFen.Models;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;
using SolraFen.Services;
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using FFImageLoading;
using Plugin.CurrentActivity;
using Android.Content.PM;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "PPVDetailsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PPVDetailsActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_ppv_details;

        /// <summary>
        /// Position in the shared list named by SelectedPPVIndexType; -1 when the intent carries no
        /// such extra.
        /// </summary>
        public int SelectedPPVIndex = 0;
        /// <summary>
        /// Either "Available" or "Ordered"; any other value, including null, leaves
        /// SelectedPPVEvent unset and the views unfilled.
        /// </summary>
        public string SelectedPPVIndexType = "";
        public PPVEventData SelectedPPVEvent;
        public PPVAttributes SelectedPPVDetails { get; set; } = new PPVAttributes();
        /// <summary>
        /// Spinner entries as showtime Id and display label; entry 0 is a placeholder with an empty
        /// key, so spinner positions map one to one onto this list.
        /// </summary>
        private List<KeyValuePair<string, string>> SpinnerShowtimes = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Showtimes whose Id appears in the event's HD or SD show relationships; rebuilt by each
        /// LoadPPVDetails call.
        /// </summary>
        public List<PPVIncluded> SelectedPPVShowtimes { get; set; } = new List<PPVIncluded>();
        /// <summary>
        /// The showtime that OrderPPV sends; it keeps its previous match when the placeholder is
        /// picked later, because no showtime has an empty Id to replace it.
        /// </summary>
        public PPVIncluded SelectedPPVIncluded { get; set; } = new PPVIncluded();
        /// <summary>
        /// Id of the picked showtime, empty while the placeholder is selected; it decides whether
        /// the order button shows.
        /// </summary>
        public string SelectedShowtime { get; set; } = "";
        /// <summary>
        /// Label of the picked showtime, shown in the confirmation dialog.
        /// </summary>
        public string SelectedShowtimeLabel { get; set; } = "";

        private ImageView ImgEventImage { get; set; }
        private TextView LblEventTitle { get; set; }
        private TextView LblEventDesc { get; set; }
        private TextView LblChannelDetails { get; set; }
        public Spinner PPVDetEventPicker { get; set; }
        private ConstraintLayout BtnOrder { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Event Details");

            ImgEventImage = FindViewById<ImageView>(Resource.Id.ImgEventImage);
            LblEventTitle = FindViewById<TextView>(Resource.Id.LblEventTitle);
            LblEventDesc = FindViewById<TextView>(Resource.Id.LblEventDesc);
            LblChannelDetails = FindViewById<TextView>(Resource.Id.LblChannelDetails);
            PPVDetEventPicker = FindViewById<Spinner>(Resource.Id.PPVDetEventPicker);
            // The handler indexes SpinnerShowtimes by position, so UpdateUI fills that list before
            // it sets the spinner's adapter.
            PPVDetEventPicker.ItemSelected += spinner_ItemSelected;
            BtnOrder = FindViewById<ConstraintLayout>(Resource.Id.BtnOrder);
            BtnOrder.Click += BtnOrder_Click;
            
            // The -1 default fails both range checks below, leaving the screen empty.
            SelectedPPVIndex = this.Intent.GetIntExtra("SelectedPPVIndex", -1);
            SelectedPPVIndexType = this.Intent.GetStringExtra("SelectedPPVIndexType");

            // The position comes from the index screen's adapter, which is built on this same
            // shared list, so the index picks the tapped event.
            if (SelectedPPVIndexType == "Available" && SelectedPPVIndex > -1 && SelectedPPVIndex <= MainApplication.Shared.AvailablePPVEvents.Count())
            {
                SelectedPPVEvent = MainApplication.Shared.AvailablePPVEvents[SelectedPPVIndex];
                LoadPPVDetails();
                UpdateUI();
            }
            else if (SelectedPPVIndexType == "Ordered" && SelectedPPVIndex > -1 && SelectedPPVIndex <= MainApplication.Shared.OrderedPPVEvents.Count())
            {
                SelectedPPVEvent = MainApplication.Shared.OrderedPPVEvents[SelectedPPVIndex];
                LoadPPVDetails();
                UpdateUI();
            }
        }

        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SelectedShowtime = SpinnerShowtimes[e.Position].Key;
            // Scans every showtime without breaking, so if two share an Id the last one wins.
            foreach (PPVIncluded ppv in MainApplication.Shared.AllPPVEventShowtimes)
            {
                if (ppv.Id == SelectedShowtime)
                {
                    SelectedPPVIncluded = ppv;
                }
            }
            SelectedShowtimeLabel = SpinnerShowtimes[e.Position].Value;
            // Picking the placeholder removes the order button from the layout entirely.
            BtnOrder.Visibility = ((String.IsNullOrEmpty(SelectedShowtime)) ? ViewStates.Gone : ViewStates.Visible);
        }

        protected void LoadPPVDetails()
        {
            // Matches by Id and stops at the first hit; with no match, SelectedPPVDetails keeps
            // its empty default and UpdateUI hides the image, title and description.
            foreach (PPVEventData ppvEvent in MainApplication.Shared.AllPPVEvents)
            {
                if (ppvEvent.Id == SelectedPPVEvent.Id)
                {
                    SelectedPPVDetails = ppvEvent.Attributes;
                    break;
                }
            }
            
            // Cleared first so a repeated call does not append showtimes twice.
            SelectedPPVShowtimes.Clear();
            // Collects show Ids from both HD and SD relationships; a null Data list is skipped
            // rather than iterated.
            List<string> showtimeQualifyingIDS = new List<string>();
            
            if (SelectedPPVEvent.Relationships.ShowsHD.Data != null)
            {
                foreach (PPVShow show in SelectedPPVEvent.Relationships.ShowsHD.Data)
                {
                    showtimeQualifyingIDS.Add(show.Id);
                }
            }
            if (SelectedPPVEvent.Relationships.ShowsSD.Data != null)
            {
                foreach (PPVShow show in SelectedPPVEvent.Relationships.ShowsSD.Data)
                {
                    showtimeQualifyingIDS.Add(show.Id);
                }
            }
            
            // Result order follows AllPPVEventShowtimes, not the HD-then-SD order of the Id list,
            // and each showtime is added at most once even if its Id was collected twice.
            foreach (PPVIncluded showtime in MainApplication.Shared.AllPPVEventShowtimes)
            {
                if (showtimeQualifyingIDS.Contains(showtime.Id))
                {
                    SelectedPPVShowtimes.Add(showtime);
                }
            }
        }

        protected void UpdateUI()
        {
            // Image
            if (!String.IsNullOrEmpty(SelectedPPVDetails.Artwork.Src))
            {
                // FFImageLoading fetches the artwork from the URL and sets it on the view.
                ImageService.Instance.LoadUrl(SelectedPPVDetails.Artwork.Src).Into(ImgEventImage);
                ImgEventImage.Visibility = ViewStates.Visible;
            }
            else
            {
                ImgEventImage.Visibility = ViewStates.Gone;
            }

            // Title
            if (!String.IsNullOrEmpty(SelectedPPVDetails.Title))
            {
                LblEventTitle.Text = SelectedPPVDetails.Title;
                LblEventTitle.Visibility = ViewStates.Visible;
            }
            else
            {
                LblEventTitle.Visibility = ViewStates.Gone;
            }

            // Event Description
            if (!String.IsNullOrEmpty(SelectedPPVDetails.Description))
            {
                // Strips paragraph tags and collapses blank lines: "<p>A</p>\r\n\r\n<p>B</p>"
                // becomes "A\r\n\r\nB", then "A\n\nB", then "A\nB"; a single Replace pass turns
                // three newlines into two, not one.
                LblEventDesc.Text = SelectedPPVDetails.Description.Replace("<p>", "").Replace("</p>", "").Replace("\r\n", "\n").Replace("\n\n", "\n");
                LblEventDesc.Visibility = ViewStates.Visible;
            }
            else
            {
                LblEventDesc.Visibility = ViewStates.Gone;
            }

            // GetChannelLabel returns an empty string when there are no showtimes, which hides the
            // label.
            LblChannelDetails.Text = GetChannelLabel();
            LblChannelDetails.Visibility = (LblChannelDetails.Text == "") ? ViewStates.Gone : ViewStates.Visible;

            // Assign Options to Showtimes
            var showtimeOptions = new List<string>();
            // Rebuilt from scratch with the placeholder at index 0, keeping spinner positions
            // aligned with this list.
            SpinnerShowtimes.Clear();
            SpinnerShowtimes.Add(new KeyValuePair<string, string>("", "Select date and time"));
            foreach (PPVIncluded show in SelectedPPVShowtimes)
            {
                // The date must split into at least three parts on '/'; the first two are kept and
                // the third is cut to its last two characters. For Date "M/D/YYYY", Time "8:00
                // PM", HD "true" and Channel "101" the label is "M/D/YY 8:00 PM (HD)  Ch.101",
                // with a double space before "Ch.".
                var dateArray = show.Attributes.Date.Split('/');
                SpinnerShowtimes.Add(new KeyValuePair<string, string>(show.Id, dateArray[0] + "/" + dateArray[1] + "/" + dateArray[2].Substring(dateArray[2].Length - 2) + " " + show.Attributes.Time + ((show.Attributes.HD == "true") ? " (HD) " : " (SD) ") + " Ch." + show.Attributes.Channel));
            }
            // Only the labels go to the adapter; the Ids stay in SpinnerShowtimes at the same
            // positions.
            foreach (KeyValuePair<string, string> s in SpinnerShowtimes)
            {
                showtimeOptions.Add(s.Value);
            }
            
            ArrayAdapter adapterShowtimes = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, showtimeOptions);
            adapterShowtimes.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            PPVDetEventPicker.Adapter = adapterShowtimes;

            // Until a showtime is picked the button is hidden but keeps its layout space; the
            // spinner handler later switches between Gone and Visible.
            BtnOrder.Visibility = ((String.IsNullOrEmpty(SelectedShowtime)) ? ViewStates.Invisible : ViewStates.Visible);
        }

        /// <summary>
        /// Builds the channel line from the first HD and the first SD showtime, for example "HD
        /// (Channel 501) &amp; SD (Channel 101)"; with only one kind present just that part is
        /// returned, and with none the result is empty. An HD value other than "true" or "false"
        /// counts as neither.
        /// </summary>
        protected string GetChannelLabel()
        {
            string channelHD = "";
            string channelSD = "";
            foreach (PPVIncluded showtime in SelectedPPVShowtimes)
            {
                if (channelHD == "" && showtime.Attributes.HD == "true")
                {
                    channelHD = "HD (Channel " + showtime.Attributes.Channel + ")";
                }
                if (channelSD == "" && showtime.Attributes.HD == "false")
                {
                    channelSD = "SD (Channel " + showtime.Attributes.Channel + ")";
                }
                // Stops scanning once both labels are found.
                if (channelHD != "" && channelSD != "")
                {
                    break;
                }
            }

            if (channelHD != "" && channelSD != "")
            {
                return channelHD + " & " + channelSD;
            }
            else
            {
                return channelHD + channelSD;
            }
        }

        void BtnOrder_Click(object sender, EventArgs e)
        {
            // The confirm callback runs OrderPPV with null for both arguments.
            MainApplication.DisplayOKDialog("Confirm Order of:", SelectedPPVDetails.Title + "\n" + SelectedShowtimeLabel, this, () => { OrderPPV(null, null); }, null, true);
        }

        /// <summary>
        /// Builds the order from the picked showtime's Id, TitleCode and ShowNumber, and reads the
        /// account number before leaving the UI thread.
        /// </summary>
        private void OrderPPV(object s, DialogClickEventArgs e)
        {
            string accountNumber = MainApplication.CurrentUserInfo.AccountNumber;

            var request = new PPV_Order_1();
            request.Data.Id = SelectedPPVIncluded.Id;
            request.Data.Attributes.TitleCode = SelectedPPVIncluded.Attributes.TitleCode;
            request.Data.Attributes.ShowNumber = SelectedPPVIncluded.Attributes.ShowNumber;

            // The service call runs on a worker task; Wait blocks that worker, not the UI thread,
            // and each callback moves back to the UI thread before touching views.
            Task.Factory.StartNew(() =>
            {
                PPVService.Order_PPVEvent_1(accountNumber, request, response =>
                {
                    RunOnUiThread(() => {
                        // Only a response of "OK", in any letter case, counts as success; anything
                        // else shows the generic error and keeps this screen open.
                        if (response.Equals("OK", StringComparison.OrdinalIgnoreCase))
                        {
                            // GOOGLE ANALYTICS
                            Bundle bundle = new Bundle();
                            bundle.PutString("content_name", SelectedPPVDetails.Title);
                            bundle.PutString("content_showtime", SelectedPPVIncluded.Attributes.Time);
                            bundle.PutString("price", SelectedPPVIncluded.Attributes.Price);
                            MainApplication.mFirebaseAnaltics.LogEvent("payperview_purchase", bundle);

                            // PPVIndexActivity.OnResume checks this flag and reloads its lists,
                            // and Finish returns the user to that screen.
                            MainApplication.Shared.ReloadPPV = true;
                            Finish();
                        }
                        else
                        {
                            // Display Generic Error
                            MainApplication.DisplayOKDialog("Error", "An error occurred ordering this event. Please pick a different time or try again later.", this, null, null, false);
                        }
                    });
                }, errors =>
                {
                    RunOnUiThread(() => {
                        string errorTitle = "Error";
                        string errorMessage = "An error occurred ordering this event. Please pick a different time or try again later.";

                        // The first API error's title and detail replace the generic text; an
                        // empty error list keeps the generic message.
                        ApiErrorDetails err = errors.Errors.FirstOrDefault();
                        if (err != null)
                        {
                            errorTitle = err.Title;
                            errorMessage = err.Detail;
                        }
                        // The dialog is shown on the application's current activity rather than on
                        // this one.
                        MainApplication.DisplayOKDialog(errorTitle, errorMessage, MainApplication.CurrentActivity, () => { }, null, false);
                    });
                }).Wait();
            });
        }
    }
}
