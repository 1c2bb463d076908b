/*
 * Starts the app against a fresh temporary properties file, then checks the initial picker, the
 * empty message and the barcode-format list that the start saves or keeps.
 */
using AnimalTrace.Helpers;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace AnimalTrace.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTraceNoViewWithTheTenBarcodeFormatsSaved()
        {
            // A Guid file name gives each test its own store, so no properties carry over between
            // starts.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            AppPage app = new AppPage(path);

            Assert.Equal(new[] { "국내", "수입" }, app.Picker.Items);
            Assert.Equal("국내", app.ViewModel.SelectedItemBundleType.Name);
            Assert.Equal("이력번호를 입력하거나", app.ViewModel.EmptyMessage1);
            // The file holds a dictionary whose SupportBarcodeFormat value is itself a JSON list
            // in a string, so it is deserialized twice.
            List<BarcodeFormat> saved = JsonConvert.DeserializeObject<List<BarcodeFormat>>(
                (string)JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))["SupportBarcodeFormat"]);
            Assert.Equal(10, saved.Count);
            Assert.Contains(BarcodeFormat.QrCode, saved);
        }

        [Fact]
        public void KeepsABarcodeFormatListSavedOnAnEarlierStart()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The start must keep an already saved list unchanged instead of replacing it with the
            // ten defaults.
            File.WriteAllText(path, JsonConvert.SerializeObject(new Dictionary<string, object> { { "SupportBarcodeFormat", "[256]" } }));

            new AppPage(path);

            Assert.Equal("[256]", Application.Current.Properties["SupportBarcodeFormat"]);
        }
    }
}
