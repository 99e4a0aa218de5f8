/*
 * Enumerations shared across the client: packet kinds exchanged with the service, resource kinds
 * and states, device kinds and states, update kinds, log message direction, a waiting state and
 * main-window navigation targets. Several of them carry meaning in their numbers or names, so
 * renumbering or renaming a member changes what is sent or parsed.
 */
namespace CALVIVO.Common
{
    /// <summary>
    /// 与服务通信的消息类型（数值即协议中的 packet_type）
    /// </summary>
    public enum PacketType
    {
        /// <summary>
        /// Every value here is written out explicitly, running from 1 to 23 with 0 meaning no
        /// packet, so a new packet kind needs its own explicit number.
        /// </summary>
        None = 0,
        LOGIN = 1,
        LOGOUT = 2,
        HOMEPAGE_ADDRESS = 3,
        WEB_RESOURCE_INFO = 4,
        WEB_RESOURCE_PRICE = 5,
        WEB_RESOURCE_ORDER = 6,
        DOWNLOAD = 7,
        SEARCH_WEB_RESOURCES = 8,
        ADD_FAVORATE = 9,
        REMOVE_FAVORATE = 10,
        FAVORATE_LIST = 11,
        LOCAL_RESOURCES = 12,
        ADD_LOCALRES = 13,
        REMOVE_RES = 14,
        RUN_APP = 15,
        CLOSE_APP = 16,
        RUN_MIRROR = 17,
        CLOSE_MIRROR = 18,
        DEVICE_INFO = 19,
        UKEY_INFO = 20,
        SET_DEVICE = 21,
        START_UPDATE = 22,
        CHECK_UPDATE = 23
    }

    /// <summary>
    /// 资源类型（数值即栏目 typeId）
    /// </summary>
    public enum ResourceType
    {
        Any = 0,
        Video = 1,
        App = 2
    }

    /// <summary>
    /// 资源状态（按名称与服务交换）
    /// </summary>
    public enum ResourceStatu
    {
        /// <summary>
        /// These members are numbered implicitly from 0 to 10 in this order.
        /// ResourceDetailDataModel parses its status text against these names, so renaming a member
        /// makes matching text fall back to None.
        /// </summary>
        None,
        NotDownloaded,
        DownloadWaiting,
        Downloading,
        DownloadStopped,
        DownloadFailed,
        DownloadFinished,
        Installing,
        InstallFailed,
        InstallFinished,
        Delete
    }

    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceType
    {
        MonitorDevice,
        UKey
    }

    /// <summary>
    /// 监听设备状态
    /// </summary>
    public enum MonitorDeviceStatus
    {
        ValidMonitorDevice = 0,
        NoMonitorDevice,
        InvalidMonitorDevice,
        UpdateFirmwareMonitorDevice
    }

    /// <summary>
    /// 更新类型（数值即产品 productId）
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// Unlike DeviceType and MonitorDeviceStatus, these values are fixed explicitly, so
        /// reordering the members does not change the product ids they stand for.
        /// </summary>
        None = 0,
        ProgramUpdate = 1,
        MonitorFirmwareUpdate = 2
    }

    /// <summary>
    /// 日志消息类型
    /// </summary>
    public enum MessageType
    {
        None,
        SendMessage,
        ReceiveMessage
    }

    /// <summary>
    /// 等待状态
    /// </summary>
    public enum WaitingStatu
    {
        None,
        Default,
        Wating
    }

    /// <summary>
    /// 主窗口导航项
    /// </summary>
    public enum NavigationItemType
    {
        None,
        CALVIVO,
        MyDevices,
        MySetting,
        About
    }
}
