/*
 * Gamepad device view that tracks a firmware-update flow through the string Uid of btnCheckUpdate.
 * SetUpdateInfo keeps the update info in Session and sets state "2". A click in that state
 * downloads the firmware on a background STA thread through WebDownloadHelper and shows progress
 * in the button template's txtOtherInfo. After unzipping, it hands the folder to
 * DataInterface.FirmwareUpdate. SetLanguage binds the view to the session's device language packs.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CALVIVO.Model;
using CALVIVO.Common;

namespace CALVIVO.View
{
    /// <summary>
    /// DevicesView_GamePad.xaml 的交互逻辑
    /// </summary>
    public partial class DevicesView_GamePad : BaseViewUserControl
    {
        /// <summary>
        /// The default is a DeviceGamePadDataModel created once in the metadata and shared by every
        /// view that has not set its own value.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty =
    DependencyProperty.Register(
    "DataValue",
    typeof(DeviceGamePadDataModel),
    typeof(DevicesView_GamePad),
    new PropertyMetadata(new DeviceGamePadDataModel(), new PropertyChangedCallback(DataValueChanged))
    );
        public DeviceGamePadDataModel DataValue
        {
            get { return (DeviceGamePadDataModel)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }
        public static DevicesView_GamePad instance { get; private set; }
        MonitorDeviceStatus LastDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;
        public DevicesView_GamePad()
        {
            InitializeComponent();
            instance = this;
        }
        static void DataValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var view = sender as DevicesView_GamePad;
            if (view != null)
            {
                var data = view.DataValue;
            }
        }
        void DownloadFirmware(UpdateInfoDataModel updateInfo)
        {
            if (updateInfo != null)
            {
                WebDownloadHelper webDownload = new WebDownloadHelper();
                // Each progress report rewrites txtOtherInfo in the button template with the
                // progress value in parentheses.
                webDownload.DownloadProgressChanged += ((object sender, DownloadProgressChangeEventArgs e) =>
                {
                    var txtOtherInfo = btnCheckUpdate.Template.FindName("txtOtherInfo", btnCheckUpdate) as TextBlock;
                    if (txtOtherInfo != null)
                    {
                        txtOtherInfo.Text = string.Format("（{0}）", e.Progress);
                    }
                });
                // Once the archive is unpacked, this clears the progress text, passes the unzipped
                // folder to FirmwareUpdate and returns the button to state "0".
                webDownload.UnZipCompleted += ((object sender, UnZipCompletedEventArgs e) =>
                {
                    var txtOtherInfo = btnCheckUpdate.Template.FindName("txtOtherInfo", btnCheckUpdate) as TextBlock;
                    if (txtOtherInfo != null)
                    {
                        txtOtherInfo.Text = "";
                    }
                    DataInterface.instance.FirmwareUpdate(e.UnZipFilesDirectory);
                    btnCheckUpdate.Uid = "0";
                });

                string strDownloadUrl = updateInfo.url;
                string strFirmwareFilePath = "";
                // Builds the parent path by dropping the last three backslash-separated segments
                // of the base directory. C:\A\B\C\D\ splits into C:, A, B, C, D and an empty last
                // entry. Reversed, indexes 3 to 5 are B, A and C:, rebuilt as C:\A\B. With two or
                // fewer segments, parentPath stays empty and the result starts with a backslash.
                string[] paths = AppDomain.CurrentDomain.BaseDirectory.Split('\\');
                string parentPath = "";
                if (paths.Length > 2)
                {
                    Array.Reverse(paths);

                    for (int i = 3; i < paths.Length; i++)
                    {
                        string flag = "";
                        if (i != paths.Length - 1) flag = "\\";
                        parentPath = parentPath.Insert(0, string.Format("{0}{1}", flag, paths[i]));
                    }
                }
                strFirmwareFilePath = string.Format("{0}\\evdeBexCore\\firmware", parentPath);
                // The download runs off the UI thread. IsBackground means the thread does not keep
                // the process alive at exit.
                Thread thread = new Thread(() => {
                    webDownload.DownloadFileToWebUrl(strDownloadUrl, strFirmwareFilePath, true, "", true);
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }
        protected override void SetLanguage()
        {
            this.DataContext = Session.deviceLanguagePacks;
        }
        /// <summary>
        /// Non-null info sets state "2" and, when a version is given, puts it in Tag; null resets
        /// the state to "0". The info stays in Session, where the click handler reads it.
        /// </summary>
        public void SetUpdateInfo(UpdateInfoDataModel updateInfo)
        {
            Session.DeviceMonitorUpdateInfo = updateInfo ;
            if (updateInfo != null)
            {
                this.btnCheckUpdate.Uid = "2";
                if (!string.IsNullOrEmpty(updateInfo.version)) btnCheckUpdate.Tag = updateInfo.version;
            }
            else
            {
                this.btnCheckUpdate.Uid = "0";
            }
        }
        #region Event
        /// <summary>
        /// Clicks act in only two states. "0" moves to "1". "2" moves to "3", clears the version
        /// tag and downloads the update stored in Session. Other states, or a null DataValue, do
        /// nothing.
        /// </summary>
        private void btnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (DataValue != null)
            {
                switch (btnCheckUpdate.Uid)
                {
                    case "0":
                        this.btnCheckUpdate.Uid = "1";
                        break;
                    case "2":
                        this.btnCheckUpdate.Uid = "3";
                        this.btnCheckUpdate.Tag = "";
                        DownloadFirmware(Session.DeviceMonitorUpdateInfo);
                        break;
                    default:
                        break;
                }
            }
           
        }

        private void btnSetDevice_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
