/*
 * Main window that switches between the store, My Resources and the Devices, Settings and About
 * panels, and also drives the update-message window, the overlay and logout. The store view is
 * hidden while a side panel is open and is restored when that panel closes. Each time the window
 * becomes visible it refreshes the home page and the device list. Closing either hides it to the
 * tray or shuts the app down, depending on Session.IsCloseMainWindow.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// 主窗口：商城、我的资源、设备、设置、关于
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        /// <summary>
        /// Set by the constructor. The tray icon shows this instance whenever the login window is
        /// not loaded.
        /// </summary>
        public static MainWindow instance { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            instance = this;
            // This constructor reads the setting only once, so a later change of the setting is
            // not applied here.
            this.Topmost = Session.IsMainWindowTopmost;

            resourceView.ParentUI = calviVoView;
            aboutView.BackButtonMouseLeftDown += (sender, e) => ShowPanel(aboutView, false);
            devicesView.BackButtonMouseLeftDown += (sender, e) => ShowPanel(devicesView, false);
            settingsView.BackButtonMouseLeftDown += (sender, e) => ShowPanel(settingsView, false);
            // Runs on every show, including after hiding to the tray or after logout and a new
            // login, so the home page and devices are fetched again each time.
            this.IsVisibleChanged += (sender, e) =>
            {
                if (this.IsVisible)
                {
                    DataInterface.instance.GetHomePage();
                    devicesView.GetDevices();
                }
            };
        }

        /// <summary>
        /// 显示更新消息
        /// </summary>
        public void ShowUpdateMessage(UpdateInfoDataModel updateInfo)
        {
            // The first message creates and shows a window owned by this one; later messages reuse
            // it. The next line needs UpgradeMessageWindow.instance to be set by the time Show
            // returns.
            if (UpgradeMessageWindow.instance == null)
            {
                new UpgradeMessageWindow() { Owner = this }.Show();
            }
            UpgradeMessageWindow.instance.AddUpdateMessage(updateInfo);
        }

        /// <summary>
        /// 设置遮罩层（子窗口打开时遮住主窗口）
        /// </summary>
        /// <param name="visibility">遮罩是否可见</param>
        /// <param name="element">与遮罩一同显示或隐藏的元素，可为空</param>
        /// <param name="isTopmost">元素是否置于遮罩之上</param>
        public void SetOverburden(Visibility visibility, UIElement element, bool isTopmost)
        {
            bdOverburden.Visibility = visibility;
            if (element != null)
            {
                element.Visibility = visibility;
                if (isTopmost)
                {
                    // One step above the overlay's z-index keeps the element usable on top of it.
                    // When isTopmost is false, the element's z-index is left unchanged.
                    Panel.SetZIndex(element, Panel.GetZIndex(bdOverburden) + 1);
                }
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The buttons live in the window template, which is available only once the window has
            // loaded. If the template lacks either name, FindName gives null and the following
            // line throws.
            Button btnMinimized = this.Template.FindName("btnMinimized", this) as Button;
            btnMinimized.Click += (obj, eventArgs) => this.WindowState = WindowState.Minimized;
            Button btnClose = this.Template.FindName("btnClose", this) as Button;
            btnClose.Click += (obj, eventArgs) => this.Close();

            // 窗口只加载一次，自动检测更新也只做一次
            Program.CheckUpdate();
        }

        /// <summary>
        /// 关闭时按设置隐藏到托盘或退出程序
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Shutdown raises the Exit handler in Main, which logs out and disconnects. Hiding
            // instead cancels the close, so the window object and instance stay usable from the
            // tray.
            if (Session.IsCloseMainWindow)
            {
                Application.Current.Shutdown();
            }
            else
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void Navigation_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold a NavigationItemType or the cast throws; values with no
            // case do nothing.
            switch ((NavigationItemType)((Button)sender).Tag)
            {
                case NavigationItemType.CALVIVO:
                    resourceView.Visibility = Visibility.Collapsed;
                    calviVoView.Visibility = Visibility.Visible;
                    // Returning to the store collapses My Resources and reloads the home page.
                    DataInterface.instance.GetHomePage();
                    break;
                case NavigationItemType.MyDevices:
                    devicesView.GetDevices();
                    ShowPanel(devicesView, true);
                    break;
                case NavigationItemType.MySetting:
                    ShowPanel(settingsView, true);
                    break;
                case NavigationItemType.About:
                    ShowPanel(aboutView, true);
                    break;
            }
        }

        /// <summary>
        /// 打开或关闭设备、设置、关于面板
        /// </summary>
        private void ShowPanel(BaseViewUserControl panel, bool isShow)
        {
            // 商城的网页浏览器总显示在其它元素之上，面板打开时先隐藏商城
            if (isShow && calviVoView.Visibility == Visibility.Visible)
            {
                // Hidden rather than Collapsed marks that a panel hid the store, so closing the
                // panel restores it only in that case. A store collapsed by My Resources stays
                // collapsed.
                calviVoView.Visibility = Visibility.Hidden;
            }
            else if (!isShow && calviVoView.Visibility == Visibility.Hidden)
            {
                calviVoView.Visibility = Visibility.Visible;
            }
            panel.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnMyResources_Click(object sender, RoutedEventArgs e)
        {
            // Collapsing the store, not hiding it, keeps ShowPanel from bringing it back when a
            // side panel later closes.
            calviVoView.Visibility = Visibility.Collapsed;
            resourceView.RefreshData();
            resourceView.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 退出登录，回到登录窗口
        /// </summary>
        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            DataInterface.instance.Logout();
            Session.LoginUserInfo = null;
            if (UpgradeMessageWindow.instance != null)
            {
                UpgradeMessageWindow.instance.ResetInstance();
            }
            // The cached user is cleared before the new login window is shown.
            LoginWindow loginWindow = new LoginWindow(false);
            loginWindow.ClearUserCache();
            loginWindow.Show();
            // Hiding rather than closing keeps MainWindow_Closing from running, so the app neither
            // shuts down nor goes to the tray path.
            this.Hide();
        }
    }
}
