using System;
using CALVIVO.Common;
using System.Threading;
using CALVIVO.View;
using System.Windows;

namespace CALVIVO.Common
{
    public class CustomWaiting
    {
        public static WaitingStatu Current
        {
            get { return _current; }
            set
            {
                // The last wait's watchdog ends with it, so it cannot end a later wait.
                if (timer != null)
                {
                    timer.Dispose();
                }
                _current = value;
                // A watchdog ends the wait once the tick counter passes 20, with ticks about
                // one second apart starting at once, so after roughly 21 seconds: the watcher
                // thread then closes the window on the window's own thread.
                if (value == WaitingStatu.Wating)
                {
                    Waiting();
                    int intSecond = 0;
                    timer = new Timer(new TimerCallback((obj) => {
                        if (intSecond > 20)
                        {
                            _current = WaitingStatu.None;
                        }
                        intSecond++;
                    }), null, 0, 1000);
                }
                else
                {
                    CloseCurrentThread();
                }
            }
        }
        /// <summary>
        /// 展示等待界面
        /// </summary>
        /// <param name="WaitingCallback"></param>
        /// <param name="strTitle"></param>
        /// <param name="Message"></param>
        /// <param name="owner"></param>
        /// <param name="closeCallback"></param>
        public static void Waiting(Action WaitingCallback, string strTitle, string Message, Window owner,Action closeCallback = null)
        {
            CustomWaiting.closeCallback = closeCallback;
            // The work runs on its own STA background thread so ShowDialog below can block the
            // caller while the window stays responsive.
            thread = new Thread(new ThreadStart(() =>
            {
                if (WaitingCallback != null)
                {
                    try
                    {
                        WaitingCallback.Invoke();
                    }
                    catch
                    { 
                    }
                }
                // Closing is marshalled to the window's dispatcher because frm belongs to the
                // calling thread; frm is assigned before the thread starts, so it is set here.
                frm.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (thread != null)
                    {
                        thread.Abort();
                    }
                    if (frm != null)
                    {
                        frm.Close();
                    }
                }));
            }));
            frm = new LoadingWindow(owner);
            frm.Title = strTitle;
            frm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            frm.Closed += Frm_Closed;
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Blocks until the window is closed, which happens when the work finishes.
            frm.ShowDialog();
            
        }
        /// <summary>
        /// 展示等待界面
        /// </summary>
        private static void Waiting()
        {
            CurrentThread = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // Spins until Current is set to None, then closes the window on its own
                    // dispatcher thread.
                    while (_current != WaitingStatu.None)
                    {

                    }
                    CurrentFrm.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (CurrentThread != null)
                        {
                            CurrentThread.Abort();
                        }
                        if (CurrentFrm != null)
                        {
                            CurrentFrm.Close();
                        }
                    }));
                }
                catch
                {

                }
            }));
            CurrentThread.SetApartmentState(ApartmentState.STA);
            CurrentThread.IsBackground = true;
            // The window's owner comes from the static owner property, which must be set
            // beforehand.
            CurrentFrm = new LoadingWindow(owner);
            // Dragging the owner is switched off while waiting.
            if (owner != null && owner is BaseWindow)
                (owner as BaseWindow).IsCanMove = false;
            CurrentFrm.Closed += Frm_Closed;
            CurrentThread.Start();
            CurrentFrm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            CurrentFrm.Show();
        }
        private static void CloseCurrentThread()
        {
            try
            {
                if (CurrentThread != null)
                {
                    CurrentThread.Abort();
                }
                if (CurrentFrm != null)
                {
                    CurrentFrm.Close();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Shared by both window kinds: the stored callback runs once, when its own window closes,
        /// and the owner that the status window made fixed can be dragged again.
        /// </summary>
        private static void Frm_Closed(object sender, EventArgs e)
        {
            if (sender == CurrentFrm && owner is BaseWindow)
                (owner as BaseWindow).IsCanMove = true;
            if (sender == frm && closeCallback != null)
                closeCallback.Invoke();
        }
        public static void SetProgress(string strProgress)
        { 
            
        }
        /// <summary>
        /// 当前等待状态
        /// </summary>
        static WaitingStatu _current = WaitingStatu.None;
        /// <summary>
        /// 工作线程
        /// </summary>
        private static Thread thread = null;
        /// <summary>
        /// 等待窗口
        /// </summary>
        private static LoadingWindow frm = null;
        /// <summary>
        /// 工作线程
        /// </summary>
        private static Thread CurrentThread = null;
        /// <summary>
        /// 等待窗口
        /// </summary>
        private static LoadingWindow CurrentFrm = null;
        private static Action closeCallback = null;
        private static Timer timer = null;

        public static Window owner { get; set; }
    }
}
