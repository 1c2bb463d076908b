using System.Net;
using AnimalTrace.Host;
using AnimalTrace.ViewModels;
using AnimalTrace.Views;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnimalTrace.Tests
{
    /// <summary>
    /// The app started as the host starts it, with TraceApi on loopback as the HTTP proxy for the
    /// trace services, and the views of its one page.
    /// </summary>
    public class AppPage
    {
        public readonly TraceNoView Page;
        public readonly TraceNoViewModel ViewModel;
        public readonly Grid Grid;
        public readonly Entry Entry;
        public readonly Picker Picker;
        public readonly CameraPreview Camera;

        public AppPage(string propertiesPath = null)
        {
            Platform.Init(propertiesPath ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            App app = new App();
            Page = (TraceNoView)((NavigationPage)app.MainPage).RootPage;
            ViewModel = (TraceNoViewModel)Page.BindingContext;
            Grid = (Grid)Page.Content;
            Entry = Grid.Children.OfType<Entry>().Single();
            Picker = Grid.Children.OfType<Picker>().Single();
            Camera = Page.FindByName<CameraPreview>("scannerControl");
        }

        static AppPage()
        {
            WebApplication api = TraceApi.Program.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            api.StartAsync().GetAwaiter().GetResult();
            WebRequest.DefaultWebProxy = new WebProxy(api.Urls.Single());
        }

        public Button Button(string text) => Grid.Children.OfType<Button>().Single(button => button.Text == text);

        /// <summary>
        /// Types the number into the entry and presses Return, then waits for the lookup.
        /// </summary>
        public void Type(string traceNo)
        {
            Entry.Text = traceNo;
            Entry.SendCompleted();
            WaitIdle();
        }

        public void WaitIdle() => Assert.True(SpinWait.SpinUntil(() => !ViewModel.IsBusy, TimeSpan.FromSeconds(20)));

        public string[] Headers => ViewModel.TraceNos.Select(group => group.Desc).ToArray();
    }
}
