/*
 * Drives the page's camera flow through an AppPage helper. A button opens the camera, readings go
 * in through the camera's barcode-detected command, and each test then checks the entry, the
 * looked-up group headers and whether the camera has closed again. The constructor resets
 * Settings.IsScannerCoutinue, which two tests set to true.
 */
using AnimalTrace.Helpers;
using AnimalTrace.Models;
using AnimalTrace.Views;
using Xunit;

namespace AnimalTrace.Tests
{
    public class CameraTests
    {
        readonly AppPage app = new AppPage();

        public CameraTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each one and
            // stops a true value from an earlier test from leaking into the next.
            Settings.IsScannerCoutinue = false;
        }

        void Open(string button)
        {
            app.Button(button).SendClicked();
            Assert.True(app.ViewModel.IsAbleCamera);
        }

        void See(string text)
        {
            app.Camera.BarcodeDetectedCommand.Execute(text);
            app.WaitIdle();
        }

        void AssertClosed()
        {
            Assert.Equal(CameraScanMode.None, app.Camera.ScanMode);
            // A closed camera shows as a zero-height first grid row. While the camera is open,
            // that row's height equals Settings.ScanViewHeight.
            Assert.Equal(0, app.Grid.RowDefinitions[0].Height.Value);
            Assert.False(app.ViewModel.IsAbleCamera);
            Assert.True(app.Button("바코드").IsVisible && app.Button("문자인식").IsVisible);
        }

        [Fact]
        public void BarcodeReadingIsLookedUpAndClosesTheCamera()
        {
            Open("바코드");
            Assert.Equal(CameraScanMode.Barcode, app.Camera.ScanMode);
            Assert.Equal(Settings.ScanViewHeight, app.Grid.RowDefinitions[0].Height.Value);
            Assert.False(app.Button("문자인식").IsVisible);

            // The padding checks that the reading is trimmed before it reaches the entry and the
            // lookup.
            See(" 002095512347 ");

            Assert.Equal("002095512347", app.Entry.Text);
            Assert.Equal(new[] { "개체 정보", "도축 정보" }, app.Headers);
            // With IsScannerCoutinue false, one successful reading is enough to close the camera.
            AssertClosed();
        }

        [Fact]
        public void TextRecognitionPicksTheNumberOutOfTheText()
        {
            // Picker index 1 and a true IsScannerCoutinue keep the camera in text mode after a
            // hit.
            app.Picker.SelectedIndex = 1;
            Settings.IsScannerCoutinue = true;
            Open("문자인식");

            See("유통기한 20211231 까지");
            // A text holding only a date-like number fills in no entry text.
            Assert.Equal("", app.Entry.Text);

            See("수입 묶음번호:A20201012000101 (호주산)");
            Assert.Equal("A20201012000101", app.ViewModel.TraceNo);
            // The bundle number is picked out of the surrounding text and looked up, which yields
            // three groups.
            Assert.Equal(3, app.ViewModel.TraceNos.Count);
            Assert.Equal(CameraScanMode.Text, app.Camera.ScanMode);
        }

        [Fact]
        public void TheSameReadingTwiceIsTakenOnce()
        {
            Settings.IsScannerCoutinue = true;
            Open("바코드");
            See("002083379420");
            // Clearing the value makes a second take of the same reading visible. It stays empty
            // because the repeat is ignored.
            app.ViewModel.TextTraceNo = "";

            See("002083379420");

            Assert.Equal("", app.ViewModel.TextTraceNo);
        }

        [Fact]
        public void ButtonAgainStatusThatHidesTheCameraAndTheDeviceClosingItCloseIt()
        {
            // Three different ways of closing the camera are tested here: pressing the same button
            // again, a status whose IsCameraViewHide is true (its Status text is still shown), and
            // the preview-closed command.
            Open("바코드");
            app.Button("바코드").SendClicked();
            AssertClosed();

            Open("바코드");
            app.Camera.ScannerStatusChangedCommand.Execute(new ScannerStatusModel { Status = "카메라 오류", IsCameraViewHide = true });
            Assert.Equal("카메라 오류", app.ViewModel.ScannerStatus);
            AssertClosed();

            Open("문자인식");
            app.Camera.CameraPreviewClosedCommand.Execute(null);
            AssertClosed();
        }
    }
}
