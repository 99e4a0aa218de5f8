/*
 * Shows a message window in place of the standard message box. The constructors chain from the
 * bare one upward, so the layout is built and an owner is set before the text, caption and button
 * set are applied. The chosen MessageBoxButton value decides which of the four buttons are
 * visible. Each button click stores the matching MessageBoxResult and closes the window, and
 * callers read that result afterwards through GetMessageBoxResult. The most recently constructed
 * window is also published through the static instance property.
 */
using System.Windows;
using System.Windows.Controls;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindow : BaseChildWindow
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public MessageWindow()
        {
            InitializeComponent();
            // Every construction overwrites instance, so it always refers to the latest message
            // window created.
            instance = this;
            if (Owner == null)
            {
                // When no owner is set yet, the main window's static instance is used, so
                // CenterOwner below centers this window over it.
                Owner = MainWindow.instance;
            }
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="text"></param>
        public MessageWindow(string text)
            : this()
        {
            txtMessage.Text = text;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        public MessageWindow(string text, string caption)
            : this(text)
        {
            Title = caption;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="button"></param>
        public MessageWindow(string text, string caption, MessageBoxButton button)
            : this(text, caption)
        {
            // Each visible button except the last one gets a right margin of 15, so spacing
            // appears only between buttons. Any value outside the four cases leaves the visibility
            // and margins from the XAML untouched.
            switch (button)
            {
                case MessageBoxButton.OK:
                    btnOK.Visibility = System.Windows.Visibility.Visible;
                    btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                    btnYes.Visibility = System.Windows.Visibility.Collapsed;
                    btnNo.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButton.OKCancel:
                    btnOK.Visibility = System.Windows.Visibility.Visible;
                    btnOK.Margin = new Thickness(0, 0, 15, 0);
                    btnCancel.Visibility = System.Windows.Visibility.Visible;
                    btnYes.Visibility = System.Windows.Visibility.Collapsed;
                    btnNo.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNo:
                    btnYes.Visibility = System.Windows.Visibility.Visible;
                    btnYes.Margin = new Thickness(0, 0, 15, 0);
                    btnNo.Visibility = System.Windows.Visibility.Visible;
                    btnOK.Visibility = System.Windows.Visibility.Collapsed;
                    btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNoCancel:
                    btnYes.Visibility = System.Windows.Visibility.Visible;
                    btnYes.Margin = new Thickness(0, 0, 15, 0);
                    btnNo.Visibility = System.Windows.Visibility.Visible;
                    btnNo.Margin = new Thickness(0, 0, 15, 0);
                    btnCancel.Visibility = System.Windows.Visibility.Visible;
                    btnOK.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 消息窗口的实例
        /// </summary>
        public static MessageWindow instance { get; private set; }

        /// <summary>
        /// 消息窗口的返回值
        /// </summary>
        private MessageBoxResult messageBoxResult = MessageBoxResult.OK;

        /// <summary>
        /// 获取窗口的返回值
        /// </summary>
        /// <returns></returns>
        public MessageBoxResult GetMessageBoxResult()
        {
            // Closing the window without clicking a button, for example from the title bar, leaves
            // the initial value of OK.
            return messageBoxResult;
        }

        /// <summary>
        /// 点击确定按钮事件
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            messageBoxResult = MessageBoxResult.OK;
            Close();
        }

        /// <summary>
        /// 点击取消按钮事件
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            messageBoxResult = MessageBoxResult.Cancel;
            Close();
        }

        /// <summary>
        /// 点击No按钮事件
        /// </summary>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            messageBoxResult = MessageBoxResult.No;
            Close();
        }

        /// <summary>
        /// 点击Yes按钮事件
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            messageBoxResult = MessageBoxResult.Yes;
            Close();
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        protected override void SetLanguage()
        {
            // The base implementation runs first. The tray language pack then becomes the data
            // context, so the window's bindings read their texts from it.
            base.SetLanguage();

            this.DataContext = Session.trayLanguagePacks;
        }
    }
}
