/*
 * Defines a DependencyObject with one Brush-typed dependency property, and a wrapper that reads
 * and writes it through WPF's property system.
 */
using System.Windows;
using System.Windows.Media;

namespace FasterWPFDemo
{
    public class BrushTest : DependencyObject
    {
        public Brush BrushProperty
        {
            get { return (Brush)GetValue(BrushPropertyProperty); }
            set { SetValue(BrushPropertyProperty, value); }
        }

        /// <summary>
        /// Instances that never set the value return Brushes.White, the registered default.
        /// </summary>
        public static readonly DependencyProperty BrushPropertyProperty =
          DependencyProperty.Register("BrushProperty", typeof(Brush), typeof(BrushTest), new PropertyMetadata(Brushes.White));
    }
}
