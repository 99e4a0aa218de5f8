/*
 * Shows one available update, either of the program or of the headset firmware, with its version,
 * a notes text and a checkbox to choose it. Assigning DataValue fills the texts and uses the
 * upgrade code to decide whether the checkbox is optional or forced on. The checkbox handlers then
 * keep _isNeedUpdate in step and raise IsNeedUpdateChanged on each real change. SetDownloadStatus
 * reveals and updates the status and progress texts, and the detail button shows or hides the
 * notes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// UpdateMessageInfoItem.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateMessageInfoItem : BaseViewUserControl
    {
        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool _isMustUpdate;

        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool IsMustUpdate
        {
            get
            {
                return _isMustUpdate;
            }
        }

        /// <summary>
        /// 是否需要更新
        /// </summary>
        public bool _isNeedUpdate;

        /// <summary>
        /// 是否需要更新
        /// </summary>
        public bool IsNeedUpdate
        {
            get
            {
                return _isNeedUpdate;
            }
        }

        /// <summary>
        /// 是否需要更新改变的委托
        /// </summary>
        public delegate void IsNeedUpdateChangedEventHandler();

        /// <summary>
        /// 是否需要更新改变的事件
        /// </summary>
        public event IsNeedUpdateChangedEventHandler IsNeedUpdateChanged;

        /// <summary>
        /// 数据源
        /// </summary>
        public UpdateInfoDataModel DataValue
        {
            get { return (UpdateInfoDataModel)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }

        /// <summary>
        /// 数据源依赖属性
        /// </summary>
        public static readonly DependencyProperty DataValueProperty =
            DependencyProperty.Register("DataValue", typeof(UpdateInfoDataModel), typeof(UpdateMessageInfoItem), new PropertyMetadata(new PropertyChangedCallback(DataValuePropertyChanged)));

        /// <summary>
        /// 数据源改变回调函数
        /// </summary>
        private static void DataValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateMessageInfoItem _this = d as UpdateMessageInfoItem;
            if (_this != null)
            {
                // A null value leaves every previously shown text and the checkbox state in place.
                if (_this.DataValue != null)
                {
                    //国际化语言包
                    if (_this.DataValue.UpdateType == UpdateType.ProgramUpdate)
                    {
                        // The title comes from the language packs by update type: program updates
                        // use the about pack, and any other type uses the device pack's firmware
                        // text.
                        _this.txtUpdateTitle.Text = Session.aboutLanguagePacks.AppUpdateTitle;
                    }
                    else
                    {
                        _this.txtUpdateTitle.Text = Session.deviceLanguagePacks.HeadsetFirmwareVersion;
                    }

                    _this.txtVersion.Text = _this.DataValue.version;
                    // The upgrade code decides the checkbox. Code 1 leaves it optional, while code
                    // 2 checks and locks it and marks the update as mandatory. Any other code
                    // changes neither. Checking it here raises chkIsNeedUpdate_Checked when it was
                    // unchecked, so IsNeedUpdateChanged also fires.
                    switch (_this.DataValue.upgrade)
                    {
                        case "1":
                            _this.chkIsNeedUpdate.IsEnabled = true;
                            _this._isMustUpdate = false;
                            break;
                        case "2":
                            _this.chkIsNeedUpdate.IsChecked = true;
                            _this.chkIsNeedUpdate.IsEnabled = false;
                            _this._isMustUpdate = true;
                            break;
                        default: break;
                    }
                    //更新信息
                    if (_this.DataValue.comment != null)
                    {
                        // Notes are keyed by language. When the session language has no entry, the
                        // first entry in enumeration order is shown. An empty dictionary leaves
                        // the text unchanged.
                        if (_this.DataValue.comment.ContainsKey(Session.Language))
                        {
                            _this.txtUpdateMessage.Text = _this.DataValue.comment[Session.Language];
                        }
                        else if (_this.DataValue.comment.Count > 0)
                        {
                            _this.txtUpdateMessage.Text = _this.DataValue.comment.FirstOrDefault().Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public UpdateMessageInfoItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置下载状态
        /// </summary>
        /// <param name="downloadStatus"></param>
        /// <param name="progress"></param>
        public void SetDownloadStatus(string downloadStatus, string progress)
        {
            // The status row becomes visible on the first call; later calls only update the two
            // texts.
            if (txtDownloadStatus.Visibility != System.Windows.Visibility.Visible)
            {
                txtDownloadStatus.Visibility = System.Windows.Visibility.Visible;
            }
            txtStatus.Text = downloadStatus;
            txtProgress.Text = progress;
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        private void btnDetail_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles the notes. Uid records the state as 1 when the notes are collapsed and 2
            // when they are shown.
            if (txtUpdateMessage.Visibility == System.Windows.Visibility.Visible)
            {
                txtUpdateMessage.Visibility = System.Windows.Visibility.Collapsed;
                this.btnDetail.Uid = "1";
            }
            else
            {
                txtUpdateMessage.Visibility = System.Windows.Visibility.Visible;
                this.btnDetail.Uid = "2";
            }
        }

        /// <summary>
        /// 选中
        /// </summary>
        private void chkIsNeedUpdate_Checked(object sender, RoutedEventArgs e)
        {
            // The flag guard makes the event fire only when the value actually changes, so a
            // repeated Checked event raises nothing.
            if (!this._isNeedUpdate)
            {
                this._isNeedUpdate = true;
                if (IsNeedUpdateChanged != null)
                {
                    IsNeedUpdateChanged();
                }
            }
        }

        /// <summary>
        /// 取消选中
        /// </summary>
        private void chkIsNeedUpdate_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors the checked handler: the event fires only on a real change from true to
            // false.
            if (this._isNeedUpdate)
            {
                this._isNeedUpdate = false;
                if (IsNeedUpdateChanged != null)
                {
                    IsNeedUpdateChanged();
                }
            }
        }
    }
}
