/*
 * Lists voicemail messages as striped rows showing the received date, the caller's number and the
 * message length, and highlights one selected row. Each row has a load button, a delete button and
 * a long press. Each of these goes through its own holder callback and adapter relay to LoadClick,
 * DeleteClick or ItemLongClick, with the row's adapter position. SelectedPosition is state set
 * from outside, and the highlight changes only when rows are rebound.
 */
using System;
using System.Collections.Generic;

using SolraFen.Utilities;

using Android.Views;
using Android.Widget;


using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Helpers
{
    class VMMessagesAdapter : RecyclerView.Adapter
    {
        public event EventHandler<VMMessagesAdapterClickEventArgs> DeleteClick;
        public event EventHandler<VMMessagesAdapterClickEventArgs> LoadClick;
        public event EventHandler<VMMessagesAdapterClickEventArgs> ItemLongClick;
        List<Voicemail_GetMessages_Data_1> items = new List<Voicemail_GetMessages_Data_1>();

        /// <summary>
        /// -1 means nothing is selected, since no adapter position is negative. Changing this
        /// redraws nothing by itself; the affected rows must be rebound, for example by notifying
        /// the adapter.
        /// </summary>
        public int SelectedPosition = -1;

        public VMMessagesAdapter(List<Voicemail_GetMessages_Data_1> data)
        {
            items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = Resource.Layout.VoiceMailMessageItem;
            var itemView = LayoutInflater.From(parent.Context).Inflate(resId, parent, false);

            // Argument order matters: load callback second, long press third and delete fourth,
            // matching the holder's parameter order.
            var vh = new VMMessagesAdapterViewHolder(itemView, OnLoadClick, OnLongClick, OnDeleteClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            Voicemail_GetMessages_Data_1 item = items[position];

            VMMessagesAdapterViewHolder holder = viewHolder as VMMessagesAdapterViewHolder;

            // Set on every bind, so a recycled holder always carries the id of the message it now
            // shows.
            holder.MsgId = item.Id;

            // CreatedDate is read as Unix time. The format puts the short date on the first line
            // and the 12-hour time with AM/PM on the second.
            var date = Utilities.Date.FromUnixTime(item.Attributes.CreatedDate);

            holder.LblMsgDate.Text = date.ToString(("M/d/yy\nh:mm tt"));
            holder.LblMsgNumber.Text = Input.FormatPhoneNumber(item.Attributes.FromNumber);

            var length = TimeSpan.FromSeconds(item.Attributes.LengthInSeconds);

            // Messages of an hour or more include hours, so 3725 seconds gives 1:02:05; shorter
            // ones show minutes and seconds, so 125 seconds gives 2:05.
            if (item.Attributes.LengthInSeconds >= 3600)
                holder.LblMsgLength.Text = length.ToString(@"h\:mm\:ss");
            else
                holder.LblMsgLength.Text = length.ToString(@"m\:ss");

            // The stripe is applied first so the selected background below can override it. The
            // else branch only hides the bar because the stripe is already in place.
            if (position % 2 == 0)
                holder.Container.SetBackgroundResource(Resource.Drawable.bureau_table_row_odd);
            else
                holder.Container.SetBackgroundResource(Resource.Drawable.bureau_table_row_even);

            if (position == SelectedPosition)
            {
                holder.Container.SetBackgroundResource(Resource.Drawable.voicemailitem_active);
                holder.ActiveBar.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.ActiveBar.Visibility = ViewStates.Gone;
            }
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        void OnLoadClick(VMMessagesAdapterClickEventArgs args)
        {
            LoadClick?.Invoke(this, args);
        }

        void OnLongClick(VMMessagesAdapterClickEventArgs args)
        {
            ItemLongClick?.Invoke(this, args);
        }

        void OnDeleteClick(VMMessagesAdapterClickEventArgs args)
        {
            DeleteClick?.Invoke(this, args);
        }
    }

    public class VMMessagesAdapterViewHolder : RecyclerView.ViewHolder
    {
        public string MsgId { get; set; }

        public View Container { get; set; }
        public View ActiveBar { get; set; }

        public TextView LblMsgDate { get; set; }
        public TextView LblMsgTime { get; set; }
        public TextView LblMsgNumber { get; set; }
        public TextView LblMsgLength { get; set; }

        public Button BtnDeleteMessage { get; set; }
        public Button BtnLoadMsg { get; set; }

        public VMMessagesAdapterViewHolder(View itemView, Action<VMMessagesAdapterClickEventArgs> clickListener,
                            Action<VMMessagesAdapterClickEventArgs> longClickListener,
                            Action<VMMessagesAdapterClickEventArgs> deleteClickListener) : base(itemView)
        {
            Container = itemView.FindViewById<View>(Resource.Id.listItemContent);
            ActiveBar = itemView.FindViewById<View>(Resource.Id.selectBar);
            LblMsgDate = itemView.FindViewById<TextView>(Resource.Id.txtDateTime);
            LblMsgNumber = itemView.FindViewById<TextView>(Resource.Id.txtPhoneNumber);
            LblMsgLength = itemView.FindViewById<TextView>(Resource.Id.txtMsgLength);
            BtnDeleteMessage = itemView.FindViewById<Button>(Resource.Id.btnDelete);
            // Each button reports the position read at tap time, so recycled holders stay
            // accurate.
            BtnDeleteMessage.Click += (sender, e) => deleteClickListener(new VMMessagesAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            BtnLoadMsg = itemView.FindViewById<Button>(Resource.Id.btnLoad);
            BtnLoadMsg.Click += (sender, e) => clickListener(new VMMessagesAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            // The long press covers the whole row, while loading and deleting need their own
            // buttons.
            itemView.LongClick += (sender, e) => longClickListener(new VMMessagesAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    /// <summary>
    /// All three events share this type; which event is raised tells the subscriber which action
    /// was taken.
    /// </summary>
    public class VMMessagesAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
