/*
 * Lists installed resources from two dictionaries keyed by resource id, one for App and one for
 * Video, behind two tabs that share one list but have separate pagers. currentResourceType tracks
 * the visible tab: SetListData, AddResourceItem and the tab buttons recount only that tab's pager
 * before redrawing, and LoadData ignores the hidden type. Entries are replaced by id, so an id
 * appears at most once per type, and other resource types are never stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceView_InstallFinish.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceView_InstallFinish : BaseViewUserControl
    {
        /// <summary>
        /// Points at the most recently constructed control; a later instance replaces it.
        /// </summary>
        public static ResourceView_InstallFinish instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by the first GetListData call and not cleared here, so the request goes out once.
        /// </summary>
        private bool isRunGetListDataMethod;//GetListData方法正在运行
        /// <summary>
        /// Starts on the App tab; only the two button handlers change it.
        /// </summary>
        private ResourceType currentResourceType = ResourceType.App;

        /// <summary>
        /// Rows per page and the TotalPage divisor: 18 installed apps give 2 pages, and 19 give 19
        /// / 9 + 1 = 3.
        /// </summary>
        private int pageSize = 9;
        private Dictionary<string, ResourceItem> dicInstallFinish_App = new Dictionary<string, ResourceItem>();
        private Dictionary<string, ResourceItem> dicInstallFinish_Video = new Dictionary<string, ResourceItem>();

        public ResourceView_InstallFinish()
        {
            this.InitializeComponent();
            instance = this;
            this.GetListData();
        }

        /// <summary>
        /// Shows one page from the given type's dictionary. Out-of-range indices on a partial last
        /// page land in the empty catch and are skipped. The hidden tab's type is not shown, as
        /// the list is shared by both tabs.
        /// </summary>
        private void LoadData(ResourceType resourceType)
        {
            // Requests for the hidden tab's type return before the list is cleared, so the visible
            // page stays as it is.
            if (resourceType != this.currentResourceType)
            {
                return;
            }
            // Items are removed one at a time until the shared list is empty, then the current
            // page is added.
            while (this.lstInstallFinish.Items.Count > 0)
            {
                this.lstInstallFinish.Items.RemoveAt(0);
            }

            if (resourceType == ResourceType.App)
            {
                List<ResourceItem> listResourceItem_App = this.dicInstallFinish_App.Values.ToList();               
                for (int i = 0; i < this.pageSize; i++)
                {
                    // CurrentPageIndex is 1-based: with 20 apps, page 3 reads indices 18 to 26,
                    // finds only 18 and 19, and the empty catch swallows the seven
                    // ArgumentOutOfRangeException throws.
                    int index = (this.tpInstallFinish_App.CurrentPageIndex - 1) * this.pageSize + i;
                    try
                    {
                        ResourceItem resourceItem = listResourceItem_App[index];
                        this.lstInstallFinish.Items.Add(resourceItem);
                    }
                    catch
                    { }
                }
            }
            else if (resourceType == ResourceType.Video)
            {
                List<ResourceItem> listResourceItem_Video = this.dicInstallFinish_Video.Values.ToList();               
                for (int i = 0; i < this.pageSize; i++)
                {
                    // Uses the same paging as the App branch, with the video pager's index.
                    int index = (this.tpInstallFinish_Video.CurrentPageIndex - 1) * this.pageSize + i;
                    try
                    {
                        ResourceItem resourceItem = listResourceItem_Video[index];
                        this.lstInstallFinish.Items.Add(resourceItem);
                    }
                    catch (Exception)
                    { }
                }
            }
        }
        
        //设置数据源
        public void SetListData(ObservableCollection<ResourceDataModel> lstResources)
        {
            foreach (var model in lstResources)
            {
                // Only InstallFinished models are taken. Each becomes a new ResourceItem that
                // replaces any entry with the same id, so a repeated load refreshes data without
                // the duplicate key exception Add would throw.
                if (model.ResourceStatus == ResourceStatu.InstallFinished)
                {
                    if (model.ResourceType == ResourceType.App)
                    {
                        if (this.dicInstallFinish_App.ContainsKey(model.resId))
                        {
                            this.dicInstallFinish_App.Remove(model.resId);
                        }
                        this.dicInstallFinish_App.Add(model.resId, new ResourceItem() { DataValue = model });
                    }
                    else if (model.ResourceType == ResourceType.Video)
                    {
                        if (this.dicInstallFinish_Video.ContainsKey(model.resId))
                        {
                            this.dicInstallFinish_Video.Remove(model.resId);
                        }
                        this.dicInstallFinish_Video.Add(model.resId, new ResourceItem() { DataValue = model });
                    }
                }
            }

            // Also forces pager visibility to match the current tab; the hidden pager's count
            // waits until its button is pressed.
            if (this.currentResourceType == ResourceType.App)
            {
                // With 9 apps the App pager gets 1 page, and with 0 apps it gets 0.
                this.tpInstallFinish_App.TotalPage = this.dicInstallFinish_App.Count % this.pageSize == 0 ? this.dicInstallFinish_App.Count / this.pageSize : this.dicInstallFinish_App.Count / this.pageSize + 1;
                this.tpInstallFinish_App.Visibility = Visibility.Visible;
                this.tpInstallFinish_Video.Visibility = Visibility.Collapsed;
                this.LoadData(ResourceType.App);
            }
            else if (this.currentResourceType == ResourceType.Video)
            {
                // The Video branch mirrors App: only the visible pager is shown and recounted.
                this.tpInstallFinish_Video.TotalPage = this.dicInstallFinish_Video.Count % this.pageSize == 0 ? this.dicInstallFinish_Video.Count / this.pageSize : this.dicInstallFinish_Video.Count / this.pageSize + 1;
                this.tpInstallFinish_Video.Visibility = Visibility.Visible;
                this.tpInstallFinish_App.Visibility = Visibility.Collapsed;
                this.LoadData(ResourceType.Video);
            }
        }

        //从本地接口获取数据
        public void GetListData()
        {
            if (!this.isRunGetListDataMethod)
            {
                this.isRunGetListDataMethod = true;

                DataInterface.instance.GetLocalResource(ResourceType.Any, ResourceStatu.InstallFinished, "Web", -1, 10000);
            }
        }

        //添加一个资源条目
        public void AddResourceItem(string strResourceId, ResourceItem resourceItem, ResourceType resourceType)
        {
            // Invalid input skips the insert, but the visible tab is still recounted and redrawn
            // below.
            if (resourceItem != null && !string.IsNullOrEmpty(strResourceId))
            {
                if (resourceType == ResourceType.App)
                {
                    // Removing first keeps Add from throwing when the id is already listed; the
                    // new item replaces the old one.
                    if (this.dicInstallFinish_App.ContainsKey(strResourceId))
                    {
                        this.dicInstallFinish_App.Remove(strResourceId);
                    }
                    this.dicInstallFinish_App.Add(strResourceId, resourceItem);
                }
                else if (resourceType == ResourceType.Video)
                {
                    if (this.dicInstallFinish_Video.ContainsKey(strResourceId))
                    {
                        this.dicInstallFinish_Video.Remove(strResourceId);
                    }
                    this.dicInstallFinish_Video.Add(strResourceId, resourceItem);
                }
            }

            // Recounting follows currentResourceType, not resourceType: an item added for the
            // hidden tab is stored, and its pager is updated only when that tab is selected.
            if (this.currentResourceType == ResourceType.App)
            {
                this.tpInstallFinish_App.TotalPage = this.dicInstallFinish_App.Count % this.pageSize == 0 ? this.dicInstallFinish_App.Count / this.pageSize : this.dicInstallFinish_App.Count / this.pageSize + 1;
                this.LoadData(ResourceType.App);
            }
            else if (this.currentResourceType == ResourceType.Video)
            {
                this.tpInstallFinish_Video.TotalPage = this.dicInstallFinish_Video.Count % this.pageSize == 0 ? this.dicInstallFinish_Video.Count / this.pageSize : this.dicInstallFinish_Video.Count / this.pageSize + 1;
                this.LoadData(ResourceType.Video);
            }
        }

        //移除一个资源条目
        public void RemoveResourceItem(string strResourceId)
        {
            // The app dictionary is checked first. The type's pager is recounted, but its page is
            // shown only when it is the visible tab.
            if (this.dicInstallFinish_App.ContainsKey(strResourceId))
            {
                this.dicInstallFinish_App.Remove(strResourceId);
                // Keeping the hidden pager's count current here means that switching tabs later
                // shows the right page total.
                this.tpInstallFinish_App.TotalPage = this.dicInstallFinish_App.Count % this.pageSize == 0 ? this.dicInstallFinish_App.Count / this.pageSize : this.dicInstallFinish_App.Count / this.pageSize + 1;
                this.LoadData(ResourceType.App);
            }
            else if (this.dicInstallFinish_Video.ContainsKey(strResourceId))
            {
                this.dicInstallFinish_Video.Remove(strResourceId);
                this.tpInstallFinish_Video.TotalPage = this.dicInstallFinish_Video.Count % this.pageSize == 0 ? this.dicInstallFinish_Video.Count / this.pageSize : this.dicInstallFinish_Video.Count / this.pageSize + 1;
                this.LoadData(ResourceType.Video);
            }
        }

        //根据资源ID获取管理列表中的ResourceItem
        public ResourceItem GetResourceItem(string resId)
        {
            // App entries are checked first; the result is null if the id is in neither
            // dictionary.
            ResourceItem resourceItem = null;
            if (this.dicInstallFinish_App.ContainsKey(resId))
            {
                resourceItem = this.dicInstallFinish_App[resId];
            }
            else if (this.dicInstallFinish_Video.ContainsKey(resId))
            {
                resourceItem = this.dicInstallFinish_Video[resId];
            }

            return resourceItem;
        }

        private void btnGame_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The type is switched first because LoadData drops requests for any type that isn't
            // current.
            this.currentResourceType = ResourceType.App;
            this.btnGame.IsCancel = true;
            this.btnVideo.IsCancel = false;

            // Recounted here because the app pager may be stale: additions made while Video was
            // current never recounted it.
            this.tpInstallFinish_App.TotalPage = this.dicInstallFinish_App.Count % this.pageSize == 0 ? this.dicInstallFinish_App.Count / this.pageSize : this.dicInstallFinish_App.Count / this.pageSize + 1;
            this.tpInstallFinish_App.Visibility = Visibility.Visible;
            this.tpInstallFinish_Video.Visibility = Visibility.Collapsed;
            this.LoadData(ResourceType.App);
        }

        private void btnVideo_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Mirrors the App handler: it switches the type, recounts the possibly stale video
            // pager, swaps pager visibility and redraws.
            this.currentResourceType = ResourceType.Video;
            this.btnGame.IsCancel = false;
            this.btnVideo.IsCancel = true;

            this.tpInstallFinish_Video.TotalPage = this.dicInstallFinish_Video.Count % this.pageSize == 0 ? this.dicInstallFinish_Video.Count / this.pageSize : this.dicInstallFinish_Video.Count / this.pageSize + 1;
            this.tpInstallFinish_Video.Visibility = Visibility.Visible;
            this.tpInstallFinish_App.Visibility = Visibility.Collapsed;
            this.LoadData(ResourceType.Video);
        }

        /// <summary>
        /// LoadData redraws only while App is the current tab.
        /// </summary>
        private void tpInstallFinish_App_TurnPage(object sender, TurnPageEventArgs e)
        {
            this.LoadData(ResourceType.App);
        }

        private void tpInstallFinish_Video_TurnPage(object sender, TurnPageEventArgs e)
        {
            // LoadData redraws only while Video is the current tab.
            this.LoadData(ResourceType.Video);
        }
    }
}
