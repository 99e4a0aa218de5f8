/*
 * Dialog that shows the notes for a program or headset-firmware update and asks the user to update
 * or cancel. The caller passes in an UpdateInfoDataModel, and the Loaded handler uses it to build
 * the title from language-pack text plus the version and to pick which notes to show. The two
 * buttons set DialogResult to true or false for the caller to read.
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
    /// 更新的时候所展示的新功能窗口
    /// </summary>
    public partial class UpdateInfoChildWindow : BaseChildWindow
    {
        private Model.UpdateInfoDataModel updateInfo;

        public UpdateInfoChildWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This constructor chains to the parameterless one so InitializeComponent runs first.
        /// Built with the parameterless constructor, the window leaves updateInfo null, so the
        /// Loaded handler changes nothing.
        /// </summary>
        public UpdateInfoChildWindow(UpdateInfoDataModel updateInfo)
            : this()
        {
            this.updateInfo = updateInfo;
        }

        #region "事件处理"

        private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.updateInfo != null)
            {
                // ProgramUpdate uses the app-update title. Every other UpdateType uses the headset
                // firmware text.
                if (updateInfo.UpdateType == UpdateType.ProgramUpdate)
                {
                    base.Title = string.Format("{0} {1}", Common.Session.aboutLanguagePacks.AppUpdateTitle,updateInfo.version);
                }
                else
                {
                    base.Title = string.Format("{0} {1}", Common.Session.deviceLanguagePacks.HeadsetFirmwareVersion, updateInfo.version);
                }
                if (updateInfo.comment!=null)
                {
                    // The notes are chosen by the key for Session.Language. If that key is
                    // missing, the first entry is used, so with Language "en" and only a "zh-cn"
                    // entry, the zh-cn text is shown. A null or empty comment leaves the text
                    // unchanged.
                    if (updateInfo.comment.ContainsKey(Common.Session.Language))
                    {
                        this.txtUpdateMessage.Text = updateInfo.comment[Common.Session.Language];
                    }
                    else
                    {
                        if (updateInfo.comment.Count > 0)
                        {
                            this.txtUpdateMessage.Text = updateInfo.comment.FirstOrDefault().Value;
                        }
                    }
                    
                }
            }

        }


        private void btnCancel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = false;
        }
        private void btnUpdate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = true;
        }

        #endregion

        protected override void SetLanguage()
        {
            this.DataContext = Common.Session.aboutLanguagePacks;
        }
    }

}
