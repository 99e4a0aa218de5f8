/*
 * Offers MessageBox-style Show overloads that display a MessageWindow as a modal dialog and return
 * the MessageBoxResult it reports. Each overload builds the window from the text and, where given,
 * a caption and button set, then sets an owner or startup location. It calls ShowDialog and reads
 * the result only after the dialog closes. Overloads that take an owner fall back to
 * MainWindow.instance when that owner is null.
 */
using System.Windows;
using CALVIVO.View;

namespace CALVIVO.Common
{
    /// <summary>
    /// 自定义MessageBox窗口
    /// </summary>
    public static class MessageBoxCustom
    {
        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="messageBoxText"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(string messageBoxText)
        {
            // Only the startup location is set here; no Owner is assigned, unlike the caption-only
            // and owner-taking overloads.
            MessageWindow window = new MessageWindow(messageBoxText)
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // ShowDialog blocks until the window closes, so GetMessageBoxResult below reads the
            // user's final choice.
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }

        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="messageBoxText"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            MessageWindow window = new MessageWindow(messageBoxText, caption);

            // MainWindow.instance can be null, for example before the main window exists, so the
            // owner is assigned only when it is present.
            if (MainWindow.instance != null)
            {
                window.Owner = MainWindow.instance;
            }
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }

        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="messageBoxText"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            MessageWindow window = new MessageWindow(messageBoxText);

            // The caller's owner takes priority. MainWindow.instance is used only when no owner is
            // passed, and if both are null the dialog opens with no owner.
            if (owner != null)
            {
                window.Owner = owner;
            }
            else if (MainWindow.instance != null)
            {
                window.Owner = MainWindow.instance;
            }
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }

        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="messageBoxText"></param>
        /// <param name="caption"></param>
        /// <param name="button"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // Like the text-only overload, this one centers on the owner but never assigns one,
            // even though it passes a button set.
            MessageWindow window = new MessageWindow(messageBoxText, caption, button)
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }

        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="messageBoxText"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            MessageWindow window = new MessageWindow(messageBoxText, caption);

            if (owner != null)
            {
                window.Owner = owner;
            }
            else if (MainWindow.instance != null)
            {
                window.Owner = MainWindow.instance;
            }
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }

        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="messageBoxText"></param>
        /// <param name="caption"></param>
        /// <param name="button"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            // The button set is passed to MessageWindow, which decides which buttons to show. The
            // owner fallback works the same way as in the other owner-taking overloads.
            MessageWindow window = new MessageWindow(messageBoxText, caption, button);

            if (owner != null)
            {
                window.Owner = owner;
            }
            else if (MainWindow.instance != null)
            {
                window.Owner = MainWindow.instance;
            }
            window.ShowDialog();

            return window.GetMessageBoxResult();
        }
    }
}
