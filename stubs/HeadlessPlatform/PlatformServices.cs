// Stand-in for the Android platform services of Xamarin.Forms (what Forms.Init sets as
// Device.PlatformServices): main-thread dispatch and timers through Host's queue, named font sizes,
// text measuring in place of the native views, and the app's isolated storage.
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HeadlessPlatform
{
    /// <summary>
    /// Answers the Xamarin.Forms platform calls with fixed values, or by passing work, timers and
    /// ticks to Host's queue, so main-thread checks and posted work depend on the thread that last
    /// ran Host.Init or Host.Pump.
    /// </summary>
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Host.IsInvokeRequired;

        /// <summary>
        /// Always Light, unlike the Android platform, which follows the device's night mode
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            Host.Post(action);
        }

        public Ticker CreateTicker()
        {
            Host.Ticker = new HeadlessTicker();
            return Host.Ticker;
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Medium:
                    return 16;
                case NamedSize.Large:
                    return 20;
                case NamedSize.Body:
                    return 14;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 24;
                case NamedSize.Title:
                    return 22;
                case NamedSize.Subtitle:
                    return 16;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        /// <summary>
        /// The cancellation token is ignored here, unlike Android, which passes it on to the
        /// request.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new IsolatedStorage(IsolatedStorageFile.GetUserStoreForApplication());
        }

        /// <summary>
        /// Only writes the URI to the console, where Android hands it to another app to open.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("OpenUri: " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Host.StartTimer(interval, callback);
        }

        public void QuitApplication()
        {
            Environment.Exit(0);
        }

        // A native view's size: its text in lines of the width given, about half the font size a
        // character.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            const double fontSize = 14;
            string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView)?.Text ?? "";
            double width = Math.Max(text.Length, 1) * fontSize * 0.5;
            double lines = Math.Max(1, Math.Ceiling(width / widthConstraint));
            var size = new Size(Math.Min(width, widthConstraint), Math.Min(lines * fontSize * 1.4, heightConstraint));
            return new SizeRequest(size);
        }
    }

    class PhoneDisplay : DeviceInfo
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen at factor 2.625 (about 411 by 731 scaled units), where
        /// Android reads the real display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(1080 / ScalingFactor, 1920 / ScalingFactor);

        public override double ScalingFactor => 2.625;
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    class MainThreadContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            Host.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (!Host.IsInvokeRequired)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Host.Post(() =>
                {
                    d(state);
                    done.Set();
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    class HeadlessTicker : Ticker
    {
        internal bool Running;

        protected override void EnableTimer()
        {
            Running = true;
            Host.Wake();
        }

        protected override void DisableTimer()
        {
            Running = false;
        }

        internal void Frame()
        {
            SendSignals();
        }
    }

    class IsolatedStorage : IIsolatedStorageFile
    {
        readonly IsolatedStorageFile _store;

        public IsolatedStorage(IsolatedStorageFile store)
        {
            _store = store;
        }

        public Task CreateDirectoryAsync(string path)
        {
            _store.CreateDirectory(path);
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(_store.DirectoryExists(path));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(_store.FileExists(path));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(_store.GetLastWriteTime(path));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(_store.OpenFile(path, mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(_store.OpenFile(path, mode, access, share));
        }
    }
}
