/*
 * Supplies a two-page tab pager whose titles come from the BillTabs string-array resource, with
 * page 0 built as the current-bill fragment and page 1 as the bill-history fragment. Every page
 * reports PositionNone, so on a data-set change the pager discards its fragments and rebuilds them
 * instead of reusing them.
 */
using System;
using Android.Content;
using AndroidX.Fragment.App;
using Java.Lang;
using SolraFen.Droid.Fragments;

namespace SolraFen.Droid.Helpers
{
    public class BillTabsAdapter : FragmentStatePagerAdapter
    {
        string[] titles;

        public override int Count => titles.Length;

        /// <summary>
        /// BehaviorResumeOnlyCurrentFragment keeps only the visible page resumed; off-screen pages
        /// stop at started.
        /// </summary>
        public BillTabsAdapter(Context context, FragmentManager fm) : base(fm, FragmentStatePagerAdapter.BehaviorResumeOnlyCurrentFragment)
        {
            titles = context.Resources.GetTextArray(Resource.Array.BillTabs);
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }


        // Returns the fragment to display for that page
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return BillCurrentFragment.NewInstance();
                case 1:
                    return BillHistoryFragment.NewInstance();
                default:
                    return null;
            }
        }

        public override int GetItemPosition(Java.Lang.Object frag)
        {
            return PositionNone;
        }
    }

}
