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
