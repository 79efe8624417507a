/*
 * Fills the details screen from the location held in
 * MainApplication.Shared.SelectedServiceLocation. It looks up the matching office for hours and
 * phones. ShowLocation runs on create and again on restart. It writes the views and stores two
 * strings, FullAddress and FirstPhone. The map button and the phone text act on these stored
 * strings, not on the views.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolraFen.Shared;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// One service location (MainApplication.Shared.SelectedServiceLocation): name, address, the
    /// opening hours and phone numbers that Config.ServiceLocations keeps for it, and a map link.
    /// </summary>
    [Activity(Label = "ServiceLocationDetailsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ServiceLocationDetailsActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_service_location_details;

        TextView Name { get; set; }
        TextView Address { get; set; }
        TextView Hours { get; set; }
        TextView Phone { get; set; }
        Button BtnMap { get; set; }

        /// <summary>
        /// Written by ShowLocation and read by the click handlers; empty until a location has been
        /// shown.
        /// </summary>
        string FullAddress { get; set; } = "";
        string FirstPhone { get; set; } = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Service Location");

            Name = FindViewById<TextView>(Resource.Id.service_location_details_name);
            Address = FindViewById<TextView>(Resource.Id.service_location_details_address);
            Hours = FindViewById<TextView>(Resource.Id.service_location_details_hours_value);
            Phone = FindViewById<TextView>(Resource.Id.service_location_details_phone);
            BtnMap = FindViewById<Button>(Resource.Id.service_location_details_map_button);

            BtnMap.Click += BtnMap_Click;
            Phone.Click += Phone_Click;

            ShowLocation();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            // Re-reads the shared selection when the activity returns from being stopped, so a
            // selection changed meanwhile is shown.
            ShowLocation();
        }

        void ShowLocation()
        {
            var location = MainApplication.Shared.SelectedServiceLocation;
            // With no selection, the views and stored strings keep whatever they held.
            if (location == null)
            {
                return;
            }

            // A null address counts as no lines. The address text is then empty, and only the
            // title can match an office.
            var lines = location.Attributes.Address ?? new System.Collections.Generic.List<string>();
            Name.Text = location.Attributes.Title;
            Address.Text = string.Join("\n", lines);
            // For lines "12 Main St" and "Springfield", the view shows them on two lines and the
            // map query gets "12 Main St, Springfield".
            FullAddress = string.Join(", ", lines);

            // The office is matched by its area name or first address line.
            var office = Config.ServiceLocations.FirstOrDefault(x =>
                location.Attributes.Title.StartsWith(x.Area, StringComparison.OrdinalIgnoreCase) ||
                (lines.Count > 0 && lines[0].Equals(x.Address1, StringComparison.OrdinalIgnoreCase)));

            // The first matching entry wins, so the order of Config.ServiceLocations decides
            // between several matches.
            if (office != null)
            {
                Hours.Text = $"Mon - Fri: {office.HoursMF}\nSat: {office.HoursSat}";
                // Blank slots are dropped. If only Phone1 and Phone3 are set, two lines show in
                // that order and FirstPhone is Phone1.
                var phones = new[] { office.Phone1, office.Phone2, office.Phone3, office.Phone4 }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
                Phone.Text = string.Join("\n", phones);
                FirstPhone = phones.FirstOrDefault() ?? "";
            }
            else
            {
                // Cleared so that a restart onto a location with no office shows nothing stale.
                Hours.Text = "";
                Phone.Text = "";
                FirstPhone = "";
            }
        }

        void BtnMap_Click(object sender, EventArgs e)
        {
            var bundle = new Bundle();
            bundle.PutString("location_name", Name.Text);
            // The event is logged with the name as displayed.
            MainApplication.mFirebaseAnaltics.LogEvent("service_location_map", bundle);

            // The geo URI with a q parameter asks a map app to search for the address.
            // EscapeDataString percent-encodes the spaces and commas.
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("geo:0,0?q=" + Uri.EscapeDataString(FullAddress)));
            StartActivity(intent);
        }

        void Phone_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(FirstPhone))
            {
                // Only digits survive, so "(555) 123-4567" dials as "5551234567". ActionDial opens
                // the dialer with the number filled in and does not place the call.
                var number = new string(FirstPhone.Where(char.IsDigit).ToArray());
                StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.FromParts("tel", number, null)));
            }
        }
    }
}
