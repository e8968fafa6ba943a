using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// Flat buttons: Borders with text, or Grid tiles with an icon and a caption, that change
    /// colour under the mouse and run an action on a click.
    /// </summary>
    public static class FlatDesignStyle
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

        /// <summary>
        /// A Grid tile with the icon Path as Children[0], centred, and the caption text beneath it
        /// in the colour of the Path's Fill. actionCheckMouseState runs whenever the mouse comes
        /// directly over or leaves the Grid or the Path (the sender is the one that changed), to
        /// recolour them; the caption takes no mouse input, so over it the Grid counts as directly
        /// under the mouse. eventHandler runs on a single click.
        /// </summary>
        public static Grid CreateGridContainerForPath(double width, double height, Brush background, System.Windows.Shapes.Path path, Action<object, DependencyPropertyChangedEventArgs> actionCheckMouseState, Action<object, MouseButtonEventArgs> eventHandler, string text)
        {
            Grid grid = new Grid() { Width = width, Height = height, Background = background, Cursor = Cursors.Hand };
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            path.HorizontalAlignment = HorizontalAlignment.Center;
            path.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(path);

            TextBlock caption = new TextBlock(new Run(text))
            {
                FontSize = 8,
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                IsHitTestVisible = false
            };
            caption.SetBinding(TextBlock.ForegroundProperty, new Binding("Fill") { Source = path });
            Grid.SetRow(caption, 1);
            grid.Children.Add(caption);

            grid.IsMouseDirectlyOverChanged += (sender, e) => actionCheckMouseState(sender, e);
            path.IsMouseDirectlyOverChanged += (sender, e) => actionCheckMouseState(sender, e);
            grid.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1)
                {
                    eventHandler(sender, e);
                }
            };
            return grid;
        }
    }
}
