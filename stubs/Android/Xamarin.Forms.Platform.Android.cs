// Stand-in for Xamarin.Forms.Platform.Android (the Android half of Xamarin.Forms): Forms.Init, FormsAppCompatActivity
// (LoadApplication and the application's start, sleep and resume as Xamarin.Forms sends them), ExportRenderer and the
// renderer bases 003's renderers derive from. Forms' main-thread calls and timers run on the host's main Looper.
// Nothing is rendered.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
using AActivity = Android.App.Activity;
using AColor = Android.Graphics.Color;
using AContext = Android.Content.Context;
using AEditText = Android.Widget.EditText;
using AHandler = Android.OS.Handler;
using ALooper = Android.OS.Looper;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void SetFlags(params string[] flags)
        {
            Device.SetFlags(flags);
        }

        /// <summary>
        /// Gives Xamarin.Forms its platform: main thread, timers, device info and system resources.
        /// </summary>
        public static void Init(AContext activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.AndroidPlatformServices(activity);
            Device.Info = new Platform.Android.AndroidDeviceInfo(activity);
            // The idiom is always Phone here; Xamarin.Forms reports Tablet on devices whose
            // smallest screen width is at least 600 dp.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.ResourcesProvider>();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AActivity
    {
        private global::Xamarin.Forms.Application application;
        private LifecycleState previousState;
        private LifecycleState currentState;

        private enum LifecycleState
        {
            None,
            Create,
            Start,
            Resume,
            Pause,
            Stop,
            Destroy
        }

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The back key goes to the application's page first; it leaves the activity only when the
        /// page does not handle it.
        /// </summary>
        public override void OnBackPressed()
        {
            if (this.application?.MainPage != null && this.application.MainPage.SendBackButtonPressed())
            {
                return;
            }

            base.OnBackPressed();
        }

        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            global::Xamarin.Forms.Application.SetCurrentApplication(application);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetState(LifecycleState.Create);
        }

        protected override void OnStart()
        {
            base.OnStart();
            this.SetState(LifecycleState.Start);
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.SetState(LifecycleState.Resume);
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.SetState(LifecycleState.Pause);
        }

        protected override void OnStop()
        {
            base.OnStop();
            this.SetState(LifecycleState.Stop);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.SetState(LifecycleState.Destroy);
        }

        /// <summary>
        /// Start after create, sleep after pause.
        /// </summary>
        private void SetState(LifecycleState state)
        {
            this.previousState = this.currentState;
            this.currentState = state;
            if (this.application == null)
            {
                return;
            }

            // No resume is ever sent here because there is no restart state, whereas Xamarin.Forms
            // sends resume when a stopped activity restarts and starts again. For example, the
            // sequence create, start, resume, pause, stop, start sends start and then sleep, and
            // nothing after the second start.
            if (this.previousState == LifecycleState.Create && this.currentState == LifecycleState.Start)
            {
                this.application.SendStart();
            }
            else if (this.previousState == LifecycleState.Pause && this.currentState == LifecycleState.Stop)
            {
                this.application.SendSleep();
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            this.OldElement = oldElement;
            this.NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            return new AColor((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        }
    }

    /// <summary>
    /// A native view standing for a Forms element: SetElement attaches the element and passes its
    /// property changes on.
    /// </summary>
    public class VisualElementRenderer<TElement> : AViewGroup where TElement : VisualElement
    {
        public VisualElementRenderer(AContext context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public void SetElement(TElement element)
        {
            TElement oldElement = this.Element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= this.OnElementPropertyChanged;
            }

            this.Element = element;
            if (element != null)
            {
                element.PropertyChanged += this.OnElementPropertyChanged;
            }

            this.OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Element != null)
            {
                this.Element.PropertyChanged -= this.OnElementPropertyChanged;
            }

            base.Dispose(disposing);
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View
        where TNativeView : AView
    {
        public ViewRenderer(AContext context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl()
        {
            return default(TNativeView);
        }

        protected void SetNativeControl(TNativeView control)
        {
            this.Control = control;
        }

        /// <summary>
        /// The native control is made when the first element arrives.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            // In Xamarin.Forms the base renderer does not create the control; each renderer does
            // so in its own OnElementChanged.
            if (e.NewElement != null && this.Control == null)
            {
                this.SetNativeControl(this.CreateNativeControl());
            }
        }
    }

    public class FormsEditText : AEditText
    {
        public FormsEditText(AContext context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(AContext context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl()
        {
            return new FormsEditText(this.Context);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // The text is copied once per new element; later Text changes, and other
                // properties such as the placeholder, are not passed to the control, unlike
                // Xamarin.Forms, which keeps them in step.
                this.Control.Text = e.NewElement.Text;
            }
        }
    }

    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private readonly AContext context;

        public AndroidPlatformServices(AContext context)
        {
            this.context = context;
        }

        public bool IsInvokeRequired => ALooper.MyLooper() != ALooper.MainLooper;

        /// <summary>
        /// Always Light here; Xamarin.Forms reads the night mode from the device's UI
        /// configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            new AHandler(ALooper.MainLooper).Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LooperTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return this.GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        /// <summary>
        /// Android's sizes in scaled pixels.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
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

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(uri, cancellationToken);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new IsolatedStorageFile(Path.Combine(global::Android.OS.Environment.DataDirectory.AbsolutePath, "data", this.context.PackageName, "files"));
        }

        /// <summary>
        /// Does nothing here; Xamarin.Forms opens the URI by starting an Android view intent.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var handler = new AHandler(ALooper.MainLooper);
            long delay = (long)interval.TotalMilliseconds;
            Action tick = null;
            tick = () =>
            {
                if (callback())
                {
                    handler.PostDelayed(tick, delay);
                }
            };
            handler.PostDelayed(tick, delay);
        }

        public void QuitApplication()
        {
            (this.context as AActivity)?.Finish();
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // An empty size is returned without measuring anything, where Xamarin.Forms measures
            // the native view against the given constraints.
            return new SizeRequest();
        }
    }

    /// <summary>
    /// Animation frames every 16 ms on the main loop while enabled.
    /// </summary>
    internal sealed class LooperTicker : Ticker
    {
        private bool enabled;

        protected override void EnableTimer()
        {
            this.enabled = true;
            this.Post();
        }

        protected override void DisableTimer()
        {
            this.enabled = false;
        }

        private void Post()
        {
            new AHandler(ALooper.MainLooper).PostDelayed(
                () =>
                {
                    if (this.enabled)
                    {
                        this.SendSignals(-1);
                        this.Post();
                    }
                },
                16);
        }
    }

    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        private readonly AContext context;

        public AndroidDeviceInfo(AContext context)
        {
            this.context = context;
        }

        public override Size PixelScreenSize => new Size(this.context.Resources.DisplayMetrics.WidthPixels, this.context.Resources.DisplayMetrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(this.PixelScreenSize.Width / this.ScalingFactor, this.PixelScreenSize.Height / this.ScalingFactor);

        public override double ScalingFactor => this.context.Resources.DisplayMetrics.Density;
    }

    internal sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // An empty dictionary here, so styles that Xamarin.Forms supplies from the system,
            // such as the title and body text styles, are absent.
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// The application's file store, in its files folder.
    /// </summary>
    internal sealed class IsolatedStorageFile : IIsolatedStorageFile
    {
        private readonly string root;

        public IsolatedStorageFile(string root)
        {
            this.root = root;
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Path.Combine(this.root, path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Path.Combine(this.root, path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Path.Combine(this.root, path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(this.root, path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return this.OpenFileAsync(path, mode, access, FileShare.None);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(this.root);
            return Task.FromResult<Stream>(new FileStream(Path.Combine(this.root, path), mode, access, share));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class PickerRenderer : ViewRenderer<Picker, AEditText>
    {
        public PickerRenderer(AContext context) : base(context)
        {
        }

        protected override AEditText CreateNativeControl()
        {
            return new AEditText(this.Context);
        }
    }
}
