/*
 * Shows one recently played resource: setting DataValue puts its name into the text and tooltip
 * and its picture address into the image background, and clicking the play area opens a modal
 * ResourcePlayWindow for it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Model;
using CALVIVO.Common;
using System.Windows.Interop;
 
namespace CALVIVO.View
{
    /// <summary>
    /// ResourceLastPlayItem.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceLastPlayItem
    {
        public ResourceDataModel DataValue
        {
            get { return (ResourceDataModel)this.GetValue(DataValueProperty); }
            set { this.SetValue(DataValueProperty, value); }
        }

        /// <summary>
        /// The default is one ResourceDataModel instance held in the metadata and shared by every
        /// item until DataValue is set.
        /// </summary>
        public static readonly DependencyProperty DataValueProperty = DependencyProperty.Register("DataValue"  //属性名称
                                                                                        , typeof(ResourceDataModel)                 //属性类型
                                                                                        , typeof(ResourceLastPlayItem)       //属性所依附的对象类型
                                                                                        , new PropertyMetadata(new ResourceDataModel(), new PropertyChangedCallback(DataValueBinding)));//属性元数据

        /// <summary>
        /// Fires on every DataValue change; a null value keeps the previous name and image. picUrl
        /// is handed to ImageHelper as it is, not turned into a cache path.
        /// </summary>
        private static void DataValueBinding(System.Windows.DependencyObject d, DependencyPropertyChangedEventArgs e)//属性变更回调函数
        {
            ResourceLastPlayItem lastPlayItem = d as ResourceLastPlayItem;
            if (lastPlayItem != null && lastPlayItem.DataValue != null)
            {
                lastPlayItem.txtResourceName.ToolTip = lastPlayItem.txtResourceName.Text = lastPlayItem.DataValue.name;
                lastPlayItem.bdResourceImage.Background = ImageHelper.instance.GetResourceBackground(lastPlayItem.DataValue.picUrl, true);
            }
        }

        public ResourceLastPlayItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        private void bdPlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DataValue != null)
            {
                // The window containing this item owns the player, and ShowDialog blocks until the
                // player closes; Key.None is passed as the key argument.
                ResourcePlayWindow win = new ResourcePlayWindow(DataValue.ResourceType, DataValue, Key.None);
                win.Owner = Window.GetWindow(this);
                win.ShowDialog();
            }
        }
    }
}
