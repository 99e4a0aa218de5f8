using System.Collections.Generic;
using CALVIVO.Model;

namespace CALVIVO.Common
{
    /// <summary>
    /// 当前会话信息
    /// </summary>
    public class Session
    {
        /// <summary>
        /// 语言
        /// </summary>
        public static string Language = "en";

        /// <summary>
        /// APP启动时间
        /// </summary>
        public static string AppStartTime = string.Empty;

        /// <summary>
        /// 托盘语言包
        /// </summary>
        public static TrayLanguagePacks trayLanguagePacks = new TrayLanguagePacks();

        /// <summary>
        /// 向导语言包
        /// </summary>
        public static NavigationLanguagePacks navigationLanguagePacks = new NavigationLanguagePacks();

        /// <summary>
        /// VRSHOW语言包
        /// </summary>
        public static CALVIVOLanguagePacks CALVIVOLanguagePacks = new CALVIVOLanguagePacks();

        /// <summary>
        /// 设备语言包
        /// </summary>
        public static DeviceLanguagePacks deviceLanguagePacks = new DeviceLanguagePacks();

        /// <summary>
        /// 设置语言包
        /// </summary>
        public static SettingsLanguagePacks settingsLanguagePacks = new SettingsLanguagePacks();

        /// <summary>
        /// 关于语言包
        /// </summary>
        public static AboutLanguagePacks aboutLanguagePacks = new AboutLanguagePacks();

        /// <summary>
        /// 登录语言包
        /// </summary>
        public static LoginLanguagePacks loginLanguagePacks = new LoginLanguagePacks();

        /// <summary>
        /// 资源下载存储目录（可修改）
        /// </summary>
        public static string DownloadPath = string.Empty;

        /// <summary>
        /// 资源下载最大任务数
        /// </summary>
        public static int MaxDownloadCount = 3;

        /// <summary>
        /// 资源缓存目录（不可修改）
        /// </summary>
        public static string CachePath = string.Format("{0}\\evdeBex\\Cache", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

        /// <summary>
        /// 程序资源类型
        /// </summary>
        public readonly static List<string> AppResourceFileType = new List<string>()
        {
            ".exe",
        };

        /// <summary>
        /// 视频+图片资源类型
        /// </summary>
        public readonly static List<string> VideoResourceFileType = new List<string>()
        {
            ".avi",
            ".flv",
            ".f4v",
            ".mp4",
            ".mov",
            ".wmv",
            ".mpeg",
            ".mpg",
            ".mkv",
            ".ts"
        };

        /// <summary>
        /// 用户登录信息
        /// </summary>
        public static UserInfoDataModel LoginUserInfo;

        /// <summary>
        /// 皮肤名称
        /// </summary>
        public static string SkinName = "DefaultSkin";

        /// <summary>
        /// 是否关闭主窗口
        /// </summary>
        public static bool IsCloseMainWindow = false;

        /// <summary>
        /// 是否自动安装更新
        /// </summary>
        public static bool IsAutoInstallUpdate = true;

        /// <summary>
        /// 是否自动登录
        /// </summary>
        public static bool IsAutoLogin = true;

        /// <summary>
        /// 是否置顶窗口
        /// </summary>
        public static bool IsMainWindowTopmost = false;

        /// <summary>
        /// 监听设备模型
        /// </summary>
        public static DeviceMonitorDataModel MonitorDevice = null;

        /// <summary>
        /// 监听设备最新版更新信息
        /// </summary>
        public static UpdateInfoDataModel DeviceMonitorUpdateInfo = null;

        /// <summary>
        /// 监听设备状态
        /// </summary>
        public static MonitorDeviceStatus MonitorDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;

        /// <summary>
        /// 监听设备名称
        /// </summary>
        public static string MonitorDeviceName = string.Empty;

        /// <summary>
        /// 程序最新版更新信息
        /// </summary>
        public static UpdateInfoDataModel ProgramUpdateInfo = null;

        /// <summary>
        /// 下载文件总大小（B）
        /// </summary>
        public static long DownloadFileTotalSize = 0;

        /// <summary>
        /// 服务IP
        /// </summary>
        public static string ServiceIp
        {
            // This always returns the loopback address, so callers that use it reach a service on
            // the local machine only. It has no setter and no backing field, so it cannot be
            // changed at run time the way the public static fields above can. Those fields are
            // shared by the whole process, can be assigned from any code, and have no lock around
            // them.
            get
            {
                // Changing the service host means editing this literal; nothing else in this class
                // feeds it.
                return "127.0.0.1";
            }
        }
    }
}
