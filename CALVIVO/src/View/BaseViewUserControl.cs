/*
 * Base for the app's view controls. It adds a visibility-change hook, an optional overlay border
 * and an animated slide helper. Assigning Visibility through this type runs OnVisibilityChanged,
 * which by default just applies the value, and then raises VisibilityChanged. Derived views
 * override the hook to animate instead. The constructor calls the virtual SetLanguage, so
 * overrides run before the derived constructor body and before its InitializeComponent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CALVIVO.View
{
    public class BaseViewUserControl : UserControl
    {
        public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
        public event VisibilityChangedEventHandler VisibilityChanged;
        /// <summary>
        /// This property hides UIElement.Visibility instead of overriding it. Only assignments made
        /// through this type or a subclass type reach the hook and the event, and the event fires
        /// even when the value is unchanged.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                var old = base.Visibility;
                OnVisibilityChanged(this, new VisibilityChangedEventArgs { OldValue = old, NewValue = value });
                if (this.VisibilityChanged != null)
                {
                    this.VisibilityChanged(this, new VisibilityChangedEventArgs { OldValue = old, NewValue = value });
                }
            }
        }

        public FrameworkElement ParentUI { get; set; }

        /// <summary>
        /// Optional border that ExpandOrShrink animates together with this control.
        /// </summary>
        public Border Overburden
        {
            get { return (Border)GetValue(OverburdenProperty); }
            set { SetValue(OverburdenProperty, value); }
        }
        public static readonly DependencyProperty OverburdenProperty =
         DependencyProperty.Register(
         "Overburden",
         typeof(Border),
         typeof(BaseViewUserControl)
         );
        public BaseViewUserControl()
        {
            SetLanguage();
        }
        protected virtual void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            base.Visibility = e.NewValue;
        }
        protected virtual void SetLanguage()
        {

        }
        /// <summary>
        /// Slides uiElement's margin from fromValue to toValue over 0.3 s while switching this
        /// control's visibility. When showing, Visible applies at time 0 so the slide can be seen.
        /// When hiding, the new value applies at 0.3 s, after the slide ends. The same animation
        /// drives Overburden, and WPF's default HoldEnd fill keeps the final value above any local
        /// value.
        /// </summary>
        protected void ExpandOrShrink(FrameworkElement uiElement, Thickness fromValue, Thickness toValue, Visibility visibility)
        {
            if (uiElement != null)
            {
                var margin = new ThicknessAnimation();
                margin.From = fromValue;
                margin.To = toValue;
                margin.Duration = TimeSpan.FromSeconds(0.3);
                uiElement.BeginAnimation(MarginProperty, margin);


                ObjectAnimationUsingKeyFrames occAnimation = new ObjectAnimationUsingKeyFrames();
                occAnimation.RepeatBehavior = new RepeatBehavior(1);
                DiscreteObjectKeyFrame discreteObjKeyFrm = null;
                if (visibility == System.Windows.Visibility.Visible)
                {
                    occAnimation.Duration = TimeSpan.FromSeconds(0.1);
                    discreteObjKeyFrm = new DiscreteObjectKeyFrame(visibility, TimeSpan.FromSeconds(0));
                }
                else
                {
                    occAnimation.Duration = TimeSpan.FromSeconds(0.3);
                    discreteObjKeyFrm = new DiscreteObjectKeyFrame(visibility, TimeSpan.FromSeconds(0.3));
                }
                occAnimation.KeyFrames.Add(discreteObjKeyFrm);
                //动画1（根据Visibility属性）
                this.BeginAnimation(VisibilityProperty, occAnimation);
                if (Overburden != null)
                {
                    //动画2（根据Visibility属性）
                    Overburden.BeginAnimation(VisibilityProperty, occAnimation);
                }
            }
        }
    }
}
