/*
 * Defines bindable text holders for localized UI: a Language entry describing one selectable
 * language, and three packs deriving from the empty LanguagePackBase that carry captions for the
 * tray, the navigation bar and the main client screens. Each property setter stores the value and
 * calls OnPropertyChanged with the property's own name only when the new value differs from the
 * stored one. The packs contain no loading or lookup logic, so whatever fills them assigns the
 * texts one property at a time. Pack texts start as empty strings, while Language's two strings
 * start as null.
 */
namespace CALVIVO.Model
{
    /// <summary>
    /// Declares no members. It only gives the three packs a common base type, so code typed against
    /// it sees nothing beyond ModelBase.
    /// </summary>
    public class LanguagePackBase : ModelBase
    {
    }

    /// <summary>
    /// One language option. Its name, type and checked flag are independent values, and nothing
    /// here derives one from another.
    /// </summary>
    public class Language : ModelBase
    {
        /// <summary>
        /// Has no initializer, so it is null until first assigned. Assigning "" then counts as a
        /// change and notifies.
        /// </summary>
        string languageName;
        /// <summary>
        /// 语言名称
        /// </summary>
        public string LanguageName
        {
            get { return languageName; }
            set
            {
                // Case-sensitive comparison: renaming "english" to "English" stores the new text
                // and notifies.
                if (languageName != value)
                {
                    languageName = value;
                    OnPropertyChanged("LanguageName");
                }
            }

        }
        string languageType;
        /// <summary>
        /// 语言类型
        /// </summary>
        public string LanguageType
        {
            get { return languageType; }
            set
            {
                if (languageType != value)
                {
                    languageType = value;
                    OnPropertyChanged("LanguageType");
                }
            }
        }

        /// <summary>
        /// Each Language instance owns its own flag. Checking one entry does not uncheck any other,
        /// so a rule that only one language may be selected has to be kept by whoever sets these
        /// flags.
        /// </summary>
        private bool languageIsChecked;
        /// <summary>
        /// 语言选项是否被选中
        /// </summary>
        public bool LanguageIsChecked
        {
            get { return languageIsChecked; }
            set
            {
                // Bool comparison; setting true twice raises one notification.
                if (languageIsChecked != value)
                {
                    languageIsChecked = value;
                    OnPropertyChanged("LanguageIsChecked");
                }
            }
        }
    }

    /// <summary>
    /// Captions for the tray icon, its exit prompt, balloon tips, the message window and service
    /// error messages. Each is stored exactly as assigned, with no formatting or placeholder
    /// substitution.
    /// </summary>
    public class TrayLanguagePacks : LanguagePackBase
    {
        /// <summary>
        /// CALVIVO_Tray描述
        /// </summary>
        private string _trayDescription = string.Empty;

