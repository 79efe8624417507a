/*
 * Shows the current and the selected internet speed plans side by side and submits the speed
 * change. The selected speed record and MAC address come from MainApplication.Shared. Init binds
 * the views and buttons, then LoadViewData fills in prices and descriptions. Ordering asks for
 * confirmation, sends the change on a background task and brings each reply back with
 * RunOnUiThread. On success it logs an analytics purchase event, then offers an equipment
 * reactivation request before closing the activity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "InternetUpgradeActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InternetUpgradeActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_internet_upgrade;

        private TextView CurrentPlanDescription { get; set; }
        private TextView CurrentPlanPrice { get; set; }
        private TextView NewPlanDescription { get; set; }
        private TextView NewPlanPrice { get; set; }
        private TextView BalanceChange { get; set; }
        private TextView Terms { get; set; }

        // Buttons
        private Button BtnCancel { get; set; }
        private Button BtnOrderNow { get; set; }
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Change Speed");
            Init();
        }

        /// <summary>
        /// Views and handlers are bound again on restart. Clear runs first to drop the old Click
        /// subscriptions; otherwise each restart would add another handler, and one tap would order
        /// or cancel several times.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            Clear();
            Init();
        }

        /// <summary>
        /// OnCreate calls this after base.OnCreate, and OnRestart calls it after Clear. It looks up
        /// the views, subscribes the two button handlers, then fills the views from the shared
        /// selection.
        /// </summary>
        public void Init()
        {
            //set up controls
            CurrentPlanDescription = FindViewById<TextView>(Resource.Id.CurrentPlanDescription);
            CurrentPlanPrice = FindViewById<TextView>(Resource.Id.CurrentPlanPrice);
            NewPlanPrice = FindViewById<TextView>(Resource.Id.NewPlanPrice);
            NewPlanDescription = FindViewById<TextView>(Resource.Id.NewPlanDescription);
            BalanceChange = FindViewById<TextView>(Resource.Id.BalanceChange);
            Terms = FindViewById<TextView>(Resource.Id.Terms);

            //set up buttons
            BtnCancel = FindViewById<Button>(Resource.Id.BtnCancel);
            BtnCancel.Click += BtnCancel_Click;
            BtnOrderNow = FindViewById<Button>(Resource.Id.BtnOrderNow);
            BtnOrderNow.Click += BtnOrderNow_Click;

            LoadViewData();
        }

        public void LoadViewData()
        {
            // With no selected speed nothing is written, so the views keep their current text,
            // which is empty after Clear.
            GetSpeedChangeResultRecord_1 speed = MainApplication.Shared.Activity_InternetService_SelectedSpeed;
            if(speed != null)
            {
                // Both rates go through Input.GetSafeUSCurrency to become decimals. For example,
                // rates of 79.99 and 59.99 give a Diff of 20.00, which FormatUSCurrency turns into
                // the balance change text.
                decimal NewPrice = SolraFen.Utilities.Input.GetSafeUSCurrency(speed.ToRate);
                decimal OldPrice = SolraFen.Utilities.Input.GetSafeUSCurrency(speed.FromRate);
                decimal Diff = (NewPrice - OldPrice);

                // C2 formats with two decimals in the current culture's currency style.
                NewPlanPrice.Text = NewPrice.ToString("C2");
                CurrentPlanPrice.Text = OldPrice.ToString("C2");
                // Spaces go around each slash, so a description like 100M/10M shows as 100M / 10M.
                NewPlanDescription.Text = speed.ToServiceCodeDesc.Replace("/", " / ");
                CurrentPlanDescription.Text = speed.FromServiceCodeDesc.Replace("/", " / ");
                BalanceChange.Text = SolraFen.Utilities.Input.FormatUSCurrency(Diff, true);
            }
        }

        /// <summary>
        /// Empties the price and description views, leaving Terms as it is, and detaches both
        /// button handlers. Init is its counterpart and subscribes them again.
        /// </summary>
        public void Clear()
        {
            //Clear view data
            NewPlanPrice.Text = String.Empty;
            CurrentPlanPrice.Text = String.Empty;
            NewPlanDescription.Text = String.Empty;
            CurrentPlanDescription.Text = String.Empty;
            BalanceChange.Text = String.Empty;

            //unsubscribe
            BtnCancel.Click -= BtnCancel_Click;
            BtnOrderNow.Click -= BtnOrderNow_Click;
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // On OK the views are emptied and the handlers detached before the activity closes.
            // Null is passed as the Cancel action, so nothing else runs on Cancel.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                Clear();
                Finish();
            }, null, true, true, "OK", "Cancel");
        }

        private void BtnOrderNow_Click(object sender, EventArgs e)
        {
            OrderNow();
        }

        /// <summary>
        /// The request is built before the confirmation dialog, so it carries the selection as it
        /// was at the tap; with no speed selected, as LoadViewData allows, it shows the error instead.
        /// </summary>
        private void OrderNow()
        {
            GetSpeedChangeResultRecord_1 speed = MainApplication.Shared.Activity_InternetService_SelectedSpeed;
            if (speed == null)
            {
                MainApplication.DisplayOKDialog("Error", "Please try again later or call 1-800-555-0100.", this);
                return;
            }
            // The MAC address comes from the same shared state as the speed and is sent as stored,
            // with no check here.
            string MacAddress = MainApplication.Shared.Activity_InternetService_SelectedMacAddress;
            ApiRequest<SetSpeedChangeRequest_1> request = new ApiRequest<SetSpeedChangeRequest_1>();

            // The request copies the from and to service code, campaign code and campaign group,
            // so the server receives both sides of the change.
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            request.input.FromServiceCode = speed.FromServiceCode;
            request.input.FromCampaignCode = speed.FromCampaignCode;
            request.input.FromCampaignGroup = speed.FromCampaignGroup;
            request.input.ToCampaignCode = speed.ToCampaignCode;
            request.input.ToCampaignGroup = speed.ToCampaignGroup;
            request.input.ToServiceCode = speed.ToServiceCode;
            request.input.MACAddress = MacAddress;

            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to upgrade your internet speed?", this, () =>
            {
                // The service call is started and waited on inside a background task, so the UI
                // thread is not blocked. Each callback returns through RunOnUiThread before it
                // shows dialogs or finishes.
                Task.Factory.StartNew(()=> {
                    InternetSpeedService.Account_SetSpeedChange_1(request, response =>{
                        RunOnUiThread(() =>
                        {
                            // Success needs response, Output and Result all present and a
                            // ReturnStatus other than "false" in any casing. Any other status text
                            // counts as success.
                            if (response != null && response.Output != null && response.Output.Result != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                            {
                                try
                                {
                                    Android.OS.Bundle purchase_param = new Android.OS.Bundle();
                                    purchase_param.PutString("speed_value", speed.ToServiceCode);
                                    // The logged price is the rate difference as a double, not the
                                    // new rate; 79.99 and 59.99 give roughly 20.
                                    purchase_param.PutString("price", (Convert.ToDouble(speed.ToRate) - Convert.ToDouble(speed.FromRate)).ToString());
                                    MainApplication.mFirebaseAnaltics.LogEvent("ecommerce_purchase", purchase_param);

                                }
                                catch (Exception ex)
                                {
                                    Console.Write(ex);
                                }
                                // Confirming this dialog sends the reactivation request. The
                                // second action passed here finishes the activity straight away
                                // without sending it.
                                MainApplication.DisplayOKDialog("Awesome!", "Just a heads up we need to restart all of your equipment so things will be down for a few minutes.", this, () =>
                                {
                                    //Start this async method and don't wait for it.  If we wait the UI will hang while the equipment is being reactivated.
                                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                                    {
                                        // Only the account number is sent. The success and error
                                        // replies both log reactivate_equipment and close the
                                        // activity, so the screen ends the same way whether or not
                                        // reactivation went through.
                                        ApiRequest<BaseRequestViewModel> EqRequest = new ApiRequest<BaseRequestViewModel>();
                                        EqRequest.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                                        EquipmentService.Account_SendHit_1(EqRequest, EqResponse =>
                                        {
                                            RunOnUiThread(() =>
                                            {
                                                MainApplication.mFirebaseAnaltics.LogEvent("reactivate_equipment", new Android.OS.Bundle());
                                                Finish();
                                            });
                                        }, ex =>
                                        {
                                            RunOnUiThread(() =>
                                            {
                                                MainApplication.mFirebaseAnaltics.LogEvent("reactivate_equipment", new Android.OS.Bundle());
                                                Finish();
                                            });
                                        })
                                        .Wait();
                                    });
                                }, () =>
                                {
                                    Finish();
                                });
                            }
                            else
                            {
                                // This branch runs when no Result came back or when its status was
                                // "false". In the second case the server's ReturnMessage replaces
                                // the generic text.
                                string ErrorMessage = "Please try again later or call 1-800-555-0100.";
                                if (response != null && response.Output != null && response.Output.Result != null)
                                {
                                    ErrorMessage = response.Output.Result.ReturnMessage;
                                }
                                MainApplication.DisplayOKDialog("Error", ErrorMessage, this);
                            }
                        });
                        
                    }, error =>
                    {
                        // Whatever errors this callback receives, it shows the generic text and
                        // leaves the screen open for another try.
                        RunOnUiThread(() =>
                        {
                            MainApplication.DisplayOKDialog("Error", "Please try again later or call 1-800-555-0100.", this);
                        });
                        
                    })
                    .Wait();
                });
            }, null, true, true, "OK", "Cancel");
        }
    }
}
