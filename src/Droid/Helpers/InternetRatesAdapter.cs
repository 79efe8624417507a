/*
 * Shows a list of internet rate groups in a RecyclerView, one row per entry of the filtered list.
 * Each bound row keeps its own rate and the full rate list, and SetView passes both to
 * Shared.Config.ParseInternetRates to get three prices, one for each subscription column. A price
 * that comes back as zero is shown as N/A, and any other price as a monthly US-dollar amount.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Activities;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Engage;
using SolraFen.ViewModels.App;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SolraFen.Droid.Helpers
{
    public class InternetRatesAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// The full list is handed to every row along with that row's own rate, so the price parser
        /// can see the other groups. The row count is not based on this list.
        /// </summary>
        private List<RateGroups_GetInternetRates_Data_1> AllSpeedRates { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
        /// <summary>
        /// The entries that are actually displayed: position N in this list is row N, and ItemCount
        /// follows its size.
        /// </summary>
        private List<RateGroups_GetInternetRates_Data_1> FilteredSpeedRates { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
        OnItemClickListener ClickListener;

        /// <summary>
        /// Both lists are stored as references, not copied, so later changes the caller makes to
        /// them appear after the next bind or data-change notice.
        /// </summary>
        public InternetRatesAdapter(List<RateGroups_GetInternetRates_Data_1> filteredSpeedRates, List<RateGroups_GetInternetRates_Data_1> allSpeedRates, OnItemClickListener listener)
        {
            FilteredSpeedRates = filteredSpeedRates;
            AllSpeedRates = allSpeedRates;
            ClickListener = listener;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.internet_rates_item, parent, false);

            var vh = new ViewHolder(itemView);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ViewHolder;
            // Rows are recycled, so every bind overwrites the rate and the rate list left on the
            // holder by the previous entry.
            vh.Rate = FilteredSpeedRates[position];
            vh.AllRates = AllSpeedRates;
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            // A null entry leaves the row untouched, so a recycled row would keep the texts from
            // whatever it showed before.
            if (vh.Rate != null)
            {
                ClearView(vh);

                // The parser gets the whole list and not only this entry, so a row's prices may
                // depend on other groups.
                var formatted = Shared.Config.ParseInternetRates(vh.Rate, vh.AllRates);

                var desc = vh.Rate.Attributes.Title;
                var bpRate = Input.GetSafeUSCurrency(formatted.WithBasicPlus);
                var bbRate = Input.GetSafeUSCurrency(formatted.WithBroadcastBasic);
                var soloRate = Input.GetSafeUSCurrency(formatted.WithoutSubscription);

                vh.ServiceDescription.Text = desc;
                // Zero doubles as the no-price marker. For example, a GetSafeUSCurrency result of
                // 0 shows "N/A", while 49.99 shows FormatUSCurrency's text for 49.99 with "/mo"
                // appended.
                vh.WithBasicPlus.Text = bpRate == decimal.Zero ? "N/A" : $"{Input.FormatUSCurrency(bpRate)}/mo";
                vh.WithBroadcastBasic.Text = bbRate == decimal.Zero ? "N/A" : $"{Input.FormatUSCurrency(bbRate)}/mo";
                vh.StandAlone.Text = soloRate == decimal.Zero ? "N/A" : $"{Input.FormatUSCurrency(soloRate)}/mo";
            }
        }

        public void ClearView(ViewHolder vh)
        {
            vh.ServiceDescription.Text = "";
            vh.WithBasicPlus.Text = "";
            vh.WithBroadcastBasic.Text = "";
            vh.StandAlone.Text = "";
        }

        public override int ItemCount
        {
            get
            {
                // With no filtered list the adapter reports zero rows, so OnBindViewHolder is not
                // asked to index into a null list.
                if (FilteredSpeedRates == null || FilteredSpeedRates == null)
                {
                    return 0;
                }

                return FilteredSpeedRates.Count;
            }
        }

        /// <summary>
        /// Holds the four text fields, which are looked up once when the row is inflated, plus the
        /// data last bound to the row.
        /// </summary>
        public class ViewHolder : RecyclerView.ViewHolder
        {
            public RateGroups_GetInternetRates_Data_1 Rate { get; set; }
            public List<RateGroups_GetInternetRates_Data_1> AllRates { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
            public TextView ServiceDescription { get; set; }
            public TextView WithBasicPlus { get; set; }
            public TextView WithBroadcastBasic { get; set; }
            public TextView StandAlone { get; set; }

            public ViewHolder(View itemView) : base(itemView)
            {
                ServiceDescription = itemView.FindViewById<TextView>(Resource.Id.tvServiceDescription);
                WithBasicPlus = itemView.FindViewById<TextView>(Resource.Id.tvWithBasicPlus);
                WithBroadcastBasic = itemView.FindViewById<TextView>(Resource.Id.tvWithBroadcastBasic);
                StandAlone = itemView.FindViewById<TextView>(Resource.Id.tvStandAlone);
            }
        }

        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }
    }
}
