/*
 * Shows one favourite resource. Setting DataValue fills the name, the introduction and their
 * tooltips, and loads an icon from a per-resource folder under Session.CachePath. While the item
 * is loaded, a 300 ms timer keeps asking ImageHelper for the icon until the background brush is
 * frozen, starting a download when the file is missing. Clicking the item asks DataInterface for
 * the resource's details.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using CALVIVO.Model;
using System.IO;
using CALVIVO.Common;
using System.Windows.Interop;
using System.Threading;
 
namespace CALVIVO.View
{
    /// <summary>
    /// ResourceFavoriteItem.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceFavoriteItem
    {
        /// <summary>
        /// Backed by DataValueProperty, so both bindings and direct assignment go through
        /// DataValueBinding.
        /// </summary>
        public FavoriteDataModel DataValue
        {
            get { return (FavoriteDataModel)this.GetValue(DataValueProperty); }
            set { this.SetValue(DataValueProperty, value); }
        }

        /// <summary>
        /// The default value is a single FavoriteDataModel instance held in the metadata and shared
        /// by every item that has no value of its own.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register("DataValue"  //属性名称
                                                                                        , typeof(FavoriteDataModel)                 //属性类型
                                                                                        , typeof(ResourceFavoriteItem)       //属性所依附的对象类型
                                                                                        , new PropertyMetadata(new FavoriteDataModel(), new PropertyChangedCallback(DataValueBinding)));//属性元数据

        /// <summary>
        /// Runs on every change of DataValue; a null new value leaves the old texts and image in
        /// place.
        /// </summary>
        private static void DataValueBinding(System.Windows.DependencyObject d, DependencyPropertyChangedEventArgs e)//属性变更回调函数
        {
            ResourceFavoriteItem favoriteItem = d as ResourceFavoriteItem;
            if (favoriteItem != null && favoriteItem.DataValue != null)
            {
                favoriteItem.txtResourceName.ToolTip = favoriteItem.txtResourceName.Text = favoriteItem.DataValue.resourcesName;
                favoriteItem.txtDescription.Text = favoriteItem.DataValue.smallIntro;
                favoriteItem.txtDescriptionTooltip.Text = favoriteItem.DataValue.smallIntro;
                // Example: CachePath "C:\cache", resourcesId "42" and an icon address ending in
                // "a.png" give "C:\cache\42\42.png"; the extension is taken from the icon address.
                string filePath = string.Format("{0}\\{1}\\{1}{2}", Session.CachePath, favoriteItem.DataValue.resourcesId, System.IO.Path.GetExtension(favoriteItem.DataValue.resourcesIcon));
                favoriteItem.bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(filePath, true);
            }
        }

        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public ResourceFavoriteItem()
        {
            InitializeComponent();

            // Polls every 300 ms until the icon brush is frozen. GetResourceBackground is expected
            // to return a frozen brush once the image is ready, and the timer then stops. It runs
            // only while the item is shown, so a removed item is not kept alive.
            timer.Interval = 300;
            timer.Tick += new EventHandler(Timer_Tick);
            Loaded += (s, e) => timer.Start();
            Unloaded += (s, e) => timer.Stop();
        }

        /// <summary>
        /// 如果图片未保存,且数据不未空时,开启下载
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Works only while the brush is missing or not frozen and data is present; otherwise
            // the icon counts as final and polling stops.
            if ((bdResourceImage.Background == null || !bdResourceImage.Background.IsFrozen) && DataValue != null)
            {
                //新图片未冻结

                string filePath = string.Format("{0}\\{1}\\{1}{2}", Session.CachePath, DataValue.resourcesId, System.IO.Path.GetExtension(DataValue.resourcesIcon));
                if (!File.Exists(filePath))
                {
                    // When the icon file is missing, filePath becomes the resource folder itself,
                    // for example "C:\cache\42", and its parent, the cache folder, is created. The
                    // download receives that folder path together with the id.
                    filePath = string.Format("{0}\\{1}", Session.CachePath, DataValue.resourcesId);
                    string dirPath = System.IO.Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }

                    WebDownloadHelper helper = new WebDownloadHelper();
                    helper.DownloadFileToWebUrl(DataValue.resourcesIcon, filePath, false, DataValue.resourcesId, true);
                }

                // The background is refreshed on every working tick, and from the folder path when
                // the file was missing.
                bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(filePath, false);
            }
            else
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// 点击显示详情界面视图
        /// </summary>
        private void ResourceItemBase_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DataValue != null)
            {
                // Only the id is passed on, and an item without data does nothing when clicked.
                DataInterface.instance.GetResourceDetail(DataValue.resourcesId);
            }
        }
    }
}
