/*
 * Lists speed-change offers in a RecyclerView and lets the user act on one from its row. Binding
 * turns each record's from and to rates into a monthly price difference. It splits the target
 * service description into download and upload text, and uses the record's message to decide
 * whether the row button places an order or dials a phone number. Ordering stores the chosen
 * record, and a MAC address found among the modem upgrades on MainApplication.Shared, before
 * InternetUpgradeActivity starts. Those shared values must therefore be set before the activity is
 * launched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using SolraFen.ViewModels.App;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SolraFen.Droid.Helpers
{
    public class InternetUpgradeAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// The records shown, one per row in list order, held as the reference passed to the
        /// constructor.
        /// </summary>
        private List<GetSpeedChangeResultRecord_1> DataSet { get; set; } = new List<GetSpeedChangeResultRecord_1>();
        OnItemClickListener ClickListener;

        public InternetUpgradeAdapter(List<GetSpeedChangeResultRecord_1> myDataSet, OnItemClickListener listener)
        {
            DataSet = myDataSet;
            ClickListener = listener;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.internet_up_down_upgrade_item, parent, false);

            var vh = new ViewHolder(itemView);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ViewHolder;
            // Binding overwrites the record on the reused holder. The button click handler reads
            // this field, so it acts on the entry the row currently shows.
            vh.Speed = DataSet[position];
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            if (vh.Speed != null)
            {
                // The reset comes first because a recycled row may have been hidden or may still
                // carry texts from another record.
                ClearView(vh);

                // Every row starts as orderable. Only a non-blank message further down turns this
                // off.
                vh.CanOrder = true;

                vh.FromRate = Input.GetSafeUSCurrency(vh.Speed.FromRate);
                vh.ToRate = Input.GetSafeUSCurrency(vh.Speed.ToRate);
                vh.Savings = Input.GetSafeUSCurrency(vh.Speed.Savings);
                // The result is positive for a price increase and negative for a decrease: going
                // from 50 to 65 gives 15, and going from 65 to 50 gives -15.
                vh.ChangeRate = Input.GetSafeUSCurrency(vh.ToRate - vh.FromRate);

                vh.BalanceChange.Text = $"{Input.FormatUSCurrency(vh.ChangeRate)}/mo";

                if (!string.IsNullOrWhiteSpace(vh.Speed.ToServiceCodeDesc))
                {
                    // Expects the download and upload parts to be separated by '/'. For example,
                    // "300 Mbps/20 Mbps" splits into "300 Mbps" and "20 Mbps".
                    var split = vh.Speed.ToServiceCodeDesc.Split('/');

                    if (split.Length > 1)
                    {
                        // Keeps only the digit characters of the first part, so "300 Mbps" becomes
                        // "300" and "1 Gig" becomes "1".
                        var downloadSpeed = string.Join("", split[0].ToCharArray().Where(char.IsDigit));

                        vh.DownloadSpeedValue.Text = downloadSpeed;

                        // The unit label comes from the same first part: "gig" or "gbps" in any
                        // letter case gives the Gig label, and anything else gives Mbps.
                        if (split[0].ToLower().Contains("gig") || split[0].ToLower().Contains("gbps"))
                        {
                            vh.DownloadDescription.Text = "Gig Download";
                        }
                        else
                        {
                            vh.DownloadDescription.Text = "Mbps Download";
                        }

                        // The upload text is the second part unchanged. Any parts after a second
                        // '/' are ignored.
                        vh.UploadDescription.Text = $"Up to {split[1]}";
                    }
                    else
                    {
                        //unexpected return value, possible incorrect premise
                        vh.ItemView.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    //unexpected return value, possible incorrect premise
                    vh.ItemView.Visibility = ViewStates.Gone;
                }

                // Hidden by default so a reused row does not keep the message from its previous
                // record.
                vh.Message.Visibility = ViewStates.Gone;

                // A non-blank message is shown under the row and switches the button to the
                // phone-call text. The click handler then dials instead of ordering.
                if (!string.IsNullOrWhiteSpace(vh.Speed.Msg))
                {
                    vh.CanOrder = false;
                    vh.Message.Text = vh.Speed.Msg;
                    vh.Message.Visibility = ViewStates.Visible;
                }

                if (vh.CanOrder)
                {
                    vh.LblOrderNow.Text = "ORDER NOW";
                }
                else
                {
                    vh.LblOrderNow.Text = "Call 1-800-555-0100";
                }
            }
        }

        public void ClearView(ViewHolder vh)
        {
            // Visibility is restored here because SetView hides the whole row when the description
            // is blank or has no '/'.
            vh.ItemView.Visibility = ViewStates.Visible;
            vh.DownloadSpeedValue.Text = "";
            vh.DownloadDescription.Text = "";
            vh.UploadDescription.Text = "";
            vh.BalanceChange.Text = "";
            vh.Message.Text = "";
            vh.LblOrderNow.Text = "";
        }

        public override int ItemCount
        {
            get
            {
                if (DataSet == null)
                {
                    return 0;
                }

                return DataSet.Count;
            }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public GetSpeedChangeResultRecord_1 Speed { get; set; }
            public TextView DownloadSpeedValue { get; set; }
            public TextView DownloadDescription { get; set; }
            public TextView UploadDescription { get; set; }
            public TextView BalanceChange { get; set; }
            public TextView Message { get; set; }
            public AndroidX.ConstraintLayout.Widget.ConstraintLayout BtnOrderNow { get; set; }
            public TextView LblOrderNow { get; set; }
            /// <summary>
            /// Decides what the order button does when tapped. It is set again on every bind of a
            /// non-null record.
            /// </summary>
            public bool CanOrder { get; set; }
            public decimal FromRate { get; set; }
            public decimal ToRate { get; set; }
            public decimal Savings { get; set; }
            /// <summary>
            /// ToRate minus FromRate, the value shown as the monthly change.
            /// </summary>
            public decimal ChangeRate { get; set; }

            public ViewHolder(View itemView) : base(itemView)
            {
                DownloadSpeedValue = itemView.FindViewById<TextView>(Resource.Id.tvDownloadSpeedValue);
                DownloadDescription = itemView.FindViewById<TextView>(Resource.Id.tvDownloadDescription);
                UploadDescription = itemView.FindViewById<TextView>(Resource.Id.tvUploadDescription);
                BalanceChange = itemView.FindViewById<TextView>(Resource.Id.tvBalanceChange);
                Message = itemView.FindViewById<TextView>(Resource.Id.tvMessage);
                LblOrderNow = itemView.FindViewById<TextView>(Resource.Id.lblOrderNow);
                BtnOrderNow = itemView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.btnOrderNow);
                // The handler is attached once per holder, so it reads the holder's current Speed
                // and CanOrder when tapped rather than the values present at creation.
                BtnOrderNow.Click += BtnOrderNow_Click;
            }

            /// <summary>
            /// Walks the modem upgrade entries and checks each entry's records for one with the
            /// same from and to service codes as this row. It returns the MACAddress of the first
            /// entry that matches, or an empty string when none match.
            /// </summary>
            public string GetMacAddress()
            {
                string mac = "";
                foreach (var item in MainApplication.Shared.Activity_InternetService_ModemUpgrades)
                {
                    if (item.Value.RecordIdSequence.Where(x => x.FromServiceCode == Speed.FromServiceCode && x.ToServiceCode == Speed.ToServiceCode).FirstOrDefault() != null)
                    {
                        mac = item.Key.MACAddress;
                        break;
                    }
                }
                return mac;
            }

            private void BtnOrderNow_Click(object sender, EventArgs e)
            {
                if (CanOrder)
                {
                    // Both values go into application-wide state before the activity starts,
                    // because the intent carries no extras.
                    MainApplication.Shared.Activity_InternetService_SelectedSpeed = Speed;
                    MainApplication.Shared.Activity_InternetService_SelectedMacAddress = GetMacAddress();

                    var intent = new Intent(ItemView.Context, typeof(InternetUpgradeActivity));
                    // SingleTop stops a repeated tap from stacking another copy of the activity
                    // when it is already on top.
                    intent.AddFlags(ActivityFlags.SingleTop);
                    ItemView.Context.StartActivity(intent);
                }
                else
                {
                    // ActionView with a tel: URI opens the dialer with the number filled in,
                    // rather than placing the call directly.
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("tel:18005550100"));
                    ItemView.Context.StartActivity(intent);
                }
            }
        }

        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }
    }
}
