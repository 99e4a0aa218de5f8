/*
 * Declares events for download and unzip progress, and offers helpers that pick a target file name
 * that does not clash and check that a destination drive has room. CheckDiskCanUse resolves the
 * path's drive root and asks GetBaseDiskFreeSize for that drive's free space. When the check
 * fails, it fills the out message from the language pack.
 */
using System.IO;
using System.IO.Compression;
using System.Net;


namespace CALVIVO.Common
{
    public class WebDownloadHelper_Copy
    {

        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event DownloadCompletedEventHandler DownloadCompleted;
        public event DownloadFailedEventHandler DownloadFailed;
        public event DownloadGetFileInfoEventHandler DownloadGetFileInfo;

        public event UnZipStartEventHandler UnZipStart;
        public event UnZipProgressChangedEventHandler UnZipProgressChanged;
        public event UnZipCompletedEventHandler UnZipCompleted;
        public event UnZipFailedEventHandler UnZipFailed;


        private HttpWebRequest httpWebRequest;
        private HttpWebResponse httpWebResponse;
        private Stream downloadStream;
        private long downloadSize;


        #region 初始化

        /// <summary>
        /// 获取不冲突的文件名称
        /// </summary>
        /// <param name="strFileFullPath"></param>
        /// <returns></returns>
        private string GetNewPathForDupes(string strFileFullPath)
        {
            string strDirectoryName = Path.GetDirectoryName(strFileFullPath);

            string strFileName = Path.GetFileNameWithoutExtension(strFileFullPath);

            string strExtension = Path.GetExtension(strFileFullPath);

            int i = 1;
            // The counter starts at 1 and is always applied to the original base name, so a.zip
            // becomes a(1).zip, then a(2).zip if that exists too; a path that is already free
            // comes back unchanged.
            while (File.Exists(strFileFullPath))
            {
                string strTemp = string.Format("{0}({1}){2}", strFileName, i, strExtension);

                strFileFullPath = Path.Combine(strDirectoryName, strTemp);

                i++;
            }
            return strFileFullPath;
        }
        /// <summary>
        /// 检查磁盘
        /// </summary>
        /// <param name="strDeviceName"></param>
        /// <returns></returns>
        private long GetBaseDiskFreeSize(string strDeviceName)
        {
            long result = 0;

            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                // Drive names take the form "C:\" and are matched without regard to case; a root
                // that matches no drive leaves the result at 0.
                if (string.Equals(drive.Name, strDeviceName, System.StringComparison.OrdinalIgnoreCase))
                {
                    result = drive.TotalFreeSpace;
                    break;
                }
            }
            return result;
        }



        /// <summary>
        /// 检查磁盘是否能使用
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public bool CheckDiskCanUse(string strPath, out string strMessage)
        {
            bool result = false;
            if (Path.IsPathRooted(strPath))
            {
                // GetFullPath and then GetPathRoot turn "d:\dl\x" into "d:\", which matches a
                // drive name; the drive must have more than 3081 bytes free to pass.
                if (GetBaseDiskFreeSize(Path.GetPathRoot(Path.GetFullPath(strPath))) > 3081)
                {
                    strMessage = string.Empty;
                    result = true;
                }
                else
                {

                    strMessage = Session.CALVIVOLanguagePacks.InsufficientDiskSpace; //"磁盘空间不足";
                }
            }
            else
            {
                // A relative path is rejected without looking at any drive.
                strMessage = Session.CALVIVOLanguagePacks.ValidFilePath; // "请输入一个合法的目录";
            }
            return result;
        }

        #endregion
    }
}
