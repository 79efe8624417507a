/*
 * Shows the signed-in user's account screen: a menu of account actions, the parent account's name
 * and edit area, and a list of sub-accounts. After the view is created, InitView binds the widgets
 * and starts background requests for the user record with its parental controls and for the user's
 * children; the user request then chains an account info request. Each callback stores its result
 * in fields and in MainApplication.Shared, then posts ToggleView to the UI thread. As a result,
 * the edit and sub-account containers are shown or hidden as each response arrives, on success or
 * error. Menu rows open activities through OnClick.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using AndroidX.ConstraintLayout.Widget;
using Android.Widget;

using SolraFen.Droid.Activities;
using SolraFen.Droid.Helpers;
using SolraFen.Services;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// The fragment passes itself to the navigation adapter as the click listener, so row taps
    /// arrive in OnClick with the row position.
    /// </summary>
    public class MyAccountFragment : Fragment, MyAccountNavigationAdapter.OnItemClickListener
    {
        private ConstraintLayout AccountEditContainer { get; set; }
        private RelativeLayout SubaccountContainer { get; set; }
        private TextView PersonalizedLoginAccountNum { get; set; }
        private TextView AccountName { get; set; }
        private ImageView EditAccountButton { get; set; }
        private RecyclerView SubAccountsRecycler { get; set; }
        private RecyclerView NavigationRecycler { get; set; }
        /// <summary>
        /// These start as empty instances rather than null, so ToggleView and the name label can
        /// read them before any response has arrived.
        /// </summary>
        public Identity_GetUser_Attributes_1 ParentAccount { get; set; } = new Identity_GetUser_Attributes_1();
        public Identity_GetUser_Included_1 ParentAccountParentalControls { get; set; } = new Identity_GetUser_Included_1();
        public GetAccountInfoResult_1 ParentAccountDetails { get; set; } = new GetAccountInfoResult_1();
        /// <summary>
        /// Each pair links a child user to its "parentalControls" included record, or to an empty
        /// record when none matches.
        /// </summary>
        public List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>> SubAccounts { get; set; } = new List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>>();
        /// <summary>
        /// OnClick indexes this list by adapter position, so its order must match the rows the
        /// adapter shows.
        /// </summary>
        public List<ProfileNavigationItem<Intent>> ProfileNavigationLinks { get; set; } = new List<ProfileNavigationItem<Intent>>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            MainApplication.SetFirebaseCurrentScreen(Activity, "MyAccountFragment", "MyAccountFragment");

            // attachToRoot is false because the fragment framework attaches the returned view
            // itself.
            View view = inflater.Inflate(Resource.Layout.fragment_my_account, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            if (view != null)
            {
                // InitView binds widgets and also starts the network requests, so the data is
                // fetched again each time the view is recreated.
                InitView(view);
            }
        }

        private void InitView(View view)
        {
            AccountName = view.FindViewById<TextView>(Resource.Id.accountName);
            EditAccountButton = view.FindViewById<ImageView>(Resource.Id.editAccount);
            if (EditAccountButton != null)
            {
                EditAccountButton.Click += EditAccountButton_Click;
            }
            AccountEditContainer = view.FindViewById<ConstraintLayout>(Resource.Id.account_edit_container);
            SubaccountContainer = view.FindViewById<RelativeLayout>(Resource.Id.subaccount_container);
            SubAccountsRecycler = view.FindViewById<RecyclerView>(Resource.Id.subAccounts);
            // With touch-mode focus turned off, the lists don't take focus when the screen is
            // touched.
            if (SubAccountsRecycler != null) { SubAccountsRecycler.FocusableInTouchMode = false; }
            NavigationRecycler = view.FindViewById<RecyclerView>(Resource.Id.navigationMenu);
            if (NavigationRecycler != null) { NavigationRecycler.FocusableInTouchMode = false; }
            PersonalizedLoginAccountNum = view.FindViewById<TextView>(Resource.Id.personalized_login_account_num);
            // The label is filled only when an account number exists; otherwise it keeps its
            // layout text.
            if (MainApplication.CurrentUserInfo != null && !string.IsNullOrEmpty(MainApplication.CurrentUserInfo.AccountNumber) && PersonalizedLoginAccountNum != null)
            {
                PersonalizedLoginAccountNum.Text = "Acc# " + MainApplication.CurrentUserInfo.AccountNumber;
            }
            
            // Both Get calls only start background tasks and return at once. This ToggleView
            // therefore sees the field defaults, and the callbacks call it again once data is
            // loaded.
            SetNavigationMenu();
            GetParentAccount();
            GetSubAccounts();
            ToggleView();
        }

        private void Clear()
        {

        }

        public void SetNavigationMenu()
        {
            // The list is rebuilt on each call, and each Intent uses the host Activity as its
            // context.
            ProfileNavigationLinks = new List<ProfileNavigationItem<Intent>>()
            {
                new ProfileNavigationItem<Intent>{ IconResource = Resource.Drawable.icon_my_account_account, Title = "Create New Sub-Account", View = new Intent(Activity,typeof(CreateSubAccountActivity))},
                new ProfileNavigationItem<Intent>{ IconResource = Resource.Drawable.icon_my_account_change_password, Title = "Change Password & Fingerprint", View = new Intent(Activity,typeof(ChangePasswordActivity))},
                new ProfileNavigationItem<Intent>{ IconResource = Resource.Drawable.icon_my_account_text_alert, Title = "Manage Text Alerts", View = new Intent(Activity,typeof(ManageTextAlertsActivity))},
            };

            if (NavigationRecycler != null)
            {
                NavigationRecycler.DestroyDrawingCache();
                // Setting a new adapter reloads all rows. View.Context comes from the fragment's
                // root view, which exists here because this runs from OnViewCreated.
                NavigationRecycler.SetAdapter(new MyAccountNavigationAdapter(ProfileNavigationLinks, this));
                NavigationRecycler.GetAdapter().NotifyDataSetChanged();
                NavigationRecycler.HasFixedSize = true;
                NavigationRecycler.SetLayoutManager(new LinearLayoutManager(View.Context));
            }
        }

        public void GetParentAccount()
        {
            // The service call returns a task that is awaited with Wait inside a thread-pool task,
            // so the thread that called this method is not blocked.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // This requires MainApplication.CurrentUserInfo to be set. The "parentalControls"
                // argument matches the Type filtered from Included below.
                IdentityService.Identity_GetUser_1(MainApplication.CurrentUserInfo.Username, "parentalControls", (response) =>
                {
                    if (response != null && response.Data != null)
                    {
                        if (response.Data.Attributes != null)
                        {
                            ParentAccount = response.Data.Attributes;
                            // The value is also stored on MainApplication.Shared, where code
                            // outside this fragment can read it.
                            MainApplication.Shared.Fragment_MyAccount_ParentAccount = ParentAccount;
                        }
                        if (response.Included != null)
                        {
                            // FirstOrDefault yields null when no included record has that type,
                            // and that null replaces the default instance.
                            ParentAccountParentalControls = response.Included.Where(x => x.Type.Equals("parentalControls", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                            MainApplication.Shared.Fragment_MyAccount_ParentAccountParentalControls = ParentAccountParentalControls;
                        }
                        // The account info request is chained only when the user response has
                        // data. It starts its own task, so the name update below does not wait for
                        // it.
                        GetParentAccountDetails();

                        Activity?.RunOnUiThread(() =>
                        {
                            // If Attributes was null, the name comes from the earlier
                            // ParentAccount value, either the default or a previous load.
                            AccountName.Text = ParentAccount.FirstName + " " +  ParentAccount.LastName;
                        });
                    }

                    // This runs for every non-error callback, including empty responses, so the
                    // containers always reflect the current fields.
                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                },
                (errors) =>
                {
                    // On error only visibility is refreshed, and the fields keep their previous
                    // values.
                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }

        public void GetParentAccountDetails()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The nested initializer assigns AccountNumber on the input object that ApiRequest
                // already holds, so that object must be non-null after construction.
                AccountService.Account_GetAccountInfo_1(new ApiRequest<BaseRequestViewModel> { input = { AccountNumber = MainApplication.CurrentUserInfo.AccountNumber } },
                (response) =>
                {
                    // The result is accepted unless ReturnStatus equals "false" in any case. For
                    // example, "False" is rejected, while "true" or any other text is accepted.
                    // Output, Result and ReturnStatus must be non-null whenever response is.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        ParentAccountDetails = response.Output.Result;
                        MainApplication.Shared.Fragment_MyAccount_ParentAccountDetails = ParentAccountDetails;
                    }

                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                },
                (errors) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }

        public void GetSubAccounts()
        {
            // The list is replaced before the task starts, so the ToggleView in InitView sees zero
            // sub-accounts.
            SubAccounts = new List<KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>>();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_GetUserChildren_1(MainApplication.CurrentUserInfo.Username, "parentalControls", 
                (response) =>
                {
                    // Empty Data leaves the list empty and the adapter unchanged.
                    if (response != null && response.Data != null && response.Data.Count > 0)
                    {
                        foreach (var user in response.Data)
                        {
                            var include = new Identity_GetUserChildren_Included_1();
                            if (response.Included != null)
                            {
                                // Records match on both Id and type: a child with Id 7 takes the
                                // parentalControls record with Id 7. When Included is null, the
                                // empty instance created just above is kept instead.
                                include = response.Included.Where(x => x.Id == user.Id && x.Type.Equals("parentalControls", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                                if (include == null) { include = new Identity_GetUserChildren_Included_1(); }
                            }
                            SubAccounts.Add(new KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1>(user, include));
                        }
                        // The adapter is set inside RunOnUiThread because Android views may only
                        // be changed on the UI thread.
                        Activity?.RunOnUiThread(() =>
                        {
                            SubAccountsRecycler.DestroyDrawingCache();
                            SubAccountsRecycler.SetAdapter(new SubAccountAdapter(SubAccounts));
                            SubAccountsRecycler.GetAdapter().NotifyDataSetChanged();
                            SubAccountsRecycler.HasFixedSize = true;
                            SubAccountsRecycler.SetLayoutManager(new LinearLayoutManager(View.Context));
                        });
                    }

                    // This is posted after the adapter update, so it runs after that update in the
                    // UI thread's queue.
                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                },
                (errors) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        ToggleView();
                    });
                }).Wait();
            });
        }

        /// <summary>
        /// Each container is hidden first and shown again only when its data exists; a container
        /// missing from the layout is skipped.
        /// </summary>
        private void ToggleView()
        {
            if (AccountEditContainer != null)
            {
                AccountEditContainer.Visibility = ViewStates.Gone;
                // AccountNumber is read without a null check, so this relies on the default
                // Identity_GetUser_Attributes_1, or the one returned by the service, carrying a
                // non-null account number.
                if (ParentAccount.AccountNumber.Length > 0)
                {
                    AccountEditContainer.Visibility = ViewStates.Visible;
                }
            }

            if (SubaccountContainer != null)
            {
                SubaccountContainer.Visibility = ViewStates.Gone;
                // The container is shown for one or more sub-accounts and hidden when there are
                // none.
                if (SubAccounts.Count > 0)
                {
                    SubaccountContainer.Visibility = ViewStates.Visible;
                }
            }
        }

        public void OnClick(View view, int position)
        {
            // The position comes from the adapter built from this same list; a position outside
            // the list throws ArgumentOutOfRangeException.
            ProfileNavigationItem<Intent> item = ProfileNavigationLinks[position];
            StartActivity(item.View);
        }

        private void EditAccountButton_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Context, typeof(EditAccountActivity));
            // With SingleTop, an EditAccountActivity already at the top of the stack is reused
            // instead of stacking a second one.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }
    }

    /// <summary>
    /// T is the navigation target that OnClick passes to StartActivity; this fragment uses Intent.
    /// </summary>
    public class ProfileNavigationItem<T>
    {
        public int IconResource { get; set; }
        public string Title { get; set; }
        public T View { get; set; }
        public EventHandler Action { get; set; }
    }
}
