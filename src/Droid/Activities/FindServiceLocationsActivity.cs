/*
 * Loads the payment-center list on a background task and, on the UI thread, gives the result to a
 * ServiceLocationsAdapter. A missing result or a failed call shows an error dialog with the
 * service's first error detail, or the general API message when there is none. The activity is the
 * adapter's click listener but ignores row taps.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Services;
using SolraFen.Shared;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// The provider's walk-in locations; each row (ServiceLocationsAdapter) opens its details.
    /// </summary>
    [Activity(Label = "FindServiceLocationsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FindServiceLocationsActivity : BaseActivity, ServiceLocationsAdapter.OnItemClickListener
    {
        protected override int LayoutResource => Resource.Layout.activity_service_locations;

        RecyclerView RVServiceLocations { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Find Service Locations");

            RVServiceLocations = FindViewById<RecyclerView>(Resource.Id.service_locations_recycler);
            RVServiceLocations.FocusableInTouchMode = false;
            RVServiceLocations.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            LoadLocations();
        }

        void LoadLocations()
        {
            // The service call runs on a pool thread, and Wait holds that thread until a callback
            // has run; views change only inside RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                PaymentCenterService.PaymentCenters_List_1(response =>
                {
                    RunOnUiThread(() =>
                    {
                        // A response with a null Result counts as an error, not as an empty list.
                        if (response != null && response.Output.Result != null)
                        {
                            RVServiceLocations.SetAdapter(new ServiceLocationsAdapter(response.Output.Result, this));
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Error", Config.GeneralAPIError, this);
                        }
                    });
                }, errors =>
                {
                    RunOnUiThread(() =>
                    {
                        // The first error's Detail is shown when it is non-blank; otherwise the
                        // general API message is used.
                        var detail = errors?.Errors?.FirstOrDefault()?.Detail;
                        MainApplication.DisplayOKDialog("Error", string.IsNullOrWhiteSpace(detail) ? Config.GeneralAPIError : detail, this);
                    });
                }).Wait();
            });
        }

        // Rows act through their own "Map it" button; a tap on the row itself does nothing.
        public void OnClick(View view, int position)
        {
        }
    }
}
