/*
 * Draws a light-gray ring with a blue arc that starts at the top and runs clockwise, its length
 * following Percentage. Because the property is registered with AffectsRender, every change of
 * Percentage redraws the control.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace CALVIVO.View
{
    /// <summary>
    /// 圆形进度条（Percentage 0-100）
    /// </summary>
    public class CircularProgressBar : FrameworkElement
    {
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register("Percentage", typeof(double), typeof(CircularProgressBar),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public double Percentage
        {
            get { return (double)GetValue(PercentageProperty); }
            set { SetValue(PercentageProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The 2-pixel inset keeps the 3-pixel pens inside the element. A 40x30 element gives
            // radius 13, and any size with a smaller side of 4 or less draws nothing.
            double radius = Math.Min(ActualWidth, ActualHeight) / 2 - 2;
            if (radius <= 0)
            {
                return;
            }
            Point center = new Point(ActualWidth / 2, ActualHeight / 2);
            drawingContext.DrawEllipse(null, new Pen(Brushes.LightGray, 3), center, radius, radius);

            // 从顶部顺时针画出进度弧
            double angle = Math.Min(Math.Max(Percentage, 0), 99.99) / 100 * 2 * Math.PI;
            // Percentage is clamped to 0–99.99 because an arc whose end equals its start draws
            // nothing, so 100 would show no arc at all. For example, 25 gives an angle of π/2, and
            // the end point lands at the right-hand side.
            Point start = new Point(center.X, center.Y - radius);
            Point end = new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));
            StreamGeometry arc = new StreamGeometry();
            using (StreamGeometryContext context = arc.Open())
            {
                context.BeginFigure(start, false, false);
                // The large-arc flag is set past half a turn, so 75 percent draws three quarters
                // of the circle rather than the short quarter between the same two points.
                context.ArcTo(end, new Size(radius, radius), 0, angle > Math.PI, SweepDirection.Clockwise, true, false);
            }
            drawingContext.DrawGeometry(null, new Pen(Brushes.DodgerBlue, 3), arc);
        }
    }
}
