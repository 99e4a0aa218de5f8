/*
 * Holds bindable state for attached devices: a monitor model whose status strings drive two
 * connection flags and an overall device status, placeholder camera and gamepad models, and a UKey
 * model with account counters plus a collection of per-app entries. Each setter compares the
 * incoming value with the stored one, and only when they differ stores it and calls
 * OnPropertyChanged with the property's exact name. In the monitor model, setting USBStatus or
 * MonitorStatus sets the matching boolean, and each boolean setter promotes deviceStatus to
 * ValidMonitorDevice once both booleans are true, so the two status strings may arrive in either
 * order. Counts, versions and readings are kept as unparsed strings.
 */
using CALVIVO.Common;

namespace CALVIVO.Model
{
    /// <summary>
    /// Monitor-side view of a device. Its two status strings and two booleans share the private
    /// fields _usbIsConnected and _monitorIsConnected, which both boolean setters read directly to
    /// decide whether the device has become valid.
    /// </summary>
    public class DeviceMonitorDataModel : DeviceDataModel
    {
        /// <summary>
        /// 当前车机ip
        /// </summary>
        private string _machineIp = string.Empty;

        /// <summary>
        /// 获取和设置前车机ip
        /// </summary>
        public string machineIp
        {
            get { return _machineIp; }
            set
            {
                if (_machineIp != value)
                {
                    _machineIp = value;
                    // The name passed here is lower-case to match the property, and anything
                    // observing by name must use "machineIp" exactly.
                    OnPropertyChanged("machineIp");
                }
            }
        }

        /// <summary>
        /// USB线状态
        /// </summary>
        private string _usbStatus = "";

        /// <summary>
        /// 获取和设置USB线状态
        /// </summary>
        public string USBStatus
        {
            get { return _usbStatus; }
            set
            {
                if (_usbStatus != value)
                {
                    _usbStatus = value;
                    // Only the exact text "Connected" yields true. "connected", "Connected " with
                    // a trailing space, "", null or "Disconnected" all yield false, because == on
                    // strings is an ordinal, case-sensitive comparison.
                    if (_usbStatus == "Connected")
                        USBIsConnected = true;
                    else
                        USBIsConnected = false;                   
                    // By this point USBIsConnected has already raised its own notification, and
                    // possibly deviceStatus as well. So observers of USBStatus are notified after
                    // the derived values are already in place.
                    OnPropertyChanged("USBStatus");
                }
            }
        }
        /// <summary>
        /// False by default. It is read directly by the MonitorIsConnected setter, so it must be
        /// updated before that check runs in either setter.
        /// </summary>
        private bool _usbIsConnected;
        /// <summary>
        /// 获取和设置USB可用
        /// </summary>
        public bool USBIsConnected
        {
            get { return _usbIsConnected; }
            set
            {
                if (_usbIsConnected != value)
                {
                     _usbIsConnected = value;
                    OnPropertyChanged("USBIsConnected");
                }

                // This check sits outside the change test and runs on every assignment, even an
                // unchanged one. Example: MonitorIsConnected is already true, then USBStatus
                // becomes "Connected", so this line sets ValidMonitorDevice. A false value does
                // not assign deviceStatus here.
                if (_monitorIsConnected && _usbIsConnected)
                    deviceStatus = MonitorDeviceStatus.ValidMonitorDevice;
            }
        }

         /// <summary>
        /// 监视器连接状态
        /// </summary>
        private string _monitorStatus = "";
        /// <summary>
        /// 获取和设置监视器连接状态
        /// </summary>
        public string MonitorStatus
        {
            get { return _monitorStatus; }
            set
            {
                if (_monitorStatus != value)
                {
                    _monitorStatus = value;
                    // Mirrors the USBStatus mapping: only the exact, case-sensitive "Connected"
                    // sets MonitorIsConnected to true, and any other text, including null, sets it
                    // to false.
                    if (_monitorStatus == "Connected")
                        MonitorIsConnected = true;
                    else
                        MonitorIsConnected = false;
                    // Raised after MonitorIsConnected and any deviceStatus change it triggered, so
                    // the derived values are already updated when this notification goes out.
                    OnPropertyChanged("MonitorStatus");
                }
            }
        }
        private bool _monitorIsConnected;
        /// <summary>
        /// 获取和设置监视器可用
        /// </summary>
        public bool MonitorIsConnected
        {
            get { return _monitorIsConnected; }
            set
            {
                if (_monitorIsConnected != value)
                {
                    _monitorIsConnected = value;
                    OnPropertyChanged("MonitorIsConnected");
                }

                // Same combined test as in USBIsConnected, so whichever flag turns true second
                // promotes the device. When both setters reach this line, deviceStatus's own
                // change check keeps the second assignment from notifying again.
                if (_monitorIsConnected && _usbIsConnected)
                    deviceStatus = MonitorDeviceStatus.ValidMonitorDevice;
            }
        }

       
        /// <summary>
        /// Starts as NoMonitorDevice and stays there until both connection flags are true or a
        /// caller assigns it directly.
        /// </summary>
        private MonitorDeviceStatus _deviceStatus = MonitorDeviceStatus.NoMonitorDevice;

