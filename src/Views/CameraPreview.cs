/*
 * Defines the camera preview view and the scan mode that tells whether the camera is open and what
 * it reads. The view model writes ScanMode and ContinuousScanning, and the camera side answers
 * through the three command properties with scanned text, status changes and closing.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace AnimalTrace.Views
{
    /// <summary>
    /// 카메라가 지금 읽는 대상
    /// </summary>
    public enum CameraScanMode
    {
        /// <summary>
        /// Means the camera is closed; CloseCamera in the view model sets the mode back to this
        /// value.
        /// </summary>
        None,
        Barcode,
        Text,
    }

    /// <summary>
    /// 카메라 미리보기. 실제 카메라는 플랫폼 렌더러가 맡고, 읽은 내용과 상태는 명령으로 전달한다.
    /// </summary>
    public class CameraPreview : View
    {
        /// <summary>
        /// Defaults to None, so a new preview starts closed.
        /// </summary>
        public static readonly BindableProperty ScanModeProperty =
            BindableProperty.Create(nameof(ScanMode), typeof(CameraScanMode), typeof(CameraPreview), CameraScanMode.None);

        /// <summary>
        /// False by default; the view model copies its setting here on each open, and a single-shot
        /// preview is closed after the first accepted scan.
        /// </summary>
        public static readonly BindableProperty ContinuousScanningProperty =
            BindableProperty.Create(nameof(ContinuousScanning), typeof(bool), typeof(CameraPreview), false);

        /// <summary>
        /// The view model's matching command takes the read text as a string parameter.
        /// </summary>
        public static readonly BindableProperty BarcodeDetectedCommandProperty =
            BindableProperty.Create(nameof(BarcodeDetectedCommand), typeof(ICommand), typeof(CameraPreview));

        public static readonly BindableProperty ScannerStatusChangedCommandProperty =
            BindableProperty.Create(nameof(ScannerStatusChangedCommand), typeof(ICommand), typeof(CameraPreview));

        public static readonly BindableProperty CameraPreviewClosedCommandProperty =
            BindableProperty.Create(nameof(CameraPreviewClosedCommand), typeof(ICommand), typeof(CameraPreview));

        public CameraScanMode ScanMode
        {
            get { return (CameraScanMode)GetValue(ScanModeProperty); }
            set { SetValue(ScanModeProperty, value); }
        }

        public bool ContinuousScanning
        {
            get { return (bool)GetValue(ContinuousScanningProperty); }
            set { SetValue(ContinuousScanningProperty, value); }
        }

        public ICommand BarcodeDetectedCommand
        {
            get { return (ICommand)GetValue(BarcodeDetectedCommandProperty); }
            set { SetValue(BarcodeDetectedCommandProperty, value); }
        }

        public ICommand ScannerStatusChangedCommand
        {
            get { return (ICommand)GetValue(ScannerStatusChangedCommandProperty); }
            set { SetValue(ScannerStatusChangedCommandProperty, value); }
        }

        public ICommand CameraPreviewClosedCommand
        {
            get { return (ICommand)GetValue(CameraPreviewClosedCommandProperty); }
            set { SetValue(CameraPreviewClosedCommandProperty, value); }
        }
    }
}
