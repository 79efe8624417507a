/*
 * Shows one bill's period, amount due and the payments recorded against it, and lets the user
 * download that bill as a PDF. Bills and payment data are taken from MainApplication.Shared, and
 * the bill is chosen by the "SelectedBillIndex" intent extra. OnCreate binds the views and an
 * adapter over the private PaymentDetails list; OnStart reads the index each time the screen
 * starts, rewrites the header and refills that list in place from NormalizedPayments keyed by the
 * bill's PROCESSNBR. DownloadBill requests the PDF on a background task, writes it to the cache
 * directory and opens it in an external viewer through a FileProvider URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Android.Net;
using Android.Content;
using Android.Content.PM;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(Theme = "@style/MasterDetailTheme", Label = "PaymentDetailsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentDetailsActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_payment_details;

        private RecyclerView RVPaymentDetails;
        private RecyclerView.LayoutManager RVPaymentDetailsLayoutManager;
        private PaymentDetailsAdapter RVPaymentDetailsAdapter;
        /// <summary>
        /// The adapter is built on this list, so OnStart clears and refills it rather than
        /// replacing it.
        /// </summary>
        private List<PaymentHistoryResultRecordNormalized> PaymentDetails = new List<PaymentHistoryResultRecordNormalized>();

        public List<GetBillingInfoResultRecord> Bills { get; set; } = new List<GetBillingInfoResultRecord>();
        public Dictionary<string, Dictionary<string, List<PaymentHistoryResultRecord>>> Payments { get; set; } = new Dictionary<string, Dictionary<string, List<PaymentHistoryResultRecord>>>();
        public Dictionary<string, Dictionary<string, PaymentHistoryResultRecordNormalized>> NormalizedPayments { get; set; } = new Dictionary<string, Dictionary<string, PaymentHistoryResultRecordNormalized>>();
        public int SelectedBillIndex = 0;

        public TextView LblBillPeriod;
        public AppCompatTextView LblBillTotal;
        public ImageButton BtnDownloadBill;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Payment Details");

            Bills = MainApplication.Shared.Bills;
            Payments = MainApplication.Shared.Payments;
            NormalizedPayments = MainApplication.Shared.NormalizedPayments;

            this.LblBillPeriod = FindViewById<TextView>(Resource.Id.LblBillPeriod);
            this.LblBillTotal = FindViewById<AppCompatTextView>(Resource.Id.LblBillTotal);

            this.BtnDownloadBill = FindViewById<ImageButton>(Resource.Id.BtnDownloadBill);

            RVPaymentDetailsAdapter = new PaymentDetailsAdapter(PaymentDetails);

            RVPaymentDetails = FindViewById<RecyclerView>(Resource.Id.RVPaymentDetails);
            RVPaymentDetails.FocusableInTouchMode = false;
            RVPaymentDetails.SetAdapter(RVPaymentDetailsAdapter);
            RVPaymentDetailsLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            RVPaymentDetails.SetLayoutManager(RVPaymentDetailsLayoutManager);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Read in OnStart, so it runs each time the screen becomes visible; the -1 default
            // fails the range check and leaves the views as they were.
            this.SelectedBillIndex = this.Intent.GetIntExtra("SelectedBillIndex", -1);

            if (SelectedBillIndex > -1 && SelectedBillIndex < Bills.Count())
            {
                LblBillPeriod.Text = Bills[SelectedBillIndex]?.BILLFROM + " - " + Bills[SelectedBillIndex]?.BILLTO;
                // "C2" formats the amount as currency in the current culture with two decimals.
                LblBillTotal.Text = Input.GetSafeUSCurrency(Bills[SelectedBillIndex].AMOUNTDUE).ToString("C2");

                // Removing before adding keeps repeated OnStart calls from attaching the handler
                // more than once.
                BtnDownloadBill.Click -= DownloadBill;
                BtnDownloadBill.Click += DownloadBill;

                // Clearing and notifying before the refill removes the previous bill's rows even
                // when this bill has no payments.
                PaymentDetails.Clear();
                RVPaymentDetailsAdapter.NotifyDataSetChanged();
                // A bill whose PROCESSNBR is missing from NormalizedPayments, or maps to an empty
                // dictionary, shows an empty list.
                if (NormalizedPayments.ContainsKey(Bills[SelectedBillIndex].PROCESSNBR) && NormalizedPayments[Bills[SelectedBillIndex].PROCESSNBR].Count > 0)
                {
                    // Rows follow the inner dictionary's enumeration order; its keys are not used
                    // here.
                    foreach (KeyValuePair<string, PaymentHistoryResultRecordNormalized> payment in NormalizedPayments[Bills[SelectedBillIndex].PROCESSNBR])
                    {
                        PaymentDetails.Add(payment.Value);
                    }
                    RVPaymentDetailsAdapter.NotifyDataSetChanged();
                }
            }
        }

        protected void DownloadBill(object sender, EventArgs e)
        {
            // Same range check as OnStart, so a missing or out-of-range index does nothing.
            if (SelectedBillIndex > -1 && SelectedBillIndex < Bills.Count())
            {
                Task.Factory.StartNew(() =>
                {
                    ApiRequest<DownloadBillAsPDFRequest> request = new ApiRequest<DownloadBillAsPDFRequest>();
                    request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                    // BILLEDDATE must split into at least three parts on '/', month, day and
                    // two-digit year: parts "MM", "DD", "YY" give the key "20YYMMDD".
                    var dateArray = Bills[SelectedBillIndex].BILLEDDATE.Split('/');
                    request.input.YYYYMMDD = "20" + dateArray[2] + dateArray[0] + dateArray[1];

                    PaymentService.Payment_DownloadBillAsPDF(request, response =>
                    {
                        // A null response produces no message.
                        if (response != null)
                        {
                            RunOnUiThread(() => {
                                // The bytes are decoded as ASCII; any payload containing "ERROR"
                                // is treated as error text instead of a PDF.
                                if (!System.Text.Encoding.ASCII.GetString(response).Contains("ERROR"))
                                {
                                    Bundle bundle = new Bundle();
                                    bundle.PutString("content_type", "pdf");
                                    MainApplication.mFirebaseAnaltics.LogEvent("select_content", bundle);

                                    // The file name comes from the date key, so downloading the
                                    // same bill again overwrites the cached copy.
                                    string pdfPath = System.IO.Path.Combine(CacheDir.AbsolutePath, "Bill-" + request.input.YYYYMMDD + ".pdf");
                                    System.IO.File.WriteAllBytes(pdfPath, response);

                                    // The authority must match a provider declared in the
                                    // manifest, and the cache path must fall under that provider's
                                    // configured paths, or GetUriForFile throws.
                                    Android.Net.Uri pdfUri = FileProvider.GetUriForFile(Android.App.Application.Context, "com.sydalin.mysolrafen.fileprovider", new Java.IO.File(pdfPath));
                                    Intent pdfIntent = new Intent(Intent.ActionView);
                                    // Grants the viewer app read access to the content URI.
                                    pdfIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
                                    pdfIntent.SetDataAndType(pdfUri, "application/pdf");

                                    try
                                    {
                                        StartActivity(pdfIntent);
                                    }
                                    catch (ActivityNotFoundException)
                                    {
                                        // The toast is skipped if the activity is already
                                        // finishing.
                                        if (!this.IsFinishing)
                                        {
                                            Toast.MakeText(Android.App.Application.Context, "Install a pdf viewer.", ToastLength.Long).Show();
                                        }
                                    }
                                }
                                else
                                {
                                    string errorMessage = "";
                                    // Shows the text after the first '-' and before any second
                                    // one: "ERROR-No bill" gives "No bill"; text without a dash is
                                    // shown whole.
                                    var errorMessages = System.Text.Encoding.ASCII.GetString(response).Split('-');
                                    if (errorMessages.Length > 1)
                                    {
                                        errorMessage = errorMessages[1];
                                    }
                                    else { errorMessage = errorMessages[0]; }

                                    MainApplication.DisplayOKDialog("File Error", errorMessage, this, null, null, false);
                                }
                            });
                        }
                    }, error =>
                    {
                        // The service's error text is shown as given, under a fixed title.
                        MainApplication.DisplayOKDialog("File Error", error, this, null, null, false);
                    }).Wait();
                });
            }
        }
    }
}
