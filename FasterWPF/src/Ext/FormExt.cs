using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// Form rows of the dialogs: each adds to the dialog's StackPanel (a Grid container) a
    /// composite holding the label and one holding the control, both with their cells at row,
    /// and returns the control.
    /// </summary>
    public static class FormExt
    {
        /// <summary>
        /// A label and a ListBox whose items the caller adds as composites. The list is
        /// listBoxSettings.Width wide and at most its Height high (it fits its row); each item has
        /// one or two rows of ItemHeight and the item border and min width of the settings.
        /// </summary>
        public static ListBox CreateLabelAndListBox(this StackPanel chain, ListBoxSettings listBoxSettings, LabelSettings labelSettings, double rowHeight, Thickness margin, GridSettings labelGridSettings, GridSettings listBoxGridSettings, Brush background, int row, Action<object, SelectionChangedEventArgs> selectionChanged)
        {
            int itemRows = listBoxSettings.ItemTextRows == Helpers.ItemTextRows.Double ? 2 : 1;
            ListBox listBox = new ListBox();
            listBox.Initialize(listBoxSettings.Width, double.NaN, ContainerType.Grid, itemRows, 1);
            listBox.MaxHeight = listBoxSettings.Height;
            listBox.Margin = margin;
            listBox.Background = background;
            listBox.SetCompositeGridDimensions(itemRows, 1, listBoxSettings.ItemHeight, GridUnitType.Pixel);
            listBox.SetItemBorderColorAndThickness(listBoxSettings.ItemBorderColor, listBoxSettings.ItemBorderThickness);
            ItemContainerLook.SetItemMinWidth(listBox, listBoxSettings.ItemMinWidth);
            ScrollViewerStyle.ApplyToScrollViewer(listBox, listBoxSettings.ScrollViewerMouseOverColor, listBoxSettings.ScrollViewerPressedColor, listBoxSettings.ScrollViewerBackgroundColor);
            if (selectionChanged != null)
            {
                listBox.SubscribeSelectionChangedOnParent(selectionChanged);
            }

            AddLabel(chain, labelSettings, rowHeight, double.NaN, labelGridSettings, row);
            chain.BeginComposite().AddExisting(row, 0, listBox).EndComposite<StackPanel, StackPanelArgs>(null, listBoxGridSettings);
            return listBox;
        }

        /// <summary>
        /// A label and a ComboBox (ComboBoxSettings.ScrollViewerWidth wide, its drop-down at most
        /// ScrollViewerHeight high) whose items the caller adds; typing searches the items, and
        /// the settings give the items' rows, border, min width and highlight colours.
        /// </summary>
        public static ComboBox CreateLabelAndComboBox(this StackPanel chain, ComboBoxSettings comboBoxSettings, LabelSettings labelSettings, double rowHeight, Thickness margin, GridSettings gridSettings, Brush background, int row, Action<object, SelectionChangedEventArgs> selectionChanged)
        {
            int itemRows = comboBoxSettings.ComboItemTextRows == Helpers.ItemTextRows.Double ? 2 : 1;
            ComboBox comboBox = new ComboBox();
            comboBox.Initialize(comboBoxSettings.ScrollViewerWidth, double.NaN, ContainerType.Grid, itemRows, 1, true, comboBoxSettings.ScrollViewerHeight,
                comboBoxSettings.ComboBoxStyle, comboBoxSettings.HighlightBackgroundColor, comboBoxSettings.HighlightForegroundColor);
            comboBox.Margin = margin;
            comboBox.Background = background;
            comboBox.SetItemBorderColorAndThickness(comboBoxSettings.ComboItemBorderColor, comboBoxSettings.ComboItemBorderThickness);
            ItemContainerLook.SetItemMinWidth(comboBox, comboBoxSettings.ComboItemMinWidth);
            ScrollViewerStyle.ApplyToScrollViewer(comboBox, comboBoxSettings.ScrollViewerMouseOverColor, comboBoxSettings.ScrollViewerPressedColor, comboBoxSettings.ScrollViewerBackgroundColor);
            if (selectionChanged != null)
            {
                comboBox.SubscribeSelectionChangedOnParent(selectionChanged);
            }

            AddLabel(chain, labelSettings, rowHeight, double.NaN, gridSettings, row);
            chain.BeginComposite().AddExisting(row, 0, comboBox).EndComposite<StackPanel, StackPanelArgs>(null, gridSettings);
            return comboBox;
        }

        /// <summary>
        /// A label labelWidth wide and a TextBox taking at most maxLength characters.
        /// </summary>
        public static TextBox CreateLabelAndTextBox(this StackPanel chain, LabelSettings labelSettings, double rowHeight, int maxLength, Thickness margin, GridSettings gridSettings, double labelWidth, Brush background, int row)
        {
            TextBox textBox = new TextBox() { MaxLength = maxLength, Margin = margin, Background = background };

            AddLabel(chain, labelSettings, rowHeight, labelWidth, gridSettings, row);
            chain.BeginComposite().AddExisting(row, 0, textBox).EndComposite<StackPanel, StackPanelArgs>(null, gridSettings);
            return textBox;
        }

        /// <summary>
        /// Adds the label composite. Its size is set after the add, as the dialog's settings give
        /// every Label added 50 x 50; without a LabelHeight the label is rowHeight high.
        /// </summary>
        private static void AddLabel(StackPanel chain, LabelSettings labelSettings, double rowHeight, double width, GridSettings gridSettings, int row)
        {
            Label label = new Label() { Content = labelSettings.LabelCaption };
            chain.BeginComposite().AddExisting(row, 0, label).EndComposite<StackPanel, StackPanelArgs>(null, gridSettings);
            label.Width = width;
            label.MinWidth = labelSettings.LabelMinWidth;
            label.Height = labelSettings.LabelHeight ?? rowHeight;
            label.Margin = labelSettings.LabelMargin;
            label.Foreground = labelSettings.LabelForeground;
            label.Background = labelSettings.LabelBackground;
            labelSettings.LabelFontSettings.ApplyFontSettings(label);
        }
    }
}
