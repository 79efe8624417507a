/*
 * Runs the main signed-in screen: a bottom navigation bar swaps one of four fragments into a
 * single container, and a left drawer lists titles from a string array that SelectSideMenuItem
 * maps, by lowercase title, to an activity launch or a tab switch. The toolbar's navigation button
 * moves between a "white" look (drawer open, light status bar, dark hamburger, bottom bar hidden)
 * and a "blue" look (drawer closed, blue status bar, bottom bar shown).
 * SideMenuActionBarDrawerToggle keeps the hamburger icon and options menu in step whenever the
 * drawer opens or closes. CurrentResourceTab stores the last tab picked so that OnRestart can
 * rebuild that fragment. BottomNavigationViewHelper turns off shift mode by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using SolraFen.Droid.Fragments;
using Java.Lang.Reflect;
using Google.Android.Material.BottomNavigation;
using System.Diagnostics;
using SolraFen.Shared;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using Android.Graphics.Drawables;
using AndroidX.AppCompat.View.Menu;
using AndroidX.Core.Content;
using Android.Graphics;
using SolraFen.Droid.Helpers;

namespace SolraFen.Droid.Activities
{
	[Activity(Label = "DashboardActivity",ScreenOrientation =ScreenOrientation.Portrait)]
	public class DashboardActivity : BaseActivity,BottomNavigationView.IOnNavigationItemSelectedListener
	{
		BottomNavigationViewHelper BottomNavigationViewHelper { get; set; } = new BottomNavigationViewHelper();
		protected override int LayoutResource => Resource.Layout.activitydashboard;
		Button btnSignOut { get; set; }
		ImageView ToolbarLogo { get; set; }
		DrawerLayout SideMenuDrawer { get; set; }
		RelativeLayout SideMenuContainer { get; set; }
		ListView SideMenuList { get; set; }
		string[] SideMenuTitles { get; set; }
		BottomNavigationView BottomNavigation { get; set; }
		/// <summary>
		/// Menu item id of the last tab picked through OnNavigationItemSelected; it stays zero
		/// until the first pick, and SelectBottomNavigationItem treats zero as no fragment.
		/// </summary>
		int CurrentResourceTab { get; set; }
		/// <summary>
		/// Read by OnPrepareOptionsMenu to choose between filled and outline bell icons, so after
		/// changing it call InvalidateOptionsMenu to refresh the icon.
		/// </summary>
		public bool HasAlerts { get; set; }
		public SideMenuActionBarDrawerToggle SideMenuToggle {get;set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SideMenuTitles = this.Resources.GetStringArray(Resource.Array.side_menu_items);
			ToolbarLogo = FindViewById<ImageView>(Resource.Id.toolbar_logo);
			SideMenuDrawer = FindViewById<DrawerLayout>(Resource.Id.homefi_drawer);
			SideMenuContainer = FindViewById<RelativeLayout>(Resource.Id.homefi_side_menu);
			SideMenuList = FindViewById<ListView>(Resource.Id.homefi_side_menu_items);
			BottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);

			BottomNavigation.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
			btnSignOut = FindViewById<Button>(Resource.Id.btn_sign_out);
			// The listener is attached before SelectedItemId is set at the end of OnCreate, so
			// that assignment raises OnNavigationItemSelected and loads HomeFragment.
			BottomNavigation.SetOnNavigationItemSelectedListener(this);
			btnSignOut.Click += btnSignOut_Click;
			// Needs SideMenuList to be found first; the defaults keep both optional entries in the
			// list.
			SetSideMenu();
			SideMenuList.ItemClick += btnNavigationItem_Click;

			// The toolbar argument is accepted but not passed to the base constructor; only the
			// activity, drawer and the two description strings reach it.
			SideMenuToggle = new SideMenuActionBarDrawerToggle(this, SideMenuDrawer, Toolbar, Resource.String.open_drawer, Resource.String.close_drawer);
			SupportActionBar.SetDisplayShowTitleEnabled(false);
			ToolbarLogo.SetImageResource(Resource.Drawable.HomeFiLogoMobile);
			// With the drawer indicator off, the custom hamburger drawable set next is shown
			// instead of the toggle's own indicator.
			SideMenuToggle.DrawerIndicatorEnabled = false;
			SideMenuToggle.SetHomeAsUpIndicator(Resource.Drawable.HamburgerMenu);
			SideMenuDrawer.AddDrawerListener(SideMenuToggle);
			SideMenuDrawer.SetBackgroundColor(Color.Transparent);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeButtonEnabled(true);
			SideMenuToggle.SyncState();
			// Locked closed, the drawer cannot be opened by swiping; it opens only through
			// SetWhiteToolbar's OpenDrawer call.
			SideMenuDrawer.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
			Toolbar.NavigationClick += btnNavigation_Click;
			BottomNavigation.SelectedItemId = Resource.Id.action_home;

			SetStatusBarColor();
		}

		protected override void OnRestart()
		{
			base.OnRestart();

			SetStatusBarColor();
			// Coming back from another activity, this reapplies the blue status bar and rebuilds
			// the fragment for the last tab; an unknown id replaces nothing.
			SelectBottomNavigationItem(CurrentResourceTab);
		}

		/// <summary>
		/// Rebuilds the drawer list from the full resource array on every call, so an entry removed
		/// earlier comes back when its flag is true again. Titles are matched case-insensitively;
		/// if one is absent, FirstOrDefault yields null and List.Remove(null) simply returns false.
		/// SideMenuTitles is replaced by the filtered array because SelectSideMenuItem indexes it
		/// by click position, so the two must stay aligned.
		/// </summary>
		public void SetSideMenu(bool includePPV = true,bool includeVoice = true)
		{
			// Set menu titles
			SideMenuTitles = this.Resources.GetStringArray(Resource.Array.side_menu_items);
			var filteredList = SideMenuTitles.ToList();
			// Check if we need ppv removed
			if (!includePPV)
			{
				var removalString = filteredList.Where(x => x.Equals("Pay-Per-View Events", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
				filteredList.Remove(removalString);
			}

			// Check if we need voicemail removed
			if (!includeVoice)
			{
				var removalString = filteredList.Where(x => x.Equals("Check Voicemail", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
				filteredList.Remove(removalString);
			}
			SideMenuTitles = filteredList.ToArray();
			
				// Create a new adapter
				var adapter = new Helpers.SideMenuAdapter(this, 
					SideMenuTitles);
				SideMenuList.Adapter = adapter;
				// Notify the adapter of the new data
				adapter.NotifyDataSetChanged();
			
		}

		/// <summary>
		/// With the drawer open, the status bar is white and the LightStatusBar flag gives it dark
		/// icons; otherwise it takes the RGB triple from ColorLibrary.HomeFiBlue and drops the flag
		/// so its icons are light.
		/// </summary>
		void SetStatusBarColor(bool isSideMenuOpen = false)
		{
			var decor = Window.DecorView;
				var uiOptions = (int)decor.SystemUiVisibility;

			if (isSideMenuOpen)
			{
				Window.SetStatusBarColor(Color.White);

				//Will change the pulldown text in the status bar to a dark color.
                #region pulldown color
                uiOptions |= (int)SystemUiFlags.LightStatusBar;
                #endregion
            }
            else
            {
				Window.SetStatusBarColor(Color.Rgb(ColorLibrary.HomeFiBlue[0], ColorLibrary.HomeFiBlue[1], ColorLibrary.HomeFiBlue[2]));


                //Will change the pulldown text in the status bar to a light color.
                #region pulldown color
                if ((((SystemUiFlags)decor.WindowSystemUiVisibility).HasFlag(SystemUiFlags.LightStatusBar)))
                {
                    // XOR flips the bit, and the guard above limits it to the case where the
                    // window reports the flag set, so here it clears the flag.
                    uiOptions ^= (int)(SystemUiFlags.LightStatusBar);
                }
                #endregion
            }

				decor.SystemUiVisibility = (StatusBarVisibility)uiOptions;
		}

		/// <summary>
		/// Gives the drawer-closed look; InvalidateOptionsMenu makes OnPrepareOptionsMenu choose
		/// the bell icon again.
		/// </summary>
		public void SetBlueToolbar()
		{
			SetStatusBarColor();
			SideMenuDrawer.CloseDrawer((int)Android.Views.GravityFlags.Left, true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SideMenuToggle.SetHomeAsUpIndicator(Resource.Drawable.HamburgerMenu);
			SupportActionBar.SetBackgroundDrawable(
				new ColorDrawable(new Color(ContextCompat.GetColor(this, Resource.Color.homefiblue))));
			ToolbarLogo.SetImageResource(Resource.Drawable.HomeFiLogoMobile);
			BottomNavigation.Visibility = ViewStates.Visible;
			InvalidateOptionsMenu();
		}

		/// <summary>
		/// Gives the drawer-open look, the mirror of SetBlueToolbar, and also hides the bottom bar.
		/// </summary>
		public void SetWhiteToolbar()
		{
			SetStatusBarColor(true);
			SideMenuDrawer.OpenDrawer((int)Android.Views.GravityFlags.Left, true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SideMenuToggle.SetHomeAsUpIndicator(Resource.Drawable.HamburgerMenuDark);
			SupportActionBar.SetBackgroundDrawable(
				new ColorDrawable(new Color(ContextCompat.GetColor(this, Resource.Color.pagebackgroundfill))));
			ToolbarLogo.SetImageResource(Resource.Drawable.HomeFiLogoMobile_PageBackground);
			BottomNavigation.Visibility = ViewStates.Gone;
			InvalidateOptionsMenu();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.dashboardmenu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Tapping any toolbar item while the drawer is open first brings back the blue look
			// and closes the drawer.
			if (SideMenuDrawer.IsDrawerOpen(SideMenuContainer))
				SetBlueToolbar();
			// The toggle may consume the home item first; otherwise the notification id is
			// checked, and any other item goes to the base.
			if (SideMenuToggle.OnOptionsItemSelected(item))
				return true;
			if (item.ItemId == Resource.Id.dashboard_menu_toolbar_notification)
			{
				Intent intent = new Intent(this, typeof(Activities.NotificationActivity));
				StartActivity(intent);
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public override bool OnPrepareOptionsMenu(IMenu menu)
		{
			// The icon depends on two flags: HasAlerts chooses filled over outline, and an open
			// drawer chooses the dark variant, e.g. alerts with the drawer open give
			// NotificationDarkFilled.
			var isOpen = SideMenuDrawer.IsDrawerOpen(SideMenuContainer);
			var bellIcon = menu.FindItem(Resource.Id.dashboard_menu_toolbar_notification);
			bellIcon.SetVisible(false);

			if (HasAlerts)
			{
				if (isOpen)
					bellIcon.SetIcon(Resource.Drawable.NotificationDarkFilled);
				else
					bellIcon.SetIcon(Resource.Drawable.NotificationFilled);
			}
			else if (isOpen)
					bellIcon.SetIcon(Resource.Drawable.NotificationDark);
			else
				bellIcon.SetIcon(Resource.Drawable.Notification);

			return base.OnPrepareOptionsMenu(menu);
		}

		/// <summary>
		/// The drawer's current state picks the opposite look, and each look opens or closes the
		/// drawer itself.
		/// </summary>
		public void btnNavigation_Click(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs args)
		{
			if (SideMenuDrawer.IsDrawerOpen(SideMenuContainer))
				SetBlueToolbar();
			else
				SetWhiteToolbar();
		}

		public void btnNavigationItem_Click(object sender, AdapterView.ItemClickEventArgs args)
		{
			SelectSideMenuItem(args.Position);
		}

		public void btnSignOut_Click(object sender, EventArgs args)
		{
			SetBlueToolbar();
			// After log out, LoginActivity is started with ClearTop and SingleTop, so an existing
			// LoginActivity in the task is reused and every activity above it is finished.
			MainApplication.HandleLogOut(null, null);
			//H3-105 clearing back button
			Intent intent = new Intent(this, typeof(LoginActivity));
			intent.AddFlags(ActivityFlags.ClearTop);
			intent.AddFlags(ActivityFlags.SingleTop);
			StartActivity(intent);
		}

		/// <summary>
		/// The click position indexes the filtered titles, and the lowercase title is compared with
		/// these literals, so resource titles must match them apart from case. "Account settings"
		/// switches tabs rather than launching an activity. Setting SelectedItemId raises
		/// OnNavigationItemSelected. An unmatched title launches nothing but still restores the
		/// blue look.
		/// </summary>
		void SelectSideMenuItem(int position)
		{
			var itemName = SideMenuTitles[position];
			Intent intent = null;
			switch (itemName.ToLower())
			{
				case "account settings":
					BottomNavigation.SelectedItemId = Resource.Id.action_myaccount;
					break;
				case "find service locations":
					intent = new Intent(this, typeof(FindServiceLocationsActivity));
					break;
				case "internet service":
					intent = new Intent(this, typeof(InternetServiceActivity));
					break;
				case "my equipment":
					intent = new Intent(this, typeof(MyEquipmentActivity));
					break;
				case "manage autopay":
					intent = new Intent(this, typeof(ManageAutoPayActivity));
					break;
				case "manage scheduled payments":
					intent = new Intent(this, typeof(ScheduledPaymentsActivity));
					break;
				case "manage payment methods":
					intent = new Intent(this, typeof(ManageMOPActivity));
					break;
				case "make a payment":
					intent = new Intent(this, typeof(PaymentEntryActivity));
					break;
				case "pay-per-view events":
					intent = new Intent(this, typeof(PPVIndexActivity));
					break;
				case "manage paperless billing":
					intent = new Intent(this, typeof(PaperlessBillingActivity));
					break;
				case "service appointments":
					intent = new Intent(this, typeof(AppointmentsListActivity));
					break;
				case "check voicemail":
					// The messages screen opens directly only for exactly one box with a non-blank
					// selected id and phone number; a count of 2, or one box with no id, opens the
					// index instead.
					if (MainApplication.Shared.VoicemailBoxCount == 1 &&
						!String.IsNullOrWhiteSpace(MainApplication.Shared.SelectedVoicemailBoxId) &&
						!String.IsNullOrWhiteSpace(MainApplication.Shared.SelectedVoicemailBoxPhoneNumber))
						intent = new Intent(this, typeof(VoicemailMessagesActivity));
					else
						intent = new Intent(this, typeof(VoicemailIndexActivity));
					break;
				default: break;
			}
			//H3-105 clearing back button
			if (intent != null)
			{
				intent.AddFlags(ActivityFlags.ClearTop);
				intent.AddFlags(ActivityFlags.SingleTop);
				StartActivity(intent);
			}
			// Runs on every path, so the drawer closes and the bottom bar comes back whether or
			// not an activity was started.
			SetBlueToolbar();
		}

		/// <summary>
		/// Each pick makes a new fragment that replaces the container's contents, and records the
		/// id for OnRestart. Returning true marks the item as selected in the bar; returning false
		/// for unknown ids leaves the bar's selection as it was.
		/// </summary>
		public bool OnNavigationItemSelected(IMenuItem item)
		{
			MainApplication.SessionInactivityTimer();
			AndroidX.Fragment.App.Fragment fragment = null;
			CurrentResourceTab = item.ItemId;
			switch (item.ItemId)
			{
				case Resource.Id.action_home:
					fragment = new HomeFragment();
					break;
				case Resource.Id.action_overview:
					fragment = new BillOverviewFragment();
					break;
				case Resource.Id.action_myaccount:
					fragment = new MyAccountFragment();
					break;
				case Resource.Id.action_support:
					fragment = new SupportFragment();
					break;
				default: break;
			}
			if (fragment != null)
			{
				AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
				transaction.Replace(Resource.Id.homefi_fragment_container, fragment);
				transaction.Commit();
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Uses the same id-to-fragment mapping as OnNavigationItemSelected but changes neither
		/// CurrentResourceTab nor the bar's highlighted item, and it calls OnPostResume before the
		/// transaction.
		/// </summary>
		public bool SelectBottomNavigationItem(int resourceId)
		{
			MainApplication.SessionInactivityTimer();
			AndroidX.Fragment.App.Fragment fragment = null;
			switch (resourceId)
			{
				case Resource.Id.action_home:
					fragment = new HomeFragment();
					break;
				case Resource.Id.action_overview:
					fragment = new BillOverviewFragment();
					break;
				case Resource.Id.action_myaccount:
					fragment = new MyAccountFragment();
					break;
				case Resource.Id.action_support:
					fragment = new SupportFragment();
					break;
				default: break;
			}
			if (fragment != null)
			{
				OnPostResume();
				AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
				transaction.Replace(Resource.Id.homefi_fragment_container, fragment);
				transaction.Commit();
				return true;
			}
			else return false;
		}
	}

	/// <summary>
	/// Handles drawer changes from any source, such as a close by the back key, by refreshing the
	/// options menu so the bell icon matches and by swapping between light and dark hamburger
	/// drawables. Owner.SideMenuToggle is this same instance once OnCreate has assigned it.
	/// </summary>
	public class SideMenuActionBarDrawerToggle : ActionBarDrawerToggle
	{
		DashboardActivity Owner
		{
			get; set;
		}
		public SideMenuActionBarDrawerToggle(DashboardActivity activity,
			DrawerLayout layout, AndroidX.AppCompat.Widget.Toolbar toolbar,
			int openRes, int closeRes)
			: base(activity, layout, openRes, closeRes)
		{
			Owner = activity;
		}

		public override void OnDrawerClosed(Android.Views.View drawerView)
		{
			Owner.InvalidateOptionsMenu();
			Owner.SideMenuToggle.SetHomeAsUpIndicator(Resource.Drawable.HamburgerMenu);
		}

		public override void OnDrawerOpened(Android.Views.View drawerView)
		{
			Owner.InvalidateOptionsMenu();
			Owner.SideMenuToggle.SetHomeAsUpIndicator(Resource.Drawable.HamburgerMenuDark);
		}
	}

	public class BottomNavigationViewHelper
	{
		public BottomNavigationViewHelper()
		{

		}

		/// <summary>
		/// Reads the private mShiftingMode field of the bar's first child by reflection, sets it
		/// false, and then restores the field's accessibility. It then reapplies each item's
		/// checked state so the items lay themselves out again. Any exception, such as a missing
		/// field or a first child of a different type, is written to the console and ignored.
		/// </summary>
		public void DisableShiftMode(BottomNavigationView view)
		{
			BottomNavigationMenuView menuView = (BottomNavigationMenuView)view.GetChildAt(0);
			try
			{
				Field shiftingMode = menuView.Class.GetDeclaredField("mShiftingMode");
				shiftingMode.Accessible = true;
				shiftingMode.SetBoolean(menuView, false);
				shiftingMode.Accessible = false;
				for (int i = 0; i < menuView.ChildCount; i++)
				{
					BottomNavigationItemView item = (BottomNavigationItemView)menuView.GetChildAt(i);
					item.SetChecked(item.ItemData.IsChecked);
				}
			}
			catch (Exception e)
			{
				System.Console.Write(e);
			}
		}
	}
}
