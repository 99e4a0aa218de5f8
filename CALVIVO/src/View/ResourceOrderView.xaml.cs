/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALVIVO.View
{
    /// <summary>
    /// ResourceOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ResourceOrderView : UserControl
    {
        public ResourceOrderView()
        {
            InitializeComponent();
        }
    }
}
