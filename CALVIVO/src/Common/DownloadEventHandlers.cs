/*
 * Delegate types for the download and unzip events. Each handler receives the sender and an
 * event-args object carrying that event's data, so the download and unzip steps can report file
 * info, start, progress, completion, stop and failure to subscribers without the subscribers
 * polling.
 */
namespace CALVIVO.Common
{
    // 下载与解压事件（参数类见 WebDownloadHelper.cs）
    public delegate void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangeEventArgs e);
    public delegate void DownloadCompletedEventHandler(object sender, DownloadCompletedEventArgs e);
    public delegate void DownloadFailedEventHandler(object sender, DownloadFailedEventArgs e);
    public delegate void DownloadGetFileInfoEventHandler(object sender, DownloadGetFileInfoEventArgs e);
    public delegate void DownloadStoppedEventHandler(object sender, DownloadStoppedEventArgs e);
    public delegate void UnZipStartEventHandler(object sender, UnZipStartEventArgs e);
    public delegate void UnZipProgressChangedEventHandler(object sender, UnZipProgressChangedEventArgs e);
    public delegate void UnZipCompletedEventHandler(object sender, UnZipCompletedEventArgs e);
    public delegate void UnZipFailedEventHandler(object sender, UnZipFailedEventArgs e);
}
