/*
 * Binds normalized payment-history records to cell_bill_payment_details rows, one payment per row.
 * Each holder finds its four value labels once, and OnBindViewHolder fills them from the record at
 * that position.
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
    /// The payments made against one bill: date received, amount, method and whether AutoPay made
    /// it (its description names AutoPay).
    /// </summary>
    public class PaymentDetailsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Held by reference; the adapter never changes it.
        /// </summary>
        readonly List<PaymentHistoryResultRecordNormalized> Items;

        public PaymentDetailsAdapter(List<PaymentHistoryResultRecordNormalized> data)
        {
            Items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_bill_payment_details, parent, false);

            return new PaymentDetailsAdapterViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = Items[position];
            // The as-cast receives a holder made by OnCreateViewHolder, the only holder type this
            // adapter creates.
            var holder = viewHolder as PaymentDetailsAdapterViewHolder;

            holder.PaymentReceived.Text = item.TransactionDate;
            // The raw Amount passes through the shared Input helpers, first to a currency value
            // and then to display text, rather than being shown as stored.
            holder.Amount.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(item.Amount));
            holder.PaymentMethod.Text = item.MOP;
            // A case-insensitive substring test on Description. "Recurring AutoPay" and "AUTOPAY"
            // give "Yes", while a null description becomes "" and gives "No".
            holder.AutoPay.Text = (item.Description ?? "").IndexOf("autopay", StringComparison.OrdinalIgnoreCase) >= 0 ? "Yes" : "No";
        }

        /// <summary>
        /// A null list yields zero rows.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;
    }

    public class PaymentDetailsAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView PaymentReceived { get; set; }
        public TextView Amount { get; set; }
        public TextView PaymentMethod { get; set; }
        public TextView AutoPay { get; set; }

        public PaymentDetailsAdapterViewHolder(View itemView) : base(itemView)
        {
            PaymentReceived = itemView.FindViewById<TextView>(Resource.Id.lblPDPaymentReceivedValue);
            Amount = itemView.FindViewById<TextView>(Resource.Id.lblPDAmountValue);
            PaymentMethod = itemView.FindViewById<TextView>(Resource.Id.lblPDPaymentMethodValue);
            AutoPay = itemView.FindViewById<TextView>(Resource.Id.lblPDAutoPayValue);
        }
    }
}
