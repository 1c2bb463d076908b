using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace AnimalTrace.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The key strings are how saved values are found. Changing one makes the app fall back to
        /// the default and leaves the old value stranded.
        /// </summary>
        private const string SettingsKey = "settings_key";
        private const string IdScannerCoutinueTime = "ScannerCoutinueTime";
        private const string IdIsScannerCoutinue = "IsScannerCoutinue";
        private const string IdFps = "FPS";
        private const string IdScanResolution = "ScanResolution";
        private const string IdIsFocusAreaOfScanBox = "IsFocusAreaOfScanBox";
        private const string IdScanViewHeight = "ScanViewHeight";
        private const string IdIsScanRightAway = "IsScanRightAway";
        private const string IdIsScanDuplicate = "IsScanDuplicate";
        private const string IdIsScanBeep = "IsScanBeep";
        private const string IdIsScanVibrate = "IsScanVibrate";
        private const string IdIsScanToGo = "IsScanToGo";

        /// <summary>
        /// Every getter reads straight from platform storage, so nothing is cached and a value set
        /// elsewhere is seen at once.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region General App Setting Example
        // Example of using an ISettings property that has no default value in the constant.

        static readonly string SettingsDefault = string.Empty;

        public static string GeneralSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SettingsKey, value);
            }
        }
        #endregion

        #region 바코드 스캔 관련 설정

        /// <summary>
        /// 연속스캔시, 한 이력번호가 인식되고 다음 이력번호 인식까지 대기시간 (초)
        /// </summary>
        static readonly int IdScannerCoutinueTimeDefault = 1;
        public static int ScannerCoutinueTime
        {
            get { return AppSettings.GetValueOrDefault(IdScannerCoutinueTime, IdScannerCoutinueTimeDefault); }
            set { AppSettings.AddOrUpdateValue(IdScannerCoutinueTime, value); }
        }

        /// <summary>
        /// 이력바코드 연속스캔
        /// </summary>
        static readonly bool IdIsScannerCoutinueDefault = false;
        public static bool IsScannerCoutinue
        {
            get { return AppSettings.GetValueOrDefault(IdIsScannerCoutinue, IdIsScannerCoutinueDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScannerCoutinue, value); }
        }

        /// <summary>
        /// 바코드 컨트롤 카메라 초당 프레임
        /// </summary>
        static readonly int IdFpsDefault = 30;
        /// <summary>
        /// Default 30 frames per second. Nothing here checks the range, so a zero or negative value
        /// is stored as given.
        /// </summary>
        public static int Fps
        {
            get { return AppSettings.GetValueOrDefault(IdFps, IdFpsDefault); }
            set { AppSettings.AddOrUpdateValue(IdFps, value); }
        }

        /// <summary>
        /// 바코드 감지 해상도
        /// </summary>
        static readonly int IdScanResolutionDefault = Convert.ToInt32(ScanResolution.Default);
        public static int ScanningResolution
        {
            get { return AppSettings.GetValueOrDefault(IdScanResolution, IdScanResolutionDefault); }
            set { AppSettings.AddOrUpdateValue(IdScanResolution, value); }
        }

        /// <summary>
        /// 바코드 스캔시 스캔 뷰의 바코드 인식 영역 적용
        /// </summary>
        static readonly bool IdIsFocusAreaOfScanBoxDefualt = false;
        public static bool IsFocusAreaOfScanBox
        {
            get { return AppSettings.GetValueOrDefault(IdIsFocusAreaOfScanBox, IdIsFocusAreaOfScanBoxDefualt); }
            set { AppSettings.AddOrUpdateValue(IdIsFocusAreaOfScanBox, value); }
        }


        /// <summary>
        /// Default 150. The value is stored as given, with no lower or upper limit.
        /// </summary>
        static readonly int IdScanViewHeightDefault = 150;
        public static int ScanViewHeight
        {
            get { return AppSettings.GetValueOrDefault(IdScanViewHeight, IdScanViewHeightDefault); }
            set { AppSettings.AddOrUpdateValue(IdScanViewHeight, value); }
        }

        /// <summary>
        /// 바코드 인식시 바로 바코드 내용을 보여줄지 여부
        /// </summary>
        static readonly bool IdIsScanRightAwayDefault = true;
        public static bool IsScanRightAway
        {
            get { return AppSettings.GetValueOrDefault(IdIsScanRightAway, IdIsScanRightAwayDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScanRightAway, value); }
        }

        /// <summary>
        /// 바코드 인식시 바코드 내용을 중복을 제거할지 여부
        /// </summary>
        static readonly bool IdIsScanDuplicateDefault = true;
        public static bool IsScanDuplicate
        {
            get { return AppSettings.GetValueOrDefault(IdIsScanDuplicate, IdIsScanDuplicateDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScanDuplicate, value); }
        }


        /// <summary>
        /// 바코드 인식시 비프음을 출력할지 여부
        /// </summary>
        static readonly bool IdIsScanBeepDefault = true;
        public static bool IsScanBeep
        {
            get { return AppSettings.GetValueOrDefault(IdIsScanBeep, IdIsScanBeepDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScanBeep, value); }
        }

        /// <summary>
        /// 바코드 인식시 진동을 발생할지 여부
        /// </summary>
        static readonly bool IdIsScanVibrateDefault = true;
        public static bool IsScanVibrate
        {
            get { return AppSettings.GetValueOrDefault(IdIsScanVibrate, IdIsScanVibrateDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScanVibrate, value); }
        }

        /// <summary>
        /// 바코드 인식 후 자동 이동
        /// </summary>
        static readonly bool IdIsScanToGoDefault = false;
        public static bool IsScanToGo
        {
            get { return AppSettings.GetValueOrDefault(IdIsScanToGo, IdIsScanToGoDefault); }
            set { AppSettings.AddOrUpdateValue(IdIsScanToGo, value); }
        }

        #endregion

    }
}
