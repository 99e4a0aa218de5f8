/*
 * Gives owned child windows a shared style and lifecycle. The constructor applies the
 * application's ChildWindowStyle and hooks Loaded. The Loaded handler adjusts the templated footer
 * and close button and shows the main window's overlay, and OnClosed hides that overlay and
 * reactivates the owner. HasClose and HasFoot are only read in the Loaded handler, so they must be
 * set before the window loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CALVIVO.View;

namespace CALVIVO.View
{
	public class BaseChildWindow : BaseWindow
	{
        public bool HasClose
        {
            get
            {
                return _hasClose;
            }
            set
            {
                _hasClose = value;               
            }
         }

        public bool HasFoot
        {
            get
            {
                return _hasFoot;
            }
            set
            {
                _hasFoot = value;               
            }
        }
        private bool _hasClose = true;
        private bool _hasFoot = true;
		public BaseChildWindow()
		{
			InitializeStyle();
			IsCanMove = false;
		}

		private void InitializeStyle()
		{
			this.Style = (Style)Application.Current.Resources["ChildWindowStyle"];
			this.Loaded += BaseChildWindow_Loaded;
		}

		private void BaseChildWindow_Loaded(object sender, RoutedEventArgs e)
		{
			base.ShowInTaskbar = false;
			// The overlay is only shown when the owner is the main window. OnClosed tests the same
			// condition, so the show and hide stay paired.
			if (MainWindow.instance != null && this.Owner is MainWindow)
			{
                MainWindow.instance.SetOverburden(System.Windows.Visibility.Visible, null, false);
			}
            if (Template != null)
            {
                // Template parts are looked up once the window has loaded. If the template lacks
                // bdFoot or btnClose, that step is skipped.
                var bdFoot = this.Template.FindName("bdFoot", this) as Border;
                if (bdFoot != null && !_hasFoot)
                {
                    bdFoot.Visibility = System.Windows.Visibility.Collapsed;
                }
                var btnClose = this.Template.FindName("btnClose", this) as Button;
                if (btnClose != null)
                {
                    // Closing is wired to the mouse-down preview rather than Click, so the window
                    // closes as soon as the button is pressed. The handler receives null event
                    // args.
                    if(_hasClose)
                     btnClose.PreviewMouseLeftButtonDown += (obj, eventArgs) =>
                     {
                         OnCloseButtonClicked(obj, null);
                     };
                    else btnClose.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
		}

		/// <summary>
		/// Derived windows can override this to change what the close button does. The base version
		/// closes the window.
		/// </summary>
		protected virtual void OnCloseButtonClicked(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
            if (MainWindow.instance != null && this.Owner is MainWindow)
            {
                MainWindow.instance.SetOverburden(System.Windows.Visibility.Collapsed, null, false);
            }
			// Activating the owner hands focus back to the window that owns this one.
			if (this.Owner != null)
			{
				this.Owner.Activate();
			}
		}

	}
}
