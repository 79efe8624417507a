// Stand-in for Mono.Android's Android.Views: the view tree, its click/focus events and
// listeners, menus, the window and the layout inflater.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent
    {
    }

    public class View : Java.Lang.Object
    {
        IOnClickListener clickListener;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Resources.System;

        public int Id { get; set; } = -1;

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool FocusableInTouchMode { get; set; }

        public float Alpha { get; set; } = 1f;

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public int BackgroundResource { get; private set; }

        public Color BackgroundColor { get; private set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public int WindowSystemUiVisibility => (int)SystemUiVisibility;

        public object WindowToken { get; } = new object();

        public bool HasFocus { get; private set; }

        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener(IOnClickListener listener)
        {
            clickListener = listener;
        }

        /// <summary>
        /// A disabled view fires nothing and returns false here. Android's performClick does not
        /// check the enabled state itself; that check sits in touch handling.
        /// </summary>
        public bool PerformClick()
        {
            if (!Enabled)
            {
                return false;
            }
            // A click on a switch or check box turns it over first, as on Android.
            (this as Android.Widget.CompoundButton)?.Toggle();
            Click?.Invoke(this, EventArgs.Empty);
            // The Click event and the set listener both fire here. In Mono.Android, the event is
            // carried by the view's single click listener, so calling SetOnClickListener replaces
            // it.
            clickListener?.OnClick(this);
            return Click != null || clickListener != null;
        }

        /// <summary>
        /// Always succeeds, and the view keeps its own HasFocus, so several views can hold focus at
        /// once. Android returns false for a view that cannot take focus and moves focus away from
        /// the view that had it.
        /// </summary>
        public bool RequestFocus()
        {
            SetFocus(true);
            return true;
        }

        public void ClearFocus()
        {
            SetFocus(false);
        }

        void SetFocus(bool focused)
        {
            if (HasFocus == focused)
            {
                return;
            }
            HasFocus = focused;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
            OnFocusChangeListener?.OnFocusChange(this, focused);
        }

        public void SetBackgroundResource(int resId)
        {
            BackgroundResource = resId;
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        public void DestroyDrawingCache()
        {
        }

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnFocusChangeListener
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        /// <summary>
        /// A child that already has a parent is taken from it and moved here, unlike Android, which
        /// throws when the child still has a parent.
        /// </summary>
        public virtual void AddView(View child)
        {
            (child.Parent as ViewGroup)?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            new List<View>(children).ForEach(RemoveView);
        }

        public override View FindViewById(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in children)
            {
                var found = child.FindViewById(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    /// <summary>Inflates layouts through Instrumentation.Current (the device reads the XML).</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Android.App.Instrumentation.Current.Inflate(context, resource, root, attachToRoot);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; set; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetChecked(bool isChecked);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        int Size();
        IMenuItem GetItem(int index);
    }

    /// <summary>Fills a menu from a menu resource through Instrumentation.Current.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            Android.App.Instrumentation.Current.InflateMenu(context, menuRes, menu);
        }
    }

    public class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            DecorView = new Android.Widget.FrameLayout(context);
        }

        public View DecorView { get; }

        public Color StatusBarColor { get; private set; }

        public SoftInput SoftInputMode { get; private set; }

        public void SetStatusBarColor(Color color)
        {
            StatusBarColor = color;
        }

        public void SetSoftInputMode(SoftInput mode)
        {
            SoftInputMode = mode;
        }
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LightStatusBar = 8192,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
    }

    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        Right = 5,
        Start = 8388611,
        End = 8388613,
        Center = 17,
    }

    public enum FocusSearchDirection
    {
        Up = 33,
        Down = 130,
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Always returns true and does nothing with the token or flags.
        /// </summary>
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags) => true;
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }
}
