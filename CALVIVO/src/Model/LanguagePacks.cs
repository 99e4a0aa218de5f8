/*
 * Holds the localised text for the device page, the settings page and the login window as string
 * properties, one for each label, button or message. Each setter stores the new text and calls the
 * inherited OnPropertyChanged with the property's own name, but only when the text differs. Views
 * bound to these properties therefore update when a different language's text is assigned. Every
 * field starts as an empty string.
 */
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

        /// <summary>
        /// Success message text for a headset firmware update. The setter raises only on a real
        /// text change, so reloading the same pack leaves bindings untouched.
        /// </summary>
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

        /// <summary>
        /// Caption text for the firmware version field, not the version value itself; no device
        /// data is held anywhere in this class.
        /// </summary>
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

        /// <summary>
        /// Text for an invalid headset. It starts empty, so a view bound before any pack is
        /// assigned shows blank text.
        /// </summary>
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

        /// <summary>
        /// Text for the headset-not-found state. Assigning null over the empty default counts as a
        /// change and raises the event.
        /// </summary>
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

        /// <summary>
        /// Text for the connected state. The raised name must equal the property name exactly, or a
        /// binding on it keeps stale text.
        /// </summary>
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

        /// <summary>
        /// Longer hint text for the no-headset case, stored as one string with any line breaks it
        /// carries.
        /// </summary>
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

        /// <summary>
        /// Label text for the updating state. The comparison is ordinal string equality, so a
        /// difference in case alone still counts as new text.
        /// </summary>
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

        /// <summary>
        /// Hint text paired with FirmwareUpdating. The two are set independently, and nothing here
        /// keeps them consistent.
        /// </summary>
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

        /// <summary>
        /// Caption for the headset name field. Like the other captions, its setter ignores
        /// reassignment of identical text.
        /// </summary>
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

        /// <summary>
        /// Caption for the serial number field; no serial value is stored here.
        /// </summary>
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

        /// <summary>
        /// Caption for resolution, kept as plain text with no unit formatting applied by this
        /// class.
        /// </summary>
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

        /// <summary>
        /// Caption for refresh rate. Like resolution, it carries no number, only the words a view
        /// places beside one.
        /// </summary>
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

        /// <summary>
        /// Button text for rotating the screen. The class defines text only, and no command or
        /// action is attached here.
        /// </summary>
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

        /// <summary>
        /// Button text for resetting the headset. This is the last member of the device pack and
        /// uses the same check-then-notify setter as the others.
        /// </summary>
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
        /// <summary>
        /// 开机自动运行
        /// </summary>
        private string _autoRun = string.Empty;

        /// <summary>
        /// Label for the start-at-boot option. This pack holds only the wording, not whether the
        /// option is on or off.
        /// </summary>
        public string AutoRun
        {
            get { return _autoRun; }
            set
            {
                if (_autoRun != value)
                {
                    _autoRun = value;
                    OnPropertyChanged("AutoRun");
                }
            }
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        private string _autoLogin = string.Empty;

        /// <summary>
        /// Label for automatic login. Setting it to the same text again raises nothing, so repeated
        /// pack loads cause no redraw.
        /// </summary>
        public string AutoLogin
        {
            get { return _autoLogin; }
            set
            {
                if (_autoLogin != value)
                {
                    _autoLogin = value;
                    OnPropertyChanged("AutoLogin");
                }
            }
        }

        /// <summary>
        /// 窗口置顶
        /// </summary>
        private string _mainWindowTopmost = string.Empty;

        /// <summary>
        /// Label for keeping the main window on top. The raised name matches the property and must
        /// be kept in step if the property is renamed.
        /// </summary>
        public string MainWindowTopmost
        {
            get { return _mainWindowTopmost; }
            set
            {
                if (_mainWindowTopmost != value)
                {
                    _mainWindowTopmost = value;
                    OnPropertyChanged("MainWindowTopmost");
                }
            }
        }

        /// <summary>
        /// 关闭主窗口时
        /// </summary>
        private string _closeWindowTip = string.Empty;

        /// <summary>
        /// Heading text for the close-window behaviour, which stays empty until a language pack is
        /// assigned.
        /// </summary>
        public string CloseWindowTip
        {
            get { return _closeWindowTip; }
            set
            {
                if (_closeWindowTip != value)
                {
                    _closeWindowTip = value;
                    OnPropertyChanged("CloseWindowTip");
                }
            }
        }

        /// <summary>
        /// 最小化到托盘
        /// </summary>
        private string _hideWindow = string.Empty;

        /// <summary>
        /// Wording for minimising to the tray. The setter stores text only and triggers no window
        /// behaviour.
        /// </summary>
        public string HideWindow
        {
            get { return _hideWindow; }
            set
            {
                if (_hideWindow != value)
                {
                    _hideWindow = value;
                    OnPropertyChanged("HideWindow");
                }
            }
        }

        /// <summary>
        /// 有更新时
        /// </summary>
        private string _haveUpdateTip = string.Empty;

        /// <summary>
        /// Heading text for the case where an update exists. It is independent of AutoUpdate and
        /// RemindMe, which are set separately.
        /// </summary>
        public string HaveUpdateTip
        {
            get { return _haveUpdateTip; }
            set
            {
                if (_haveUpdateTip != value)
                {
                    _haveUpdateTip = value;
                    OnPropertyChanged("HaveUpdateTip");
                }
            }
        }

        /// <summary>
        /// 自动安装更新
        /// </summary>
        private string _autoUpdate = string.Empty;

        /// <summary>
        /// Label for installing updates automatically. Because the comparison is ordinal, a change
        /// in case alone still raises the event.
        /// </summary>
        public string AutoUpdate
        {
            get { return _autoUpdate; }
            set
            {
                if (_autoUpdate != value)
                {
                    _autoUpdate = value;
                    OnPropertyChanged("AutoUpdate");
                }
            }
        }

        /// <summary>
        /// 提醒我
        /// </summary>
        private string _remindMe = string.Empty;

        /// <summary>
        /// Label for the remind-me option. Null is accepted and stored like any other value.
        /// </summary>
        public string RemindMe
        {
            get { return _remindMe; }
            set
            {
                if (_remindMe != value)
                {
                    _remindMe = value;
                    OnPropertyChanged("RemindMe");
                }
            }
        }

        /// <summary>
        /// 打开下载文件夹
        /// </summary>
        private string _openFolder = string.Empty;

        /// <summary>
        /// Label for opening the download folder. The setter opens nothing; it only stores the text
        /// and announces the change.
        /// </summary>
        public string OpenFolder
        {
            get { return _openFolder; }
            set
            {
                if (_openFolder != value)
                {
                    _openFolder = value;
                    OnPropertyChanged("OpenFolder");
                }
            }
        }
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

        /// <summary>
        /// Hint text for the user name box, not the user's name; no credentials are kept in this
        /// class.
        /// </summary>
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

        /// <summary>
        /// 密码提示
        /// </summary>
        private string _password = string.Empty;

        /// <summary>
        /// Hint text for the password box, not a password; the field holds only localised wording.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// 登录按钮
        /// </summary>
        private string _login = string.Empty;

        /// <summary>
        /// Caption for the login button. Assigning it does not start a login.
        /// </summary>
        public string Login
        {
            get { return _login; }
            set
            {
                if (_login != value)
                {
                    _login = value;
                    OnPropertyChanged("Login");
                }
            }
        }

        /// <summary>
        /// 注册按钮
        /// </summary>
        private string _register = string.Empty;

        /// <summary>
        /// Caption for the register button, stored and announced like the others with no action
        /// attached.
        /// </summary>
        public string Register
        {
            get { return _register; }
            set
            {
                if (_register != value)
                {
                    _register = value;
                    OnPropertyChanged("Register");
                }
            }
        }

        /// <summary>
        /// 忘记密码
        /// </summary>
        private string _forgetPassword = string.Empty;

        /// <summary>
        /// Text for the forgotten-password link or button, which stays empty until a pack supplies
        /// it.
        /// </summary>
        public string ForgetPassword
        {
            get { return _forgetPassword; }
            set
            {
                if (_forgetPassword != value)
                {
                    _forgetPassword = value;
                    OnPropertyChanged("ForgetPassword");
                }
            }
        }

        /// <summary>
        /// 用户不存在
        /// </summary>
        private string _userNotExists = string.Empty;

        /// <summary>
        /// Error text for an unknown user. Which text is shown for which error is decided outside
        /// this class.
        /// </summary>
        public string UserNotExists
        {
            get { return _userNotExists; }
            set
            {
                if (_userNotExists != value)
                {
                    _userNotExists = value;
                    OnPropertyChanged("UserNotExists");
                }
            }
        }

        /// <summary>
        /// 用户名为空
        /// </summary>
        private string _userNameEmpty = string.Empty;

        /// <summary>
        /// Error text for an empty user name; no check of the name itself happens here.
        /// </summary>
        public string UserNameEmpty
        {
            get { return _userNameEmpty; }
            set
            {
                if (_userNameEmpty != value)
                {
                    _userNameEmpty = value;
                    OnPropertyChanged("UserNameEmpty");
                }
            }
        }

        /// <summary>
        /// 登录失败
        /// </summary>
        private string _loginFailed = string.Empty;

        /// <summary>
        /// General login failure text. The setter raises PropertyChanged with this exact name, so
        /// an error label bound to it refreshes.
        /// </summary>
        public string LoginFailed
        {
            get { return _loginFailed; }
            set
            {
                if (_loginFailed != value)
                {
                    _loginFailed = value;
                    OnPropertyChanged("LoginFailed");
                }
            }
        }

        /// <summary>
        /// 密码错误
        /// </summary>
        private string _passwordError = string.Empty;

        /// <summary>
        /// Error text for a wrong password. Reassigning identical text is ignored by the change
        /// check.
        /// </summary>
        public string PasswordError
        {
            get { return _passwordError; }
            set
            {
                if (_passwordError != value)
                {
                    _passwordError = value;
                    OnPropertyChanged("PasswordError");
                }
            }
        }

        /// <summary>
        /// 密码长度不是6到12个字符
        /// </summary>
        private string _passwordLengthError = string.Empty;

        /// <summary>
        /// Error text about the 6 to 12 character length. The range exists only in this wording;
        /// nothing here measures a password.
        /// </summary>
        public string PasswordLengthError
        {
            get { return _passwordLengthError; }
            set
            {
                if (_passwordLengthError != value)
                {
                    _passwordLengthError = value;
                    OnPropertyChanged("PasswordLengthError");
                }
            }
        }
    }
}
