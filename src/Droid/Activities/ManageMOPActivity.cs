/*
 * Shows the account's saved payment methods in a RecyclerView and opens CreateMOPActivity to add
 * one. Each time the activity starts, LoadMOP runs on a background task. It fetches billing info,
 * then fetches the methods inside that callback. It copies the AutoPay type, sequence and matching
 * method number onto the method result. It then hands that result to a new ManageMOPAdapter on the
 * UI thread. Both service calls share one request that carries only the current user's account
 * number.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Lists the saved payment methods (ManageMOPAdapter changes expiry or removes a row) and adds
    /// new ones. The list marks the AutoPay method, which billing info names.
    /// </summary>
    [Activity(Label = "ManageMOPActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ManageMOPActivity : BaseActivity, ManageMOPAdapter.OnItemClickListener
    {
        protected override int LayoutResource => Resource.Layout.activity_manage_mop;

        RecyclerView RVPaymentMethods { get; set; }
        Button BtnAddMOP { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Manage Payment Methods");

            RVPaymentMethods = FindViewById<RecyclerView>(Resource.Id.manage_mop_list_mop);
            RVPaymentMethods.FocusableInTouchMode = false;
            // Vertical, not reversed: the first method returned is at the top.
            RVPaymentMethods.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            BtnAddMOP = FindViewById<Button>(Resource.Id.manage_mop_btn_add_mop);
            BtnAddMOP.Click += BtnAddMOP_Click;
        }

        // Reloads on every return, e.g. after adding a method.
        protected override void OnStart()
        {
            base.OnStart();
            LoadMOP();
        }

        // Billing info first (which method AutoPay uses), then the methods.
        public void LoadMOP()
        {
            var request = new ApiRequest<BaseRequestViewModel>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

            // The service calls are waited on with Wait, so they run on a pool thread to keep the
            // UI thread free.
            Task.Factory.StartNew(() =>
            {
                BillingInfoService.Payment_GetBillingInfo_1(request, billing =>
                {
                    // When billing info is missing, a fresh result object stands in, so the method
                    // list still loads.
                    var billingInfo = (billing != null && billing.Output.Result != null) ? billing.Output.Result : new GetBillingInfoResult_1();

                    // The methods are fetched only inside the billing callback, so the AutoPay
                    // values are known before any row is built.
                    MOPService.Payment_GetMOP_1(request, response =>
                    {
                        if (response == null || response.Output.Result == null)
                        {
                            return;
                        }

                        var methods = response.Output.Result;
                        // A method is the AutoPay one only when both its recurring type and
                        // sequence equal billing info's, and AutoPay_MOP is not empty; the first
                        // such method wins.
                        var autoPayMethod = methods.RecordIdSequence.FirstOrDefault(x => billingInfo.AutoPay_MOP != "" && x.MOP_RECUR == billingInfo.AutoPay_MOP && x.SEQ_RECUR == billingInfo.AutoPay_MOPSeq);

                        methods.AutoPayMOP = billingInfo.AutoPay_MOP;
                        methods.AutoPayMOPSeq = billingInfo.AutoPay_MOPSeq;
                        // With no match the number is an empty string.
                        methods.AutoPayMOPNumber = autoPayMethod?.MOPNUMBER ?? "";

                        // A new adapter replaces the old one on every load; it must be set on the
                        // UI thread whichever thread ran this callback.
                        RunOnUiThread(() => RVPaymentMethods.SetAdapter(new ManageMOPAdapter(methods, this)));
                    }, error =>
                    {
                    }).Wait();
                }, error =>
                {
                }).Wait();
            });
        }

        // Rows act through their own controls; a tap on the row itself does nothing.
        public void OnClick(View view, int position)
        {
        }

        void BtnAddMOP_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CreateMOPActivity));
            // SingleTop reuses a CreateMOPActivity already at the top of the stack instead of
            // stacking a second one.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }
    }
}
