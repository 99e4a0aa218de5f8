/*
 * Shows the about panel with the running version and drives a program update through states kept
 * as strings in the check-update button's Uid, with a percentage or version text in its Tag. A
 * click checks for updates, opens the update dialog, or pauses or resumes the download, depending
 * on that state. SetCheckUpdate and StartDownload let other windows feed in a found update and
 * start it. DownloadUpdateFile runs a WebDownloadHelper on a background thread and forwards each
 * of its download and unzip events to this control's own events. After unzipping, it launches the
 * extracted file and ends the process.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;
using Application = System.Windows.Application;

namespace CALVIVO.View
{
    /// <summary>
    /// AboutView.xaml 的交互逻辑
    /// </summary>
    public partial class AboutView : BaseViewUserControl
    {
        /// <summary>
        /// Set by each constructor call, so it refers to the most recently created view; other
        /// windows reach this panel through it.
        /// </summary>
        public static AboutView instance { get; private set; }
        /// <summary>
        /// Helper of the current download, replaced on every DownloadUpdateFile call and kept so a
        /// click in state "3" can stop it; null until the first download starts.
        /// </summary>
        WebDownloadHelper webDownload = null;
        public AboutView()
        {
            InitializeComponent();
            instance = this;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="updateInfo">更新信息</param>
        private void DownloadUpdateFile(UpdateInfoDataModel updateInfo)
        {
            // A null update does nothing, leaving Uid as the caller already set it.
            if (updateInfo != null)
            {
                webDownload = new WebDownloadHelper();
                // Each forwarded event runs in its own try with an empty catch, so an exception
                // thrown by a subscriber is dropped and the button update after it still runs.
                webDownload.DownloadProgressChanged += (sender, e) =>
                    {
                        try
                        {
                            if (DownloadProgressChanged != null)
                            {
                                DownloadProgressChanged(sender, e);
                            }
                        }
                        catch
                        {
                        }
                        // Percent is shown only while the state is "3", so progress reported after
                        // a pause click moved the state to "4" does not overwrite the Tag.
                        if (btnCheckUpdate.Uid == "3")
                        {
                            btnCheckUpdate.Tag = string.Format("{0}%", e.Progress);
                        }

                    };

                webDownload.DownloadFailed += (sender, e) =>
                {
                    try
                    {
                        if (DownloadFailed != null)
                        {
                            DownloadFailed(sender, e);
                        }
                        // State "5" marks the failure; the thread below returns it to "0" after
                        // two seconds so the user can check again.
                        btnCheckUpdate.Uid = "5";
                        btnCheckUpdate.Tag = "";
                        // The wait runs on its own thread so the UI thread is not blocked, and the
                        // reset goes through the Dispatcher because the button may only be changed
                        // from the thread that owns it.
                        Thread resetThread = new Thread(() =>
                        {
                            Thread.Sleep(2000);
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Reset only if the state is still "5", so a state set by another
                                // click during the two seconds is kept.
                                if (btnCheckUpdate.Uid == "5")
                                {
                                    btnCheckUpdate.Uid = "0";
                                }
                            }));
                        });
                        resetThread.Start();
                    }
                    catch
                    {
                    }
                };

                webDownload.DownloadCompleted += (sender, e) =>
                 {
                     try
                     {
                         if (DownloadCompleted != null)
                         {
                             DownloadCompleted(sender, e);
                         }
                     }
                     catch
                     {
                     }
                 };

                webDownload.UnZipProgressChanged += (sender, e) =>
                 {
                     try
                     {
                         if (UnZipProgressChanged != null)
                         {
                             UnZipProgressChanged(sender, e);
                         }
                         // State "6" shows the unzip percent, e.g. Tag "40%" for an UnZipProgress
                         // of 40.
                         btnCheckUpdate.Uid = "6";
                         btnCheckUpdate.Tag = string.Format("{0}%", e.UnZipProgress);
                     }
                     catch
                     {
                     }
                 };

                webDownload.UnZipFailed += (sender, e) =>
                 {
                     try
                     {
                         if (UnZipFailed != null)
                         {
                             UnZipFailed(sender, e);
                         }
                     }
                     catch
                     {
                     }
                 };

                webDownload.UnZipCompleted += (sender, e) =>
                 {
                     try
                     {
                         if (UnZipCompleted != null)
                         {
                             UnZipCompleted(sender, e);
                         }
                     }
                     catch
                     {
                     }
                     btnCheckUpdate.Uid = "0";
                     btnCheckUpdate.Tag = "";
                     // The launch target is the unzip folder itself, or its first extracted file
                     // when any exist, formed as folder plus a backslash plus Files[0].
                     string updateFilePath = e.UnZipFilesDirectory;
                     if (e.Files.Count > 0)
                     {
                         updateFilePath = string.Format("{0}\\{1}",updateFilePath,e.Files[0]);
                     }
                     try
                     {
                         // Process.Start opens the target through the shell; on success,
                         // subscribers get ClientInstallCompleted and the process exits with code
                         // -1, so nothing after this runs.
                         System.Diagnostics.Process.Start(updateFilePath);
                         if (ClientInstallCompleted != null)
                         {
                             ClientInstallCompleted();
                         }
                         System.Environment.Exit(-1);
                     }
                     catch (Exception ex)
                     {
                         // If launching fails the app stays open, logs the error and shows the
                         // UpdateStatusSix text; the button is already back in state "0".
                         Log.WriteOperationLog(ex.Message, ex);
                         MessageBoxCustom.Show(Window.GetWindow(this), Session.aboutLanguagePacks.UpdateStatusSix, Session.trayLanguagePacks.MessageWindowTitle);
                     }
                 };

                string strDownloadUrl = updateInfo.url;
                // The download goes to a folder named Update appended to the application base
                // directory.
                string strUpdateFilePath = string.Format("{0}Update", AppDomain.CurrentDomain.BaseDirectory);
                // The download runs on a background STA thread, so the UI stays responsive and the
                // thread does not keep the process alive on exit.
                Thread backgroundThread = new Thread(() =>
                 {
                     webDownload.DownloadFileToWebUrl(strDownloadUrl, strUpdateFilePath, true);
                 });
                backgroundThread.IsBackground = true;
                backgroundThread.SetApartmentState(ApartmentState.STA);
                backgroundThread.Start();
            }
        }

        public event MouseButtonEventHandler BackButtonMouseLeftDown;
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event DownloadFailedEventHandler DownloadFailed;
        public event DownloadCompletedEventHandler DownloadCompleted;
        public event UnZipProgressChangedEventHandler UnZipProgressChanged;
        public event UnZipFailedEventHandler UnZipFailed;
        public event UnZipCompletedEventHandler UnZipCompleted;
        /// <summary>
        /// Parameterless handler type for ClientInstallCompleted, which is raised just before the
        /// process exits after launching the update.
        /// </summary>
        public delegate void ClientInstallCompleteEventHandle();
        /// <summary>
        /// 发布安装程序完成的事件
        /// </summary>
        public event ClientInstallCompleteEventHandle ClientInstallCompleted;


        protected override void SetLanguage()
        {
            // The about language pack is the binding source for the panel's localized texts.
            this.DataContext = Session.aboutLanguagePacks;
        }

        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (e.NewValue == Visibility.Visible)
            {
                System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
                txtVerPrefixed.Text = CALVIVO.Properties.Settings.Default.VerPrefixed;
                txtVersion.Text = string.Format("{0}.{1}.{2}",
                    info.FileMajorPart,
                    info.FileMinorPart,
                    info.FileBuildPart);

                // When shown, the right margin goes from minus the content width to zero; when
                // hidden, it goes the reverse way. ExpandOrShrink also gets the new visibility.
                ExpandOrShrink(gdContent, new Thickness(0, 0, -gdContent.Width, 0), new Thickness(0, 0, 0, 0), e.NewValue);
            }
            else
            {
                ExpandOrShrink(gdContent, new Thickness(0, 0, 0, 0), new Thickness(0, 0, -gdContent.Width, 0), e.NewValue);
            }
        }


        /// <summary>
        /// Stores the found update in Session.ProgramUpdateInfo, which StartDownload and the click
        /// handler read later. A non-null update moves to state "2" and shows its version in the
        /// Tag when one is given; null returns to "0".
        /// </summary>
        public void SetCheckUpdate(UpdateInfoDataModel updateInfo)
        {
            Session.ProgramUpdateInfo = updateInfo;
            if (updateInfo != null)
            {
                this.btnCheckUpdate.Uid = "2";
                if (!string.IsNullOrEmpty(updateInfo.version))
                {
                    this.btnCheckUpdate.Tag = updateInfo.version;
                }
            }
            else
            {
                btnCheckUpdate.Uid = "0";
            }
        }

        /// <summary>
        /// Starts only from state "2", so calls while idle, checking or downloading do nothing; the
        /// download uses the update stored by SetCheckUpdate.
        /// </summary>
        public void StartDownload()
        {
            if (this.btnCheckUpdate.Uid == "2")
            {
                this.btnCheckUpdate.Uid = "3";
                this.btnCheckUpdate.Tag = "";
                DownloadUpdateFile(Session.ProgramUpdateInfo);
            }
        }

        #region 事件

        private void btnCheckUpdate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // States "1", "5" and "6" have no case, so clicks during a check, after a failure or
            // while unzipping are ignored.
            switch (btnCheckUpdate.Uid)
            {
                case "0":
                    // Moves to "1" during the check, then passes the assembly's major and minor
                    // version numbers and the shown prefix plus version text as the local version.
                    btnCheckUpdate.Uid = "1";
                    string strChildCode = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
                    string strParentCode = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                    string localVersion = this.txtVerPrefixed.Text + this.txtVersion.Text;
                    DataInterface.instance.CheckUpdate(strParentCode, strChildCode, localVersion,false);
                    break;
                case "2":
                    UpdateInfoChildWindow updateInfoChildWindow = new UpdateInfoChildWindow(Session.ProgramUpdateInfo) { Owner = Window.GetWindow(this) };
                    bool? dialogResult = updateInfoChildWindow.ShowDialog();
                    // ShowDialog returns null or false when the dialog is closed without
                    // accepting; only true starts the download.
                    if (dialogResult.HasValue && dialogResult.Value)
                    {
                        StartDownload();
                    }
                    break;
                case "3":
                    if (webDownload != null)
                    {
                        // Pausing stops the current helper and moves to "4"; Tag is cleared so no
                        // stale percent stays visible.
                        webDownload.StopDownload();
                    }
                    this.btnCheckUpdate.Uid = "4";
                    this.btnCheckUpdate.Tag = "";
                    break;
                case "4":
                    // Resuming calls DownloadUpdateFile directly because StartDownload only starts
                    // from state "2"; a new helper replaces the stopped one.
                    this.btnCheckUpdate.Uid = "3";
                    DownloadUpdateFile(Session.ProgramUpdateInfo);
                    break;
            }
        }

        private void txtAppWebSite_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the site text shown in the panel through the shell.
            System.Diagnostics.Process.Start(txtAppWebSite.Text);
        }

        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (BackButtonMouseLeftDown != null)
            {
                BackButtonMouseLeftDown(sender, e);
            }
        }

        private void bdOverburden_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the overlay acts the same as the back button.
            Button_PreviewMouseLeftButtonDown(sender, e);
        }

        private void txtManual_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.product.example/redirect?source=Manual_zh");
        }

        private void txtFAQ_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.product.example/redirect?source=FAQ_zh");
        }
        #endregion

    }
}
