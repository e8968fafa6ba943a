using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace FasterWPF
{
    public static class DispatcherExt
    {
        /// <summary>
        /// Runs the action on the dispatcher's (UI) thread, at once when called from it, else
        /// waiting until it has run there.
        /// </summary>
        public static void RunInUiThread(this Dispatcher dispatcher, Action action)
        {
            dispatcher.Invoke(action);
        }

        /// <summary>
        /// Runs the action once on the dispatcher's thread after the delay, without blocking.
        /// </summary>
        public static void WaitFor(this Dispatcher dispatcher, TimeSpan delay, Action action)
        {
            new DispatcherTimer(delay, DispatcherPriority.Normal, (sender, e) =>
            {
                ((DispatcherTimer)sender).Stop();
                action();
            }, dispatcher);
        }
    }

    public static class FlowDocumentExt
    {
        /// <summary>
        /// Appends a paragraph holding the run in the given font and colour.
        /// </summary>
        public static FlowDocument AddParagraph(this FlowDocument doc, string fontFamily, FontStyle fontStyle, double fontSize, Brush foreground, FontWeight fontWeight, Run run)
        {
            doc.Blocks.Add(new Paragraph(run)
            {
                FontFamily = new FontFamily(fontFamily),
                FontStyle = fontStyle,
                FontSize = fontSize,
                Foreground = foreground,
                FontWeight = fontWeight
            });
            return doc;
        }

        public static FlowDocument AddParagraph(this FlowDocument doc, string fontFamily, FontStyle fontStyle, double fontSize, Brush foreground, FontWeight fontWeight, string text)
        {
            return doc.AddParagraph(fontFamily, fontStyle, fontSize, foreground, fontWeight, new Run(text));
        }
    }

    public static class TextBoxExt
    {
        /// <summary>
        /// Draws a red box just outside the TextBox in its adorner layer, once however often it is
        /// called.
        /// </summary>
        public static TextBox DisplayErrorRectangle(this TextBox source)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(source);
            if (!(layer.GetAdorners(source) ?? new Adorner[0]).OfType<BoxingAdorner>().Any())
            {
                layer.Add(new BoxingAdorner(source, Brushes.Red, -2, -2, 4, 4));
            }
            return source;
        }

        public static TextBox RemoveErrorRectangle(this TextBox source)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(source);
            foreach (BoxingAdorner adorner in (layer.GetAdorners(source) ?? new Adorner[0]).OfType<BoxingAdorner>())
            {
                layer.Remove(adorner);
            }
            return source;
        }
    }
}
