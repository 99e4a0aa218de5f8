/*
 * Loads the current settings into the controls once, at construction. Auto-run comes from the HKCU
 * Run registry key, the other options from Session, the language from the config store and the
 * language list from an XML file. After that, each control's handler writes a change straight
 * back, to Session and Configure, or to the registry for auto-run. The language change also
 * reloads the language packs. Showing or hiding the view slides its content grid in or out through
 * ExpandOrShrink. The back button and the overlay both raise BackButtonMouseLeftDown for the host
 * to handle.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.IO;
using System.Globalization;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// 程序设置界面
    /// </summary>
    public partial class SettingsView : BaseViewUserControl
    {
        public event MouseButtonEventHandler BackButtonMouseLeftDown;
        /// <summary>
        /// Maps stored culture codes to the LanguageType values in the language list, ignoring
        /// case. Both Chinese codes map to themselves, and every listed English regional code maps
        /// to "en". For example, "EN-GB" becomes "en". Codes not in the table are used unchanged.
        /// </summary>
        private readonly Dictionary<string, string> dicLanguageTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
               { "zh-cn","zh-cn"} ,{"zh-tw","zh-tw"},{"en-au","en"} ,{"en-bz","en"} ,{"en-ca","en"} ,{"en-cb","en"} ,
               { "en-ie","en"} ,{"en-jm","en"} ,{"en-nz","en"} ,{"en-ph","en"} ,{"en-za","en"} ,
               { "en-tt","en"} ,{"en-gb","en"} ,{"en-us","en"} ,{"en-zw","en"} ,{"en","en"}
         };
        public SettingsView()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it assigns to the named controls that
            // InitializeComponent creates.
            InitData();
        }


        private void InitData()
        {
            // Reads the HKCU Run entry, and "NoValue" stands in when the entry is absent.
            // OpenSubKey returns null if the Run key itself is missing, and then GetValue throws.
            string autoRun;
            using (RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                autoRun = runKey.GetValue("CALVIVOClient", "NoValue").ToString();
            }
            string assemblyAddress = System.Windows.Forms.Application.ExecutablePath;// 执行文件的地址
            // Checked only when the stored Run value equals this executable's current path,
            // ignoring case. The "NoValue" fallback or a path from another location leaves the box
            // unchecked.
            chkAutoRun.IsChecked = (CultureInfo.InvariantCulture.CompareInfo.Compare(autoRun, assemblyAddress, CompareOptions.IgnoreCase) == 0);

            chkIsAutoLogin.IsChecked = Session.IsAutoLogin;
            chkTopmost.IsChecked = Session.IsMainWindowTopmost;

            if (Session.IsCloseMainWindow)
            {
                rbExit.IsChecked = true;
            }
            else
            {
                rbHideWindow.IsChecked = true;
            }

            if (Session.IsAutoInstallUpdate)
            {
                rbAutoUpdate.IsChecked = true;

            }
            else
            {
                rbRemindMe.IsChecked = true;
            }

            
            this.txtDownloadPath.Text = Session.DownloadPath;

            //语言选择
            string strLanguage = Configure.ReadConfigData("Language");

            if (dicLanguageTypes.ContainsKey(strLanguage))
            {
                strLanguage = dicLanguageTypes[strLanguage];
            }

            // BaseDirectory is joined directly to the relative path, with no separator added in
            // between.
            ObservableCollection<Language> lstLanguage = XMLDocumentHelper.ReadXmlToObject<Language>(string.Format("{0}Language\\LanguageDataSource.xml", AppDomain.CurrentDomain.BaseDirectory));
            cmbLanguage.ItemsSource = lstLanguage;
            // Selects the first language by default, so some entry is chosen even when the
            // configured language matches none in the list.
            cmbLanguage.SelectedIndex = 0;

            // Finds entries whose LanguageType equals the mapped code, ignoring case. If several
            // match, only the first is selected.
            var lstMatchedLanguage= lstLanguage.Where(item => {
                if (CultureInfo.InvariantCulture.CompareInfo.Compare(item.LanguageType, strLanguage, CompareOptions.IgnoreCase) == 0) { return true; }

                return false;
            }).ToList();
                if (lstMatchedLanguage.Count> 0) { cmbLanguage.SelectedItem = lstMatchedLanguage[0]; }

        }

        #region "基类方法重写"

        protected override void SetLanguage()
        {
            this.DataContext = Session.settingsLanguagePacks;
        }

        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {

            if (e.NewValue == Visibility.Visible)
            {
                // The right margin goes from minus the grid width to zero when showing, and the
                // reverse when hiding. For example, with Width 400 the right margin goes from -400
                // to 0 when showing.
                ExpandOrShrink(gdContent, new Thickness(0, 0, -gdContent.Width, 0), new Thickness(0, 0, 0, 0), e.NewValue);

            }
            else
            {
                ExpandOrShrink(gdContent, new Thickness(0, 0, 0, 0), new Thickness(0, 0, -gdContent.Width, 0), e.NewValue);
            }

        }

        #endregion

        #region "事件处理"


        private void Button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The event is raised only when it has a subscriber, and the original sender and
            // arguments are passed on.
            if (this.BackButtonMouseLeftDown != null)
            {
                this.BackButtonMouseLeftDown(sender, e);
            }
        }

        #region "基本设置"

        private void chkAutoRun_Checked(object sender, RoutedEventArgs e)
        {
            // The key is opened writable because SetValue needs write access. The value stores the
            // path of the running executable, which is what InitData compares against.
            using (RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                runKey.SetValue("CALVIVOClient", System.Windows.Forms.Application.ExecutablePath, RegistryValueKind.String); // 在指定项中创建名为 "CALVIVOClient" 字符串值
            }
        }

        private void chkAutoRun_Unchecked(object sender, RoutedEventArgs e)
        {
            using (RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                // Passing false means no exception is thrown if the value is already absent.
                runKey.DeleteValue("CALVIVOClient", false); // 删除指定项中名为 "CALVIVOClient" 的值
            }
        }


        private void chkIsAutoLogin_Checked(object sender, RoutedEventArgs e)
        {
            Configure.WriteConfigData("IsAutoLogin", "true");
            Session.IsAutoLogin = true;
        }

        private void chkIsAutoLogin_Unchecked(object sender, RoutedEventArgs e)
        {
            Configure.WriteConfigData("IsAutoLogin", "false");
            Session.IsAutoLogin = false;
        }


        private void chkTopmost_Checked(object sender, RoutedEventArgs e)
        {
            Session.IsMainWindowTopmost = true;
            Configure.WriteConfigData("IsMainWindowTopmost", "true");
            // The change is applied to the main window at once if one exists. Otherwise it is only
            // stored in Session and the config.
            if (MainWindow.instance != null)
            {
                MainWindow.instance.Topmost = true;
            }

        }

        private void chkTopmost_Unchecked(object sender, RoutedEventArgs e)
        {
            Session.IsMainWindowTopmost = false;
            Configure.WriteConfigData("IsMainWindowTopmost", "false");
            if (MainWindow.instance != null)
            {
                MainWindow.instance.Topmost = false;
            }
        }

        #endregion

        #region "退出选项"


        /// <summary>
        /// The two radio buttons each write their own value on Checked. Unchecked needs no handler,
        /// because checking one button unchecks the other, and that button's Checked handler saves
        /// the choice.
        /// </summary>
        private void rbHideWindow_Checked(object sender, RoutedEventArgs e)
        {
            Session.IsCloseMainWindow = false;
            Configure.WriteConfigData("IsCloseMainWindow", "false");
        }
        private void rbExit_Checked(object sender, RoutedEventArgs e)
        {
            Session.IsCloseMainWindow = true;
            Configure.WriteConfigData("IsCloseMainWindow", "true");
        }


        #endregion

        #region "升级设置"

        private void rbAutoUpdate_Checked(object sender, RoutedEventArgs e)
        {
            Session.IsAutoInstallUpdate = true;
            Configure.WriteConfigData("IsAutoInstallUpdate", "true");
        }
        private void rbRemindMe_Checked(object sender, RoutedEventArgs e)
        {
            Session.IsAutoInstallUpdate = false;
            Configure.WriteConfigData("IsAutoInstallUpdate", "false");
        }

        #endregion

        #region 下载设置

        private void btnChangedPath_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The dialog opens at the current download path.
            dialog.SelectedPath = this.txtDownloadPath.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string errorString = "";
                // If the disk check fails, its message is shown and the path, Session and config
                // all stay unchanged.
                if (!new WebDownloadHelper().CheckDiskCanUse(dialog.SelectedPath, out errorString))
                {
                    MessageBoxCustom.Show(Window.GetWindow(this), errorString, Session.trayLanguagePacks.MessageWindowTitle);
                    return;
                }
                string[] strArr = dialog.SelectedPath.Split('\\');
                // The stored path always ends in a folder named Resource, compared without case.
                // Choosing D:\Games gives D:\Games\Resource, while choosing D:\Games\resource
                // keeps that path as it is.
                if (strArr[strArr.Length-1].ToLower() == "resource")
                {
                    this.txtDownloadPath.Text = dialog.SelectedPath;
                }
                else
                {
                    this.txtDownloadPath.Text = string.Format("{0}\\Resource", dialog.SelectedPath);
                }
                
                // The folder is created before the path is saved, so Session.DownloadPath points
                // at a directory that exists.
                if (!Directory.Exists(this.txtDownloadPath.Text))
                {
                    Directory.CreateDirectory(this.txtDownloadPath.Text);
                }

                Session.DownloadPath = this.txtDownloadPath.Text;
                Configure.WriteConfigData("DownloadPath", this.txtDownloadPath.Text);
            }
        }

        private void btnOpenFolder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Creates the folder if it is missing, so there is something to open.
                // Process.Start then opens the directory through the shell.
                if (!Directory.Exists(this.txtDownloadPath.Text))
                {
                    Directory.CreateDirectory(this.txtDownloadPath.Text);
                }
                // Any exception from creating or opening the folder is caught and ignored, so an
                // unusable path leaves the click with no effect.
                Process.Start(this.txtDownloadPath.Text);
            }
            catch
            {
            }
        }

        #endregion

        #region 语言设置

        private void cmbLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The as cast gives null when nothing is selected, and then no setting is written.
            var selectedLanguage = this.cmbLanguage.SelectedItem as Language;
            if (selectedLanguage != null)
            {
                // The choice is saved to the config first, then the language packs are loaded,
                // then Session.Language is set.
                Configure.WriteConfigData("Language", selectedLanguage.LanguageType);
                Program.LoadLanguagePacks(selectedLanguage.LanguageType);
                Session.Language = selectedLanguage.LanguageType;
            }
        }

        #endregion
        private void bdOverburden_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the overlay does the same as the back button.
            Button_PreviewMouseLeftButtonUp(sender, e);
        }
        #endregion
    }
}
