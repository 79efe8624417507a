/*
 * Lists voicemail boxes as striped rows, each labelled with the box's formatted phone number plus
 * an unread count when there are unread messages. Taps and long presses on a row reach ItemClick
 * and ItemLongClick through the holder's callbacks and the adapter's relays, carrying the row's
 * adapter position. The box list is read by reference from the caller on every bind and count.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;

using SolraFen.Droid.Activities;

using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;

namespace SolraFen.Droid.Helpers
{
    class VMIndexAdapter : RecyclerView.Adapter
    {
        public event EventHandler<VMIndexAdapterClickEventArgs> ItemClick;
        public event EventHandler<VMIndexAdapterClickEventArgs> ItemLongClick;
        /// <summary>
        /// The constructor replaces this empty list with its argument, so rows read the caller's
        /// list.
        /// </summary>
        List<VoiceMailInfo> items = new List<VoiceMailInfo>();

        public VMIndexAdapter(List<VoiceMailInfo> data)
        {
            items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = Resource.Layout.VoiceMailIndexItem;
            var itemView = LayoutInflater.From(parent.Context).Inflate(resId, parent, false);

            var vh = new VMIndexAdapterViewHolder(itemView, OnClick, OnLongClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            VoiceMailInfo item = items[position];

            VMIndexAdapterViewHolder holder = viewHolder as VMIndexAdapterViewHolder;

            // The label is assigned fresh before the unread suffix is appended with +=, so a
            // recycled holder does not keep the previous box's suffix.
            holder.BoxLabel.Text = Utilities.Input.FormatPhoneNumber(items[position].MailBoxInfo.Attributes.PhoneNumber);

            string unreadText = " ";
            // A count of zero or less leaves only the phone number; 3 unread appends " (3 unread)
            // >" after the number.
            if (items[position].MailBoxInfo.Attributes.TotalUnreadVoicemails == 1)
            {
                holder.BoxLabel.Text += unreadText + "(" + items[position].MailBoxInfo.Attributes.TotalUnreadVoicemails + " unread) >";
            }
            else if (items[position].MailBoxInfo.Attributes.TotalUnreadVoicemails > 1)
            {
                holder.BoxLabel.Text += unreadText + "(" + items[position].MailBoxInfo.Attributes.TotalUnreadVoicemails + " unread) >";
            }

            // With zero-based positions, even indexes use the odd-row drawable, as the other table
            // adapters do.
            if (position % 2 == 0)
                holder.BoxContainer.SetBackgroundResource(Resource.Drawable.bureau_table_row_odd);
            else
                holder.BoxContainer.SetBackgroundResource(Resource.Drawable.bureau_table_row_even);
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        void OnClick(VMIndexAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }

        void OnLongClick(VMIndexAdapterClickEventArgs args)
        {
            ItemLongClick?.Invoke(this, args);
        }
    }

    public class VMIndexAdapterViewHolder : RecyclerView.ViewHolder
    {
        public AndroidX.ConstraintLayout.Widget.ConstraintLayout BoxContainer { get; set; }
        public TextView BoxLabel { get; set; }

        public VMIndexAdapterViewHolder(View itemView, Action<VMIndexAdapterClickEventArgs> clickListener,
                            Action<VMIndexAdapterClickEventArgs> longClickListener) : base(itemView)
        {
            // ItemView is the base-class property that the base constructor sets from itemView, so
            // both refer to the same view here.
            BoxContainer = ItemView.FindViewById<ConstraintLayout>(Resource.Id.cmdContainer);
            BoxLabel = itemView.FindViewById<TextView>(Resource.Id.lblPhoneNumber);

            // AdapterPosition is read at tap time, so recycled holders report the row they
            // currently show.
            itemView.Click += (sender, e) => clickListener(new VMIndexAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            itemView.LongClick += (sender, e) => longClickListener(new VMIndexAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    public class VMIndexAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
