// Stand-in for the Extended WPF Toolkit (namespace Xceed.Wpf.Toolkit), which is not served here.
// It holds only the types that 001_FasterWPFDemo names, each built on the plain WPF control that
// does the same work, with only the members that the demo calls.
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box for text of several lines.
    /// </summary>
    public class MultiLineTextEditor : TextBox
    {
        public MultiLineTextEditor()
        {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }
    }

    public class DecimalUpDown : TextBox
    {
    }

    public class IntegerUpDown : TextBox
    {
    }

    public class DoubleUpDown : TextBox
    {
    }

    public class DateTimeUpDown : TextBox
    {
    }

    public class ColorPicker : ComboBox
    {
    }
}
