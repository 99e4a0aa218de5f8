/*
 * Shows a camera device panel whose check-update button runs a small state machine, with the state
 * kept as a string code in the button's Uid. It also downloads and applies firmware when an update
 * is on offer. SetUpdateInfo stores the offered update in Session and moves the button to the
 * "available" code. A click in that state calls DownloadFirmware. DownloadFirmware runs the
 * download on a background thread and, once the archive is unzipped, hands the folder to
 * DataInterface and returns the button to idle.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using CALVIVO;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// DevicesView_Camera.xaml 的交互逻辑
    /// </summary>
    public partial class DevicesView_Camera : BaseViewUserControl
    {
        /// <summary>
        /// The default value is one model instance created at registration, so every control that
        /// never sets its own value shares it.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register("DataValue", typeof(DeviceCameraDataModel), typeof(DevicesView_Camera), new PropertyMetadata(new DeviceCameraDataModel(), new PropertyChangedCallback(DataValueChanged)));

        public DeviceCameraDataModel DataValue
        {
            get { return (DeviceCameraDataModel)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }

        /// <summary>
        /// Points at the most recently constructed control so other code can reach the view without
        /// a reference; a later instance replaces an earlier one.
        /// </summary>
        public static DevicesView_Camera instance { get; private set; }

        private MonitorDeviceStatus LastDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;

        public DevicesView_Camera()
        {
            this.InitializeComponent();
            instance = this;
        }

        private static void DataValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DevicesView_Camera control = sender as DevicesView_Camera;
            if (control != null)
            {
                DeviceCameraDataModel tempDataModel = control.DataValue;
            }
        }

        private void DownloadFirmware(UpdateInfoDataModel updateInfo)
        {
            if (updateInfo != null)
            {
                WebDownloadHelper webDownload = new WebDownloadHelper();
                webDownload.DownloadProgressChanged += delegate (object sender, DownloadProgressChangeEventArgs e)
                {
                    // The progress text lives inside the button's template, so it is looked up by
                    // name on every event; if the template has no such element, the update is
                    // skipped.
                    TextBlock tbUpdateInfo = this.btnCheckUpdate.Template.FindName("txtOtherInfo", this.btnCheckUpdate) as TextBlock;
                    if (tbUpdateInfo != null)
                    {
                        tbUpdateInfo.Text = string.Format("（{0}）", e.Progress);
                    }
                };

                webDownload.UnZipCompleted += delegate (object sender, UnZipCompletedEventArgs e)
                {
                    TextBlock tbUpdateInfo = this.btnCheckUpdate.Template.FindName("txtOtherInfo", this.btnCheckUpdate) as TextBlock;
                    if (tbUpdateInfo != null)
                    {
                        tbUpdateInfo.Text = "";
                    }

                    // The whole unzip folder is passed on, and the button goes back to "0" so a
                    // new check can start.
                    DataInterface.instance.FirmwareUpdate(e.UnZipFilesDirectory);

                    this.btnCheckUpdate.Uid = "0";
                };

                string strDownloadUrl = updateInfo.url;

                string strFirmwareFilePath = "";

                // Derives a folder two levels above the executable's folder. For C:\A\B\C\D\ the
                // split gives C:, A, B, C, D and a trailing empty item; after reversing, indices
                // 0–2 (empty, D, C) are skipped and the rest are prepended with backslashes,
                // giving C:\A\B. With three or fewer parts the parent stays empty.
                string[] strExePath = System.AppDomain.CurrentDomain.BaseDirectory.Split('\\');
                string strParentPath = "";
                if (strExePath.Length > 2)
                {
                    Array.Reverse(strExePath);
                    for (int j = 3; j < strExePath.Length; j++)
                    {
                        string strTemp = "";
                        if (j != strExePath.Length - 1)
                        {
                            strTemp = @"\";
                        }
                        strParentPath = strParentPath.Insert(0, string.Format("{0}{1}", strTemp, strExePath[j]));
                    }
                }

                strFirmwareFilePath = string.Format(@"{0}\3GlassesCore\firmware", strParentPath);

                // The download blocks, so it runs on a background thread that does not keep the
                // process alive on exit; progress and completion come back through the handlers
                // above.
                Thread ThreadNew = new Thread(new ThreadStart(delegate () {
                    webDownload.DownloadFileToWebUrl(strDownloadUrl, strFirmwareFilePath, true, "", true);
                }));
                ThreadNew.IsBackground = true;
                ThreadNew.SetApartmentState(ApartmentState.STA);
                ThreadNew.Start();
            }            
        }        

        /// <summary>
        /// 设置当前语言包
        /// </summary>
        protected override void SetLanguage()
        {
            this.DataContext = Session.deviceLanguagePacks;
        }

        /// <summary>
        /// Must run before a click can download, because DownloadFirmware reads the update from
        /// Session, not from the button. Null resets the button to idle, and a non-empty version is
        /// kept in Tag.
        /// </summary>
        public void SetUpdateInfo(UpdateInfoDataModel updateInfo)
        {
            Session.DeviceMonitorUpdateInfo = updateInfo;
            if (updateInfo != null)
            {
                btnCheckUpdate.Uid = "2";// "有新版本可更新";
                if (string.IsNullOrEmpty(updateInfo.version) == false)
                {
                    btnCheckUpdate.Tag = updateInfo.version;                   
                }
            }
            else
            {
                btnCheckUpdate.Uid = "0";// "点击检测更新";
            }
        }

        private void btnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (DataValue != null)
            {
                // Only "0" and "2" act; clicks while checking or downloading fall through and do
                // nothing.
                switch (btnCheckUpdate.Uid)
                {
                    case "0":
                        {
                            btnCheckUpdate.Uid = "1"; // "正在检测更新";

                            return;
                        }
                    case "2": // "有新版本可更新":
                        {                            
                            btnCheckUpdate.Uid = "3"; // 下载中
                            btnCheckUpdate.Tag = "";

                            DownloadFirmware(Session.DeviceMonitorUpdateInfo);
                            return;
                        }
                }
            }
        }

        private void btnSetDevice_Click(object sender, RoutedEventArgs e)
        {
            
        }

    }      
}
