// Stand-in for the Extended WPF Toolkit (namespace Xceed.Wpf.Toolkit), which is not served here.
// It holds only the types that FasterWPFDemo names, each built on the plain WPF control that
// does the same work, with only the members that the demo calls.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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

    /// <summary>
    /// A text box of a decimal Value shown with FormatString ("C2" currency, "P2" percent, ...).
    /// Value follows the text as it is typed (a percent as its hundredth; empty text is null, text
    /// that is no number keeps the last value); leaving the box shows Value formatted again. The Up
    /// and Down keys step Value by Increment. The real control's spinner buttons are left out.
    /// </summary>
    public class DecimalUpDown : TextBox
    {
        private decimal? _value;
        private string _formatString = "";
        private bool _showing;

        public DecimalUpDown()
        {
            Increment = 1m;
            TextAlignment = TextAlignment.Right;
            TextChanged += (s, e) =>
            {
                decimal typed;
                if (_showing)
                {
                    return;
                }
                if (Text.Trim() == "")
                {
                    _value = null;
                }
                else if (decimal.TryParse(Text.Replace(NumberFormatInfo.CurrentInfo.PercentSymbol, "").Trim(), NumberStyles.Currency, NumberFormatInfo.CurrentInfo, out typed))
                {
                    _value = _formatString.StartsWith("P", System.StringComparison.OrdinalIgnoreCase) ? typed / 100m : typed;
                }
            };
            LostKeyboardFocus += (s, e) => Show();
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    e.Handled = true;
                    Value = (_value ?? 0m) + (e.Key == Key.Up ? Increment : -Increment);
                    CaretIndex = Text.Length;
                }
            };
        }

        public decimal? Value
        {
            get { return _value; }
            set { _value = value; Show(); }
        }

        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; Show(); }
        }

        public decimal Increment { get; set; }

        private void Show()
        {
            _showing = true;
            Text = _value.HasValue ? _value.Value.ToString(_formatString) : "";
            _showing = false;
        }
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
