/*
 * Implements a pager with first, previous, next and last buttons, plus a list of three slots that
 * shows a sliding window of page numbers. Every navigation goes through TurnPageToIndex, whether
 * it comes from a button, a slot click or a shrinking TotalPage. TurnPageToIndex enables or
 * disables the buttons and shifts the slot numbers around the target page, depending on which slot
 * is selected. It then records the current page and raises TurnPage. Setting TotalPage first
 * rebuilds the slots through ReLoadPageChangeControl, which resets the selection to page 1. The
 * setter then turns back to the current page, or to the last page if the current one no longer
 * exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALVIVO.Common;

namespace CALVIVO.View
{
    /// <summary>
    /// TurnPageControl.xaml 的交互逻辑
    /// </summary>
    public partial class TurnPageControl : UserControl
    {
        public delegate void TurnPageEventHandler(object sender, TurnPageEventArgs e);

        /// <summary>
        /// Raised after each page change with the new page number. Exceptions thrown by handlers
        /// are caught and logged inside TurnPageToIndex.
        /// </summary>
        public event TurnPageEventHandler TurnPage;

        public int TotalPage
        {
            get
            {
                return totalPage;
            }
            set
            {
                // A value of 0 or 1 triggers a rebuild even when unchanged, which hides the pager.
                // For any other value, an unchanged total leaves the slots as they are.
                if (totalPage != value
                    || value == 0
                    || value == 1)
                {
                    ReLoadPageChangeControl(value);
                    // The reload shows page 1 in slot one, so a current page still within the new
                    // total is turned to again. For example, on page 4 when the total drops from
                    // 10 to 8, the slots show 3, 4, 5 with 4 selected.
                    if (currentPageIndex > 1
                        && currentPageIndex <= value)
                    {
                        // totalPage is updated before the turn because TurnPageToIndex compares
                        // the target against it to choose the button states and the slot layout.
                        totalPage = value;
                        TurnPageToIndex(currentPageIndex);
                    }
                }
                totalPage = value;
                // When the current page lies beyond the new total, the pager jumps to the last
                // page. For example, on page 7 with the total dropping to 3, the reload selects
                // slot one, then TurnPageToIndex(3) fills the slots with 1, 2, 3 and selects the
                // third. A total of 0 skips this step and keeps the old current page.
                if (currentPageIndex > totalPage
                    && totalPage > 0)
                {
                    TurnPageToIndex(totalPage);
                }
            }
        }

        /// <summary>
        /// Read-only from outside; it changes only through TurnPageToIndex.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return currentPageIndex;
            }
        }
        /// <summary>
        /// 总页面数
        /// </summary>
        private int totalPage = 1;

        /// <summary>
        /// 当前页面索引
        /// </summary>
        private int currentPageIndex = 1;

        /// <summary>
        /// 初始化
        /// </summary>
        public TurnPageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 重新加载界面
        /// </summary>
        /// <param name="totalPage"></param>
        void ReLoadPageChangeControl(int totalPage)
        {
            // Zero or one page hides the whole pager, so no slot or button is reachable.
            if (totalPage == 1 || totalPage == 0)
            {
                changePage.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                changePage.Visibility = System.Windows.Visibility.Visible;
                // With two or three pages, the slots show exactly the pages that exist. The third
                // slot collapses when there are only two pages.
                if (totalPage <= 3)
                {
                    //首先，在第1步的时候，“转到第一页”和“上一页”这两个按钮修改为不可用，
                    btnGoToFirst.IsEnabled = false;
                    btnGoToEnd.IsEnabled = true;
                    btnPreviousPage.IsEnabled = false;
                    btnNextPage.IsEnabled = true;
                    lstItemOne.Visibility = System.Windows.Visibility.Visible;
                    lstItemTwo.Visibility = System.Windows.Visibility.Visible;
                    // A reload always puts the selection back on slot one, showing "1". The
                    // TotalPage setter then turns back to the current page.
                    lstItemOne.IsSelected = true;
                    lstItemOne.Content = "1";
                    lstItemTwo.Content = "2";
                    if (totalPage > 2)
                    {
                        lstItemThree.Content = "3";
                        lstItemThree.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        lstItemThree.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {

                    //首先，在第1步的时候，“转到第一页”和“上一页”这两个按钮修改为不可用，
                    btnGoToFirst.IsEnabled = false;
                    btnGoToEnd.IsEnabled = true;
                    btnPreviousPage.IsEnabled = false;
                    btnNextPage.IsEnabled = true;
                    lstItemOne.Visibility = System.Windows.Visibility.Visible;
                    lstItemTwo.Visibility = System.Windows.Visibility.Visible;
                    lstItemThree.Visibility = System.Windows.Visibility.Visible;
                    // With more than three pages, the slots start as 1, 2, 3 and shift later as
                    // pages are turned.
                    lstItemOne.IsSelected = true;
                    lstItemOne.Content = "1";
                    lstItemTwo.Content = "2";
                    lstItemThree.Content = "3";
                }
            }
        }

        /// <summary>
        /// 转到指定的页面
        /// </summary>
        /// <param name="pageIndex"></param>
        void TurnPageToIndex(int pageIndex)
        {
            // The button states depend only on the target page. The first page disables going
            // back, the last page disables going forward, and any other page enables all four.
            // With a single page, the first branch wins.
            if (pageIndex == 1)
            {
                btnGoToFirst.IsEnabled = false;
                btnPreviousPage.IsEnabled = false;
                btnGoToEnd.IsEnabled = true;
                btnNextPage.IsEnabled = true;
            }
            else if (pageIndex == totalPage)
            {
                btnGoToEnd.IsEnabled = false;
                btnNextPage.IsEnabled = false;
                btnGoToFirst.IsEnabled = true;
                btnPreviousPage.IsEnabled = true;
            }
            else
            {
                btnGoToEnd.IsEnabled = true;
                btnNextPage.IsEnabled = true;
                btnGoToFirst.IsEnabled = true;
                btnPreviousPage.IsEnabled = true;
            }

            // The slot layout depends on which slot was selected before the turn. From slot one, a
            // target in the middle is centred: going to page 2 of 5 shows 1, 2, 3 with slot two
            // selected.
            if (lstPageChange.SelectedIndex == 0)
            {
                if (pageIndex < 2)
                {
                    lstPageChange.SelectedIndex = 0;
                }
                else if (pageIndex >= totalPage)
                {
                    // For the last page with more than two pages, the slots show the last three
                    // pages and the third slot is selected. With exactly two pages, the second
                    // slot already shows page 2, so only the selection moves.
                    if (totalPage > 2)
                    {
                        lstItemOne.Content = pageIndex - 2;
                        lstItemTwo.Content = pageIndex - 1;
                        lstItemThree.Content = pageIndex;
                        lstPageChange.SelectedIndex = 2;
                    }
                    else
                    {
                        lstPageChange.SelectedIndex = 1;
                    }
                }
                else
                {
                    lstItemOne.Content = pageIndex - 1;
                    lstItemTwo.Content = pageIndex;
                    lstItemThree.Content = pageIndex + 1;
                    lstPageChange.SelectedIndex = 1;
                }
            }
            else if (lstPageChange.SelectedIndex == 1)
            {
                // Moving backward from the middle slot to page 1 fills the slots from 1 and
                // selects slot one. Any other earlier page stays centred in the middle slot.
                if (currentPageIndex > pageIndex)
                {
                    if (pageIndex < 2)
                    {
                        lstItemOne.Content = pageIndex;
                        lstItemTwo.Content = pageIndex + 1;
                        lstItemThree.Content = pageIndex + 2;
                        lstPageChange.SelectedIndex = 0;
                    }
                    else
                    {
                        lstItemOne.Content = pageIndex - 1;
                        lstItemTwo.Content = pageIndex;
                        lstItemThree.Content = pageIndex + 1;
                    }
                }
                else if (pageIndex >= totalPage)
                {
                    // Reaching the last page from the middle shows the last three pages, for
                    // example 8, 9, 10 of 10, with the third slot selected.
                    if (totalPage > 2)
                    {
                        lstItemOne.Content = pageIndex - 2;
                        lstItemTwo.Content = pageIndex - 1;
                        lstItemThree.Content = pageIndex;
                        lstPageChange.SelectedIndex = 2;
                    }
                }
                else
                {
                    // A forward move to a page before the last keeps the target centred: going
                    // from page 5 to page 6 of 10 makes the slots read 5, 6, 7.
                    lstItemOne.Content = pageIndex - 1;
                    lstItemTwo.Content = pageIndex;
                    lstItemThree.Content = pageIndex + 1;
                }
            }
            else if (lstPageChange.SelectedIndex == 2)
            {
                // From the third slot, the last page keeps the layout. A page after 1 is centred
                // in the middle slot, and page 1 fills the slots from 1 and selects slot one.
                if (pageIndex >= totalPage)
                {
                    lstPageChange.SelectedIndex = 2;
                }
                else if (pageIndex > 1)
                {
                    lstItemOne.Content = pageIndex - 1;
                    lstItemTwo.Content = pageIndex;
                    lstItemThree.Content = pageIndex + 1;
                    lstPageChange.SelectedIndex = 1;
                }
                else
                {
                    lstItemOne.Content = pageIndex;
                    lstItemTwo.Content = pageIndex + 1;
                    lstItemThree.Content = pageIndex + 2;
                    lstPageChange.SelectedIndex = 0;
                }
            }
            // The current page is stored before TurnPage is raised, so handlers that read
            // CurrentPageIndex see the new page.
            currentPageIndex = pageIndex;
            // A failing handler is logged rather than rethrown, so the pager still shows the new
            // page.
            try
            {
                if (TurnPage != null)
                {
                    TurnPage(this, new TurnPageEventArgs(pageIndex));
                }
            }
            catch (System.Exception ex)
            {
                Log.WriteOperationLog("执行翻页方法错误：" + ex.Message, ex, MessageType.None);
            }
        }

        #region 按钮点击事件
        private void btnGoToFirst_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TurnPageToIndex(1);
        }

        private void btnPreviousPage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The previous and next handlers are guarded so they never request a page outside 1 to
            // totalPage.
            if (currentPageIndex > 1)
            {
                TurnPageToIndex(currentPageIndex - 1);
            }
        }

        private void lstItemOne_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int pageIndex = -1;
            // Slot contents are strings after a reload and ints after a turn, so both are
            // converted to text and parsed. Content that does not parse turns no page.
            if (int.TryParse(Convert.ToString(lstItemOne.Content), out pageIndex))
            {
                TurnPageToIndex(pageIndex);
            }
        }

        private void lstItemTwo_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int pageIndex = -1;
            if (int.TryParse(Convert.ToString(lstItemTwo.Content), out pageIndex))
            {
                TurnPageToIndex(pageIndex);
            }
        }

        private void lstItemThree_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int pageIndex = -1;
            if (int.TryParse(Convert.ToString(lstItemThree.Content), out pageIndex))
            {
                TurnPageToIndex(pageIndex);
            }
        }

        private void btnNextPage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (currentPageIndex < totalPage)
            {
                TurnPageToIndex(currentPageIndex + 1);
            }
        }

        private void btnGoToEnd_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TurnPageToIndex(totalPage);
        }
        #endregion
    }
}
