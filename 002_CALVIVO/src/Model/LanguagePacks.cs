namespace CALVIVO.Model
{
    /// <summary>
    /// 设备页语言包
    /// </summary>
    public class DeviceLanguagePacks : LanguagePackBase
    {
        /// <summary>
        /// 头显固件更新成功
        /// </summary>
        private string _headsetFirmwareUpdateSuccess = string.Empty;

        public string HeadsetFirmwareUpdateSuccess
        {
            get { return _headsetFirmwareUpdateSuccess; }
            set
            {
                if (_headsetFirmwareUpdateSuccess != value)
                {
                    _headsetFirmwareUpdateSuccess = value;
                    OnPropertyChanged("HeadsetFirmwareUpdateSuccess");
                }
            }
        }

        /// <summary>
        /// 头显固件版本
        /// </summary>
        private string _headsetFirmwareVersion = string.Empty;

        public string HeadsetFirmwareVersion
        {
            get { return _headsetFirmwareVersion; }
            set
            {
                if (_headsetFirmwareVersion != value)
                {
                    _headsetFirmwareVersion = value;
                    OnPropertyChanged("HeadsetFirmwareVersion");
                }
            }
        }

        /// <summary>
        /// 头显无效
        /// </summary>
        private string _headsetInvalid = string.Empty;

        public string HeadsetInvalid
        {
            get { return _headsetInvalid; }
            set
            {
                if (_headsetInvalid != value)
                {
                    _headsetInvalid = value;
                    OnPropertyChanged("HeadsetInvalid");
                }
            }
        }

        /// <summary>
        /// 未找到头显
        /// </summary>
        private string _headsetNotFound = string.Empty;

        public string HeadsetNotFound
        {
            get { return _headsetNotFound; }
            set
            {
                if (_headsetNotFound != value)
                {
                    _headsetNotFound = value;
                    OnPropertyChanged("HeadsetNotFound");
                }
            }
        }

        /// <summary>
        /// 头显已连接
        /// </summary>
        private string _headsetConnected = string.Empty;

        public string HeadsetConnected
        {
            get { return _headsetConnected; }
            set
            {
                if (_headsetConnected != value)
                {
                    _headsetConnected = value;
                    OnPropertyChanged("HeadsetConnected");
                }
            }
        }

        /// <summary>
        /// 未连接头显时的提示
        /// </summary>
        private string _noHeadsetTips = string.Empty;

        public string NoHeadsetTips
        {
            get { return _noHeadsetTips; }
            set
            {
                if (_noHeadsetTips != value)
                {
                    _noHeadsetTips = value;
                    OnPropertyChanged("NoHeadsetTips");
                }
            }
        }

        /// <summary>
        /// 固件更新中
        /// </summary>
        private string _firmwareUpdating = string.Empty;

        public string FirmwareUpdating
        {
            get { return _firmwareUpdating; }
            set
            {
                if (_firmwareUpdating != value)
                {
                    _firmwareUpdating = value;
                    OnPropertyChanged("FirmwareUpdating");
                }
            }
        }

        /// <summary>
        /// 固件更新中的提示
        /// </summary>
        private string _firmwareUpdatingTips = string.Empty;

        public string FirmwareUpdatingTips
        {
            get { return _firmwareUpdatingTips; }
            set
            {
                if (_firmwareUpdatingTips != value)
                {
                    _firmwareUpdatingTips = value;
                    OnPropertyChanged("FirmwareUpdatingTips");
                }
            }
        }

        /// <summary>
        /// 头显名称
        /// </summary>
        private string _headsetName = string.Empty;

        public string HeadsetName
        {
            get { return _headsetName; }
            set
            {
                if (_headsetName != value)
                {
                    _headsetName = value;
                    OnPropertyChanged("HeadsetName");
                }
            }
        }

        /// <summary>
        /// 头显序列号
        /// </summary>
        private string _headsetSerialNumber = string.Empty;

        public string HeadsetSerialNumber
        {
            get { return _headsetSerialNumber; }
            set
            {
                if (_headsetSerialNumber != value)
                {
                    _headsetSerialNumber = value;
                    OnPropertyChanged("HeadsetSerialNumber");
                }
            }
        }

        /// <summary>
        /// 头显分辨率
        /// </summary>
        private string _headsetResolution = string.Empty;

        public string HeadsetResolution
        {
            get { return _headsetResolution; }
            set
            {
                if (_headsetResolution != value)
                {
                    _headsetResolution = value;
                    OnPropertyChanged("HeadsetResolution");
                }
            }
        }

        /// <summary>
        /// 头显刷新率
        /// </summary>
        private string _headsetRefreshRate = string.Empty;

        public string HeadsetRefreshRate
        {
            get { return _headsetRefreshRate; }
            set
            {
                if (_headsetRefreshRate != value)
                {
                    _headsetRefreshRate = value;
                    OnPropertyChanged("HeadsetRefreshRate");
                }
            }
        }

        /// <summary>
        /// 旋转屏幕按钮
        /// </summary>
        private string _rotateMonitor = string.Empty;

        public string RotateMonitor
        {
            get { return _rotateMonitor; }
            set
            {
                if (_rotateMonitor != value)
                {
                    _rotateMonitor = value;
                    OnPropertyChanged("RotateMonitor");
                }
            }
        }

        /// <summary>
        /// 重置头显按钮
        /// </summary>
        private string _resetHeadset = string.Empty;

        public string ResetHeadset
        {
            get { return _resetHeadset; }
            set
            {
                if (_resetHeadset != value)
                {
                    _resetHeadset = value;
                    OnPropertyChanged("ResetHeadset");
                }
            }
        }
    }

    /// <summary>
    /// 设置页语言包
    /// </summary>
    public class SettingsLanguagePacks : LanguagePackBase
    {
    }

    /// <summary>
    /// 登录窗口语言包
    /// </summary>
    public class LoginLanguagePacks : LanguagePackBase
    {
        /// <summary>
        /// 用户名提示
        /// </summary>
        private string _userName = string.Empty;

        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }
    }
}
