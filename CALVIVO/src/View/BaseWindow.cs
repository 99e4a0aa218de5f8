/*
 * Base for the app's borderless, non-resizable windows centered on their owner, with drag-to-move
 * and a Visibility property that raises VisibilityChanged. The constructor calls the SetLanguage
 * hook and wires VisibilityChanged to the OnVisibilityChanged hook, so derived windows override
 * those two methods instead of subscribing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CALVIVO.View
{
    public class BaseWindow : Window
    {
        public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
        /// <summary>
        /// Hides Window.Visibility with new, so the event is raised only when it is set through a
        /// BaseWindow-typed reference, not through Window, UIElement or the dependency property; it
        /// fires on every such set, even with an unchanged value.
        /// </summary>
        public new Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                Visibility oldStatus = base.Visibility;
                base.Visibility = value;
                if (VisibilityChanged != null)
                {
                    VisibilityChanged(this, new VisibilityChangedEventArgs() { OldValue = oldStatus, NewValue = value });
                }
            }
        }
        /// <summary>
        /// 可见性改变触发的事件
        /// </summary>
        public event VisibilityChangedEventHandler VisibilityChanged;

        /// <summary>
        /// 是否可以移动
        /// </summary>
        private bool isCanMove = true;


        /// <summary>
        /// 是否可以移动
        /// </summary>
        public bool IsCanMove
        {
            get { return isCanMove; }
            set { isCanMove = value; }
        }

        /// <summary>
        /// A stored flag only; nothing in this class reads it.
        /// </summary>
        private bool isClosing = false;
        public bool IsClosing
        {
            get { return isClosing; }
            set { isClosing = value; }
        }

        /// <summary>
        /// 初始化 BaseWindow的新实例
        /// </summary>
        public BaseWindow()
        {
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Virtual call from the base constructor: a derived override runs before the derived
            // constructor body, e.g. before its InitializeComponent.
            SetLanguage();
            // The override becomes the event's first handler.
            this.VisibilityChanged = OnVisibilityChanged;
        }

        /// <summary>
        /// 当可见性改变触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
        }
        /// <summary>
        /// 设置本地化信息
        /// </summary>
        protected virtual void SetLanguage()
        {
        }

        /// <summary>
        /// 捕获 System.Window.MouseLeftButtonDown 事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // When IsCanMove is false, the base handling still runs but the window is not dragged.
            if (isCanMove)
            {
                DragMove();
            }
        }

    }
}
