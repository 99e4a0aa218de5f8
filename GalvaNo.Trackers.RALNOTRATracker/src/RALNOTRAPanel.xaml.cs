/*
 * Displays a tracker through XAML bindings: the tracker passed to the constructor becomes the data
 * context once the XAML components are created.
 */
using System.Windows.Controls;

namespace GalvaNo.Trackers.RALNOTRATracker
{
    /// <summary>
    /// Interaction logic for RALNOTRAPanel.xaml
    /// </summary>
    public partial class RALNOTRAPanel : UserControl
    {
        public RALNOTRAPanel(RALNOTRATracker tracker)
        {
            InitializeComponent();

            try
            {
                this.DataContext = tracker;
            }
            catch (System.Exception)
            {

            }
        }
    }
}
