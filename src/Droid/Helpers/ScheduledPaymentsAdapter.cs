/*
 * Shows scheduled payment records as recycler rows with the scheduled date, the amount, a masked
 * payment method and the reference code. Only each row's remove button is wired. Its tap goes
 * through the holder's callback to the adapter's OnClick relay and out through ItemClick with the
 * row's adapter position, so ItemClick here means that row's remove button was pressed.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Views;
using Android.Widget;

using SolraFen.Utilities;
using SolraFen.ViewModels.API;

using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;

namespace SolraFen.Droid.Helpers
{
    class ScheduledPaymentsAdapter : RecyclerView.Adapter
    {
        public event EventHandler<ScheduledPaymentsAdapterClickEventArgs> ItemClick;
        public event EventHandler<ScheduledPaymentsAdapterClickEventArgs> ItemLongClick;
        /// <summary>
        /// Held by reference from the caller; ItemCount and binding read it directly, so changes
        /// show only after the adapter is notified.
        /// </summary>
        List<GetScheduledPaymentResultRecord_1> items;

        public ScheduledPaymentsAdapter(List<GetScheduledPaymentResultRecord_1> data)
        {
            items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = Resource.Layout.ScheduledPaymentsTableRow;
            var itemView = LayoutInflater.From(parent.Context)
                        .Inflate(resId, parent, false);

            var vh = new ScheduledPaymentsAdapterViewHolder(itemView, OnClick, OnLongClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            GetScheduledPaymentResultRecord_1 item = items[position];

            ScheduledPaymentsAdapterViewHolder holder = viewHolder as ScheduledPaymentsAdapterViewHolder;

            // Only the expiry date decides the label: an empty or whitespace expiry is treated as
            // a bank account, and any other text as a card.
            if (string.IsNullOrWhiteSpace(item.EXPIREDATE)) //BANK ACCOUNT
            {
                // Upper-casing first lets a lowercase mask be removed too: "xxxx1234" becomes
                // "XXXX1234" and then "1234". A null MOPNUMBER would throw here.
                holder.PaymentMethod.Text = "Account ending in " + item.MOPNUMBER.ToUpper().Replace("X", "");
            }
            else //CREDIT CARD
            {
                holder.PaymentMethod.Text = "Card ending in " + item.MOPNUMBER.ToUpper().Replace("X", "");
            }

            // The date and the reference code are shown exactly as received, with no parsing or
            // formatting.
            holder.ScheduledDate.Text = item.SCHEDULEDDATE;
            // The amount is in US dollars whatever the device's locale, always with two decimals.
            holder.PaymentAmount.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(item.AMOUNT));
            holder.ReferenceNumber.Text = item.REFCODE;
            
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        void OnClick(ScheduledPaymentsAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }

        void OnLongClick(ScheduledPaymentsAdapterClickEventArgs args)
        {
            ItemLongClick?.Invoke(this, args);
        }
    }

    public class ScheduledPaymentsAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView ScheduledDate { get; set; }
        public TextView PaymentAmount { get; set; }
        public TextView PaymentMethod { get; set; }
        public TextView ReferenceNumber { get; set; }
        /// <summary>
        /// This is the only view in the row that gets a click handler; neither the row itself nor a
        /// long press raises anything.
        /// </summary>
        public ConstraintLayout RemoveButton { get; set; }

        public ScheduledPaymentsAdapterViewHolder(View itemView, Action<ScheduledPaymentsAdapterClickEventArgs> clickListener,
                            Action<ScheduledPaymentsAdapterClickEventArgs> longClickListener) : base(itemView)
        {
            ScheduledDate = itemView.FindViewById<TextView>(Resource.Id.txtScheduledDate);
            PaymentAmount = itemView.FindViewById<TextView>(Resource.Id.txtPaymentAmount);
            PaymentMethod = itemView.FindViewById<TextView>(Resource.Id.txtPaymentMethod);
            ReferenceNumber = itemView.FindViewById<TextView>(Resource.Id.txtReferenceNumber);
            RemoveButton = itemView.FindViewById<ConstraintLayout>(Resource.Id.cmdRemove);
            // The position is read at tap time, so after recycling the removal targets the row
            // currently shown.
            RemoveButton.Click += (sender, e) => clickListener(new ScheduledPaymentsAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    /// <summary>
    /// Gives ItemClick subscribers the row view and its position so they can find the record in the
    /// list they passed in.
    /// </summary>
    public class ScheduledPaymentsAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
