/*
 * A WPF user control that shows one resource in detail: name and text fields, a carousel of
 * images, price information, and buttons to download, buy, play or favorite it. Setting DataValue
 * drives everything: InitData resets the page, the fields are filled, a ResourceItem is found or
 * built, and that item's download and unzip events are moved over to this page. It then starts a
 * background thread that caches the cover and carousel images and restarts the carousel timer.
 * Prices arrive later through SetResourcePrice, and download status events keep rewriting the
 * buttons' Uid codes, which the click handlers read to pick an action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CALVIVO.Model;
using CALVIVO.Common;
using System.Threading;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceDetail : BaseViewUserControl
    {
        /// <summary>
        /// Backing field that SetResourcePrice and the click handlers read directly; writing this
        /// field instead of the property skips the status refresh that the setter performs.
        /// </summary>
        private ResourceItem resourceItem;
        /// <summary>
        ///  资源对象
        /// </summary>
        public ResourceItem ResourceItem
        {
            // After storing the item, the setter replays the item's current status through
            // ResourceItem_DownloadStatusChanged as if an event had fired, so the buttons match
            // the item at once. The identity is the item's resId, or an empty string when the item
            // has no data; the handler ignores identities that differ from this page's resourceId.
            set 
            {
                resourceItem = value;

                if(null != value)
                {
                    ResourceItem_DownloadStatusChanged(this, new DownloadStatusChangedEventArgs(value.ResourceStatu) { Identity = value.DataValue != null ?value.DataValue.resId : "" });
                }   
            }
            get { return resourceItem; }
        }

        /// <summary>
        /// 用于记录最后一次图片
        /// </summary>
        private ImageBrush LastImage;

        /// <summary>
        /// 资源详情
        /// </summary>
        public static ResourceDetail instance { get;private set; }

        /// <summary>
        /// 详情数据对象
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register("DataValue", typeof(ResourceDetailDataModel), typeof(ResourceDetail), new PropertyMetadata(new ResourceDetailDataModel(), DataValueBinding));
        /// <summary>
        /// Wrapper over DataValueProperty; WPF calls DataValueBinding when the stored value
        /// changes, and all loading work happens there.
        /// </summary>
        public ResourceDetailDataModel DataValue
        {
            set { this.SetValue(DataValueProperty, value); }
            get { return (ResourceDetailDataModel)this.GetValue(DataValueProperty); }
        }
        /// <summary>
        /// Property-changed callback that loads a resource into the page. WPF runs it only when a
        /// different value is set, so assigning the same object again does not reload. A null value
        /// is ignored by the guard below and leaves the previous resource on screen.
        /// </summary>
        private static void DataValueBinding(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResourceDetail resourceDetail = d as ResourceDetail;
            if (null != resourceDetail && resourceDetail.DataValue != null)
            {
                // The reset must come first: without it, the image list, stacked borders and
                // button codes from the previous resource would remain, and the new images would
                // be appended after the old ones.
                resourceDetail.InitData();
                ResourceDetailDataModel webResource = resourceDetail.DataValue;
                foreach (string strUrl in webResource.imageList)
                {
                    resourceDetail.lstResourceImages.Items.Add(strUrl);
                }
                // Selecting the first item fires lstResourceImages_SelectionChanged, and because
                // InitData cleared LastImage, the first image is shown directly without a
                // cross-fade.
                resourceDetail.lstResourceImages.SelectedIndex = 0;

                resourceDetail.txtResourceName.Text = webResource.resourceName;
                resourceDetail.txtResourceDescription.Text = webResource.longIntroduce;
                resourceDetail.txtFileSize.Text = webResource.fileSize;
                // The chained assignments give the text block and the tooltip the same string.
                resourceDetail.txtLanguageInfo.ToolTip = resourceDetail.txtLanguage.Text = webResource.languageName;
                resourceDetail.txtCategoriesInfo.ToolTip = resourceDetail.txtCategories.ToolTip = resourceDetail.txtCategories.Text = webResource.tagName;
                // The column id is kept in the label's Uid; InitData resets it to "1" before each
                // load.
                resourceDetail.lblTitleText.Uid = webResource.columnId;
                resourceDetail.txtSmallIntroduce.ToolTip = resourceDetail.txtSmallIntroduce.Text = webResource.smallIntroduce;

                // Any value other than "0", including null or empty, marks the resource as
                // favorited; btnFavorite's click handler reads this Uid to choose between removing
                // and adding a favorite.
                if (webResource.isCollection != "0")
                {
                    resourceDetail.btnFavorite.Uid = "1";
                }
                else
                {
                    resourceDetail.btnFavorite.Uid = "0";
                }
                // For column "1" no price is requested: the price labels are hidden, play is
                // shown, and download is shown unless installation has already finished.
                if (webResource.columnId == "1")
                {
                    resourceDetail.txtIsFree.Visibility = Visibility.Hidden;
                    resourceDetail.gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                    resourceDetail.txtSellingPriceInfo.Visibility = Visibility.Hidden;
                    resourceDetail.txtFreeLimitNumbersInfo.Visibility = Visibility.Hidden;
                    resourceDetail.btnPlay.Visibility = Visibility.Visible;
                    resourceDetail.txtRunEnvironment.Text = "PC";

                    resourceDetail.txtSmallIntroduce.Visibility = Visibility.Hidden;
                    resourceDetail.gdPriceInfo.Visibility = Visibility.Visible;
                    resourceDetail.playOrDownload.Visibility = Visibility.Visible;
                    if (webResource.ResourceStatu == ResourceStatu.InstallFinished)
                    {
                        resourceDetail.btnDownload.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        resourceDetail.btnDownload.Visibility = Visibility.Visible;
                    }
                    resourceDetail.btnPlay.Visibility = Visibility.Visible;
                    resourceDetail.btnBuy.Visibility = Visibility.Hidden;
                }
                else if (webResource.columnId == "2")
                {
                    resourceDetail.txtRunEnvironment.Text = "PC";
                    // For column "2" the price is requested here. gdPriceInfo and playOrDownload
                    // stay hidden from InitData until SetResourcePrice shows them. Any other
                    // column id takes neither branch.
                    DataInterface.instance.GetResourcePrice(resourceDetail.DataValue.resourceId, "1");
                }

                // Per-resource cache folder under Session.CachePath, for example CachePath
                // "C:\cache" and resourceId "42" give "C:\cache\42". It is created before the
                // download thread writes into it.
                string strImagePath = string.Format("{0}\\{1}",Session.CachePath,webResource.resourceId);
                if (!System.IO.Directory.Exists(strImagePath))
                    System.IO.Directory.CreateDirectory(strImagePath);

                // The remote cover URL is kept here for the download thread, because the model
                // built below overwrites its picUrl with a local path.
                string picUrl = resourceDetail.DataValue.coverImgUrl;

                // The previous item's handlers are removed before the new item is set, so they
                // neither pile up nor keep this page on the old item.
                if (null != resourceDetail.ResourceItem)
                {
                    resourceDetail.ResourceItem.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(resourceDetail.ResourceItem_DownloadProgressChanged);
                    resourceDetail.ResourceItem.DownloadFailed -= new DownloadFailedEventHandler(resourceDetail.ResourceItem_DownloadFailed);
                    resourceDetail.ResourceItem.UnZipProgressChanged -= new UnZipProgressChangedEventHandler(resourceDetail.ResourceItem_UnZipProgressChanged);
                    resourceDetail.ResourceItem.UnZipFailed -= new UnZipFailedEventHandler(resourceDetail.ResourceItem_UnZipFailed);
                    resourceDetail.ResourceItem.UnZipCompleted -= new UnZipCompletedEventHandler(resourceDetail.ResourceItem_UnZipCompleted);
                    resourceDetail.ResourceItem.DownloadStatusChanged -= new ResourceItem.DownloadStatusChangedEventHandler(resourceDetail.ResourceItem_DownloadStatusChanged);
                }
                // An item already registered with ResourceView for this id is reused so this page
                // shares its download state; otherwise a new item is built from the detail data.
                ResourceItem resourceItem = ResourceView.instance.GetResourceItem(resourceDetail.DataValue.resourceId);
                if (null == resourceItem)
                {
                    ResourceDataModel resource = new ResourceDataModel();
                    resource.resId = resourceDetail.DataValue.resourceId;
                    resource.typeId = resourceDetail.DataValue.columnId;
                    // typeName is filled after typeId, from the ResourceType property of the same
                    // object.
                    resource.typeName = resource.ResourceType.ToString();
                    resource.name = resourceDetail.DataValue.resourceName;
                    resource.picUrl = resourceDetail.DataValue.coverImgUrl;
                    resource.description = resourceDetail.DataValue.smallIntroduce;
                    resource.size = resourceDetail.DataValue.fileSize;
                    resource.downloadUrl = resourceDetail.DataValue.downloadUrl;
                    resource.createTime = resourceDetail.DataValue.createTime;
                    resource.parameters = resourceDetail.DataValue.parameters;
                    resource.domain = "Web";
                    resource.status = resourceDetail.DataValue.status;
                    resource.isUpdate = resourceDetail.DataValue.isUpdate;
                    // This replaces the remote picUrl set above with a local cache path: folder,
                    // then resourceId, then the remote file's extension. For example,
                    // ".../cover.png" with id "42" gives "C:\cache\42\42.png".
                    resource.picUrl = string.Format("{0}\\{1}{2}", strImagePath, webResource.resourceId, System.IO.Path.GetExtension(picUrl));
                    // Assigning through the property runs its setter, which pushes the new item's
                    // current status into the buttons.
                    resourceDetail.ResourceItem = new CALVIVO.View.ResourceItem() { DataValue = resource };
                }
                else
                {
                    resourceDetail.ResourceItem = resourceItem;
                }
                if (resourceDetail.resourceItem.DataValue != null)
                {
                    // The item's comments field carries the detail's insideVersion.
                    resourceDetail.resourceItem.DataValue.comments = resourceDetail.DataValue.insideVersion;
                }

                // Handlers are added here each time data is set, to the item now shown.
                resourceDetail.ResourceItem.DownloadProgressChanged += new DownloadProgressChangedEventHandler(resourceDetail.ResourceItem_DownloadProgressChanged);
                resourceDetail.ResourceItem.DownloadFailed += new DownloadFailedEventHandler(resourceDetail.ResourceItem_DownloadFailed);
                resourceDetail.ResourceItem.UnZipProgressChanged += new UnZipProgressChangedEventHandler(resourceDetail.ResourceItem_UnZipProgressChanged);
                resourceDetail.ResourceItem.UnZipFailed += new UnZipFailedEventHandler(resourceDetail.ResourceItem_UnZipFailed);
                resourceDetail.ResourceItem.UnZipCompleted += new UnZipCompletedEventHandler(resourceDetail.ResourceItem_UnZipCompleted);
                resourceDetail.ResourceItem.DownloadStatusChanged += new ResourceItem.DownloadStatusChangedEventHandler(resourceDetail.ResourceItem_DownloadStatusChanged);
                // Image downloads run off the UI thread, and every control change is sent back
                // with Dispatcher.Invoke because WPF controls may only be touched on their own
                // thread. Each load starts its own thread with its own captured folder and image
                // list.
                Thread thread = new Thread(new ThreadStart(() => 
                    {
                        // The cover is downloaded first; on success the shown item refreshes its
                        // image, if the page still has an item when the call reaches the UI
                        // thread.
                        if (new WebDownloadHelper().DownloadFileToWebUrl(picUrl, strImagePath, false, webResource.resourceId, true))
                        {
                            resourceDetail.Dispatcher.Invoke(new Action(() => 
                            {
                                if(resourceDetail.ResourceItem != null)
                                    resourceDetail.ResourceItem.SetResourceImage();
                            }));
                        }

                        // lstCount counts down while the index Count - lstCount walks forward;
                        // with 3 images, lstCount 3, 2, 1 gives indices 0, 1, 2.
                        int lstCount = webResource.imageList.Count;
                        while (lstCount > 0)
                        {
                            string strUrl = webResource.imageList[webResource.imageList.Count - lstCount];
                            // An image whose file name already exists in the cache folder is not
                            // downloaded again.
                            if (!System.IO.File.Exists(string.Format("{0}\\{1}",strImagePath,System.IO.Path.GetFileName(strUrl))))
                            {
                                // The query suffix is appended to each carousel image URL, and an
                                // empty name is passed where the cover download passes the
                                // resourceId.
                                if (new CALVIVO.Common.WebDownloadHelper().DownloadFileToWebUrl(string.Format("{0}?imageView2/2/w/570/h/310/q/100", strUrl), strImagePath, false, "", true))
                                {
                                    resourceDetail.Dispatcher.Invoke(new Action(() => 
                                    { 
                                        // The carousel is redrawn only when the image just saved
                                        // is the one selected, by calling the selection handler
                                        // directly; it ignores its arguments, so nulls are passed.
                                        // Invoke waits for the UI thread, so lstCount still holds
                                        // this image's value during the check.
                                        if(resourceDetail.lstResourceImages.SelectedIndex == webResource.imageList.Count - lstCount)
                                            resourceDetail.lstResourceImages_SelectionChanged(null, null); 
                                    }));
                                }
                                // lstCount drops whether or not the download succeeds, so an
                                // image that fails is skipped, not tried again for ever.
                                lstCount--;
                            }
                            else
                            {
                                // Cached images also count down, so the loop always ends after one
                                // pass over the list.
                                lstCount--;
                            }
                        }
                    })) { IsBackground = true };
                // The thread is set to single-threaded apartment before Start, since apartment
                // state cannot change once the thread runs.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // InitData stopped the timer; it restarts here so the carousel advances every 5
                // seconds for the new resource.
                resourceDetail.timer.Start();
            }
        }

        /// <summary>
        /// The constructor sets up a Windows Forms timer, whose Tick runs on the UI thread's
        /// message loop, so Timer_Tick can change the list directly.
        /// </summary>
        public ResourceDetail()
        {
            InitializeComponent();
            // The interval is in milliseconds: 5000 gives one automatic image change every 5
            // seconds.
            timer.Interval = 5000;
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Enabled = true;
        }

        /// <summary>
        /// 选择元素动画
        /// </summary>
        /// <param name="index"></param>
        private void Animation(int index)
        {
            // Index 1 fades bdResourceImage in from 0 to 1 over 1 second; index 2 slides its top
            // margin from 350 to 0 over 3 seconds; any other index does nothing.
            switch(index)
            {
                case 1:
                    DoubleAnimation doubleAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
                    bdResourceImage.BeginAnimation(OpacityProperty, doubleAnimation);
                    break;
                case 2:
                    ThicknessAnimation thicknessAnimation = new ThicknessAnimation(new Thickness(0, 350, 0, 0), new Thickness(0, 0, 0, 0), new Duration(TimeSpan.FromSeconds(3)));
                    bdResourceImage.BeginAnimation(MarginProperty, thicknessAnimation);
                    break;
            }
        }

        /// <summary>
        /// ResourceDetail 页面切换会执行数据设置方法，此方法用于在数据设置前，执行页面重置操作。
        /// </summary>
        private void InitData()
        {
            // LastImage is cleared so the first image of the next resource is drawn without a
            // cross-fade.
            this.LastImage = null;
            this.selectedImgIndex = 0;
            // The timer is stopped so no tick changes the selection while the list is rebuilt;
            // DataValueBinding starts it again at its end.
            this.timer.Stop();
            lstResourceImages.Items.Clear();
            gdResourceImages.Children.Clear();
            gdPriceInfo.Visibility = Visibility.Hidden;
            playOrDownload.Visibility = Visibility.Hidden;

            // Two borders of the same size are stacked for the cross-fade. bdResourceImage1 starts
            // transparent, and bdResourceImage is added later, so the Grid draws it on top. New
            // borders replace the old ones, so animations running on the old borders do not carry
            // over.
            bdResourceImage1 = new Border() { Width = 570, Height = 310, Margin = new Thickness(0, 15, 0, 0), Opacity = 0d };
            gdResourceImages.Children.Add(bdResourceImage1);
            bdResourceImage = new Border() { Width = 570, Height = 310, Margin = new Thickness(0, 15, 0, 0) };
            gdResourceImages.Children.Add(bdResourceImage);

            gdOriginalPriceInfo.Visibility = Visibility.Hidden;
            txtSellingPriceInfo.Visibility = Visibility.Hidden;
            txtIsFree.Visibility = Visibility.Hidden;

            this.txtResourceName.Text = string.Empty;
            this.txtResourceDescription.Text = string.Empty;
            this.txtFileSize.Text = string.Empty;
            this.txtLanguage.Text = string.Empty;
            this.txtCategories.Text = string.Empty;

            lblTitleText.Uid = "1";
            btnFavorite.Uid = "0";
            btnDownload.Uid = "0";
            btnDownload.Visibility = Visibility.Hidden;
            // The progress ring lives inside the button's template and is found by name; it can be
            // null when the template has not been applied, hence the check.
            CircularProgressBar downloadProgress = btnDownload.Template.FindName("downloadProgress", btnDownload) as CircularProgressBar;
            if (null != downloadProgress)
            {
                downloadProgress.Percentage = 0;
            }
            btnBuy.Uid = "7";
            btnBuy.Visibility = Visibility.Visible;
            btnPlay.Uid = "0";
            btnPlay.Visibility = Visibility.Hidden;
            // Vertical is the starting layout of the play and download panel; the status handler
            // switches it to Horizontal for column "1".
            playOrDownload.Orientation = Orientation.Vertical;

            this.txtFreeLimitInfo.Visibility = Visibility.Hidden;
            this.txtFreeLimitNumbersInfo.Visibility = Visibility.Hidden;

            txtSmallIntroduce.Text = "";
            scrollViewer.ScrollToHome();

            // instance points at the control that last received data, so outside code reaches the
            // page currently in use.
            ResourceDetail.instance = this;
        }

        protected override void SetLanguage()
        {
            // The language pack becomes the DataContext, so the XAML bindings take their display
            // texts from it.
            this.DataContext = Session.CALVIVOLanguagePacks;
        }

        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            base.OnVisibilityChanged(sender, e);

            // Each time the page becomes visible again, a column "2" resource asks for its price,
            // so the labels and buttons reflect the current price and purchase state.
            if (Visibility.Visible == e.NewValue)
            {
                if (DataValue != null && DataValue.columnId == "2")
                {
                    DataInterface.instance.GetResourcePrice(DataValue.resourceId, "1");
                }
            }
        }

        /// <summary>
        /// 添加收藏成功
        /// </summary>
        public void AddFavorateSuccess(string collectId)
        {
            // collectId is stored even when empty or "0". The remove call in btnFavorite's handler
            // later uses DataValue.isCollection as its id.
            this.DataValue.isCollection = collectId;
            // Only a non-empty id other than "0" marks the resource as favorited; the Uid then
            // tells the favorite button to remove the favorite on its next click.
            if (!string.IsNullOrEmpty(collectId) && collectId != "0")
            {
                DataValue.isCollection = collectId;
                btnFavorite.Uid = "1";
            }
            else
            {
                btnFavorite.Uid = "0";
            }

            if (null != ResourceView.instance)
            {
                ResourceView_Favorite.instance.ReloadFavoriteList();
            }
        }

        /// <summary>
        /// 设置资源价格
        /// </summary>
        /// <param name="resourcePrice">资源价格</param>
        public void SetResourcePrice(ResourcePriceDataModel resourcePrice)
        {
            // The price grid and button panel are shown even when resourcePrice is null; in that
            // case the rest is skipped and the button states from earlier steps remain.
            gdPriceInfo.Visibility = Visibility.Visible;
            playOrDownload.Visibility = Visibility.Visible;

            if (null != resourcePrice)
            {
                if (null != resourceItem && null != resourceItem.DataValue)
                {
                    // The free flag is copied onto the shown item's data model so the item carries
                    // the same value as this page.
                    resourceItem.DataValue.isFree = resourcePrice.isFree;
                }
                // The decision runs in order: free ("0"), then bought (isBuy "1"), then a
                // free-limit period, then a discount, and finally the full price. Prices are in
                // hundredths: originalPrice 1999 is shown as "19.99".
                if (resourcePrice.isFree == "0")//免费资源
                {
                    // The free label appears only for a resource that has not been downloaded; in
                    // other states the status handler has already hidden the price labels.
                    if (DataValue.ResourceStatu == ResourceStatu.NotDownloaded)
                    {
                        txtIsFree.Visibility = Visibility.Visible;
                        txtSellingPriceInfo.Visibility = Visibility.Hidden;
                        gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                    }
                    // A finished install flagged for update shows download with Uid "8", which the
                    // download click handler treats as a restart of the download; without an
                    // update, play is shown instead.
                    if (DataValue.ResourceStatu == ResourceStatu.InstallFinished)
                    {
                        if (DataValue.isUpdate == "1")
                        {
                            btnBuy.Visibility = Visibility.Hidden;
                            btnDownload.Visibility = Visibility.Visible;
                            btnDownload.Uid = "8";//文件需要更新
                            btnPlay.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            btnBuy.Visibility = Visibility.Hidden;
                            btnDownload.Visibility = Visibility.Hidden;
                            btnPlay.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        btnBuy.Visibility = Visibility.Hidden;
                        btnDownload.Visibility = Visibility.Visible;
                        btnPlay.Visibility = Visibility.Hidden;
                    }
                }
                else//收费资源
                {
                    // A bought resource follows the same button rules as a free one, but shows no
                    // free label.
                    if (DataValue.isBuy == "1")
                    {
                        if (DataValue.ResourceStatu == ResourceStatu.NotDownloaded)
                        {
                            txtIsFree.Visibility = Visibility.Hidden;
                            txtSellingPriceInfo.Visibility = Visibility.Hidden;
                            gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                        }
                        if (DataValue.ResourceStatu == ResourceStatu.InstallFinished)
                        {
                            if (DataValue.isUpdate == "1")
                            {

                                btnBuy.Visibility = Visibility.Hidden;
                                btnDownload.Visibility = Visibility.Visible;
                                btnDownload.Uid = "8";//文件需要更新
                                btnPlay.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                btnBuy.Visibility = Visibility.Hidden;
                                btnDownload.Visibility = Visibility.Hidden;
                                btnPlay.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            btnBuy.Visibility = Visibility.Hidden;
                            btnDownload.Visibility = Visibility.Visible;
                            btnPlay.Visibility = Visibility.Hidden;
                        }
                    }
                    else//未购买
                    {
                        try
                        {
                            // A free-limit period needs at least one remaining free copy and the
                            // current time strictly between start and end. For example, surplus
                            // "3", a start of yesterday and an end of tomorrow qualify.
                            // Convert.ToInt32 returns 0 for a null string, so a missing count
                            // gives no free period.
                            bool IsFreeLimit = false;
                            // An empty start or end time gives no free period (now is never
                            // after MaxValue nor before MinValue), so the price is shown.
                            DateTime FreeLimitStartDateTime = string.IsNullOrEmpty(resourcePrice.freeLimitStartTime) ? DateTime.MaxValue : Convert.ToDateTime(resourcePrice.freeLimitStartTime);
                            DateTime FreeLimitEndDateTime = string.IsNullOrEmpty(resourcePrice.freeLimitEndTime) ? DateTime.MinValue : Convert.ToDateTime(resourcePrice.freeLimitEndTime);
                            if (Convert.ToInt32(resourcePrice.surplusFreeNumbers) > 0 && DateTime.Now > FreeLimitStartDateTime && DateTime.Now < FreeLimitEndDateTime)
                            {
                                IsFreeLimit = true;
                            }
                            if (IsFreeLimit)
                            {
                                txtIsFree.Visibility = Visibility.Hidden;
                                txtSellingPriceInfo.Visibility = Visibility.Hidden;

                                gdOriginalPriceInfo.Visibility = Visibility.Visible;
                                txtFreeLimitInfo.Visibility = Visibility.Visible;
                                // The start, end and remaining count are shown as the raw strings
                                // received, without reformatting.
                                txtFreeLimiStartDateTime.Text = resourcePrice.freeLimitStartTime;
                                txtFreeLimiEndDatetime.Text = resourcePrice.freeLimitEndTime;
                                txtFreeLimitNumbersInfo.Visibility = Visibility.Visible;
                                txtFreeLimitNumbers.Text = resourcePrice.surplusFreeNumbers;

                                if (DataValue.ResourceStatu == ResourceStatu.InstallFinished)
                                {
                                    if (DataValue.isUpdate == "1")
                                    {
                                        btnBuy.Visibility = Visibility.Hidden;
                                        btnDownload.Visibility = Visibility.Visible;
                                        btnDownload.Uid = "8";//文件需要更新
                                        btnPlay.Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        btnBuy.Visibility = Visibility.Hidden;
                                        btnDownload.Visibility = Visibility.Hidden;
                                        btnPlay.Visibility = Visibility.Visible;
                                        btnPlay.Uid = "0";
                                    }
                                }
                                else
                                {
                                    btnBuy.Visibility = Visibility.Hidden;
                                    btnDownload.Visibility = Visibility.Visible;
                                    btnPlay.Visibility = Visibility.Hidden;
                                }

                                // During a free-limit period only the original price is written,
                                // since the selling price label is hidden.
                                txtOriginalPrice.Text = (resourcePrice.originalPrice / 100.0).ToString("0.00");
                            }
                            else
                            {
                                // A discount needs sellingPrice above 0 and either the current
                                // time inside the window or an empty start or end time. For
                                // example, sellingPrice 990 with no times set shows "9.90" next to
                                // the original price.
                                bool IsDiscount = false;
                                try
                                {
                                    // An empty time is not converted; the empty check below
                                    // makes the discount open-ended.
                                    DateTime DiscountStartDateTime = string.IsNullOrEmpty(resourcePrice.discountStartTime) ? DateTime.MinValue : Convert.ToDateTime(resourcePrice.discountStartTime);
                                    DateTime DiscountEndDateTime = string.IsNullOrEmpty(resourcePrice.discountEndTime) ? DateTime.MaxValue : Convert.ToDateTime(resourcePrice.discountEndTime);
                                    if (resourcePrice.sellingPrice > 0)
                                    {
                                        if ((DateTime.Now > DiscountStartDateTime && DateTime.Now < DiscountEndDateTime) || (string.IsNullOrEmpty(resourcePrice.discountStartTime) || string.IsNullOrEmpty(resourcePrice.discountEndTime)))
                                        {
                                            IsDiscount = true;
                                        }
                                    }
                                }
                                catch { }

                                txtFreeLimitInfo.Visibility = Visibility.Hidden;
                                txtFreeLimitNumbersInfo.Visibility = Visibility.Hidden;

                                if (IsDiscount)
                                {
                                    txtIsFree.Visibility = Visibility.Hidden;
                                    txtSellingPriceInfo.Visibility = Visibility.Visible;

                                    gdOriginalPriceInfo.Visibility = Visibility.Visible;
                                    txtOriginalPrice.Text = (resourcePrice.originalPrice / 100.0).ToString("0.00");
                                    txtSellingPrice.Text = (resourcePrice.sellingPrice / 100.0).ToString("0.00");
                                }
                                else
                                {
                                    txtIsFree.Visibility = Visibility.Hidden;
                                    gdOriginalPriceInfo.Visibility = Visibility.Hidden;

                                    txtSellingPriceInfo.Visibility = Visibility.Visible;
                                    // Without a discount, the selling-price label shows the
                                    // original price and the original-price grid stays hidden.
                                    txtSellingPrice.Text = (resourcePrice.originalPrice / 100.0).ToString("0.00");
                                }
                                // An unbought resource outside a free-limit period offers only the
                                // buy button.
                                btnBuy.Visibility = Visibility.Visible;
                                btnDownload.Visibility = Visibility.Hidden;
                                btnPlay.Visibility = Visibility.Hidden;
                            }
                        }
                        catch{ }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike OnVisibilityChanged, which only asks for column "2", this requests the price for
        /// every column except "1"; it does nothing while DataValue is null.
        /// </summary>
        public void LoadResourcePrice()
        {
            if (DataValue != null && DataValue.columnId != "1")
            {
                DataInterface.instance.GetResourcePrice(DataValue.resourceId, "1");
            }
        }

        /// <summary>
        /// 被选中的图片索引
        /// </summary>
        private int selectedImgIndex = -1;
        #region 定时器
        /// <summary>
        /// 定时器
        /// </summary>
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Advances the carousel and wraps: with 3 items, index 2 becomes 3 and resets to 0.
        /// Setting SelectedIndex fires the selection handler, which runs the cross-fade.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            selectedImgIndex++;
            if (selectedImgIndex == lstResourceImages.Items.Count)
            {
                selectedImgIndex = 0;
            }
            lstResourceImages.SelectedIndex = selectedImgIndex;
        }
        #endregion

        #region 轮播图
        private void lstResourceImages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstResourceImages.SelectedIndex != -1)
            {
                selectedImgIndex = lstResourceImages.SelectedIndex;
                //切换图片动画
                DoubleAnimation daH = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(1.5)));
                DoubleAnimation daS = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1.5)));
                // Once an image has been shown, the two borders swap roles: the transparent one
                // gets the new image and fades in over 1.5 seconds, while the other gets the
                // previous image and fades out.
                if (null != LastImage)
                {
                    // The animations hold their final value, so after a swap one border stays at
                    // opacity 0 and the other at 1; this test finds which one is hidden now.
                    if (bdResourceImage.Opacity == 0)
                    {
                        bdResourceImage1.Background = LastImage;
                        bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(string.Format("{0}\\{1}\\{2}", Session.CachePath, this.DataValue.resourceId, System.IO.Path.GetFileName(Convert.ToString(lstResourceImages.SelectedItem))),true);
                        bdResourceImage1.BeginAnimation(OpacityProperty, daH);
                        bdResourceImage.BeginAnimation(OpacityProperty, daS);
                    }
                    else
                    {
                        bdResourceImage.Background = LastImage;
                        bdResourceImage1.Background = ImageHelper.instance.GetResourceBackground(string.Format("{0}\\{1}\\{2}", Session.CachePath, this.DataValue.resourceId, System.IO.Path.GetFileName(Convert.ToString(lstResourceImages.SelectedItem))),true);
                        bdResourceImage.BeginAnimation(OpacityProperty, daH);
                        bdResourceImage1.BeginAnimation(OpacityProperty, daS);
                    }
                    // The new image is kept as LastImage so that the next swap can fade it out.
                    LastImage = ImageHelper.instance.GetResourceBackground(string.Format("{0}\\{1}\\{2}", Session.CachePath, this.DataValue.resourceId, System.IO.Path.GetFileName(Convert.ToString(lstResourceImages.SelectedItem))),true);
                }
                else
                {
                    // On the first selection after a reset there is no previous image, so the
                    // image is set on the top border directly, without animation.
                    LastImage = ImageHelper.instance.GetResourceBackground(string.Format("{0}\\{1}\\{2}", Session.CachePath, this.DataValue.resourceId, System.IO.Path.GetFileName(Convert.ToString(lstResourceImages.SelectedItem))), true);
                    bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(string.Format("{0}\\{1}\\{2}", Session.CachePath, this.DataValue.resourceId, System.IO.Path.GetFileName(Convert.ToString(lstResourceImages.SelectedItem))), true);
                }
            }
            else
            {
                // When the selection becomes -1, the last known index is selected again, so the
                // carousel keeps a current image.
                lstResourceImages.SelectedIndex = selectedImgIndex;
            }
        }
        #endregion

        /// <summary>
        /// 轮播图左侧点击背景事件
        /// </summary>
        private void bdTurnLeft_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Restarting the timer gives a full 5 seconds before the next automatic change after a
            // manual click.
            this.timer.Stop();
            this.timer.Start();
            // Moving left from the first image wraps to the last: with 4 items, index 0 becomes 3.
            if (selectedImgIndex == 0)
            {
                selectedImgIndex = lstResourceImages.Items.Count - 1;
            }
            else
            {
                selectedImgIndex--;
            }
            lstResourceImages.SelectedIndex = selectedImgIndex;
        }

        /// <summary>
        /// 轮播图右侧点击背景事件
        /// </summary>
        private void bdTurnRight_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.timer.Stop();
            this.timer.Start();
            // Moving right from the last image wraps to the first: with 4 items, index 3 becomes
            // 0.
            if (selectedImgIndex == lstResourceImages.Items.Count - 1)
            {
                selectedImgIndex = 0;
            }
            else
            {
                selectedImgIndex++;
            }
            lstResourceImages.SelectedIndex = selectedImgIndex;
        }

        /// <summary>
        /// The button's Uid selects the action. "0" starts a new download, "1" stops a running one,
        /// and "2", "5" and "8" restart the download. Any other code, such as "3", "4" or "6", does
        /// nothing on a click.
        /// </summary>
        private void btnDownload_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (btnDownload.Uid == "0")
            {
                btnPlay.Uid = "1";
                // The Uid changes to "1" at once, before any status event, so a second click stops
                // the download instead of queuing the item again.
                btnDownload.Uid = "1";//停止下载

                //开始下载
                txtIsFree.Visibility = Visibility.Hidden;
                gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                txtSellingPriceInfo.Visibility = Visibility.Hidden;
                txtFreeLimitNumbersInfo.Visibility = Visibility.Hidden;
                if (null != resourceItem)
                {
                    // The item is handed to the downloading view with this resource's id; nothing
                    // is queued when the page has no item.
                    ResourceView_Downloading.instance.AddResourceItem(DataValue.resourceId, resourceItem);
                }
            }
            else if (btnDownload.Uid == "1")//下载中操作
            {
                if (null != resourceItem)
                {
                    resourceItem.StopDownload();
                }
            }
            else if (btnDownload.Uid == "2")//下载暂停
            {
                if (null != resourceItem)
                {
                    resourceItem.StartDownload();
                }
            }
            else if (btnDownload.Uid == "5")//下载失败
            {
                if (null != resourceItem)
                {
                    resourceItem.StartDownload();
                }
            }
            else if (btnDownload.Uid == "8")//资源更新
            {
                if (null != resourceItem)
                {
                    resourceItem.StartDownload();
                }
            }
        }

        private void btnBuy_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Buying places an order for the shown resource id.
            DataInterface.instance.ResourceOrder(DataValue.resourceId);
        }

        /// <summary>
        /// The handlers are attached to an item that may be shared with other views, so events
        /// carrying another resource's identity are ignored. The ResourceItem setter also calls
        /// this handler directly to replay the item's current status.
        /// </summary>
        private void ResourceItem_DownloadStatusChanged(object sender, DownloadStatusChangedEventArgs e)
        {
            if(Convert.ToString(e.Identity) != DataValue.resourceId)
            {
                return;
            }

            // For column "1", every status except NotDownloaded puts play and download side by
            // side.
            if (DataValue.columnId == "1")
            {
                if (e.DownloadStatus != Common.ResourceStatu.NotDownloaded)
                {
                    playOrDownload.Orientation = Orientation.Horizontal;
                    btnPlay.Visibility = Visibility.Visible;
                    btnDownload.Visibility = Visibility.Visible;
                }
            }
            if (e.DownloadStatus != Common.ResourceStatu.NotDownloaded)
            {
                txtIsFree.Visibility = Visibility.Hidden;
                gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                txtSellingPriceInfo.Visibility = Visibility.Hidden;
                txtFreeLimitNumbersInfo.Visibility = Visibility.Hidden;
            }

            // The play code becomes "1" for most statuses; only the default branch, and Delete in
            // column "1", set it back to "0". NotDownloaded has no case of its own, so it takes
            // the default branch.
            btnPlay.Uid = "1";
            switch (e.DownloadStatus)
            {
                case CALVIVO.Common.ResourceStatu.Downloading:
                    btnDownload.Uid = "1";//停止下载
                    break;
                case CALVIVO.Common.ResourceStatu.DownloadStopped:
                    btnDownload.Uid = "2";//开始下载
                    break;
                // A finished download leaves the button's Uid as it was and only resets the
                // progress ring to 0.
                case CALVIVO.Common.ResourceStatu.DownloadFinished:
                    CircularProgressBar progressBar = btnDownload.Template.FindName("downloadProgress", btnDownload) as CircularProgressBar;
                    if (progressBar != null)
                    {
                        progressBar.Percentage = 0;
                    }
                    break;
                case CALVIVO.Common.ResourceStatu.Installing:
                    btnDownload.Uid = "3";//解压安装
                    break;
                case CALVIVO.Common.ResourceStatu.DownloadWaiting:
                    btnDownload.Uid = "4";//等待下载
                    break;
                case CALVIVO.Common.ResourceStatu.DownloadFailed:
                    btnDownload.Uid = "5";//下载失败
                    break;
                case CALVIVO.Common.ResourceStatu.InstallFailed:
                    btnDownload.Uid = "6";//安装失败
                    break;
                case CALVIVO.Common.ResourceStatu.InstallFinished:
                    btnDownload.Visibility = Visibility.Hidden;
                    break;
                // After a delete, Uid "0" makes the next click start a fresh download; column "1"
                // also returns to its vertical layout with play visible.
                case CALVIVO.Common.ResourceStatu.Delete:
                    btnDownload.Uid = "0";
                    if (DataValue.columnId == "1")
                    {
                        btnPlay.Uid = "0";
                        btnPlay.Visibility = Visibility.Visible;
                        playOrDownload.Orientation = Orientation.Vertical;
                    }
                    break;
                default:
                    btnPlay.Uid = "0";
                    break;
            }
            if (e.DownloadStatus != Common.ResourceStatu.NotDownloaded)
            {
                gdOriginalPriceInfo.Visibility = Visibility.Hidden;
                txtSellingPriceInfo.Visibility = Visibility.Hidden;
                txtIsFree.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 资源下载失败事件
        /// </summary>
        private void ResourceItem_DownloadFailed(object sender, DownloadFailedEventArgs e)
        {
        }

        /// <summary>
        /// 资源下载进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResourceItem_DownloadProgressChanged(object sender, DownloadProgressChangeEventArgs e)
        {
            // Progress events for other resources are skipped; the ring shows e.Progress
            // unchanged.
            if (Convert.ToString(e.Identity) != DataValue.resourceId)
            {
                return;
            }
            CircularProgressBar progressBar = btnDownload.Template.FindName("downloadProgress", btnDownload) as CircularProgressBar;
            if (null != progressBar)
            {
                progressBar.Percentage = e.Progress;
            }
        }

        private void ResourceItem_UnZipProgressChanged(object sender, UnZipProgressChangedEventArgs e)
        {
            if (Convert.ToString(e.Identity) != DataValue.resourceId)
            {
                return;
            }
            CircularProgressBar progressBar = btnDownload.Template.FindName("downloadProgress", btnDownload) as CircularProgressBar;
            if (null != progressBar)
            {
                // Unzip progress reuses the same ring that showed the download progress.
                progressBar.Percentage = e.UnZipProgress;
            }
        }
        /// <summary>
        /// 资源解压失败
        /// </summary>
        private void ResourceItem_UnZipFailed(object sender, UnZipFailedEventArgs e)
        {
        }

        /// <summary>
        /// 资源解压完成
        /// </summary>
        private void ResourceItem_UnZipCompleted(object sender, UnZipCompletedEventArgs e)
        {
            // When unzipping finishes, play replaces download, and the model's status string
            // becomes "InstallFinished", so a later SetResourcePrice treats the resource as
            // installed.
            if (Convert.ToString(e.Identity) != DataValue.resourceId)
            {
                return;
            }

            btnPlay.Uid = "1";
            btnPlay.Visibility = Visibility.Visible;
            btnDownload.Visibility = Visibility.Hidden;
            playOrDownload.FlowDirection = FlowDirection.LeftToRight;
            DataValue.status = ResourceStatu.InstallFinished.ToString();
        }

        /// <summary>
        /// 收藏按钮
        /// </summary>
        private void btnFavorite_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The favorite button's Uid, set by DataValueBinding and AddFavorateSuccess, decides
            // whether to remove the favorite by its collection id or to add one by column and
            // resource id; this handler does not change the Uid itself.
            if (btnFavorite.Uid == "1")
            {
                if (null != DataValue)
                {
                    DataInterface.instance.Remove_Favorate(DataValue.isCollection);
                }
            }
            else if (btnFavorite.Uid == "0")
            {
                if (null != DataValue)
                {
                    DataInterface.instance.AddFavorate(DataValue.columnId, DataValue.resourceId);
                }
            }
        }
        /// <summary>
        /// 返回事件
        /// </summary>
        public event MouseButtonEventHandler GoBack;
        /// <summary>
        /// The back action collapses this page, shows ParentUI when one is set, and raises GoBack
        /// with the same mouse arguments.
        /// </summary>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            if (ParentUI != null)
            {
                ParentUI.Visibility = Visibility.Visible;
            }
            if (null != GoBack)
            {
                GoBack(this, e);
            }
        }

        private void btnPlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A column "2" resource requests its price again before playing, so the price labels
            // and buttons are refreshed.
            if (DataValue != null && DataValue.columnId == "2")
            {
                DataInterface.instance.GetResourcePrice(DataValue.resourceId, "1");
            }

            if (null != resourceItem && resourceItem.DataValue != null)
            {
                // The player window is owned by this control's window and shown modally, so
                // ShowDialog returns only when it closes; nothing opens when the page has no item
                // data.
                new ResourcePlayWindow(resourceItem.DataValue.ResourceType, resourceItem.DataValue, Key.None) { Owner = Window.GetWindow(this) }.ShowDialog();
            }
        }

        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.scrollViewer != null)
            {
                // The scroll viewer takes keyboard focus when the pointer enters it, so the
                // keyboard scrolling keys act on it.
                this.scrollViewer.Focus();
            }
        }
    }
}
