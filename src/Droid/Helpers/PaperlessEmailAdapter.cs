/*
 * Shows PaperlessEmail entries in cell_paperless_email rows and turns a tap on a row's remove
 * control into the adapter's ItemClick event. The tap travels from the holder's button Click to
 * the clickListener delegate, which is the adapter's OnClick, and then to ItemClick. It carries
 * the row view and the row's position at tap time, and callers map Position back into the list
 * they passed in.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace SolraFen.Droid.Helpers
{
    /// <summary>
    /// One paperless billing e-mail address; Pending until its owner verifies it.
    /// </summary>
    public class PaperlessEmail
    {
        public string EmailAddress { get; set; } = "";
        public bool Pending { get; set; }
    }

    /// <summary>
    /// The bill e-mail addresses. A verified row has a remove control, which raises ItemClick; a
    /// pending row shows that it awaits verification.
    /// </summary>
    public class PaperlessEmailAdapter : RecyclerView.Adapter
    {
        public event EventHandler<PaperlessEmailAdapterClickEventArgs> ItemClick;
        readonly List<PaperlessEmail> Items;

        public PaperlessEmailAdapter(List<PaperlessEmail> data)
        {
            // The list is kept by reference, so a Position from ItemClick indexes the caller's own
            // list.
            Items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_paperless_email, parent, false);

            return new PaperlessEmailAdapterViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = Items[position];
            var holder = viewHolder as PaperlessEmailAdapterViewHolder;

            holder.Email.Text = item.EmailAddress;
            // Exactly one of the pending label and the remove control is visible in each row. A
            // Gone control cannot be tapped, so pending addresses never raise ItemClick.
            holder.Pending.Visibility = item.Pending ? ViewStates.Visible : ViewStates.Gone;
            holder.BtnRemove.Visibility = item.Pending ? ViewStates.Gone : ViewStates.Visible;
        }

        public override int ItemCount => Items?.Count ?? 0;

        void OnClick(PaperlessEmailAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }
    }

    public class PaperlessEmailAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Email { get; set; }
        public TextView Pending { get; set; }
        public View BtnRemove { get; set; }

        public PaperlessEmailAdapterViewHolder(View itemView, Action<PaperlessEmailAdapterClickEventArgs> clickListener) : base(itemView)
        {
            Email = itemView.FindViewById<TextView>(Resource.Id.PaperEmRVTxtEmail);
            Pending = itemView.FindViewById<TextView>(Resource.Id.PaperEmRVPending);
            BtnRemove = itemView.FindViewById<View>(Resource.Id.PaperEmBtnRemove);
            // The handler is wired once per holder, not on each bind, so reused holders do not
            // stack handlers. AdapterPosition is read at tap time and can be NO_POSITION (-1), for
            // example while the row is being removed.
            BtnRemove.Click += (sender, e) => clickListener(new PaperlessEmailAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    public class PaperlessEmailAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
