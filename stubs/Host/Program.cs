// Starts the app on this machine as a phone's platform would (LoadApplication(new App())) and shows
// TraceNoView as text read from its real views. Input, a line at a time: a number is typed into the
// entry and Return pressed; `type N` picks picker item N; `barcode` and `text` press those buttons;
// `see TEXT` is what the camera sees next; `close` is the device closing the camera; `quit`.
using System.Collections;
using AnimalTrace.Views;
using Xamarin.Forms;

namespace AnimalTrace.Host
{
    public static class Program
    {
        public static void Main()
        {
            Platform.Init(Path.Combine(AppContext.BaseDirectory, "properties.json"));
            App app = new App();
            TraceNoView page = (TraceNoView)((NavigationPage)app.MainPage).RootPage;
            Grid grid = (Grid)page.Content;
            Entry entry = grid.Children.OfType<Entry>().Single();
            Picker picker = grid.Children.OfType<Picker>().Single();
            Button barcode = grid.Children.OfType<Button>().Single(button => button.Text == "바코드");
            Button text = grid.Children.OfType<Button>().Single(button => button.Text == "문자인식");
            Camera camera = new Camera(page.FindByName<CameraPreview>("scannerControl"));

            Show(page);
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                if (line.StartsWith("type "))
                    picker.SelectedIndex = int.Parse(line.Substring(5));
                else if (line == "barcode")
                    barcode.SendClicked();
                else if (line == "text")
                    text.SendClicked();
                else if (line.StartsWith("see "))
                    camera.See(line.Substring(4));
                else if (line == "close")
                    camera.Close();
                else
                {
                    entry.Text = line;
                    entry.SendCompleted();
                }
                Show(page);
            }
        }

        static void Show(TraceNoView page)
        {
            Grid grid = (Grid)page.Content;
            ActivityIndicator indicator = grid.Children.OfType<ActivityIndicator>().Single();
            while (indicator.IsRunning)
                Thread.Sleep(20);

            Label status = page.FindByName<Label>("lblStatus");
            if (status.IsVisible)
                Console.WriteLine($"[카메라: {status.Text}]");
            Picker picker = grid.Children.OfType<Picker>().Single();
            IEnumerable<string> buttons = grid.Children.OfType<Button>().Where(button => button.IsVisible).Select(button => $"<{button.Text}>");
            Console.WriteLine($"[{picker.Items[picker.SelectedIndex]}] {grid.Children.OfType<Entry>().Single().Text} {string.Join(" ", buttons)}");

            CollectionView list = grid.Children.OfType<CollectionView>().Single();
            List<IEnumerable> groups = (list.ItemsSource as IEnumerable)?.Cast<IEnumerable>().ToList() ?? new List<IEnumerable>();
            if (groups.Count == 0)
            {
                View empty = (View)list.EmptyView;
                empty.BindingContext = list.BindingContext;
                foreach (Label label in Labels(empty))
                    Console.WriteLine("  " + label.Text);
            }
            foreach (IEnumerable group in groups)
            {
                Console.WriteLine("== " + Text(list.GroupHeaderTemplate, group));
                foreach (object item in group)
                    Console.WriteLine("   " + Text(list.ItemTemplate, item));
            }
            Console.WriteLine();
        }

        // What a renderer would draw for one template: its visible labels, bound to the item.
        static string Text(DataTemplate template, object item)
        {
            View view = (View)template.CreateContent();
            view.BindingContext = item;
            return string.Join("  ", Labels(view).Select(label => label.Text));
        }

        static IEnumerable<Label> Labels(View view) =>
            view is Label label ? (label.IsVisible ? new[] { label } : new Label[0])
            : view is Layout<View> layout ? layout.Children.SelectMany(Labels)
            : Enumerable.Empty<Label>();
    }
}
