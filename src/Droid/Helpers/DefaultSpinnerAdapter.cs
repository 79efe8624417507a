using Android.Content;
using Android.Views;
using Android.Widget;

namespace SolraFen.Droid.Helpers
{
    /// <summary>
    /// The app's spinner adapter over plain strings, each shown in the given item layout. A text
    /// size above 0 (sp) overrides the layout's.
    /// </summary>
    public class DefaultSpinnerAdapter : ArrayAdapter
    {
        readonly float TextSize;

        public DefaultSpinnerAdapter(Context context, int resource, string[] items) : this(context, resource, items, 0f)
        {
        }

        public DefaultSpinnerAdapter(Context context, int resource, string[] items, float textSize) : base(context, resource, items)
        {
            TextSize = textSize;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = base.GetView(position, convertView, parent);

            if (TextSize > 0 && view is TextView text)
            {
                text.TextSize = TextSize;
            }

            return view;
        }
    }
}
