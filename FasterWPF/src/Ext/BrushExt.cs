using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF.Selectors;

namespace FasterWPF
{
    /// <summary>
    /// Brushes from colour strings and numbers, and skins: a brush handed to a setter for every
    /// element of a kind in a window.
    /// </summary>
    public static class BrushExt
    {
        /// <summary>
        /// A colour from a name ("Navy") or a hex string ("#FF002050", "#DDDDDD").
        /// </summary>
        public static Color CreateColorFromString(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        public static SolidColorBrush CreateSolidColorBrushFromString(string color)
        {
            return new SolidColorBrush(CreateColorFromString(color));
        }

        /// <summary>
        /// A brush from red, green, blue and alpha (0 transparent, 255 opaque).
        /// </summary>
        public static SolidColorBrush CreateSolidColorBrushFromRGB(byte r, byte g, byte b, byte a)
        {
            return new SolidColorBrush(Color.FromArgb(a, r, g, b));
        }

        /// <summary>
        /// A linear gradient from color1 to color2. color1 holds solid over the first
        /// color1Percent of the gradient line and color2 over the last color2Percent, blending
        /// between. The line runs from (startX, startY) to (endX, endY), each in percent of the
        /// painted area's width or height: (25, 25, 1, 50, 1, 50) gives a quarter of each colour
        /// along a diagonal from the top-left corner to the centre.
        /// </summary>
        public static Brush CreateGradientBrush(string color1, double color1Percent, string color2, double color2Percent, double startX, double endX, double startY, double endY)
        {
            LinearGradientBrush brush = new LinearGradientBrush()
            {
                StartPoint = new Point(startX / 100, startY / 100),
                EndPoint = new Point(endX / 100, endY / 100)
            };
            brush.GradientStops.Add(new GradientStop(CreateColorFromString(color1), color1Percent / 100));
            brush.GradientStops.Add(new GradientStop(CreateColorFromString(color2), 1 - color2Percent / 100));
            return brush;
        }

        private static void Skin<A>(Window window, Brush brush, Action<FrameworkElement, Brush> action) where A : FrameworkElement
        {
            foreach (A element in window.SelectFrameworkElementsByType<A>())
            {
                action(element, brush);
            }
        }

        /// <summary>
        /// Hands brushA to actionA for every A in the window and brushB to actionB for every B.
        /// </summary>
        public static void ChangeSkin<A, B>(Window window, Brush brushA, Action<FrameworkElement, Brush> actionA, Brush brushB, Action<FrameworkElement, Brush> actionB) where A : FrameworkElement where B : FrameworkElement
        {
            Skin<A>(window, brushA, actionA);
            Skin<B>(window, brushB, actionB);
        }

        public static void ChangeSkin<A, B, C>(Window window, Brush brushA, Action<FrameworkElement, Brush> actionA, Brush brushB, Action<FrameworkElement, Brush> actionB, Brush brushC, Action<FrameworkElement, Brush> actionC) where A : FrameworkElement where B : FrameworkElement where C : FrameworkElement
        {
            ChangeSkin<A, B>(window, brushA, actionA, brushB, actionB);
            Skin<C>(window, brushC, actionC);
        }

        /// <summary>
        /// Hands the brush to the action for every T in the window that was initialized as a
        /// container with this ContainerType.
        /// </summary>
        public static void ChangeSkinOnContainers<T>(Window window, ContainerType containerType, Brush brush, Action<FrameworkElement, Brush> action) where T : FrameworkElement
        {
            foreach (T element in window.SelectFrameworkElementsByType<T>().Where(e => e.IsThisElementAParent() && SettingsManager.GetContainerType(e) == containerType))
            {
                action(element, brush);
            }
        }

        /// <summary>
        /// Hands the brush to the action for the Header element of every headered control in the
        /// window (TabItem, GroupBox, Expander, MenuItem ...); text headers are left out.
        /// </summary>
        public static void ChangeSkinOnHeaderedContent(Window window, Brush brush, Action<FrameworkElement, Brush> action)
        {
            foreach (FrameworkElement element in window.SelectFrameworkElementsByType<FrameworkElement>())
            {
                object header = element is HeaderedContentControl ? ((HeaderedContentControl)element).Header
                    : element is HeaderedItemsControl ? ((HeaderedItemsControl)element).Header : null;
                if (header is FrameworkElement)
                {
                    action((FrameworkElement)header, brush);
                }
            }
        }

        /// <summary>
        /// Hands the brush to the action for every element in the window (visual tree included)
        /// that has the selector class and that the predicate accepts.
        /// </summary>
        public static void ChangeSkinByClass(Window window, string className, Brush brush, Action<FrameworkElement, Brush> action, Func<FrameworkElement, bool> predicate)
        {
            window.ActOnAllFrameworkElementsByClass(className, true, (FrameworkElement fe) =>
            {
                if (predicate(fe))
                {
                    action(fe, brush);
                }
            });
        }
    }
}
