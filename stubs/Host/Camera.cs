// Stand-in for the camera that CameraPreview's platform renderer drives on a phone. It watches the
// preview as a renderer would: reports a status when the view model opens it, hands what it "sees"
// (the host's `see TEXT`) to BarcodeDetectedCommand, and runs CameraPreviewClosedCommand when the
// device closes it. Beep, vibration, frame rate, resolution and focus area are not imitated.
using System.ComponentModel;
using AnimalTrace.Models;
using AnimalTrace.Views;

namespace AnimalTrace.Host
{
    public class Camera
    {
        readonly CameraPreview preview;

        public Camera(CameraPreview preview)
        {
            this.preview = preview;
            preview.PropertyChanged += OnPreviewPropertyChanged;
        }

        public bool IsOpen => preview.ScanMode != CameraScanMode.None;

        void OnPreviewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CameraPreview.ScanMode) && IsOpen)
            {
                string status = preview.ScanMode == CameraScanMode.Barcode ? "바코드를 비춰 주세요" : "문자를 비춰 주세요";
                preview.ScannerStatusChangedCommand?.Execute(new ScannerStatusModel { Status = status });
            }
        }

        public void See(string text)
        {
            if (IsOpen)
                preview.BarcodeDetectedCommand?.Execute(text);
        }

        public void Close()
        {
            if (IsOpen)
                preview.CameraPreviewClosedCommand?.Execute(null);
        }
    }
}
