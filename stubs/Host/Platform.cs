// Stand-in for the phone platform's part in starting the app (what Forms.Init does on a phone):
// the platform services that Xamarin.Forms asks for, system resources, and Application.Properties
// kept in a small JSON file between starts. It renders nothing; Program shows the page as text.
using System.Reflection;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AnimalTrace.Host
{
    public static class Platform
    {
        public static void Init(string propertiesPath)
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(propertiesPath));
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => "Host";
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            // The host has one thread for the page, so the action runs at once.
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new NoTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public Color GetNamedColor(string name) => Color.Default;
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public void QuitApplication() => Environment.Exit(0);
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        }

        class NoTicker : Ticker
        {
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PropertiesFile : IDeserializer
        {
            readonly string path;

            public PropertiesFile(string path) => this.path = path;

            public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
                Task.FromResult<IDictionary<string, object>>(File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
                    : new Dictionary<string, object>());

            // Written before it returns, so the file is whole when App's constructor ends.
            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(properties));
                return Task.CompletedTask;
            }
        }
    }
}
