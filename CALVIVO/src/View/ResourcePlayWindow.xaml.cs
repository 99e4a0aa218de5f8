/*
 * Plays a chosen video or app resource in the headset, and keeps this window open as a small
 * control panel while it runs. On load the window shows the name and prepares a thumbnail path for
 * local files. It then calls RunResource, or for a missing video asks DataInterface for a play
 * address, which SetPlayInfo later feeds back through RunResource. RunResource checks the file and
 * the monitor device status, starts playback and records the resource as the last played entry in
 * the XML store. The mirror and exit buttons disable themselves on click. IsOpenMirror and
 * SetExitPlayAndMirrorButtonIsEnabled enable them again, and other code reaches these through the
 * static instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourcePlayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResourcePlayWindow : BaseChildWindow
    {
        // 增加以下两个函数
        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        private static extern void SetCursorPos(int x, int y);
        /// <summary>
        /// mouse_event sends synthetic mouse input; SetGlassesPlayerFocus uses it with SetCursorPos
        /// to click inside the headset player.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event")]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        /// <summary>
        /// Refers to the most recently constructed play window, so code outside this class can call
        /// SetPlayInfo, IsOpenMirror and the button setters on it; each new window replaces it.
        /// </summary>
        public static ResourcePlayWindow instance { get; private set; }
        /// <summary>
        /// These are the Win32 middle-button down and up flags; SetGlassesPlayerFocus ORs them into
        /// one mouse_event call, so press and release are sent together.
        /// </summary>
        private readonly int MOUSEEVENTF_MIDDLEDOWN = 0x20;     // 单击中键
        private readonly int MOUSEEVENTF_MIDDLEUP = 0x40;//定义常量
         
        ResourceType resourceType;
        private ResourceDataModel resourceData;
        /// <summary>
        /// This is the key held when the window was opened, and it defaults to Key.None; either
        /// Shift key makes RunResource start mirroring right after playback starts.
        /// </summary>
        private Key pressKey;

        public ResourcePlayWindow(ResourceType resourceType, ResourceDataModel resourceData, Key pressKey = Key.None)
        {
            this.InitializeComponent();
            this.resourceType = resourceType;
            this.resourceData = resourceData;
            this.pressKey = pressKey;
            instance = this;
        }

        private void RunResource(ResourceDataModel resourceData)
        {
            // A resource counts as present if downloadUrl is an existing local file or
            // RemoteFileExists reports it; a null resource takes the same path. The window is
            // hidden, the message shown and the window closed, and nothing is recorded.
            if (resourceData == null || (!File.Exists(resourceData.downloadUrl) && !DataInterface.instance.RemoteFileExists(resourceData.downloadUrl)))
            {
                this.Hide();
                MessageBoxCustom.Show(Session.CALVIVOLanguagePacks.ResourceNoExists, Session.trayLanguagePacks.MessageWindowTitle);
                this.Close();
                return;
            }

            // Only the ValidMonitorDevice status plays and records anything; any other value leaves the window
            // open and does nothing.
            switch (Session.MonitorDeviceStatus)
            {
                case MonitorDeviceStatus.ValidMonitorDevice:
                    // If RunPlay reports failure, the window closes without writing a LastPlay
                    // record.
                    if (!DataInterface.instance.RunPlay(resourceData))
                    {
                        MessageBoxCustom.Show(Session.CALVIVOLanguagePacks.PlayFailed, Session.trayLanguagePacks.MessageWindowTitle);
                        this.Close();
                        return;
                    }
                    if (pressKey == Key.LeftShift || pressKey == Key.RightShift)
                    {
                        DataInterface.instance.RunMirror();
                    }

                    //将视频资源添加至：AppResource 或 VideoResource  的Last节点
                    Dictionary<string, string> attributeValueList = new Dictionary<string, string>();
                    attributeValueList.Add("resId", resourceData.resId);
                    attributeValueList.Add("downloadUrl", resourceData.downloadUrl);
                    attributeValueList.Add("picUrl", resourceData.picUrl);
                    attributeValueList.Add("typeId", resourceData.typeId);
                    attributeValueList.Add("parameters", resourceData.parameters);
                    attributeValueList.Add("LastPlayTime", DateTime.Now.ToString("yyyy-MM-ddtthh:mm"));
                    attributeValueList.Add("name", string.IsNullOrEmpty(resourceData.name) ? Path.GetFileNameWithoutExtension(resourceData.downloadUrl) : resourceData.name);
                    string parentNode = "";
                    // Video and App map to their XML parent nodes; any other type leaves
                    // parentNode empty.
                    switch (resourceData.ResourceType)
                    {
                        case ResourceType.Video:
                            parentNode = "VideoResource";
                            break;
                        case ResourceType.App:
                            parentNode = "AppResource";
                            break;
                      
                    }
                    // The old record is removed first, so playing the same resource again leaves
                    // one fresh LastPlay entry instead of a duplicate. It is matched by resId, or
                    // by downloadUrl when resId is empty, as it is for files started from
                    // ResourceSettingWindow.
                    if (string.IsNullOrEmpty(resourceData.resId))
                    {
                        XMLDocumentHelper.DeleteXmlNode(parentNode, new Dictionary<string, string>() { { "downloadUrl", resourceData.downloadUrl } });
                    }
                    else
                    {
                        XMLDocumentHelper.DeleteXmlNode(parentNode, new Dictionary<string, string>() { { "resId", resourceData.resId } });
                    }
                    XMLDocumentHelper.AddXmlNode(parentNode, attributeValueList, "LastPlay");

                    break;
                // With an invalid or missing headset nothing is played; the window hides, shows
                // the matching message and closes.
                case MonitorDeviceStatus.InvalidMonitorDevice:
                    this.Hide();
                    MessageBoxCustom.Show(Session.deviceLanguagePacks.HeadsetInvalid, Session.trayLanguagePacks.MessageWindowTitle);
                    this.Close();
                    break;
                case MonitorDeviceStatus.NoMonitorDevice:
                    this.Hide();
                    MessageBoxCustom.Show(Session.deviceLanguagePacks.HeadsetNotFound, Session.trayLanguagePacks.MessageWindowTitle);
                    this.Close();
                    break;
                default:
                    break;
            }
            return;
        }

        protected override void SetLanguage()
        {
            this.DataContext = Session.CALVIVOLanguagePacks;
        }

        public void IsOpenMirror(bool isOpenMirror)
        {
            // Uid holds the mirror state as text: "1" means mirror open and "0" means closed.
            // btnOpenMirror_PreviewMouseLeftButtonDown reads it to choose between CloseMirror and
            // RunMirror.
            if (isOpenMirror)
                this.btnOpenMirror.Uid = "1";
            else
                this.btnOpenMirror.Uid = "0";
            // This enables the button again after the click handler disabled it, once the new
            // mirror state has been reported.
            this.btnOpenMirror.IsEnabled = true;
        }

        public void SetExitPlayAndMirrorButtonIsEnabled(bool IsEnabled)
        {
            // The exit button changes at once; the mirror button follows 2000 ms later through a
            // WinForms timer that stops itself in its first Tick, so it fires once.
            this.btnExitPlay.IsEnabled = IsEnabled;
            System.Windows.Forms.Timer delayTimer = new System.Windows.Forms.Timer();
            delayTimer.Interval = 2000;
            delayTimer.Tick += (sender, e) =>
            {
                this.btnOpenMirror.IsEnabled = IsEnabled;
                delayTimer.Stop();
            };
            delayTimer.Enabled = true;
            delayTimer.Start();
        }

        /// <summary>
        /// 模拟鼠标点击,让眼镜中播放器处于焦点状态（解决眼镜中多媒体文件播放器原屏幕打开时快捷键不生效问题）
        /// </summary>
        public void SetGlassesPlayerFocus()
        {

            // A default Point is (0,0), so the cursor moves to screen coordinates (1,1) and the
            // middle click is sent there.
            System.Windows.Point p = new System.Windows.Point();
            // 将鼠标指针设置到指定位置 
            SetCursorPos((int)p.X + 1, (int)p.Y + 1);
            // 要执行的动作（中键按下并放开）
            mouse_event(MOUSEEVENTF_MIDDLEDOWN | MOUSEEVENTF_MIDDLEUP, 1, 1, 0, 0);

        }

        /// <summary>
        /// 眼镜转换为其他格式时重置当前播放文件URL与3D格式
        /// </summary>
        /// <param name="strUrl"></param>
        public void SetPlayInfo(string strUrl,string strParameters)
        {
            // Nothing happens when no resource is held. Otherwise the new address and format
            // replace the held ones, and RunResource plays the resource again and rewrites its
            // LastPlay record.
            if (this.resourceData != null)
            {
                this.resourceData.downloadUrl = strUrl;
                // Numeric codes map to format names: "1" 2D, "2" 3DLRF, "3" 360, "4" 360UD, "5"
                // 3DUDF. Any other value, such as a format name passed directly, is stored
                // unchanged.
                switch (strParameters)
                {
                    case "1":
                        this.resourceData.parameters = "2D";
                        break;
                    case "2":
                        this.resourceData.parameters = "3DLRF";
                        break;
                    case "3":
                        this.resourceData.parameters = "360";
                        break;
                    case "4":
                        this.resourceData.parameters = "360UD";
                        break;
                    case "5":
                        this.resourceData.parameters = "3DUDF";
                        break;
                    default:
                        this.resourceData.parameters = strParameters;
                        break;
                }
                RunResource(this.resourceData);
            }
        }

        private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            
            //不在任务栏显示该窗口,解决影响最后一次查看文件的问题（LevelDB）
            this.ShowInTaskbar = false;

            if (this.resourceData != null)
            {
                // Shows the resource name, or the file name with its extension when no name is
                // set.
                txtResourceName.Text = !string.IsNullOrEmpty(resourceData.name) ? resourceData.name : Path.GetFileName(resourceData.downloadUrl);

                // Thumbnails are handled only for files that exist locally; for a missing video the
                // play address is asked for, and SetPlayInfo plays it when it arrives.
                if (File.Exists(resourceData.downloadUrl))
                {
                    // This runs only when the stored preview file is missing. A video gets a
                    // 207x108 shell thumbnail saved as a PNG beside it, e.g. D:\v\clip.mp4 gives
                    // D:\v\clip.png, and picUrl stays as it was if no thumbnail comes back. An app
                    // only gets that PNG path assigned, and no file is written.
                    if (!File.Exists(resourceData.picUrl))
                    {
                        if (this.resourceData.ResourceType == Common.ResourceType.Video)
                        {
                            //目标视频的预览图不存在
                            Common.ShellThumbnail th = new Common.ShellThumbnail() { DesiredSize = new System.Drawing.Size(207, 108) };
                            System.Drawing.Bitmap thumbnail = th.GetThumbnail(resourceData.downloadUrl);
                            if (thumbnail != null)
                            {
                                //此处保存预览图片的目的是：为播放器与其他界面提供图片，不直接在Background里的ImageBrush属性直接截取目标视频的缩略图
                                resourceData.picUrl = string.Format("{0}\\{1}.png", System.IO.Path.GetDirectoryName(resourceData.downloadUrl),
                                   System.IO.Path.GetFileNameWithoutExtension(resourceData.downloadUrl));
                                thumbnail.Save(resourceData.picUrl);
                                thumbnail.Dispose();
                            }
                        }
                        else if (this.resourceData.ResourceType == Common.ResourceType.App)
                        {
                            //目标应用预览图不存在，无需提取预览图，此处保存图片的目的是：为播放器与其他界面提供图片
                            resourceData.picUrl = string.Format("{0}\\{1}.png", System.IO.Path.GetDirectoryName(resourceData.downloadUrl),
                                System.IO.Path.GetFileNameWithoutExtension(resourceData.downloadUrl));
                        }
                    }
                    //目标文件存在，直接播放
                    RunResource(resourceData);
                }
                else
                {
                    //目标文件不存在
                    if (this.resourceData.ResourceType == Common.ResourceType.App)
                    {
                        // A missing app has no address to fetch, so the window reports it and
                        // closes.
                        this.Hide();
                        MessageBoxCustom.Show(Session.CALVIVOLanguagePacks.ResourceNoExists, Session.trayLanguagePacks.MessageWindowTitle);
                        this.Close();
                    }
                    else
                    {
                        DataInterface.instance.GetResourceDownloadUrl(this.resourceData, false);
                    }
                }
                
                // Set after both branches so it uses whichever picUrl this method left in place.
                bdResourceImg.Background = Common.ImageHelper.instance.GetResourceBackground(resourceData.picUrl, true);
            }
        }

        private void btnOpenMirror_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The button stays disabled until IsOpenMirror reports the new state, which blocks
            // repeated clicks while the mirror command is pending.
            btnOpenMirror.IsEnabled = false;
            if (btnOpenMirror.Uid == "0")
            {
                DataInterface.instance.RunMirror();
            }
            else if (btnOpenMirror.Uid == "1")
            {
                DataInterface.instance.CloseMirror();
            }
        }

        private void btnExitPlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The button stays disabled until SetExitPlayAndMirrorButtonIsEnabled enables it
            // again.
            btnExitPlay.IsEnabled = false;
            DataInterface.instance.ClosePlay();
        }

        private void BaseChildWindow_Closed(object sender, EventArgs e)
        {
            // Refreshes the resource list so it shows the LastPlay record written by RunResource;
            // this is skipped when no ResourceView exists.
            if (ResourceView.instance != null)
            {
                ResourceView.instance.RefreshData();
            }
        }
    }
}
