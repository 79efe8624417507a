/*
 * Collects a new sub-account's username, email and names, plus optional TV and movie rating limits
 * and unrated and NSFW switches, and creates it under the signed-in user's account number. Spinner
 * and switch handlers copy each choice into properties as the user changes it. Add sends the
 * create request to IdentityService on a background task; on success it logs an analytics event
 * and, unless all parental controls are still untouched, sends a second request setting those
 * controls for the new username before finishing. Failures are shown in dialogs posted through
 * RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "CreateSubAccountActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreateSubAccountActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_create_sub_account;

        EditText Username { get; set; }
        EditText Email { get; set; }
        EditText FirstName { get; set; }
        EditText LastName { get; set; }
        Spinner TVRatingsSpinner { get; set; }
        Spinner MovieRatingsSpinner { get; set; }
        Switch AllowUnratedSwitch { get; set; }
        Switch AllowNsfwSwitch { get; set; }
        Button BtnCancel { get; set; }
        Button BtnAdd { get; set; }

        string[] TVRatingsOptions { get; set; }
        /// <summary>
        /// Holds the lowercased option picked in the TV spinner, so the placeholder is stored as
        /// "pick rating".
        /// </summary>
        public string SelectedTVRating { get; set; } = "";
        string[] MovieRatingsOptions { get; set; }
        public string SelectedMovieRating { get; set; } = "";
        /// <summary>
        /// True only when both stored ratings equal "pick rating" and both switches are off;
        /// anything else makes CreateSubAccount send parental controls. The comparison uses the
        /// lowercased placeholder because the spinner handlers lowercase what they store.
        /// </summary>
        bool IsParentalControlsDefault
        {
            get
            {
                if (SelectedTVRating != "pick rating" || SelectedMovieRating != "pick rating" || AllowUnrated || AllowNsfw)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool AllowUnrated { get; set;}
        public bool AllowNsfw { get; set; }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Create Sub-Account");
            InitView();
        }

        private void InitView()
        {
            Username = FindViewById<EditText>(Resource.Id.create_sub_account_username);
            Email = FindViewById<EditText>(Resource.Id.create_sub_account_email);
            FirstName = FindViewById<EditText>(Resource.Id.create_sub_account_first_name);
            LastName = FindViewById<EditText>(Resource.Id.create_sub_account_last_name);

            TVRatingsSpinner = FindViewById<Spinner>(Resource.Id.create_sub_account_tv_ratings_spinner);
            MovieRatingsSpinner = FindViewById<Spinner>(Resource.Id.create_sub_account_movie_ratings_spinner);
            AllowUnratedSwitch = FindViewById<Switch>(Resource.Id.create_sub_account_allow_unrated_switch);
            AllowNsfwSwitch = FindViewById<Switch>(Resource.Id.create_sub_account_allow_nsfw_switch);

            BtnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            BtnCancel.Click += BtnCancel_Click;
            BtnAdd = FindViewById<Button>(Resource.Id.btnAdd);
            BtnAdd.Click += BtnAdd_Click;

            // The placeholder goes at index 0 ahead of the configured ratings, so spinner
            // positions index straight into TVRatingsOptions and SetSelection(0) starts on it.
            List<string> TVRatingList = new List<string>();
            TVRatingList.Add("Pick rating");
            TVRatingList.AddRange(Config.ParentalTVRatings);
            TVRatingsOptions = TVRatingList.ToArray();
            var TVRatingsSpinnerAdapter = new DefaultSpinnerAdapter(
                this,
                Resource.Layout.spinner_item,
                TVRatingsOptions,
                0f
            );
            TVRatingsSpinnerAdapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item);
            TVRatingsSpinner.Adapter = TVRatingsSpinnerAdapter;
            TVRatingsSpinner.ItemSelected += TVRatingsSpinner_ItemSelected;
            TVRatingsSpinner.SetSelection(0);

            // Built the same way as the TV list: placeholder first, then the configured movie
            // ratings.
            List<string> MovieRatingList = new List<string>();
            MovieRatingList.Add("Pick rating");
            MovieRatingList.AddRange(Config.ParentalMovieRatings);
            MovieRatingsOptions = MovieRatingList.ToArray();
            var MovieRatingsSpinnerAdapter = new DefaultSpinnerAdapter(
                this,
                Resource.Layout.spinner_item,
                MovieRatingsOptions,
                0f
            );
            MovieRatingsSpinnerAdapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item);
            MovieRatingsSpinner.Adapter = MovieRatingsSpinnerAdapter;
            MovieRatingsSpinner.ItemSelected += MovieRatingsSpinner_ItemSelected;
            MovieRatingsSpinner.SetSelection(0);

            // The switches write straight into AllowUnrated and AllowNsfw, which
            // IsParentalControlsDefault and UpdateParentalControls read.
            AllowUnratedSwitch.CheckedChange += AllowUnratedSwitch_CheckedChange;
            AllowNsfwSwitch.CheckedChange += AllowNsfwSwitch_CheckedChange;
        }

        /// <summary>
        /// Resets the backing values before finishing; the ratings become fixed values rather than
        /// the placeholder, and the spinners and switches themselves are not changed.
        /// </summary>
        void Clear()
        {
            Username.Text = "";
            Email.Text = "";
            FirstName.Text = "";
            LastName.Text = "";
            SelectedTVRating = "TV-14";
            SelectedMovieRating = "PG-13";
            AllowUnrated = false;
            AllowNsfw = false;
        }

        /// <summary>
        /// Passes straight to CreateSubAccount; the only change to input is the trimming done
        /// there.
        /// </summary>
        void Save()
        {
            CreateSubAccount();
        }

        void CreateSubAccount()
        {
            var newUser = new Identity_CreateUser_1();
            // Links the new user to the signed-in account; IsParent is set to 0 below.
            newUser.Data.Attributes.ParentAccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            // Leading and trailing whitespace is trimmed from every text field before sending.
            newUser.Data.Attributes.Username = Username.Text.Trim();
            newUser.Data.Attributes.Email = Email.Text.Trim();
            newUser.Data.Attributes.FirstName = FirstName.Text.Trim();
            newUser.Data.Attributes.LastName = LastName.Text.Trim();
            newUser.Data.Attributes.IsParent = 0;

            Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_CreateUser_1(
                    "",
                    newUser,
                    userResponse =>
                    {
                        // A null response counts as failure and gets the generic retry message.
                        if (userResponse != null)
                        {
                            RunOnUiThread(() =>
                            {
                                MainApplication.mFirebaseAnaltics.LogEvent("create_subaccount", new Bundle());
                                // Clear and Finish happen here only when no controls were chosen;
                                // otherwise UpdateParentalControls finishes the activity on every
                                // outcome.
                                if (!IsParentalControlsDefault)
                                {//User set some parental controls, lets send that as well before finishing
                                    // Uses the username returned by the server rather than the
                                    // typed text.
                                    UpdateParentalControls(userResponse.Data.Attributes.Username);
                                }
                                else
                                {
                                    Clear();
                                    Finish();
                                }
                            });
                            
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                MainApplication.DisplayOKDialog("Save Error", "Unable to create sub account. Please try again later.", this, null, null, false, true);
                            });
                        }
                    },
                    error =>
                    {
                        RunOnUiThread(() =>
                        {
                            // The error is shown as its ToString text.
                            MainApplication.DisplayOKDialog("Save Error", error.ToString(), this, null, null, false, true);
                        });
                    }
                ).Wait();
            });
        }

        /// <summary>
        /// Sends the rating and switch choices for the user just created; the activity finishes
        /// whether this succeeds or fails, after a dialog on failure, since the account itself
        /// already exists.
        /// </summary>
        void UpdateParentalControls(string username)
        {
            var newParentalControls = new Identity_UpdateParentalControls_1();

            newParentalControls.Data.Id = username;
            newParentalControls.Data.Attributes.ParentalAccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            // A placeholder rating is sent as null. Example: picking "TV-PG" stores and sends
            // "tv-pg", while "Pick rating" is stored as "pick rating" and sent as null.
            newParentalControls.Data.Attributes.ParentalTv = (SelectedTVRating.ToLower() != "pick rating") ? SelectedTVRating : null;
            newParentalControls.Data.Attributes.ParentalMovie = (SelectedMovieRating.ToLower() != "pick rating") ? SelectedMovieRating : null;
            // Switch states go out as the strings "1" or "0".
            newParentalControls.Data.Attributes.AllowUnrated = AllowUnrated ? "1" : "0";
            newParentalControls.Data.Attributes.AllowNsfw = AllowNsfw ? "1" : "0";

            Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_UpdateParentalControls_1(
                    username,
                    newParentalControls,
                    parentalControlsResponse =>
                    {
                        RunOnUiThread(() =>
                        {
                            if (parentalControlsResponse != null)
                            {
                                Finish();
                            }
                            else
                            {
                                MainApplication.DisplayOKDialog("Save Error", $"Unable to save parental controls. Please try updating parental controls for this sub account later.", this, () => { Finish(); }, null, false, true);
                            }
                        });
                    },
                    error =>
                    {
                        RunOnUiThread(() =>
                        {
                            MainApplication.DisplayOKDialog("Save Error", $"Unable to save parental controls. Please try updating parental controls for this sub account later.", this, () => { Finish(); }, null, false, true);
                        });
                    }
                ).Wait();
            });
        }

        private void TVRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position indexes the same array the adapter shows, so position 0 is the
            // placeholder; the value is lowercased before storing.
            SelectedTVRating = TVRatingsOptions[e.Position].ToLower();
        }

        private void MovieRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SelectedMovieRating = MovieRatingsOptions[e.Position].ToLower();
        }

        private void AllowUnratedSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AllowUnrated = e.IsChecked;
        }

        private void AllowNsfwSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AllowNsfw = e.IsChecked;
        }

        void BtnAdd_Click(object sender, EventArgs e)
        {
            Save();
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            // Finish runs only if the user confirms; nothing is cleared or sent.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () => Finish(), null, true, true);
        }
    }
}
