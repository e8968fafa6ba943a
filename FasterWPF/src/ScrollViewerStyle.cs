/*
 * Applies one fixed scrollbar look to a ScrollViewer, or to any FrameworkElement that has one, by
 * passing the same chain of color setters to IterHelpers.Apply. The three public methods have
 * identical bodies; only the parameter type and the method name differ. Callers choose three color
 * strings: mouse-over, pressed and background. Every other value is fixed in the chain, such as
 * the WhiteSmoke bars and arrow buttons, the #DDDDDD and Gray page areas and the white corner
 * rectangle. Under C# overload rules, a static call with a ScrollViewer argument resolves to the
 * non-generic ApplyScrollViewerStrategy, while extension-method syntax can only reach the generic
 * ones.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FasterWPF
{
    /// <summary>
    /// A class that auto-generates the styles for a Scrollviewer based on normal colors
    /// </summary>
    public static class ScrollViewerStyle
    {

        /// <summary>
        /// Sets the regular look to a ScrollViewer with default colorings.
        /// </summary>
        /// <param name="source">the ScrollViewer used to create the look.</param>
        /// <param name="mouseOverColor">What color to make the buttons when the mouse is over them.</param>
        /// <param name="pressedColor">What color to make the buttons when the button is pressed.</param>
        /// <param name="backgroundColor">The color to make the background.</param>
        public static void ApplyScrollViewerStrategy(ScrollViewer source,
                                                     string mouseOverColor,
                                                     string pressedColor,
                                                     string backgroundColor)
        {
            // The last string given to each arrow-button setter is WPF path markup for a triangle
            // drawn inside its button. For example, "M 0 4 L 7 4 L 3.5 0 Z" joins (0,4), (7,4) and
            // (3.5,0), so the tip sits at the top and the arrow points up. The down, right and
            // left arrows move the tip to (3.5,4), (4,4) and (0,4). pressedColor fills three
            // neighboring slots of each arrow setter. The thumb setters take backgroundColor
            // first, then mouseOverColor twice. The page-button setters for the two ends of a bar
            // take the same four colors in mirrored order. The horizontal arrow setters pass
            // "#FFEE" where the vertical ones pass "Gray".
            IterHelpers.Apply(source, settings => settings.SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                                           .SetVerticalScrollUpButtonColors("WhiteSmoke", mouseOverColor 
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "Gray", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 4 L 7 4 L 3.5 0 Z")
                                           .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                           .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                           .SetVerticalScrollDownButtonColors("WhiteSmoke", mouseOverColor
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "Gray", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 0 L 3.5 4 L 7 0 Z")
                                           .SetVerticalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                           .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                                           .SetHorizontalScrollRightButtonColors("WhiteSmoke", mouseOverColor
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "#FFEE", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 0 L 4 4 L 0 8 Z")
                                           .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                           .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                           .SetHorizontalScrollLeftButtonColors("WhiteSmoke", mouseOverColor
                                                                                                    , pressedColor, pressedColor, pressedColor
                                                                                                    , "0", "#FFEE", new Thickness(1)
                                                                                                    , "Black", mouseOverColor, "M 4 0 L 4 8 L 0 4 Z")
                                           .SetHorizontalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                           .SetScrollViewerCornerRectangleColor(Brushes.White))
            ;
        }

        /// <summary>
        /// Applies a scrollviewer style to any control with a ScrollViewer
        /// </summary>
        /// <typeparam name="T">the type of control</typeparam>
        /// <param name="sourceWithScrollViewer">the control that has the Scrollviewer</param>
        /// <param name="mouseOverColor">What color to make the buttons when the mouse is over them.</param>
        /// <param name="pressedColor">What color to make the buttons when the button is pressed.</param>
        /// <param name="backgroundColor">The color to make the background.</param>
        public static void ApplyToScrollViewer<T>(this T sourceWithScrollViewer,
                                                  string mouseOverColor,
                                                  string pressedColor,
                                                  string backgroundColor) where T : FrameworkElement
        {
            //Note, these are just setting all the colors of the scrollViewer.
            IterHelpers.Apply(sourceWithScrollViewer, settings => settings.SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                                           .SetVerticalScrollUpButtonColors("WhiteSmoke", mouseOverColor
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "Gray", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 4 L 7 4 L 3.5 0 Z")
                                           .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                           .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                           .SetVerticalScrollDownButtonColors("WhiteSmoke", mouseOverColor
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "Gray", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 0 L 3.5 4 L 7 0 Z")
                                           .SetVerticalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                           .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                                           .SetHorizontalScrollRightButtonColors("WhiteSmoke", mouseOverColor
                                                                                                   , pressedColor, pressedColor, pressedColor
                                                                                                   , "0", "#FFEE", new Thickness(1)
                                                                                                   , "Black", mouseOverColor, "M 0 0 L 4 4 L 0 8 Z")
                                           .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                           .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                           .SetHorizontalScrollLeftButtonColors("WhiteSmoke", mouseOverColor
                                                                                                    , pressedColor, pressedColor, pressedColor
                                                                                                    , "0", "#FFEE", new Thickness(1)
                                                                                                    , "Black", mouseOverColor, "M 4 0 L 4 8 L 0 4 Z")
                                           .SetHorizontalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                           .SetScrollViewerCornerRectangleColor(Brushes.White))
            ;
        }

        /// <summary>
        /// Applies a scrollviewer style to any control with a ScrollViewer
        /// </summary>
        /// <typeparam name="T">The type of control</typeparam>
        /// <param name="sourceWithScrollViewer">the control that has the Scrollviewer</param>
        /// <param name="mouseOverColor">What color to make the buttons when the mouse is over them.</param>
        /// <param name="pressedColor">What color to make the buttons when the button is pressed.</param>
        /// <param name="backgroundColor">The color to make the background.</param>
        public static void ApplyScrollViewerStrategy<T>(this T sourceWithScrollViewer, 
                                                        string mouseOverColor, 
                                                        string pressedColor, 
                                                        string backgroundColor) where T : FrameworkElement
        {
            // This chain matches the ones in ApplyScrollViewerStrategy(ScrollViewer, ...) and
            // ApplyToScrollViewer<T> value for value. Any change to the look has to be made in all
            // three places, or the results will differ depending on which method a caller picks.
            IterHelpers.Apply(sourceWithScrollViewer, settings => settings.SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                                   .SetVerticalScrollUpButtonColors("WhiteSmoke", mouseOverColor
                                                                                           , pressedColor, pressedColor, pressedColor
                                                                                           , "0", "Gray", new Thickness(1)
                                                                                           , "Black", mouseOverColor, "M 0 4 L 7 4 L 3.5 0 Z")
                                   .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                   .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                   .SetVerticalScrollDownButtonColors("WhiteSmoke", mouseOverColor
                                                                                           , pressedColor, pressedColor, pressedColor
                                                                                           , "0", "Gray", new Thickness(1)
                                                                                           , "Black", mouseOverColor, "M 0 0 L 3.5 4 L 7 0 Z")
                                   .SetVerticalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                   .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                                   .SetHorizontalScrollRightButtonColors("WhiteSmoke", mouseOverColor
                                                                                           , pressedColor, pressedColor, pressedColor
                                                                                           , "0", "#FFEE", new Thickness(1)
                                                                                           , "Black", mouseOverColor, "M 0 0 L 4 4 L 0 8 Z")
                                   .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                                   .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                                   .SetHorizontalScrollLeftButtonColors("WhiteSmoke", mouseOverColor
                                                                                            , pressedColor, pressedColor, pressedColor
                                                                                            , "0", "#FFEE", new Thickness(1)
                                                                                            , "Black", mouseOverColor, "M 4 0 L 4 8 L 0 4 Z")
                                   .SetHorizontalScrollThumbColors(backgroundColor, mouseOverColor, mouseOverColor, "#DDDDDD", "1", "1")
                                   .SetScrollViewerCornerRectangleColor(Brushes.White))
            ;
        }
    }
}
