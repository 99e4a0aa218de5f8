/*
 * Downloads one file over HTTP into a folder with resume support, optionally unpacks it as a zip
 * stream, and reports each stage through events raised on the WPF dispatcher. DownloadFileToWebUrl
 * writes into a temporary .download file and asks the server only for the bytes after what that
 * file already holds. It renames the file once the byte count matches the expected total, then
 * hands it to UnZip. One stop flag, set by StopDownload, is polled by both the download loop and
 * the unzip loop and cleared by whichever loop sees it; StartDownload replays the last stored
 * arguments so the temp file is found again. Session.DownloadFileTotalSize holds the bytes
 * reserved by downloads in progress, which CheckDiskCanUse subtracts from free space before
 * allowing another one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace CALVIVO.Common
{
    #region 下载类
    /// <summary>
    /// An instance tracks one download at a time: the stored arguments and the stop flag are single
    /// fields, so a second call on the same instance overwrites what StartDownload would resume and
    /// shares the same stop flag.
    /// </summary>
    public class WebDownloadHelper
    {
        #region 外部调用方法事件定义

        /// <summary>
        /// 下载进度事件
        /// </summary>
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;

        /// <summary>
        /// 下载结束事件
        /// </summary>
        public event DownloadCompletedEventHandler DownloadCompleted;

        /// <summary>
        /// 下载失败事件
        /// </summary>
        public event DownloadFailedEventHandler DownloadFailed;

        /// <summary>
        /// 获取下载文件信息
        /// </summary>
        public event DownloadGetFileInfoEventHandler DownloadGetFileInfo;

        /// <summary>
        /// 停止下载事件
        /// </summary>
        public event DownloadStoppedEventHandler DownloadStopped;

        /// <summary>
        /// 开始解压缩
        /// </summary>
        public event UnZipStartEventHandler UnZipStart;

        /// <summary>
        /// 解压进度
        /// </summary>
        public event UnZipProgressChangedEventHandler UnZipProgressChanged;

        /// <summary>
        /// 解压缩结束
        /// </summary>
        public event UnZipCompletedEventHandler UnZipCompleted;

        /// <summary>
        /// 解压缩失败
        /// </summary>
        public event UnZipFailedEventHandler UnZipFailed;
        #endregion

        #region 成员变量
        /// <summary>
        /// 正在下载中的文件URL
        /// </summary>
        private string strDownloadAddress = "";
        /// <summary>
        /// 正在下载中的文件存储路径
        /// </summary>
        private string strDownloadFilePath = "";
        /// <summary>
        /// 正在下载中的文件名
        /// </summary>
        private string strDownloadName = "";
        /// <summary>
        /// 下载完成后是否需要解压缩
        /// </summary>
        private bool isDownloadNeedUnzip = true;
        /// <summary>
        /// 解压缩完成后是否需要删除安装包
        /// </summary>
        private bool isDownloadDeleteFile = true;

        /// <summary>
        /// 停止下载
        /// </summary>
        private bool isStopDownload = false;
        #endregion

        #region 工具方法

        /// <summary>
        /// 判断磁盘是否能具备下载条件
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public bool CheckDiskCanUse(string strPath, out string strMessage)
        {
            // Succeeds only when the path is absolute and the drive's free space, less the bytes
            // already reserved by running downloads, exceeds 3 GiB (3L << 30 = 3,221,225,472
            // bytes). For example, 10 GiB free with 6 GiB reserved leaves 4 GiB and passes, while
            // 8 GiB reserved leaves 2 GiB and fails with the insufficient-space message;
            // strMessage is empty only on success.
            bool result=false;
            
            if (Path.IsPathRooted(strPath))
            {
                // GetFullPath normalises the path before the root is taken, so the root has the
                // same form as a DriveInfo name; an unmatched root yields 0 free bytes, and 0
                // minus any reservation can never exceed 3 GiB.
                if ((GetBaseDiskFreeSize(Path.GetPathRoot(Path.GetFullPath(strPath))) - Session.DownloadFileTotalSize) > (3L << 30))
                {
                    strMessage = "";
                    result = true;
                }
                else
                {
                    strMessage = Session.CALVIVOLanguagePacks.InsufficientDiskSpace;
                }
            }
            else
            {
                // A relative path is refused before any drive is looked up.
                strMessage = Session.CALVIVOLanguagePacks.ValidFilePath;
            }
            
            return result;
        }

        /// <summary>
        /// 下载网络文件
        /// </summary>
        /// <param name="address">网络文件Url</param>
        /// <param name="filePath">下载文件存储路径</param>
        /// <param name="fileName">下载文件名</param>
        /// <param name="needUnzip">下载完成后是否需要解压缩</param>
        /// <param name="isDeleteDownloadFile">解压缩完成后是否需要删除安装包</param>
        /// <returns>bool</returns>
        public bool DownloadFileToWebUrl(string address, string filePath, bool needUnzip, string fileName = "", bool isDeleteDownloadFile = true)
        {
            // An empty or null folder skips all work, raises no event and returns false. The stop
            // flag is cleared first, so a stop requested while nothing was running does not end
            // this download at its first chunk.
            bool isDownloadSuccess = false;
            this.isStopDownload = false;
            if (!string.IsNullOrEmpty(filePath))
            {

                #region 存储正在下载的文件URL和本地路径
                // Stores the arguments so StartDownload can call this method again with the same
                // ones. The address and folder are reset to empty once a call runs to the end.
                if (strDownloadAddress != address)
                {
                    strDownloadAddress = address;
                }

                if (strDownloadFilePath != filePath)
                {
                    strDownloadFilePath = filePath;
                }
                strDownloadName = fileName;
                isDownloadNeedUnzip = needUnzip;
                isDownloadDeleteFile = isDeleteDownloadFile;
                #endregion

                // The query string is cut only from this local copy, which builds the file names
                // and goes into the completion event; the request below uses the stored field,
                // which still carries the full address.
                if (address.IndexOf('?') > -1)
                {
                    address = address.Substring(0, address.IndexOf('?'));
                }
                long FileTotalSize = 0;//文件大小
                long DownloadSize = 0;//已下载的文件大小
                long ReservedSize = 0;//已计入全局变量的文件大小
                FileStream fileStream = null;//写文件流
                Timer timer = null;

                Stream responseStream = null;

                try
                {
                    #region

                    // Example: an address ending in /app.zip?v=2 with no file name and folder
                    // D:\dl\ gives the final path D:\dl\app.zip and the temp path
                    // D:\dl\app.download. A given name replaces only the base name; the extension
                    // always comes from the address.
                    string strDownloadFileName;
                    if (string.IsNullOrEmpty(fileName))
                    {
                        strDownloadFileName = Path.GetFileNameWithoutExtension(address);
                    }
                    else
                    {
                        strDownloadFileName = fileName;
                    }
                    string strDownloadFileExt = Path.GetExtension(address);
                    // Trailing backslashes are removed so the formats below never produce a
                    // doubled separator.
                    string strDirectory = filePath.TrimEnd('\\');
                    string strDownloadFilePath = string.Format("{0}\\{1}{2}", strDirectory, strDownloadFileName, strDownloadFileExt);

                    string strDownloadTmpFilePath = string.Format("{0}\\{1}.download", strDirectory, strDownloadFileName);


                    if (!Directory.Exists(strDirectory))
                    {
                        Directory.CreateDirectory(strDirectory);
                    }
                    // An existing final file counts as a finished download: no request is made,
                    // and the completion event and unzip step run on it directly.
                    if (!File.Exists(strDownloadFilePath))
                    {
                        if (File.Exists(strDownloadTmpFilePath))
                        {
                            //获取文件已下载的大小
                            fileStream = File.OpenWrite(strDownloadTmpFilePath);
                            // A freshly opened stream sits at position 0, so seeking by its length
                            // from the current position lands at the end; new bytes are appended,
                            // and DownloadSize starts at the bytes already held.
                            fileStream.Seek(fileStream.Length, SeekOrigin.Current);
                            DownloadSize = fileStream.Length;
                        }
                        else
                        {
                            // A fresh temp file means the range below starts at byte 0, so the
                            // whole file is requested.
                            fileStream = File.Create(strDownloadTmpFilePath);
                        }

                        //打开文件源文件
                        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strDownloadAddress);

                        // 从已下载的位置之后继续读取文件内容
                        request.AddRange(DownloadSize);

                        request.ContentType = "application/octet-stream";
                        // 15000 ms bounds the wait for the response headers; the read timeout for
                        // the body is set separately below.
                        request.Timeout = 15000;

                        HttpWebResponse response = null;
                        try
                        {
                            response = (HttpWebResponse)request.GetResponse();
                            // A server that ignores the range sends the whole file again, so the
                            // partial bytes are dropped rather than kept in front of it.
                            if (response.StatusCode != HttpStatusCode.PartialContent)
                            {
                                fileStream.SetLength(0);
                                DownloadSize = 0;
                            }
                            //目标文件大小
                            // A missing length (-1, e.g. chunked) adds nothing here; the total is
                            // then set once the stream has ended.
                            FileTotalSize = fileStream.Length + Math.Max(response.ContentLength, 0);
                            #region 添加当前文件到全局变量
                            // Reserving the expected total here makes CheckDiskCanUse count this
                            // download while it runs; the finally block subtracts exactly
                            // ReservedSize, so the shared total returns to its prior value on
                            // every exit after this point. Example: 40 MB already on disk and a
                            // 206 response of 60 MB give a total of 100 MB, all reserved here.
                            Session.DownloadFileTotalSize += FileTotalSize;
                            ReservedSize = FileTotalSize;
                            #endregion
                            if (DownloadGetFileInfo != null)
                            {
                                try
                                {
                                    // Handlers run later on the UI thread through BeginInvoke; the
                                    // event carries the temp path, not the final one.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        DownloadGetFileInfo(this, new DownloadGetFileInfoEventArgs(
                                            FileTotalSize, strDownloadTmpFilePath))));
                                }
                                catch { }
                            }
                        }
                        catch (Exception Ex)
                        {
                            #region 下载发生异常时终止
                            try
                            {
                                if (DownloadFailed != null)
                                {
                                    int Progress = 0;
                                    if (fileStream != null)
                                    {
                                        if (FileTotalSize > 0)
                                        {
                                            // FileTotalSize is only set once a response has
                                            // arrived, so a failing GetResponse reports progress 0
                                            // even when the temp file already holds bytes.
                                            Progress = (int)((fileStream.Length * 100) / FileTotalSize);
                                        }
                                    }
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    DownloadFailed(this, new DownloadFailedEventArgs(Ex.Message, Progress))));
                                }
                                // The log entry is written whether or not a failure handler is
                                // subscribed.
                                Log.WriteOperationLog("下载失败:" + Ex.Message, Ex, MessageType.None);
                            }
                            catch { }
                            // The failure is reported once; the finally block releases the stream.
                            return false;
                            #endregion
                        }

                        //读取磁盘剩余空间
                        long remainingDiskSize = GetBaseDiskFreeSize(Path.GetPathRoot(Path.GetFullPath(strDirectory)));

                        if (response != null)
                        {
                            // When free space is not larger than the remaining length, the response
                            // is closed and the method reports a failure and returns false. The
                            // finally block still releases the reservation and the stream.
                            if (remainingDiskSize > response.ContentLength)
                            {
                                // The response stream is disposed by this using block and is also
                                // closed in the finally below, together with the response and the
                                // request.
                                using (responseStream = response.GetResponseStream())
                                {
                                    try
                                    {
                                        if (responseStream.CanTimeout)
                                        {
                                            // Each Read may block up to 15 s; a stalled body then
                                            // throws, and the rethrow below carries that to the
                                            // outer catch as a failure with the exception's
                                            // message.
                                            responseStream.ReadTimeout = 15000;
                                        }
                                        #region 使用Timer实时监控文件大小，异步下载文件
                                        // The timer fires at once and then every second on a
                                        // thread-pool thread; it only reads FileTotalSize and
                                        // DownloadSize, which the loop below keeps updating, and
                                        // posts them to the UI thread. Ticks are skipped while a
                                        // stop is pending.
                                        timer = new Timer(obj =>
                                        {
                                            #region IO异步操控UI
                                            if (DownloadProgressChanged != null)
                                            {
                                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    try
                                                    {
                                                        if (!this.isStopDownload)
                                                        {
                                                            DownloadProgressChanged(this,
                                                            new DownloadProgressChangeEventArgs(FileTotalSize, DownloadSize));
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }));
                                            }
                                            #endregion
                                        }, null, 0, 1000);

                                        byte[] buffer = new byte[1024];
                                        int i = 0;
                                        // Reads 1 KB at a time and flushes each chunk before the
                                        // stop flag is checked, so a stop keeps every received
                                        // byte in the temp file for a later resume.
                                        while ((i = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                                        {
                                            fileStream.Write(buffer, 0, i);
                                            fileStream.Flush();
                                            DownloadSize += i;
                                            #region 指定停止下载
                                            if (this.isStopDownload)
                                            {
                                                // On a stop the timer is halted, the flag is set
                                                // back to false so the next call or the unzip loop
                                                // is not stopped by it, DownloadStopped is posted,
                                                // and the method returns false, leaving the temp
                                                // file and the stored arguments for StartDownload.
                                                timer.Change(-1, -1);
                                                this.isStopDownload = !this.isStopDownload;
                                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    try
                                                    {
                                                        if (DownloadStopped != null)
                                                        {
                                                            DownloadStopped(this, new DownloadStoppedEventArgs());
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }));
                                                try
                                                {
                                                    fileStream.Close();
                                                    fileStream.Dispose();
                                                }
                                                catch
                                                {
                                                }
                                                // The finally blocks still close the response, abort
                                                // the request and release the size reservation on
                                                // this return.
                                                return false;
                                            }
                                            #endregion
                                        }

                                        // Without a content length the total is only known now.
                                        if (response.ContentLength < 0)
                                        {
                                            FileTotalSize = DownloadSize;
                                        }

                                        // Halting the timer stops further ticks from being queued;
                                        // one last report follows only when the file holds at
                                        // least the expected total.
                                        timer.Change(-1, -1);
                                        if (FileTotalSize <= fileStream.Length)
                                        {
                                            if (DownloadProgressChanged != null)
                                            {
                                                try
                                                {
                                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                        DownloadProgressChanged(this,
                                                        new DownloadProgressChangeEventArgs(FileTotalSize, DownloadSize))));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any read or write error leaves this block and is
                                        // reported by the outer catch as a download failure.
                                        throw ex;
                                    }
                                    finally
                                    {
                                        if (responseStream != null)
                                        {
                                            responseStream.Close();
                                        }
                                        if (response != null)
                                        {
                                            response.Close();
                                        }
                                        if (request != null)
                                        {
                                            request.Abort();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The free-space test compares against the remaining length only,
                                // so the bytes already in the temp file are not counted twice.
                                response.Close();
                                if (DownloadFailed != null)
                                {
                                    int Progress = 0;
                                    if (FileTotalSize > 0)
                                    {
                                        // Progress compares bytes held with the total, e.g. 40 MB
                                        // of 100 MB reports 40.
                                        Progress = (int)((DownloadSize * 100) / FileTotalSize);
                                    }
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        DownloadFailed(this, new DownloadFailedEventArgs(Session.CALVIVOLanguagePacks.InsufficientDiskSpace, Progress))));
                                }
                                return false;
                            }
                        }
                        #endregion

                        // The temp file is closed here, before the rename below, so this handle no
                        // longer holds it when it is moved.
                        fileStream.Flush();
                        fileStream.Close();
                        fileStream.Dispose();
                        fileStream = null;

                        // Success needs exactly the expected byte count and at least one byte; a
                        // short or empty body leaves the temp file in place and reports failure.
                        // Example: 100 MB expected and 99 MB received stays as app.download.
                        if (DownloadSize == FileTotalSize && DownloadSize > 0)
                        {
                            File.Move(strDownloadTmpFilePath, strDownloadFilePath);
                            isDownloadSuccess = true;
                        }
                        else
                        {
                            #region 下载不成功
                            try
                            {
                                if (DownloadFailed != null)
                                {
                                    int Progress = 0;
                                    if (DownloadSize > 0)
                                    {
                                        if (FileTotalSize > 0)
                                        {
                                            Progress = (int)((DownloadSize * 100) / FileTotalSize);
                                        }
                                    }
                                    // The failure raised for a short download has an empty
                                    // message. Its progress counts the bytes received, since the
                                    // stream has already been set to null.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        DownloadFailed(this, new DownloadFailedEventArgs("", Progress))));
                                }
                            }
                            catch { }
                            #endregion
                        }
                    }
                    else
                    {
                        FileInfo fileInfo = new FileInfo(strDownloadFilePath);
                        FileTotalSize = fileInfo.Length;
                        isDownloadSuccess = true;
                    }

                    // Both the successful and the short-download paths reach this point and clear
                    // the stored address and folder, so only a stop or an exception leaves them
                    // for StartDownload to reuse; the name and the unzip flags are kept.
                    strDownloadAddress = "";
                    this.strDownloadFilePath = "";

                    #region 下载完成调用DownloadCompleted
                    if (isDownloadSuccess)
                    {
                        if (DownloadCompleted != null)
                        {
                            // Unlike the other events this uses Invoke, which blocks until the
                            // completion handlers have run on the UI thread, so they finish before
                            // unzipping starts. The event gets the address without its query
                            // string and the final file path.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                DownloadCompleted(this, new DownloadCompletedEventArgs(address, strDownloadFilePath))));
                        }
                        if (needUnzip)
                        {
                            // The archive unpacks into the folder that holds the downloaded file,
                            // which is the folder given to this method.
                            UnZip(strDownloadFilePath, Path.GetDirectoryName(strDownloadFilePath), isDeleteDownloadFile);
                        }
                    }
                    #endregion
                    #endregion
                }
                catch (Exception ex)
                {
                    #region 未知异常处理
                    try
                    {
                        if (DownloadFailed != null)
                        {
                            int Progress = 0;
                            if (fileStream != null)
                            {
                                if (FileTotalSize > 0)
                                {
                                    // Progress uses the stream's length while it is still open;
                                    // once the stream has been closed and set to null, for example
                                    // when the rename fails, it reports 0.
                                    Progress = (int)((fileStream.Length * 100) / FileTotalSize);
                                }
                            }
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            DownloadFailed(this, new DownloadFailedEventArgs(ex.Message, Progress))));
                        }
                        // Returns false whether or not a handler is subscribed; the finally block
                        // below still runs first.
                        return false;
                    }

                    catch { }
                    #endregion
                }
                finally
                {
                    #region 文件大小记录
                    // Releases the reservation made after the response arrived. If no response was
                    // received, or the file already existed, nothing was reserved or subtracted.
                    Session.DownloadFileTotalSize -= ReservedSize;
                    #endregion

                    #region 时间控件
                    // Stopping and disposing the timer here covers every exit, including the early
                    // returns above.
                    if (timer != null)
                    {
                        timer.Change(-1, -1);
                        timer.Dispose();
                    }
                    #endregion

                    #region 文件流释放
                    if (fileStream != null)
                    {
                        // A stream already closed by the stop path reports CanRead as false and is
                        // not flushed again.
                        if (fileStream.CanRead) { fileStream.Flush(); }
                        fileStream.Close();
                        fileStream.Dispose();
                        fileStream = null;
                    }
                    #endregion
                }
            }
            return isDownloadSuccess;
        }

        /// <summary>
        /// 解压压缩文件（可自动创建目录）
        /// </summary>
        /// <param name="strZipFileFullPath">压缩文件路径</param>
        /// <param name="strUnZipFilesDirectory">解压文件夹目录</param>
        public void UnZip(string strZipFileFullPath, string strUnZipFilesDirectory, bool isDeleteZipFile = false)
        {
            // Every outcome is reported through events posted with BeginInvoke, so handlers may
            // run after this method has returned. A missing file is reported with progress 0
            // before any timer is created.
            if (!File.Exists(strZipFileFullPath))
            {
                if (UnZipFailed != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    UnZipFailed(this, new UnZipFailedEventArgs("文件不存在", 0))));
                }
                return;
            }
            double zipFileLength = 0;
            double unZipCompletedLength = 0;
            Timer timer = null;
            try
            {
                // Only the extension is checked, ignoring case; in both cases the content is read
                // through ZipInputStream.
                string extension = Path.GetExtension(strZipFileFullPath).ToLower();
                if (extension == ".zip" || extension == ".rar")
                {
                    #region 判断解压文件夹目录是否存在
                    if (!Directory.Exists(strUnZipFilesDirectory))
                    {
                        Directory.CreateDirectory(strUnZipFilesDirectory);
                    }
                    #endregion

                    #region 使用Timer实时监控文件解压进度
                    // Every 100 ms the timer posts unZipCompletedLength over zipFileLength as a
                    // whole percentage, but only while that ratio is below 1; zipFileLength is
                    // still 0 at the first ticks, so they post nothing. Example: 12,500,000 of
                    // 50,000,000 gives 25.
                    timer = new Timer(obj =>
                    {
                        if (UnZipProgressChanged != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (unZipCompletedLength < zipFileLength)
                                {
                                    UnZipProgressChanged(this, new UnZipProgressChangedEventArgs((int)((unZipCompletedLength / zipFileLength) * 100)));
                                }
                            }));
                        }
                    }, null, 0, 100);
                    #endregion

                    #region 回调函数：解压开始
                    if (UnZipStart != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        UnZipStart(this, new UnZipStartEventArgs(strZipFileFullPath))));
                    }
                    #endregion

                    #region 使用ZipInputStream读取压缩文件解码
                    // Opened with delete sharing, so the archive can be deleted below while it is still open.
                    using (ZipInputStream stream = new ZipInputStream(File.Open(strZipFileFullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete)))
                    {
                        // The archive file's length is the divisor for every progress value, both
                        // in the timer and in the catch below.
                        zipFileLength = new FileInfo(strZipFileFullPath).Length;

                        List<string> files = new List<string>();
                        #region 在文件没有全部解压完之前一直读取压缩包，按指定格式存储到指定目录
                        ZipEntry theEntry;
                        while ((theEntry = stream.GetNextEntry()) != null)
                        {
                            string fileName = Path.GetFileName(theEntry.Name);

                            // Every entry name, folder entries included, is recorded in archive
                            // order; this list is what UnZipCompleted receives.
                            files.Add(theEntry.Name);

                            // GetEntryFullPath throws for an entry that resolves outside the
                            // target folder, which aborts the whole unpack through the catch
                            // below; files already written stay on disk.
                            string strEntryFullPath = GetEntryFullPath(strUnZipFilesDirectory, theEntry.Name);

                            // An empty file name means the entry names a folder, which is only
                            // created; otherwise the parent folders are created and the file is
                            // written, replacing any existing file of that name.
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                string FileDirectoryName = Path.GetDirectoryName(strEntryFullPath);
                                if (!Directory.Exists(FileDirectoryName))
                                {
                                    Directory.CreateDirectory(FileDirectoryName);
                                }
                                using (FileStream streamWriter = File.Create(strEntryFullPath))
                                {
                                    int size = 1024;
                                    byte[] data = new byte[size];
                                    while (true)
                                    {
                                        #region 指定停止解压
                                        // The shared stop flag is checked before each 1 KB read. A
                                        // stop sets it back to false and returns without
                                        // UnZipCompleted and without deleting the archive; the
                                        // partly written file is closed by its using block and the
                                        // timer is disposed in the finally.
                                        if (this.isStopDownload)
                                        {
                                            timer.Change(-1, -1);
                                            this.isStopDownload = !this.isStopDownload;
                                            return;
                                        }
                                        #endregion
                                        try
                                        {
                                            size = stream.Read(data, 0, data.Length);
                                        }
                                        catch (Exception)
                                        {
                                            // A read error (damaged or truncated archive) ends
                                            // the whole unpack through the failure handler below,
                                            // so the archive is neither reported done nor deleted.
                                            throw;
                                        }
                                        if (size <= 0)
                                        {
                                            break;
                                        }
                                        streamWriter.Write(data, 0, size);
                                        // Progress is the input stream's position, which the timer
                                        // divides by the archive file's length.
                                        unZipCompletedLength = stream.Position;
                                    }
                                }
                            }
                            else
                            {
                                string FileDirectoryName = Path.GetDirectoryName(strEntryFullPath);
                                if (!Directory.Exists(FileDirectoryName))
                                {
                                    Directory.CreateDirectory(FileDirectoryName);
                                }
                            }
                        }
                        #endregion

                        #region 解压完成返回结果
                        // The completed length is set to the full length before 100 is posted;
                        // because each queued tick checks the ratio when it runs on the UI thread,
                        // even a tick already queued then posts nothing below it.
                        timer.Change(-1, -1);
                        unZipCompletedLength = zipFileLength;
                        if (UnZipProgressChanged != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            UnZipProgressChanged(this, new UnZipProgressChangedEventArgs(100))));
                        }
                        if (UnZipCompleted != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            UnZipCompleted(this, new UnZipCompletedEventArgs(strZipFileFullPath, strUnZipFilesDirectory, files))));
                        }

                        try
                        {
                            if (isDeleteZipFile)
                            {
                                // The delete runs while the archive is still open inside the using
                                // block; a failed delete is ignored and does not turn the result
                                // into a failure.
                                File.Delete(strZipFileFullPath);
                            }
                        }
                        catch { }
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // Any other extension is refused with progress 0 without the file being
                    // opened.
                    unZipCompletedLength = zipFileLength;
                    if (UnZipFailed != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        UnZipFailed(this, new UnZipFailedEventArgs("不是正确的安装包", 0))));
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if (timer != null)
                    {
                        timer.Change(-1, -1);
                    }
                    if (UnZipFailed != null)
                    {
                        int Progress = 0;
                        if (zipFileLength > 0)
                        {
                            // Example: failing at 30,000,000 of 50,000,000 bytes reports 60; the
                            // cap keeps a position past the file length from reporting more than
                            // 100.
                            Progress = (int)((unZipCompletedLength * 100) / zipFileLength);
                            if (Progress > 100)
                            {
                                Progress = 100;
                            }
                        }
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        UnZipFailed(this, new UnZipFailedEventArgs(ex.Message, Progress))));
                    }
                }
                catch { }
            }
            finally
            {
                // The timer is disposed on every path, including the stop return inside the read
                // loop.
                if (timer != null)
                {
                    timer.Change(-1, -1);
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// 停止下载
        /// </summary>
        public void StopDownload()
        {
            // Only sets the flag; a running download or unzip loop notices it after its current 1
            // KB chunk and clears it again, and only the download loop raises DownloadStopped. If
            // nothing is running, the next DownloadFileToWebUrl clears it, but a direct UnZip call
            // would stop at its first chunk.
            this.isStopDownload = true;
        }

        /// <summary>
        /// 继续下载
        /// </summary>
        public void StartDownload()
        {
            // Resumes with the last stored arguments, so the temp file of a custom name is found
            // again. Once a download has completed, the address and folder are empty.
            DownloadFileToWebUrl(strDownloadAddress, strDownloadFilePath, isDownloadNeedUnzip, strDownloadName, isDownloadDeleteFile);
        }

        /// <summary>
        /// 获取网络图片
        /// </summary>
        /// <param name="strImageUrl">网络图片url</param>
        /// <returns>BitmapImage对象</returns>
        public static BitmapImage GetWebImage(string strImageUrl)
        {
            // Reads the whole response into memory and gives the image its own copy of the bytes;
            // the MemoryStream handed to StreamSource is not disposed here, so the image can still
            // read from it. Any failure, such as a bad address or unreadable image data, returns
            // null instead of throwing.
            BitmapImage image = null;
            try
            {
                // The request and the read run synchronously on the calling thread.
                using (WebResponse response = WebRequest.Create(strImageUrl).GetResponse())
                {
                    Stream SourceStream = response.GetResponseStream();
                    MemoryStream memStream = new MemoryStream();
                    #region 读取远程文件写入内存
                    int i = 0;
                    byte[] buffer = new byte[1024];
                    while ((i = SourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memStream.Write(buffer, 0, i);
                    }
                    #endregion
                    image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(memStream.ToArray());
                    image.EndInit();
                    SourceStream.Dispose();
                    memStream.Dispose();
                }
            }
            catch (Exception)
            {
                image = null;
            }
            return image;
        }

        #endregion

        #region 私有工具类
        /// <summary>
        /// 获取压缩包条目在解压目录下的完整路径
        /// </summary>
        /// <param name="strBaseDirectory">解压文件夹目录</param>
        /// <param name="strEntryName">压缩包条目名</param>
        /// <returns></returns>
        private static string GetEntryFullPath(string strBaseDirectory, string strEntryName)
        {
            // Both paths are made absolute and the base gets exactly one trailing backslash, so
            // the prefix test matches only the folder itself and what lies under it. Example: base
            // D:\out with entry ..\x.txt resolves to D:\x.txt, which does not start with D:\out\
            // and throws; ..\output\a resolving to D:\output\a is refused the same way.
            string strBaseFullPath = Path.GetFullPath(strBaseDirectory).TrimEnd('\\', '/') + "\\";
            string strFullPath = Path.GetFullPath(Path.Combine(strBaseFullPath, strEntryName));
            // Case is ignored in the comparison, as Windows paths are compared without case.
            if (!strFullPath.StartsWith(strBaseFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("解压文件路径无效: " + strEntryName);
            }
            return strFullPath;
        }

        /// <summary>
        /// 获取不重复的文件路径
        /// </summary>
        /// <param name="strFileFullPath"></param>
        /// <returns></returns>
        private string GetNewPathForDupes(string strFileFullPath)
        {
            // Example: if a.zip and a(1).zip exist, the loop tries a(1).zip and then returns
            // a(2).zip; the number is always added to the original base name, never appended
            // again. A path that does not exist is returned unchanged.
            var directory = Path.GetDirectoryName(strFileFullPath);
            var filename = Path.GetFileNameWithoutExtension(strFileFullPath);
            var fileext = Path.GetExtension(strFileFullPath);
            var seq = 1;

            // 循环累加，直到文件不存在为止
            while (File.Exists(strFileFullPath))
            {
                var newFilename = String.Format("{0}({1}){2}", filename, seq, fileext);
                strFileFullPath = Path.Combine(directory, newFilename);
                seq++;
            }
            return strFileFullPath;
        }

        /// <summary>
        /// 判断磁盘剩余空间
        /// </summary>
        /// <param name="strDeviceName">磁盘设备名</param>
        /// <returns>返回磁盘剩余空间，找不到磁盘时返回0</returns>
        private long GetBaseDiskFreeSize(string strDeviceName)
        {
            // Returns 0 when no drive name matches, for example with a network path. The caller
            // then treats the disk as full.
            long remainingDiskSize = 0;
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                // Drive names have the form "C:\", which matches what Path.GetPathRoot returns for
                // a local path. The comparison ignores case, so "c:\" matches too.
                if (string.Equals(d.Name, strDeviceName, StringComparison.OrdinalIgnoreCase))
                {
                    // TotalFreeSpace is the drive's whole free space, without regard to any
                    // per-user quota.
                    remainingDiskSize = d.TotalFreeSpace;
                    break;
                }
            }
            return remainingDiskSize;
        }
        #endregion
    }
    #endregion

    #region 下载事件参数类

    /// <summary>
    /// 下载进度条配置类
    /// </summary>
    [Serializable]  //序列化标记
    public class DownloadConfig
    {
        /// <summary>
        /// 下载文件名称
        /// </summary>
        public string FileFullName { get; set; }//下载文件名称

        /// <summary>
        /// 下载Url
        /// </summary>
        public string DownloadUrl { get; set; }//下载Url

        /// <summary>
        /// 当前已下载位置
        /// </summary>
        public long CurrentDownloadLocation { get; set; }//当前已下载位置

        /// <summary>
        /// 下载文件总大小
        /// </summary>
        public long FileTotalSize { get; set; }//下载文件总大小
    }

    /// <summary>
    /// 自定义下载事件参数
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        /// <summary>
        /// 让业务逻辑识别
        /// </summary>
        public object Identity { get; set; }
    }

    /// <summary>
    /// 下载进度变化时触发的事件。
    /// </summary>
    public class DownloadProgressChangeEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DownloadProgressChangeEventArgs(long FileTotalSize, long DownloadSize)
        {
            this.FileTotalSize = FileTotalSize;
            this.DownloadSize = DownloadSize;
        }

        /// <summary>
        /// 文件总大小
        /// </summary>
        public long FileTotalSize { get; }

        /// <summary>
        /// 已下文件总大小
        /// </summary>
        public long DownloadSize { get; }

        /// <summary>
        /// 当前下载进度
        /// </summary>
        public int Progress
        {
            get
            {
                // Example: 1,500 of 4,000 bytes gives 37, since integer division drops the
                // fraction; the product is computed in long, and a total of 0 gives 0.
                int Progress = 0;
                if (FileTotalSize > 0)
                {
                    Progress = (int)((DownloadSize * 100) / FileTotalSize);
                }
                return Progress;
            }
        }
    }

    /// <summary>
    /// 下载完成时触发的事件。
    /// </summary>
    public class DownloadCompletedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DownloadCompletedEventArgs(string DownloadUrl, string DownloadFileFullPath)
        {
            this.DownloadUrl = DownloadUrl;
            this.DownloadFileFullPath = DownloadFileFullPath;
        }

        /// <summary>
        /// 下载Url
        /// </summary>
        public string DownloadUrl { get; }

        /// <summary>
        /// 下载文件全路径
        /// </summary>
        public string DownloadFileFullPath { get; }
    }

    /// <summary>
    /// 下载失败时引发的事件。
    /// </summary>
    public class DownloadFailedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DownloadFailedEventArgs(string DownloadFailedMessage, int Progress)
        {
            this.DownloadFailedMessage = DownloadFailedMessage;
            this.Progress = Progress;
        }

        /// <summary>
        /// 下载失败错误信息
        /// </summary>
        public string DownloadFailedMessage { get; }

        /// <summary>
        /// 下载失败时的进度
        /// </summary>
        public int Progress { get; }
    }

    /// <summary>
    /// 开始下载时获取文件信息事件
    /// </summary>
    public class DownloadGetFileInfoEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DownloadGetFileInfoEventArgs(long FileSize, string DownloadFilePath)
        {
            this.FileSize = FileSize;
            this.DownloadFilePath = DownloadFilePath;
        }

        /// <summary>
        /// 文件总大小
        /// </summary>
        public long FileSize { get; }

        /// <summary>
        /// 下载文件存放路径
        /// </summary>
        public string DownloadFilePath { get; }
    }

    /// <summary>
    /// 下载停止事件
    /// </summary>
    public class DownloadStoppedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DownloadStoppedEventArgs()
        {

        }
    }

    /// <summary>
    /// 下载文件解压缩进度
    /// </summary>
    public class UnZipProgressChangedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="UnZipProgress"></param>
        public UnZipProgressChangedEventArgs(int UnZipProgress)
        {
            this.UnZipProgress = UnZipProgress;
        }

        /// <summary>
        /// 解压缩进度
        /// </summary>
        public int UnZipProgress { get; }
    }

    /// <summary>
    /// 开始解压缩时触发的事件。
    /// </summary>
    public class UnZipStartEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnZipStartEventArgs(string FilePath)
        {
            this.FilePath = FilePath;
        }

        /// <summary>
        /// 解压文件路径
        /// </summary>
        public string FilePath { get; }
    }

    /// <summary>
    /// 解压缩成功时触发的事件。
    /// </summary>
    public class UnZipCompletedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnZipCompletedEventArgs(string strZipFilePath, string strUnZipFilesDirectory, List<string> Files)
        {
            this.ZipFileFullPath = strZipFilePath;
            this.UnZipFilesDirectory = strUnZipFilesDirectory;
            // The list is kept by reference, the same one UnZip filled.
            this.Files = Files;
        }

        /// <summary>
        /// 解压压缩包全路径
        /// </summary>
        public string ZipFileFullPath { get; }

        /// <summary>
        /// 解压文件存储目录
        /// </summary>
        public string UnZipFilesDirectory { get; }

        /// <summary>
        /// 解压缩的文件列表
        /// </summary>
        public List<string> Files { get; }
    }

    /// <summary>
    /// 解压缩失败时触发的事件。
    /// </summary>
    public class UnZipFailedEventArgs : CustomEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnZipFailedEventArgs(string UnZipFailedMessage, int Progress)
        {
            this.UnZipFailedMessage = UnZipFailedMessage;
            this.Progress = Progress;
        }

        /// <summary>
        /// 解压缩失败错误信息
        /// </summary>
        public string UnZipFailedMessage { get; }

        /// <summary>
        /// 解压缩失败时的进度
        /// </summary>
        public int Progress { get; }
    }
    #endregion
}
