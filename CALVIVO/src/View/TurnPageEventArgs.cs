using System;

namespace CALVIVO.View
{
    /// <summary>
    /// 翻页事件参数
    /// </summary>
    public class TurnPageEventArgs : EventArgs
    {
        /// <summary>
        /// 当前页面
        /// </summary>
        private int currentPageIndex;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="currentPageIndex"></param>
        public TurnPageEventArgs(int currentPageIndex)
        {
            // Holds the page that was just turned to. The index is 1-based, as used by
            // TurnPageControl.
            this.currentPageIndex = currentPageIndex;
        }

        /// <summary>
        /// 当前页面
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return currentPageIndex;
            }
        }
    }
}
