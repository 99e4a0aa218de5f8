/*
 * Hosts a resource page with three panels (installed, downloading, favorite), shown one at a time
 * by a list's selection, and a list of last-played items read from the XML node "LastPlay". The
 * constructor publishes the control as a static instance and fills that list, and RefreshData
 * reloads it. Dropping a single file with a recognised app or video extension opens a modal
 * settings window. Clicking the border hides this view, shows ParentUI and raises GoBack.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.XPath;
using Microsoft.Win32;
using CALVIVO.Common;
using CALVIVO.Model;

#endregion

namespace CALVIVO.View
{
    public partial class ResourceView : BaseViewUserControl
    {
        /// <summary>
        /// Set by the constructor, so it always refers to the most recently constructed view.
        /// </summary>
        public static ResourceView instance { get; private set; }

        public ResourceView()
        {
            InitializeComponent();
            ResourceView.instance = this;

            this.LoadLastPlayData();
        }

        private void LoadLastPlayData()
        {
            // Clearing first makes each reload replace the list rather than append to it.
            lstLastPlay.Items.Clear();
            var datas = XMLDocumentHelper.GetXmlNodeChildsByName<ResourceDataModel>("LastPlay");
            foreach (var data in datas)
            {
                var item = new ResourceLastPlayItem() { DataValue = data };
                // Skips an item the list already holds, as judged by the item type's equality.
                if (!lstLastPlay.Items.Contains(item))
                    lstLastPlay.Items.Add(item);
            }
        }

        /// <summary>
        /// 刷新数据(重新加载各个列表)
        /// </summary>
        public void RefreshData()
        {
            this.LoadLastPlayData();
        }

        public event MouseButtonEventHandler GoBack;
        protected override void SetLanguage()
        {
            DataContext = Common.Session.CALVIVOLanguagePacks;
        }

        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            base.OnVisibilityChanged(sender, e);
            // Updates the static owner on every visibility change, so waiting dialogs attach to
            // the window that now contains this view.
            CustomWaiting.owner = Window.GetWindow(this);
        }

        /// <summary>
        /// GetResourceItem
        /// </summary>
        public ResourceItem GetResourceItem(string resId)
        {
            // The downloading list's item is preferred; otherwise the installed list's is returned.
            var result = downloadingView.GetResourceItem(resId) ?? installFinishView.GetResourceItem(resId);
            return result;
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Does nothing while the control has no Content, so the panels below are not touched
            // before they exist.
            if (Content == null) return;

            var lv = sender as ListView;
            if (lv != null)
            {
                // All panels are collapsed first and only the selected one is shown. A
                // SelectedIndex of -1 or above 2 leaves all three collapsed.
                installFinishView.Visibility = Visibility.Collapsed;
                downloadingView.Visibility = Visibility.Collapsed;
                favoriteView.Visibility = Visibility.Collapsed;
                switch (lv.SelectedIndex)
                {
                    case 0: installFinishView.Visibility = Visibility.Visible;break;
                    case 1: downloadingView.Visibility = Visibility.Visible;break;
                    case 2: favoriteView.Visibility = Visibility.Visible;break;
                }
            }
        }

        private void BaseViewUserControl_Drop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            try
            {
                var filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (filePaths != null)
                {
                    // A drop of more than one file replaces the drop data and opens nothing.
                    if (filePaths.Length > 1)
                    {
                        e.Data.SetData(DataFormats.FileDrop, new object());
                        return;
                    }
                    if (filePaths.Length == 1)
                    {                    
                        var extension = Path.GetExtension(filePaths[0]);
                        // Any marks an unrecognised extension. Path.GetExtension keeps the dot, so
                        // "a.b.txt" gives ".txt". The app list is checked before the video list,
                        // so an extension in both counts as App.
                        var resType =ResourceType.Any;

                        #region 
                        if (Session.AppResourceFileType.Contains(extension)) resType = ResourceType.App;
                        else if (Session.VideoResourceFileType.Contains(extension)) resType = ResourceType.Video;
                        #endregion

                        // Files of any other extension are ignored silently. Any exception while
                        // reading the drop is logged.
                        if(resType!=ResourceType.Any)
                        {
                            var customDlg = new ResourceSettingWindow(resType,filePaths[0]);
                            customDlg.Owner = Window.GetWindow(this);
                            // ShowDialog blocks until the settings window closes.
                            customDlg.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog(ex.Message, ex);
            }
        }

        private void BaseViewUserControl_DragEnter(object sender, DragEventArgs e)
        {
            if (e != null)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))//判断拖入的文件是否FileDrop格式
                {
                    // Any file drop is accepted here; filtering by count and extension happens
                    // only in the Drop handler.
                    e.Effects = DragDropEffects.All;
                }
                else
                    e.Effects = DragDropEffects.None;
            }
        }

        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            if (ParentUI != null)
            {
                if (ParentUI is BaseViewUserControl)
                    (ParentUI as BaseViewUserControl).Visibility = Visibility.Visible;
                else
                    ParentUI.Visibility = Visibility.Visible;
            }

            // Raised after the visibility switch, passing on the original mouse event arguments.
            if (GoBack != null)
                GoBack(this, e);
        }
    }
}
