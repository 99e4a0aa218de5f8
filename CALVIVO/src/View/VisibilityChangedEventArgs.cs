/*
 * Holds the previous and requested Visibility passed to OnVisibilityChanged and VisibilityChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CALVIVO.View
{
    public class VisibilityChangedEventArgs : EventArgs
    {
        public Visibility OldValue { get; set; }
        public Visibility NewValue { get; set; }
    }

}
