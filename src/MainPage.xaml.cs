using System.ComponentModel;
using AnimalTrace.ViewModels;
using Xamarin.Forms;

namespace AnimalTrace
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // Also creates the TraceNoViewModel named vm, declared in XAML as BindingContext.
            InitializeComponent();
        }
    }
}
