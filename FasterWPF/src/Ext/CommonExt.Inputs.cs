using System;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FasterWPF
{
    /// <summary>
    /// Text boxes with input rules, built from a plain TextBox.
    /// </summary>
    public static partial class CommonExt
    {
        private const char MaskPrompt = '_';

        /// <summary>
        /// Adds a TextBox that always shows the mask: each '0' of the mask is a digit (or the
        /// prompt '_' while empty), every other character is a literal that stays in place. Typing
        /// overwrites digits; with skipLiterals a digit typed on a literal goes to the next digit
        /// place; with beepOnError a refused key beeps. text gives the first digits shown.
        /// </summary>
        public static T AddFixedLengthMaskedTextBox<T>(this T chain, int row, int column, string text, string mask, bool skipLiterals, bool beepOnError) where T : FrameworkElement
        {
            TextBox box = new TextBox() { Text = FitToMask(text, mask) };
            Action refuse = () =>
            {
                if (beepOnError)
                {
                    SystemSounds.Beep.Play();
                }
            };
            box.PreviewTextInput += (sender, e) =>
            {
                e.Handled = true;
                foreach (char c in e.Text)
                {
                    if (!TypeIntoMask(box, mask, c, skipLiterals))
                    {
                        refuse();
                        return;
                    }
                }
            };
            box.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Space)
                {
                    e.Handled = true;
                    refuse();
                }
                else if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    e.Handled = true;
                    EraseFromMask(box, mask, e.Key == Key.Back);
                }
            };
            // Paste, cut, undo and drops change the text freely: the digits are then put back
            // into the mask.
            box.TextChanged += (sender, e) =>
            {
                string fitted = FitToMask(box.Text, mask);
                if (fitted != box.Text)
                {
                    int caret = Math.Min(box.CaretIndex, fitted.Length);
                    box.Text = fitted;
                    box.CaretIndex = caret;
                }
            };
            return chain.AddExisting<TextBox, T>(row, column, box);
        }

        /// <summary>
        /// Text that already fits the mask as it is; any other text becomes the mask with the
        /// digits of text in its digit places, in order, and the prompt in the places left over.
        /// </summary>
        private static string FitToMask(string text, string mask)
        {
            text = text ?? "";
            if (text.Length == mask.Length && Enumerable.Range(0, mask.Length).All(i => mask[i] == '0' ? (char.IsDigit(text[i]) || text[i] == MaskPrompt) : text[i] == mask[i]))
            {
                return text;
            }
            char[] digits = text.Where(char.IsDigit).ToArray();
            StringBuilder fitted = new StringBuilder(mask.Length);
            int next = 0;
            foreach (char m in mask)
            {
                fitted.Append(m != '0' ? m : (next < digits.Length ? digits[next++] : MaskPrompt));
            }
            return fitted.ToString();
        }

        /// <summary>
        /// Writes a typed character at the caret; false when the mask refuses it.
        /// </summary>
        private static bool TypeIntoMask(TextBox box, string mask, char c, bool skipLiterals)
        {
            char[] chars = box.Text.ToCharArray();
            int pos = box.SelectionStart;
            ClearMaskRange(chars, mask, pos, box.SelectionLength);
            while (pos < mask.Length && mask[pos] != '0')
            {
                if (mask[pos] == c)
                {
                    SetMaskText(box, chars, pos + 1);
                    return true;
                }
                if (!skipLiterals)
                {
                    return false;
                }
                pos++;
            }
            if (pos >= mask.Length || !char.IsDigit(c))
            {
                return false;
            }
            chars[pos] = c;
            pos++;
            while (skipLiterals && pos < mask.Length && mask[pos] != '0')
            {
                pos++;
            }
            SetMaskText(box, chars, pos);
            return true;
        }

        /// <summary>
        /// Backspace or Delete: the selected digits, or the digit before (Backspace) or after
        /// (Delete) the caret, go back to the prompt; the literals stay.
        /// </summary>
        private static void EraseFromMask(TextBox box, string mask, bool backwards)
        {
            char[] chars = box.Text.ToCharArray();
            int pos = box.SelectionStart;
            if (box.SelectionLength > 0)
            {
                ClearMaskRange(chars, mask, pos, box.SelectionLength);
            }
            else if (backwards)
            {
                pos--;
                while (pos >= 0 && mask[pos] != '0')
                {
                    pos--;
                }
                if (pos < 0)
                {
                    return;
                }
                chars[pos] = MaskPrompt;
            }
            else
            {
                while (pos < mask.Length && mask[pos] != '0')
                {
                    pos++;
                }
                if (pos >= mask.Length)
                {
                    return;
                }
                chars[pos] = MaskPrompt;
            }
            SetMaskText(box, chars, pos);
        }

        private static void ClearMaskRange(char[] chars, string mask, int start, int length)
        {
            for (int i = start; i < start + length && i < mask.Length; i++)
            {
                if (mask[i] == '0')
                {
                    chars[i] = MaskPrompt;
                }
            }
        }

        private static void SetMaskText(TextBox box, char[] chars, int caret)
        {
            box.Text = new string(chars);
            box.CaretIndex = caret;
        }

        /// <summary>
        /// Adds a TextBox of a decimal value shown with formatString ("C2" currency, "P2" percent,
        /// ...). Only number characters can be typed; Enter or leaving the box reads the text
        /// (a percent as its hundredth), keeps it between minimum and maximum, and shows it
        /// formatted again; text that is no number brings the last value back. With allowSpin the
        /// Up and Down keys, and the mouse wheel while the box has the focus, step the value by
        /// increment.
        /// </summary>
        public static T AddNumericTextBox<T>(this T chain, int row, int column, double width, double height, decimal value, decimal maximum, decimal minimum, decimal increment, string formatString, bool allowSpin) where T : FrameworkElement
        {
            NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo;
            bool percent = formatString.StartsWith("P", StringComparison.OrdinalIgnoreCase);
            string numberCharacters = numberFormat.NumberDecimalSeparator + numberFormat.NumberGroupSeparator + numberFormat.CurrencyDecimalSeparator
                + numberFormat.CurrencyGroupSeparator + numberFormat.CurrencySymbol + numberFormat.PercentSymbol + (minimum < 0 ? numberFormat.NegativeSign : "");
            decimal current = Math.Min(maximum, Math.Max(minimum, value));
            TextBox box = new TextBox() { Width = width, Height = height, TextAlignment = TextAlignment.Right, Text = current.ToString(formatString) };

            Action<decimal> show = (newValue) =>
            {
                current = Math.Min(maximum, Math.Max(minimum, newValue));
                box.Text = current.ToString(formatString);
            };
            Action commit = () =>
            {
                decimal typed;
                if (decimal.TryParse(box.Text.Replace(numberFormat.PercentSymbol, "").Trim(), NumberStyles.Currency, numberFormat, out typed))
                {
                    show(percent ? typed / 100m : typed);
                }
                else
                {
                    show(current);
                }
            };
            box.PreviewTextInput += (sender, e) =>
            {
                e.Handled = !e.Text.All(c => char.IsDigit(c) || numberCharacters.IndexOf(c) >= 0);
            };
            box.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    commit();
                }
                else if (e.Key == Key.Space)
                {
                    e.Handled = true;
                }
                else if (allowSpin && (e.Key == Key.Up || e.Key == Key.Down))
                {
                    e.Handled = true;
                    commit();
                    show(current + (e.Key == Key.Up ? increment : -increment));
                    box.CaretIndex = box.Text.Length;
                }
            };
            box.PreviewMouseWheel += (sender, e) =>
            {
                if (allowSpin && box.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    commit();
                    show(current + (e.Delta > 0 ? increment : -increment));
                }
            };
            box.LostKeyboardFocus += (sender, e) => commit();
            return chain.AddExisting<TextBox, T>(row, column, box);
        }
    }
}
