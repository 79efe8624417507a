// Stand-in for Android's ActivityThread, ActivityManager and Looper: the device's one UI thread
// with its message queue (and a SynchronizationContext, so awaits resume on it), the activity back
// stack in Android's lifecycle order, fragment transactions and the layout pass that binds
// adapters. The device (stubs/Device) installs it as Instrumentation.Current.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;

namespace Android.App
{
    public class ActivityThread : Instrumentation
    {
        /// <summary>Work due within this many milliseconds keeps the device busy.</summary>
        const long SoonMs = 1500;

        readonly object gate = new object();
        readonly List<(long Due, long Seq, Action Work)> queue = new List<(long, long, Action)>();
        readonly List<string> shown = new List<string>();
        readonly ConditionalWeakTable<View, BindState> binds = new ConditionalWeakTable<View, BindState>();
        readonly Thread thread;
        readonly int hostWorkers;
        static readonly AsyncLocal<ActivityThread> owner = new AsyncLocal<ActivityThread>();
        long seq;
        bool running;
        bool quit;

        public ActivityThread(ResourceTable resources)
        {
            Table = resources;
            // Whatever the host process itself runs (e.g. a test runner) doesn't keep the app busy.
            hostWorkers = BusyWorkers();
            _ = HttpCalls.InFlight;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public ResourceTable Table { get; }

        /// <summary>The back stack, bottom first.</summary>
        public List<ActivityRecord> Stack { get; } = new List<ActivityRecord>();

        public ActivityRecord Front => Stack.LastOrDefault();

        /// <summary>Set once the last activity is gone.</summary>
        public bool Exited { get; private set; }

        public override bool IsMainThread => Thread.CurrentThread == thread;

        public override void Post(Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add((Environment.TickCount64 + Math.Max(0, delayMillis), seq++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public void Send(Action action)
        {
            if (IsMainThread)
            {
                Run(action);
                return;
            }
            using var done = new ManualResetEventSlim();
            Post(() =>
            {
                try
                {
                    Run(action);
                }
                finally
                {
                    done.Set();
                }
            }, 0);
            done.Wait();
        }

        public void Quit()
        {
            lock (gate)
            {
                quit = true;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Toasts, outside-app intents and errors since the last call.</summary>
        public List<string> TakeShown()
        {
            lock (shown)
            {
                var lines = shown.ToList();
                shown.Clear();
                return lines;
            }
        }

        void Report(string line)
        {
            lock (shown)
            {
                shown.Add(line);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            // Flows into all work the app starts, so its timers can be told from the host's.
            owner.Value = this;
            while (true)
            {
                Action work = null;
                lock (gate)
                {
                    running = false;
                    while (work == null)
                    {
                        if (quit)
                        {
                            return;
                        }
                        var now = Environment.TickCount64;
                        var next = queue.OrderBy(q => q.Due).ThenBy(q => q.Seq).FirstOrDefault();
                        if (next.Work != null && next.Due <= now)
                        {
                            queue.Remove(next);
                            work = next.Work;
                            running = true;
                        }
                        else
                        {
                            Monitor.Wait(gate, next.Work == null ? Timeout.Infinite : (int)Math.Min(int.MaxValue, next.Due - now));
                        }
                    }
                }
                Run(work);
                bool more;
                lock (gate)
                {
                    more = queue.Any(q => q.Due <= Environment.TickCount64);
                }
                if (!more)
                {
                    Run(Layout);
                }
            }
        }

        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // An exception from posted work is logged and reported as an "error:" line, and
                // the loop goes on. On Android, an uncaught exception on the main thread ends the
                // app's process.
                Report("error: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }

        /// <summary>
        /// Waits until the UI thread has nothing to do and no background work runs or is due
        /// soon (thread-pool work, timers such as Task.Delay). False if that takes too long.
        /// </summary>
        public bool WaitForIdle(int timeoutMs = 30000)
        {
            // Android's Instrumentation.waitForIdleSync waits only for the main thread's message
            // queue to go idle and has no timeout. This method also waits for thread-pool work,
            // the app's own timers and HTTP calls. It needs five idle checks in a row, 20 ms apart
            // (about 100 ms of quiet), and gives false once the deadline passes.
            var deadline = Environment.TickCount64 + timeoutMs;
            var quiet = 0;
            while (Environment.TickCount64 < deadline)
            {
                Thread.Sleep(20);
                quiet = IsIdle() ? quiet + 1 : 0;
                if (quiet >= 5)
                {
                    return true;
                }
            }
            return false;
        }

        bool IsIdle()
        {
            var now = Environment.TickCount64;
            lock (gate)
            {
                if (running || queue.Any(q => q.Due - now < SoonMs))
                {
                    return false;
                }
            }
            return HttpCalls.InFlight == 0 && BusyWorkers() <= hostWorkers && ThreadPool.PendingWorkItemCount == 0 && !Timers().Any(t => t.Due - now < SoonMs && Owned(t.Context));
        }

        bool Owned(ExecutionContext context)
        {
            ActivityThread found = null;
            if (context != null)
            {
                ExecutionContext.Run(context, _ => found = owner.Value, null);
            }
            return found == this;
        }

        // Thread-pool threads running work, besides the caller.
        static int BusyWorkers()
        {
            ThreadPool.GetAvailableThreads(out var free, out _);
            ThreadPool.GetMaxThreads(out var max, out _);
            return max - free - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
        }

        // The runtime keeps no public list of timers; its timer queues are read by reflection.
        static List<(long Due, ExecutionContext Context)> Timers()
        {
            var timers = new List<(long, ExecutionContext)>();
            try
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
                var queueType = typeof(Timer).Assembly.GetType("System.Threading.TimerQueue");
                var timerType = typeof(Timer).Assembly.GetType("System.Threading.TimerQueueTimer");
                var next = timerType.GetField("_next", all);
                var start = timerType.GetField("_startTicks", all);
                var due = timerType.GetField("_dueTime", all);
                var context = timerType.GetField("_executionContext", all);
                var state = timerType.GetField("_state", all);
                var awaiting = typeof(Task).GetField("m_continuationObject", all);
                var boxed = typeof(Task).GetField("m_stateObject", all);
                foreach (var timerQueue in (Array)queueType.GetProperty("Instances", all).GetValue(null))
                {
                    foreach (var list in new[] { "_shortTimers", "_longTimers" })
                    {
                        for (var t = queueType.GetField(list, all).GetValue(timerQueue); t != null; t = next.GetValue(t))
                        {
                            var dueTime = (uint)due.GetValue(t);
                            // Task.Delay's timer flows no context; the awaiting method's does.
                            var continuation = state.GetValue(t) is Task delay ? awaiting.GetValue(delay) : null;
                            var flowed = context.GetValue(t) ?? (continuation is Task box ? boxed.GetValue(box) : null);
                            timers.Add((dueTime == uint.MaxValue ? long.MaxValue : (long)start.GetValue(t) + dueTime, flowed as ExecutionContext));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A timer list changing under the walk: the next check looks again.
            }
            return timers;
        }

        // Activity starts and finishes arrive from any thread and take effect on the UI thread
        // once the current message is done, as on Android.
        public override void ExecStartActivity(Context who, Intent intent, int requestCode)
        {
            base.ExecStartActivity(who, intent, requestCode);
            Post(() => Launch(who as Activity, intent, requestCode), 0);
        }

        public override void Finish(Activity activity)
        {
            Post(() => Remove(Stack.Find(r => r.Activity == activity)), 0);
        }

        public override void Show(Java.Lang.Object shown)
        {
            Report(shown is Toast toast ? "toast  \"" + toast.Text + "\"" : "shown  " + shown);
        }

        public override View Inflate(Context context, int layoutResId, ViewGroup root, bool attachToRoot) => Table.Inflate(context, layoutResId, root, attachToRoot);

        public override void InflateMenu(Context context, int menuResId, IMenu menu) => Table.InflateMenu(menuResId, menu);

        void Launch(Activity caller, Intent intent, int requestCode)
        {
            // An intent with no Activity class is only reported and never resolved to an activity.
            // Android would match it against the apps' intent filters, and startActivity throws
            // ActivityNotFoundException when nothing handles it.
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                Report("outside app: " + Describe(intent.Extras.Get(Intent.ExtraIntent) as Intent ?? intent));
                return;
            }
            var attribute = intent.Component.GetCustomAttribute<ActivityAttribute>();
            var singleTop = intent.Flags.HasFlag(ActivityFlags.SingleTop) || attribute?.LaunchMode == LaunchMode.SingleTop;
            var existing = Stack.LastOrDefault(r => r.Activity.GetType() == intent.Component && !r.Activity.IsFinishing);
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && existing != null)
            {
                foreach (var above in Stack.Skip(Stack.IndexOf(existing) + 1).Reverse().ToList())
                {
                    Destroy(above);
                }
                // With ClearTop and single-top, the kept instance is only brought back to resumed,
                // and its Intent property keeps the old intent. Android would also pass it the new
                // intent through onNewIntent, which nothing here calls.
                if (singleTop)
                {
                    Settle();
                    return;
                }
                Destroy(existing);
            }
            else if (singleTop && Front?.Activity.GetType() == intent.Component && !Front.Activity.IsFinishing)
            {
                // A single-top launch of the class already on top is dropped here. Android pauses
                // that activity, delivers the intent to onNewIntent and resumes it.
                return;
            }

            if (Front?.State == ActivityState.Resumed)
            {
                Pause(Front);
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            // Only a theme name containing "Dialog" counts as translucent here. Android decides
            // from the theme's window attributes, so other translucent or floating themes still
            // stop the activities below them in this code.
            var record = new ActivityRecord(activity, caller, requestCode)
            {
                Translucent = attribute?.Theme?.Contains("Dialog") == true,
                NoHistory = attribute?.NoHistory == true || intent.Flags.HasFlag(ActivityFlags.NoHistory),
            };
            Stack.Add(record);
            CallActivityOnCreate(activity, null);
            CallActivityOnStart(activity);
            record.State = ActivityState.Started;
            Settle();
        }

        static string Describe(Intent intent)
        {
            var parts = new List<string> { intent.Action, intent.Data?.ToString(), intent.Type };
            parts.AddRange(intent.Extras.Values.Select(e => e.Key + "=" + (e.Value is string[] list ? string.Join(",", list) : e.Value)));
            return string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        void Remove(ActivityRecord record)
        {
            if (record == null || !Stack.Contains(record))
            {
                return;
            }
            if (record == Front && Stack.Count > 1)
            {
                Pause(record);
                Stack.Remove(record);
                Return(record);
                Settle();
            }
            Destroy(record);
            Exited = Stack.Count == 0;
        }

        void Return(ActivityRecord record)
        {
            var caller = Stack.Find(r => r.Activity == record.Caller);
            if (record.RequestCode >= 0 && caller != null)
            {
                caller.Results.Add((record.RequestCode, record.Activity.ResultCode, record.Activity.ResultData));
            }
        }

        void Destroy(ActivityRecord record)
        {
            Pause(record);
            if (record.State == ActivityState.Started)
            {
                CallActivityOnStop(record.Activity);
            }
            if (Stack.Remove(record))
            {
                Return(record);
            }
            record.State = ActivityState.Destroyed;
            CallActivityOnDestroy(record.Activity);
        }

        void Pause(ActivityRecord record)
        {
            if (record.State == ActivityState.Resumed)
            {
                record.State = ActivityState.Started;
                CallActivityOnPause(record.Activity);
            }
        }

        // Brings the top activity to resumed (results first) and stops what it covers.
        void Settle()
        {
            var top = Front;
            if (top == null)
            {
                return;
            }
            if (top.State == ActivityState.Stopped)
            {
                CallActivityOnRestart(top.Activity);
                CallActivityOnStart(top.Activity);
                top.State = ActivityState.Started;
            }
            foreach (var (code, result, data) in top.Results.ToList())
            {
                CallActivityOnResult(top.Activity, code, result, data);
            }
            top.Results.Clear();
            if (top.State == ActivityState.Started)
            {
                top.State = ActivityState.Resumed;
                CallActivityOnResume(top.Activity);
            }
            var visible = top.Translucent;
            foreach (var record in Stack.Take(Stack.Count - 1).Reverse().ToList())
            {
                Pause(record);
                if (!visible && record.State == ActivityState.Started)
                {
                    record.State = ActivityState.Stopped;
                    CallActivityOnStop(record.Activity);
                    if (record.NoHistory && !record.Activity.IsFinishing)
                    {
                        record.Activity.Finish();
                    }
                }
                visible = visible && record.Translucent;
            }
        }

        // The layout pass: committed fragments get their views, lists their item views.
        void Layout()
        {
            for (var pass = 0; pass < 5; pass++)
            {
                var changed = false;
                foreach (var record in Stack.ToList())
                {
                    if (record.Activity is FragmentActivity host)
                    {
                        changed |= RunFragments(host, record);
                    }
                    changed |= Bind(record.Activity.ContentView);
                    foreach (var fragment in record.Fragments.Where(f => f.ContainerViewId == 0))
                    {
                        changed |= Bind(fragment.View);
                    }
                }
                if (!changed)
                {
                    return;
                }
            }
        }

        bool RunFragments(FragmentActivity host, ActivityRecord record)
        {
            var live = Live(host.SupportFragmentManager.Fragments).ToList();
            var gone = record.Fragments.Except(live).ToList();
            // A fragment that leaves its manager is only dropped and its view detached. AndroidX
            // would run its pause, stop, destroy-view, destroy and detach callbacks, and none of
            // these run here.
            foreach (var fragment in gone)
            {
                record.Fragments.Remove(fragment);
                record.Dialogs.Remove(fragment);
                (fragment.View?.Parent as ViewGroup)?.RemoveView(fragment.View);
            }
            var added = live.Except(record.Fragments).ToList();
            foreach (var fragment in added)
            {
                record.Fragments.Add(fragment);
                var container = fragment.ContainerViewId == 0 ? null : host.FindViewById(fragment.ContainerViewId) as ViewGroup;
                // Added fragments get their create, view and start calls only in a layout pass,
                // once the UI queue has drained, not when the transaction commits. They get no
                // attach or resume call, unlike AndroidX's fragment manager, which moves each
                // fragment to its host's state.
                fragment.OnCreate(null);
                if (fragment is DialogFragment dialog)
                {
                    record.Dialogs[fragment] = dialog.OnCreateDialog(null);
                }
                fragment.View = fragment.OnCreateView(LayoutInflater.From(host), container, null);
                if (fragment.View != null)
                {
                    container?.AddView(fragment.View);
                    fragment.OnViewCreated(fragment.View, null);
                }
                fragment.OnStart();
            }
            return gone.Count + added.Count > 0;
        }

        // The activity's fragments and, after each, those nested in it.
        static IEnumerable<Fragment> Live(IEnumerable<Fragment> fragments) =>
            fragments.SelectMany(f => new[] { f }.Concat(f.ChildManager == null ? Enumerable.Empty<Fragment>() : Live(f.ChildManager.Fragments)));

        sealed class BindState
        {
            public object Adapter;
            public int Position = -1;
            public bool Dirty;
            public Java.Lang.Object Page;
        }

        bool Bind(View view)
        {
            if (view == null)
            {
                return false;
            }
            var state = binds.GetOrCreateValue(view);
            var changed = false;
            switch (view)
            {
                case RecyclerView list when list.GetAdapter() is RecyclerView.Adapter adapter && (state.Dirty || state.Adapter != adapter):
                    Watch(state, adapter, h => adapter.DataSetChanged += h);
                    list.RemoveAllViews();
                    // Every item is created and bound at once, with no recycling and no regard for
                    // what fits on screen, unlike RecyclerView. The whole list is rebuilt after
                    // the adapter raises DataSetChanged.
                    for (var i = 0; i < adapter.ItemCount; i++)
                    {
                        list.AddView(adapter.CreateAndBind(list, i).ItemView);
                    }
                    changed = true;
                    break;
                case ListView list when list.Adapter is IListAdapter adapter && (state.Dirty || state.Adapter != adapter):
                    if (adapter is BaseAdapter notifying)
                    {
                        Watch(state, adapter, h => notifying.DataSetChanged += h);
                    }
                    list.RemoveAllViews();
                    for (var i = 0; i < adapter.Count; i++)
                    {
                        // Each row's GetView gets a null convertView and every row is built.
                        // Android's ListView builds only the visible rows and hands back recycled
                        // ones.
                        list.AddView(adapter.GetView(i, null, list));
                    }
                    changed = true;
                    break;
                case Spinner spinner when spinner.Adapter != null && spinner.SelectedItemPosition >= 0:
                    // Android reports the first selection once the spinner is laid out.
                    spinner.SetSelection(spinner.SelectedItemPosition);
                    break;
                case AndroidX.ViewPager.Widget.ViewPager pager when pager.Adapter != null:
                    if (state.Adapter != pager.Adapter || state.Position != pager.CurrentItem)
                    {
                        state.Adapter = pager.Adapter;
                        state.Position = pager.CurrentItem;
                        // Only the current page is instantiated, and earlier pages are never
                        // destroyed. Android's ViewPager also keeps the neighbouring pages (one on
                        // each side by default) and destroys pages outside that range.
                        state.Page = pager.Adapter.InstantiateItem(pager, pager.CurrentItem);
                        changed = true;
                    }
                    var page = (state.Page as Fragment)?.View ?? state.Page as View;
                    for (var i = 0; i < pager.ChildCount; i++)
                    {
                        pager.GetChildAt(i).Visibility = pager.GetChildAt(i) == page ? ViewStates.Visible : ViewStates.Gone;
                    }
                    break;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    changed |= Bind(group.GetChildAt(i));
                }
            }
            return changed;
        }

        static void Watch(BindState state, object adapter, Action<EventHandler> subscribe)
        {
            if (state.Adapter != adapter)
            {
                subscribe((sender, e) => state.Dirty = true);
            }
            state.Adapter = adapter;
            state.Dirty = false;
        }

        sealed class UiContext : SynchronizationContext
        {
            readonly ActivityThread owner;

            public UiContext(ActivityThread owner)
            {
                this.owner = owner;
            }

            public override void Post(SendOrPostCallback d, object state) => owner.Post(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state) => owner.Send(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public enum ActivityState
    {
        Started,
        Resumed,
        Stopped,
        Destroyed,
    }

    /// <summary>One activity on the back stack, as the activity manager keeps it.</summary>
    public sealed class ActivityRecord
    {
        internal ActivityRecord(Activity activity, Activity caller, int requestCode)
        {
            Activity = activity;
            Caller = caller;
            RequestCode = requestCode;
        }

        public Activity Activity { get; }

        public Activity Caller { get; }

        public int RequestCode { get; }

        public ActivityState State { get; internal set; }

        public bool Translucent { get; internal set; }

        public bool NoHistory { get; internal set; }

        /// <summary>The fragments whose lifecycle has run, in commit order.</summary>
        public List<Fragment> Fragments { get; } = new List<Fragment>();

        /// <summary>The dialogs of dialog fragments.</summary>
        public Dictionary<Fragment, Dialog> Dialogs { get; } = new Dictionary<Fragment, Dialog>();

        internal List<(int Code, Result Result, Intent Data)> Results { get; } = new List<(int, Result, Intent)>();
    }

    /// <summary>
    /// Counts the HTTP calls under way in this process (an awaited reply keeps no thread busy),
    /// from the events .NET's HttpClient sends to its diagnostic listener.
    /// </summary>
    static class HttpCalls
    {
        static int inFlight;

        public static int InFlight => Volatile.Read(ref inFlight);

        static HttpCalls()
        {
            System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new Observer<System.Diagnostics.DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                        {
                            Interlocked.Increment(ref inFlight);
                        }
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                        {
                            Interlocked.Decrement(ref inFlight);
                        }
                    }), name => name.StartsWith("System.Net.Http.HttpRequestOut"));
                }
            }));
        }

        class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;

            public Observer(Action<T> next)
            {
                this.next = next;
            }

            public void OnNext(T value) => next(value);

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
