/*
 * Drives the monitor device panel: it shows one of three layouts for connected, disconnected or
 * firmware-update states, fills in device details, and asks DataInterface for an update check
 * whenever a valid device arrives. As in the camera view, the check-update button's Uid holds the
 * state: "0" idle, "1" checking, "2" update available, "3" downloading, "4" download failed.
 * Setting DataValue triggers the status handling, and SetUpdateInfo records an offered update. A
 * click or StartDownload then fetches that update on a background thread, and each helper event is
 * re-raised through this control's own events before the panel reacts. FirmwareUpdateCompleted
 * ends the cycle by notifying listeners and showing a success message.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

using Window = System.Windows.Window;
using Grid = System.Windows.Controls.Grid;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using DependencyObject = System.Windows.DependencyObject;
using DependencyProperty = System.Windows.DependencyProperty;
using DependencyPropertyChangedEventArgs = System.Windows.DependencyPropertyChangedEventArgs;

using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// DevicesView_Monitor.xaml 的交互逻辑
    /// </summary>
    public partial class DevicesView_Monitor : BaseViewUserControl
    {
        /// <summary>
        /// Re-raised from the helper on each download; subscribers are called inside try/catch, so
        /// a throwing subscriber is ignored and the panel's own update still runs.
        /// </summary>
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event DownloadFailedEventHandler DownloadFailed;
        public event DownloadCompletedEventHandler DownloadCompleted;
        public event UnZipProgressChangedEventHandler UnZipProgressChanged;
        public event UnZipFailedEventHandler UnZipFailed;
        public event UnZipCompletedEventHandler UnZipCompleted;

        /// <summary>
        /// Raised by FirmwareUpdateCompleted with the install result, before any message is shown.
        /// </summary>
        public delegate void FirmwareInstallCompleteEventHandle(bool success);

        public event FirmwareInstallCompleteEventHandle FirmwareInstallCompleted;

        #region 属性
        /// <summary>
        /// Holds the success dialog only while it is open; its Closed handler sets this back to
        /// null.
        /// </summary>
        private MessageWindow messageWindow;

        /// <summary>
        /// The default is one model instance created at registration and shared by controls that
        /// never set their own.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register("DataValue", typeof(DeviceMonitorDataModel), typeof(DevicesView_Monitor), new PropertyMetadata(new DeviceMonitorDataModel(), new PropertyChangedCallback(DataValueChanged)));

        public DeviceMonitorDataModel DataValue
        {
            get { return (DeviceMonitorDataModel)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }

        #region OnSetDataValueChanged
        private static void DataValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DevicesView_Monitor control = sender as DevicesView_Monitor;
            // Cleared first so Session keeps a device only when the new value is valid; any other
            // status, or a null value, leaves it null.
            Session.MonitorDevice = null;
            if (control != null && control.DataValue != null)
            {
                if (control.DataValue.deviceStatus == MonitorDeviceStatus.ValidMonitorDevice)
                {
                    control.MonitorDeviceStatuChanged(MonitorDeviceStatus.ValidMonitorDevice);

                    // Device fields are copied into the text blocks only for a valid device; other
                    // statuses leave the last shown values in place.
                    control.txtDeviceName.Text = control.DataValue.deviceName;

                    control.txtSerialNo.Text = control.DataValue.DeviceSN;
                    control.txtResolution.Text = control.DataValue.Resolution;
                    control.txtFrequency.Text = control.DataValue.Frequency;
                    control.txtFirmwareVersion.Text = control.DataValue.FirmwareVersion;

                    control.LastDeviceStatus = MonitorDeviceStatus.ValidMonitorDevice;

                    Session.MonitorDevice = control.DataValue;

                    // The update type is sent as its numeric enum value in text, so an enum value
                    // of 2 becomes "2".
                    string strUpdateType = ((int)control.DataValue.UpdateType).ToString();
                    //主程序的大版本，这只是web端口用到，非检测主程序是否更新
                    //注意: 这个值一定要对应 SN字段的末尾标识
                    string strProductVersion = Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();

                    string strFirmwareVersion = control.DataValue.FirmwareVersion;

                    // An automatic check runs on every valid connection; the final argument is
                    // true here and false for the manual check from the button.
                    DataInterface.instance.CheckUpdate(strUpdateType, strProductVersion, strFirmwareVersion, true);
                }
                else if (control.DataValue.deviceStatus == MonitorDeviceStatus.UpdateFirmwareMonitorDevice)
                {
                    control.MonitorDeviceStatuChanged(MonitorDeviceStatus.UpdateFirmwareMonitorDevice);                    
                }
                else
                {
                    control.MonitorDeviceStatuChanged(control.DataValue.deviceStatus);
                    // Only a device that was valid is demoted to Invalid; the starting
                    // NoMonitorDevice state is left as it is.
                    if (control.LastDeviceStatus == MonitorDeviceStatus.ValidMonitorDevice)
                    {
                        control.LastDeviceStatus = MonitorDeviceStatus.InvalidMonitorDevice;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The last constructed instance, replacing any earlier one.
        /// </summary>
        public static DevicesView_Monitor instance { get; private set; }

        private MonitorDeviceStatus LastDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;
        #endregion

        public DevicesView_Monitor()
        {
            this.InitializeComponent();        
            instance = this;
        }
        #region 下载固件
        /// <summary>
        /// All handlers are attached before the download thread starts, so no early event is raised
        /// with nothing listening.
        /// </summary>
        private void DownloadFirmware(UpdateInfoDataModel updateInfo)
        {
            if (updateInfo != null)
            {
                WebDownloadHelper webDownload = new WebDownloadHelper();

                webDownload.DownloadProgressChanged += delegate (object sender, DownloadProgressChangeEventArgs e)
                {
                    // Forwarded first; the catch keeps a failing subscriber from stopping the
                    // progress text update below.
                    try
                    {
                        if (DownloadProgressChanged != null)
                        {
                            DownloadProgressChanged(sender, e);
                        }
                    }
                    catch
                    {
                    }

                    TextBlock tbUpdateInfo = this.btnCheckUpdate.Template.FindName("txtOtherInfo", this.btnCheckUpdate) as TextBlock;
                    if (tbUpdateInfo != null)
                    {
                        tbUpdateInfo.Text = string.Format("（{0}）", e.Progress);
                    }
                };

                webDownload.DownloadFailed += delegate (object sender, DownloadFailedEventArgs e)
                {
                    try
                    {
                        if (DownloadFailed != null)
                        {
                            DownloadFailed(sender, e);
                        }

                        // "4" marks the failure. A short-lived thread waits two seconds, then goes
                        // through the dispatcher because it is not the UI thread, and puts the
                        // button back to "0" so the user can check again.
                        this.btnCheckUpdate.Uid = "4";

                        Thread tempThread = new Thread(() =>
                        {
                            System.Threading.Thread.Sleep(2000);
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                this.btnCheckUpdate.Uid = "0";
                            }));
                        });
                        tempThread.Start();
                    }
                    catch
                    {
                    }
                };

                // The end of the download itself is only forwarded; firmware is applied after
                // unzipping.
                webDownload.DownloadCompleted += delegate (object sender, DownloadCompletedEventArgs e)
                {
                    try
                    {
                        if (DownloadCompleted != null)
                        {
                            DownloadCompleted(sender, e);
                        }                        
                    }
                    catch
                    {
                    }
                };

                webDownload.UnZipProgressChanged += delegate (object sender, UnZipProgressChangedEventArgs e)
                {
                    try
                    {
                        if (UnZipProgressChanged != null)
                        {
                            UnZipProgressChanged(sender, e);
                        }
                    }
                    catch
                    {
                    }
                };

                webDownload.UnZipFailed += delegate (object sender, UnZipFailedEventArgs e)
                {
                    try
                    {
                        if (UnZipFailed != null)
                        {
                            UnZipFailed(sender, e);
                        }
                    }
                    catch
                    {
                    }
                };

                webDownload.UnZipCompleted += delegate (object sender, UnZipCompletedEventArgs e)
                {
                    try
                    {
                        if (UnZipCompleted != null)
                        {
                            UnZipCompleted(sender, e);
                        }
                    }
                    catch
                    {
                    }

                    TextBlock tbUpdateInfo = this.btnCheckUpdate.Template.FindName("txtOtherInfo", this.btnCheckUpdate) as TextBlock;
                    if (tbUpdateInfo != null)
                    {
                        tbUpdateInfo.Text = "";
                    }

                    // Prefers the first listed extracted file over the folder: directory X with
                    // files fw.bin and notes gives X\fw.bin, and with no files the bare directory
                    // is passed.
                    string strUnZipFilePath = e.UnZipFilesDirectory;
                    if (e.Files.Count > 0)
                    {
                        strUnZipFilePath = string.Format(@"{0}\{1}", e.UnZipFilesDirectory, e.Files[0]);
                    }
                    DataInterface.instance.FirmwareUpdate(strUnZipFilePath);

                    // Back to idle once the install has been handed to DataInterface.
                    this.btnCheckUpdate.Uid = "0";
                };
                
                string strDownloadUrl = updateInfo.url;
                
                string strFirmwareFilePath=""; 
                               
                // Downloads go into a firmware folder under the user's Documents folder, created
                // here if absent so the helper has somewhere to write.
                strFirmwareFilePath = string.Format(@"{0}\3Glasses\UserData\firmware", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                if (Directory.Exists(strFirmwareFilePath) == false)
                {
                    Directory.CreateDirectory(strFirmwareFilePath);
                }

                // The blocking download runs on a background thread so the caller returns at once;
                // the thread does not keep the process alive on exit.
                Thread ThreadNew = new Thread(new ThreadStart(delegate () {
                    
                    webDownload.DownloadFileToWebUrl(strDownloadUrl, strFirmwareFilePath, true, "", true);
                }));
                ThreadNew.IsBackground = true;
                ThreadNew.SetApartmentState(ApartmentState.STA);
                ThreadNew.Start();
            }            
        }
        #endregion

        /// <summary>
        /// 设置当前语言包
        /// </summary>
        protected override void SetLanguage()
        {
            this.DataContext = Session.deviceLanguagePacks;
        }

        /// <summary>
        /// Must come before StartDownload or a click in state "2", since both read the update from
        /// Session. Null returns the button to idle, and a non-empty version is stored in Tag.
        /// </summary>
        public void SetUpdateInfo(UpdateInfoDataModel updateInfo)
        {
            Session.DeviceMonitorUpdateInfo = updateInfo;
            if (updateInfo != null)
            {
                btnCheckUpdate.Uid = "2";// "有新版本可更新";
                if (string.IsNullOrEmpty(updateInfo.version) == false)
                {
                    btnCheckUpdate.Tag = "";
                    btnCheckUpdate.Tag = updateInfo.version;                    
                }
            }
            else
            {
                btnCheckUpdate.Uid = "0";// "点击检测更新";
            }
        }

        
        /// <summary>
        /// Exactly one of three layouts is shown. A valid device gets the connected picture and
        /// panel. A firmware update gets the disconnected picture with the firmware panel. Every
        /// other status gets the disconnected picture with its own panel.
        /// </summary>
        public void MonitorDeviceStatuChanged(MonitorDeviceStatus deviceStatus)
        {
            switch (deviceStatus)
            {
                case MonitorDeviceStatus.ValidMonitorDevice:
                    {
                        this.bdMonitorImage_connected.Visibility = Visibility.Visible;
                        this.panelConnected.Visibility = Visibility.Visible;

                        this.bdMonitorImage_disconnected.Visibility = Visibility.Collapsed;
                        this.panelDisconnected.Visibility = Visibility.Collapsed;
                        this.panelUpdateFirmware.Visibility = Visibility.Collapsed;
                    }
                    break;
                case MonitorDeviceStatus.UpdateFirmwareMonitorDevice:
                    {
                        this.bdMonitorImage_connected.Visibility = Visibility.Collapsed;
                        this.panelConnected.Visibility = Visibility.Collapsed;

                        this.bdMonitorImage_disconnected.Visibility = Visibility.Visible;
                        this.panelUpdateFirmware.Visibility = Visibility.Visible;
                        this.panelDisconnected.Visibility = Visibility.Collapsed;
                    }
                    break;
                default:
                    {
                        this.bdMonitorImage_connected.Visibility = Visibility.Collapsed;
                        this.panelConnected.Visibility = Visibility.Collapsed;

                        this.bdMonitorImage_disconnected.Visibility = Visibility.Visible;
                        this.panelDisconnected.Visibility = Visibility.Visible;
                        this.panelUpdateFirmware.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }

        public void StartDownload()
        {
            // Acts only from "2", so calling it while checking, downloading or after a failure
            // does nothing. Moving to "3" before the download stops a second click from starting
            // another one.
            if (btnCheckUpdate.Uid == "2")
            {
                btnCheckUpdate.Uid = "3"; // 下载中
                btnCheckUpdate.Tag = "";

                DownloadFirmware(Session.DeviceMonitorUpdateInfo);
            }
        }

        /// <summary>
        /// Listeners hear the result first, and only a success shows a message. When an upgrade
        /// window exists, it owns the modal dialog and is hidden while the dialog is open, then
        /// shown again. Every exception here is swallowed.
        /// </summary>
        public void FirmwareUpdateCompleted(bool success)
        {
            try
            {
                if (FirmwareInstallCompleted != null)
                {
                    FirmwareInstallCompleted(success);
                }

                if (success == true)
                {
                    messageWindow = new MessageWindow(Session.deviceLanguagePacks.HeadsetFirmwareUpdateSuccess, Session.trayLanguagePacks.MessageWindowTitle);
                    messageWindow.Owner = Window.GetWindow(this);
                    messageWindow.Closed += delegate (object sender, EventArgs e)
                    {
                        messageWindow = null;
                    };

                    if (UpgradeMessageWindow.instance != null)
                    {
                        messageWindow.Owner = UpgradeMessageWindow.instance;
                        UpgradeMessageWindow.instance.Visibility = Visibility.Hidden;
                    }
                    messageWindow.ShowDialog();

                    if (UpgradeMessageWindow.instance != null)
                    {
                        UpgradeMessageWindow.instance.Visibility = Visibility.Visible;
                    }
                }
            }
            catch
            {
            }
        }

        private void btnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (DataValue != null)
            {
                // "0" starts a manual check with a final argument of false. "2" asks the user
                // through a dialog and downloads only when it returns true, so closing or
                // cancelling leaves the state at "2". All other states ignore clicks.
                switch (btnCheckUpdate.Uid)
                {
                    case "0":
                        {
                            btnCheckUpdate.Uid = "1"; // "正在检测更新";

                            string strUpdateType = ((int)DataValue.UpdateType).ToString();

                            //主程序的大版本，这只是web端口用到，非检测主程序是否更新
                            //注意: 这个值一定要对应 SN字段的末尾标识
                            string strProductVersion = Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();

                            string strFirmwareVersion = DataValue.FirmwareVersion;

                            DataInterface.instance.CheckUpdate(strUpdateType, strProductVersion, strFirmwareVersion, false);

                            return;
                        }
                    case "2": // "有新版本可更新":
                        {
                            UpdateInfoChildWindow updateInfo = new UpdateInfoChildWindow(Session.DeviceMonitorUpdateInfo);
                            updateInfo.Owner = Window.GetWindow(this);
                            bool? bDownLoad = updateInfo.ShowDialog();

                            if (bDownLoad != null && bDownLoad.Value == true)
                            {                                
                                StartDownload();
                            }
                            return;
                        }
                }
            }
        }

        private void btnSetDevice_Click(object sender, RoutedEventArgs e)
        {
            // The current model is sent as it is, with no check for null.
            DataInterface.instance.SetDeviceInfo(DataValue);
        }

        private void btnResetDevice_Click(object sender, RoutedEventArgs e)
        {
            // Delegates the reset entirely to DataInterface; the panel changes only when a new
            // DataValue arrives.
            DataInterface.instance.ResetMonitorDevice();
        }
    }
}
