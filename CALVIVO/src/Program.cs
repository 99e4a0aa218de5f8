/*
 * Starts the application and owns the tray icon. Main runs in a fixed order: saved settings are
 * read first so the language is known, then the language packs are loaded before any window or the
 * tray icon reads their text. Next the WPF App is set to end only on an explicit shutdown, and the
 * tray icon and the service connection are set up. Finally the login window is shown and the
 * dispatcher loop runs. On exit the app logs out, disconnects and disposes of the tray icon.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using CALVIVO.Common;
using CALVIVO.Model;
using CALVIVO.View;
using Application = System.Windows.Application;

namespace CALVIVO
{
    /// <summary>
    /// 程序入口：设置、语言包、托盘、连接服务、登录窗口
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// 托盘图标
        /// </summary>
        private static NotifyIcon notifyIcon;

        /// <summary>
        /// WPF windows and the WinForms tray icon both need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Stored as formatted text rather than a DateTime, so readers of Session get a string.
            Session.AppStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ReadSettings();
            LoadLanguagePacks(Session.Language);

            App app = new App();
            app.InitializeComponent();
            // 主窗口关闭时可隐藏到托盘，程序只在退出时结束
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // This handler uses notifyIcon, which is assigned just below; it runs only at exit, by
            // which time the icon exists. Both Application.Current.Shutdown calls in this document
            // end up here.
            app.Exit += (sender, e) =>
            {
                DataInterface.instance.Logout();
                DataInterface.instance.Disconnect();
                notifyIcon.Dispose();
            };

            CreateNotifyIcon();

            DataInterface.instance.Init();
            DataInterface.instance.ConnectToService();

            // The login window is shown before app.Run so there is a window when the loop starts.
            // Startup passes true, while logging out from MainWindow passes false.
            new LoginWindow(true).Show();
            app.Run();
        }

        /// <summary>
        /// 读取设置页保存的设置
        /// </summary>
        private static void ReadSettings()
        {
            string strLanguage = Configure.ReadConfigData("Language");
            // An empty or missing Language entry keeps whatever Session.Language already holds.
            if (!string.IsNullOrEmpty(strLanguage))
            {
                Session.Language = strLanguage;
            }
            // Each flag keeps its current Session value unless the stored text parses as a
            // boolean.
            Session.IsAutoLogin = ReadBoolean("IsAutoLogin", Session.IsAutoLogin);
            Session.IsMainWindowTopmost = ReadBoolean("IsMainWindowTopmost", Session.IsMainWindowTopmost);
            Session.IsCloseMainWindow = ReadBoolean("IsCloseMainWindow", Session.IsCloseMainWindow);
            Session.IsAutoInstallUpdate = ReadBoolean("IsAutoInstallUpdate", Session.IsAutoInstallUpdate);
            Session.DownloadPath = Configure.ReadConfigData("DownloadPath");
            if (string.IsNullOrEmpty(Session.DownloadPath))
            {
                // Without a saved path, downloads go to a folder under the user's Documents folder
                // (SpecialFolder.Personal).
                Session.DownloadPath = string.Format("{0}\\evdeBex\\Resource", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
        }

        private static bool ReadBoolean(string strKeyName, bool defaultValue)
        {
            bool value;
            // TryParse accepts "True" or "false" in any case, trims surrounding spaces and fails
            // on null, so "yes" or a missing key returns defaultValue.
            return bool.TryParse(Configure.ReadConfigData(strKeyName), out value) ? value : defaultValue;
        }

        /// <summary>
        /// 托盘图标：双击打开窗口，菜单退出
        /// </summary>
        private static void CreateNotifyIcon()
        {
            notifyIcon = new NotifyIcon();
            // The tray uses the executable's own associated icon, so no separate icon resource is
            // needed.
            notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
            notifyIcon.Text = Session.trayLanguagePacks.TrayDescription;
            notifyIcon.ContextMenuStrip = new ContextMenuStrip();
            // Exit must call Shutdown explicitly because ShutdownMode is OnExplicitShutdown;
            // closing windows alone would leave the process running.
            notifyIcon.ContextMenuStrip.Items.Add(Session.trayLanguagePacks.Exit, null, (sender, e) => Application.Current.Shutdown());
            notifyIcon.DoubleClick += (sender, e) =>
            {
                // The login window is preferred only while it is loaded; otherwise the main window
                // is shown, and nothing happens if neither instance exists.
                Window window = LoginWindow.instance != null && LoginWindow.instance.IsLoaded ? (Window)LoginWindow.instance : MainWindow.instance;
                if (window != null)
                {
                    window.Show();
                    window.Activate();
                }
            };
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// 托盘气球提示
        /// </summary>
        public static void ShowBalloonTip(string strMessage)
        {
            // Needs CreateNotifyIcon to have run first, since notifyIcon is null until then; 3000
            // is the timeout in milliseconds.
            notifyIcon.ShowBalloonTip(3000, Session.trayLanguagePacks.BalloonTipTitle, strMessage, ToolTipIcon.Info);
        }

        /// <summary>
        /// 自动检测程序更新（消息Id -1001，结果由更新消息窗口显示）
        /// </summary>
        public static void CheckUpdate()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            List<CheckUpdateMessageDataModel> checkList = new List<CheckUpdateMessageDataModel>();
            checkList.Add(new CheckUpdateMessageDataModel()
            {
                productId = version.Major.ToString(),
                sellersId = version.Minor.ToString(),
                version = string.Format("{0}{1}.{2}.{3}", Properties.Settings.Default.VerPrefixed, version.Major, version.Minor, version.Build)
            });
            DataInterface.instance.CheckUpdate(checkList);
        }
    }
}
