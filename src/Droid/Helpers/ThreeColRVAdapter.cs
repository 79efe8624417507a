/*
 * Shows rows of up to three text columns from a list of string arrays and stripes the row
 * backgrounds by position. The first three elements of each array fill the three columns. A null
 * or empty value hides its column entirely instead of leaving a blank cell. Rows are laid out from
 * a single layout resource, and the column views are looked up once per holder.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using SolraFen.Utilities;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;

namespace SolraFen.Droid.Helpers
{
    class ThreeColRVAdapter : RecyclerView.Adapter
    {
        public event EventHandler<ThreeColRVAdapterClickEventArgs> ItemClick;
        public event EventHandler<ThreeColRVAdapterClickEventArgs> ItemLongClick;
        /// <summary>
        /// Every array must hold at least three entries; a shorter one throws
        /// IndexOutOfRangeException when its row is bound.
        /// </summary>
        List<string[]> Items;

        public ThreeColRVAdapter(List<string[]> data)
        {
            Items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = Resource.Layout.ThreeColRVAdapterViewHolder;
            var itemView = LayoutInflater.From(parent.Context)
                        .Inflate(resId, parent, false);

            var vh = new ThreeColRVAdapterViewHolder(itemView, OnClick, OnLongClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            string[] item = Items[position];

            ThreeColRVAdapterViewHolder holder = viewHolder as ThreeColRVAdapterViewHolder;

            PopulateColumn(holder.Col1, item[0]);
            PopulateColumn(holder.Col2, item[1]);
            PopulateColumn(holder.Col3, item[2]);

            // Positions count from zero, so position 0, the first and visually odd row, gets the
            // odd drawable, position 1 gets the even one, and so on.
            if (position % 2 == 0)
                holder.Row.SetBackgroundResource(Resource.Drawable.bureau_table_row_odd);
            else
                holder.Row.SetBackgroundResource(Resource.Drawable.bureau_table_row_even);
        }

        public override int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }

        void OnClick(ThreeColRVAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }

        void OnLongClick(ThreeColRVAdapterClickEventArgs args)
        {
            ItemLongClick?.Invoke(this, args);
        }

        /// <summary>
        /// Gone takes the column out of the layout instead of leaving a blank cell. Text and
        /// visibility are both set on every call, so a recycled holder never keeps an earlier row's
        /// state.
        /// </summary>
        void PopulateColumn(TextView view, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                view.Text = string.Empty;
                view.Visibility = ViewStates.Gone;
            }
            else
            {
                view.Text = value;
                view.Visibility = ViewStates.Visible;
            }
        }
    }

    /// <summary>
    /// Looks up the row container and the three column views once per inflated row, so binding does
    /// no repeated FindViewById calls.
    /// </summary>
    public class ThreeColRVAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ConstraintLayout Row { get; set; }

        public TextView Col1 { get; set; }
        public TextView Col2 { get; set; }
        public TextView Col3 { get; set; }

        public ThreeColRVAdapterViewHolder(View itemView, Action<ThreeColRVAdapterClickEventArgs> clickListener,
                            Action<ThreeColRVAdapterClickEventArgs> longClickListener) : base(itemView)
        {
            Row = itemView.FindViewById<ConstraintLayout>(Resource.Id.rowForDataPoints);

            Col1 = itemView.FindViewById<TextView>(Resource.Id.col1);
            Col2 = itemView.FindViewById<TextView>(Resource.Id.col2);
            Col3 = itemView.FindViewById<TextView>(Resource.Id.col3);
        }
    }

    public class ThreeColRVAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
