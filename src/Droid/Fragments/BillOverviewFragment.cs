/*
 * Shows the bill area as swipeable tab pages: a BillTabsAdapter fills the layout's ViewPager, and
 * the TabLayout is linked to that pager. The selected index is kept in
 * MainApplication.Shared.BillDashboardTabLastSelected, so a recreated view reopens on the last
 * page, and the newly selected page's fragment is told when it becomes visible.
 */
using Android.OS;
using Android.Views;
using SolraFen.Droid.Helpers;
using Fragment = AndroidX.Fragment.App.Fragment;

using Google.Android.Material.Tabs;

namespace SolraFen.Droid.Fragments
{
    public class BillOverviewFragment : Fragment
    {
        private TabLayout Tabs { get; set; }

        private AndroidX.ViewPager.Widget.ViewPager ViewPager { get; set; }

        private BillTabsAdapter Adapter { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.bill_fragment_bill_overview, container, false);

            // ChildFragmentManager makes the tab pages nested fragments owned by this fragment.
            Adapter = new BillTabsAdapter(view.Context, this.ChildFragmentManager);

            ViewPager = view.FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.BillOverview_ViewPager);
            Tabs = view.FindViewById<TabLayout>(Resource.Id.dashboard_tabs);

            ViewPager.Adapter = Adapter;

            // Linking after the adapter is set lets the tabs be built from the adapter's pages.
            Tabs.SetupWithViewPager(ViewPager);

            // Index 0 is already selected after linking, so only another stored index needs to be
            // applied.
            if (MainApplication.Shared.BillDashboardTabLastSelected != 0)
            {
                Tabs.GetTabAt(MainApplication.Shared.BillDashboardTabLastSelected).Select();
            }

            ViewPager.PageSelected += (sender, args) =>
            {
                MainApplication.Shared.BillDashboardTabLastSelected = args.Position;

                if (ViewPager.Adapter.InstantiateItem(ViewPager, args.Position) is IFragmentVisible fragment)
                {
                    fragment.BecameVisible();
                }
            };

            return view;
        }
    }
}