        public MonitorDeviceStatus deviceStatus
        {
            get { return _deviceStatus; }
            set
            {
                // Enum values compare by value, so a repeated promotion to ValidMonitorDevice from
                // both flag setters stores and notifies once.
                if (_deviceStatus != value)
                {
                    _deviceStatus = value;
                    OnPropertyChanged("deviceStatus");
                }
            }
        }


        /// <summary>
        /// 监视器固件版本
        /// </summary>
        private string _firmwareVersion = string.Empty;

        /// <summary>
        /// 获取和设置监视器固件版本
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                // Version, SDK, frequency, resolution and orientation are held as free text with
                // no parsing or validation. Any string, including empty or null, is stored as
                // given.
                if (_firmwareVersion != value)
                {
                    _firmwareVersion = value;
                    OnPropertyChanged("FirmwareVersion");
                }
            }
        }


        /// <summary>
        /// 监视器SDK版本
        /// </summary>
        private string _sdkVer = string.Empty;

        /// <summary>
        /// 获取和设置监视器SDK版本
        /// </summary>
        public string SDKver
        {
            get { return _sdkVer; }
            set
            {
                if (_sdkVer != value)
                {
                    _sdkVer = value;
                    OnPropertyChanged("SDKver");
                }
            }
        }

       

        /// <summary>
        /// 监视器频率
        /// </summary>
        private string _frequency = string.Empty;

        /// <summary>
        /// 获取和设置监视器频率
        /// </summary>
        public string Frequency
        {
            get { return _frequency; }
            set
            {
                if (_frequency != value)
                {
                    // Comparison is textual, so "60" and "60.0" count as different and the second
                    // assignment notifies.
                    _frequency = value;
                    OnPropertyChanged("Frequency");
                }
            }
        }


        /// <summary>
        /// 监视器分辨率
        /// </summary>
        private string _resolution = string.Empty;

        /// <summary>
        /// 获取和设置监视器分辨率
        /// </summary>
        public string Resolution
        {
            get { return _resolution; }
            set
            {
                if (_resolution != value)
                {
                    _resolution = value;
                    OnPropertyChanged("Resolution");
                }
            }
        }


        /// <summary>
        /// 监视器方向
        /// </summary>
        private string _orientation = string.Empty;

        /// <summary>
        /// 获取和设置监视器方向
        /// </summary>
        public string Orientation
        {
            get { return _orientation; }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                    OnPropertyChanged("Orientation");
                }
            }
        }
    }

    /// <summary>
    /// Adds no members; instances carry only what DeviceDataModel provides. The same is true of the
    /// gamepad model below.
    /// </summary>
    public class DeviceCameraDataModel : DeviceDataModel
    {

    }

    public class DeviceGamePadDataModel : DeviceDataModel
    {

    }

    /// <summary>
    /// UKey model: scalar key and recharge fields as strings, plus an observable list of per-app
    /// entries of the nested UKeyContentDataModel type.
    /// </summary>
    public class DeviceUKeyDataModel : DeviceDataModel
    {
        /// <summary>
        /// Derives from ModelBase rather than DeviceDataModel and describes one app row of the
        /// key's content. Each row raises its own change notifications independently of the owning
        /// UKey model.
        /// </summary>
        public class UKeyContentDataModel : ModelBase
        {

            /// <summary>
            /// app名
            /// </summary>
            private string _appName = string.Empty;

            /// <summary>
            /// 获取和设置app名
            /// </summary>
            public string appName
            {
                get { return _appName; }
                set
                {
                    if (_appName != value)
                    {
                        _appName = value;
                        OnPropertyChanged("appName");
                    }
                }
            }


            /// <summary>
            /// app数量
            /// </summary>
            private string _appCount = string.Empty;

            /// <summary>
            /// 获取和设置app数量
            /// </summary>
            public string appCount
            {
                get { return _appCount; }
                set
                {
                    if (_appCount != value)
                    {
                        // appCount is text, so "05" and "5" are distinct values and both trigger a
                        // notification when swapped.
                        _appCount = value;
                        OnPropertyChanged("appCount");
                    }
                }
            }

            /// <summary>
            /// app密钥
            /// </summary>
            private string _appKey = string.Empty;

            /// <summary>
            /// 获取和设置app密钥
            /// </summary>
            public string appKey
            {
                get { return _appKey; }
                set
                {
                    if (_appKey != value)
                    {
                        _appKey = value;
                        OnPropertyChanged("appKey");
                    }
                }
            }

            /// <summary>
            /// 有效期索引
            /// </summary>
            private int _index = 1;

            /// <summary>
            /// 获取和设置有效期索引
            /// </summary>
            public int index
            {
                // Starts at 1, not 0. Assigning 1 to a fresh entry therefore raises no
                // notification.
                get { return _index; }
                set
                {
                    if (_index != value)
                    {
                        _index = value;
                        OnPropertyChanged("index");
                    }
                }
            }

        }

        /// <summary>
        /// 密钥状态
        /// </summary>
        private string _keyStatus = string.Empty;

        /// <summary>
        /// 获取和设置密钥状态
        /// </summary>
        public string keyStatus
        {
            get { return _keyStatus; }
            set
            {
                // Key status, recharge figures, user name and app counts are all unparsed strings.
                // Arithmetic on them requires converting them at the point of use.
                if (_keyStatus != value)
                {
                    _keyStatus = value;
                    OnPropertyChanged("keyStatus");
                }
            }
        }


        /// <summary>
        /// 上次充值张数
        /// </summary>
        private string _lastRechargeCount = string.Empty;

        /// <summary>
        /// 获取和设置上次充值张数
        /// </summary>
        public string lastRechargeCount
        {
            get { return _lastRechargeCount; }
            set
            {
                if (_lastRechargeCount != value)
                {
                    _lastRechargeCount = value;
                    OnPropertyChanged("lastRechargeCount");
                }
            }

        }

        /// <summary>
        /// 充值次数
        /// </summary>
        private string _rechargeTime = string.Empty;

        /// <summary>
        /// 获取和设置充值次数
        /// </summary>
        public string rechargeTime
        {
            get { return _rechargeTime; }
            set
            {
                if (_rechargeTime != value)
                {
                    _rechargeTime = value;
                    OnPropertyChanged("rechargeTime");
                }
            }
        }



        /// <summary>
        /// 状态
        /// </summary>
        private string _status = string.Empty;

        /// <summary>
        /// 获取和设置描述状态
        /// </summary>
        public string status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("status");
                }
            }
        }


        /// <summary>
        /// 解锁应用总张数
        /// </summary>
        private string _totalAppNO = string.Empty;

        /// <summary>
        /// 获取和设置解锁程序总张数
        /// </summary>
        public string totalAppNO
        {
            get { return _totalAppNO; }
            set
            {
                if (_totalAppNO != value)
                {
                    _totalAppNO = value;
                    OnPropertyChanged("totalAppNO");
                }
            }
        }

        /// <summary>
        /// 客户名
        /// </summary>
        private string _userName = string.Empty;

        /// <summary>
        /// 获取和设置客户名
        /// </summary>
        public string userName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("userName");
                }
            }
        }

        /// <summary>
        /// 有效期总张数
        /// </summary>
        private string _validAppCount = string.Empty;

        /// <summary>
        /// 获取和设置有效期总张数
        /// </summary>
        public string validAppCount
        {
            get { return _validAppCount; }
            set
            {
                if (_validAppCount != value)
                {
                    _validAppCount = value;
                    OnPropertyChanged("validAppCount");
                }
            }
        }

        /// <summary>
        /// 解锁应用张数
        /// </summary>
        private string _validAppNO = string.Empty;

        /// <summary>
        /// 获取和设置剩余解锁应用张数
        /// </summary>
        public string validAppNO
        {
            get { return _validAppNO; }
            set
            {
                if (_validAppNO != value)
                {
                    _validAppNO = value;
                    OnPropertyChanged("validAppNO");
                }
            }
        }
       
        /// <summary>
        /// 密钥使用状态数据
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<UKeyContentDataModel> _uKeyDataContent = new System.Collections.ObjectModel.ObservableCollection<UKeyContentDataModel>();

        /// <summary>
        /// 获取和设置密钥使用状态数据
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<UKeyContentDataModel> uKeyDataContent
        {
            get { return _uKeyDataContent; }

            set
            {
                // ObservableCollection has no == overload, so this compares references. Assigning
                // a different collection with identical items still replaces it and notifies, and
                // assigning the same instance does nothing.
                if (_uKeyDataContent != value)
                {
                    // Null is swapped for a new empty collection, so the getter never returns
                    // null. Assigning null to a non-null collection still notifies, because the
                    // stored reference changes.
                    if (value != null)
                    {
                        _uKeyDataContent = value;
                    }
                    else
                    {
                        _uKeyDataContent = new System.Collections.ObjectModel.ObservableCollection<UKeyContentDataModel>();
                    }
                    // Signals that the whole collection object changed. Adding or removing items
                    // in place raises the collection's own change events instead and does not pass
                    // through this setter.
                    OnPropertyChanged("uKeyDataContent");
                }

            }
        }

    }
}
