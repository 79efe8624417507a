/*
 * Drives the dashboard home screen. After the views are bound, InitView starts seven background
 * requests (account info, profile, billing, equipment, pending payments, voicemail boxes and
 * payment methods). Each stores what it receives in this fragment's data properties, in
 * MainApplication.Shared or in Config, and then, while the fragment is attached, posts SetData to
 * the UI thread. SetData redraws the service tiles, balance, greeting and account number from
 * whatever has arrived so far, so the screen fills in step by step. Buttons and the expiring-card
 * link open other activities or swap in BillOverviewFragment.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using SolraFen.Droid.Activities;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;
using Google.Android.Material.BottomNavigation;
using Java.Interop;
using Xamarin.Essentials;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// The four public data properties start as empty objects rather than null, so SetData can read
    /// them before any response arrives; a successful response replaces the whole object.
    /// </summary>
    public class HomeFragment : Fragment
    {
        // UI

        private AndroidX.ConstraintLayout.Widget.ConstraintLayout DueDateContainer;
        /// <summary>
        /// Setting Visibility on these containers shows or hides whole tiles and rows as data
        /// arrives.
        /// </summary>
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout InProgContainer;
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout PastDueContainer;
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout InternetContainer;
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout PhoneContainer;
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout TVContainer;
        /// <summary>
        /// Shown when GetMOP finds at least one card within 45 days of its expiry or already past
        /// it; hidden when GetMOP finds none or fails.
        /// </summary>
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout ExpiringCardContainer;

        private TextView PersonalizedLoginWelcomeText;
        private TextView PersonalizedLoginAccountNum;
        private TextView LblHomeBalanceDue;
        /// <summary>
        /// Carries the spannable warning built in GetMOP, whose last sentence is a tappable link.
        /// </summary>
        private TextView LblExpiringCard;
        /// <summary>
        /// LblInProgPayment is written by GetInProgressPayments, LblDueDate by GetBillingInfo and
        /// LblPastDueBalance by SetData.
        /// </summary>
        private AndroidX.AppCompat.Widget.AppCompatTextView LblInProgPayment;
        private AndroidX.AppCompat.Widget.AppCompatTextView LblDueDate;
        private AndroidX.AppCompat.Widget.AppCompatTextView LblPastDueBalance;

        /// <summary>
        /// BtnViewBillDetails reads "SETUP AUTOPAY" or "VIEW BILL" depending on the billing
        /// response, and its click handler follows AutoPayEnabled to match that text.
        /// </summary>
        private Button BtnViewBillDetails;
        private Button BtnMakeAPayment;
        private Button BtnInternet;
        private Button BtnPhone;
        private Button BtnTV;
        /// <summary>
        /// InitView sets its Visibility from the GetBiometry result.
        /// </summary>
        private Button BtnBiometrics;

        // User Data Objects
        public Identity_GetUser_Attributes_1 AccountProfile { get; set; } = new Identity_GetUser_Attributes_1();

        /// <summary>
        /// Replaced by GetBillingInfo inside a lambda on the UI thread, the same thread SetData
        /// runs on, so SetData never sees it change partway through.
        /// </summary>
        public GetBillingInfoResult_1 BillingInfo { get; set; } = new GetBillingInfoResult_1();

        /// <summary>
        /// With this default, a tap on the bill button before billing data arrives opens the bill
        /// overview rather than autopay setup; GetBillingInfo sets it false when the response has
        /// no AutoPay_MOP.
        /// </summary>
        private bool AutoPayEnabled { get; set; } = true; //Default to true;

        /// <summary>
        /// Its PPVCapable flag decides the TV tile and the side menu; GetAccountInfo writes it from
        /// a pool thread.
        /// </summary>
        public GetAccountInfoResult_1 AccountInfo { get; set; } = new GetAccountInfoResult_1();

        /// <summary>
        /// Its AccountCanUpdate flag decides the Internet tile; GetEquipment writes it from a pool
        /// thread.
        /// </summary>
        public GetEquipmentResult_1 Equipment { get; set; } = new GetEquipmentResult_1();

        /// <summary>
        /// Belongs to the host activity's layout, so OnViewCreated looks it up on the activity
        /// rather than on this fragment's view.
        /// </summary>
        private BottomNavigationView BottomNavigation { get; set; }

        /// <summary>
        /// Counts background calls that have not finished yet. SetData offers the app review only
        /// when it reaches 0. Each call increments it before it starts and its callback decrements
        /// it; callbacks run on pool threads, so it is changed atomically.
        /// </summary>
        private int ThreadCount;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Sets the current screen name through SetFirebaseCurrentScreen; finding views and
        /// starting requests wait for OnViewCreated.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            MainApplication.SetFirebaseCurrentScreen(this.Activity, "HomeFragment", "HomeFragment");
            return inflater.Inflate(Resource.Layout.dashboard_home, container, false);
        }

        /// <summary>
        /// Binds every view field and click handler before InitView, because SetData and the
        /// request callbacks write to these fields directly. A null view skips all of it and leaves
        /// the fields unset.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if (view != null)
            {
                PersonalizedLoginWelcomeText = view.FindViewById<TextView>(Resource.Id.Home_PersonalizedLoginWelcomeText);
                PersonalizedLoginAccountNum = view.FindViewById<TextView>(Resource.Id.Home_PersonalizedLoginAccountNum);

                LblHomeBalanceDue = view.FindViewById<TextView>(Resource.Id.Home_LblHomeBalanceDue);
                LblInProgPayment = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.Home_LblInProgPayment);
                LblDueDate = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.Home_LblDueDate);
                LblPastDueBalance = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.Home_PastDueBalance);
                LblExpiringCard = view.FindViewById<TextView>(Resource.Id.Home_LblExpiringCard);

                DueDateContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_DueDateContainer);
                InProgContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_InProgContainer);
                PastDueContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_PastDueContainer);
                InternetContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_InternetContainer);
                PhoneContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_PhoneContainer);
                TVContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_TVContainer);
                ExpiringCardContainer = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.Home_ExpiringCardContainer);

                BtnViewBillDetails = view.FindViewById<Button>(Resource.Id.Home_BtnViewBillDetails);
                BtnViewBillDetails.Click += BtnViewBillDetails_Click;

                BtnMakeAPayment = view.FindViewById<Button>(Resource.Id.Home_BtnMakeAPayment);
                BtnMakeAPayment.Click += BtnMakeAPayment_Click;

                BtnBiometrics = view.FindViewById<Button>(Resource.Id.Home_BtnBiometrics);
                BtnBiometrics.Click += BtnBiometrics_Click;

                BtnInternet = view.FindViewById<Button>(Resource.Id.Home_BtnInternet);
                BtnInternet.Click += BtnInternet_Click;

                BtnPhone = view.FindViewById<Button>(Resource.Id.Home_BtnPhone);
                BtnPhone.Click += BtnPhone_Click;

                BtnTV = view.FindViewById<Button>(Resource.Id.Home_BtnTV);
                BtnTV.Click += BtnTV_Click;

                BottomNavigation = this.Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);

                InitView();
            }
        }

        /// <summary>
        /// Starts the data requests, draws the screen once from the defaults, then shows or hides
        /// the biometrics button.
        /// </summary>
        private void InitView()
        {
            ThreadCount = 0;
            // GetData counts its calls before SetData runs, so the app review waits for them; the
            // tiles and labels still show the default objects' values until responses arrive.
            GetData();
            SetData();

            // The button update is posted to the UI thread and skipped once the fragment has no
            // activity.
            var task = Crypto.GetBiometry(biometrics =>
            {
                if (this.Activity != null)
                {
                    this.Activity.RunOnUiThread(() =>
                    {
                        if (BtnBiometrics != null)
                        {
                            // A null, empty or whitespace result shows the button; any other value
                            // hides it.
                            if (string.IsNullOrWhiteSpace(biometrics))
                            {
                                BtnBiometrics.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                BtnBiometrics.Visibility = ViewStates.Gone;
                            }
                        }
                    });
                }
            });
            // InitView does not return until the task from GetBiometry has completed.
            task.Wait();
        }

        /// <summary>
        /// Starts the seven requests without waiting for them. Each increments ThreadCount
        /// synchronously before its task starts, so when GetData returns the count equals the
        /// requests not yet answered: 7 if none has answered.
        /// </summary>
        private void GetData()
        {
            ThreadCount = 0;
            // Info Calls
            GetAccountInfo();
            GetAccountProfile();
            GetBillingInfo();
            GetEquipment();
            GetInProgressPayments();
            GetVoicemail();
            GetMOP();
        }

        /// <summary>
        /// Redraws tiles and labels from the current state and runs many times: once from InitView
        /// and once after each request answers, always on the UI thread. Each run reflects whatever
        /// data has arrived by then.
        /// </summary>
        private void SetData()
        {
            //Service Tile Display
            var PhoneCapable = MainApplication.Shared.VoicemailBoxCount > 0;
            // Any stored box count above 0 shows the Phone tile; the count lives in
            // MainApplication.Shared and GetVoicemail writes it.
            PhoneContainer.Visibility = !PhoneCapable ? ViewStates.Gone : ViewStates.Visible;

            // Equals is an exact, case-sensitive match, so only "Y" shows the Internet tile; "y"
            // or "N" hides it.
            bool InternetCapable = this.Equipment != null && Equipment.AccountCanUpdate.Equals("Y");
            InternetContainer.Visibility = !InternetCapable ? ViewStates.Gone : ViewStates.Visible;

            // The same exact "Y" test decides the TV tile.
            var PPVCapable = this.AccountInfo != null && AccountInfo.PPVCapable.Equals("Y");
            TVContainer.Visibility = !PPVCapable ? ViewStates.Gone : ViewStates.Visible;

            // The side menu gets the same TV and Phone flags, but only when the host is a
            // DashboardActivity.
            if (this.Activity is DashboardActivity actDash)
            {
                actDash.SetSideMenu(PPVCapable, PhoneCapable);
            }

            //Payment Info
            if (this.BillingInfo != null)
            {
                // An empty Calculated_Balance leaves the balance label as it was, so the last
                // shown value or the layout's text stays.
                if (!string.IsNullOrEmpty(BillingInfo.Calculated_Balance))
                {
                    LblHomeBalanceDue.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(BillingInfo.Calculated_Balance));
                }

                // A GetSafeUSCurrency result above 0 shows the past-due row; zero or less clears
                // its text and hides it.
                var delinquentBalance = Input.GetSafeUSCurrency(BillingInfo.Delinquent_Balance);

                if (delinquentBalance > 0)
                {
                    LblPastDueBalance.Text = Input.FormatUSCurrency(delinquentBalance) + " due immediately";
                    PastDueContainer.Visibility = ViewStates.Visible;
                }
                else
                {
                    LblPastDueBalance.Text = "";
                    PastDueContainer.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                // BillingInfo starts non-null, so this branch runs only after a response stored a
                // null result; the past-due row keeps its last state here.
                LblHomeBalanceDue.Text = "$0.00";
            }

            //Profile Details
            if (this.AccountProfile != null)
            {
                // An empty FirstName blanks the greeting rather than leaving an older one; a null
                // AccountProfile leaves the greeting untouched.
                if (!string.IsNullOrEmpty(AccountProfile.FirstName))
                {
                    PersonalizedLoginWelcomeText.Text = $"Hi {AccountProfile.FirstName}!";
                }
                else
                {
                    PersonalizedLoginWelcomeText.Text = "";
                }
            }

            // The account number comes from the signed-in user, not from any response, so it shows
            // even before data arrives.
            if (MainApplication.CurrentUserInfo != null && !string.IsNullOrEmpty(MainApplication.CurrentUserInfo.AccountNumber))
            {
                PersonalizedLoginAccountNum.Text = $"Acc# {MainApplication.CurrentUserInfo.AccountNumber}";
            }
            else
            {
                PersonalizedLoginAccountNum.Text = "";
            }

            // The review path needs every request answered and the flag unset. The flag is set
            // before the asynchronous CanRequestAppReview check, so later SetData runs start no
            // second check while it stays set, even if this one answers false.
            if (ThreadCount == 0)
            {
                if (!Config.InitiatedAppReview)
                {
                    Config.InitiatedAppReview = true;

                    Config.CanRequestAppReview(canRequest =>
                    {
                        if (canRequest)
                        {
                            var service = new InAppReviewService();
                            service.LaunchReview();
                        }
                    });
                }
            }
        }

        // Data Call Methods

        protected void GetAccountInfo()
        {
            // Counted before the task starts, so the request is in ThreadCount from the moment
            // GetAccountInfo returns. The pool task waits on the service call, which holds a pool
            // thread, not the UI thread, while the call runs; every request below follows this
            // pattern.
            System.Threading.Interlocked.Increment(ref ThreadCount);

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                AccountService.Account_GetAccountInfo_1(request,
                    (response) =>
                    {
                        if (response != null)
                        {
                            // ReturnStatus is compared to "false" without regard to case: "False"
                            // or "FALSE" keeps the old AccountInfo, while "true" or "" replaces
                            // it.
                            if (!response.Output.Result.ReturnStatus.ToLower().Equals("false"))
                            {
                                AccountInfo = response.Output.Result;
                                // Zip and RateGroup are also copied into Config, outside this
                                // fragment.
                                Config.CurrentUserZipCode = response.Output.Result.Zip;
                                Config.CurrentUserRateGroup = response.Output.Result.RateGroup;
                            }
                        }

                        // Decrementing before posting SetData means the SetData that follows the
                        // last answer sees 0. With seven requests, the sixth answer leaves 1 and
                        // skips the review; the seventh leaves 0 and reaches it.
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        // Activity becomes null once the fragment is detached; the screen is
                        // then left alone.
                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    },
                    (error) =>
                    {
                        // Errors decrement too, so a failed request never keeps the count above 0.
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    }).Wait();
            });
        }

        /// <summary>
        /// Fetches the user record with "parentalControls" and keeps the previous AccountProfile
        /// unless the response carries both Data and Attributes.
        /// </summary>
        protected void GetAccountProfile()
        {
            System.Threading.Interlocked.Increment(ref ThreadCount);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_GetUser_1(MainApplication.CurrentUserInfo.Username, "parentalControls",
                    (response) =>
                    {
                        if (response != null && response.Data != null && response.Data.Attributes != null)
                        {
                            this.AccountProfile = response.Data.Attributes;
                        }

                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    },
                    (errors) =>
                    {
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    }).Wait();
            });
        }

        /// <summary>
        /// Unlike the account and equipment calls, the billing result is stored, and the bill
        /// button and due date are updated, inside a lambda posted to the UI thread.
        /// </summary>
        protected void GetBillingInfo()
        {
            System.Threading.Interlocked.Increment(ref ThreadCount);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                BillingInfoService.Payment_GetBillingInfo_1(request,
                   (response) =>
                   {
                       if (response != null)
                       {
                           // This lambda is posted before the SetData lambda below, from the same
                           // thread, and the UI thread runs posted work in order, so SetData sees
                           // the new BillingInfo.
                           this.Activity?.RunOnUiThread(() =>
                           {
                               if (response != null)
                               {
                                   // Only a successful result replaces BillingInfo and updates
                                   // the autopay button and due date below.
                                   if (!response.Output.Result.ReturnStatus.ToLower().Equals("false"))
                                   {
                                       BillingInfo = response.Output.Result;
                                   }
                                   else
                                   {
                                       // The return only ends this posted lambda; ThreadCount is
                                       // still decremented and SetData still runs below.
                                       return;
                                   }
                                   // No AutoPay_MOP means the button offers setup, and its click
                                   // then opens ManageAutoPayActivity.
                                   if (string.IsNullOrEmpty(response.Output.Result.AutoPay_MOP))
                                   {
                                       BtnViewBillDetails.Text = "SETUP AUTOPAY";
                                       AutoPayEnabled = false;
                                   }
                                   else
                                   {
                                       BtnViewBillDetails.Text = "VIEW BILL";
                                       AutoPayEnabled = true;
                                   }
                                   if (string.IsNullOrEmpty(response.Output.Result.Balance_1to30_DueDate))
                                   {
                                       // Invisible hides the due date but keeps its space in the
                                       // layout, unlike Gone.
                                       DueDateContainer.Visibility = ViewStates.Invisible;
                                   }
                                   else
                                   {
                                       // TryParse uses the current culture; a date it cannot parse
                                       // leaves the due-date row and label as they were.
                                       if (DateTime.TryParse(response.Output.Result.Balance_1to30_DueDate, out DateTime dueDate))
                                       {
                                           DueDateContainer.Visibility = ViewStates.Visible;
                                           // The format gives the abbreviated weekday, the
                                           // abbreviated month and the day without a leading zero.
                                           LblDueDate.Text = dueDate.ToString("ddd, MMM d");
                                       }
                                   }
                               }
                           });
                       }

                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   },
                   (error) =>
                   {
                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   }).Wait();
            });
        }

        /// <summary>
        /// Shows the pending payment total straight from the response without storing it or
        /// checking ReturnStatus; on error or a null response the row keeps its state.
        /// </summary>
        protected void GetInProgressPayments()
        {
            System.Threading.Interlocked.Increment(ref ThreadCount);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                PaymentService.Payment_GetPaymentInfo_2(request,
                   (response) =>
                   {
                       if (response != null)
                       {
                           this.Activity?.RunOnUiThread(() =>
                           {
                               string inProgBalance = response.Output.Result.TotalPendingPayments;

                               // An empty total or exactly ".00" hides the row; any other string
                               // is formatted as currency and shown.
                               if (string.IsNullOrEmpty(inProgBalance) || inProgBalance == ".00")
                               {
                                   InProgContainer.Visibility = ViewStates.Gone;
                               }
                               else
                               {
                                   InProgContainer.Visibility = ViewStates.Visible;
                                   LblInProgPayment.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(inProgBalance));
                               }
                           });
                       }
                       
                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   },
                   (error) =>
                   {
                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   }).Wait();
            });
        }

        /// <summary>
        /// Stores the voicemail box count in MainApplication.Shared for SetData and BtnPhone_Click.
        /// With exactly one box, its Id is kept and its settings are fetched and waited on before
        /// ThreadCount drops, so the caller ID number is stored before the SetData that follows.
        /// </summary>
        protected void GetVoicemail()
        {
            System.Threading.Interlocked.Increment(ref ThreadCount);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                VoicemailService.Voicemail_GetBoxes_1(MainApplication.CurrentUserInfo.AccountNumber,
                    (response) =>
                    {
                        if (response != null && response.Data != null)
                        {
                            if (1 == response.Data.Count)
                            {
                                MainApplication.Shared.VoicemailBoxCount = 1;
                                MainApplication.Shared.SelectedVoicemailBoxId = response.Data[0].Id;

                                VoicemailService.Voicemail_GetBoxSettings_1(MainApplication.CurrentUserInfo.AccountNumber, MainApplication.Shared.SelectedVoicemailBoxId,
                                    (settingsResponse) =>
                                    {
                                        if (settingsResponse != null)
                                        {
                                            // A settings error is ignored and leaves
                                            // SelectedVoicemailBoxPhoneNumber as it was.
                                            MainApplication.Shared.SelectedVoicemailBoxPhoneNumber = Input.FormatPhoneNumber(settingsResponse.Data.Attributes.CallerIdConfig.CallerIdNumber);
                                        }
                                    },
                                    (error) =>
                                    {
                                        //Do nothing
                                    }).Wait();
                            }
                            else
                            {
                                // Zero or several boxes store only the count; a previously
                                // selected box Id and number are not cleared.
                                MainApplication.Shared.VoicemailBoxCount = response.Data.Count;
                            }
                        }

                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    },
                    (error) =>
                    {
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            SetData();
                        });
                    }).Wait();
            });
        }

        /// <summary>
        /// Uses the same pattern as GetAccountInfo: a result whose ReturnStatus is not "false"
        /// replaces Equipment, which decides the Internet tile.
        /// </summary>
        public void GetEquipment()
        {
            System.Threading.Interlocked.Increment(ref ThreadCount);

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                EquipmentService.Account_GetEquipment_1(request,
                   (response) =>
                   {
                       if (response != null)
                       {
                           if (!response.Output.Result.ReturnStatus.ToLower().Equals("false"))
                           {
                               Equipment = response.Output.Result;
                           }
                       }

                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   },
                   (error) =>
                   {
                       System.Threading.Interlocked.Decrement(ref ThreadCount);

                       this.Activity?.RunOnUiThread(() =>
                       {
                           SetData();
                       });
                   }).Wait();
            });
        }

        // MOP

        private void GetMOP()
        {
            // Builds the expiring-card banner from the response's RecordIdSequence. A null
            // response or a "false" status leaves the banner as it was, and an error hides it.
            System.Threading.Interlocked.Increment(ref ThreadCount);

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                MOPService.Payment_GetMOP_1(request,
                    (response) =>
                    {
                        // Decremented before the UI work, unlike the other calls. SetData runs after
                        // the card check as after the other calls, so whichever call finishes last
                        // reaches the review.
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            if (response != null)
                            {
                                if (!response.Output.Result.ReturnStatus.ToLower().Equals("false"))
                                {
                                    var expiringMethodsString = "";
                                    int expiringMethodsCount = 0;

                                    // Only records whose EXPIREDATE parses are checked; the rest
                                    // are skipped without notice.
                                    foreach (var record in response.Output.Result.RecordIdSequence)
                                    {
                                        // With en-US and "M/dd/yy", the day and year must have two
                                        // digits each, while the month may have one or two.
                                        var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

                                        if (DateTime.TryParseExact(record.EXPIREDATE, "M/dd/yy", culture, System.Globalization.DateTimeStyles.None, out var expDate))
                                        {
                                            // The warning starts 45 days before the expiry date:
                                            // on that day today equals expWarnDate and the card
                                            // counts, and it keeps counting after the card has
                                            // expired.
                                            var expWarnDate = expDate.AddDays(-45).Date;

                                            if (DateTime.Now.Date >= expWarnDate)
                                            {
                                                // The first expiring card is named; a second one
                                                // replaces the text with a general message, and any
                                                // further cards keep that message.
                                                if (expiringMethodsCount < 1)
                                                {
                                                    // Upper-casing then removing X strips the mask
                                                    // characters, so "xxxx1234" becomes "1234".
                                                    expiringMethodsString = $"Your {record.NICKNAME} ending in {record.MOPNUMBER.ToUpper().Replace("X", "")} card is set to expire soon. ";
                                                }
                                                else
                                                {
                                                    expiringMethodsString = "You have more than one card set to expire soon. ";
                                                }

                                                expiringMethodsCount++;
                                            }
                                        }
                                    }

                                    if (expiringMethodsCount > 0)
                                    {
                                        var hyperlink = "Please update your card information.";

                                        var str = expiringMethodsString + hyperlink;
                                        // The message keeps the regular font; the link sentence
                                        // after it is bold, underlined and clickable; the whole
                                        // text is white. The span ranges meet at
                                        // expiringMethodsString.Length.
                                        var ss = new SpannableStringBuilder(str);

                                        var regTypeface = AndroidX.Core.Content.Resources.ResourcesCompat.GetFont(Context, Resource.Font.bacondogs);
                                        var boldTypeface = AndroidX.Core.Content.Resources.ResourcesCompat.GetFont(Context, Resource.Font.bacondogs_bold);

                                        ss.SetSpan(new TypefaceSpan(regTypeface), 0, expiringMethodsString.Length, SpanTypes.ExclusiveExclusive);
                                        ss.SetSpan(new TypefaceSpan(boldTypeface), expiringMethodsString.Length, str.Length, SpanTypes.ExclusiveExclusive);
                                        ss.SetSpan(new UnderlineSpan(), expiringMethodsString.Length, str.Length, SpanTypes.ExclusiveExclusive);
                                        ss.SetSpan(new ExpiringCardClick(), expiringMethodsString.Length, str.Length, SpanTypes.ExclusiveExclusive);
                                        ss.SetSpan(new ForegroundColorSpan(Color.White), 0, str.Length, SpanTypes.ExclusiveExclusive);

                                        LblExpiringCard.TextFormatted = ss;
                                        // LinkMovementMethod lets the TextView pass taps to the
                                        // ExpiringCardClick span; without it the link does not
                                        // react.
                                        LblExpiringCard.MovementMethod = LinkMovementMethod.Instance;
                                        ExpiringCardContainer.Visibility = ViewStates.Visible;
                                    }
                                    else
                                    {
                                        ExpiringCardContainer.Visibility = ViewStates.Gone;
                                    }
                                }
                            }

                            // Runs for null or failed responses too, so the review check is still
                            // reached.
                            SetData();
                        });
                    },
                    (error) =>
                    {
                        System.Threading.Interlocked.Decrement(ref ThreadCount);

                        this.Activity?.RunOnUiThread(() =>
                        {
                            ExpiringCardContainer.Visibility = ViewStates.Gone;
                            SetData();
                        });
                    }).Wait();
            });
        }

        // Button Actions

        protected void BtnViewBillDetails_Click(object sender, EventArgs args)
        {
            // Without autopay the button opens autopay setup; otherwise it selects the Bills item
            // in the bottom bar and puts a new BillOverviewFragment in the container.
            if (!AutoPayEnabled)
            {
                Intent intent = new Intent(this.Activity, typeof(ManageAutoPayActivity));
                // ClearTop with SingleTop reuses an existing instance of the target activity at
                // the top of the task instead of stacking a new one; every navigation here uses
                // the same flags.
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
            }
            else
            {
                // Mark bills navigation view as selected
                this.BottomNavigation.FindViewById(Resource.Id.action_overview).PerformClick();

                // The replacement is not added to the back stack, so Back does not return to this
                // fragment through the fragment manager.
                AndroidX.Fragment.App.FragmentTransaction transaction = this.Activity.SupportFragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.homefi_fragment_container, new BillOverviewFragment());
                transaction.Commit();
            }
        }

        protected void BtnMakeAPayment_Click(object sender, EventArgs args)
        {
            Intent intent = new Intent(this.Activity, typeof(PaymentEntryActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        /// <summary>
        /// Opens ChangePasswordActivity; InitView shows this button when GetBiometry gives a blank
        /// result.
        /// </summary>
        private void BtnBiometrics_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity, typeof(ChangePasswordActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        private void BtnInternet_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity, typeof(InternetServiceActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            this.Activity.StartActivity(intent);
        }

        private void BtnPhone_Click(object sender, EventArgs e)
        {
            // The messages screen opens directly only when GetVoicemail found exactly one box and
            // stored both its Id and caller ID number; if the settings call failed, the number is
            // blank and the box list opens instead.
            if (MainApplication.Shared.VoicemailBoxCount == 1 && !string.IsNullOrWhiteSpace(MainApplication.Shared.SelectedVoicemailBoxId) && !string.IsNullOrWhiteSpace(MainApplication.Shared.SelectedVoicemailBoxPhoneNumber))
            {
                Intent intent = new Intent(this.Activity, typeof(VoicemailMessagesActivity));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
                return;
            }
            else
            {
                Intent intent = new Intent(this.Activity, typeof(VoicemailIndexActivity));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                this.Activity.StartActivity(intent);
                return;
            }
        }

        private void BtnTV_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity, typeof(PPVIndexActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            this.Activity.StartActivity(intent);
        }

        /// <summary>
        /// The span holds no reference to the fragment, so it starts ManageMOPActivity from
        /// MainApplication.CurrentActivity.
        /// </summary>
        public class ExpiringCardClick : ClickableSpan
        {
            public override void OnClick(View widget)
            {
                Intent intent = new Intent(MainApplication.CurrentActivity, typeof(ManageMOPActivity));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                MainApplication.CurrentActivity.StartActivity(intent);
            }
        }
    }
}
