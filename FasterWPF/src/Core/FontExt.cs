/*
 * Builds FontSettings and applies them to an element by setting the TextElement font properties on
 * it directly. A TextBlock or Control takes these properties as its own, and other elements pass
 * them on to their child text by inheritance.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace FasterWPF
{
    public static class FontExt
    {
        public static FontSettings CreateFont(string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle)
        {
            return new FontSettings() { FontFamily = fontFamily, FontSize = fontSize, FontWeight = fontWeight, FontStyle = fontStyle };
        }

        /// <summary>
        /// Sets the font on a Control, a TextBlock or any element whose text inherits it.
        /// </summary>
        public static void ApplyFontSettings(this FontSettings fontSettings, FrameworkElement element)
        {
            // The family name becomes a new FontFamily on every call. The other three values are
            // copied as they are stored.
            element.SetValue(TextElement.FontFamilyProperty, new FontFamily(fontSettings.FontFamily));
            element.SetValue(TextElement.FontSizeProperty, fontSettings.FontSize);
            element.SetValue(TextElement.FontWeightProperty, fontSettings.FontWeight);
            element.SetValue(TextElement.FontStyleProperty, fontSettings.FontStyle);
        }
    }
}
