/*
 * Shows a child window that, once loaded, takes the window passed in as its owner and centers
 * itself over that window. Without an owner, it keeps its default position.
 */
using System.Windows;
using System.Windows.Controls;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// LoadingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingWindow : BaseChildWindow
    {
        /// <summary>
        /// 拥有者
        /// </summary>
        private Window owner;

        /// <summary>
        /// 初始化
        /// </summary>
        public LoadingWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public LoadingWindow(Window owner)
            : this()
        {
            this.owner = owner;
        }

        /// <summary>
        /// 加载窗口
        /// </summary>
        private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Owner = owner;
            if (owner != null)
            {
                // Centering needs ActualHeight and ActualWidth, which only have values after
                // layout, so it happens in the Loaded handler. For example, an owner at top 100
                // and 600 high, with this window 200 high, gives a top of 100 + 300 - 100 = 300.
                this.Top = owner.Top + owner.ActualHeight / 2 - this.ActualHeight / 2;
                this.Left = owner.Left + owner.ActualWidth / 2 - this.ActualWidth / 2;
            }
        }
    }
}