        /// <summary>
        /// 获取和设置VRSHOW_Tray描述
        /// </summary>
        public string TrayDescription
        {
            get { return _trayDescription; }
            set
            {
                // Starts as string.Empty, so assigning "" to a fresh pack raises no notification,
                // while assigning null does.
                if (_trayDescription != value)
                {
                    _trayDescription = value;
                    OnPropertyChanged("TrayDescription");
                }
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        private string _exit = string.Empty;

        /// <summary>
        /// 获取和设置退出
        /// </summary>
        public string Exit
        {
            get { return _exit; }
            set
            {
                // Exit and ExitAlert are separate keys. Changing one leaves the other untouched,
                // so both must be filled for a complete pack.
                if (_exit != value)
                {
                    _exit = value;
                    OnPropertyChanged("Exit");
                }
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        private string _exitAlert = string.Empty;

        /// <summary>
        /// 获取和设置退出程序
        /// </summary>
        public string ExitAlert
        {
            get { return _exitAlert; }
            set
            {
                if (_exitAlert != value)
                {
                    _exitAlert = value;
                    OnPropertyChanged("ExitAlert");
                }
            }
        }

        /// <summary>
        /// 监视器检测工具正在运行，请不要重复打开
        /// </summary>
        private string _isRunMessage = string.Empty;

        /// <summary>
        /// 获取和设置监视器检测工具正在运行，请不要重复打开
        /// </summary>
        public string IsRunMessage
        {
            get { return _isRunMessage; }
            set
            {
                // Held as a single finished sentence; the pack inserts no process or tool name
                // into it.
                if (_isRunMessage != value)
                {
                    _isRunMessage = value;
                    OnPropertyChanged("IsRunMessage");
                }
            }
        }

        /// <summary>
        /// 气球提示消息
        /// </summary>
        private string _balloonTipMessage = string.Empty;

        /// <summary>
        /// 获取和设置气球提示消息
        /// </summary>
        public string BalloonTipMessage
        {
            get { return _balloonTipMessage; }
            set
            {
                // Message and title of the balloon tip are stored apart, so showing a tip needs
                // both BalloonTipTitle and BalloonTipMessage to have been assigned.
                if (_balloonTipMessage != value)
                {
                    _balloonTipMessage = value;
                    OnPropertyChanged("BalloonTipMessage");
                }
            }
        }

        /// <summary>
        /// 气球提示标题
        /// </summary>
        private string _balloonTipTitle = string.Empty;

        /// <summary>
        /// 获取和设置气球提示标题
        /// </summary>
        public string BalloonTipTitle
        {
            get { return _balloonTipTitle; }
            set
            {
                if (_balloonTipTitle != value)
                {
                    _balloonTipTitle = value;
                    OnPropertyChanged("BalloonTipTitle");
                }
            }
        }

        /// <summary>
        /// 消息窗口标题
        /// </summary>
        private string _messageWindowTitle = string.Empty;

        /// <summary>
        /// 获取和设置消息窗口标题
        /// </summary>
        public string MessageWindowTitle
        {
            get { return _messageWindowTitle; }
            set
            {
                // Title of the message window, kept separate from its four button captions, which
                // follow.
                if (_messageWindowTitle != value)
                {
                    _messageWindowTitle = value;
                    OnPropertyChanged("MessageWindowTitle");
                }
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private string _messageWindowButtonOK = string.Empty;
        /// <summary>
        /// 获取和设置消息窗口确定
        /// </summary>
        public string MessageWindowButtonOK
        {
            get { return _messageWindowButtonOK; }
            set
            {
                // OK, Cancel, Yes and No are four independent captions. A dialog that uses Yes/No
                // reads different properties than one that uses OK/Cancel.
                if (_messageWindowButtonOK != value)
                {
                    _messageWindowButtonOK = value;
                    OnPropertyChanged("MessageWindowButtonOK");
                }
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private string _messageWindowButtonCancel = string.Empty;
        /// <summary>
        /// 获取和设置消息窗口取消
        /// </summary>
        public string MessageWindowButtonCancel
        {
            get { return _messageWindowButtonCancel; }
            set
            {
                if (_messageWindowButtonCancel != value)
                {
                    _messageWindowButtonCancel = value;
                    OnPropertyChanged("MessageWindowButtonCancel");
                }
            }
        }

        /// <summary>
        /// 是按钮
        /// </summary>
        private string _messageWindowButtonYes = string.Empty;
        /// <summary>
        /// 获取和设置消息窗口是
        /// </summary>
        public string MessageWindowButtonYes
        {
            get { return _messageWindowButtonYes; }
            set
            {
                if (_messageWindowButtonYes != value)
                {
                    _messageWindowButtonYes = value;
                    OnPropertyChanged("MessageWindowButtonYes");
                }
            }
        }

        /// <summary>
        /// 否按钮
        /// </summary>
        private string _messageWindowButtonNo = string.Empty;
        /// <summary>
        /// 获取和设置消息窗口否
        /// </summary>
        public string MessageWindowButtonNo
        {
            get { return _messageWindowButtonNo; }
            set
            {
                if (_messageWindowButtonNo != value)
                {
                    // Like every setter here, it stores null if given null. The field then differs
                    // from string.Empty, and the next non-null assignment notifies again.
                    _messageWindowButtonNo = value;
                    OnPropertyChanged("MessageWindowButtonNo");
                }
            }
        }


        /// <summary>
        /// 服务异常提示
        /// </summary>
        private string _serviceException = string.Empty;

        /// <summary>
        /// 获取和设置服务异常提示
        /// </summary>
        public string ServiceException
        {
            get { return _serviceException; }
            set
            {
                // The three service messages, exception, not installed and start failed, are
                // distinct strings. Each failure case must use its own property.
                if (_serviceException != value)
                {
                    _serviceException = value;
                    OnPropertyChanged("ServiceException");
                }
            }
        }

        /// <summary>
        /// 服务未安装提示
        /// </summary>
        private string _serviceNotExists = string.Empty;

        /// <summary>
        /// 获取和设置服务未安装提示
        /// </summary>
        public string ServiceNotExists
        {
            get { return _serviceNotExists; }
            set
            {
                if (_serviceNotExists != value)
                {
                    _serviceNotExists = value;
                    OnPropertyChanged("ServiceNotExists");
                }
            }
        }

        /// <summary>
        /// 服务启动失败提示
        /// </summary>
        private string _serviceStartFailed = string.Empty;

        /// <summary>
        /// 获取和设置服务启动失败提示
        /// </summary>
        public string ServiceStartFailed
        {
            get { return _serviceStartFailed; }
            set
            {
                // Compared ordinally, so a pack that differs only by trailing whitespace still
                // counts as changed.
                if (_serviceStartFailed != value)
                {
                    _serviceStartFailed = value;
                    OnPropertyChanged("ServiceStartFailed");
                }
            }
        }
    }

    /// <summary>
    /// Captions for the top-level navigation: the product title plus the device, settings and about
    /// entries.
    /// </summary>
    public class NavigationLanguagePacks : LanguagePackBase
    {
        /// <summary>
        /// CALVIVO
        /// </summary>
        private string _calvivo = string.Empty;

        /// <summary>
        /// 获取和设置VRSHOW
        /// </summary>
        public string CALVIVO
        {
            // The property shares its name with the namespace and the class prefix. Bindings must
            // use exactly "CALVIVO".
            get { return _calvivo; }
            set
            {
                // Unlike the other properties, this one is named in upper case. The string passed
                // to OnPropertyChanged below repeats it exactly, so the two must change together.
                if (_calvivo != value)
                {
                    _calvivo = value;
                    OnPropertyChanged("CALVIVO");
                }
            }
        }

        /// <summary>
        /// 我的设备
        /// </summary>
        private string _myDevice = string.Empty;

        /// <summary>
        /// 获取和设置我的设备
        /// </summary>
        public string MyDevice
        {
            get { return _myDevice; }
            set
            {
                // Assigning the same caption again is ignored, so repeating a pack assignment
                // causes no duplicate notifications for unchanged texts.
                if (_myDevice != value)
                {
                    _myDevice = value;
                    OnPropertyChanged("MyDevice");
                }
            }
        }


        /// <summary>
        /// 我的设置
        /// </summary>
        private string _mySettings = string.Empty;

        /// <summary>
        /// 获取和设置我的设置
        /// </summary>
        public string MySettings
        {
            get { return _mySettings; }
            set
            {
                if (_mySettings != value)
                {
                    _mySettings = value;
                    OnPropertyChanged("MySettings");
                }
            }
        }

        /// <summary>
        /// 关于
        /// </summary>
        private string _about = string.Empty;

        /// <summary>
        /// 获取和设置关于
        /// </summary>
        public string About
        {
            get { return _about; }
            set
            {
                // Each notification name is a literal string. Renaming the property without
                // updating the literal would break observers that listen for the new name.
                if (_about != value)
                {
                    _about = value;
                    OnPropertyChanged("About");
                }
            }
        }
    }

    /// <summary>
    /// Captions for the main client, grouped by screen area: header and account, resource list and
    /// download states, dialogs, settings, drag-and-drop and paging. Every member follows the same
    /// compare, store and notify setter.
    /// </summary>
    public class CALVIVOLanguagePacks : LanguagePackBase
    {
        #region 顶部控件
        /// <summary>
        /// 搜索
        /// </summary>
        private string _search = string.Empty;

        /// <summary>
        /// 获取和设置搜索
        /// </summary>
        public string Search
        {
            get { return _search; }
            set
            {
                // Search is the button or label text. SearchDefaultContent is a separate string
                // for the empty search field, so each needs its own assignment.
                if (_search != value)
                {
                    _search = value;
                    OnPropertyChanged("Search");
                }
            }
        }

        /// <summary>
        /// 搜索区的缺省内容
        /// </summary>
        private string _searchDefaultContent = string.Empty;

        /// <summary>
        /// 获取和设置搜索区的缺省内容
        /// </summary>
        public string SearchDefaultContent
        {
            get { return _searchDefaultContent; }
            set
            {
                if (_searchDefaultContent != value)
                {
                    _searchDefaultContent = value;
                    OnPropertyChanged("SearchDefaultContent");
                }
            }
        }


        /// <summary>
        /// 我的资源
        /// </summary>
        private string _myResources = string.Empty;

        /// <summary>
        /// 获取和设置我的资源
        /// </summary>
        public string MyResources
        {
            get { return _myResources; }
            set
            {
                // Any non-equal string, including null, is stored and announced. No trimming or
                // defaulting is applied.
                if (_myResources != value)
                {
                    _myResources = value;
                    OnPropertyChanged("MyResources");
                }
            }
        }

        /// <summary>
        /// 账号
        /// </summary>
        private string _user = string.Empty;

        /// <summary>
        /// 获取和设置账号
        /// </summary>
        public string User
        {
            get { return _user; }
            set
            {
                if (_user != value)
                {
                    _user = value;
                    OnPropertyChanged("User");
                }
            }
        }

        /// <summary>
        /// 余额
        /// </summary>
        private string _balance = string.Empty;

        /// <summary>
        /// 获取和设置余额
        /// </summary>
        public string Balance
        {
            get { return _balance; }
            set
            {
                // Only label texts are held here. The balance amount itself is not stored in this
                // pack, and its unit is a separate caption in BalanceUnit.
                if (_balance != value)
                {
                    _balance = value;
                    OnPropertyChanged("Balance");
                }
            }
        }

        /// <summary>
        /// 余额单位
        /// </summary>
        private string _balanceUnit = string.Empty;

        /// <summary>
        /// 获取和设置余额单位
        /// </summary>
        public string BalanceUnit
        {
            get { return _balanceUnit; }
            set
            {
                if (_balanceUnit != value)
                {
                    _balanceUnit = value;
                    OnPropertyChanged("BalanceUnit");
                }
            }
        }

        /// <summary>
        /// 充值
        /// </summary>
        private string _charged = string.Empty;

        /// <summary>
        /// 获取和设置充值
        /// </summary>
        public string Charged
        {
            get { return _charged; }
            set
            {
                // Recharge, bill, pay password and password-change captions are independent. A
                // change to one never notifies for another.
                if (_charged != value)
                {
                    _charged = value;
                    OnPropertyChanged("Charged");
                }
            }
        }

        /// <summary>
        /// 账单
        /// </summary>
        private string _bill = string.Empty;

        /// <summary>
        /// 获取和设置账单
        /// </summary>
        public string Bill
        {
            get { return _bill; }
            set
            {
                if (_bill != value)
                {
                    _bill = value;
                    OnPropertyChanged("Bill");
                }
            }
        }

        /// <summary>
        /// 支付密码
        /// </summary>
        private string _payPassword = string.Empty;

        /// <summary>
        /// 获取和设置支付密码
        /// </summary>
        public string PayPassword
        {
            get { return _payPassword; }
            set
            {
                if (_payPassword != value)
                {
                    _payPassword = value;
                    OnPropertyChanged("PayPassword");
                }
            }
        }

        /// <summary>
        /// 修改使用密码
        /// </summary>
        private string _modifyUsePassword = string.Empty;

        /// <summary>
        /// 获取和设置修改使用密码
        /// </summary>
        public string ModifyUsePassword
        {
            get { return _modifyUsePassword; }
            set
            {
                if (_modifyUsePassword != value)
                {
                    // ModifyUsePassword and the later ChangePassword are two separate properties
                    // with separate fields. Updating one does not update the other.
                    _modifyUsePassword = value;
                    OnPropertyChanged("ModifyUsePassword");
                }
            }
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        private string _outLogin = string.Empty;

        /// <summary>
        /// 获取和设置退出登录
        /// </summary>
        public string OutLogin
        {
            get { return _outLogin; }
            set
            {
                // OutLogin is distinct from LoginOut further down. Each has its own field and
                // notification name, so filling one leaves the other empty.
                if (_outLogin != value)
                {
                    _outLogin = value;
                    OnPropertyChanged("OutLogin");
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// 应用
        /// </summary>
        private string _app = string.Empty;

        /// <summary>
        /// 获取和设置应用
        /// </summary>
        public string App
        {
            get { return _app; }
            set
            {
                // App and Video are the two resource-type captions. Each raises its own
                // notification under its own name.
                if (_app != value)
                {
                    _app = value;
                    OnPropertyChanged("App");
                }
            }
        }

        /// <summary>
        /// 视频
        /// </summary>
        private string _video = string.Empty;

        /// <summary>
        /// 获取和设置视频
        /// </summary>
        public string Video
        {
            get { return _video; }
            set
            {
                if (_video != value)
                {
                    _video = value;
                    OnPropertyChanged("Video");
                }
            }
        }

        /// <summary>
        /// 购买
        /// </summary>
        private string _buy = string.Empty;

        /// <summary>
        /// 获取和设置购买
        /// </summary>
        public string Buy
        {
            get { return _buy; }
            set
            {
                if (_buy != value)
                {
                    // Buy and Free are separate price captions, and nothing here picks between
                    // them.
                    _buy = value;
                    OnPropertyChanged("Buy");
                }
            }
        }

        /// <summary>
        /// 免费
        /// </summary>
        private string _free = string.Empty;

        /// <summary>
        /// 获取和设置免费
        /// </summary>
        public string Free
        {
            get { return _free; }
            set
            {
                if (_free != value)
                {
                    _free = value;
                    OnPropertyChanged("Free");
                }
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        private string _download = string.Empty;

        /// <summary>
        /// 获取和设置下载
        /// </summary>
        public string Download
        {
            get { return _download; }
            set
            {
                // The download-state captions that follow (download, downloading, downloaded,
                // failed, finished, paused, stopping, waiting) are each a standalone string. No
                // mapping from a state value to its caption lives in this class.
                if (_download != value)
                {
                    _download = value;
                    OnPropertyChanged("Download");
                }
            }
        }

        /// <summary>
        /// 下载中
        /// </summary>
        private string _downloading = string.Empty;

        /// <summary>
        /// 获取和设置下载中
        /// </summary>
        public string Downloading
        {
            get { return _downloading; }
            set
            {
                if (_downloading != value)
                {
                    _downloading = value;
                    OnPropertyChanged("Downloading");
                }
            }
        }

        /// <summary>
        /// 已下载
        /// </summary>
        private string _downloaded = string.Empty;

        /// <summary>
        /// 获取和设置已下载
        /// </summary>
        public string Downloaded
        {
            get { return _downloaded; }
            set
            {
                if (_downloaded != value)
                {
                    // Example: assigning "Downloaded" when the field already holds "Downloaded"
                    // returns without notifying, while "downloaded" would replace it, because the
                    // comparison is case-sensitive.
                    _downloaded = value;
                    OnPropertyChanged("Downloaded");
                }
            }
        }

        /// <summary>
        /// 下载失败
        /// </summary>
        private string _downloadFailed = string.Empty;

        /// <summary>
        /// 获取和设置下载失败
        /// </summary>
        public string DownloadFailed
        {
            get { return _downloadFailed; }
            set
            {
                if (_downloadFailed != value)
                {
                    _downloadFailed = value;
                    OnPropertyChanged("DownloadFailed");
                }
            }
        }

        /// <summary>
        /// 下载完成
        /// </summary>
        private string _downloadFinished = string.Empty;

        /// <summary>
        /// 获取和设置下载完成
        /// </summary>
        public string DownloadFinished
        {
            get { return _downloadFinished; }
            set
            {
                if (_downloadFinished != value)
                {
                    _downloadFinished = value;
                    OnPropertyChanged("DownloadFinished");
                }
            }
        }

        /// <summary>
        /// 暂停下载
        /// </summary>
        private string _pauseDownload = string.Empty;

        /// <summary>
        /// 获取和设置暂停下载
        /// </summary>
        public string PauseDownload
        {
            get { return _pauseDownload; }
            set
            {
                if (_pauseDownload != value)
                {
                    // PauseDownload and DownloadStopping are separate captions, so showing a
                    // stopping state needs DownloadStopping to be filled even if PauseDownload is.
                    _pauseDownload = value;
                    OnPropertyChanged("PauseDownload");
                }
            }
        }

        /// <summary>
        /// 正在停止
        /// </summary>
        private string _downloadStopping = string.Empty;

        /// <summary>
        /// 获取和设置正在停止
        /// </summary>
        public string DownloadStopping
        {
            get { return _downloadStopping; }
            set
            {
                if (_downloadStopping != value)
                {
                    _downloadStopping = value;
                    OnPropertyChanged("DownloadStopping");
                }
            }
        }

        /// <summary>
        /// 等待下载
        /// </summary>
        private string _waitDownload = string.Empty;

        /// <summary>
        /// 获取和设置等待下载
        /// </summary>
        public string WaitDownload
        {
            get { return _waitDownload; }
            set
            {
                if (_waitDownload != value)
                {
                    _waitDownload = value;
                    OnPropertyChanged("WaitDownload");
                }
            }
        }

        /// <summary>
        /// 安装中
        /// </summary>
        private string _installing = string.Empty;

        /// <summary>
        /// 获取和设置安装中
        /// </summary>
        public string Installing
        {
            get { return _installing; }
            set
            {
                if (_installing != value)
                {
                    // Installing, InstallFinished and InstallFailed form their own state captions,
                    // independent of the download ones above.
                    _installing = value;
                    OnPropertyChanged("Installing");
                }
            }
        }

        /// <summary>
        /// 安装完成
        /// </summary>
        private string _installFinished = string.Empty;

        /// <summary>
        /// 获取和设置安装完成
        /// </summary>
        public string InstallFinished
        {
            get { return _installFinished; }
            set
            {
                if (_installFinished != value)
                {
                    _installFinished = value;
                    OnPropertyChanged("InstallFinished");
                }
            }
        }

        /// <summary>
        /// 安装失败
        /// </summary>
        private string _installFailed = string.Empty;

        /// <summary>
        /// 获取和设置安装失败
        /// </summary>
        public string InstallFailed
        {
            get { return _installFailed; }
            set
            {
                if (_installFailed != value)
                {
                    _installFailed = value;
                    OnPropertyChanged("InstallFailed");
                }
            }
        }

        /// <summary>
        /// 已卸载
        /// </summary>
        private string _deleted = string.Empty;

        /// <summary>
        /// 获取和设置已卸载
        /// </summary>
        public string Deleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    // Stored as given; an empty pack entry leaves the empty string in place, and
                    // no fallback text is substituted.
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }

        /// <summary>
        /// 资源详情页面播放按钮
        /// </summary>
        private string _resourceDetailPlay = string.Empty;

        /// <summary>
        /// 获取和设置资源详情页面播放按钮
        /// </summary>
        public string ResourceDetailPlay
        {
            get { return _resourceDetailPlay; }
            set
            {
                // This play caption belongs to the resource detail page and is independent of the
                // Play property used by the pre-play dialog.
                if (_resourceDetailPlay != value)
                {
                    _resourceDetailPlay = value;
                    OnPropertyChanged("ResourceDetailPlay");
                }
            }
        }

        /// <summary>
        /// 资源详情按钮
        /// </summary>
        private string _resourceDetails = string.Empty;

        /// <summary>
        /// 获取和设置资源详情按钮
        /// </summary>
        public string ResourceDetails
        {
            get { return _resourceDetails; }
            set
            {
                if (_resourceDetails != value)
                {
                    _resourceDetails = value;
                    OnPropertyChanged("ResourceDetails");
                }
            }
        }

        /// <summary>
        /// 资源已需要更新
        /// </summary>
        private string _resourceUpdate = string.Empty;

        /// <summary>
        /// 获取和设置资源更新
        /// </summary>
        public string ResourceUpdate
        {
            get { return _resourceUpdate; }
            set
            {
                // Only the caption text is kept; the pack has no flag saying whether an update
                // exists.
                if (_resourceUpdate != value)
                {
                    _resourceUpdate = value;
                    OnPropertyChanged("ResourceUpdate");
                }
            }
        }

        /// <summary>
        /// 收藏
        /// </summary>
        private string _favorate = string.Empty;

        /// <summary>
        /// 获取和设置收藏
        /// </summary>
        public string Favorate
        {
            get { return _favorate; }
            set
            {
                // The property names Favorate and Favorated are spelled this way in both the
                // property and its notification string, so bindings must use that exact spelling.
                if (_favorate != value)
                {
                    _favorate = value;
                    OnPropertyChanged("Favorate");
                }
            }
        }

        /// <summary>
        /// 已收藏
        /// </summary>
        private string _favorated = string.Empty;

        /// <summary>
        /// 获取和设置已收藏
        /// </summary>
        public string Favorated
        {
            get { return _favorated; }
            set
            {
                if (_favorated != value)
                {
                    _favorated = value;
                    OnPropertyChanged("Favorated");
                }
            }
        }

        /// <summary>
        /// 最近播放
        /// </summary>
        private string _lastPlay = string.Empty;

        /// <summary>
        /// 获取和设置最近播放
        /// </summary>
        public string LastPlay
        {
            get { return _lastPlay; }
            set
            {
                if (_lastPlay != value)
                {
                    _lastPlay = value;
                    OnPropertyChanged("LastPlay");
                }
            }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        private string _fileSize = string.Empty;

        /// <summary>
        /// 获取和设置文件大小
        /// </summary>
        public string FileSize
        {
            get { return _fileSize; }
            set
            {
                // FileSize is a label only. ResourceRemoveWindowFileSize in the delete dialog is a
                // separate caption with its own field.
                if (_fileSize != value)
                {
                    _fileSize = value;
                    OnPropertyChanged("FileSize");
                }
            }
        }

        /// <summary>
        /// 应用支持语言
        /// </summary>
        private string _appLanguage = string.Empty;

        /// <summary>
        /// 获取和设置应用支持语言
        /// </summary>
        public string AppLanguage
        {
            get { return _appLanguage; }
            set
            {
                if (_appLanguage != value)
                {
                    _appLanguage = value;
                    OnPropertyChanged("AppLanguage");
                }
            }
        }

        /// <summary>
        /// 应用可连接硬件
        /// </summary>
        private string _hardware = string.Empty;

        /// <summary>
        /// 获取和设置应用可连接硬件Tag
        /// </summary>
        public string Hardware
        {
            get { return _hardware; }
            set
            {
                // Hardware, AppLanguage and ResourceCategories are labels for detail fields. The
                // values they describe are not held here.
                if (_hardware != value)
                {
                    _hardware = value;
                    OnPropertyChanged("Hardware");
                }
            }
        }

        /// <summary>
        /// 资源分类
        /// </summary>
        private string _resourceCategories = string.Empty;

        /// <summary>
        /// 获取和设置资源分类
        /// </summary>
        public string ResourceCategories
        {
            get { return _resourceCategories; }
            set
            {
                if (_resourceCategories != value)
                {
                    _resourceCategories = value;
                    OnPropertyChanged("ResourceCategories");
                }
            }
        }

        /// <summary>
        /// 资源设置
        /// </summary>
        private string _resourceSetting = string.Empty;

        /// <summary>
        /// 获取和设置资源设置
        /// </summary>
        public string ResourceSetting
        {
            get { return _resourceSetting; }
            set
            {
                if (_resourceSetting != value)
                {
                    _resourceSetting = value;
                    OnPropertyChanged("ResourceSetting");
                }
            }
        }

        /// <summary>
        /// 存储路径
        /// </summary>
        private string _resourcePath = string.Empty;

        /// <summary>
        /// 获取和设置存储路径
        /// </summary>
        public string ResourcePath
        {
            get { return _resourcePath; }
            set
            {
                // ResourcePath and FileName are labels, not actual paths or names; any string is
                // accepted without validation.
                if (_resourcePath != value)
                {
                    _resourcePath = value;
                    OnPropertyChanged("ResourcePath");
                }
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        private string _fileName = string.Empty;

        /// <summary>
        /// 获取和设置文件名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        /// <summary>
        /// 播放格式
        /// </summary>
        private string _playFormat = string.Empty;

        /// <summary>
        /// 获取和设置播放格式
        /// </summary>
        public string PlayFormat
        {
            get { return _playFormat; }
            set
            {
                // PlayFormat is the heading, and Format1 to Format5 are five fixed option
                // captions. They are separate properties, not a list, so a sixth option needs a
                // new property and a new notification name.
                if (_playFormat != value)
                {
                    _playFormat = value;
                    OnPropertyChanged("PlayFormat");
                }
            }
        }

        /// <summary>
        /// 播放格式序号1
        /// </summary>
        private string _format1 = string.Empty;

        /// <summary>
        /// 获取和设置播放格式序号1
        /// </summary>
        public string Format1
        {
            get { return _format1; }
            set
            {
                if (_format1 != value)
                {
                    _format1 = value;
                    OnPropertyChanged("Format1");
                }
            }
        }

        /// <summary>
        /// 播放格式序号2
        /// </summary>
        private string _format2 = string.Empty;

        /// <summary>
        /// 获取和设置播放格式序号2
        /// </summary>
        public string Format2
        {
            get { return _format2; }
            set
            {
                if (_format2 != value)
                {
                    // Each numbered format has its own backing field; assigning Format2 never
                    // affects Format1 or Format3.
                    _format2 = value;
                    OnPropertyChanged("Format2");
                }
            }
        }

        /// <summary>
        /// 播放格式序号3
        /// </summary>
        private string _format3 = string.Empty;

        /// <summary>
        /// 获取和设置播放格式序号3
        /// </summary>
        public string Format3
        {
            get { return _format3; }
            set
            {
                if (_format3 != value)
                {
                    _format3 = value;
                    OnPropertyChanged("Format3");
                }
            }
        }

        /// <summary>
        /// 播放格式序号4
        /// </summary>
        private string _format4 = string.Empty;

        /// <summary>
        /// 获取和设置播放格式序号4
        /// </summary>
        public string Format4
        {
            get { return _format4; }
            set
            {
                if (_format4 != value)
                {
                    _format4 = value;
                    OnPropertyChanged("Format4");
                }
            }
        }

        /// <summary>
        /// 播放格式序号5
        /// </summary>
        private string _format5 = string.Empty;

        /// <summary>
        /// 获取和设置播放格式序号5
        /// </summary>
        public string Format5
        {
            get { return _format5; }
            set
            {
                if (_format5 != value)
                {
                    _format5 = value;
                    OnPropertyChanged("Format5");
                }
            }
        }
        #endregion

        #region
        #region 播放前提示窗口
        /// <summary>
        /// 资源文件或资源ID号不存在
        /// </summary>
        private string _resourceNoExists = string.Empty;
        /// <summary>
        /// 获取和设置资源文件或资源ID号不存在
        /// </summary>
        public string ResourceNoExists
        {
            get { return _resourceNoExists; }
            set
            {
                // Message for a resource file or id that cannot be found, kept apart from the
                // PlayFailed text.
                if (_resourceNoExists != value)
                {
                    _resourceNoExists = value;
                    OnPropertyChanged("ResourceNoExists");
                }
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private string _ok = string.Empty;
        /// <summary>
        /// 获取和设置确认
        /// </summary>
        public string OK
        {
            get { return _ok; }
            set
            {
                // OK and Cancel here belong to the pre-play prompt. The delete dialog has its own
                // ResourceRemoveWindowOK and ResourceRemoveWindowCancel, which must be filled
                // separately.
                if (_ok != value)
                {
                    _ok = value;
                    OnPropertyChanged("OK");
                }
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private string _cancel = string.Empty;
        /// <summary>
        /// 获取和设置取消
        /// </summary>
        public string Cancel
        {
            get { return _cancel; }
            set
            {
                if (_cancel != value)
                {
                    _cancel = value;
                    OnPropertyChanged("Cancel");
                }
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        private string _play = string.Empty;
        /// <summary>
        /// 获取和设置播放
        /// </summary>
        public string Play
        {
            get { return _play; }
            set
            {
                // Play is the prompt's button caption. PlayTip and PlayFailed are separate texts
                // for the prompt body and the failure case.
                if (_play != value)
                {
                    _play = value;
                    OnPropertyChanged("Play");
                }
            }
        }

        /// <summary>
        /// 播放失败
        /// </summary>
        private string _playFailed = string.Empty;
        /// <summary>
        /// 获取和设置播放失败
        /// </summary>
        public string PlayFailed
        {
            get { return _playFailed; }
            set
            {
                if (_playFailed != value)
                {
                    _playFailed = value;
                    OnPropertyChanged("PlayFailed");
                }
            }
        }

        /// <summary>
        /// 播放提示
        /// </summary>
        private string _playTip = string.Empty;
        /// <summary>
        /// 获取和设置播放提示
        /// </summary>
        public string PlayTip
        {
            get { return _playTip; }
            set
            {
                if (_playTip != value)
                {
                    _playTip = value;
                    OnPropertyChanged("PlayTip");
                }
            }
        }
        #endregion

        #region 镜像窗口
        /// <summary>
        /// 开启镜像
        /// </summary>
        private string _openMirror = string.Empty;

        /// <summary>
        /// 获取和设置开启镜像
        /// </summary>
        public string OpenMirror
        {
            get { return _openMirror; }
            set
            {
                // Both the open and close mirror captions are stored. The pack does not track
                // which mirror state applies.
                if (_openMirror != value)
                {
                    _openMirror = value;
                    OnPropertyChanged("OpenMirror");
                }
            }
        }

        /// <summary>
        /// 关闭镜像
        /// </summary>
        private string _closeMirror = string.Empty;

        /// <summary>
        /// 获取和设置关闭镜像
        /// </summary>
        public string CloseMirror
        {
            get { return _closeMirror; }
            set
            {
                if (_closeMirror != value)
                {
                    _closeMirror = value;
                    OnPropertyChanged("CloseMirror");
                }
            }
        }

        /// <summary>
        /// 退出播放
        /// </summary>
        private string _exitPlay = string.Empty;

        /// <summary>
        /// 获取和设置退出播放
        /// </summary>
        public string ExitPlay
        {
            get { return _exitPlay; }
            set
            {
                // Caption for leaving playback, held independently of the mirror captions above.
                if (_exitPlay != value)
                {
                    _exitPlay = value;
                    OnPropertyChanged("ExitPlay");
                }
            }
        }
        #endregion

        #region 删除资源提示窗
        /// <summary>
        /// 删除资源弹出的窗口的标题内容
        /// </summary>
        private string _resourceRemoveWindowTitle = string.Empty;
        /// <summary>
        /// 获取和设置删除资源提示窗标题信息
        /// </summary>
        public string ResourceRemoveWindowTitle
        {
            get { return _resourceRemoveWindowTitle; }
            set
            {
                // The delete-resource dialog uses six captions: title, tip, file-size label,
                // delete tip and its own OK and Cancel. Each must be assigned for the dialog to
                // have text in every slot.
                if (_resourceRemoveWindowTitle != value)
                {
                    _resourceRemoveWindowTitle = value;
                    OnPropertyChanged("ResourceRemoveWindowTitle");
                }
            }
        }

        /// <summary>
        /// 删除资源弹出的窗口的提示语
        /// </summary>
        private string _resourceRemoveWindowTip = string.Empty;
        /// <summary>
        /// 获取和设置删除资源提示窗提示语
        /// </summary>
        public string ResourceRemoveWindowTip
        {
            get { return _resourceRemoveWindowTip; }
            set
            {
                if (_resourceRemoveWindowTip != value)
                {
                    _resourceRemoveWindowTip = value;
                    OnPropertyChanged("ResourceRemoveWindowTip");
                }
            }
        }

        /// <summary>
        /// 资源大小标签
        /// </summary>
        private string _resourceRemoveWindowFileSize = string.Empty;
        /// <summary>
        /// 获取和设置资源大小提示窗提示语
        /// </summary>
        public string ResourceRemoveWindowFileSize
        {
            get { return _resourceRemoveWindowFileSize; }
            set
            {
                if (_resourceRemoveWindowFileSize != value)
                {
                    _resourceRemoveWindowFileSize = value;
                    OnPropertyChanged("ResourceRemoveWindowFileSize");
                }
            }
        }

        /// <summary>
        /// 删除资源弹出的窗口的提示语
        /// </summary>
        private string _resourceRemoveWindowDelTip = string.Empty;
        /// <summary>
        /// 获取和设置删除资源提示窗提示语
        /// </summary>
        public string ResourceRemoveWindowDelTip
        {
            get { return _resourceRemoveWindowDelTip; }
            set
            {
                // ResourceRemoveWindowDelTip and ResourceRemoveWindowTip are different properties
                // with different notification names, even though both hold dialog prompts.
                if (_resourceRemoveWindowDelTip != value)
                {
                    _resourceRemoveWindowDelTip = value;
                    OnPropertyChanged("ResourceRemoveWindowDelTip");
                }
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private string _resourceRemoveWindowOK = string.Empty;
        /// <summary>
        /// 获取和设置确认
        /// </summary>
        public string ResourceRemoveWindowOK
        {
            get { return _resourceRemoveWindowOK; }
            set
            {
                if (_resourceRemoveWindowOK != value)
                {
                    _resourceRemoveWindowOK = value;
                    OnPropertyChanged("ResourceRemoveWindowOK");
                }
            }
        }

        /// <summary>
        /// 删除资源提示窗口取消
        /// </summary>
        private string _resourceRemoveWindowCancel = string.Empty;
        /// <summary>
        /// 获取和设置删除资源提示窗口取消
        /// </summary>
        public string ResourceRemoveWindowCancel
        {
            get { return _resourceRemoveWindowCancel; }
            set
            {
                if (_resourceRemoveWindowCancel != value)
                {
                    _resourceRemoveWindowCancel = value;
                    OnPropertyChanged("ResourceRemoveWindowCancel");
                }
            }
        }
        #endregion
        /// <summary>
        /// 资源App大小不可知的提示语
        /// </summary>
        private string _unknowResourceSize = string.Empty;
        /// <summary>
        /// 获取和设置资源App大小不可知的提示语
        /// </summary>
        public string UnknowResourceSize
        {
            get { return _unknowResourceSize; }
            set
            {
                // Spelled UnknowResourceSize in both the property and its notification string;
                // observers must match that spelling exactly.
                if (_unknowResourceSize != value)
                {
                    _unknowResourceSize = value;
                    OnPropertyChanged("UnknowResourceSize");
                }
            }
        }


        #region 资源详情窗口免费文本窗口的信息
        /// <summary>
        /// 免费的时间显示文本
        /// </summary>
        private string _freeLimitDateTimeText = string.Empty;
        /// <summary>
        /// 获取和设置免费时间文本
        /// </summary>
        public string FreeLimitDateTimeText
        {
            get { return _freeLimitDateTimeText; }
            set
            {
                // The free-limit display is split into three strings: a time text, a count text
                // and a count unit. The count arrives as text, so "3" and "03" differ and each
                // assignment notifies.
                if (_freeLimitDateTimeText != value)
                {
                    _freeLimitDateTimeText = value;
                    OnPropertyChanged("FreeLimitDateTimeText");
                }
            }
        }

        /// <summary>
        /// 免费次数数字文本
        /// </summary>
        private string _freeLimitNumbersText = string.Empty;
        /// <summary>
        /// 免费次数数字文本
        /// </summary>
        public string FreeLimitNumbersText
        {
            get { return _freeLimitNumbersText; }
            set
            {
                if (_freeLimitNumbersText != value)
                {
                    _freeLimitNumbersText = value;
                    OnPropertyChanged("FreeLimitNumbersText");
                }
            }
        }

        /// <summary>
        /// 免费次数数量单位文本
        /// </summary>
        private string _freeLimitNumbersUnit = string.Empty;
        /// <summary>
        /// 免费次数数量单位文本
        /// </summary>
        public string FreeLimitNumbersUnit
        {
            get { return _freeLimitNumbersUnit; }
            set
            {
                // The unit is stored apart from the number, so changing just the unit raises only
                // this notification.
                if (_freeLimitNumbersUnit != value)
                {
                    _freeLimitNumbersUnit = value;
                    OnPropertyChanged("FreeLimitNumbersUnit");
                }
            }
        }
        #endregion

        #region 提示
        /// <summary>
        /// 磁盘空间不足
        /// </summary>
        private string _insufficientDiskSpace = string.Empty;

        /// <summary>
        /// 获取和设置磁盘空间不足
        /// </summary>
        public string InsufficientDiskSpace
        {
            get { return _insufficientDiskSpace; }
            set
            {
                // Text for the insufficient disk space case; the pack performs no disk check
                // itself.
                if (_insufficientDiskSpace != value)
                {
                    _insufficientDiskSpace = value;
                    OnPropertyChanged("InsufficientDiskSpace");
                }
            }
        }

        /// <summary>
        /// 路径不是有效目录
        /// </summary>
        private string _validFilePath = string.Empty;

        /// <summary>
        /// 获取和设置路径不是有效目录
        /// </summary>
        public string ValidFilePath
        {
            get { return _validFilePath; }
            set
            {
                // Despite its name, this property holds message text like every other property
                // here; no path is validated by this setter.
                if (_validFilePath != value)
                {
                    _validFilePath = value;
                    OnPropertyChanged("ValidFilePath");
                }
            }
        }
        #endregion
        #endregion

        #region  我的设置
        /// <summary>
        /// 我的购买
        /// </summary>
        private string _myPurchase = string.Empty;
        /// <summary>
        /// 我的购买
        /// </summary>
        public string MyPurchase
        {
            get { return _myPurchase; }
            set
            {
                // MyPurchase, ChangePassword and LoginOut hold the settings-screen captions,
                // separate from the header texts with similar meanings.
                if (_myPurchase != value)
                {
                    _myPurchase = value;
                    OnPropertyChanged("MyPurchase");
                }
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        private string _changePassword = string.Empty;
        /// <summary>
        /// 修改密码
        /// </summary>
        public string ChangePassword
        {
            get { return _changePassword; }
            set
            {
                if (_changePassword != value)
                {
                    _changePassword = value;
                    OnPropertyChanged("ChangePassword");
                }
            }
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        private string _loginOut = string.Empty;
        /// <summary>
        /// 退出登录
        /// </summary>
        public string LoginOut
        {
            get { return _loginOut; }
            set
            {
                // LoginOut and the header's OutLogin never update each other; each screen's
                // caption must be assigned through its own property.
                if (_loginOut != value)
                {
                    _loginOut = value;
                    OnPropertyChanged("LoginOut");
                }
            }
        }
        #endregion


        #region 窗口拖入资源文件到本地资源窗口的提示语
        /// <summary>
        /// 文件路径验证成功提示
        /// </summary>
        private string _dropResourceTip = string.Empty;
        /// <summary>
        /// 拖入本地资源窗口的资源文件路径验证成功提示
        /// </summary>
        public string DropResourceTip
        {
            get { return _dropResourceTip; }
            set
            {
                // Stored as one finished message, so the pack adds no file name or path to it.
                if (_dropResourceTip != value)
                {
                    _dropResourceTip = value;
                    OnPropertyChanged("DropResourceTip");
                }
            }
        }
        #endregion

        #region 翻页
        /// <summary>
        /// 首页
        /// </summary>
        private string _firstPage = string.Empty;

        /// <summary>
        /// 获取和设置首页
        /// </summary>
        public string FirstPage
        {
            get { return _firstPage; }
            set
            {
                // First, previous, next and last page are four independent captions. The pack
                // holds no page numbers or navigation state.
                if (_firstPage != value)
                {
                    _firstPage = value;
                    OnPropertyChanged("FirstPage");
                }
            }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private string _previousPage = string.Empty;

        /// <summary>
        /// 获取和设置上一页
        /// </summary>
        public string PreviousPage
        {
            get { return _previousPage; }
            set
            {
                if (_previousPage != value)
                {
                    _previousPage = value;
                    OnPropertyChanged("PreviousPage");
                }
            }
        }

        /// <summary>
        /// 下一页
        /// </summary>
        private string _nextPage = string.Empty;

        /// <summary>
        /// 获取和设置下一页
        /// </summary>
        public string NextPage
        {
            get { return _nextPage; }
            set
            {
                if (_nextPage != value)
                {
                    _nextPage = value;
                    OnPropertyChanged("NextPage");
                }
            }
        }

        /// <summary>
        /// 尾页
        /// </summary>
        private string _endPage = string.Empty;

        /// <summary>
        /// 获取和设置尾页
        /// </summary>
        public string EndPage
        {
            get { return _endPage; }
            set
            {
                // Last of the paging captions. Like the rest, it notifies only when the new text
                // differs, so assigning an identical pack again leaves observers quiet.
                if (_endPage != value)
                {
                    _endPage = value;
                    OnPropertyChanged("EndPage");
                }
            }
        }
        #endregion
    }
}
