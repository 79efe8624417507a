/*
 * Lists the current user's sub accounts, one row each, with alternating row backgrounds and Edit
 * and Remove buttons. Each item pairs a child user record (Key) with its matching included record
 * (Value). Edit stores the whole pair in MainApplication.Shared and opens the edit activity.
 * Remove confirms in a dialog and deletes the child by username on a background task. The result
 * is then reported on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Helpers
{
    public class SubAccountAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Key carries the child's name and username; the pair is passed whole to the edit screen.
        /// </summary>
        private List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>> DataSet { get; set; } = new List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>>();

        public SubAccountAdapter(List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>> myDataSet)
        {
            this.DataSet = myDataSet;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_subaccount, parent, false);

            return new ViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder vh = (ViewHolder)holder;

            vh.SubAccount = DataSet[position];

            // Stripes rows by position: 0 gray, 1 white, 2 gray, and so on. Both branches set the
            // background because recycled holders keep their old one.
            if (position % 2 == 0)
            {
                vh.Container.SetBackgroundResource(Resource.Color.brcolor_grayBackground);
            }
            else
            {
                vh.Container.SetBackgroundResource(Resource.Color.white_background_color);
            }
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            ClearView(vh);

            // Shows "First Last" from the child record's attributes.
            vh.Name.Text = $"{vh.SubAccount.Key.Attributes.FirstName} {vh.SubAccount.Key.Attributes.LastName}";
        }

        public void ClearView(ViewHolder vh)
        {
            vh.Name.Text = "";
        }

        public override int ItemCount
        {
            get
            {
                // Reports an empty list while the data set is null.
                return DataSet?.Count ?? 0;
            }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1> SubAccount { get; set; }

            public TextView Name { get; set; }

            public LinearLayout Container { get; set; }

            public ConstraintLayout EditButton { get; set; }

            public ConstraintLayout RemoveButton { get; set; }

            /// <summary>
            /// Handlers are attached once per holder and read SubAccount at click time, so they act
            /// on the row currently bound.
            /// </summary>
            public ViewHolder(View itemView) : base(itemView)
            {
                this.Name = itemView.FindViewById<TextView>(Resource.Id.text_subaccount_name);
                this.Container = itemView.FindViewById<LinearLayout>(Resource.Id.layout_subaccount_container);
                this.EditButton = itemView.FindViewById<ConstraintLayout>(Resource.Id.btn_subaccount_edit);
                this.EditButton.Click += EditButton_Click;

                this.RemoveButton = itemView.FindViewById<ConstraintLayout>(Resource.Id.btn_subaccount_remove);
                this.RemoveButton.Click += RemoveButton_Click;
            }

            /// <summary>
            /// The selected pair reaches EditSubAccountActivity through MainApplication.Shared, not
            /// through the intent.
            /// </summary>
            private void EditButton_Click(object sender, EventArgs e)
            {
                MainApplication.Shared.Fragment_MyAccount_SelectedSubAccount = this.SubAccount;

                Intent intent = new Intent(this.ItemView.Context, typeof(SolraFen.Droid.Activities.EditSubAccountActivity));
                intent.AddFlags(ActivityFlags.SingleTop);
                this.ItemView.Context.StartActivity(intent);
            }

            /// <summary>
            /// On confirm, a background task calls the delete service with the current user's and
            /// the child's usernames. Wait blocks that worker until a callback has run. The
            /// callbacks move to the UI thread through the row's context, cast to Activity.
            /// </summary>
            private void RemoveButton_Click(object sender, EventArgs e)
            {
                MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to remove this sub account?", MainApplication.CurrentActivity, () =>
                {
                    Task.Factory.StartNew(() =>
                    {
                        IdentityService.Identity_DeleteChild_1(MainApplication.CurrentUserInfo.Username, this.SubAccount.Key.Attributes.Username, (response) =>
                        {
                            ((Activity)this.ItemView.Context).RunOnUiThread(() =>
                            {
                                if (response.Equals("OK", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A success message appears only when the dashboard is in
                                    // front. Closing it switches the bottom navigation to the
                                    // my-account item; other activities show nothing on success.
                                    if (MainApplication.CurrentActivity.GetType() == typeof(SolraFen.Droid.Activities.DashboardActivity))
                                    {
                                        MainApplication.DisplayOKDialog("Success!", "Sub-Account deletion in progress. This may not be removed immediately.", MainApplication.CurrentActivity, () =>
                                        {
                                            ((Activities.DashboardActivity)MainApplication.CurrentActivity).SelectBottomNavigationItem(Resource.Id.action_myaccount);
                                        });
                                    }
                                }
                                else
                                {
                                    // A non-"OK" response shows the same message as the error
                                    // callback below.
                                    MainApplication.DisplayOKDialog("Error", "Unable to remove sub account. Please try again later.", MainApplication.CurrentActivity);
                                }
                            });
                        }, (error) =>
                        {
                            ((Activity)this.ItemView.Context).RunOnUiThread(() =>
                            {
                                MainApplication.DisplayOKDialog("Error", "Unable to remove sub account. Please try again later.", MainApplication.CurrentActivity);
                            });
                        }).Wait();
                    });
                }, null, true);
            }
        }
    }
}
