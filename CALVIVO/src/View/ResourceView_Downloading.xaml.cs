/*
 * Keeps the download queue in two dictionaries keyed by resource id, with running items in
 * dicDownloading and idle ones in dicDownloadWaiting, and shows them nine per page with running
 * items first. SetListData and AddResourceItem bring items in. When a running item is stopped,
 * fails, is removed or finishes installing, its slot goes to the first entry marked
 * DownloadWaiting, within Session.MaxDownloadCount. After items are added or removed, the pager's
 * TotalPage is recomputed and LoadData rebuilds the visible page.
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
    /// ResourceView_Downloading.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceView_Downloading : BaseViewUserControl
    {
        /// <summary>
        /// Points at the most recently constructed control; a second instance replaces it.
        /// </summary>
        public static ResourceView_Downloading instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by the first GetListData call and not cleared here, so the request goes out once per
        /// control.
        /// </summary>
        private bool isRunGetListDataMethod;//GetListData方法正在运行
        private ResourceType currentResourceType;

        /// <summary>
        /// Rows per page and the divisor of each TotalPage calculation: 10 items give 10 / 9 + 1 =
        /// 2 pages, 9 give exactly 1, and 0 give 0.
        /// </summary>
        private int pageSize = 9;
        /// <summary>
        /// Every add goes through AddStartDownloading, so the count stays at or below
        /// Session.MaxDownloadCount.
        /// </summary>
        private Dictionary<string, ResourceItem> dicDownloading = new Dictionary<string, ResourceItem>();
        /// <summary>
        /// Holds items loaded as DownloadStopped, items queued as DownloadWaiting, and items moved
        /// out by stop or failure; only DownloadWaiting entries are promoted when a slot frees.
        /// </summary>
        private Dictionary<string, ResourceItem> dicDownloadWaiting = new Dictionary<string, ResourceItem>();

        public ResourceView_Downloading()
        {
            this.InitializeComponent();
            instance = this;
            this.GetListData();
        }

        private void LoadData()
        {
            while (this.lstDownloading.Items.Count > 0)
            {
                this.lstDownloading.Items.RemoveAt(0);
            }
            // Running items come first, so stopping or promoting an item moves it on the next
            // redraw.
            List<ResourceItem> listResourceItem = new List<ResourceItem>();
            foreach (ResourceItem resourceItem in this.dicDownloading.Values)
            {
                listResourceItem.Add(resourceItem);
            }
            foreach (ResourceItem resourceItem in this.dicDownloadWaiting.Values)
            {
                listResourceItem.Add(resourceItem);
            }
            // CurrentPageIndex is 1-based: on page 2 the indices run 9 to 17, and with 12 items
            // only 9 to 11 exist; the rest throw ArgumentOutOfRangeException, which the empty
            // catch swallows, so a short last page just shows fewer rows.
            for (int i = 0; i < this.pageSize; i++)
            {
                int index = (this.tpDownloading.CurrentPageIndex - 1) * this.pageSize + i;
                try
                {
                    ResourceItem resourceItem = listResourceItem[index];
                    this.lstDownloading.Items.Add(resourceItem);
                }
                catch
                { }
            }
        }

        private bool AddStartDownloading(string strResourceId, ResourceItem resourceItem)
        {
            bool bRes = false;
            // Returns false without adding when every slot is taken; callers use that result to
            // stop promoting.
            if (this.dicDownloading.Count < Session.MaxDownloadCount)
            {
                this.dicDownloading.Add(strResourceId, resourceItem);
                resourceItem.StartDownload();
                bRes = true;
            }
            return bRes;
        }

        //从下载与等待中除去
        private void RemoveDownloading(string resId)
        {
            // A waiting item frees no slot, so nothing is promoted.
            if (this.dicDownloadWaiting.ContainsKey(resId))
            {
                this.dicDownloadWaiting.Remove(resId);
            }
            else if (this.dicDownloading.ContainsKey(resId))
            {
                this.dicDownloading.Remove(resId);
                // Promotes at most one entry, the first in enumeration order marked
                // DownloadWaiting, and skips DownloadStopped entries. The loop breaks right after
                // Remove, so the changed dictionary is never enumerated further.
                foreach (KeyValuePair<string, ResourceItem> item in this.dicDownloadWaiting)
                {
                    if (item.Value.ResourceStatu == ResourceStatu.DownloadWaiting)
                    {
                        if (this.AddStartDownloading(item.Key, item.Value))
                        {
                            this.dicDownloadWaiting.Remove(item.Key);
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                }
            }
            int total = this.dicDownloadWaiting.Count + this.dicDownloading.Count;
            this.tpDownloading.TotalPage = total % this.pageSize == 0 ? total / this.pageSize : total / this.pageSize + 1; 
            this.LoadData();
        }

        //设置数据源
        public void SetListData(ObservableCollection<ResourceDataModel> lstResources)
        {
            foreach (var model in lstResources)
            {
                // Ids already tracked are left untouched, so a repeated load neither duplicates
                // nor resets them.
                if (model.ResourceStatus != ResourceStatu.InstallFinished && !this.dicDownloadWaiting.ContainsKey(model.resId) && !this.dicDownloading.ContainsKey(model.resId))
                {
                    ResourceItem resourceItem = new ResourceItem() { DataValue = model };
                    // Loaded items start as DownloadStopped rather than DownloadWaiting, so a
                    // freed slot never starts them by itself.
                    resourceItem.ResourceStatu = ResourceStatu.DownloadStopped;
                    this.dicDownloadWaiting.Add(model.resId, resourceItem);
                }
            }

            int total = this.dicDownloadWaiting.Count + this.dicDownloading.Count;
            this.tpDownloading.TotalPage = total % this.pageSize == 0 ? total / this.pageSize : total / this.pageSize + 1; 
            this.LoadData();
        }

        //从本地接口获取数据
        public void GetListData()
        {
            if (!this.isRunGetListDataMethod)
            {
                this.isRunGetListDataMethod = true;

                DataInterface.instance.GetLocalResource(ResourceType.Any, ResourceStatu.Downloading, "Web", -1, 10000);
            }
        }

        //增加一项资源到下载统计中
        public void AddResourceItem(string strResourceId, ResourceItem resourceItem)
        {
            // A null item or an empty id is ignored, with nothing saved or redrawn.
            if (!string.IsNullOrEmpty(strResourceId) && resourceItem != null)
            {
                //防止ResourceView_Downloading中没有此ResourceItem,但是在DownloadInfoManager有.在管理列表有，然后在显示，SetStopDownload
                resourceItem.DataValue.status = ResourceStatu.DownloadStopped.ToString();
                // The record is saved with DownloadStopped before the item is started or queued
                // below.
                DataInterface.instance.AddLocalResource(resourceItem.DataValue);

                bool bReload = false;
                // An id that is already running is only saved, not redrawn. With a limit of 3, for
                // example, 2 running means the item starts at once and leaves the waiting list,
                // while 3 running means it is queued as DownloadWaiting.
                if (!this.dicDownloading.ContainsKey(strResourceId))
                {
                    if (this.dicDownloading.Count < Session.MaxDownloadCount)
                    {
                        if (this.AddStartDownloading(strResourceId, resourceItem))
                        {
                            bReload = true;
                            // The item moved from waiting to running keeps the same total, but the
                            // page is still rebuilt, as running items are listed first.
                            if (this.dicDownloadWaiting.ContainsKey(strResourceId))
                            {
                                this.dicDownloadWaiting.Remove(strResourceId);
                            }
                        }
                    }
                    else//大于最大任务数时加入等待名单
                    {
                        bReload = true;
                        resourceItem.ResourceStatu = ResourceStatu.DownloadWaiting;
                        // Re-adding a waiting id replaces its entry without changing the total, so
                        // the page isn't redrawn.
                        if (this.dicDownloadWaiting.ContainsKey(strResourceId))
                        {
                            bReload = false;
                            this.dicDownloadWaiting.Remove(strResourceId);
                        }
                        this.dicDownloadWaiting.Add(strResourceId, resourceItem);
                    }
                }

                if (bReload)
                {
                    int total = this.dicDownloadWaiting.Count + this.dicDownloading.Count;
                    this.tpDownloading.TotalPage = total % this.pageSize == 0 ? total / this.pageSize : total / this.pageSize + 1; 
                    this.LoadData();
                }
            }
        }

        //开始下载资源
        public void StartDownloadResource(string resId, string parameters, string downloadUrl = "")
        {
            // Waiting or unknown ids are ignored.
            if (this.dicDownloading.ContainsKey(resId))
            {
                this.dicDownloading[resId].Download(downloadUrl, parameters);
            }
        }

        //暂停下载资源
        public void StopDownloadResource(string resId)
        {
            // Parks the item in the waiting list, calls StopDownload on it and frees its slot; if
            // the id is already waiting, that entry stays and StopDownload is skipped. The total
            // is unchanged, so neither the pager nor the page is refreshed.
            if (this.dicDownloading.ContainsKey(resId))
            {
                if (!this.dicDownloadWaiting.ContainsKey(resId))
                {
                    this.dicDownloadWaiting.Add(resId, this.dicDownloading[resId]);
                    this.dicDownloadWaiting[resId].StopDownload();
                }
                this.dicDownloading.Remove(resId);

                // Promotes at most one DownloadWaiting entry and leaves right after Remove, as in
                // RemoveDownloading.
                foreach (KeyValuePair<string, ResourceItem> item in this.dicDownloadWaiting)
                {
                    if (item.Value.ResourceStatu == ResourceStatu.DownloadWaiting)
                    {
                        if (this.AddStartDownloading(item.Key, item.Value))
                        {
                            this.dicDownloadWaiting.Remove(item.Key);
                        }
                        else
                        {
                            break;
                        }
                        return;
                    }
                }
            }
        }

        //资源下载重试次数过多
        public void DownloadFailedResource(string resId)
        {
            // Works like StopDownloadResource, but the failed item gets no StopDownload call.
            if (this.dicDownloading.ContainsKey(resId))
            {
                if (!this.dicDownloadWaiting.ContainsKey(resId))
                {
                    this.dicDownloadWaiting.Add(resId, this.dicDownloading[resId]);
                }
                this.dicDownloading.Remove(resId);

                foreach (KeyValuePair<string, ResourceItem> item in this.dicDownloadWaiting)
                {
                    if (item.Value.ResourceStatu == ResourceStatu.DownloadWaiting)
                    {
                        if (this.AddStartDownloading(item.Key, item.Value))
                        {
                            this.dicDownloadWaiting.Remove(item.Key);
                        }
                        else
                        {
                            break;
                        }
                        return;
                    }
                }
            }
        }

        //从下载的任务中移除指定的资源
        public void RemoveResourceItem(string resId)
        {
            // Stops a running download before RemoveDownloading drops the id from either list and
            // fills its slot.
            if (this.dicDownloading.ContainsKey(resId))
            {
                this.dicDownloading[resId].StopDownload();
            }
            this.RemoveDownloading(resId);
        }

        //下载安装完成后从当前列表中移除
        public void InstallFinishedResource(string resId)
        {
            this.RemoveDownloading(resId);
        }

        //根据资源ID获取管理列表中的ResourceItem
        public ResourceItem GetResourceItem(string resId)
        {
            ResourceItem resourceItem = null;
            // Running entries are checked first; the result is null if the id is in neither list.
            if (this.dicDownloading.ContainsKey(resId))
            {
                resourceItem = this.dicDownloading[resId];
            }
            else if (this.dicDownloadWaiting.ContainsKey(resId))
            {
                resourceItem = this.dicDownloadWaiting[resId];
            }

            return resourceItem;
        }

        private void tpDownloading_TurnPage(object sender, TurnPageEventArgs e)
        {
            this.LoadData();
        }
    }
}
