using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using FasterWPF;

namespace FunDemo
{
    public static partial class Actions
    {
        /// <summary>
        /// Adds a caption label and a text box as row row of the dialog panel, each in a
        /// composite laid out by gs, and returns the box.
        /// </summary>
        public static TextBox createLabelAndTextBox(string caption, StackPanel sp, GridSettings gs, FontSettings fs, int row)
        {
            var labelSettings = new LabelSettings { LabelCaption = caption, LabelFontSettings = fs, LabelMargin = new Thickness(4, 0, 0, 0), LabelForeground = Brushes.Black, LabelBackground = Brushes.Transparent };
            return sp.CreateLabelAndTextBox(labelSettings, gs.Height, 0, new Thickness(4, 0, 10, 2), gs, double.NaN, Brushes.White, row);
        }
    }
}
