namespace CALVIVO.Model
{
    /// <summary>
    /// Localized texts for the about and download-settings screens. Every setter raises
    /// PropertyChanged only when the value actually changes, so bindings refresh once per real
    /// edit.
    /// </summary>
    public class AboutLanguagePacks : LanguagePackBase
    {
        private string productNameText;
        /// <summary>
        /// 产品title
        /// </summary>
        public string ProductNameText
        {
            get { return productNameText; }
            set
            {
                // Skipping equal values avoids redundant change events when a language pack is
                // applied again with the same text.
                if (productNameText != value)
                {
                    productNameText = value;
                    // The event name must match the property name exactly, or bound controls will
                    // not refresh.
                    OnPropertyChanged("ProductNameText");
                }
            }
        }

        private string productVersionText;
        /// <summary>
        /// 产品版本号
        /// </summary>
        public string ProductVersionText
        {
            get { return productVersionText; }
            set
            {
                if (productVersionText != value)
                {
                    productVersionText = value;
                    OnPropertyChanged("ProductVersionText");
                }
            }
        }

        private string companyNamePartOne;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyNamePartOne
        {
            get { return companyNamePartOne; }
            set
            {
                if (companyNamePartOne != value)
                {
                    companyNamePartOne = value;
                    OnPropertyChanged("CompanyNamePartOne");
                }
            }
        }

        private string companyNamePartTwo;
        /// <summary>
        /// 公司名称（第二部分）
        /// </summary>
        public string CompanyNamePartTwo
        {
            get { return companyNamePartTwo; }
            set
            {
                if (companyNamePartTwo != value)
                {
                    companyNamePartTwo = value;
                    OnPropertyChanged("CompanyNamePartTwo");
                }
            }
        }

        private string webSiteButtonText;
        /// <summary>
        /// 访问官方网站按钮
        /// </summary>
        public string WebSiteButtonText
        {
            get { return webSiteButtonText; }
            set
            {
                if (webSiteButtonText != value)
                {
                    webSiteButtonText = value;
                    OnPropertyChanged("WebSiteButtonText");
                }
            }
        }

        private string checkUpdate;
        /// <summary>
        /// 检查更新
        /// </summary>
        public string CheckUpdate
        {
            get { return checkUpdate; }
            set
            {
                if (checkUpdate != value)
                {
                    checkUpdate = value;
                    OnPropertyChanged("CheckUpdate");
                }
            }
        }

        private string checkingUpdate;
        /// <summary>
        /// 正在检查更新
        /// </summary>
        public string CheckingUpdate
        {
            get { return checkingUpdate; }
            set
            {
                if (checkingUpdate != value)
                {
                    checkingUpdate = value;
                    OnPropertyChanged("CheckingUpdate");
                }
            }
        }

        private string updateButtonText;
        /// <summary>
        /// 立即更新按钮
        /// </summary>
        public string UpdateButtonText
        {
            get { return updateButtonText; }
            set
            {
                if (updateButtonText != value)
                {
                    updateButtonText = value;
                    OnPropertyChanged("UpdateButtonText");
                }
            }
        }

        private string downloadingUpdateFile;
        /// <summary>
        /// 正在下载更新内容
        /// </summary>
        public string DownloadingUpdateFile
        {
            get { return downloadingUpdateFile; }
            set
            {
                if (downloadingUpdateFile != value)
                {
                    downloadingUpdateFile = value;
                    OnPropertyChanged("DownloadingUpdateFile");
                }
            }
        }

        private string update;
        /// <summary>
        /// 更新
        /// </summary>
        public string Update
        {
            get { return update; }
            set
            {
                if (update != value)
                {
                    update = value;
                    OnPropertyChanged("Update");
                }
            }
        }

        private string checkUpdateFailed;
        /// <summary>
        /// 检查更新失败
        /// </summary>
        public string CheckUpdateFailed
        {
            get { return checkUpdateFailed; }
            set
            {
                if (checkUpdateFailed != value)
                {
                    checkUpdateFailed = value;
                    OnPropertyChanged("CheckUpdateFailed");
                }
            }
        }

        private string manualButtonText;
        /// <summary>
        /// 使用手册按钮
        /// </summary>
        public string ManualButtonText
        {
            get { return manualButtonText; }
            set
            {
                if (manualButtonText != value)
                {
                    manualButtonText = value;
                    OnPropertyChanged("ManualButtonText");
                }
            }
        }

        private string versionText;
        /// <summary>
        /// 当前版本
        /// </summary>
        public string VersionText
        {
            get { return versionText; }
            set
            {
                if (versionText != value)
                {
                    versionText = value;
                    OnPropertyChanged("VersionText");
                }
            }
        }

        private string languageText;
        /// <summary>
        /// 语言
        /// </summary>
        public string LanguageText
        {
            get { return languageText; }
            set
            {
                if (languageText != value)
                {
                    languageText = value;
                    OnPropertyChanged("LanguageText");
                }
            }
        }

