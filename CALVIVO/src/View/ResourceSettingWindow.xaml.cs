/*
 * Asks for the play format of a local file before playing it. On load it shows the file path and
 * name. For apps it hides the format choice, enables OK and shrinks the window by the combo's
 * height and vertical margins. Choosing a format stores its format name in a new ResourceDataModel
 * and enables OK only when a format is set. OK fills in the type and path, then opens
 * ResourcePlayWindow as a modal dialog with the same owner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceSettingWindow : BaseChildWindow
    {
        #region 属性
        private ResourceType resourceType;

        private string strFilePath = string.Empty;
        #endregion

        #region 构造函数

        public ResourceSettingWindow(ResourceType resourceType, string strFilePath)
        {
            this.InitializeComponent();

            this.resourceType = resourceType;

            this.strFilePath = strFilePath;
        }

        #endregion
        #region 重写方法

        //页面设置语言加载方法
        protected override void SetLanguage()
        {
            this.DataContext = Session.CALVIVOLanguagePacks;
        }

        #endregion

        #region 界面控件事件

        /// <summary>
        /// This model is created here and handed to ResourcePlayWindow on OK; it never gets a
        /// resId, so that window matches its LastPlay record by downloadUrl.
        /// </summary>
        private CALVIVO.Model.ResourceDataModel resourceData = new CALVIVO.Model.ResourceDataModel();

        private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(strFilePath))
            {
                this.txtFilePath.Text = strFilePath;
                this.txtFileName.Text = System.IO.Path.GetFileName(strFilePath);
            }

            if (this.resourceType == ResourceType.App)
            {
                this.txtPlayFormat.Visibility = System.Windows.Visibility.Collapsed;
                this.cmbPlayFormat.Visibility = System.Windows.Visibility.Collapsed;
                this.btnOK.IsEnabled = true;
                // Apps need no format, so OK is enabled at once.
                this.Height = this.Height - this.cmbPlayFormat.Height - this.cmbPlayFormat.Margin.Top - this.cmbPlayFormat.Margin.Bottom;
            }
        }

        private void cmbPlayFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items are matched by their displayed text against the language pack labels: Format1
            // 2D, Format2 3DLRF, Format3 3DUDF, Format4 360, Format5 360UD. An empty label clears
            // the format, and an item matching no label keeps the previous value.
            if ((e.AddedItems[0] as ComboBoxItem).Content as string == "")
            {
                this.resourceData.parameters = "";
            }
            else if ((e.AddedItems[0] as ComboBoxItem).Content as string == Session.CALVIVOLanguagePacks.Format1)  //2D 格式
            {
                this.resourceData.parameters = "2D";
            }
            else if ((e.AddedItems[0] as ComboBoxItem).Content as string == Session.CALVIVOLanguagePacks.Format2)  //3DLRF 格式
            {
                this.resourceData.parameters = "3DLRF";
            }
            else if ((e.AddedItems[0] as ComboBoxItem).Content as string == Session.CALVIVOLanguagePacks.Format3)  //3DUDF 格式
            {
                this.resourceData.parameters = "3DUDF";
            }
            else if ((e.AddedItems[0] as ComboBoxItem).Content as string == Session.CALVIVOLanguagePacks.Format4)  //360 格式
            {
                this.resourceData.parameters = "360";
            }
            else if ((e.AddedItems[0] as ComboBoxItem).Content as string == Session.CALVIVOLanguagePacks.Format5)  //360UD 格式
            {
                this.resourceData.parameters = "360UD";
            }

            // OK stays disabled while no format is stored, so a video cannot be played without
            // one.
            if (string.IsNullOrEmpty(this.resourceData.parameters))
            {
                this.btnOK.IsEnabled = false;
            }
            else
            {
                this.btnOK.IsEnabled = true;
            }
        }

        private void btnOK_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // typeId is the enum name as text, e.g. "Video".
            this.resourceData.typeId = this.resourceType.ToString();
            this.resourceData.downloadUrl = this.strFilePath;
           
            var window = new ResourcePlayWindow(this.resourceType, this.resourceData);
            window.Owner = this.Owner;
            // This window is hidden while the play window runs modally, and it closes once
            // ShowDialog returns.
            this.Hide();
            window.ShowDialog();
            this.Close();
        }

        private void btnCancel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        #endregion       
    }
}
