/*
 * Binds each bill record in the list it is given to a row showing the billing period and amount
 * due. The adapter keeps the caller's list itself, so the caller changes the rows by editing that
 * list and calling NotifyDataSetChanged. Each view holder reports taps through a callback. The
 * adapter forwards it as ItemClick with the row's adapter position at tap time.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Helpers
{
    /// <summary>
    /// One row per bill: its period and amount. A tap on the row or its details control raises
    /// ItemClick.
    /// </summary>
    public class BillHistoryAdapter : RecyclerView.Adapter
    {
        public event EventHandler<BillHistoryAdapterClickEventArgs> ItemClick;
        readonly List<GetBillingInfoResultRecord> Items;

        public BillHistoryAdapter(List<GetBillingInfoResultRecord> data)
        {
            Items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_bill_history, parent, false);

            // The holder gets the adapter's OnClick as a plain callback, so it raises ItemClick
            // without holding the adapter.
            return new BillHistoryAdapterViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = Items[position];
            var holder = viewHolder as BillHistoryAdapterViewHolder;

            // The from and to values are shown as they come, joined by " - ".
            holder.Period.Text = $"{item.BILLFROM} - {item.BILLTO}";
            // AMOUNTDUE is parsed with Input.GetSafeUSCurrency, then formatted as US currency.
            holder.Amount.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(item.AMOUNTDUE));
        }

        /// <summary>
        /// A null list counts as no rows.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        void OnClick(BillHistoryAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }
    }

    public class BillHistoryAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Period { get; set; }
        public TextView Amount { get; set; }
        public View BtnDetails { get; set; }

        public BillHistoryAdapterViewHolder(View itemView, Action<BillHistoryAdapterClickEventArgs> clickListener) : base(itemView)
        {
            Period = itemView.FindViewById<TextView>(Resource.Id.cellLblBillHistoryCol1);
            Amount = itemView.FindViewById<TextView>(Resource.Id.cellLblBillHistoryCol2);
            BtnDetails = itemView.FindViewById<View>(Resource.Id.cellBtnBillHistoryDetails);

            // AdapterPosition is read at tap time, not bind time, so a recycled holder reports the
            // row it shows now. It can be -1 while the row is being removed.
            itemView.Click += (sender, e) => clickListener(new BillHistoryAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            // The details control is optional in the layout; when present it raises the same event
            // as a tap on the row.
            if (BtnDetails != null)
            {
                BtnDetails.Click += (sender, e) => clickListener(new BillHistoryAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            }
        }
    }

    public class BillHistoryAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        /// <summary>
        /// Index into the list the adapter was built with.
        /// </summary>
        public int Position { get; set; }
    }
}
