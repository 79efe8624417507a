/*
 * Binds equipment-location records to rows inflated from cell_myequipment. OnCreateViewHolder
 * builds a holder that finds the four value labels once, and OnBindViewHolder copies the record at
 * that position into them.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Helpers
{
    /// <summary>
    /// The account's equipment: what each device is, its MAC address, serial number and location.
    /// </summary>
    public class MyEquipmentAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Kept by reference, not copied, so rows follow the caller's list once the caller notifies
        /// the adapter of a change.
        /// </summary>
        readonly List<GetEquipmentLocationResultRecord_1> Items;

        public MyEquipmentAdapter(List<GetEquipmentLocationResultRecord_1> data)
        {
            Items = data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView adds the row to the parent itself.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_myequipment, parent, false);

            return new MyEquipmentAdapterViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = Items[position];
            var holder = viewHolder as MyEquipmentAdapterViewHolder;

            holder.Item.Text = item.ItemDesc;
            holder.MacAddress.Text = item.MACAddress;
            holder.SerialNumber.Text = item.SerialNumber;
            holder.Location.Text = item.Location;
        }

        /// <summary>
        /// A null list shows no rows instead of throwing.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;
    }

    public class MyEquipmentAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Item { get; set; }
        public TextView MacAddress { get; set; }
        public TextView SerialNumber { get; set; }
        public TextView Location { get; set; }

        /// <summary>
        /// The lookups run once per holder, and a reused holder keeps these references across
        /// binds.
        /// </summary>
        public MyEquipmentAdapterViewHolder(View itemView) : base(itemView)
        {
            Item = itemView.FindViewById<TextView>(Resource.Id.lblMyEQItemValue);
            MacAddress = itemView.FindViewById<TextView>(Resource.Id.lblMyEQMacAddyValue);
            SerialNumber = itemView.FindViewById<TextView>(Resource.Id.lblMyEQSerialNumValue);
            Location = itemView.FindViewById<TextView>(Resource.Id.txtMyEQLocationEditText);
        }
    }
}
