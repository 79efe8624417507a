/*
 * Renders the profile navigation entries as rows, each with an icon and a title, in a
 * RecyclerView. The caller supplies the entries and a listener. A tap on a row reports the row
 * view and its adapter position back to that listener.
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
using SolraFen.Droid.Fragments;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Xamarin.Essentials;

namespace SolraFen.Droid.Helpers
{
    public class MyAccountNavigationAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// Entries in display order. ProfileNavigationItem is parameterised with Intent, and this
        /// adapter reads only its IconResource and Title.
        /// </summary>
        private List<ProfileNavigationItem<Intent>> DataSet { get; set; } = new List<ProfileNavigationItem<Intent>>();
        OnItemClickListener ClickListener;

        public MyAccountNavigationAdapter(List<ProfileNavigationItem<Intent>> myDataSet, OnItemClickListener listener)
        {
            DataSet = myDataSet;
            ClickListener = listener;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated without attaching to the parent, because RecyclerView adds the row itself.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.profile_navigation_item, parent, false);
            var vh = new ViewHolder(itemView);
            // One click handler per row, attached when the row is made; it passes the row's
            // current position, so a reused row opens the item it now shows.
            itemView.Click += delegate { ClickListener.OnClick(itemView, vh.AdapterPosition); };
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ViewHolder;
            // The holder's NavigationItem is replaced on every bind. The default instance created
            // with the holder only sits there until the first bind.
            vh.NavigationItem = DataSet[position];
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            // A placeholder icon and an empty title go in first and are then replaced at once by
            // the entry's own values.
            ClearView(vh);
            vh.NavigationIcon.SetImageResource(vh.NavigationItem.IconResource);
            vh.NavigationTitle.Text = vh.NavigationItem.Title;
        }

        public void ClearView(ViewHolder vh)
        {
            vh.NavigationIcon.SetImageResource(Resource.Drawable.createaccount_card_security_code);
            vh.NavigationTitle.Text = "";
        }

        public override int ItemCount
        {
            get
            {
                // With no list there are no rows, so nothing is bound or indexed.
                if (DataSet == null)
                {
                    return 0;
                }
                return DataSet.Count;
            }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public ImageView NavigationIcon { get; set; }
            public TextView NavigationTitle { get; set; }
            public ProfileNavigationItem<Intent> NavigationItem { get; set; } = new ProfileNavigationItem<Intent>();

            public ViewHolder(View itemView) : base(itemView)
            {
                NavigationIcon = itemView.FindViewById<ImageView>(Resource.Id.includePhoneIcon);
                NavigationTitle = itemView.FindViewById<TextView>(Resource.Id.includePhoneTitle);
            }
        }

        /// <summary>
        /// Implemented by the caller. It receives the tapped row view and its AdapterPosition,
        /// which can be -1 (RecyclerView's no-position value) while adapter changes are still
        /// pending.
        /// </summary>
        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }

    }
}
