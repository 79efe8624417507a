/*
 * Shows the signed-in account's equipment in a vertical list and lets the user ask for their
 * devices to be restarted. OnCreate ties the adapter to the Equipments list once. Every OnStart
 * reloads that list on a worker task, and the callback clears and refills the same list object on
 * the UI thread before telling the adapter to redraw. The reactivate button first asks for
 * confirmation, and only the dialog's OK action sends the restart request.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Activities
{
	[Activity(Label = "MyEquipmentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MyEquipmentActivity : BaseActivity
	{
        

        protected override int LayoutResource
        {
            get { return Resource.Layout.activity_my_equipment; }
        }

        /// <summary>
        /// OnCreate hands this list object to the adapter, and LoadEquipment clears and refills it
        /// in place rather than assigning a new list.
        /// </summary>
        public List<GetEquipmentLocationResultRecord_1> Equipments = new List<GetEquipmentLocationResultRecord_1>();


        private RecyclerView RVMyEquipment;
        private RecyclerView.LayoutManager RVMyEquipmentLayoutManager;
        private MyEquipmentAdapter RVMyEquipmentAdapter;
        private Button BtnReactivateBox { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("My Equipment");

            RVMyEquipmentAdapter = new MyEquipmentAdapter(Equipments);

            RVMyEquipment = FindViewById<RecyclerView>(Resource.Id.rvMyEquipment);
            RVMyEquipment.FocusableInTouchMode = false;
            RVMyEquipment.SetAdapter(RVMyEquipmentAdapter);

            // Vertical and not reversed, so rows appear top to bottom in the order the response
            // lists them.
            RVMyEquipmentLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            RVMyEquipment.SetLayoutManager(RVMyEquipmentLayoutManager);

            BtnReactivateBox = FindViewById<Button>(Resource.Id.btnReactivateBox);
            // The click only opens the confirmation dialog. The restart request is sent from that
            // dialog's OK action.
            BtnReactivateBox.Click += RefreshBoxesConfirm;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Runs on every start, including when the user comes back from another screen, so the
            // list is fetched again each time.
            LoadEquipment();
        }

        public void LoadEquipment()
        {
            // The service call runs on a worker task. Wait blocks that worker, not the UI thread,
            // until the call finishes.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                EquipmentLocService.Account_GetEquipmentLoc_1(request, response =>
                {
                    // A null response leaves the current list as it is. The error callback is
                    // empty, so a failed load shows no message.
                    if (response != null)
                    {
                        RunOnUiThread(() =>
                        {
                            // Clearing first makes a reload replace the rows instead of adding to
                            // them. This runs on the UI thread because the adapter reads the same
                            // list.
                            Equipments.Clear();

                            // Copies the records into the shared list in the order the response
                            // gives them.
                            foreach (GetEquipmentLocationResultRecord_1 equipment in response.Output.Result.RecordIdSequence)
                        {
                            //Pass this to the Adapter and on the complete nofify it.
                            Equipments.Add(equipment);
                        }

                            RVMyEquipmentAdapter.NotifyDataSetChanged();

                            RVMyEquipmentAdapter.NotifyDataSetChanged();

                            return;
                        });
                }
            }, error =>
            {
            }).Wait();

            });

            return;
        }
    
    /// <summary>
    /// Confirm that the user does want to restart their equipment box.
    /// </summary>
    /// <param name="sender">Ignored.</param>
    /// <param name="e">Ignored.</param>
    public void RefreshBoxesConfirm(object sender, EventArgs e)
    {
            // Only the OK action restarts the devices. RefreshBoxes ignores its sender and args,
            // so null is passed for both.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to restart your devices?", this, () =>
            {
                RefreshBoxes(null, null);
            }, null, true);
        }

        /// <summary>
        /// Send the request to restart their equipment box.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        public void RefreshBoxes(object sender, EventArgs e)
        {
            // Runs off the UI thread. The analytics event and the success dialog happen only when
            // the reset is accepted; a refusal or an error shows an error dialog.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                EquipmentService.Account_SendHit_1(request, response =>
                {
                    // Only a ReturnStatus of "false", compared without regard to case, counts as a
                    // refusal. For example, "FALSE" is refused, while "true" or any other text is
                    // treated as accepted.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        RunOnUiThread(() =>
                        {
                            MainApplication.mFirebaseAnaltics.LogEvent("reactivate_equipment", new Bundle());

                            MainApplication.DisplayOKDialog("Great!", "Your devices are being reset.", this);
                        });
                    }
                    else
                    {
                        MainApplication.DisplayOKDialog("Error", "Unable to reset your devices. Please try again later.", this);
                    }
                }, error =>
                {
                    MainApplication.DisplayOKDialog("Error", "Unable to reset your devices. Please try again later.", this);
                }).Wait();
            });
        }

    }
}
