// Stand-in for the device and the Android platform of Xamarin.Forms (Forms.Init and the renderers):
// it sets up the platform services, runs the main thread's queue (posted work, timers and the
// animation ticker) on the thread that pumps it, sends Appearing and Disappearing as the page shown
// changes, and tells what the page shown holds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HeadlessPlatform
{
    public static class Host
    {
        static readonly object _lock = new object();
        static readonly Queue<Action> _queue = new Queue<Action>();
        static readonly List<Timer> _timers = new List<Timer>();
        static readonly Stopwatch _clock = Stopwatch.StartNew();
        static readonly MainThreadContext _context = new MainThreadContext();
        static readonly List<Page> _shown = new List<Page>();
        static Thread _mainThread;
        static bool _initialized;
        static readonly object _alertSubscriber = new object();

        /// <summary>
        /// The alerts shown over the page and not yet answered, oldest first (on a phone, the
        /// dialogs on screen).
        /// </summary>
        public static readonly List<AlertArguments> Alerts = new List<AlertArguments>();
        static long _lastFrame;

        internal static HeadlessTicker Ticker;

        class Timer
        {
            public long Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        public static void Init()
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_context);
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDisplay();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            // Page.DisplayAlert asks the platform for a dialog through this message.
            MessagingCenter.Subscribe<Page, AlertArguments>(_alertSubscriber, "Xamarin.SendAlert", (page, alert) => Alerts.Add(alert));
        }

        /// <summary>
        /// Taps a button of the oldest open alert: accept, or cancel (the only button of a plain
        /// alert).
        /// </summary>
        public static void AnswerAlert(bool accept)
        {
            var alert = Alerts[0];
            Alerts.RemoveAt(0);
            alert.SetResult(accept);
        }

        internal static bool IsInvokeRequired => Thread.CurrentThread != _mainThread;

        internal static void Post(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_lock);
            }
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (_lock)
            {
                _timers.Add(new Timer { Due = _clock.ElapsedMilliseconds + (long)interval.TotalMilliseconds, Interval = interval, Callback = callback });
                Monitor.PulseAll(_lock);
            }
        }

        internal static void Wake()
        {
            lock (_lock)
            {
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Runs the main thread's work on the calling thread until <paramref name="until"/> holds
        /// (without a condition: until nothing is left to do now) or the timeout passes. Returns
        /// whether the condition held.
        /// </summary>
        public static bool Pump(Func<bool> until = null, int timeoutMs = 10000)
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_context);
            var watch = Stopwatch.StartNew();
            while (true)
            {
                ShowCurrentPage();
                if (until != null && until())
                {
                    return true;
                }
                if (watch.ElapsedMilliseconds >= timeoutMs)
                {
                    return false;
                }
                var work = NextWork(out long wait);
                if (work != null)
                {
                    work();
                    continue;
                }
                if (until == null && wait == long.MaxValue)
                {
                    return true;
                }
                lock (_lock)
                {
                    if (_queue.Count == 0)
                    {
                        Monitor.Wait(_lock, (int)Math.Max(1, Math.Min(wait, timeoutMs - watch.ElapsedMilliseconds)));
                    }
                }
            }
        }

        // The next piece of work due now; otherwise null, with the milliseconds until a timer or
        // the ticker is due (long.MaxValue when nothing is waiting).
        static Action NextWork(out long wait)
        {
            wait = long.MaxValue;
            lock (_lock)
            {
                if (_queue.Count > 0)
                {
                    return _queue.Dequeue();
                }
                long now = _clock.ElapsedMilliseconds;
                foreach (var timer in _timers)
                {
                    if (timer.Due <= now)
                    {
                        _timers.Remove(timer);
                        return () =>
                        {
                            if (timer.Callback())
                            {
                                StartTimer(timer.Interval, timer.Callback);
                            }
                        };
                    }
                    wait = Math.Min(wait, timer.Due - now);
                }
                if (Ticker != null && Ticker.Running)
                {
                    if (now - _lastFrame >= 16)
                    {
                        _lastFrame = now;
                        return Ticker.Frame;
                    }
                    wait = Math.Min(wait, 16 - (now - _lastFrame));
                }
            }
            return null;
        }

        /// <summary>
        /// The page shown: the top of the modal stack, else the main page, followed down through the
        /// current page of navigation, tabbed and flyout pages.
        /// </summary>
        public static Page CurrentPage => ShownPages().LastOrDefault();

        static List<Page> ShownPages()
        {
            var pages = new List<Page>();
            var page = Application.Current?.MainPage;
            if (page == null)
            {
                return pages;
            }
            var modalStack = page.Navigation.ModalStack;
            if (modalStack.Count > 0)
            {
                page = modalStack[modalStack.Count - 1];
            }
            while (page != null)
            {
                pages.Add(page);
                if (page is IPageContainer<Page> container)
                {
                    page = container.CurrentPage;
                }
                else if (page is FlyoutPage flyoutPage)
                {
                    page = flyoutPage.Detail;
                }
                else
                {
                    page = null;
                }
            }
            return pages;
        }

        // The renderers send Appearing and Disappearing on a phone; here it is done when the pages
        // shown differ from the last pump's.
        static void ShowCurrentPage()
        {
            var shown = ShownPages();
            if (shown.SequenceEqual(_shown))
            {
                return;
            }
            var gone = _shown.Where(p => !shown.Contains(p)).Reverse().ToList();
            var come = shown.Where(p => !_shown.Contains(p)).ToList();
            _shown.Clear();
            _shown.AddRange(shown);
            foreach (var page in gone)
            {
                page.SendDisappearing();
            }
            foreach (var page in come)
            {
                // A page with a renderer is platform-enabled: its pending alerts go out now.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
        }

        /// <summary>
        /// The page's type and title, then the texts shown on it (hidden elements left out), one a line.
        /// </summary>
        public static string Describe(Page page)
        {
            var text = new StringBuilder();
            text.Append(page.GetType().Name);
            if (!string.IsNullOrEmpty(page.Title))
            {
                text.Append(" \"").Append(page.Title).Append('"');
            }
            text.AppendLine();
            foreach (var item in page.ToolbarItems)
            {
                text.Append("  ToolbarItem: ").AppendLine(item.Text);
            }
            foreach (var child in ((IElementController)page).LogicalChildren)
            {
                DescribeElement(child, text);
            }
            foreach (var alert in Alerts)
            {
                text.Append("  Alert: ").Append(alert.Title).Append(" | ").Append(alert.Message).Append(" [").Append(alert.Cancel);
                text.AppendLine(alert.Accept != null ? " / " + alert.Accept + "]" : "]");
            }
            return text.ToString();
        }

        static void DescribeElement(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case Label label:
                    var labelText = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    AddText(text, "Label", labelText);
                    break;
                case Button button:
                    AddText(text, "Button", button.Text);
                    break;
                case SearchBar searchBar:
                    AddText(text, "SearchBar", searchBar.Text, searchBar.Placeholder);
                    break;
                case Entry entry:
                    AddText(text, "Entry", entry.Text, entry.Placeholder);
                    break;
                case Editor editor:
                    AddText(text, "Editor", editor.Text, editor.Placeholder);
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                DescribeElement(child, text);
            }
        }

        static void AddText(StringBuilder text, string kind, string value, string placeholder = null)
        {
            if (!string.IsNullOrEmpty(value))
            {
                text.Append("  ").Append(kind).Append(": ").AppendLine(value);
            }
            else if (!string.IsNullOrEmpty(placeholder))
            {
                text.Append("  ").Append(kind).Append(" (placeholder): ").AppendLine(placeholder);
            }
        }
    }
}
