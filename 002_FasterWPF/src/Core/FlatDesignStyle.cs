using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// Flat buttons: Borders with text that change colour under the mouse and run an action on a
    /// click.
    /// </summary>
    public static partial class FlatDesignStyle
    {
        /// <summary>
        /// A flat Border button; the alignments place its text.
        /// </summary>
        public static Border NewFlatButton(double width, double height, string text, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, Brush borderBrush, Thickness borderThickness, Brush background, CornerRadius cornerRadius, Thickness padding, Thickness margin, Brush mouseOverColor, Action<object, MouseButtonEventArgs> clickAction)
        {
            Border button = new Border()
            {
                Width = width,
                Height = height,
                BorderBrush = borderBrush,
                BorderThickness = borderThickness,
                CornerRadius = cornerRadius,
                Padding = padding,
                Margin = margin,
                Cursor = Cursors.Hand,
                Child = new TextBlock(new Run(text)) { VerticalAlignment = verticalAlignment, HorizontalAlignment = horizontalAlignment }
            };
            BorderExt.ChangeBackgroundColor(button, background);
            button.SetMouseOverColorOnBorder(mouseOverColor);
            button.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1)
                {
                    clickAction(sender, e);
                }
            };
            return button;
        }
    }
}
