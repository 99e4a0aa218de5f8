/*
 * Shows one resource card (image, name, description, status button) and drives that resource's
 * download and install. Binding a model through DataValue fills the card and may resume an
 * unfinished install. Every status change goes through the ResourceStatu setter, which raises
 * DownloadStatusChanged and maps the status onto the button's Uid and the overlay visibility.
 * Clicks on the status button read that Uid back to choose stop, restart or reinstall. The events
 * of a private WebDownloadHelper drive the rest: progress updates, saving the model through
 * DataInterface.AddLocalResource, and moving the card from the downloading view to the
 * install-finished view. Videos are finished as soon as the download completes, while apps are
 * finished only after the unzip completes and autoRun.json has been read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;
using System.Threading;
using LitJson;
using System.IO;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceItem.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceItem : ResourceItemBase
    {
        #region 外部事件
        /// <summary>
        /// Each of these is re-raised from the matching webDownloadHelper handler below, after that
        /// handler sets e.Identity to DataValue.resId so listeners can tell which card raised it.
        /// </summary>
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event DownloadFailedEventHandler DownloadFailed;
        public event UnZipProgressChangedEventHandler UnZipProgressChanged;
        public event UnZipFailedEventHandler UnZipFailed;
        public event UnZipCompletedEventHandler UnZipCompleted;

        /// <summary>
        /// Raised only from the ResourceStatu setter, and only when the status actually changes.
        /// </summary>
        public delegate void DownloadStatusChangedEventHandler(object sender, DownloadStatusChangedEventArgs e);
        public event DownloadStatusChangedEventHandler DownloadStatusChanged;
        #endregion

        #region 变量


        /// <summary>
        /// The change callback DataValueBinding runs on every assignment, so setting DataValue is
        /// what fills the card's visuals.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register(
            "DataValue", typeof(ResourceDataModel), typeof(ResourceItem), new PropertyMetadata(new ResourceDataModel(), DataValueBinding));

        /// <summary>
        /// Holds the latest download worker; each Download call replaces it.
        /// </summary>
        Thread threadDownload;

        /// <summary>
        /// Written only through the ResourceStatu property, so that each change passes through the
        /// setter's notification and UI mapping.
        /// </summary>
        ResourceStatu _resourceStatus;
        /// <summary>
        /// 资源状态
        /// </summary>
        public ResourceStatu ResourceStatu
        {
            get
            {
                return _resourceStatus;
            }
            set
            {
                // Assigning the current value is a no-op: no event is raised and no visuals
                // change. This is why several callers repeat the inequality check, and why
                // DataValueBinding sets bdPlayAndUpdate itself.
                if (_resourceStatus != value)
                {
                    _resourceStatus = value;

                    //事件通知，请求成功后添加到 Downloading 界面
                    if (DownloadStatusChanged != null)
                    {
                        // Raised before the visuals are updated. It reads DataValue.resId, so
                        // DataValue must be set before any status is assigned.
                        DownloadStatusChanged(this, new DownloadStatusChangedEventArgs(value) { Identity = DataValue.resId });
                    }

                    #region 修改状态
                    // Every status except InstallFinished shows the button and the mask. Statuses
                    // with no case below, such as DownloadFinished or Delete, keep the previous
                    // Uid.
                    if (value != ResourceStatu.InstallFinished)
                    {
                        this.btnResourceStatu.Visibility = System.Windows.Visibility.Visible;
                        this.bdMask.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.bdMask.Visibility = System.Windows.Visibility.Hidden;
                    }
                    // Uid codes "1" to "6" are read back by
                    // btnResourceStatu_PreviewMouseLeftButtonDown. For example, DownloadFailed
                    // stores "5", and a click then calls StartDownload.
                    switch (value)
                    {
                        case ResourceStatu.Downloading:
                            this.btnResourceStatu.Uid = "1";
                            break;
                        case ResourceStatu.DownloadStopped:
                            this.btnResourceStatu.Uid = "2";
                            break;
                        case ResourceStatu.Installing:
                            this.btnResourceStatu.Uid = "3";
                            break;
                        case ResourceStatu.DownloadWaiting:
                            this.btnResourceStatu.Uid = "4";
                            break;
                        case ResourceStatu.DownloadFailed:
                            this.btnResourceStatu.Uid = "5";
                            break;
                        case ResourceStatu.InstallFailed:
                            this.btnResourceStatu.Uid = "6";
                            break;
                        case ResourceStatu.InstallFinished:
                            this.btnResourceStatu.Visibility = System.Windows.Visibility.Hidden;
                            // An isUpdate of exactly "1" shows the play-and-update button; any
                            // other string, null included, hides it.
                            if(DataValue.isUpdate == "1")
                            {
                                bdPlayAndUpdate.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                bdPlayAndUpdate.Visibility = System.Windows.Visibility.Hidden;
                            }
                            bdPlay.Visibility = System.Windows.Visibility.Visible;
                            break;
                    }
                    #endregion
                }
            }
        }
		#endregion
		
        #region 属性

        /// <summary>
        /// 绑定的数据模型
        /// </summary>
        public ResourceDataModel DataValue
        {
            get { return (ResourceDataModel)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }

        /// <summary>
        /// Runs on the UI thread whenever DataValue changes. If picUrl names an existing local file
        /// it is used as is. Otherwise the path is rebuilt under the cache folder, so resId "42"
        /// with a picUrl ending in ".png" becomes {CachePath}\42\42.png.
        /// </summary>
        private static void DataValueBinding(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResourceItem resourceItem = d as ResourceItem;
            if (resourceItem != null && resourceItem.DataValue != null)
            {
                string strLocalPicUrl = "";
                //优先考虑直接读取 resourceItem.DataValue.picUrl 下载图片后保存时使用原始名称尽可能保证重复利用
                if (File.Exists(resourceItem.DataValue.picUrl))
                {
                    strLocalPicUrl = resourceItem.DataValue.picUrl;
                }
                else//本地已保存的资源，通过资源ID拼接图片路径
                {
                    strLocalPicUrl = string.Format("{0}\\{1}\\{1}{2}", Session.CachePath, resourceItem.DataValue.resId, Path.GetExtension(resourceItem.DataValue.picUrl));
                }
                resourceItem.bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(strLocalPicUrl, true);
                resourceItem.txtResourceName.Text = resourceItem.DataValue.name;
                resourceItem.txtResourceName.ToolTip = resourceItem.DataValue.name;
                resourceItem.txtDescription.Text = resourceItem.DataValue.description;
                resourceItem.txtDescriptionTooltip.Text = resourceItem.DataValue.description;
                // Pushes the model's status through the setter so Uid and visibility follow it. If
                // it equals the current status, nothing is raised.
                resourceItem.ResourceStatu = resourceItem.DataValue.ResourceStatus;

                // Installing or DownloadFinished means an unzip had not finished. StartInstall
                // restarts it from DataValue.downloadUrl, which WebDownloadHelper_UnZipStart
                // records as the archive path.
                if (resourceItem.DataValue.ResourceStatus == ResourceStatu.InstallFinished)
                {
                    resourceItem.bdPlay.Visibility = Visibility.Visible;
                }
                else if (resourceItem.DataValue.ResourceStatus == ResourceStatu.Installing
                    || resourceItem.DataValue.ResourceStatus == ResourceStatu.DownloadFinished)
                {
                    resourceItem.StartInstall();
                }

                // Applied here for every status, because the setter only touches bdPlayAndUpdate
                // on a real change to InstallFinished.
                if (resourceItem.DataValue.isUpdate == "1")
                {
                    resourceItem.bdPlayAndUpdate.Visibility = Visibility.Visible;
                }
                else
                {
                    resourceItem.bdPlayAndUpdate.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        /// <summary>
        /// One helper per card, so stopping a download here stops only this card's transfer.
        /// </summary>
        private WebDownloadHelper webDownloadHelper = new WebDownloadHelper();

        public ResourceItem()
        {
            InitializeComponent();
            // All helper events are wired once for the card's lifetime. The handlers below are the
            // only path by which download and unzip results reach the card.
            webDownloadHelper.DownloadProgressChanged += WebDownloadHelper_DownloadProgressChanged;
            webDownloadHelper.DownloadFailed += WebDownloadHelper_DownloadFailed;
            webDownloadHelper.DownloadCompleted += WebDownloadHelper_DownloadCompleted;
            webDownloadHelper.DownloadGetFileInfo += WebDownloadHelper_DownloadGetFileInfo;
            webDownloadHelper.DownloadStopped += WebDownloadHelper_DownloadStopped;
            webDownloadHelper.UnZipStart += WebDownloadHelper_UnZipStart;
            webDownloadHelper.UnZipProgressChanged += WebDownloadHelper_UnZipProgressChanged;
            webDownloadHelper.UnZipCompleted += WebDownloadHelper_UnZipCompleted;
            webDownloadHelper.UnZipFailed += WebDownloadHelper_UnZipFailed;
        }

        #region 语言包
        /// <summary>
        /// 设置语言包
        /// </summary>
        protected override void SetLanguage()
        {
            // XAML bindings resolve against the language pack, so model fields are written to the
            // controls in code instead.
            this.DataContext = Session.CALVIVOLanguagePacks;
        }         
        #endregion

        #region 资源下载根据状态操作

        /// <summary>
        /// 开始下载
        /// </summary>
        public void StartDownload()
        {
            // Ignored while already downloading, so repeated clicks do not register the card twice
            // or request a second URL.
            if (ResourceStatu != ResourceStatu.Downloading)
            {
                this.ResourceStatu = ResourceStatu.Downloading;
                //正在下载界面显示正在下载资源
                ResourceView_Downloading.instance.AddResourceItem(this.DataValue.resId,this);
                if (ResourceStatu != ResourceStatu.DownloadWaiting)
                {
                    // Asks DataInterface for the URL of DataValue. Download is the method here
                    // that takes a URL and starts the transfer.
                    DataInterface.instance.GetResourceDownloadUrl(DataValue, true);
                }
            }
        }

        /// <summary>
        /// Non-empty parameters replace DataValue.parameters. An empty string or null keeps the old
        /// value, which a completed video download later maps to a format name.
        /// </summary>
        public void Download(string downloadUrl,string parameters)
        {
            if(!string.IsNullOrEmpty(parameters))
            {
                DataValue.parameters = parameters;
            }

            // Default target folder is DownloadPath\resId, one folder per resource.
            string strDownloadFilePath = string.Format("{0}\\{1}", Session.DownloadPath, DataValue.resId);
            string strTip = "";
            //磁盘空间不可用
            if (!webDownloadHelper.CheckDiskCanUse(strDownloadFilePath, out strTip))
            {
                MessageBoxCustom.Show(Window.GetWindow(this), strTip, Session.trayLanguagePacks.MessageWindowTitle);
                // Calling the file-info handler first saves the model record (status string
                // DownloadStopped) and sets Downloading. The failure report and the DownloadFailed
                // status then follow, so the card ends up failed and the setter fires for both
                // changes.
                this.WebDownloadHelper_DownloadGetFileInfo(null, null);
                ResourceView_Downloading.instance.DownloadFailedResource(DataValue.resId);
                this.ResourceStatu = ResourceStatu.DownloadFailed;
                return;
            }

            // If downloadUrl already names an existing file from an earlier run, its folder is
            // reused instead of the default.
            if (File.Exists(DataValue.downloadUrl))
            {
                strDownloadFilePath = Path.GetDirectoryName(DataValue.downloadUrl);
            }

            // Values are copied into locals because the worker thread must not read the DataValue
            // dependency property, which WPF allows only on the owning thread. needInstall is true
            // only for apps.
            var needInstall = DataValue.ResourceType == ResourceType.App;
            var strResourceId = DataValue.resId;
            // IsBackground is not set, so this is a foreground thread and keeps the process alive
            // until the transfer returns.
            threadDownload = new Thread((obj) =>
            {
                webDownloadHelper.DownloadFileToWebUrl(downloadUrl, strDownloadFilePath, needInstall, strResourceId, true);
            });
            threadDownload.Start();
        }

        /// <summary>
        /// 停止下载
        /// </summary>
        public void StopDownload()
        {
            if (webDownloadHelper != null && ResourceStatu != ResourceStatu.DownloadStopped)
            {
                // "-1" matches no case in the status-button click handler, so clicks do nothing
                // while the stop is in progress.
                this.btnResourceStatu.Uid = "-1";

                // The status changes to DownloadStopped only after about one second, and on the UI
                // thread through Dispatcher.Invoke. Until then the card keeps its previous status.
                Thread threadStop = new Thread(new ThreadStart(() =>
                {
                    Thread.Sleep(1000);
                    this.Dispatcher.Invoke(new Action(() => 
                    {
                        ResourceStatu = ResourceStatu.DownloadStopped;
                    }));
                }));
                threadStop.Start();

                // The helper is told to stop and the card is removed from the downloading view at
                // once, without waiting for the delayed status change.
                webDownloadHelper.StopDownload();
                //正在下载界面移除资源
                ResourceView_Downloading.instance.StopDownloadResource(DataValue.resId);
            }
        }

        /// <summary>
        /// Treats DataValue.downloadUrl as the archive and extracts it into the same folder.
        /// </summary>
        public void StartInstall()
        {
            if(DataValue!= null)
            {
                string strFilePath = DataValue.downloadUrl;

                if (File.Exists(strFilePath))
                {
                    Thread unZipThread = new Thread((obj) =>
                    {
                        webDownloadHelper.UnZip(strFilePath, Path.GetDirectoryName(strFilePath), false);
                    });
                    // Made a background STA thread so it does not keep the process alive on exit.
                    // Installing is set only after the thread has started.
                    unZipThread.SetApartmentState(ApartmentState.STA);
                    unZipThread.IsBackground = true;
                    unZipThread.Start();
                    ResourceStatu = ResourceStatu.Installing;
                }
                else
                {
                    // A missing archive file gives InstallFailed, Uid "6", so a click on the
                    // status button retries StartInstall.
                    ResourceStatu = ResourceStatu.InstallFailed;
                        
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the same local-file-or-cache-path rule as DataValueBinding to reload only the
        /// image.
        /// </summary>
        public void SetResourceImage()
        {
            //优先考虑直接读取 resourceItem.DataValue.picUrl 下载图片后保存时使用原始名称尽可能保证重复利用
            string strLocalPicUrl = "";
            if (File.Exists(DataValue.picUrl))
            {
                strLocalPicUrl = DataValue.picUrl;
            }
            else//本地已保存的资源，通过资源ID拼接图片路径
            {
                strLocalPicUrl = string.Format("{0}\\{1}\\{1}{2}", Session.CachePath, DataValue.resId, Path.GetExtension(DataValue.picUrl));
            }
            bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(strLocalPicUrl, true);
        }

		#region 资源状态处理方法
        /// <summary>
        /// Also called directly by Download with null arguments when the disk check fails, so it
        /// must not use sender or e.
        /// </summary>
        private void WebDownloadHelper_DownloadGetFileInfo(object sender, DownloadGetFileInfoEventArgs e)
        {
            ResourceStatu = ResourceStatu.Downloading;

            //防止数据丢失
            DataValue.status = ResourceStatu.DownloadStopped.ToString();
            DataInterface.instance.AddLocalResource(DataValue);
        }

        private void WebDownloadHelper_DownloadProgressChanged(object sender, DownloadProgressChangeEventArgs e)
        {
            // Progress that arrives after a failure is dropped, so the failed state and progress
            // ring stay as they are.
            if (ResourceStatu != ResourceStatu.DownloadFailed)
            {
                //事件传递到主界面负责显示进度百分比
                if (DownloadProgressChanged != null)
                {
                    e.Identity = DataValue.resId;
                    DownloadProgressChanged(this, e);
                }

                //进度条显示进度
                CircularProgressBar cpbx = btnResourceStatu.Template.FindName("downloadProgress", btnResourceStatu) as CircularProgressBar;
                if (cpbx != null)
                {
                    cpbx.Percentage = e.Progress;
                }

                //修改显示状态
                if (ResourceStatu != ResourceStatu.Downloading)
                {
                    ResourceStatu = ResourceStatu.Downloading;
                }
            }
        }

        /// <summary>
        /// Sets the status before forwarding the event, so listeners see the card already failed.
        /// </summary>
        private void WebDownloadHelper_DownloadFailed(object sender, DownloadFailedEventArgs e)
        {
            if (ResourceStatu != ResourceStatu.DownloadFailed)
            {
                ResourceStatu = ResourceStatu.DownloadFailed;
            }
            if (DownloadFailed != null)
            {
                e.Identity = DataValue.resId;
                DownloadFailed(this, e);
            }
            //正在下载界面移除资源
            ResourceView_Downloading.instance.DownloadFailedResource(DataValue.resId);
        }

        private void WebDownloadHelper_DownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            // Resets the ring to 0 so that unzip progress for apps starts from an empty ring.
            CircularProgressBar cpbx = btnResourceStatu.Template.FindName("downloadProgress", btnResourceStatu) as CircularProgressBar;
            if (cpbx != null)
            {
                cpbx.Percentage = 0;
            }

            // Exceptions here are logged. Videos need no unpacking: the
            // downloaded file is recorded as installed directly. Apps wait for the unzip events.
            try
            {
                //视频直接变为安装结束
                if (DataValue.ResourceType == ResourceType.Video)
                {
                    DataValue.downloadUrl = e.DownloadFileFullPath;
                    DataValue.domain = "Web";
                    DataValue.status = ResourceStatu.InstallFinished.ToString();
					
					string parameters= "";
                    // Numeric format codes become names, for example "2" becomes "3DLRF". Any
                    // other value is kept as is, so a name that was already mapped survives a
                    // later pass unchanged.
                    switch (DataValue.parameters) 
                    {
                        case "1":
                            parameters = "2D";
                            break;
                        case "2":
                            parameters = "3DLRF";
                            break;
                        case "3":
                            parameters = "360";
                            break;
                        case "4":
                            parameters = "360UD";
                            break;
                        case "5":
                            parameters = "3DUDF";
                            break;
                        default:
                            parameters =DataValue.parameters;
                            break;
                    }

                    DataValue.parameters = parameters;
                    // Saved with the mapped format and the final file path before the status
                    // change, so the stored record is complete.
                    DataInterface.instance.AddLocalResource(DataValue);

                    if (ResourceStatu != ResourceStatu.InstallFinished)
                    {
                        ResourceStatu = ResourceStatu.InstallFinished;
                    }
                    DataValue.status = "InstallFinished";

                    //正在下载界面移除资源
                    ResourceView_Downloading.instance.InstallFinishedResource(DataValue.resId);
                    if (UnZipCompleted != null)
                    {
                        // Builds completion arguments with the downloaded file path for every
                        // argument, so UnZipCompleted listeners can treat a finished video like an
                        // unzipped app.
                        UnZipCompletedEventArgs ue = new UnZipCompletedEventArgs(e.DownloadFileFullPath, e.DownloadFileFullPath, new List<string>() { e.DownloadFileFullPath });
                        ue.Identity = DataValue.resId;

                        UnZipCompleted(sender, ue);
                    }

                    if (DataValue != null)
                    {
                        ResourceView_InstallFinish.instance.AddResourceItem(DataValue.resId, this, DataValue.ResourceType);
                    }
                }
                else
                {
                    //界面刷新，进度条与按钮位置 
                    ResourceStatu = ResourceStatu.DownloadFinished;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The card keeps whatever status was set before the
                // exception.
                Log.WriteOperationLog(ex.Message, ex, MessageType.None);
            }
        }

        private void WebDownloadHelper_DownloadStopped(object sender, DownloadStoppedEventArgs e)
        {

        }

        /// <summary>
        /// 解压开始
        /// </summary>
        private void WebDownloadHelper_UnZipStart(object sender, UnZipStartEventArgs e)
        {
            //防止数据丢失
            DataValue.status = ResourceStatu.Installing.ToString();
            // Records the archive path so that StartInstall can find it if the card is bound again
            // while still Installing.
            DataValue.downloadUrl = e.FilePath;
            DataInterface.instance.AddLocalResource(DataValue);

            ResourceStatu = ResourceStatu.Installing;
        }

        /// <summary>
        /// 解压进度
        /// </summary>
        private void WebDownloadHelper_UnZipProgressChanged(object sender, UnZipProgressChangedEventArgs e)
        {
            //事件传递到主界面负责显示进度百分比
            if (UnZipProgressChanged != null)
            {
                // Forwarded before the status check, so the first unzip progress event also
                // switches a card still marked DownloadFinished to Installing.
                e.Identity = this.DataValue.resId;
                UnZipProgressChanged(sender, e);
            }
            //修改显示状态
            if (ResourceStatu != ResourceStatu.Installing)
            {
                ResourceStatu = ResourceStatu.Installing;
            }

            //进度条显示进度
            CircularProgressBar cpbx = btnResourceStatu.Template.FindName("downloadProgress", btnResourceStatu) as CircularProgressBar;
            if (cpbx != null)
            {
                cpbx.Percentage = e.UnZipProgress;
            }
        }

        /// <summary>
        /// 解压失败
        /// </summary>
        private void WebDownloadHelper_UnZipFailed(object sender, UnZipFailedEventArgs e)
        {
            if (UnZipFailed != null)
            {
                // Forwarded first, then InstallFailed is set. That gives Uid "6", whose click
                // reruns StartInstall.
                e.Identity = DataValue.resId;
                UnZipFailed(sender, e);
            }
            if (ResourceStatu != ResourceStatu.InstallFailed)
            {
                ResourceStatu = ResourceStatu.InstallFailed;
            }
        }

        /// <summary>
        /// The finally block runs for every resource type and after any exception, so the card
        /// always ends InstallFinished and is always moved to the install-finished view.
        /// </summary>
        private void WebDownloadHelper_UnZipCompleted(object sender, UnZipCompletedEventArgs e)
        {
            try
            {
                if (DataValue.ResourceType == ResourceType.App)
                {
                    //解压完成提示
                    Program.ShowBalloonTip(string.Format("{0} {1}", DataValue.name, Session.CALVIVOLanguagePacks.InstallFinished));
                    // A missing or unreadable autoRun.json throws here, is logged below, and
                    // leaves the record unsaved.
                    using (StreamReader sr = new StreamReader(string.Format("{0}\\{1}", e.UnZipFilesDirectory, "autoRun.json")))
                    {
                        JsonData jd = JsonMapper.ToObject(sr.ReadToEnd());

                        // Values are appended to the folder with no separator, so the JSON paths
                        // must begin with one. Folder D:\dl\42 with "\bin\run.exe" gives
                        // D:\dl\42\bin\run.exe.
                        string autoRun = string.Format("{0}{1}", e.UnZipFilesDirectory, jd["autoRun"]);
                        string logo = string.Format("{0}{1}", e.UnZipFilesDirectory, jd["logo"]);
                        string parameters = Convert.ToString(jd["parameters"]);

                        // An autoRun path that resolves outside the unzip folder throws. The catch
                        // logs it, so the record is not saved with that path, but the finally
                        // block still completes the card.
                        if (!IsInsideDirectory(autoRun, e.UnZipFilesDirectory))
                        {
                            throw new InvalidDataException("autoRun path is outside the install directory.");
                        }

                        //采集端与VRSHOW都改过组合win程序图片名称，组合win程序图片名称无法修改（应为固定）因此修改行成win程序一样的名称以保证重复利用
                        string newLogo = string.Format("{0}\\{1}{2}", e.UnZipFilesDirectory, Path.GetFileNameWithoutExtension(autoRun), Path.GetExtension(logo));
                        if (IsInsideDirectory(logo, e.UnZipFilesDirectory) && File.Exists(logo) && !File.Exists(newLogo))
                            File.Move(logo, newLogo);
                        // From here on, downloadUrl holds the launch target instead of the archive
                        // path.
                        DataValue.downloadUrl = autoRun;
                        if (string.IsNullOrEmpty(DataValue.name))
                        {
                            // An empty name falls back to the executable's base name, for example
                            // "run".
                            DataValue.name = Path.GetFileNameWithoutExtension(autoRun);
                        }
                        DataValue.domain = "Web";
                        DataValue.status = ResourceStatu.InstallFinished.ToString();
                        DataValue.parameters = parameters;
                        DataInterface.instance.AddLocalResource(DataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog(ex.Message, ex, MessageType.None);
            }
            finally
            {
                if (UnZipCompleted != null)
                {
                    e.Identity = DataValue.resId;
                    UnZipCompleted(sender, e);
                }
                //修改显示状态
                if (ResourceStatu != ResourceStatu.InstallFinished)
                {
                    ResourceStatu = ResourceStatu.InstallFinished;
                }
                DataValue.status = "InstallFinished";
                //正在下载界面移除资源
                ResourceView_Downloading.instance.InstallFinishedResource(DataValue.resId);
                if (DataValue != null)
                {
                    ResourceView_InstallFinish.instance.AddResourceItem(DataValue.resId, this,DataValue.ResourceType);
                }
            }
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, which resolves ".." segments. The folder
        /// gets exactly one trailing separator, so D:\dl\42 does not match D:\dl\420\x. The
        /// directory itself does not count as inside it, and letter case is ignored.
        /// </summary>
        private static bool IsInsideDirectory(string path, string directory)
        {
            string fullDirectory = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullDirectory, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 资源预览点击操作

        //资源详情
        private void btnResourceDetail_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only asks DataInterface for the detail of resId; nothing changes on the card itself.
            DataInterface.instance.GetResourceDetail(DataValue.resId);
        }

        //资源状态点击操作
        private void btnResourceStatu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Routes on the Uid that the ResourceStatu setter wrote. "3" (installing), "4"
            // (waiting) and "-1" (stopping) ignore the click.
            switch (btnResourceStatu.Uid)
            {
                case "1"://正在下载
                    StopDownload();
                    break;
                case "2"://暂停下载
                case "5"://下载失败
                    StartDownload();
                    break;
                case "3"://正在安装 
                case "4"://等待下载
                    break;
                case "6"://安装失败
                    StartInstall();
                    break;
                default:
                    break;
            }
        }

        //预览界面点击资源播放or更新
        private void bdPlayAndUpdate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The card is InstallFinished when this button is visible, so the guard in
            // StartDownload passes and the resource is downloaded again.
            StartDownload();
        }

        //预览界面点击资源播放
        private void bdPlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the player modally with this card's window as owner, so the card's window is
            // blocked until playback closes.
            ResourcePlayWindow playWindow=new ResourcePlayWindow(DataValue.ResourceType, DataValue, Key.None) { Owner = Window.GetWindow(this) };
            playWindow.ShowDialog();
        }
        // 预览界面点击移除
        private void bdDelete_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A running download is stopped before the dialog opens, whatever the user then
            // chooses.
            if (ResourceStatu == ResourceStatu.Downloading)
            {
                StopDownload();
            }

            ResourceRemoveWindow remove = new ResourceRemoveWindow(this.DataValue) { Owner = Window.GetWindow(this) };
            var result = remove.ShowDialog();

            // Only a true result removes anything. Cancel or a closed dialog leaves the card, the
            // views and the status unchanged.
            if (result.HasValue && result.Value)
            {
                // Parent is an ItemsControl only when the card sits directly in its Items. In
                // other cases only the two views below are updated.
                ItemsControl pl = this.Parent as ItemsControl;
                if (pl != null)
                {
                    pl.Items.Remove(this);
                }
                ResourceView_Downloading.instance.RemoveResourceItem(DataValue.resId);
                ResourceView_InstallFinish.instance.RemoveResourceItem(DataValue.resId);
                // Set last, after the removals, so the DownloadStatusChanged event for Delete
                // arrives when the card is no longer listed.
                ResourceStatu = ResourceStatu.Delete;
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the new status. The setter also fills the inherited Identity with the resource id.
    /// </summary>
    public class DownloadStatusChangedEventArgs : CustomEventArgs
    {
        public ResourceStatu DownloadStatus
        {
            get;
            private set;
        }

        public DownloadStatusChangedEventArgs(ResourceStatu DownloadStatus)
        {
            this.DownloadStatus = DownloadStatus;
        }
    }
}
