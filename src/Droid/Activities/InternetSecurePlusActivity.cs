/*
 * Runs an in-app upgrade screen for an add-on subscription. On create or restart it binds the
 * views, hides every section and starts background service calls whose results decide which
 * sections appear. An eligibility check either marks the account orderable, then fetches the price
 * and the terms, or marks the add-on as already active when the error says the account already has
 * it. Results are kept in shared fields, and each callback re-runs ToggleView on the UI thread to
 * redraw from them. Ordering is a fixed chain: add the product, pre-commit, then commit. It ends
 * on the thank-you view and uses the order id held in MainApplication.ActiveOrderId.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Color = Android.Graphics.Color;

namespace SolraFen.Droid.Activities
{    
    /// <summary>
    /// Portrait-only; the layout comes from LayoutResource, which BaseActivity is expected to
    /// inflate before Init looks up views.
    /// </summary>
    [Activity(Label = "InternetSecurePlusActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InternetSecurePlusActivity : BaseActivity
    {
        #region Variables

        /// <summary>
        /// Holds the latest e-sign document from GetTerms; TermsCopy keeps the HTML body actually
        /// shown.
        /// </summary>
        public Esign_LatestDocument_1 TermsDocument { get; set; } = new Esign_LatestDocument_1();
        /// <summary>
        /// Monthly price of the product with id "51": its campaign rate when a campaign is running,
        /// otherwise its normal rate; Commit reuses it for the cost line.
        /// </summary>
        private float UpgradePrice { get; set; }
        private bool CanOrder { get; set; } = true;
        /// <summary>
        /// When true, ToggleView shows the order sections; it is set by the eligibility check and
        /// the price lookup, and cleared by their failures or a failed add.
        /// </summary>
        private bool CanOrderSecurePlus { get; set; }        
        /// <summary>
        /// Set only when the eligibility error says the account already has the add-on; ToggleView
        /// applies the active view after the order view, so this flag wins when both are set.
        /// </summary>
        private bool HasSecurePlus { get; set; }
        /// <summary>
        /// Shown in the terms WebView until GetTerms replaces it; it stays as is when GetTerms
        /// skips its fetch because the rate group is blank.
        /// </summary>
        private string TermsCopy { get; set; } = "Initial.";
        protected override int LayoutResource => Resource.Layout.InternetSecurePlus;

        #region View Variables       
        private RelativeLayout IntroLayout { get; set; }
        private RelativeLayout ActiveLayout { get; set; }
        private RelativeLayout PriceLayout { get; set; }
        private RelativeLayout InfoLayout { get; set; }
        private RelativeLayout FeaturesLayout { get; set; }
        private RelativeLayout ControlLayout { get; set; }
        private RelativeLayout ThankLayout { get; set; }
        private RelativeLayout GettingStartedLayout { get; set; }
        private RelativeLayout BackLayout { get; set; }
        private TextView DescriptionText { get; set; }
        private TextView PriceText { get; set; }
        private TextView CostText { get; set; }
        private TextView ThankMessageText { get; set; }
        private WebView TermsText { get; set; }
        private CheckBox AgreeCheck { get; set; }
        private Button OrderButton { get; set; }
        private Button CancelButton { get; set; }
        private RelativeLayout BackButton { get; set; }
        private RelativeLayout SupportButton { get; set; }
        #endregion
        #endregion


        #region Lifecycle Events
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("eero Secure+");
            Init();
        }

        /// <summary>
        /// Clear runs before Init so the handlers it detaches are not attached twice when Init
        /// subscribes them again, and so the results of the previous visit are reset before the
        /// fresh fetch.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            Clear();
            Init();
        }

        /// <summary>
        /// Init must run before any other method here, because every view property is null until
        /// these lookups; Clear and all view toggles depend on it.
        /// </summary>
        private void Init()
        {           
            IntroLayout = FindViewById<RelativeLayout>(Resource.Id.intro_relativelayout);
            ActiveLayout = FindViewById<RelativeLayout>(Resource.Id.already_active_relativelayout);
            PriceLayout = FindViewById<RelativeLayout>(Resource.Id.price_relativelayout);
            InfoLayout = FindViewById<RelativeLayout>(Resource.Id.info_relativelayout);
            FeaturesLayout = FindViewById<RelativeLayout>(Resource.Id.features_relativelayout);
            ControlLayout = FindViewById<RelativeLayout>(Resource.Id.control_relativelayout);
            ThankLayout = FindViewById<RelativeLayout>(Resource.Id.thank_relativelayout);
            GettingStartedLayout = FindViewById<RelativeLayout>(Resource.Id.getting_started_relativelayout);
            BackLayout = FindViewById<RelativeLayout>(Resource.Id.alt_back_relativelayout);

            DescriptionText = FindViewById<TextView>(Resource.Id.description_textview);
            DescriptionText.Visibility = ViewStates.Gone;
            PriceText = FindViewById<TextView>(Resource.Id.price_textview);
            CostText = FindViewById<TextView>(Resource.Id.cost_textview);
            ThankMessageText = FindViewById<TextView>(Resource.Id.thankmessage_textview);
            // Default thank-you text; Commit replaces it with a message naming the user's email,
            // and Clear restores it.
            ThankMessageText.Text = "To get started, follow these first steps to sign up and activate each of the three available apps for eero Secure+ members.";

            TermsText = FindViewById<WebView>(Resource.Id.terms_webview);
            
            AgreeCheck = FindViewById<CheckBox>(Resource.Id.agree_checkbox);

            CancelButton = FindViewById<Button>(Resource.Id.cancel_button);
            CancelButton.Click += CancelButton_Click;

            OrderButton = FindViewById<Button>(Resource.Id.order_button);
            OrderButton.Click += OrderButton_Click;            

            BackButton = FindViewById<RelativeLayout>(Resource.Id.back_relativelayout);
            BackButton.Click += BackButton_Click;

            SupportButton = FindViewById<RelativeLayout>(Resource.Id.support_relativelayout);
            SupportButton.Click += SupportButton_Click;
            // Starts the data load only after all views and handlers exist, because the callbacks
            // touch these views.
            LoadViewData();
        }

        /// <summary>
        /// Resets the state and the visible text to the values a fresh load expects and detaches
        /// the click handlers; it assumes Init has already run once, since it dereferences the
        /// views.
        /// </summary>
        private void Clear()
        {
            TermsDocument = new Esign_LatestDocument_1();
            CanOrder = false;
            TermsCopy = "";            
            UpgradePrice = 0;
            CanOrderSecurePlus = false;
            HasSecurePlus = false;
            DescriptionText.Text = "";                
            PriceText.Text = "";               
            CostText.Text = "";
            ThankMessageText.Text = "To get started, follow these first steps to sign up and activate each of the three available apps for eero Secure+ members.";
            TermsText.LoadData("", "text/html", "charset=UTF-8");

            CancelButton.Click -= CancelButton_Click;
            OrderButton.Click -= OrderButton_Click;
            BackButton.Click -= BackButton_Click;
            SupportButton.Click -= SupportButton_Click;
        }
        #endregion

        /// <summary>
        /// ClearView hides everything first; the immediate ToggleView then loads the current
        /// TermsCopy into the WebView while no flag is usually set yet, and the async callbacks
        /// redraw later.
        /// </summary>
        private void LoadViewData()
        {
            ClearView();
            GetSecurePlus();
            ToggleView();            
        }

        /// <summary>
        /// Runs the eligibility call on a background task; the Wait blocks that worker thread
        /// rather than the UI thread, and the callbacks re-enter the UI only through RunOnUiThread.
        /// </summary>
        public void GetSecurePlus()
        {
            Task.Factory.StartNew(() =>
            {
                // Success means the account may order, so the price lookup and the terms fetch
                // start right away; each of them calls ToggleView itself when it finishes.
                AccountService.Account_CanOrderSecurePlus_1(MainApplication.CurrentUserInfo.AccountNumber, false, (response) => {
                    CanOrderSecurePlus = true;               
                    GetSecurePlusPrice();
                    GetTerms();
                }, errors => {
                    // Only an error whose first title contains "already has", compared
                    // case-insensitively, counts as an active subscription; any other error just
                    // leaves the order view off.
                    if (errors.Errors.FirstOrDefault().Title.ToLower().Contains("already has"))
                    {
                        HasSecurePlus = true;
                    }
                    else
                    {
                        CanOrderSecurePlus = false;
                    }
                    RunOnUiThread(() => {
                        ToggleView();
                    });                
                })
                .Wait();
            });
        }

        /// <summary>
        /// Two phases: with no active order id it first creates an upgrade order (type "U"), then
        /// calls itself, which now takes the lookup branch and reads the price from that order's
        /// available products.
        /// </summary>
        public void GetSecurePlusPrice()
        {
            if (string.IsNullOrWhiteSpace(MainApplication.ActiveOrderId))
            {
                Task.Factory.StartNew(() =>
                {
                    // The account number is parsed from a string, so a non-numeric value throws
                    // inside the background task before the request is made.
                    OrderService.Order_CreateOrder_1(new ApiDataRequest<CreateOrderRequest>() { data = { attributes = { accountNumber = Int32.Parse(MainApplication.CurrentUserInfo.AccountNumber), orderType = "U" } } }, (response) => {
                        if (response != null)
                        {
                            MainApplication.ActiveOrderId = response.Output.Result.data.id;

                            // Recursion ends after one step because ActiveOrderId has just been
                            // set, assuming the response carries a non-blank id.
                            GetSecurePlusPrice();
                        }
                        else
                        {
                            CanOrderSecurePlus = false;
                            RunOnUiThread(() => {
                                ToggleView();
                            });
                        }                        
                    }, errors => {
                        CanOrderSecurePlus = false;
                        RunOnUiThread(() => {
                            ToggleView();
                        });
                    })
                    .Wait();
                });
            }
            else
            {
                // Reuses an existing order id, so a second visit skips order creation.
                Task.Factory.StartNew(() =>
                {
                    OrderService.Order_GetOccurances_1(MainApplication.ActiveOrderId, "data", response => {
                        if (response != null)
                        {
                            // Only the product whose id is "51" is priced; if it is not listed,
                            // nothing changes and the order view keeps whatever flag state it had.
                            foreach (var product in response.Output.Result.data.relationships.available.data)
                            {
                                if (product.id == "51")
                                {
                                    UpgradePrice = product.meta.rate;
                                    // A campaign price replaces the normal rate only when
                                    // onCampaignNow is exactly "Y"; for example, rate 12.99 with
                                    // campaignRate 9.99 and "Y" gives 9.99.
                                    if (product.meta.onCampaignNow == "Y")
                                    {
                                        UpgradePrice = product.meta.campaignRate;
                                    }
                                    // The price is formatted with the current culture's currency
                                    // format, so 9.99 becomes "$9.99/month" under en-US.
                                    RunOnUiThread(() => {
                                        CanOrderSecurePlus = true;                                    
                                        PriceText.Text = UpgradePrice.ToString("C") + "/month";
                                        ToggleView();
                                    });
                                }
                            }
                        }
                        
                    }, errors => {
                        CanOrderSecurePlus = false;
                        RunOnUiThread(() => {
                            ToggleView();
                        });

                    })
                    .Wait();
                });
            }
        }

        public void GetTerms()
        {
            // Terms are fetched only when a rate group is known; otherwise TermsCopy keeps its
            // current value.
            if (!String.IsNullOrWhiteSpace(Config.CurrentUserRateGroup))
            {
                Task.Factory.StartNew(() =>
                {
                    EsignService.Esign_GetLatest_1("eero_secure_plus", (response) => {
                        if (response != null)
                        {
                            TermsDocument = response;
                            if (TermsDocument.Data.Attributes.Sections.Count > 0)
                            {
                                // Only the first section's body is shown, with curly apostrophes
                                // swapped for straight ones; an empty section list or a null
                                // response each get their own placeholder text.
                                TermsCopy = TermsDocument.Data.Attributes.Sections[0].Body.Replace("’", "'");
                            }
                            else
                            {
                                TermsCopy = "Terms not defined.";
                            }
                        }
                        else
                        {
                            TermsCopy = "Terms not found.";
                        }
                        RunOnUiThread(() => {
                            ToggleView();
                        });

                    }, errors => {
                        RunOnUiThread(() => {
                            TermsCopy = "Error loading terms.";
                            ToggleView();
                        });

                    })
                    .Wait();
                });
            }
        }        

        /// <summary>
        /// Rebuilds the view from the shared flags without hiding anything first, so sections shown
        /// earlier stay visible unless SetOrderView or SetActiveView turns them off.
        /// </summary>
        public void ToggleView()
        {
            // Wraps the terms HTML in a div that sets the font and adds bottom padding to lists
            // before loading it into the WebView.
            string style = @"<div style=""font-family: Arial, sans-serif;"">" + "<style>ul { padding-bottom: 1em !important; }</style>" + TermsCopy + "</div>";
            TermsText.LoadData(style, "text/html", "charset=UTF-8");
            if (CanOrderSecurePlus)
            {
                SetOrderView();
            }
            // Checked after the order flag, so an active subscription overrides the order layout
            // when both flags are true.
            if (HasSecurePlus)
            {
                SetActiveView();                
            }            
        }

        /// <summary>
        /// Hides all nine sections; used before loading and as the first step of the thank-you
        /// view.
        /// </summary>
        public void ClearView()
        {
            IntroLayout.Visibility = ViewStates.Gone;
            ActiveLayout.Visibility = ViewStates.Gone;
            PriceLayout.Visibility = ViewStates.Gone;
            InfoLayout.Visibility = ViewStates.Gone;
            FeaturesLayout.Visibility = ViewStates.Gone;
            ControlLayout.Visibility = ViewStates.Gone;
            ThankLayout.Visibility = ViewStates.Gone;
            GettingStartedLayout.Visibility = ViewStates.Gone;
            BackLayout.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Order state: intro, price, info, features and the agree/order controls are shown, and
        /// the thank-you and back sections are hidden.
        /// </summary>
        public void SetOrderView()
        {
            IntroLayout.Visibility = ViewStates.Visible;
            ActiveLayout.Visibility = ViewStates.Gone;
            PriceLayout.Visibility = ViewStates.Visible;
            InfoLayout.Visibility = ViewStates.Visible;
            FeaturesLayout.Visibility = ViewStates.Visible;
            ControlLayout.Visibility = ViewStates.Visible;
            ThankLayout.Visibility = ViewStates.Gone;
            GettingStartedLayout.Visibility = ViewStates.Gone;
            BackLayout.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// After a successful commit only the thank-you, getting-started and back sections remain;
        /// the explicit Gone settings repeat what ClearView has just done.
        /// </summary>
        public void SetThankView()
        {
            ClearView();
            IntroLayout.Visibility = ViewStates.Gone;
            ActiveLayout.Visibility = ViewStates.Gone;
            PriceLayout.Visibility = ViewStates.Gone;
            InfoLayout.Visibility = ViewStates.Gone;
            FeaturesLayout.Visibility = ViewStates.Gone;
            ControlLayout.Visibility = ViewStates.Gone;
            ThankLayout.Visibility = ViewStates.Visible;
            GettingStartedLayout.Visibility = ViewStates.Visible;
            BackLayout.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// Same as the order view but without price or controls, plus the active notice,
        /// getting-started and back sections.
        /// </summary>
        public void SetActiveView()
        {
            IntroLayout.Visibility = ViewStates.Visible;
            ActiveLayout.Visibility = ViewStates.Visible;
            PriceLayout.Visibility = ViewStates.Gone;
            InfoLayout.Visibility = ViewStates.Visible;
            FeaturesLayout.Visibility = ViewStates.Visible;
            ControlLayout.Visibility = ViewStates.Gone;
            ThankLayout.Visibility = ViewStates.Gone;
            GettingStartedLayout.Visibility = ViewStates.Visible;
            BackLayout.Visibility = ViewStates.Visible;
        }

        private void AgreeCheck_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables the order button only while the agree box is checked.
        /// </summary>
        private void SetOrderButtonState()
        {
            if (AgreeCheck.Checked)
            {
                OrderButton.Enabled = true;
            }
            else
            {
                OrderButton.Enabled = false;
            }
        }

        #region Event Handlers
        private void BackButton_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(InternetServiceActivity));
            // SingleTop reuses the target activity instead of creating a new one when it is
            // already on top of the stack; Cancel below behaves the same way.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(InternetServiceActivity));
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        private void SupportButton_Click(object sender, EventArgs e)
        {
            // Opens a fixed support web address in whatever app handles view intents for it.
            Intent intent = new Intent(Intent.ActionView);
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetData(Android.Net.Uri.Parse("https://www.cableportal.example/register"));
            StartActivity(intent);
        }


        /// <summary>
        /// Ordering is blocked until the terms box is checked; otherwise a dialog asks the user to
        /// accept the terms.
        /// </summary>
        private void OrderButton_Click(object sender, EventArgs e)
        {
            if (AgreeCheck.Checked)
            {
                AddProductToOrder();
            }
            else
            {
                MainApplication.DisplayOKDialog("Accept Terms", "Please accept the terms and conditions to upgrade.", this);
            }
        }

        /// <summary>
        /// First step of the order chain; it adds the product with id "51" to ActiveOrderId, which
        /// the price lookup normally set earlier.
        /// </summary>
        public void AddProductToOrder()
        {
            Task.Factory.StartNew(() =>
            {
                AddProductRequest request = new AddProductRequest();
                request.data.Add(new AddProductRequest_Data() { id = "51" });

                OrderService.Order_AddProduct_1(MainApplication.ActiveOrderId, "data", "default", request,
                    response => {
                        if (response != null)
                        {
                            RunOnUiThread(() => {
                                PreCommit();
                            });

                        }
                    }, errors => {
                        RunOnUiThread(() => {
                            // An error whose first title contains "already on" means the product
                            // is already in the order, so the chain continues to PreCommit as if
                            // the add had succeeded.
                            if (errors.Errors.FirstOrDefault().Title.ToLower().Contains("already on"))
                            {
                                PreCommit();
                            }
                            else
                            {
                                CanOrderSecurePlus = false;
                                // Any other add error disables ordering, and after the user
                                // confirms the dialog, goes to the dashboard with ClearTop,
                                // SingleTop and NewTask so that an existing dashboard is reused
                                // and the screens above it are removed.
                                MainApplication.DisplayOKDialog("Cannot order", "This product no longer exists.", this, () => {
                                    Intent newintent = new Intent(this, typeof(DashboardActivity));
                                    newintent.AddFlags(ActivityFlags.ClearTop);
                                    newintent.AddFlags(ActivityFlags.SingleTop);
                                    newintent.AddFlags(ActivityFlags.NewTask);
                                    StartActivity(newintent);
                                });

                            }
                                                      
                        });

                    })
                    .Wait();
            });
        }

        /// <summary>
        /// Second step: Commit runs only after a non-null pre-commit response; on an error the
        /// first error title is shown and the chain stops.
        /// </summary>
        public void PreCommit()
        {
            Task.Factory.StartNew(() =>
            {
                OrderService.Order_PreCommit_1(MainApplication.ActiveOrderId,
                    response => {
                        if (response != null)
                        {
                            RunOnUiThread(() => {
                                Commit();

                            });

                        }
                    }, errors => {
                        RunOnUiThread(() => {
                            MainApplication.DisplayOKDialog("Cannot order", "There was an issue placing this order: " + errors.Errors.FirstOrDefault().Title, this);
                        });

                    })
                    .Wait();
            });
        }

        /// <summary>
        /// Final step: on success it fills in the cost and email messages before switching to the
        /// thank-you view, so both are already set when it appears.
        /// </summary>
        public void Commit()
        {
            Task.Factory.StartNew(() =>
            {
                OrderService.Order_Commit_1(MainApplication.ActiveOrderId, response => {
                    if (response != null)
                    {
                        RunOnUiThread(() => {
                            // Uses the UpgradePrice found by the price lookup; if that lookup
                            // never matched the product, this shows the formatted zero or earlier
                            // value.
                            CostText.Text = UpgradePrice.ToString("C") + " will be added to your monthly subscription.";
                            string email = MainApplication.CurrentUserInfo.Email;
                            ThankMessageText.Text = "Be on the look out for an email sent to " + email + " providing more instructions on how to activate your eero Secure+ account.";
                            SetThankView();

                        });

                    }
                }, errors => {
                    RunOnUiThread(() => {
                        MainApplication.DisplayOKDialog("Cannot order", "There was an issue placing this order: " + errors.Errors.FirstOrDefault().Title, this);
                    });

                })
                .Wait();
            });
        }

        #endregion

    }
}
