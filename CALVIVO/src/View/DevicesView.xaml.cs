/*
 * Drives the devices panel. AddDevices reflects the monitor entry's connection state in the UI and
 * in Session, and GetDevices requests monitor device info from DataInterface. The list selection
 * picks which device sub-view is shown, and showing or hiding the panel slides gdContent in or out
 * from the right through ExpandOrShrink. Clicks on the back button or on the overlay both raise
 * BackButtonMouseLeftDown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CALVIVO.Model;
using CALVIVO.Common;
using System.Collections.ObjectModel;

namespace CALVIVO.View
{
    /// <summary>
    /// DevicesView.xaml 的交互逻辑
    /// </summary>
    public partial class DevicesView : BaseViewUserControl
    {
        public event MouseButtonEventHandler BackButtonMouseLeftDown;
        /// <summary>
        /// Each constructor call sets this, so it points to the most recently created view.
        /// </summary>
        public static DevicesView instance { get; private set; }
        public DevicesView()
        {
            InitializeComponent();
            instance = this;
        }
        /// <summary>
        /// Only DeviceMonitorDataModel entries are handled, and any status other than
        /// ValidMonitorDevice counts as disconnected. If several monitor entries are present, the
        /// last one decides the content string and the Session status.
        /// </summary>
        public void AddDevices(ObservableCollection<DeviceDataModel> devices)
        {
            foreach (DeviceDataModel dev in devices)
            {
                if (dev is DeviceMonitorDataModel)
                {
                    var device_dis = (dev as DeviceMonitorDataModel);
                    if (device_dis.deviceStatus == MonitorDeviceStatus.ValidMonitorDevice)
                    {
                        device_Monitor.Content = "DeviceView_MonitorIcon_Connected";
                        Session.MonitorDeviceStatus = MonitorDeviceStatus.ValidMonitorDevice;
                    }
                    else
                    {
                        device_Monitor.Content = "DeviceView_MonitorIcon_Disconnected";
                        Session.MonitorDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;
                    }
                    device_Monitor_View.DataValue = device_dis;                    
                }
            }
        }
        public void GetDevices()
        {
            DataInterface.instance.GetDeviceInfo(DeviceType.MonitorDevice);
        }
        /// <summary>
        /// Replaces the base behaviour, so the change goes through ExpandOrShrink instead of a
        /// direct assignment. Showing moves the right margin from minus the grid width to 0: a
        /// 300-wide grid starts 300 units off to the right and slides in. Hiding reverses the
        /// slide.
        /// </summary>
        protected override void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (e.NewValue == System.Windows.Visibility.Visible)
            {
                ExpandOrShrink(gdContent, new Thickness(0, 0, -gdContent.Width, 0), new Thickness(0, 0, 0, 0), e.NewValue);
            }
            else
            {
                ExpandOrShrink(gdContent, new Thickness(0, 0, 0, 0), new Thickness(0, 0, -gdContent.Width, 0), e.NewValue);
            }
        }
        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (BackButtonMouseLeftDown != null)
            {
                BackButtonMouseLeftDown(sender, e);
            }
        }

        private void listDevices_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void listDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips calls that arrive while the content panel is still unassigned.
            if (content == null) return;
            foreach (var ch in content.Children)
            {
                ((UIElement)ch).Visibility = System.Windows.Visibility.Collapsed;
            }
            // Every child was collapsed above, so index 3, -1 (nothing selected) or any other
            // value leaves no sub-view visible.
            switch (listDevices.SelectedIndex)
            {
                case 0:
                    device_Monitor_View.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 1:
                    device_Camera_View.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 2:
                    device_GamePad_View.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A click on the overlay acts like a click on the back button.
        /// </summary>
        private void bdOverburden_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Button_PreviewMouseLeftButtonDown(sender, e);
        }
    }
}
