/*
 * Holds the display strings for the about, update and download-path screens, one property per
 * piece of text. Every property follows the same pattern. Its private field has no initializer, so
 * it starts null. Its setter stores a new value and then calls the base class's OnPropertyChanged
 * with the property's own name. Assigning a value equal to the current one, by string value
 * comparison, does nothing, and no property reads or changes another.
 */
namespace CALVIVO.Model
{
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
                // Strings compare by value, so assigning an equal string built elsewhere raises no
                // notification.
                if (productNameText != value)
                {
                    // The field is written before notifying, so a handler that reads
                    // ProductNameText during the event already sees the new text.
                    productNameText = value;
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
                // A first assignment of "" still notifies, because the field starts null and null
                // differs from the empty string.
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
                // The comparison is case-sensitive: changing only the letter case of the text
                // counts as a change and notifies.
                if (companyNamePartOne != value)
                {
                    companyNamePartOne = value;
                    // The string passed here must stay identical to the property name, or anything
                    // keyed on that name will not see the change.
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
                // Assigning null after a value also notifies, and the getter then returns null.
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
                // As with the other texts, an unchanged assignment costs only the comparison and
                // sends nothing.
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
                // Kept separate from CheckingUpdate; setting one of the two never touches the
                // other.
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
                // Independent of CheckUpdate and CheckUpdateFailed; each of the three is set and
                // announced on its own.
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
                // Notifies under "UpdateButtonText" only; Update has its own field and name.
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
                // A repeat assignment of the same progress text does not trigger another
                // notification.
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
                // The property is named Update and notifies under exactly that name.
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
                // Starts null like the others, so it reads as null until a language pack assigns
                // it.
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
                // Whatever text is assigned, empty included, is stored as given; nothing is
                // trimmed or checked.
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
                // Holds only a text; nothing in this class fills it from the running program.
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
                // Stored and announced like the other strings, with no link to any stored language
                // setting.
                if (languageText != value)
                {
                    languageText = value;
                    OnPropertyChanged("LanguageText");
                }
            }
        }

        private string settingDownloadPathTitle;
        /// <summary>
        /// 设置下载共享存储路径
        /// </summary>
        public string SettingDownloadPathTitle
        {
            get { return settingDownloadPathTitle; }
            set
            {
                // Separate from WebResourceDownloadPathText and CacheDownloadPathText, which each
                // keep their own text.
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
                // A change here raises only "WebResourceDownloadPathText"; the title and cache
                // texts stay as they were.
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
                // Follows the same change check, so rebinding the same cache-path label raises
                // nothing.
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
                // Notifies with its own name after the field is updated, matching the order used
                // throughout this class.
                if (downloadSettingText != value)
                {
                    downloadSettingText = value;
                    OnPropertyChanged("DownloadSettingText");
                }
            }
        }

        /// <summary>
        /// Text shown when a chosen download path fails validation.
        /// </summary>
        private string downloadPathError;

        public string DownloadPathError
        {
            get { return downloadPathError; }
            set {
                // The setter opens on the same line as set, but it keeps the same
                // check-store-notify order as the others.
                if (downloadPathError != value)
                {
                    downloadPathError = value;
                    OnPropertyChanged("DownloadPathError");
                }
            }
        }
        



        private string appUpdateTitle;
        /// <summary>
        /// 程序更新标题
        /// </summary>
        public string AppUpdateTitle
        {
            get { return appUpdateTitle; }
            set
            {
                // Assigning null when the field is already null does nothing, since the two
                // compare equal.
                if (appUpdateTitle != value)
                {
                    appUpdateTitle = value;
                    OnPropertyChanged("AppUpdateTitle");
                }
            }
        }

        private string updateMessage;
        /// <summary>
        /// 有强制更新时取消更新的提示
        /// </summary>
        public string UpdateMessage
        {
            get { return updateMessage; }
            set
            {
                // Stored as plain text; this class does not decide when the message is shown.
                if (updateMessage != value)
                {
                    updateMessage = value;
                    OnPropertyChanged("UpdateMessage");
                }
            }
        }

        private string updateStatusOne;
        /// <summary>
        /// 正在下载
        /// </summary>
        public string UpdateStatusOne
        {
            get { return updateStatusOne; }
            set
            {
                // Each of the six status texts has its own field; the numbering in the names is
                // not enforced as an order here.
                if (updateStatusOne != value)
                {
                    updateStatusOne = value;
                    OnPropertyChanged("UpdateStatusOne");
                }
            }
        }

        private string updateStatusTwo;
        /// <summary>
        /// 下载失败
        /// </summary>
        public string UpdateStatusTwo
        {
            get { return updateStatusTwo; }
            set
            {
                // Changing this text leaves UpdateStatusOne and the later statuses untouched.
                if (updateStatusTwo != value)
                {
                    updateStatusTwo = value;
                    OnPropertyChanged("UpdateStatusTwo");
                }
            }
        }

        private string updateStatusThree;
        /// <summary>
        /// 正在解压
        /// </summary>
        public string UpdateStatusThree
        {
            get { return updateStatusThree; }
            set
            {
                // Announced only under "UpdateStatusThree", so a watcher of another status sees
                // nothing.
                if (updateStatusThree != value)
                {
                    updateStatusThree = value;
                    OnPropertyChanged("UpdateStatusThree");
                }
            }
        }

        private string updateStatusFour;
        /// <summary>
        /// 解压失败
        /// </summary>
        public string UpdateStatusFour
        {
            get { return updateStatusFour; }
            set
            {
                // Value comparison again: re-assigning the same failure text sends no event.
                if (updateStatusFour != value)
                {
                    updateStatusFour = value;
                    OnPropertyChanged("UpdateStatusFour");
                }
            }
        }

        private string updateStatusFive;
        /// <summary>
        /// 解压完成
        /// </summary>
        public string UpdateStatusFive
        {
            get { return updateStatusFive; }
            set
            {
                // Like the other statuses, it starts null until a language pack sets it.
                if (updateStatusFive != value)
                {
                    updateStatusFive = value;
                    OnPropertyChanged("UpdateStatusFive");
                }
            }
        }

        private string updateStatusSix;
        /// <summary>
        /// 安装失败
        /// </summary>
        public string UpdateStatusSix
        {
            get { return updateStatusSix; }
            set
            {
                // The last status text, with no different handling from the five before it.
                if (updateStatusSix != value)
                {
                    updateStatusSix = value;
                    OnPropertyChanged("UpdateStatusSix");
                }
            }
        }

        private string faqButtonText;
        /// <summary>
        /// 常见问题
        /// </summary>
        public string FAQButtonText
        {
            get { return faqButtonText; }
            set
            {
                // The notified name keeps the property's upper-case FAQ, not the field's
                // lower-case spelling.
                if (faqButtonText != value)
                {
                    faqButtonText = value;
                    OnPropertyChanged("FAQButtonText");
                }
            }
        }

        private string showDetails;
        /// <summary>
        /// 显示更新说明
        /// </summary>
        public string ShowDetails
        {
            get { return showDetails; }
            set
            {
                // Separate from HideDetails; showing one text does not change the other.
                if (showDetails != value)
                {
                    showDetails = value;
                    OnPropertyChanged("ShowDetails");
                }
            }
        }

        private string hideDetails;
        /// <summary>
        /// 隐藏更新说明
        /// </summary>
        public string HideDetails
        {
            get { return hideDetails; }
            set
            {
                // Completes the show and hide pair; like every setter here, it notifies only on a
                // real change.
                if (hideDetails != value)
                {
                    hideDetails = value;
                    OnPropertyChanged("HideDetails");
                }
            }
        }
    }
}
