/*
 * Shows the user's favourites as a paged list with two tabs, App and Video, each with its own
 * pager. The field currentResourceType records the active tab. It decides which pager's
 * CurrentPageIndex is sent to DataInterface.instance.Favorate_List, with "2" for App, "1" for
 * Video and a fixed page size of 9. SetListData fills the list and sets TotalPage on the pager of
 * whichever tab is current when the data arrives. The constructor publishes the static instance
 * and then selects the App tab, which sends the first request.
 */
using System.Collections.ObjectModel;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// 我的收藏页设置
    /// </summary>
    public partial class ResourceView_Favorite : BaseViewUserControl
    {
        /// <summary>
        /// Holds the most recently constructed control, so code without a reference to it can call
        /// SetListData or ReloadFavoriteList.
        /// </summary>
        public static ResourceView_Favorite instance
        {
            get;
            private set;
        }

        private ResourceType currentResourceType = ResourceType.App;
        readonly int pageSize = 9;
        public ResourceView_Favorite()
        {
            InitializeComponent();

            instance = this;

            // The handler never reads sender or e, so null arguments are enough to select the App
            // tab and request its current page at startup.
            btnGame_PreviewMouseLeftButtonDown(null,null);
        }

        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            base.OnVisibilityChanged(sender, e);

            // Each time the page becomes visible, the active tab's current page is fetched again.
            // Hiding the page sends no request.
            if (e.NewValue == System.Windows.Visibility.Visible)
            {
                if (currentResourceType == ResourceType.App)
                {
                    tpFavorite_App_TurnPage(null,null);
                }
                else if (currentResourceType == ResourceType.Video)
                {
                    tpFavorite_Video_TurnPage(null,null);
                }
                
            }
        }

        /// <summary>
        /// 设置列表分页数据
        /// </summary>
        /// <param name="lstResources">资源列表</param>
        /// <param name="totalPage">总页数</param>
        public void SetListData(ObservableCollection<FavoriteDataModel> lstResources, int totalPage)
        {
            // The tab is read at the time of the call, so the total page count goes to whichever
            // pager is active then.
            if (currentResourceType == ResourceType.App)
            {
                tpFavorite_App.TotalPage = totalPage;
            }
            else if (currentResourceType == ResourceType.Video)
            {
                tpFavorite_Video.TotalPage = totalPage;
            }

            // Clearing first makes the list show only the page just received instead of adding it
            // to the previous one.
            this.lstFavorite.Items.Clear();

            foreach (FavoriteDataModel item in lstResources)
            {
                this.lstFavorite.Items.Add(new ResourceFavoriteItem() {DataValue = item });
            }
        }

        /// <summary>
        /// 刷新收藏界面
        /// </summary>
        public void ReloadFavoriteList()
        {
            if (currentResourceType == ResourceType.App)
            {
                // Sends the pager's existing index again, so a refresh keeps the user on the same
                // page.
                DataInterface.instance.Favorate_List("2", tpFavorite_App.CurrentPageIndex, pageSize);
            }
            else if (currentResourceType == ResourceType.Video)
            {
                DataInterface.instance.Favorate_List("1", tpFavorite_Video.CurrentPageIndex, pageSize);
            }
        }

        #region "事件处理"

        #region 按钮区域

        private void btnGame_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.currentResourceType = ResourceType.App;
            // The two buttons' IsCancel values are always set opposite to each other, together
            // with which pager is shown.
            this.btnGame.IsCancel = true;
            this.btnVideo.IsCancel = false;
            this.tpFavorite_App.Visibility = System.Windows.Visibility.Visible;
            // Hidden keeps the inactive pager's layout space, so switching tabs does not shift the
            // layout.
            this.tpFavorite_Video.Visibility = System.Windows.Visibility.Hidden;

            DataInterface.instance.Favorate_List("2", tpFavorite_App.CurrentPageIndex, pageSize);
        }

        private void btnVideo_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.currentResourceType = ResourceType.Video;
            this.btnGame.IsCancel = false;
            this.btnVideo.IsCancel = true;
            this.tpFavorite_App.Visibility = System.Windows.Visibility.Hidden;
            this.tpFavorite_Video.Visibility = System.Windows.Visibility.Visible;

            DataInterface.instance.Favorate_List("1", tpFavorite_Video.CurrentPageIndex, pageSize);
        }

        #endregion

        #region 分页区域

        /// <summary>
        /// Fires after the pager has changed its index, so the request reads the new
        /// CurrentPageIndex.
        /// </summary>
        private void tpFavorite_App_TurnPage(object sender, TurnPageEventArgs e)
        {
            DataInterface.instance.Favorate_List("2", tpFavorite_App.CurrentPageIndex, pageSize);
        }

        private void tpFavorite_Video_TurnPage(object sender, TurnPageEventArgs e)
        {
            DataInterface.instance.Favorate_List("1", tpFavorite_Video.CurrentPageIndex, pageSize);
        }

        #endregion

        #endregion
    }
}
