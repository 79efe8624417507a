/*
 * Lists text-alert settings, one row per record with its description and an on/off switch. The
 * adapter keeps its own DeepCopy of the incoming result. Each row's switch writes straight back
 * into the bound record's Status: "A" when checked and "I" when unchecked. The adapter's DataSet
 * therefore carries the user's current choices.
 */
using System;
using System.Security.Cryptography;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Xamarin.Essentials;
using Android.Text;
using Android.Content.Res;
using SolraFen.ViewModels;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;
using Android.App;
using SolraFen.Services;
using SolraFen.Utilities;
using Android.Text.Style;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.SupportChat;
using SolraFen.Models;
using SolraFen.ViewModels.API.Engage;

namespace SolraFen.Droid.Helpers
{
    public class ManageTextAlertsAdapter : RecyclerView.Adapter
    {
        public GetTextSettingsResult_1 DataSet { get; set; } = new GetTextSettingsResult_1();

        public ManageTextAlertsAdapter(GetTextSettingsResult_1 myDataSet)
        {
            // Switch changes are written into the records of the copy returned by DeepCopy, not
            // into the object passed in.
            this.DataSet = myDataSet.DeepCopy();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_managetextalerts, parent, false);

            return new ViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder vh = (ViewHolder)holder;
            
            vh.TextAlertSetting = DataSet.RecordIdSequence[position];
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            // Status is read before ClearView on purpose. Unchecking the switch there fires
            // CheckedChange, which could already rewrite this record's Status to "I". For example,
            // a record with "A" on a checked row: ClearView flips it to "I", then Checked = true
            // restores "A".
            var isActive = vh.TextAlertSetting.Status.Equals("A");

            ClearView(vh);

            vh.SettingTitle.Text = vh.TextAlertSetting.Description;
            vh.SettingSwitch.Checked = isActive ? true : false;

        }

        public void ClearView(ViewHolder vh)
        {
            vh.SettingTitle.Text = "";
            vh.SettingSwitch.Checked = false;
        }

        /// <summary>
        /// Reports an empty list while the data set or its RecordIdSequence is null.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (DataSet == null || DataSet.RecordIdSequence == null)
                {
                    return 0;
                }
                return DataSet.RecordIdSequence.Count;
            }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public TextView SettingTitle { get; set; }

            public Switch SettingSwitch { get; set; }

            public GetTextSettingsResultRecord_1 TextAlertSetting { get; set; } = new GetTextSettingsResultRecord_1();

            public ViewHolder(View itemView) : base(itemView)
            {
                this.SettingTitle = itemView.FindViewById<TextView>(Resource.Id.text_setting_desc);

                this.SettingSwitch = itemView.FindViewById<Switch>(Resource.Id.switch_text_option);
                this.SettingSwitch.CheckedChange += SettingSwitch_CheckedChange;
            }

            /// <summary>
            /// Android raises CheckedChange only on a real change. The handler maps checked to "A"
            /// and unchecked to "I" on whichever record is bound at that moment.
            /// </summary>
            private void SettingSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                if (e.IsChecked)
                {
                    this.TextAlertSetting.Status = "A";
                }
                else
                {
                    this.TextAlertSetting.Status = "I";
                }
            }
        }
    }
}
