/*
 * Collects found program and firmware updates in a list window, skipping duplicates by seller and
 * product, and hands each to the about panel or the device view through their static instances.
 * Updates flagged to install without asking start at once; the rest become list items whose
 * IsNeedUpdate flags show or hide the update button. Clicking update hooks status handlers onto
 * the target view's download events and counts the firmware installs. It chains install-complete
 * handlers through waitingInstalls so only one listens at a time. Closing clears the static
 * instance and detaches the listening handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO.View
{
    /// <summary>
    /// UpgradeMessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpgradeMessageWindow : BaseChildWindow
    {
        /// <summary>
        /// Set by each constructor and cleared on close or by ResetInstance, so callers can tell
        /// whether a window is open.
        /// </summary>
        public static UpgradeMessageWindow instance { get; private set; }
        /// <summary>
        /// Updates held by this window; it closes when RemoveUpdateMessage or successful installs
        /// empty this list.
        /// </summary>
        private ObservableCollection<UpdateInfoDataModel> listUpdateInfo = new ObservableCollection<UpdateInfoDataModel>();
        /// <summary>
        /// Firmware installs still running from the last update click; reaching zero re-enables
        /// both buttons.
        /// </summary>
        private int updateCount = 0;
        // Install handlers of the firmware items being updated, in the order their downloads start.
        private Queue<DevicesView_Monitor.FirmwareInstallCompleteEventHandle> waitingInstalls = new Queue<DevicesView_Monitor.FirmwareInstallCompleteEventHandle>();

        public UpgradeMessageWindow()
        {
            InitializeComponent();
            instance = this;
        }


        /// <summary>
        /// Routes an update by type: None is ignored, a program update goes to the about panel, and
        /// every other type goes to the device view, whose instance must already exist.
        /// </summary>
        private void SetCheckUpdate(UpdateInfoDataModel updateInfo)
        {
            if(updateInfo != null)
            {
                switch (updateInfo.UpdateType)
                {
                    case CALVIVO.Common.UpdateType.None:
                        break;
                    case CALVIVO.Common.UpdateType.ProgramUpdate:
                        AboutView.instance.SetCheckUpdate(updateInfo);
                        break;
                    default:
                        DevicesView_Monitor.instance.SetUpdateInfo(updateInfo);
                        break;
                }

            }
        }
       protected override void SetLanguage()
       {
            base.SetLanguage();
           
            this.DataContext = Session.aboutLanguagePacks;
        }
        public void AddUpdateMessage(UpdateInfoDataModel updateInfo)
        {
            // A null update closes the window instead of adding anything.
            if(updateInfo == null)
            {
                this.Close();
                return;
            }
            // An update whose seller and product ids match one already held is ignored, so
            // repeated checks add no duplicates.
            if (listUpdateInfo.Where(item =>
            {
                if (item.sellersId == updateInfo.sellersId && item.productId == updateInfo.productId)
                {
                    return true;
                }
                return false;
            }).Count() == 0)
            {
                listUpdateInfo.Add(updateInfo);
                SetCheckUpdate(updateInfo);
                // An upgrade value of "3", or "1" while auto-install is on, starts the download
                // right away and adds no list item.
                if (updateInfo.upgrade == "3" || (updateInfo.upgrade == "1" && Session.IsAutoInstallUpdate))
                {
                    switch (updateInfo.UpdateType)
                    {
                        case CALVIVO.Common.UpdateType.None:
                            break;
                        case CALVIVO.Common.UpdateType.ProgramUpdate:
                            AboutView.instance.StartDownload();
                            break;
                        default:
                            DevicesView_Monitor.instance.StartDownload();
                            break;
                    }
                }
                else
                {
                    // Other updates wait in the list for the user; the item's IsNeedUpdateChanged
                    // event recomputes the update button.
                    UpdateMessageInfoItem updateMessageInfoItem = new UpdateMessageInfoItem();
                    updateMessageInfoItem.IsNeedUpdateChanged += UpdateMessageInfoItem_IsNeedUpdateChanged;
                    updateMessageInfoItem.DataValue = updateInfo;
                    lstUpdateList.Items.Add(updateMessageInfoItem);
                    // For an item with IsMustUpdate the recompute runs now, so the button can show
                    // without a change by the user.
                    if (updateMessageInfoItem.IsMustUpdate)
                    {
                        UpdateMessageInfoItem_IsNeedUpdateChanged();
                    }

                }
            }
        }

        public void RemoveUpdateMessage(int productId)
        {
            // Where is lazy, so Count and FirstOrDefault each rerun the filter; only the first
            // update with this product id is removed.
            IEnumerable<UpdateInfoDataModel> tempUpdateInfo = listUpdateInfo.Where(item =>
            {
                if (item.productId == productId)
                {
                    return true;
                }
                return false;
            });
            if (tempUpdateInfo.Count() > 0)
            {
                listUpdateInfo.Remove(tempUpdateInfo.FirstOrDefault());
            }
            // Only the first list item with that product id is removed; the break leaves the
            // foreach right after Items changes.
            foreach (var item in lstUpdateList.Items)
            {
                UpdateMessageInfoItem infoItem = item as UpdateMessageInfoItem;
                if (infoItem != null && infoItem.DataValue != null && infoItem.DataValue.productId == productId)
                {
                    lstUpdateList.Items.Remove(item);
                    break;
                }
            }
            if (listUpdateInfo.Count == 0)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Clears the static instance without closing the window.
        /// </summary>
        public void ResetInstance()
        {
            UpgradeMessageWindow.instance = null;
        }

        /// <summary>
        /// The update button is visible if any list item has IsNeedUpdate; otherwise it is Hidden,
        /// which keeps its layout space.
        /// </summary>
        void UpdateMessageInfoItem_IsNeedUpdateChanged()
        {
            bool isNeedUpdate = false;

            foreach (var item in lstUpdateList.Items)
            {
                UpdateMessageInfoItem tempItem = item as UpdateMessageInfoItem;
                if (tempItem != null && tempItem.IsNeedUpdate)
                {
                    isNeedUpdate = true;
                    break;
                }
            }

            if (isNeedUpdate)
            {
                btnUpdate.Visibility = Visibility.Visible;
            }
            else
            {
                btnUpdate.Visibility = Visibility.Hidden;
            }
        }

        private void BaseChildWindow_Closed(object sender, EventArgs e)
        {
            // Cleared first so later callers no longer reach this closed window.
            UpgradeMessageWindow.instance = null;
            this.listUpdateInfo.Clear();
            // The listening install handler is taken off the long-lived device view.
            if (waitingInstalls.Count > 0)
            {
                DevicesView_Monitor.instance.FirmwareInstallCompleted -= waitingInstalls.Peek();
                waitingInstalls.Clear();
            }
        }

        private void btnUpdate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stays disabled for the whole run; only the counted firmware installs reaching zero
            // enable it again.
            btnUpdate.IsEnabled = false;
            // Without any update of upgrade "2" the window closes right away, yet the loops below
            // still run and start the chosen downloads.
            if (listUpdateInfo.Where(item =>
            {
                if (item.upgrade == "2")
                {
                    return true;
                }
                return false;
            }).Count() == 0)
            {
                this.Close();
            }

            // Only firmware installs are counted, since only their end is reported; the program
            // update ends by exiting the program.
            foreach (var item in lstUpdateList.Items)
            {
                UpdateMessageInfoItem tempItem = item as UpdateMessageInfoItem;
                if (tempItem != null && tempItem.IsNeedUpdate && tempItem.DataValue != null && tempItem.DataValue.UpdateType != CALVIVO.Common.UpdateType.ProgramUpdate)
                {
                    // E.g. two checked firmware items plus the checked program item give 2, since
                    // the program item is not counted.
                    updateCount++;
                }
            }

            foreach (var item in lstUpdateList.Items)
            {
                UpdateMessageInfoItem tempItem = item as UpdateMessageInfoItem;
                if (tempItem != null)
                {
                    if (tempItem.IsNeedUpdate && tempItem.DataValue != null)
                    {
                        // For the program update this puts the about panel in state "2", which its
                        // StartDownload requires.
                        SetCheckUpdate(tempItem.DataValue);
                        switch (tempItem.DataValue.UpdateType)
                        {
                            case CALVIVO.Common.UpdateType.ProgramUpdate:
                                // Each handler captures this iteration's tempItem, so status text
                                // goes to the right row; these program status strings are fixed
                                // text rather than language-pack entries.
                                AboutView.instance.DownloadProgressChanged += delegate(object obj, DownloadProgressChangeEventArgs progress)
                                    {
                                        tempItem.SetDownloadStatus("已下载", string.Format("{0}%", progress.Progress));
                                    };
                                AboutView.instance.DownloadFailed += delegate(object obj, DownloadFailedEventArgs progress)
                                    {
                                        tempItem.SetDownloadStatus("下载失败", "");
                                    };
                                AboutView.instance.UnZipProgressChanged += delegate(object obj, UnZipProgressChangedEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus("已解压", string.Format("{0}%", progress.UnZipProgress));
                                };
                                AboutView.instance.UnZipFailed += delegate(object obj, UnZipFailedEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus("解压失败", "");
                                };
                                AboutView.instance.UnZipCompleted += delegate(object obj, UnZipCompletedEventArgs unZipEventArg)
                                {
                                    tempItem.SetDownloadStatus("更新中", "");
                                };
                                // The handler has an empty body, so program install completion
                                // changes nothing here; the process exits right after the event.
                                AboutView.instance.ClientInstallCompleted += delegate()
                                    {
                                    };
                                AboutView.instance.StartDownload();
                                break;
                            default:
                                // Firmware status texts come from the language pack.
                                DevicesView_Monitor.instance.DownloadProgressChanged += delegate(object obj, DownloadProgressChangeEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusOne, string.Format("{0}%", progress.Progress));
                                };
                                DevicesView_Monitor.instance.DownloadFailed += delegate(object obj, DownloadFailedEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusTwo, "");
                                };
                                DevicesView_Monitor.instance.UnZipProgressChanged += delegate(object obj, UnZipProgressChangedEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusThree, string.Format("{0}%", progress.UnZipProgress));
                                };
                                DevicesView_Monitor.instance.UnZipFailed += delegate(object obj, UnZipFailedEventArgs progress)
                                {
                                    tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusFour, "");
                                };
                                DevicesView_Monitor.instance.UnZipCompleted += delegate(object obj, UnZipCompletedEventArgs unZipEventArg)
                                {
                                    tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusFive, "");
                                };
                                // The install event does not say which item finished, so only the
                                // first waiting item listens, and hands the event on to the next.
                                waitingInstalls.Enqueue(delegate(bool success)
                                {
                                    // Dequeue removes this handler, as only the head is ever
                                    // subscribed, and the next head starts listening. E.g. with A
                                    // and B queued, the first event runs A, detaches it, attaches
                                    // B, and updateCount goes from 2 to 1.
                                    DevicesView_Monitor.instance.FirmwareInstallCompleted -= waitingInstalls.Dequeue();
                                    if (waitingInstalls.Count > 0)
                                    {
                                        DevicesView_Monitor.instance.FirmwareInstallCompleted += waitingInstalls.Peek();
                                    }
                                    updateCount--;
                                    if (updateCount == 0)
                                    {
                                        btnCancel.IsEnabled = true;
                                        btnUpdate.IsEnabled = true;
                                    }
                                    // A successful install hides the row and drops its update,
                                    // closing the window when none remain; a failed one shows the
                                    // UpdateStatusSix text.
                                    if (success)
                                    {
                                        tempItem.Visibility = System.Windows.Visibility.Collapsed;
                                        listUpdateInfo.Remove(tempItem.DataValue);
                                        if (listUpdateInfo.Count == 0)
                                        {
                                            this.Close();
                                        }
                                    }
                                    else
                                    {
                                        tempItem.SetDownloadStatus(Session.aboutLanguagePacks.UpdateStatusSix, "");
                                    }
                                });
                                // Only the first queued handler subscribes here; each later one is
                                // attached by the handler before it when that one runs.
                                if (waitingInstalls.Count == 1)
                                {
                                    DevicesView_Monitor.instance.FirmwareInstallCompleted += waitingInstalls.Peek();
                                }
                                // Each firmware item calls the device view's StartDownload in
                                // turn.
                                DevicesView_Monitor.instance.StartDownload();
                                break;
                        }

                    }
                }
            }
        }

        private void btnCancel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When any update has upgrade "2", cancelling shows the mask and asks: Yes ends the
            // process with exit code -1, while No hides the mask and keeps the window open.
            if (listUpdateInfo.Where(item =>
            {
                if (item.upgrade == "2")
                {
                    return true;
                }
                return false;
            }).Count() > 0)
            {
                bdMask.Visibility = Visibility.Visible;
                if (CALVIVO.Common.MessageBoxCustom.Show(this, Session.aboutLanguagePacks.UpdateMessage, Session.trayLanguagePacks.MessageWindowTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Environment.Exit(-1);
                }
                else
                {
                    bdMask.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // Otherwise cancelling just closes the window, and the Closed handler clears the
                // instance and the install handler.
                this.Close();
            }

        }
    }
}
