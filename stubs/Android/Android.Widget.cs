// Stand-in for Mono.Android's Android.Widget: text views, buttons, check boxes, spinners, lists
// and their adapters, layouts and toasts. Setting a value raises the event Android raises.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public Dictionary<LayoutRules, int> Rules { get; } = new Dictionary<LayoutRules, int>();

            public void AddRule(LayoutRules verb, int subject)
            {
                Rules[verb] = subject;
            }

            public void RemoveRule(LayoutRules verb)
            {
                Rules.Remove(verb);
            }
        }
    }

    public enum LayoutRules
    {
        Below = 3,
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Always returns true and scrolls nothing. Android scrolls and returns whether the scroll
        /// took place.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class TextView : View
    {
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        Java.Lang.ICharSequence text = new Java.Lang.String("");

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => text.ToString();
            set => TextFormatted = new Java.Lang.String(value);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text;
                var now = value ?? new Java.Lang.String("");
                var before = old.ToString().Length;
                var after = now.ToString().Length;
                watchers.ForEach(w => w.BeforeTextChanged(old, 0, before, after));
                text = now;
                TextChanged?.Invoke(this, new TextChangedEventArgs(now.ToString(), 0, before, after));
                watchers.ForEach(w => w.OnTextChanged(now, 0, before, after));
                watchers.ForEach(w => w.AfterTextChanged(new Editable(this)));
            }
        }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        public string Hint { get; set; } = "";

        public float TextSize { get; set; } = 14f;

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        /// <summary>The text as an editable: changing it sets the view's text (and the watchers run again).</summary>
        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView owner;

            internal Editable(TextView owner)
            {
                this.owner = owner;
            }

            public int Length() => owner.Text.Length;

            /// <summary>
            /// Sets the whole text again, so watchers see a change from 0 over the full old and new
            /// lengths. An Android Editable reports only the replaced range.
            /// </summary>
            public IEditable Replace(int st, int en, Java.Lang.ICharSequence text)
            {
                var current = owner.Text;
                owner.Text = current.Substring(0, st) + text + current.Substring(en);
                return this;
            }

            public override string ToString() => owner.Text;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            FocusableInTouchMode = true;
        }

        public int SelectionStart { get; private set; }

        /// <summary>
        /// Stores any index without a bounds check. Android throws IndexOutOfBoundsException for an
        /// index outside the text.
        /// </summary>
        public void SetSelection(int index)
        {
            SelectionStart = index;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void Toggle()
        {
            Checked = !Checked;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public int ImageResource { get; private set; }

        /// <summary>The address of an image loaded into this view.</summary>
        public string ImageUrl { get; set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    /// <summary>A date (month 0 to 11) within MinDate and MaxDate, in ms since 1970.</summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context, int year, int month, int dayOfMonth) : base(context)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }

        public int Year { get; }

        public int Month { get; }

        public int DayOfMonth { get; }

        /// <summary>
        /// Setting MinDate or MaxDate leaves the date unchanged. Android moves a date outside the
        /// new range onto the nearer bound.
        /// </summary>
        public long MinDate { get; set; }

        public long MaxDate { get; set; }
    }

    public class SeekBar : View
    {
        int progress;

        public SeekBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Lowering Max leaves a larger Progress in place until the next SetProgress. Android
        /// clamps the current progress at once.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void SetProgress(int value, bool fromUser)
        {
            value = Math.Max(0, Math.Min(Max, value));
            if (progress == value)
            {
                return;
            }
            progress = value;
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>Raised when the data changes so the owning list binds its item views again.</summary>
        public event EventHandler DataSetChanged;

        public void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            var item = this[position];
            return item as Java.Lang.Object ?? new Java.Lang.String(item?.ToString());
        }
    }

    /// <summary>An adapter over strings; each item view is a text view from the item layout.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;

        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IList objects)
        {
            this.context = context;
            Resource = textViewResourceId;
            Items = objects.Cast<object>().Select(o => o?.ToString() ?? "").ToList();
        }

        public List<string> Items { get; }

        public int Resource { get; }

        public int DropDownViewResource { get; private set; }

        public override int Count => Items.Count;

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            return new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId));
        }

        public void SetDropDownViewResource(int resource)
        {
            DropDownViewResource = resource;
        }

        /// <summary>
        /// Items are kept as strings, so this gives a Java string of the item's text. Android's
        /// ArrayAdapter returns the object that was passed in.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(Items[position]);

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The platform's own item layouts (android.R.layout.*) are a plain text view.
            var view = convertView as TextView ?? (Resource < 0x7f000000 ? null : LayoutInflater.From(context).Inflate(Resource, parent, false) as TextView) ?? new TextView(context);
            view.Text = Items[position];
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        int notifiedPosition = -1;

        protected AdapterView(Context context) : base(context)
        {
        }

        public IAdapter RawAdapter { get; protected set; }

        public int SelectedItemPosition { get; private set; } = -1;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && RawAdapter != null && SelectedItemPosition < RawAdapter.Count ? RawAdapter.GetItem(SelectedItemPosition) : null;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>Selects an entry; ItemSelected fires when it differs from the last one reported.</summary>
        public void SetSelection(int position)
        {
            // A spinner keeps its selection when asked for a position before the first.
            if (position < 0 && this is Spinner)
            {
                return;
            }
            SelectedItemPosition = position;
            // ItemSelected is raised at once inside SetSelection. Android reports the selection
            // later, after the next layout pass.
            if (position != notifiedPosition && RawAdapter != null && position >= 0 && position < RawAdapter.Count)
            {
                notifiedPosition = position;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, () => RawAdapter.GetView(position, null, this), position));
            }
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }

        protected void ResetSelection()
        {
            notifiedPosition = -1;
            SelectedItemPosition = RawAdapter != null && RawAdapter.Count > 0 ? 0 : -1;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            // The selected item's view, made (by the adapter's GetView) when a handler asks for it.
            internal ItemSelectedEventArgs(AdapterView parent, Func<View> view, int position) : this(parent, null, position, position)
            {
                selectedView = view;
            }

            readonly Func<View> selectedView;

            View view;

            public AdapterView Parent { get; }

            public View View { get => view ??= selectedView?.Invoke(); private set => view = value; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get => RawAdapter as ISpinnerAdapter;
            set
            {
                RawAdapter = value;
                ResetSelection();
            }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get => RawAdapter as IListAdapter;
            set
            {
                RawAdapter = value;
                ResetSelection();
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A short message; Show hands it to the device's screen.</summary>
    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            Android.App.Instrumentation.Current.Show(this);
        }
    }
}
