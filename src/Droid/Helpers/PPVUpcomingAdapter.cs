/*
 * Binds pay-per-view events to recycler rows that show artwork and a title. Each row then shows
 * either the event's cleaned description with an order prompt or, once the event is ordered, its
 * showtime and channel. Taps and long presses travel from the view holder's handlers through the
 * adapter's private relays to ItemClick and ItemLongClick, carrying the row's adapter position.
 * Ordered status is looked up on every bind by matching the event's Ordered value against the
 * application-wide showtime list.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;

using FFImageLoading;

using AndroidX.RecyclerView.Widget;

using SolraFen.Models;
using AndroidX.ConstraintLayout.Widget;

namespace SolraFen.Droid.Helpers
{
    class PPVUpcomingAdapter : RecyclerView.Adapter
    {
        public event EventHandler<PPVUpcomingAdapterClickEventArgs> ItemClick;
        public event EventHandler<PPVUpcomingAdapterClickEventArgs> ItemLongClick;
        /// <summary>
        /// Held by reference from the caller, so changes to that list appear only after the adapter
        /// is notified.
        /// </summary>
        List<PPVEventData> items;

        public PPVUpcomingAdapter(List<PPVEventData> data)
        {
            items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = Resource.Layout.UpcomingPPVEventRowView;
            var itemView = LayoutInflater.From(parent.Context)
                        .Inflate(resId, parent, false);

            var vh = new PPVUpcomingAdapterViewHolder(itemView, OnClick, OnLongClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            PPVEventData item = items[position];

            PPVUpcomingAdapterViewHolder holder = viewHolder as PPVUpcomingAdapterViewHolder;

            // Artwork is preferred; the thumbnail is used when the artwork source is null, empty
            // or whitespace only.
            string imgSrc = item.Attributes.Artwork.Src;
            if (string.IsNullOrWhiteSpace(imgSrc))
                imgSrc = item.Attributes.Thumbnail.Src;

            ImageService.Instance
                .LoadUrl(imgSrc)
                .Into(holder.PPVUpImg);

            // Date, prompt visibility and channel text are all reset because holders are recycled;
            // otherwise a row that last showed an ordered event would keep its date and hidden
            // prompt.
            holder.PPVUpDate.Text = string.Empty;
            holder.PPVUpTitle.Text = item.Attributes.Title;
            // Strips paragraph tags and then collapses line breaks: "<p>A</p>\r\n\r\n<p>B</p>"
            // becomes "A\r\n\r\nB", then "A\n\nB", then "A\nB". This is a single pass, so a run of
            // three newlines still leaves two.
            holder.PPVUpChannel.Text = item.Attributes.Description.Replace("<p>", "").Replace("</p>", "");
            holder.PPVUpChannel.Text = holder.PPVUpChannel.Text.Replace("\r\n", "\n");
            holder.PPVUpChannel.Text = holder.PPVUpChannel.Text.Replace("\n\n", "\n");
            // Cuts one trailing newline by keeping everything before the last one, so "A\n"
            // becomes "A".
            if (holder.PPVUpChannel.Text.EndsWith("\n", StringComparison.OrdinalIgnoreCase))
                holder.PPVUpChannel.Text = holder.PPVUpChannel.Text.Substring(0, holder.PPVUpChannel.Text.LastIndexOf("\n", StringComparison.OrdinalIgnoreCase));

            holder.PPVUpDate.Visibility = ViewStates.Gone;
            holder.PPVOrderNow.Visibility = ViewStates.Visible;

            // Scans every showtime. The first whose Id equals the event's Ordered value swaps the
            // description for the channel, shows the date and hides the order prompt, and the
            // return ends the scan. HD must be exactly the string "true" to show (HD); any other
            // value shows (SD).
            foreach (PPVIncluded showtime in MainApplication.Shared.AllPPVEventShowtimes)
            {
                if (showtime.Id == item.Attributes.Ordered)
                {
                    holder.PPVUpDate.Text = (showtime.Attributes.Date + " @ " + showtime.Attributes.Time);
                    holder.PPVUpChannel.Text = "Channel " + showtime.Attributes.Channel + (showtime.Attributes.HD == "true" ? " (HD)" : " (SD)");
                    holder.PPVUpDate.Visibility = (ViewStates.Visible);
                    holder.PPVOrderNow.Visibility = (ViewStates.Gone);
                    return;
                }
            }
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        void OnClick(PPVUpcomingAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }

        void OnLongClick(PPVUpcomingAdapterClickEventArgs args)
        {
            ItemLongClick?.Invoke(this, args);
        }
    }

    public class PPVUpcomingAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ConstraintLayout PPVOrderNow { get; set; }
        public ImageView PPVUpImg { get; set; }
        public TextView PPVUpTitle { get; set; }
        public TextView PPVUpDate { get; set;}
        public TextView PPVUpChannel { get; set; }

        public PPVUpcomingAdapterViewHolder(View itemView, Action<PPVUpcomingAdapterClickEventArgs> clickListener,
                            Action<PPVUpcomingAdapterClickEventArgs> longClickListener) : base(itemView)
        {
            PPVOrderNow = itemView.FindViewById<ConstraintLayout>(Resource.Id.layoutOrderNow);
            PPVUpImg = itemView.FindViewById<ImageView>(Resource.Id.ppv_up_img);
            PPVUpTitle = itemView.FindViewById<TextView>(Resource.Id.ppv_up_title);
            PPVUpDate = itemView.FindViewById<TextView>(Resource.Id.ppv_up_date);
            PPVUpChannel = itemView.FindViewById<TextView>(Resource.Id.ppv_up_channel);

            // AdapterPosition is read at tap time rather than at construction, so a recycled
            // holder reports the row it currently shows.
            itemView.Click += (sender, e) => clickListener(new PPVUpcomingAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            itemView.LongClick += (sender, e) => longClickListener(new PPVUpcomingAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    /// <summary>
    /// Carries the tapped row view and its adapter position to subscribers.
    /// </summary>
    public class PPVUpcomingAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
