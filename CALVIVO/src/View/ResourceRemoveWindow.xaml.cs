/*
 * Confirms the removal of one resource. On load it shows the cached icon, the name and the on-disk
 * size of the resource's download folder. On OK it deletes the resource's XML record and its local
 * data, and the caller gets DialogResult true; Cancel gives false. With the delete-file box
 * ticked, the download folder under Session.DownloadPath is also removed, and failures in that
 * step are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;
using Scripting;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceRemoveWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceRemoveWindow : BaseChildWindow
    {
        /// <summary>
        /// The parameterless constructor leaves this null; then Loaded shows nothing, and OK only
        /// closes the dialog with true.
        /// </summary>
        private ResourceDataModel resourceData;

        public ResourceRemoveWindow()
        {
            InitializeComponent();
        }

        public ResourceRemoveWindow(ResourceDataModel resourceData)
            : this()
        { 
            this.resourceData = resourceData;
        }

        private void LoadResourceData()
        {
            //获取资源图片
            string picUrl = string.Format("{0}\\{1}\\{1}{2}", Session.CachePath, resourceData.resId,Path.GetExtension(resourceData.picUrl));
            // The icon path is CachePath\resId\resId plus the extension of picUrl, e.g. resId "42"
            // with "a.jpg" gives CachePath\42\42.jpg.
            bdResourceIcon.Background = Common.ImageHelper.instance.GetResourceBackground(picUrl,true);
            //获取资源名称
            this.txtResourceName.ToolTip=this.txtResourceName.Text = resourceData.name;

            //获取资源大小
            string downloadFolder = string.Format("{0}\\{1}", Session.DownloadPath, resourceData.resId);
            // The size comes from the Scripting runtime's FileSystemObject, whose Folder.Size
            // counts subfolders too. The value is turned into a string and parsed to long, and if
            // parsing fails the size text is left unchanged.
            if (System.IO.Directory.Exists(downloadFolder))
            {
                FileSystemObject fso = new FileSystemObject();
                string size = fso.GetFolder(downloadFolder).Size.ToString();
                long fileByteSize = 0;
                if (long.TryParse(size, out fileByteSize))
                {
                    txtFileSize.Text = ChangeFileSizeUnit(fileByteSize);
                }
            }
            else
            {
                // A missing download folder shows the language pack's unknown-size text instead of
                // a number.
                txtFileSize.Text = CALVIVO.Common.Session.CALVIVOLanguagePacks.UnknowResourceSize;
            }
        }

        /// <summary>
        /// 文件大小字节数转换为带单位的大小字符串
        /// </summary>
        /// <param name="fileByteLength"></param>
        /// <returns></returns>
        private string ChangeFileSizeUnit(long fileByteLength)
        {
            string strSize = "";
            // Divided as a double, so sizes below 1024 bytes and fractions of a KB are kept.
            double resSize = fileByteLength / 1024.0;
            // Units step up only when the value is strictly above 1024, so exactly 1 MB shows as
            // "1024.00KB". For example, 1,572,864 bytes gives 1536 KB, then 1.5 MB, shown as
            // "1.50MB"; values above 1024 GB stay in GB.
            if (resSize > 1024)
            {
                resSize = resSize / 1024;
                if (resSize > 1024)
                {
                    resSize = resSize / 1024;
                    strSize = string.Format("{0}GB", resSize.ToString("0.00"));
                }
                else
                    strSize = string.Format("{0}MB", resSize.ToString("0.00"));
            }
            else
                strSize = string.Format("{0}KB", resSize.ToString("0.00"));

            return strSize;

        }
        

        #region 重写方法

        //页面设置语言加载方法
        protected override void SetLanguage()
        {
            this.DataContext=Session.CALVIVOLanguagePacks;
        }

        #endregion
        
        #region 窗口事件

        private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (resourceData != null)
            {
                LoadResourceData();
            }
        }

        private void btnOk_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (resourceData != null)
            {
                // Deletes the XML record matched by resId from the parent node of the resource's
                // type; other types skip this step.
                if (resourceData.ResourceType == ResourceType.App)
                {
                    XMLDocumentHelper.DeleteXmlNode("AppResource", new Dictionary<string, string>() { { "resId", resourceData.resId } });
                }

                else if (resourceData.ResourceType == ResourceType.Video)
                {
                    XMLDocumentHelper.DeleteXmlNode("VideoResource", new Dictionary<string, string>() { { "resId", resourceData.resId } });
                }

                // IsChecked is a nullable bool, so an indeterminate box counts as unchecked.
                if (this.chkIsDeleteFile.IsChecked.HasValue && this.chkIsDeleteFile.IsChecked.Value)
                {
                    try
                    {
                        // DeleteLocalResource runs in both branches. Only this branch also removes
                        // the whole download folder recursively, and it catches and logs an
                        // exception from either step.
                        DataInterface.instance.DeleteLocalResource(resourceData);

                        string downloadFolder = string.Format("{0}\\{1}", Session.DownloadPath, resourceData.resId);
                        if (System.IO.Directory.Exists(downloadFolder))
                        {
                            System.IO.Directory.Delete(downloadFolder, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteOperationLog(ex.Message, ex);
                    }
                }
                else
                    DataInterface.instance.DeleteLocalResource(resourceData);
            }
            // Closes the dialog reporting true, even when a deletion failed and was only logged.
            this.DialogResult = true;
        }

        private void btnCancel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }
}
