/*
 * Asks the Windows Shell for a thumbnail image of a file and returns it as a GDI+ Bitmap.
 * GetThumbnail creates a shell item for the path and requests an image of DesiredSize from the
 * item's image factory. It then copies the returned GDI bitmap handle into a managed Bitmap and
 * frees the handle. Any failure along the way is logged and yields null.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CALVIVO.Common
{
    /// <summary>
    /// 通过 Windows Shell 获取文件（视频）的缩略图
    /// </summary>
    public class ShellThumbnail
    {
        [ComImport, Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            void GetImage(ShellSize size, int flags, out IntPtr hBitmap);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ShellSize
        {
            public int Width;
            public int Height;
        }

        /// <summary>
        /// Because PreserveSig is false, a failing HRESULT, such as one caused by an unparsable
        /// path, surfaces as an exception, which GetThumbnail's catch turns into null.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateItemFromParsingName(string path, IntPtr bindContext, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 缩略图大小
        /// </summary>
        public Size DesiredSize { get; set; }

        /// <summary>
        /// 获取缩略图，失败时返回 null
        /// </summary>
        public Bitmap GetThumbnail(string strFilePath)
        {
            try
            {
                IShellItemImageFactory factory;
                SHCreateItemFromParsingName(strFilePath, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out factory);
                IntPtr hBitmap;
                // 0x8: SIIGBF_THUMBNAILONLY
                factory.GetImage(new ShellSize() { Width = DesiredSize.Width, Height = DesiredSize.Height }, 0x8, out hBitmap);
                // FromHbitmap builds a separate GDI+ bitmap from the handle, so the handle can be
                // released right after without affecting the returned image.
                Bitmap bitmap = Image.FromHbitmap(hBitmap);
                DeleteObject(hBitmap);
                return bitmap;
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog("获取缩略图失败：" + strFilePath, ex);
                return null;
            }
        }
    }
}
