/*
 * Lists service locations, showing each one's title as an area name and its address lines. Binding
 * normalizes the title in place on the model, so later readers see the changed text, and that
 * includes the analytics event and the details screen. The "Map It" button stores the selected
 * location in MainApplication.Shared and opens the location details activity.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Xamarin.Essentials;
using Android.Text;
using Android.Content.Res;
using SolraFen.ViewModels;
using Newtonsoft.Json;
using Android.App;
using SolraFen.Services;
using SolraFen.Utilities;
using Android.Text.Style;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.SupportChat;
using SolraFen.Models;
using SolraFen.ViewModels.API.Engage;

namespace SolraFen.Droid.Helpers
{
    public class ServiceLocationsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Set only through the constructor.
        /// </summary>
        private PaymentCenters_1 DataSet;
        private OnItemClickListener ClickListener;
        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }

        public ServiceLocationsAdapter(PaymentCenters_1 myDataSet, OnItemClickListener listener)
        {
            this.DataSet = myDataSet;
            ClickListener = listener;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_servicelocation, parent, false);

            return new ViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder vh = (ViewHolder)holder;

            vh.ServiceLocation = DataSet.Data[position];

            // Rewrites the model's title so it ends in "Area". "Springfield Location" becomes
            // "Springfield Area", "Main Street" becomes "Main Street Area", and "North Area" is
            // left alone. Because the new title ends in "area", binding the same item again leaves
            // it unchanged.
            if (!vh.ServiceLocation.Attributes.Title.EndsWith("area", StringComparison.OrdinalIgnoreCase))
            {
                vh.ServiceLocation.Attributes.Title = $"{vh.ServiceLocation.Attributes.Title.Replace(" Location", "", StringComparison.OrdinalIgnoreCase)} Area";
            }

            // Each address element becomes its own line.
            string addressOutput = string.Join("\n", vh.ServiceLocation.Attributes.Address);
            vh.AreaLabel.Text = vh.ServiceLocation.Attributes.Title;
            vh.AddressLabel.Text = addressOutput;
        }

        public override int ItemCount
        {
            get
            {
                // Reports an empty list when no data set was given.
                if (DataSet == null)
                {
                    return 0;
                }
                return DataSet.Data.Count;
            }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public PaymentCenters_1_Data_1 ServiceLocation { get; set; }

            public TextView AreaLabel { get; set; }

            public TextView AddressLabel { get; set; }

            public Button MapItButton { get; set; }

            public ViewHolder(View itemView) : base(itemView)
            {
                this.AreaLabel = itemView.FindViewById<TextView>(Resource.Id.text_service_location_area);
                this.AddressLabel = itemView.FindViewById<TextView>(Resource.Id.text_service_location_address);

                this.MapItButton = itemView.FindViewById<Button>(Resource.Id.btn_service_location_map_it);
                this.MapItButton.Click += MapItButton_Click;
            }

            /// <summary>
            /// Logs the normalized title, then passes the location through MainApplication.Shared
            /// rather than intent extras. ClearTop with SingleTop means an existing details
            /// activity in the task is brought forward with the activities above it removed, and it
            /// receives the new intent.
            /// </summary>
            private void MapItButton_Click(object sender, EventArgs e)
            {
                var eventTrack = new Bundle();
                eventTrack.PutString("location_name", this.ServiceLocation.Attributes.Title);
                MainApplication.mFirebaseAnaltics.LogEvent("service_location_view", eventTrack);

                MainApplication.Shared.SelectedServiceLocation = this.ServiceLocation;
                Intent intent = new Intent(this.ItemView.Context, typeof(SolraFen.Droid.Activities.ServiceLocationDetailsActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                this.ItemView.Context.StartActivity(intent);
            }
        }
    }
}
