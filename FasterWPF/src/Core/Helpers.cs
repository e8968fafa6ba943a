using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FasterWPF
{
    public static class Helpers
    {
        /// <summary>
        /// Where a dialog puts the keyboard focus: at once, after a delay, or (ListBox) nowhere new.
        /// </summary>
        public enum SetFocus { Immediate, Delayed, ListBox }

        /// <summary>
        /// Lines of text in each list or combo item.
        /// </summary>
        public enum ItemTextRows { Single, Double }

        /// <summary>
        /// A style trigger that applies the setters while the property has the value.
        /// </summary>
        internal static Trigger NewTrigger(DependencyProperty property, object value, params Setter[] setters)
        {
            Trigger trigger = new Trigger() { Property = property, Value = value };
            foreach (Setter setter in setters)
            {
                trigger.Setters.Add(setter);
            }
            return trigger;
        }

        /// <summary>
        /// A style based on baseStyle, with one more setter.
        /// </summary>
        internal static Style DerivedStyle(Type targetType, Style baseStyle, DependencyProperty property, object value)
        {
            Style style = new Style(targetType, baseStyle);
            style.Setters.Add(new Setter(property, value));
            return style;
        }

        /// <summary>
        /// A style trigger that applies the setters while the item is selected and its selector
        /// has no focus.
        /// </summary>
        internal static MultiTrigger NewInactiveSelectionTrigger(DependencyProperty isSelectedProperty, params Setter[] setters)
        {
            MultiTrigger trigger = new MultiTrigger();
            trigger.Conditions.Add(new Condition(isSelectedProperty, true));
            trigger.Conditions.Add(new Condition(Selector.IsSelectionActiveProperty, false));
            foreach (Setter setter in setters)
            {
                trigger.Setters.Add(setter);
            }
            return trigger;
        }

        public static T Cast<T>(this object source)
        {
            return (T)source;
        }

        /// <summary>
        /// Prints the element on the printer the user picks; description names the print job.
        /// </summary>
        public static void PrintFrameworkElement(FrameworkElement element, string description)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(element, description);
            }
        }
    }

    public static class IterHelpers
    {
        /// <summary>
        /// Calls the action with 0 to count - 1.
        /// </summary>
        public static void ApplyLoop(this int count, Action<int> action)
        {
            0.ApplyLoop(count, action);
        }

        /// <summary>
        /// Calls the action count times, with start, start + 1, ... (as Enumerable.Range).
        /// </summary>
        public static void ApplyLoop(this int start, int count, Action<int> action)
        {
            for (int i = start; i < start + count; i++)
            {
                action(i);
            }
        }

        public static T Apply<T>(T source, Func<T, T> action)
        {
            return action(source);
        }
    }

    /// <summary>
    /// A deferred binding chain: the parent, the composite key and the bindings to run on the
    /// composite's ContentControl once it is built.
    /// </summary>
    public class InnerChain<T> : Tuple<T, string, System.Collections.Generic.List<Func<ContentControl, ContentControl>>> where T : FrameworkElement
    {
        public InnerChain(T item1, string item2, System.Collections.Generic.List<Func<ContentControl, ContentControl>> item3)
            : base(item1, item2, item3)
        {
        }
    }
}
