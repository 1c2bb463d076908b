/*
 * Code-behind for a XAML view compiled at build time; its constructor only loads that markup.
 */
using AnimalTrace.ViewModels;
using Xamarin.Forms.Xaml;

namespace AnimalTrace.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TraceNoView
    {
        public TraceNoView()
        {
            // Builds the XAML-declared elements, so named elements stay null until this call.
            InitializeComponent();
        }
    }
}
