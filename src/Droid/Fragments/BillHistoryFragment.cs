/*
 * Loads the account's bills and payment history each time the fragment starts, and lists the bills
 * through a BillHistoryAdapter that shares the Bills list. LoadBills fetches billing info first,
 * then payment history, and hands both to ShowBills on the UI thread. ShowBills groups the payment
 * lines by bill and by payment. It stores the raw groups and one summed record per payment in
 * MainApplication.Shared, then refills Bills. A tapped row's position is passed as
 * SelectedBillIndex. That position also indexes MainApplication.Shared.Bills, because both lists
 * hold the same bills in the same order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Activities;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// Bill history tab: the account's bills; a tap opens the payments made against that bill.
    /// Bills and their payments go to MainApplication.Shared for PaymentDetailsActivity.
    /// </summary>
    public class BillHistoryFragment : Fragment, IFragmentVisible
    {
        // The adapter holds this list, so it is refilled in place.
        readonly List<GetBillingInfoResultRecord> Bills = new List<GetBillingInfoResultRecord>();

        RecyclerView RVBillHistory;
        BillHistoryAdapter RVBillHistoryAdapter;

        public static BillHistoryFragment NewInstance()
        {
            // Starts with an empty arguments bundle; nothing is passed in.
            return new BillHistoryFragment { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Built once per fragment instance, not per view, so a recreated view reuses the same
            // adapter and the click handler is attached only once.
            RVBillHistoryAdapter = new BillHistoryAdapter(Bills);
            RVBillHistoryAdapter.ItemClick += Bill_Click;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            MainApplication.SetFirebaseCurrentScreen(Activity, "BillHistoryFragment", "BillHistoryFragment");

            return inflater.Inflate(Resource.Layout.fragment_bill_history, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            RVBillHistory = view.FindViewById<RecyclerView>(Resource.Id.RVPaymentHistory);
            RVBillHistory.FocusableInTouchMode = false;
            RVBillHistory.SetAdapter(RVBillHistoryAdapter);
            RVBillHistory.SetLayoutManager(new LinearLayoutManager(view.Context, LinearLayoutManager.Vertical, false));
        }

        public override void OnStart()
        {
            base.OnStart();
            // Reloads on every start, so returning from another screen refreshes the list.
            LoadBills();
        }

        /// <summary>
        /// Loading is tied to OnStart; becoming visible triggers nothing extra.
        /// </summary>
        public void BecameVisible()
        {
        }

        // Bills come with billing info; the payment history is then grouped by the bill it paid.
        void LoadBills()
        {
            var request = new ApiRequest<BaseRequestViewModel>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

            // Both service calls are waited on, so they run on a pool thread rather than the UI
            // thread.
            Task.Factory.StartNew(() =>
            {
                BillingInfoService.Payment_GetBillingInfo_1(request, billing =>
                {
                    // Without billing info nothing is stored or shown, and the current list stays.
                    if (billing == null || billing.Output.Result == null)
                    {
                        return;
                    }

                    var bills = billing.Output.Result.RecordIdSequence ?? new List<GetBillingInfoResultRecord>();

                    PaymentService.Payment_GetPaymentHistory_1(request, history =>
                    {
                        // Missing history becomes an empty list, so the bills still show without
                        // payments.
                        var records = history?.Output.Result?.RecordIdSequence ?? new List<PaymentHistoryResultRecord>();
                        // Activity is null once the fragment is detached; a result arriving then
                        // is dropped.
                        Activity?.RunOnUiThread(() => ShowBills(bills, records));
                    }, error =>
                    {
                        // A history error still shows the bills, with no payments under any of
                        // them.
                        Activity?.RunOnUiThread(() => ShowBills(bills, new List<PaymentHistoryResultRecord>()));
                    }).Wait();
                }, error =>
                {
                }).Wait();
            });
        }

        void ShowBills(List<GetBillingInfoResultRecord> bills, List<PaymentHistoryResultRecord> records)
        {
            // Outer key is BillProcessNumber and inner key is ControlNumber. Each leaf list holds
            // the lines of one payment.
            var payments = new Dictionary<string, Dictionary<string, List<PaymentHistoryResultRecord>>>();

            // A payment (ControlNumber) can have several lines for one bill (BillProcessNumber).
            foreach (var record in records)
            {
                // For lines (B1, C1, 10.00), (B1, C1, 5.00) and (B1, C2, 20.00), payments[B1][C1]
                // gets two lines and payments[B1][C2] gets one.
                if (!payments.TryGetValue(record.BillProcessNumber, out var billPayments))
                {
                    billPayments = new Dictionary<string, List<PaymentHistoryResultRecord>>();
                    payments[record.BillProcessNumber] = billPayments;
                }

                if (!billPayments.TryGetValue(record.ControlNumber, out var lines))
                {
                    lines = new List<PaymentHistoryResultRecord>();
                    billPayments[record.ControlNumber] = lines;
                }

                lines.Add(record);
            }

            MainApplication.Shared.Bills = bills;
            MainApplication.Shared.Payments = payments;
            // Same keys as payments. Each payment's lines collapse to one record, so B1/C1 above
            // becomes a single record with amount "15.00".
            MainApplication.Shared.NormalizedPayments = payments.ToDictionary(
                bill => bill.Key,
                bill => bill.Value.ToDictionary(payment => payment.Key, payment => Normalize(payment.Value)));

            // The shared state is written before the list is refilled, so any row that becomes
            // tappable already has its payment data in place.
            Bills.Clear();
            Bills.AddRange(bills);
            RVBillHistoryAdapter.NotifyDataSetChanged();
        }

        // One record for one payment: the first line's details with the lines' amounts added up.
        static PaymentHistoryResultRecordNormalized Normalize(List<PaymentHistoryResultRecord> lines)
        {
            // Never empty: a list is created only when a record is about to be added to it.
            var first = lines[0];

            return new PaymentHistoryResultRecordNormalized
            {
                Amount = lines.Sum(x => Input.GetSafeUSCurrency(x.Amount)).ToString("F2", CultureInfo.InvariantCulture),
                Description = first.Description,
                MOP = first.MOP,
                AdjCode = first.AdjCode,
                BillProcessNumber = first.BillProcessNumber,
                AuditDate = first.AuditDate,
                TransactionDate = first.TransactionDate,
                ControlNumber = first.ControlNumber,
                Seq = first.Seq
            };
        }

        void Bill_Click(object sender, BillHistoryAdapterClickEventArgs args)
        {
            // Ignores positions outside the list, such as a stale row or AdapterPosition -1.
            if (args.Position < 0 || args.Position >= Bills.Count)
            {
                return;
            }

            var intent = new Intent(Activity, typeof(PaymentDetailsActivity));
            intent.PutExtra("SelectedBillIndex", args.Position);
            StartActivity(intent);
        }
    }
}
