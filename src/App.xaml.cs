/*
 * Seeds the app's persisted properties with a JSON list of every supported barcode format the
 * first time the key is absent, then opens a navigation stack rooted at TraceNoView. The lifecycle
 * overrides are empty.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AnimalTrace.Views;
using Newtonsoft.Json;
using AnimalTrace.Helpers;

namespace AnimalTrace
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            
            //Xamarin.Forms는 기본적으로 QRCode 를 지원하지 않음
            //이에 추가모듈을 설치하여 처리해야 하는데 여러개의 모듈이 있음
            //여기서는 초기값으로 모든 포맷을 등록해 준다.
            if (!Application.Current.Properties.ContainsKey("SupportBarcodeFormat"))
            {
                // Ten formats are enabled by default, so any of them can be scanned until the list
                // is changed.
                List<BarcodeFormat> supportFormats = new List<BarcodeFormat>();
                supportFormats.Add(BarcodeFormat.Code128);
                supportFormats.Add(BarcodeFormat.Code39);
                supportFormats.Add(BarcodeFormat.Ean13);
                supportFormats.Add(BarcodeFormat.Ean8);
                supportFormats.Add(BarcodeFormat.UpcA);
                supportFormats.Add(BarcodeFormat.UpcE);
                supportFormats.Add(BarcodeFormat.Itf);
                supportFormats.Add(BarcodeFormat.Itf14);
                supportFormats.Add(BarcodeFormat.QrCode);
                supportFormats.Add(BarcodeFormat.Codabar);
                // Stored as a JSON string under the key checked above, so later launches skip this
                // block.
                Application.Current.Properties["SupportBarcodeFormat"] = 
                    JsonConvert.SerializeObject(supportFormats);
                // Not awaited, so startup continues before the save completes.
                Application.Current.SavePropertiesAsync();
            }

            // Wrapping in NavigationPage lets TraceNoView push further pages.
            MainPage = new NavigationPage(new TraceNoView());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
