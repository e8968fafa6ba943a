using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// IParent of a ComboBox container: each item Border is one of its Items. ComboBoxArgs name
    /// the cell whose text stands for the item: the text the combo shows (editable) or reports as
    /// its Text, and the one typing searches.
    /// </summary>
    public class ComboBoxParent : ListBoxParent
    {
        protected override void Place<T>(object chain, T args, Border itemToAdd)
        {
            base.Place(chain, args, itemToAdd);
            ComboBoxArgs comboBoxArgs = args as ComboBoxArgs;
            if (comboBoxArgs != null)
            {
                TextBlock textBlock = ((ComboBox)chain).GetChildFromParent<TextBlock, ComboBox>(itemToAdd.GetKey(), comboBoxArgs.Row, comboBoxArgs.Column);
                if (textBlock != null)
                {
                    TextSearch.SetText(itemToAdd, textBlock.GetText());
                }
            }
        }
    }

    public static class ComboBoxExt
    {
        /// <summary>
        /// A ComboBox container whose composites have numRows x numColumns Grids.
        /// isTextSearchEnabled lets typing select the item whose text (see ComboBoxArgs) it starts;
        /// maxDropDownHeight caps the drop-down. The style: MouseOver lights up the item under the
        /// mouse; Custom1_GridView also keeps the selected item lit and stretches the items across
        /// the drop-down like grid rows; Editable_Proportional does the same in an editable combo.
        /// A lit item takes highlightBackground and highlightForeground.
        /// </summary>
        public static ComboBox Initialize(this ComboBox source, double width, double height, ContainerType containerType, int numRows, int numColumns, bool isTextSearchEnabled, double maxDropDownHeight, ComboStyles comboStyle, Brush highlightBackground, Brush highlightForeground)
        {
            source.Width = width;
            source.Height = height;
            source.IsTextSearchEnabled = isTextSearchEnabled;
            source.MaxDropDownHeight = maxDropDownHeight;
            source.IsEditable = comboStyle == ComboStyles.Editable_Proportional;
            SettingsManager.InitializeAsContainer(source, containerType, new ComboBoxParent());
            source.SetCompositeGridSize(numRows, numColumns);
            if (comboStyle == ComboStyles.MouseOver)
            {
                ItemContainerLook.Apply(source, typeof(ComboBoxItem), HorizontalAlignment.Left, highlightBackground, highlightForeground, ComboBoxItem.IsHighlightedProperty);
            }
            else
            {
                ItemContainerLook.Apply(source, typeof(ComboBoxItem), HorizontalAlignment.Stretch, highlightBackground, highlightForeground, ComboBoxItem.IsHighlightedProperty, ComboBoxItem.IsSelectedProperty);
            }
            return source;
        }
    }
}
