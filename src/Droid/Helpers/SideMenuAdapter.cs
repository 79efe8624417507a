/*
 * Adapts a fixed array of strings to a list view for the side menu, inflating one row per entry
 * and putting the string in its text view. The indexer, Count and GetView all read the array given
 * to the constructor. Item ids are just positions.
 */
using System;

using Android.App;
using Android.Widget;
using Android.Views;

namespace SolraFen.Droid.Helpers
{
    public class SideMenuAdapter : BaseAdapter<String>
    {
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SideMenu_row, parent, false);

            var txtBillsOverview = view.FindViewById<TextView>(Resource.Id.txtBillsOverview);
            txtBillsOverview.Text = DataSet[position];
      
            return view;
        }

        public override long GetItemId(int position)
        {
            // Because the position doubles as the id, an id stays tied to an entry only while the
            // array is unchanged.
            return position;
        }

        #region Constructors
        Activity Context;
        string[] DataSet;

        public SideMenuAdapter(Activity context, string[] dataSet)
        {
            Context = context;
            DataSet = dataSet;
        }
        #endregion


        #region Properties
        public override int Count
        {
            get
            {
                return DataSet.Length;
            }
        }

        public override string this[int position]
        {
            get
            {
                return DataSet[position];
            }
        }
        #endregion
    }

}
