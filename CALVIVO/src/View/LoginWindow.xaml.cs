/*
 * Drives the login screen: on load it reads a cached user, encrypted for the current Windows user,
 * fills the name and, for auto-login, the password, and may log in at once. A login first checks
 * that the evdeBexServer process is running and tries to start it through a batch file if it is
 * not. It then hands the user to DataInterface and starts a one-second timer. LoginResult ends the
 * wait: success writes the cache, stores the user in Session and opens the main window, while
 * error codes set Uid codes on the tip controls. The static instance, the cache file and the timer
 * are shared across these steps.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.Diagnostics;
using CALVIVO.Model;
using CALVIVO.Common;
using System.IO;
using System.Security.Cryptography;
using System.Threading;


namespace CALVIVO.View
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : BaseWindow
    {
        //托盘消息
        private const int TrayMessage = 1025;

        /// <summary>
        /// Every constructor call sets this to the window being built, so it holds the most
        /// recently created LoginWindow.
        /// </summary>
        public static LoginWindow instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled from the cache by LoadCacheData and ClearUserCache, or built fresh from the text
        /// boxes by the login button; it is null when no readable cache exists.
        /// </summary>
        public UserInfoDataModel UserInfo { get; private set; }

        /// <summary>
        /// A WinForms timer raises Tick on the thread that created it, here the UI thread, so its
        /// handler can touch controls and open windows directly. Only the bool constructor sets its
        /// interval, counter and handler.
        /// </summary>
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Stays true when the parameterless constructor is used; the bool constructor overrides it
        /// before Window_Loaded passes it to LoadCacheData.
        /// </summary>
        private bool IsAutoLogin = true;

        public LoginWindow()
        {
            InitializeComponent();

            instance = this;

            // Uses the same topmost flag that Session keeps for the main window.
            instance.Topmost = Session.IsMainWindowTopmost;

            // Bindings without an explicit source resolve against the login language pack, so the
            // labels follow the chosen language.
            this.DataContext = Session.loginLanguagePacks;

            // Registers this window as CustomWaiting's owner before Login sets any waiting state.
            CustomWaiting.owner = this;
        }

        /// <summary>
        /// 初始化登录窗口方法
        /// </summary>
        /// <param name="IsAutoLogin">是否自动登录</param>
        public LoginWindow(bool IsAutoLogin)
            : this()
        {
            // Tag holds the number of elapsed ticks as a boxed int, which Timer_Tick reads and
            // increments; 1000 ms makes each tick one second.
            timer.Tag = 0;
            timer.Interval = 1000;
            timer.Tick +=new EventHandler(Timer_Tick);

            this.IsAutoLogin = IsAutoLogin;
        }

        /// <summary>
        /// 加载界面UI界面的相关个人信息
        /// </summary>
        /// <param name="IsAutoLogin">是否自动登录</param>
        private void LoadCacheData(bool IsAutoLogin)
        {
            // The cached name always goes into the form; the password does so only for auto-login.
            // Example: a cache with name "a", password "p" and userId "7", plus both auto-login
            // flags true, fills both fields and starts Login immediately.
            UserInfo = LoadUserInfo();
            if (UserInfo != null)
            {
                txtUserName.Text = UserInfo.userName;
                txtUserName.Focus();
                if (IsAutoLogin)
                {
                    txtPassword.Password = UserInfo.password;
                    txtPassword.Focus();
                }
                // Hides the password placeholder whenever the cache holds a password, even when
                // the password box was left empty because auto-login is off.
                if (!string.IsNullOrEmpty(UserInfo.password))
                {
                    txt.Visibility = Visibility.Hidden;
                }

                // All three conditions are needed: an empty userId, as ClearUserCache leaves it,
                // keeps the saved name and password but stops the automatic login.
                if (IsAutoLogin && Session.IsAutoLogin && !string.IsNullOrEmpty(UserInfo.userId))
                {
                    Login(UserInfo);
                }
            }
        }

        /// <summary>
        /// 加载缓存文件里的用户信息
        /// </summary>
        private UserInfoDataModel LoadUserInfo()
        {
            UserInfoDataModel userInfo = null;
            // Plain concatenation, so CachePath must end with a path separator; for example
            // "C:\cache\" gives "C:\cache\cachedata". WriteUserInfoToCache builds the same path.
            string filePath = string.Format("{0}cachedata", Session.CachePath);
            if (File.Exists(filePath))
            {
                // A file that cannot be read, decrypted for this Windows user (an old unencrypted
                // or damaged one) or deserialized counts as no cache: userInfo stays null.
                try
                {
                    // Unprotect with no entropy and CurrentUser scope mirrors Protect in
                    // WriteUserInfoToCache; a file written under another Windows account fails
                    // here and falls into the catch.
                    using (MemoryStream memoryStream = new MemoryStream(ProtectedData.Unprotect(File.ReadAllBytes(filePath), null, DataProtectionScope.CurrentUser)))
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // The binder refuses any type outside its allowed set by throwing, and the
                        // catch turns that into a null result.
                        binFormat.Binder = new UserInfoBinder();
                        // The "as" cast yields null if the root object is some other allowed type,
                        // so the caller sees the same null as for a missing file.
                        userInfo = binFormat.Deserialize(memoryStream) as UserInfoDataModel;//反序列化
                    }
                }
                catch (Exception)
                {
                }
            }

            return userInfo;
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userInfo"></param>
        private void Login(UserInfoDataModel userInfo)
        {
            // A null user is ignored without touching the mask or the timer.
            if (userInfo == null)
            {
                return;
            }

            // The backend is detected only by process name. When none is running, the user is
            // told, a start is attempted, and the method returns without logging in, so the user
            // has to try again once the service is up.
            Process[] localByName = Process.GetProcessesByName("evdeBexServer");
            if (localByName.Length == 0)
            {
                //如果服务未打开,则提示用户服务未开启
                MessageBoxCustom.Show(this, Session.trayLanguagePacks.ServiceStartFailed, Session.trayLanguagePacks.MessageWindowTitle);
                //开启服务
                if (Process.GetProcessesByName("evdeBexServer").Length == 0)
                {
                    // The process list is read again after the message box closes, so a service
                    // that came up meanwhile is not launched a second time.
                    StartService();
                }

                return;
            }
            //等待服务开启
            bdMask.Visibility = Visibility.Visible;
            // The mask and the waiting state stay on until LoginResult resets them or Timer_Tick
            // closes the window.
            CustomWaiting.Current = WaitingStatu.Wating;
            LoadUserInfo();
            // No result is read from this call; the window waits for LoginResult or the timer.
            DataInterface.instance.Login(userInfo);
            // LoginResult stops the timer; without an answer it opens the main window after 10 s.
            timer.Start();
        }

        /// <summary>
        /// 登录成功动作,关闭当前窗口
        /// </summary>
        private void LoginSuccess()
        {
            // An existing MainWindow is shown again instead of creating a second one; either way
            // this window closes afterwards.
            if (MainWindow.instance == null)
            {
                MainWindow main = new MainWindow();
                main.Show();
            }
            else
            {
                MainWindow.instance.Show();
            }

            this.Close();
        }

        /// <summary>
        /// 写入登陆名以及密码到缓存路径
        /// </summary>
        private void WriteUserInfoToCache(UserInfoDataModel userInfo)
        {
            // Creating the folder first lets the FileStream below open a file in a cache folder
            // that does not exist yet.
            if (!Directory.Exists(Session.CachePath))
            {
                Directory.CreateDirectory(Session.CachePath);
            }

            string filePath = string.Format("{0}cachedata", Session.CachePath);
            // A null user removes the cache file, which is what ClearUserCache causes when no
            // readable cache was found.
            if (userInfo != null)
            {
                // OpenOrCreate (Create fails on the hidden file) does not truncate, so the length is
                // set to the new content; old trailing bytes would spoil decryption.
                using (FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    MemoryStream memoryStream = new MemoryStream();
                    binFormat.Serialize(memoryStream, userInfo);//序列化对象
                    // The user, password included, is stored encrypted for the current Windows user.
                    byte[] data = ProtectedData.Protect(memoryStream.ToArray(), null, DataProtectionScope.CurrentUser);
                    fileStream.Write(data, 0, data.Length);
                    fileStream.SetLength(data.Length);
                    fileStream.Close();
                    // SetAttributes replaces every attribute of the file with Hidden alone.
                    File.SetAttributes(string.Format("{0}cachedata", Session.CachePath), FileAttributes.Hidden);
                }
            }
            else if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        private void StartService()
        {
            // Climbs from the application folder to a sibling folder. For a base directory ending
            // in a backslash, the segments are reversed and the first three are dropped: the
            // trailing empty one and two folder names. Example: "C:\App\bin\Release\" splits into
            // "C:", "App", "bin", "Release", ""; after reversing, indexes 3 and 4 are "App" and
            // "C:", which rebuild as "C:\App" and give "C:\App\evdeBexCore\StartServer.bat".
            string[] dir = AppDomain.CurrentDomain.BaseDirectory.Split('\\');
            string directory = "";
            if (dir.Length > 2)
            {
                Array.Reverse(dir);
                for (int i = 3; i < dir.Length; i++)
                {
                    string d = "";
                    // The separator goes before every segment except the last one in reversed
                    // order, the root, so the path gets no leading backslash.
                    if (i != (dir.Length - 1))
                    {
                        d = "\\";
                    }
                    directory = directory.Insert(0, string.Format("{0}{1}", d, dir[i]));
                }
            }
            // With fewer than three segments the directory stays empty, and the path becomes
            // "\evdeBexCore\StartServer.bat".
            string path = string.Format("{0}\\evdeBexCore\\StartServer.bat", directory);

            ProcessStartInfo proc = new ProcessStartInfo();
            proc.FileName = path;
            // The batch file starts without a window, and Process.Start returns without waiting,
            // so reaching the next line only means it was launched.
            proc.UseShellExecute = false;
            proc.CreateNoWindow = true;

            try
            {
                Process.Start(proc);
            }
            catch (Exception e)
            {
                // A failed start is only logged, with its message and the path tried; Login has
                // already returned, so nothing is retried.
                Log.WriteOperationLog(e.Message, e);
                Log.WriteOperationLog(path);
            }
        }

        /// <summary>
        /// 窗口的可见性发生变化时发生
        /// </summary>
        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            base.OnVisibilityChanged(sender, e);
            if (e.NewValue == Visibility.Visible)
            {
                // Application.Current.MainWindow points at the login screen whenever it becomes
                // visible again.
                Application.Current.MainWindow = this;
            }
        }

        //接受托盘消息,显示气球提示栏
        protected IntPtr WndProc(IntPtr hwnd, int m, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Hooked in Window_Loaded, and only the tray message is acted on. Returning zero with
            // handled left false lets every message, including this one, continue to normal
            // processing.
            if (m == TrayMessage)
            {
                //托盘消息通知
                Program.ShowBalloonTip(Session.trayLanguagePacks.BalloonTipMessage);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        ///服务器反馈的登录结果
        /// </summary>
        public void LoginResult(UserInfoDataModel userInfo)
        {
            // Stopping first keeps Timer_Tick from opening the main window after a real answer has
            // arrived.
            timer.Stop();
            CustomWaiting.Current = WaitingStatu.Default;
            bdMask.Visibility = Visibility.Hidden;

            // A null result only removes the mask; the window stays open with no error tip.
            if (userInfo != null)
            {
                // An empty resCode also counts as success, while a null resCode matches none of
                // the codes and ends in the "30" branch.
                if (userInfo.resCode == "0" || userInfo.resCode == "")//登陆成功
                {
                    // Only successful logins rewrite the cache, so the userId returned here is
                    // what allows the next automatic login.
                    WriteUserInfoToCache(userInfo);

                    Session.LoginUserInfo = userInfo;

                    LoginSuccess();
                }
                else if (userInfo.resCode == "-90")
                {
                    //密码错误
                    txtPasswordErrorTip.Uid = "20";
                }
                else if (userInfo.resCode == "-97")
                {
                    //用户不存在
                    txtAccountErrorTip.Uid = "10";
                }
                else
                {
                    // Any other code, for example "-1", is shown on the account tip as "30".
                    txtAccountErrorTip.Uid = "30";
                }
            }

        }

        /// <summary>
        /// 清除用户Id缓存,以免下次自动登录
        /// </summary>
        public void ClearUserCache()
        {
            // Reads the cache back, clears only userId and rewrites it, so the name and password
            // still fill the form but auto-login stops. With no readable cache, the null write
            // deletes the file.
            UserInfo = LoadUserInfo();
            if (UserInfo != null)
            {
                UserInfo.userId = string.Empty;
            }

            WriteUserInfoToCache(UserInfo);
        }

        /// <summary>
        /// 登录等待时间,超过10s自行打开主界面
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Tag counts the seconds so far. Example: ticks read 0 through 10 and store 1 through
            // 11; the twelfth tick reads 11, opens the main window and stops the timer, so this
            // fallback fires about 12 s after Start.
            int seconds = Convert.ToInt32(timer.Tag);
            if (seconds > 10)
            {
                LoginSuccess();

                timer.Stop();
            }

            timer.Tag = seconds + 1;
        }

        //==================================================================================以下Control事件==================================================================================


        //窗体加载完成时事件
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Becomes the main window before LoadCacheData runs, since that call may start a login
            // at once.
            Application.Current.MainWindow = this;

            //加载保存的用户名以及密码信息
            LoadCacheData(IsAutoLogin);

            // Focus ends on the name box even when LoadCacheData moved it to the password box.
            txtUserName.Focus();

            if (this.Template != null)
            {
                // The minimise and close buttons live in the window template, so they are looked
                // up by name and wired here; if either one is absent it is simply skipped.
                Button btnMinimized = this.Template.FindName("btnMinimized", this) as Button;
                if (btnMinimized != null)
                {
                    btnMinimized.Click += (object obj, RoutedEventArgs eventArgs) =>
                    {
                        this.WindowState = WindowState.Minimized;
                    };
                }
                Button btnClose = this.Template.FindName("btnClose", this) as Button;
                if (btnClose != null)
                {
                    btnClose.Click += (object obj, RoutedEventArgs eventArgs) =>
                    {
                        // The mask dims the form while the exit prompt is open, and answering No
                        // removes it again.
                        bdMask.Visibility = Visibility.Visible;

                        if (MessageBoxCustom.Show(this, Session.trayLanguagePacks.ExitAlert, Session.trayLanguagePacks.MessageWindowTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            // Yes ends the whole process at once with exit code -1, without
                            // closing the windows first.
                            Environment.Exit(-1);
                        }
                        bdMask.Visibility = Visibility.Hidden;
                    };
                }
            }

            // The handle exists once the window has loaded; the hook lets WndProc see raw window
            // messages such as the tray message.
            IntPtr intPtr = new WindowInteropHelper(this).Handle;
            if (intPtr != IntPtr.Zero)
            {
                HwndSource.FromHwnd(intPtr).AddHook(new HwndSourceHook(WndProc));
            }

            this.IsCanMove = true;
        }

        private void txtUserName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAccountErrorTip.Uid = "";

            // The localized user-name label doubles as placeholder text: focus removes it, and the
            // caret is placed at the end of any real text.
            if (txtUserName.Text == Session.loginLanguagePacks.UserName)
            {
                txtUserName.Text = "";
            }
            txtUserName.Select(txtUserName.Text.Length, 0);
            txtUserName.Foreground = (SolidColorBrush)Application.Current.Resources["Color_White"];
        }

        private void txtUserName_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty box gets the placeholder back in the grey brush; the login handler treats
            // that text as an empty name.
            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                txtUserName.Text = Session.loginLanguagePacks.UserName;
                txtUserName.Foreground = (SolidColorBrush)Application.Current.Resources["Color_4D4D4D"];
            }
        }

        private void txt_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // txt is the placeholder over the password box; clicking it hides it and passes focus
            // to the box beneath.
            txt.Visibility = Visibility.Hidden;
            txtPassword.Focus();
        }

        private void txtPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            // The placeholder comes back only when no password was typed.
            if (string.IsNullOrEmpty(txtPassword.Password))
            {
                txt.Visibility = Visibility.Visible;
            }
        }

        private void txtPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPasswordErrorTip.Uid = "";

            txt.Visibility = Visibility.Hidden;
        }

        private void btnLogin_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            txtAccountErrorTip.Uid = "";
            txtPasswordErrorTip.Uid = "";

            // Both an empty box and the placeholder text count as no user name and set account tip
            // "11".
            if (string.IsNullOrEmpty(txtUserName.Text) || txtUserName.Text == Session.loginLanguagePacks.UserName)
            {
                txtAccountErrorTip.Uid = "11";
                return;
            }

            // The length must be 6 to 12 inclusive: 5 or 13 characters set password tip "21", and
            // no request is sent.
            if (txtPassword.Password.Length < 6 || txtPassword.Password.Length > 12)
            {
                txtPasswordErrorTip.Uid = "21";
                return;
            }

            // The fresh model carries only a name and a password, with no userId; the model that
            // LoginResult receives is the one that gets cached.
            UserInfo = new UserInfoDataModel();
            UserInfo.userName = txtUserName.Text;
            UserInfo.password = txtPassword.Password;

            Login(UserInfo);
        }

        private void btnRegister_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the registration page through Process.Start, which hands the address to the
            // shell's default handler.
            Process.Start("http://www.content-portal.example/register/toBeforeReg");
        }

        private void lblForget_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the password-recovery page the same way.
            Process.Start("http://www.content-portal.example/findPwd/beforeFind");
        }

        private void loginWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e != null)
            {
                // Enter anywhere in the window runs the login button's checks; passing nulls works
                // because that handler never reads its arguments.
                if (e.Key == Key.Return)
                {
                    btnLogin_PreviewMouseLeftButtonDown(null, null);
                }
            }
        }

        /// <summary>
        /// 只允许反序列化用户信息相关的类型
        /// </summary>
        private sealed class UserInfoBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType uses the names stored in the stream. A type it cannot find, or one
                // outside the model's assembly, the primitives, string, DateTime and decimal, is
                // refused. For example, a string[] member is refused because it is neither
                // primitive nor in that assembly.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type != null && (type.Assembly == typeof(UserInfoDataModel).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal)))
                {
                    return type;
                }

                // The exception aborts Deserialize; LoadUserInfo catches it and treats the cache
                // as absent.
                throw new System.Runtime.Serialization.SerializationException(string.Format("Unexpected type {0}", typeName));
            }
        }
    }
}