        /// <summary>
        /// The title of the download-path section shares this pack with the about texts, so both
        /// screens switch language together.
        /// </summary>
        private string settingDownloadPathTitle;
        /// <summary>
        /// 设置下载共享存储路径
        /// </summary>
        public string SettingDownloadPathTitle
        {
            get { return settingDownloadPathTitle; }
            set
            {
                if (settingDownloadPathTitle != value)
                {
                    settingDownloadPathTitle = value;
                    OnPropertyChanged("SettingDownloadPathTitle");
                }
            }
        }

        private string webResourceDownloadPathText;
        /// <summary>
        /// 共享资源下载存储路径
        /// </summary>
        public string WebResourceDownloadPathText
        {
            get { return webResourceDownloadPathText; }
            set
            {
                if (webResourceDownloadPathText != value)
                {
                    webResourceDownloadPathText = value;
                    OnPropertyChanged("WebResourceDownloadPathText");
                }
            }

        
        }

        private string cacheDownloadPathText;
        /// <summary>
        /// 缓存存储路径
        /// </summary>
        public string CacheDownloadPathText
        {
            get { return cacheDownloadPathText; }
            set
            {
                if (cacheDownloadPathText != value)
                {
                    cacheDownloadPathText = value;
                    OnPropertyChanged("CacheDownloadPathText");
                }
            }
             
        
        }
         

        private string downloadSettingText;
        /// <summary>
        /// 设置
        /// </summary>
        public string DownloadSettingText
        {
            get { return downloadSettingText; }
            set
            {
                if (downloadSettingText != value)
                {
                    downloadSettingText = value;
                    OnPropertyChanged("DownloadSettingText");
                }
            }
        }

        /// <summary>
        /// Text shown when a chosen download path fails validation. It has no summary, but it
        /// follows the same notify-on-change rule as the others.
        /// </summary>
        private string downloadPathError;

        public string DownloadPathError
        {
            get { return downloadPathError; }
            set {
                if (downloadPathError != value)
                {
                    downloadPathError = value;
                    // The string literal must stay in step with the property name if the property
                    // is renamed.
                    OnPropertyChanged("DownloadPathError");
                }
            }
        }
        



    
        /// <summary>
        /// 程序更新标题
        /// </summary>
        private string _appUpdateTitle = string.Empty;

        public string AppUpdateTitle
        {
            get { return _appUpdateTitle; }
            set
            {
                if (_appUpdateTitle != value)
                {
                    _appUpdateTitle = value;
                    OnPropertyChanged("AppUpdateTitle");
                }
            }
        }

        /// <summary>
        /// 有强制更新时取消更新的提示
        /// </summary>
        private string _updateMessage = string.Empty;

        public string UpdateMessage
        {
            get { return _updateMessage; }
            set
            {
                if (_updateMessage != value)
                {
                    _updateMessage = value;
                    OnPropertyChanged("UpdateMessage");
                }
            }
        }

        /// <summary>
        /// 正在下载
        /// </summary>
        private string _updateStatusOne = string.Empty;

        public string UpdateStatusOne
        {
            get { return _updateStatusOne; }
            set
            {
                if (_updateStatusOne != value)
                {
                    _updateStatusOne = value;
                    OnPropertyChanged("UpdateStatusOne");
                }
            }
        }

        /// <summary>
        /// 下载失败
        /// </summary>
        private string _updateStatusTwo = string.Empty;

        public string UpdateStatusTwo
        {
            get { return _updateStatusTwo; }
            set
            {
                if (_updateStatusTwo != value)
                {
                    _updateStatusTwo = value;
                    OnPropertyChanged("UpdateStatusTwo");
                }
            }
        }

        /// <summary>
        /// 正在解压
        /// </summary>
        private string _updateStatusThree = string.Empty;

        public string UpdateStatusThree
        {
            get { return _updateStatusThree; }
            set
            {
                if (_updateStatusThree != value)
                {
                    _updateStatusThree = value;
                    OnPropertyChanged("UpdateStatusThree");
                }
            }
        }

        /// <summary>
        /// 解压失败
        /// </summary>
        private string _updateStatusFour = string.Empty;

        public string UpdateStatusFour
        {
            get { return _updateStatusFour; }
            set
            {
                if (_updateStatusFour != value)
                {
                    _updateStatusFour = value;
                    OnPropertyChanged("UpdateStatusFour");
                }
            }
        }

        /// <summary>
        /// 解压完成
        /// </summary>
        private string _updateStatusFive = string.Empty;

        public string UpdateStatusFive
        {
            get { return _updateStatusFive; }
            set
            {
                if (_updateStatusFive != value)
                {
                    _updateStatusFive = value;
                    OnPropertyChanged("UpdateStatusFive");
                }
            }
        }

        /// <summary>
        /// 安装失败
        /// </summary>
        private string _updateStatusSix = string.Empty;

        public string UpdateStatusSix
        {
            get { return _updateStatusSix; }
            set
            {
                if (_updateStatusSix != value)
                {
                    _updateStatusSix = value;
                    OnPropertyChanged("UpdateStatusSix");
                }
            }
        }
    }
}
