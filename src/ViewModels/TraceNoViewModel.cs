/*
 * Looks up a trace number typed into the entry or read by the camera, and turns the service answer
 * into titled groups of name–value items for the list. The picker's bundle type decides the path:
 * Import calls the JSON service and ImportGroups, and anything else calls the XML service and
 * InternalGroups. When there is nothing to list, the two empty messages explain why. The camera
 * fields are shared by OpenCamera, TakeScanned and CloseCamera; TakeScanned reads cameraPreview,
 * so a preview must have been opened first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using AnimalTrace.Helpers;
using AnimalTrace.Models;
using AnimalTrace.Services;
using AnimalTrace.Views;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace AnimalTrace.ViewModels
{
    /// <summary>
    /// 이력번호 조회 화면(TraceNoView)의 뷰모델
    /// </summary>
    public class TraceNoViewModel : ViewModelBase
    {
        /// <summary>
        /// These codes are compared in SearchTraceNo; only Import picks the import service, and
        /// every other code picks the domestic one.
        /// </summary>
        private const string BundleTypeInternal = "Internal";
        private const string BundleTypeImport = "Import";

        /// <summary>
        /// 국내 이력정보 infoType 별 제목
        /// </summary>
        private static readonly Dictionary<string, string> InfoTypeTitles = new Dictionary<string, string>
        {
            { "1", "개체 정보" },
            { "2", "사육 정보" },
            { "3", "도축 정보" },
            { "4", "포장 처리 정보" },
        };

        private string textTraceNo = string.Empty;
        private string traceNo = string.Empty;
        private List<TraceNoGroupModel> traceNos = new List<TraceNoGroupModel>();
        private string emptyMessage1;
        private string emptyMessage2;
        private BundleTypeModel selectedItemBundleType;
        private GridLength mainGridRowHeightForCamera = 0;
        private bool isAbleCamera;
        private string scannerStatus;
        private Color scannerStatusColor;
        /// <summary>
        /// Both scan buttons show while the camera is closed; OpenCamera hides the one for the
        /// other mode.
        /// </summary>
        private bool isVisibleBarcode = true;
        private bool isVisibleText = true;

        /// <summary>
        /// 열려 있는 카메라 미리보기와 카메라가 열린 뒤 마지막으로 받은 이력번호
        /// </summary>
        private CameraPreview cameraPreview;
        /// <summary>
        /// Reset to null on each open, so the first scan after opening is never dropped as a
        /// duplicate.
        /// </summary>
        private string lastScannedTraceNo;

        public TraceNoViewModel()
        {
            BundleTypeList = new List<BundleTypeModel>
            {
                new BundleTypeModel { Code = BundleTypeInternal, Name = "국내" },
                new BundleTypeModel { Code = BundleTypeImport, Name = "수입" },
            };
            selectedItemBundleType = BundleTypeList[0];
            SetEmptyMessage("이력번호를 입력하거나", "바코드를 스캔하세요.");

            TextTraceNoReturnCommand = new Command(async () => await SearchTraceNo());
            // Changing the picker reruns the search with the number already in the entry, so
            // switching between domestic and import re-queries it.
            SelectedIndexChangedCommand = new Command(async () => await SearchTraceNo());
            CameraOpenBarcodeCommand = new Command<CameraPreview>(async preview => await OpenCamera(preview, CameraScanMode.Barcode));
            CameraOpenTextCommand = new Command<CameraPreview>(async preview => await OpenCamera(preview, CameraScanMode.Text));
            BarcodeDetectedCommand = new Command<string>(async value => await TakeScanned(value));
            ScannerStatusChangedCommand = new Command<ScannerStatusModel>(ChangeScannerStatus);
            CameraPreviewClosedCommand = new Command(CloseCamera);
        }

        public ICommand TextTraceNoReturnCommand { get; private set; }
        public ICommand SelectedIndexChangedCommand { get; private set; }
        public ICommand CameraOpenBarcodeCommand { get; private set; }
        public ICommand CameraOpenTextCommand { get; private set; }
        public ICommand BarcodeDetectedCommand { get; private set; }
        public ICommand ScannerStatusChangedCommand { get; private set; }
        public ICommand CameraPreviewClosedCommand { get; private set; }

        public List<BundleTypeModel> BundleTypeList { get; private set; }

        /// <summary>
        /// SearchTraceNo reads Code from this, so it must be non-null whenever a search runs.
        /// </summary>
        public BundleTypeModel SelectedItemBundleType
        {
            get { return this.selectedItemBundleType; }
            set { this.SetProperty(ref this.selectedItemBundleType, value); }
        }

        /// <summary>
        /// 입력란의 이력번호
        /// </summary>
        public string TextTraceNo
        {
            get { return this.textTraceNo; }
            set { this.SetProperty(ref this.textTraceNo, value); }
        }

        /// <summary>
        /// 조회한 이력번호
        /// </summary>
        public string TraceNo
        {
            get { return this.traceNo; }
            set { this.SetProperty(ref this.traceNo, value); }
        }

        public List<TraceNoGroupModel> TraceNos
        {
            get { return this.traceNos; }
            set { this.SetProperty(ref this.traceNos, value); }
        }

        public string EmptyMessage1
        {
            get { return this.emptyMessage1; }
            set { this.SetProperty(ref this.emptyMessage1, value); }
        }

        public string EmptyMessage2
        {
            get { return this.emptyMessage2; }
            set { this.SetProperty(ref this.emptyMessage2, value); }
        }

        /// <summary>
        /// 카메라 영역 높이: 열리면 Settings.ScanViewHeight, 닫히면 0
        /// </summary>
        public GridLength MainGridRowHeightForCamera
        {
            get { return this.mainGridRowHeightForCamera; }
            set { this.SetProperty(ref this.mainGridRowHeightForCamera, value); }
        }

        public bool IsAbleCamera
        {
            get { return this.isAbleCamera; }
            set { this.SetProperty(ref this.isAbleCamera, value); }
        }

        public string ScannerStatus
        {
            get { return this.scannerStatus; }
            set { this.SetProperty(ref this.scannerStatus, value); }
        }

        public Color ScannerStatusColor
        {
            get { return this.scannerStatusColor; }
            set { this.SetProperty(ref this.scannerStatusColor, value); }
        }

        public bool IsVisibleBarcode
        {
            get { return this.isVisibleBarcode; }
            set { this.SetProperty(ref this.isVisibleBarcode, value); }
        }

        public bool IsVisibleText
        {
            get { return this.isVisibleText; }
            set { this.SetProperty(ref this.isVisibleText, value); }
        }

        private void SetEmptyMessage(string message1, string message2)
        {
            EmptyMessage1 = message1;
            EmptyMessage2 = message2;
        }

        /// <summary>
        /// 입력란의 이력번호를 선택된 구분(국내/수입)의 서비스에서 조회
        /// </summary>
        private async Task SearchTraceNo()
        {
            // A null entry counts as empty and spaces are trimmed, so " 123456789012 " is searched
            // as "123456789012".
            string no = (TextTraceNo ?? string.Empty).Trim();
            TraceNo = no;
            // Empty input clears the list and restores the prompt without sending any request.
            if (no.Length == 0)
            {
                TraceNos = new List<TraceNoGroupModel>();
                SetEmptyMessage("이력번호를 입력하거나", "바코드를 스캔하세요.");
                return;
            }

            // IsBusy stays true until the main-thread update below clears it, including when the
            // answer is empty.
            IsBusy = true;
            bool isImport = SelectedItemBundleType.Code == BundleTypeImport;
            string result = isImport
                ? await BaseHttpService.Instance.TraceNoImport(no)
                : await BaseHttpService.Instance.TraceNoInternal(no);

            // 서비스에 연결하지 못하면 빈 문자열이 온다.
            List<TraceNoGroupModel> groups = string.IsNullOrEmpty(result)
                ? new List<TraceNoGroupModel>()
                : isImport ? ImportGroups(result) : InternalGroups(result);

            // The list and the messages change together on the main thread; when groups exist, the
            // messages are left as they were, since the list is not empty.
            Device.BeginInvokeOnMainThread(() =>
            {
                TraceNos = groups;
                // An empty string means the request failed, while a parsed answer with no groups
                // means the number was not found.
                if (string.IsNullOrEmpty(result))
                    SetEmptyMessage("이력정보 조회에 실패했습니다.", "잠시 후 다시 조회하세요.");
                else if (groups.Count == 0)
                    SetEmptyMessage("조회된 이력정보가 없습니다.", "이력번호를 확인하세요.");
                IsBusy = false;
            });
        }

        /// <summary>
        /// 카메라를 열어 바코드 또는 문자를 읽는다. 열린 상태에서 누르면 닫는다.
        /// </summary>
        private async Task OpenCamera(CameraPreview preview, CameraScanMode mode)
        {
            // Either button closes an open camera, whatever mode it was opened in.
            if (IsAbleCamera)
            {
                CloseCamera();
                return;
            }

            // Without camera permission the camera stays closed and only the messages change.
            if (!await PermissionMethods.AskForRequiredCameraPermission())
            {
                SetEmptyMessage("카메라 권한이 없습니다.", "설정에서 카메라 권한을 허용하세요.");
                return;
            }

            cameraPreview = preview;
            lastScannedTraceNo = null;
            preview.ContinuousScanning = Settings.IsScannerCoutinue;
            // A mode other than None marks the preview as open; CloseCamera resets it to None.
            preview.ScanMode = mode;
            MainGridRowHeightForCamera = Settings.ScanViewHeight;
            IsAbleCamera = true;
            // Only the active mode's button stays visible, so pressing it again takes the close
            // path above.
            IsVisibleBarcode = mode == CameraScanMode.Barcode;
            IsVisibleText = mode == CameraScanMode.Text;
        }

        /// <summary>
        /// 카메라가 읽은 내용에서 이력번호를 받는다.
        ///     바코드: 읽은 값
        ///     문자인식: 처음 나오는 12자리 이상의 숫자 (묶음번호처럼 앞에 영문자 하나가 올 수 있음), 없으면 무시
        /// </summary>
        private async Task TakeScanned(string value)
        {
            // Barcode values are only trimmed; the text-mode regex runs on the raw value instead.
            string no = value.Trim();
            if (cameraPreview.ScanMode == CameraScanMode.Text)
            {
                // Takes the leftmost run of 12 or more digits, with at most one letter directly
                // before it; for example "LOT A123456789012 5kg" gives "A123456789012", while an
                // 11-digit run matches nothing and the read is ignored.
                Match match = Regex.Match(value, "[A-Za-z]?[0-9]{12,}");
                if (!match.Success)
                    return;
                no = match.Value;
            }

            // With the duplicate setting on, reading the same number again while the camera stays
            // open does nothing; the comparison is only with the last accepted number.
            if (Settings.IsScanDuplicate && no == lastScannedTraceNo)
                return;
            lastScannedTraceNo = no;

            TextTraceNo = no;
            // In single-shot mode the camera closes after the first accepted number.
            if (!cameraPreview.ContinuousScanning)
                CloseCamera();
            // Without the right-away setting, the number only fills the entry and waits for
            // Return.
            if (Settings.IsScanRightAway)
                await SearchTraceNo();
        }

        private void ChangeScannerStatus(ScannerStatusModel status)
        {
            ScannerStatus = status.Status;
            // The colour is red when the status says the camera view is hidden, which also closes
            // the camera; it is green otherwise.
            ScannerStatusColor = status.IsCameraViewHide ? Color.Red : Color.Green;
            if (status.IsCameraViewHide)
                CloseCamera();
        }

        private void CloseCamera()
        {
            // The preview is null until the first successful open, so closing before that only
            // resets the layout.
            if (cameraPreview != null)
                cameraPreview.ScanMode = CameraScanMode.None;
            MainGridRowHeightForCamera = 0;
            IsAbleCamera = false;
            IsVisibleBarcode = true;
            IsVisibleText = true;
        }

        /// <summary>
        /// 국내 이력정보(XML): infoType 별로 한 그룹, item 의 나머지 요소마다 한 항목
        /// </summary>
        private static List<TraceNoGroupModel> InternalGroups(string xml)
        {
            // Every item element at any depth is grouped by its infoType text; groups keep the
            // order in which each type first appears, so items of types 1 and 3 give "개체 정보" then
            // "도축 정보".
            return XDocument.Parse(xml).Descendants("item")
                .GroupBy(item => (string)item.Element("infoType"))
                .Select(group =>
                {
                    string title;
                    // A missing infoType gives a null key, which is looked up as empty; a type
                    // with no title uses its raw code as the title, so "5" stays "5".
                    if (!InfoTypeTitles.TryGetValue(group.Key ?? string.Empty, out title))
                        title = group.Key;
                    // Each child element except infoType becomes one item, with its element name
                    // as Code and Name and its text as Desc.
                    return new TraceNoGroupModel(group.Key, title, title, group
                        .SelectMany(item => item.Elements())
                        .Where(element => element.Name.LocalName != "infoType")
                        .Select(element => new TraceNoModel { Code = element.Name.LocalName, Name = element.Name.LocalName, Desc = element.Value })
                        .ToList());
                })
                .ToList();
        }

        /// <summary>
        /// 수입 이력정보(JSON): 이력번호 하나는 객체 하나, 묶음번호는 배열. 기록마다 한 그룹, 속성마다 한 항목
        /// </summary>
        private static List<TraceNoGroupModel> ImportGroups(string json)
        {
            JToken token = JToken.Parse(json);
            // An array is read as several records, and any other answer as one object.
            IEnumerable<JObject> records = token is JArray array ? (IEnumerable<JObject>)array.Children<JObject>() : new[] { (JObject)token };
            // Empty objects such as {} produce no group, so such an answer ends in the not-found
            // message.
            return records
                .Where(record => record.HasValues)
                .Select(record =>
                {
                    // A record without traceNo gives a null key and a header that reads only the
                    // prefix.
                    string no = (string)record["traceNo"];
                    // Every property of the record becomes one item, including traceNo itself.
                    return new TraceNoGroupModel(no, no, $"이력번호 {no}", record.Properties()
                        .Select(property => new TraceNoModel { Code = property.Name, Name = property.Name, Desc = (string)property.Value })
                        .ToList());
                })
                .ToList();
        }
    }
}
