/*
 * Builds an Android screen that summarizes a user's internet service: the monthly cost, the
 * current plan, available speed upgrades or plan rates, a security license key and an offer for an
 * add-on. Init binds the views and starts LoadViewData, which launches the equipment and add-on
 * lookups on background tasks. Those lookups chain into further calls for upgrades, rates, the
 * license key and pricing. Each callback writes shared fields and then posts ToggleView to the UI
 * thread, so the screen is repainted from the current state after every answer. OnRestart runs
 * Clear before Init so state, handlers and shared selections start over.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Text;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Engage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "InternetServiceActivity")]
    public class InternetServiceActivity : BaseActivity, InternetUpgradeAdapter.OnItemClickListener, InternetRatesAdapter.OnItemClickListener
    {
        /// <summary>
        /// Layout resource this activity hands to BaseActivity.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.activity_internet_service;
        /// <summary>
        /// Running total of the monthly rates of every equipment record, summed on the UI thread in
        /// GetEquipment.
        /// </summary>
        private decimal Balance { get; set; }
        /// <summary>
        /// Highest DocsisVersion seen among modems that returned at least one upgrade speed; it
        /// starts at 0, so any positive version replaces it.
        /// </summary>
        private decimal ModemVersion { get; set; }
        private bool CanOrderSecurePlus { get; set; }
        private bool HasSecurePlus { get; set; }

        private ConstraintLayout BalanceLayout { get; set; }
        private RelativeLayout AvailableTitleLayout { get; set; }
        private RelativeLayout UpgradeLayout { get; set; }
        private RelativeLayout RatesLayout { get; set; }
        private RelativeLayout FSecureLayout { get; set; }
        private RelativeLayout ServiceErrorLayout { get; set; }
        private RelativeLayout SecurePlusLayout { get; set; }
        private RelativeLayout SecurePlusActiveLayout { get; set; }
        private TextView DataUsageButtonText { get; set; }
        private TextView CurrentPlan { get; set; }
        private TextView MonthlyBalance { get; set; }
        private TextView FSecure { get; set; }
        private TextView ServiceErrorMessage { get; set; }
        private TextView ContactMessage { get; set; }
        private TextView OrderMessage { get; set; }
        private TextView SecurePlusPriceText { get; set; }
        private TextView SecurePlusOrderText { get; set; }
        public ConstraintLayout DataUsageButton { get; set; }
        private ConstraintLayout SecurePlusOrderButton { get; set; }

        /// <summary>
        /// Last successful equipment lookup; its AccountCanUpdate flag gates upgrades for every
        /// record.
        /// </summary>
        public GetEquipmentResult_1 Equipment { get; set; } = new GetEquipmentResult_1();
        /// <summary>
        /// Every rate returned for the user's rate group; InternetRatesAdapter receives it next to
        /// the filtered list.
        /// </summary>
        public List<RateGroups_GetInternetRates_Data_1> AllSpeedRates { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
        /// <summary>
        /// Subset of AllSpeedRates whose Id appears in Config.SpeedOffersServiceCodes. ToggleView
        /// shows it only when UpgradeSpeeds is empty.
        /// </summary>
        public List<RateGroups_GetInternetRates_Data_1> FilteredSpeedRates { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
        /// <summary>
        /// Upgrade options merged from every modem queried, kept sorted by ToRate from highest to
        /// lowest.
        /// </summary>
        public List<GetSpeedChangeResultRecord_1> UpgradeSpeeds { get; set; } = new List<GetSpeedChangeResultRecord_1>();
        /// <summary>
        /// One speed-change result per modem, published to MainApplication.Shared. Dictionary.Add
        /// throws if the same record is queried twice before Clear resets it.
        /// </summary>
        public Dictionary<GetEquipmentResultRecord_1, GetSpeedChangeResult_1> ModemUpgrades = new Dictionary<GetEquipmentResultRecord_1, GetSpeedChangeResult_1>();
        /// <summary>
        /// A non-empty value makes ToggleView show the error layout, and SetUpgradeMessage shows
        /// the text with a prefix.
        /// </summary>
        private string CantUpgradeMessage { get; set; } = "";
        /// <summary>
        /// A non-empty value shows the license section. GetFSecureKey sets it, and Clear empties
        /// it.
        /// </summary>
        private string FSecureKey { get; set; } = "";
        /// <summary>
        /// MAC address of the modem that set ModemVersion.
        /// </summary>
        private string MacAddress { get; set; } = "";

        private RecyclerView ServiceUpgradeRecycler { get; set; }
        private RecyclerView ServiceRatesRecycler { get; set; }

        /// <summary>
        /// First launch only binds views and loads data. A restart goes through OnRestart instead.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Internet Service");
            Init();
        }
        /// <summary>
        /// Clear must run before Init: Init subscribes the click handlers again, and Clear removes
        /// the old subscriptions first so each tap opens one activity, not two.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            Clear();
            Init();
        }
        #region Events
        /// <summary>
        /// Views are looked up again on each call, so this method also rebinds after a restart.
        /// LoadViewData runs last because its callbacks use every view bound above.
        /// </summary>
        private void Init()
        {
            BalanceLayout = FindViewById<ConstraintLayout>(Resource.Id.internet_service_balance_layout);
            AvailableTitleLayout = FindViewById<RelativeLayout>(Resource.Id.internet_service_available_title_layout);
            UpgradeLayout = FindViewById<RelativeLayout>(Resource.Id.internet_service_upgrade_layout);
            RatesLayout = FindViewById<RelativeLayout>(Resource.Id.internet_service_rates_layout);
            FSecureLayout = FindViewById<RelativeLayout>(Resource.Id.internet_service_fsecure_layout);
            ServiceErrorLayout = FindViewById<RelativeLayout>(Resource.Id.internet_service_service_error_layout);
            SecurePlusLayout = FindViewById<RelativeLayout>(Resource.Id.service_secure_plus_layout);
            SecurePlusActiveLayout = FindViewById<RelativeLayout>(Resource.Id.service_secure_plus_active_layout);

            MonthlyBalance = FindViewById<TextView>(Resource.Id.internet_service_monthly_balance_text);
            CurrentPlan = FindViewById<TextView>(Resource.Id.internet_service_current_plan_text);
            FSecure = FindViewById<TextView>(Resource.Id.internet_service_fsecure_license_text);
            ServiceErrorMessage = FindViewById<TextView>(Resource.Id.internet_service_service_error_message);
            SecurePlusPriceText = FindViewById<TextView>(Resource.Id.service_secure_plus_price_text);
            SecurePlusOrderText = FindViewById<TextView>(Resource.Id.service_secure_plus_cta_label);

            OrderMessage = FindViewById<TextView>(Resource.Id.internet_service_order_message);
            // LinkMovementMethod makes links inside these texts respond to taps.
            OrderMessage.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            ContactMessage = FindViewById<TextView>(Resource.Id.internet_service_contact_message);
            ContactMessage.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

            ServiceUpgradeRecycler = FindViewById<RecyclerView>(Resource.Id.internet_service_recycler);
            // Turning off focus in touch mode keeps the list from taking focus inside the
            // scrolling layout.
            ServiceUpgradeRecycler.FocusableInTouchMode = false;
            ServiceRatesRecycler = FindViewById<RecyclerView>(Resource.Id.internet_rates_recycler);
            ServiceRatesRecycler.FocusableInTouchMode = false;

            DataUsageButton = FindViewById<ConstraintLayout>(Resource.Id.internet_service_data_usage_button);
            // The container and its label share one handler, so a tap on either opens data usage.
            DataUsageButton.Click += DataUsageButton_Click;
            DataUsageButtonText = FindViewById<TextView>(Resource.Id.internet_service_data_usage_button_text);
            DataUsageButtonText.Click += DataUsageButton_Click;

            SecurePlusOrderButton = FindViewById<ConstraintLayout>(Resource.Id.service_secure_plus_cta_button);
            SecurePlusOrderButton.Click += SecurePlusOrderButton_Click;

            LoadViewData();
        }
        /// <summary>
        /// Resets every collection, flag and text to its starting value, so results from the
        /// previous load cannot merge with the next one. For example, Balance would otherwise keep
        /// adding the same rates again.
        /// </summary>
        private void Clear()
        {
            Equipment = new GetEquipmentResult_1();
            AllSpeedRates = new List<RateGroups_GetInternetRates_Data_1>();
            FilteredSpeedRates = new List<RateGroups_GetInternetRates_Data_1>();
            UpgradeSpeeds = new List<GetSpeedChangeResultRecord_1>();
            ModemUpgrades = new Dictionary<GetEquipmentResultRecord_1, GetSpeedChangeResult_1>();
            Balance = 0;
            ModemVersion = 0;
            FSecureKey = "";
            MacAddress = "";
            CantUpgradeMessage = "";
            CanOrderSecurePlus = false;
            HasSecurePlus = false;

            MonthlyBalance.Text = "";
            FSecure.Text = "";
            CurrentPlan.Text = "";
            ServiceErrorMessage.Text = "";
            SecurePlusPriceText.Text = "";

            // Removes the handlers that Init adds, so a later Init leaves exactly one subscription
            // per view.
            DataUsageButton.Click -= DataUsageButton_Click;
            DataUsageButtonText.Click -= DataUsageButton_Click;
            SecurePlusOrderButton.Click -= SecurePlusOrderButton_Click;

            // These shared values are read by ToggleView and by screens opened from here. Clearing
            // them stops a stale modem from showing the balance before new data arrives.
            MainApplication.Shared.Activity_InternetService_SelectedModem = null;
            MainApplication.Shared.Activity_InternetService_ModemUpgrades = null;
            MainApplication.Shared.Activity_InternetService_SelectedSpeed = null;
            MainApplication.Shared.Activity_InternetService_SelectedMacAddress = "";
        }
        /// <summary>
        /// Both lookups return at once because their work runs on background tasks. This first
        /// ToggleView usually hides everything, and later callbacks repaint as results arrive.
        /// </summary>
        private void LoadViewData()
        {
            GetEquipment();
            GetSecurePlus();
            ToggleView();
        }
        /// <summary>
        /// Every section is hidden first and then shown again from the current state, so the method
        /// can run any number of times, in any order of callbacks, and still give the same screen
        /// for the same state.
        /// </summary>
        public void ToggleView()
        {
            BalanceLayout.Visibility = ViewStates.Gone;
            AvailableTitleLayout.Visibility = ViewStates.Gone;
            UpgradeLayout.Visibility = ViewStates.Gone;
            RatesLayout.Visibility = ViewStates.Gone;
            FSecureLayout.Visibility = ViewStates.Gone;
            ServiceErrorLayout.Visibility = ViewStates.Gone;
            DataUsageButton.Visibility = ViewStates.Gone;

            // Balance and data usage need a selected modem with a non-blank ServiceCode, which
            // GetEquipment sets from the last equipment record.
            if (MainApplication.Shared.Activity_InternetService_SelectedModem != null && !string.IsNullOrWhiteSpace(MainApplication.Shared.Activity_InternetService_SelectedModem.ServiceCode))
            {
                BalanceLayout.Visibility = ViewStates.Visible;
                DataUsageButton.Visibility = ViewStates.Visible;
            }
            // Upgrade options take priority. The generic rate list is shown only when no modem
            // offered an upgrade.
            if (UpgradeSpeeds.Count > 0)
            {
                AvailableTitleLayout.Visibility = ViewStates.Visible;
                UpgradeLayout.Visibility = ViewStates.Visible;
            }
            else if (FilteredSpeedRates.Count > 0)
            {
                AvailableTitleLayout.Visibility = ViewStates.Visible;
                RatesLayout.Visibility = ViewStates.Visible;
            }
            if (FSecureKey.Length > 0)
            {
                FSecureLayout.Visibility = ViewStates.Visible;
            }
            // The error can show next to an upgrade or rates list, because CantUpgradeMessage may
            // be set by one modem while another returned speeds.
            if (CantUpgradeMessage.Length > 0)
            {
                AvailableTitleLayout.Visibility = ViewStates.Visible;
                ServiceErrorLayout.Visibility = ViewStates.Visible;
            }

            SetUpgradeMessage();
            SetSecurePlus();
        }
        #endregion

        #region Services
        public void GetEquipment()
        {
            // The service call blocks only this worker task, through Wait, until a callback has
            // run, so the UI thread is never held up.
            Task.Factory.StartNew(() =>
            {
                EquipmentService.Account_GetEquipment_1(new ApiRequest<BaseRequestViewModel>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber,
                    }
                },
                response =>
                {
                    // Any response whose ReturnStatus is not "false" (ignoring case) counts as
                    // success.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        Equipment = response.Output.Result;
                        // With no equipment records, the screen falls back to the rate group's
                        // plan list. GetSpeedRates then fetches the license key itself.
                        if (Equipment.RecordIdSequence.Count > 0)
                        {
                            foreach (var item in Equipment.RecordIdSequence)
                            {
                                // Each record is handled in its own UI post. Balance is summed
                                // across records: rates 50 and 30 give a total of 80, shown in the
                                // current culture's currency with two decimals and "/month". The
                                // plan text and selected modem end up set from the last record.
                                RunOnUiThread(() =>
                                {
                                    Balance += item.Rate.GetSafeUSCurrency();
                                    MonthlyBalance.Text = Balance.ToString("C2") + "/month";
                                    SetCurrentPlanText(item.ServiceCodeDesc);
                                    MainApplication.Shared.Activity_InternetService_SelectedModem = item;

                                    // Both the record's ItemCanUpdate and the account's
                                    // AccountCanUpdate must be "Y" (ignoring case) before upgrades
                                    // are requested. Otherwise a reason is stored for the error
                                    // layout.
                                    if (item.ItemCanUpdate.Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (Equipment.AccountCanUpdate.Equals("Y", StringComparison.OrdinalIgnoreCase))
                                        {
                                            GetUpgradeSpeeds(item);
                                        }
                                        else
                                        {
                                            CantUpgradeMessage = "This account is unable to be upgraded at this time.";
                                            RunOnUiThread(() =>
                                            {
                                                ToggleView();
                                            });
                                        }
                                    }
                                    else
                                    {
                                        CantUpgradeMessage = "This service is unable to be updated at this time.";
                                        RunOnUiThread(() =>
                                        {
                                            ToggleView();
                                        });
                                    }
                                });
                            }
                            // Runs on the worker right after posting the UI actions, so the
                            // license request can start before those posts have run.
                            GetFSecureKey();
                        }
                        else
                        {
                            GetSpeedRates();
                        }
                    }
                    else
                    {
                        // A failed lookup still asks for the license key, so that section can show
                        // without equipment.
                        CantUpgradeMessage = "Internet equipment cannot be found.";
                        GetFSecureKey();
                        RunOnUiThread(() =>
                        {
                            ToggleView();
                        });
                    }
                },
                errors =>
                {
                    // A transport error sets no message: the sections just stay hidden apart from
                    // whatever the license lookup reveals.
                    GetFSecureKey();
                    RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }
        /// <summary>
        /// ignoreCache goes straight to the service call. LoadViewData passes the default, false.
        /// </summary>
        public void GetSecurePlus(bool ignoreCache = false)
        {
            Task.Factory.StartNew(() =>
            {
                AccountService.Account_CanOrderSecurePlus_1(MainApplication.CurrentUserInfo.AccountNumber, ignoreCache,
                response =>
                {
                    // Success means the add-on can be ordered. The price lookup that follows is
                    // what fills in the price text and repaints.
                    CanOrderSecurePlus = true;
                    GetSecurePlusPrice();
                },
                errors =>
                {
                    // The first error's title is lowercased and checked for "already has". That
                    // case marks the add-on as active instead of simply not orderable.
                    if (errors.Errors.FirstOrDefault()?.Title?.ToLower().Contains("already has") == true)
                    {
                        HasSecurePlus = true;
                    }
                    else
                    {
                        CanOrderSecurePlus = false;
                    }
                    RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }
        /// <summary>
        /// Price needs an order id. Without one, an order of type "U" is created, its id is stored
        /// in MainApplication.ActiveOrderId, and the method calls itself, so the second pass takes
        /// the lookup branch.
        /// </summary>
        public void GetSecurePlusPrice()
        {
            if (string.IsNullOrWhiteSpace(MainApplication.ActiveOrderId))
            {
                Task.Factory.StartNew(() =>
                {
                    OrderService.Order_CreateOrder_1(new ApiDataRequest<CreateOrderRequest>()
                    {
                        data =
                        {
                            attributes =
                            {
                                accountNumber = int.Parse(MainApplication.CurrentUserInfo.AccountNumber),
                                orderType = "U"
                            }
                        }
                    },
                    response =>
                    {
                        if (response != null)
                        {
                            MainApplication.ActiveOrderId = response.Output.Result.data.id;
                            GetSecurePlusPrice();
                        }
                        else
                        {
                            // A null response, like an error, hides the offer.
                            CanOrderSecurePlus = false;
                            RunOnUiThread(() =>
                            {
                                ToggleView();
                            });
                        }
                    },
                    errors =>
                    {
                        CanOrderSecurePlus = false;
                        RunOnUiThread(() =>
                        {
                            ToggleView();
                        });
                    }).Wait();
                });
            }
            else
            {
                Task.Factory.StartNew(() =>
                {
                    OrderService.Order_GetOccurances_1(MainApplication.ActiveOrderId, "data",
                    response =>
                    {
                        if (response != null)
                        {
                            foreach (var item in response.Output.Result.data.relationships.available.data)
                            {
                                // Only the entry with id "51" sets the price. If none matches,
                                // nothing is changed or repainted from this call.
                                if (item.id == "51")
                                {
                                    var Price = item.meta.rate;
                                    // When onCampaignNow is "Y", campaignRate replaces the regular
                                    // rate. For example, a rate of 10 and a campaign rate of 5
                                    // show as "+$5.00/mo" in a US culture.
                                    if (item.meta.onCampaignNow == "Y")
                                    {
                                        Price = item.meta.campaignRate;
                                    }
                                    RunOnUiThread(() =>
                                        {
                                            CanOrderSecurePlus = true;
                                            SecurePlusPriceText.Text = "+" + Price.ToString("C") + "/mo";
                                            ToggleView();
                                        });
                                }
                            }
                        }
                    },
                    errors =>
                    {
                        CanOrderSecurePlus = false;
                        RunOnUiThread(() =>
                        {
                            ToggleView();
                        });
                    }).Wait();
                });
            }
        }
        /// <summary>
        /// Nothing runs when the user has no rate group. In that case the license key is not
        /// requested on this path either.
        /// </summary>
        public void GetSpeedRates()
        {
            if (!string.IsNullOrWhiteSpace(Config.CurrentUserRateGroup))
            {
                Task.Factory.StartNew(() =>
                {
                    InternetSpeedService.RateGroups_GetInternetRates_1(Config.CurrentUserRateGroup, "R",
                    response =>
                    {
                        // All response handling runs on the UI thread, because it replaces the
                        // lists and rebuilds the adapter that the recycler reads.
                        RunOnUiThread(() =>
                        {
                            // The list is reset before filtering, so an empty or null response
                            // leaves no stale rates visible.
                            FilteredSpeedRates = new List<RateGroups_GetInternetRates_Data_1>();
                            if (response != null && response.Data.Count > 0)
                            {
                                AllSpeedRates = response.Data;
                                // Ids are matched against the configured service codes ignoring
                                // case. For example, a code "abc" keeps a rate with Id "ABC".
                                FilteredSpeedRates = response.Data.Where(x => Config.SpeedOffersServiceCodes.Contains(x.Id, StringComparer.OrdinalIgnoreCase)).ToList();
                                ServiceRatesRecycler.DestroyDrawingCache();
                                // A new adapter is built on each load rather than updating the old
                                // one.
                                ServiceRatesRecycler.SetAdapter(new InternetRatesAdapter(FilteredSpeedRates, AllSpeedRates, this));
                                ServiceRatesRecycler.GetAdapter().NotifyDataSetChanged();
                                ServiceRatesRecycler.HasFixedSize = true;
                                ServiceRatesRecycler.SetLayoutManager(new LinearLayoutManager(this));
                            }
                            else
                            {
                                CantUpgradeMessage = "There was an error retrieving speed plans.";
                            }
                            GetFSecureKey();
                            ToggleView();
                        });
                    },
                    errors =>
                    {
                        CantUpgradeMessage = "There was an error retrieving speed plans.";
                        GetFSecureKey();
                        RunOnUiThread(() =>
                        {
                            ToggleView();
                        });
                    }).Wait();
                });
            }
        }
        /// <summary>
        /// Called once per updatable equipment record. Results from several modems are merged into
        /// UpgradeSpeeds and ModemUpgrades.
        /// </summary>
        public void GetUpgradeSpeeds(GetEquipmentResultRecord_1 equipment)
        {
            Task.Factory.StartNew(() =>
            {
                InternetSpeedService.Account_GetSpeedChange_1(new ApiRequest<GetSpeedChangeRequest_1>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber,
                        MACAddress = equipment.MACAddress,
                    }
                },
                response =>
                {
                    if (response != null)
                    {
                        if (!response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            RunOnUiThread(() =>
                            {
                                // The new records are appended to those from earlier modems, and
                                // the whole list is sorted again by ToRate. For example, rates 70,
                                // 90 and 50 become 90, 70, 50.
                                UpgradeSpeeds.AddRange(response.Output.Result.RecordIdSequence);
                                ModemUpgrades.Add(equipment, response.Output.Result);

                                if (UpgradeSpeeds.Count > 0)
                                {
                                    UpgradeSpeeds = UpgradeSpeeds.OrderByDescending(x => x.ToRate.GetSafeUSCurrency()).ToList();
                                }

                                // Only modems that returned at least one speed compete for
                                // ModemVersion. Versions 3.0 then 3.1 leave 3.1 and that modem's
                                // MAC address.
                                if (response.Output.Result.RecordIdSequence.FirstOrDefault() != null)
                                {
                                    var docsisVersion = equipment.DocsisVersion.GetSafeDecimal();
                                    if (docsisVersion > ModemVersion)
                                    {
                                        ModemVersion = docsisVersion;
                                        MacAddress = equipment.MACAddress;
                                    }
                                }
                                else
                                {
                                    // The message is set only if no earlier modem added speeds, so
                                    // one modem with options hides the failure of another with
                                    // none.
                                    if (UpgradeSpeeds.Count == 0)
                                        CantUpgradeMessage = "No available speeds to upgrade to.";
                                }
                                ServiceUpgradeRecycler.DestroyDrawingCache();
                                ServiceUpgradeRecycler.SetAdapter(new InternetUpgradeAdapter(UpgradeSpeeds, this));
                                ServiceUpgradeRecycler.GetAdapter().NotifyDataSetChanged();
                                ServiceUpgradeRecycler.HasFixedSize = true;
                                ServiceUpgradeRecycler.SetLayoutManager(new LinearLayoutManager(this));

                                // Published after each merge so screens opened later see the
                                // upgrades of every modem answered so far.
                                MainApplication.Shared.Activity_InternetService_ModemUpgrades = ModemUpgrades;
                            });
                        }
                        else
                        {
                            // A "false" status shows the service's own ReturnMessage as the
                            // reason.
                            CantUpgradeMessage = response.Output.Result.ReturnMessage;
                        }
                        // This post is queued after the one above, so the repaint sees the merged
                        // list.
                        RunOnUiThread(() =>
                        {
                            ToggleView();
                        });
                    }
                },
                errors =>
                {
                    // Transport errors replace any earlier reason with a generic one.
                    CantUpgradeMessage = "Error retrieving speed plans.";
                    RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The description is split on '/' into download and upload parts, and only the digits of
        /// each are kept. A part mentioning "gig" or "gbps" (ignoring case) gets "Gig", any other
        /// part gets "Mbps". For example, "300 Mbps/20 Mbps" becomes "Up to 300Mbps Download" and
        /// "20Mbps Upload" on a second line, with the numbers in bold. Parts after the second are
        /// ignored.
        /// </summary>
        public void SetCurrentPlanText(string serviceCodeDesc)
        {
            var split = serviceCodeDesc.Split('/');
            if (split.Length > 1)
            {
                var first = string.Join("", split[0].ToCharArray().Where(Char.IsDigit));
                if (split[0].ToLower().Contains("gig") || split[0].ToLower().Contains("gbps"))
                {
                    first = "<strong>" + first + "Gig</strong>";
                }
                else
                {
                    first = "<strong>" + first + "Mbps</strong>";
                }
                var second = string.Join("", split[1].ToCharArray().Where(Char.IsDigit));
                if (split[1].ToLower().Contains("gig") || split[1].ToLower().Contains("gbps"))
                {
                    second = "<strong>" + second + "Gig</strong>";
                }
                else
                {
                    second = "<strong>" + second + "Mbps</strong>";
                }
                // Flag 0 selects legacy HTML mode, so the strong and br tags become bold text and
                // a line break.
                CurrentPlan.TextFormatted = HtmlCompat.FromHtml("Up to " + first + " Download<br/>" + second + " Upload", 0);
            }
            else
            {
                // Without a '/', the description is shown unchanged.
                CurrentPlan.Text = serviceCodeDesc;
            }
        }
        public void GetFSecureKey()
        {
            Task.Factory.StartNew(() =>
            {
                AccountService.Account_GetFSecureLicense(new ApiRequest<GetFSecureLicenseRequest>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber,
                        UserName = MainApplication.CurrentUserInfo.Username
                    }
                },
                response =>
                {
                    // A null response or a "false" status leaves FSecureKey unchanged. Only a
                    // successful response sets it, or clears it when the key is blank.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrWhiteSpace(response.Output.Result.LicenseKey))
                        {
                            FSecureKey = response.Output.Result.LicenseKey;
                        }
                        else
                        {
                            FSecureKey = "";
                        }
                    }
                    RunOnUiThread(() =>
                    {
                        FSecure.Text = FSecureKey;
                        ToggleView();
                    });
                },
                errors =>
                {
                    // Errors clear the key, which hides the license section on the next
                    // ToggleView.
                    RunOnUiThread(() =>
                    {
                        FSecureKey = "";
                        FSecure.Text = FSecureKey;
                        ToggleView();
                    });
                }).Wait();
            });
        }
        /// <summary>
        /// CanOrderSecurePlus is checked before HasSecurePlus, so the price version wins if both
        /// are set. When the add-on is active, the price is hidden and the button reads "LEARN
        /// MORE".
        /// </summary>
        private void SetSecurePlus()
        {
            if (CanOrderSecurePlus)
            {
                SecurePlusLayout.Visibility = ViewStates.Visible;
                SecurePlusPriceText.Visibility = ViewStates.Visible;
                SecurePlusActiveLayout.Visibility = ViewStates.Gone;
            }
            else if (HasSecurePlus)
            {
                SecurePlusLayout.Visibility = ViewStates.Visible;
                SecurePlusPriceText.Visibility = ViewStates.Gone;
                SecurePlusActiveLayout.Visibility = ViewStates.Gone;
                SecurePlusOrderText.Text = "LEARN MORE";
            }
            else
            {
                SecurePlusLayout.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// The error text is written only when there is a reason. Clear empties it between loads.
        /// </summary>
        private void SetUpgradeMessage()
        {
            if (CantUpgradeMessage.Length > 0)
            {
                var message = "Service changes are unavailable at this time. Reason: " + CantUpgradeMessage;
                ServiceErrorMessage.Text = message;
            }
        }
        private void DataUsageButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(InternetDataUsageActivity));
            // SingleTop reuses the data usage screen if it is already on top of the stack instead
            // of stacking a second copy.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }
        private void SecurePlusOrderButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(InternetSecurePlusActivity));
            // Opens the add-on screen under the same single-top rule, whether it is being ordered
            // or was already active.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }
        #endregion
        /// <summary>
        /// Item taps from both the upgrade and the rates adapters land here and take no action in
        /// this activity.
        /// </summary>
        public void OnClick(View view, int position) { }
    }
}
