/*
 * Fills the form from the selected sub-account and its parental-control record, both taken from a
 * Shared key/value pair; a new empty object is used when either half is null. Save validates the
 * e-mail and works out separately whether the e-mail and the controls differ from the stored
 * values. It then starts one background request for each changed part. Done counts the answers on
 * the UI thread, and only the last one re-enables Update and either closes the screen or shows a
 * save error. The rating spinners keep the chosen option lower-cased for Save to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Edits the sub-account picked on My Account (MainApplication.Shared.Fragment_MyAccount_SelectedSubAccount):
    /// its e-mail and parental controls. Only what changed is sent; the screen closes when all
    /// updates have answered.
    /// </summary>
    [Activity(Label = "EditSubAccountActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditSubAccountActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_edit_subaccount;

        Identity_GetUserChildren_Data_1 SubAccount { get; set; }
        Identity_GetUserChildren_Included_1 SubAccountParentalControls { get; set; }

        TextView Name { get; set; }
        TextView Username { get; set; }
        EditText Email { get; set; }
        Spinner TVRatingsSpinner { get; set; }
        Spinner MovieRatingsSpinner { get; set; }
        Switch AllowUnratedSwitch { get; set; }
        Switch AllowNsfwSwitch { get; set; }
        Button BtnUpdate { get; set; }
        Button BtnCancel { get; set; }

        string[] TVRatingsOptions { get; set; }
        string[] MovieRatingsOptions { get; set; }
        /// <summary>
        /// Lower-cased copies of the chosen option, including "pick rating" when the placeholder is
        /// chosen.
        /// </summary>
        string SelectedTVRating { get; set; } = "";
        string SelectedMovieRating { get; set; } = "";
        /// <summary>
        /// Number of update requests still unanswered; Save sets it and Done counts it down.
        /// </summary>
        int UpdateCount { get; set; }
        /// <summary>
        /// True once any answered update has failed; cleared at the start of each save.
        /// </summary>
        bool UpdateFailed { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Edit Sub-Account");

            SubAccount = MainApplication.Shared.Fragment_MyAccount_SelectedSubAccount.Key ?? new Identity_GetUserChildren_Data_1();
            SubAccountParentalControls = MainApplication.Shared.Fragment_MyAccount_SelectedSubAccount.Value ?? new Identity_GetUserChildren_Included_1();

            Name = FindViewById<TextView>(Resource.Id.edit_subaccount_name_value);
            Username = FindViewById<TextView>(Resource.Id.edit_subaccount_username_value);
            Email = FindViewById<EditText>(Resource.Id.edit_subaccount_email_value);
            TVRatingsSpinner = FindViewById<Spinner>(Resource.Id.parentalcontrols_tvratings_spinner);
            MovieRatingsSpinner = FindViewById<Spinner>(Resource.Id.parentalcontrols_movieratings_spinner);
            AllowUnratedSwitch = FindViewById<Switch>(Resource.Id.parentalcontrols_allowunrated_switch);
            AllowNsfwSwitch = FindViewById<Switch>(Resource.Id.parentalcontrols_allownsfw_switch);
            BtnUpdate = FindViewById<Button>(Resource.Id.edit_subaccount_update_button);
            BtnUpdate.Click += BtnUpdate_Click;
            BtnCancel = FindViewById<Button>(Resource.Id.edit_subaccount_cancel_button);
            BtnCancel.Click += BtnCancel_Click;

            // Index 0 is a placeholder, as on the other parental-control screens.
            TVRatingsOptions = new List<string> { "Pick rating" }.Concat(Config.ParentalTVRatings).ToArray();
            var tvAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.spinner_item, TVRatingsOptions, 0f);
            tvAdapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item);
            TVRatingsSpinner.Adapter = tvAdapter;
            TVRatingsSpinner.ItemSelected += TVRatingsSpinner_ItemSelected;

            MovieRatingsOptions = new List<string> { "Pick rating" }.Concat(Config.ParentalMovieRatings).ToArray();
            var movieAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.spinner_item, MovieRatingsOptions, 0f);
            movieAdapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item);
            MovieRatingsSpinner.Adapter = movieAdapter;
            MovieRatingsSpinner.ItemSelected += MovieRatingsSpinner_ItemSelected;

            LoadData();
        }

        void LoadData()
        {
            var attributes = SubAccount.Attributes;
            var controls = SubAccountParentalControls.Attributes;

            // Trim drops the separating space when either name part is empty or null.
            Name.Text = $"{attributes.FirstName} {attributes.LastName}".Trim();
            Username.Text = attributes.Username;
            Email.Text = attributes.Email;

            // Ratings are stored lower-case; the options are compared upper-cased as on Edit Account.
            SelectedTVRating = (controls.ParentalTv ?? "").ToLower();
            SelectedMovieRating = (controls.ParentalMovie ?? "").ToLower();
            // FindIndex gives -1 for a stored rating that is not among the options, and Math.Max
            // turns that into 0, the placeholder.
            TVRatingsSpinner.SetSelection(Math.Max(0, Array.FindIndex(TVRatingsOptions, x => x.Equals(SelectedTVRating, StringComparison.OrdinalIgnoreCase))));
            MovieRatingsSpinner.SetSelection(Math.Max(0, Array.FindIndex(MovieRatingsOptions, x => x.Equals(SelectedMovieRating, StringComparison.OrdinalIgnoreCase))));
            // Only the exact string "1" turns a switch on; any other value, null included, reads
            // as off.
            AllowUnratedSwitch.Checked = controls.AllowUnrated == "1";
            AllowNsfwSwitch.Checked = controls.AllowNsfw == "1";
        }

        void Save()
        {
            var attributes = SubAccount.Attributes;
            var controls = SubAccountParentalControls.Attributes;
            // The trim means spaces around an address neither fail validation nor count as a
            // change.
            var email = Email.Text.Trim();

            // An empty e-mail passes this check and is then treated as unchanged, so it never
            // clears the stored address.
            if (email.Length > 0 && !email.IsValidEmail())
            {
                MainApplication.DisplayOKDialog("Save Error", "Please enter a valid email address.", this);
                return;
            }

            // The comparison ignores case, so a change in letter case alone is not sent.
            var emailChanged = email.Length > 0 && !email.Equals(attributes.Email, StringComparison.OrdinalIgnoreCase);
            // The placeholder, lower-cased by the ItemSelected handlers, means no rating; it
            // becomes an empty string here and is sent as null below.
            var tvRating = SelectedTVRating != "pick rating" ? SelectedTVRating : "";
            var movieRating = SelectedMovieRating != "pick rating" ? SelectedMovieRating : "";
            var allowUnrated = AllowUnratedSwitch.Checked ? "1" : "0";
            var allowNsfw = AllowNsfwSwitch.Checked ? "1" : "0";
            // Both sides are normalised the same way, with a null rating read as empty and switch
            // values as "1" or "0", so an untouched form compares equal. For example, a stored
            // AllowUnrated of null against an off switch gives "0" on both sides.
            var controlsChanged = !tvRating.Equals(controls.ParentalTv ?? "", StringComparison.OrdinalIgnoreCase) ||
                !movieRating.Equals(controls.ParentalMovie ?? "", StringComparison.OrdinalIgnoreCase) ||
                allowUnrated != (controls.AllowUnrated == "1" ? "1" : "0") ||
                allowNsfw != (controls.AllowNsfw == "1" ? "1" : "0");

            // When nothing differs, the screen closes without sending any request.
            if (!emailChanged && !controlsChanged)
            {
                Finish();
                return;
            }

            // The count is set before either request starts, so the first answer cannot bring it
            // to zero while the second is still due. For example, with both parts changed it
            // starts at 2: the first Done leaves 1 and returns, and the second reaches 0.
            UpdateCount = (emailChanged ? 1 : 0) + (controlsChanged ? 1 : 0);
            UpdateFailed = false;
            // Stays disabled until Done has seen every answer, so another tap cannot start an
            // overlapping save.
            BtnUpdate.Enabled = false;

            if (emailChanged)
            {
                var request = new Identity_UpdateUserChild_1();
                request.Data.Id = attributes.Username;
                request.Data.Attributes.Email = email;

                Task.Factory.StartNew(() =>
                {
                    // A null response counts as a failure, the same as the error callback.
                    IdentityService.Identity_UpdateUserChild_1(MainApplication.CurrentUserInfo.Username, attributes.Username, request,
                        response => Done(response != null),
                        errors => Done(false)).Wait();
                });
            }

            if (controlsChanged)
            {
                var request = new Identity_UpdateParentalControls_1();
                request.Data.Id = attributes.Username;
                request.Data.Attributes.ParentalAccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                // Empty ratings are sent as null, and the switches are always sent as "1" or "0".
                request.Data.Attributes.ParentalTv = tvRating.Length > 0 ? tvRating : null;
                request.Data.Attributes.ParentalMovie = movieRating.Length > 0 ? movieRating : null;
                request.Data.Attributes.AllowUnrated = allowUnrated;
                request.Data.Attributes.AllowNsfw = allowNsfw;

                Task.Factory.StartNew(() =>
                {
                    IdentityService.Identity_UpdateParentalControls_1(attributes.Username, request,
                        response => Done(response != null),
                        errors => Done(false)).Wait();
                });
            }
        }

        // Called once per answered update; the last one closes the screen or reports a failure.
        void Done(bool success)
        {
            RunOnUiThread(() =>
            {
                // This runs on the UI thread, so the two callbacks, which may arrive on different
                // pool threads, change the counter one at a time. A single failure fails the whole
                // save.
                UpdateFailed |= !success;
                UpdateCount--;

                if (UpdateCount > 0)
                {
                    return;
                }

                BtnUpdate.Enabled = true;

                if (UpdateFailed)
                {
                    // The screen stays open with the user's edits, so the save can be tried again.
                    MainApplication.DisplayOKDialog("Save Error", "Unable to update sub account. Please try again later.", this);
                }
                else
                {
                    MainApplication.mFirebaseAnaltics.LogEvent("edit_subaccount", new Bundle());
                    Finish();
                }
            });
        }

        void TVRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes the same array the adapter was built from, so position 0 yields
            // "pick rating".
            SelectedTVRating = TVRatingsOptions[e.Position].ToLower();
        }

        void MovieRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SelectedMovieRating = MovieRatingsOptions[e.Position].ToLower();
        }

        void BtnUpdate_Click(object sender, EventArgs e)
        {
            Save();
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only the confirming choice closes the screen, and the edits are lost.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () => Finish(), null, true, true);
        }
    }
}
