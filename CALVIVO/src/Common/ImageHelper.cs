/*
 * Turns image files into WPF brushes and bitmaps, logging failures and returning null or a
 * fallback instead of throwing. GetResourceBackground can start from a placeholder in the
 * application resources. It replaces that placeholder with a frozen brush built from
 * GetImageForBitmapSource, which reads the whole file into memory before decoding.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CALVIVO.Common
{
    public class ImageHelper
    {
        /// <summary>
        /// One shared instance, created with the type and exposed read-only through the instance
        /// property.
        /// </summary>
        private static ImageHelper _instance = new ImageHelper();

        public static ImageHelper instance
        {
            get { return _instance;}
        }

        public ImageBrush GetResourceBackground(string strBackImagePath, bool needDefaultImage = true)
        {
            ImageBrush backgroundBrush = null;
            try
            {
                if (needDefaultImage)
                {
                    // This placeholder brush stays unfrozen and is returned as it is when the file
                    // is missing or fails to decode; with needDefaultImage false, that case
                    // returns null.
                    backgroundBrush = new ImageBrush((BitmapImage)Application.Current.Resources["ResourceView_Item_DefaultImage"]);
                }
                if (File.Exists(strBackImagePath))
                {
                    BitmapSource bimage = GetImageForBitmapSource(strBackImagePath);
                    if (bimage != null)
                    {
                        backgroundBrush = new ImageBrush(bimage);
                        // Freezing makes the brush unmodifiable and usable from threads other than
                        // the one that built it.
                        backgroundBrush.Freeze();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog("生成 ImageBrush 异常：" + ex.Message, ex, MessageType.None);
            }
            return backgroundBrush;
        }

        public BitmapSource GetImageForBitmapSource(string strFilePath)
        {
            BitmapImage bimage = null;
            try
            {
                if (File.Exists(strFilePath))
                {
                    // FileShare.ReadWrite lets the open succeed while another process holds the
                    // file open for writing.
                    using (FileStream fsReadStream = File.Open(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        MemoryStream msReadStream = new MemoryStream();
                        fsReadStream.CopyTo(msReadStream);
                        bimage = new BitmapImage();
                        bimage.BeginInit();
                        // The bitmap reads from its own memory copy, so nothing depends on the
                        // file stream that the using block closes.
                        bimage.StreamSource = new MemoryStream(msReadStream.ToArray());
                        bimage.EndInit();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog("生成 BitmapImage 异常:" + ex.Message, ex, MessageType.None);
                // A bitmap that failed to decode is not handed on.
                bimage = null;
            }
            return bimage;
        }
    }
}
