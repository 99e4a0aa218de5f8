/*
 * Hosts the store as two panels: a web browser for pages and a resource-detail panel, with only
 * one visible at a time. Opening a page records pageUri and navigates to it. When the browser then
 * heads for an address carrying a resourcesId query parameter, that navigation is cancelled and
 * turned into a detail request to DataInterface, and the result is displayed through
 * ResourceDetail. The search box sends only trimmed, non-empty text.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// 商城：首页、搜索结果与订单页在浏览器中打开，资源详情在 ResourceDetail 中显示
    /// </summary>
    public partial class CalviVoView : BaseViewUserControl
    {
        /// <summary>
        /// The constructor sets this, so it stays null until a view is built and then refers to the
        /// most recent one.
        /// </summary>
        public static CalviVoView instance { get; private set; }

        /// <summary>
        /// 当前打开的网页
        /// </summary>
        private Uri pageUri;

        public CalviVoView()
        {
            InitializeComponent();
            instance = this;
            resourceDetail.ParentUI = dpStore;
        }

        protected override void SetLanguage()
        {
            this.DataContext = Session.CALVIVOLanguagePacks;
        }

        public void OpenHomePage(string url)
        {
            OpenPage(url);
        }

        public void OpenSearchPage(string url)
        {
            OpenPage(url);
        }

        public void OpenOrderPage(string url)
        {
            OpenPage(url);
        }

        private void OpenPage(string url)
        {
            resourceDetail.Visibility = Visibility.Collapsed;
            dpStore.Visibility = Visibility.Visible;
            // new Uri throws on a relative or malformed url before any navigation starts. pageUri
            // is remembered so that this page's own load is not intercepted below.
            pageUri = new Uri(url);
            webBrowser.Navigate(pageUri);
        }

        /// <summary>
        /// 显示资源详情
        /// </summary>
        public void ResourceDetail(ResourceDetailDataModel resourceDetailData)
        {
            // 详情也可从我的资源打开，此时切回商城
            if (ResourceView.instance != null)
            {
                ResourceView.instance.Visibility = Visibility.Collapsed;
            }
            this.Visibility = Visibility.Visible;
            dpStore.Visibility = Visibility.Collapsed;
            resourceDetail.DataValue = resourceDetailData;
            resourceDetail.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 网页中资源的链接（带 resourcesId 参数）在详情页中打开
        /// </summary>
        private void webBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // e.Uri can be null, and ParseQueryString returns null for a missing key; in both
            // cases resourcesId stays null and navigation proceeds.
            string resourcesId = e.Uri != null ? System.Web.HttpUtility.ParseQueryString(e.Uri.Query)["resourcesId"] : null;
            // Uri equality is by value, so the page opened through OpenPage still loads even if
            // its own address has resourcesId. Any other link such as ...?resourcesId=42 is
            // cancelled and shown as a detail instead.
            if (!string.IsNullOrEmpty(resourcesId) && e.Uri != pageUri)
            {
                e.Cancel = true;
                DataInterface.instance.GetResourceDetail(resourcesId);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only input is ignored, and the trimmed text is what gets searched.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                DataInterface.instance.SearchResource(txtSearch.Text.Trim());
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter reuses the click handler so both paths apply the same empty-text check.
                btnSearch_Click(sender, e);
            }
        }
    }
}
