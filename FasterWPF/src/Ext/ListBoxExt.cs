using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// IParent of a ListBox container: each item Border is one of its Items (so it sorts like any
    /// ordered parent), and selecting an item selects its Border.
    /// </summary>
    public class ListBoxParent : ItemsParent
    {
        protected override void Place<T>(object chain, T args, Border itemToAdd)
        {
            ItemContainerLook.RefreshItemBorder((ItemsControl)chain);
        }

        public override void SetSelected(object chain, Border itemToSetAsSelected)
        {
            ((Selector)chain).SelectedItem = itemToSetAsSelected;
        }
    }

    /// <summary>
    /// The look of the item containers (ListBoxItem, ComboBoxItem) that WPF wraps around each item
    /// Border: a plain template whose colours come from resources of the ItemsControl, so the
    /// Set... calls can change them at any time. A highlighted item takes the highlight background
    /// and foreground and shows the item border (AddItemBorder) in its brush; other items keep the
    /// same border thickness in Transparent, so selecting does not move the items.
    /// </summary>
    internal static class ItemContainerLook
    {
        internal const string HighlightBackgroundKey = "FasterWPF.HighlightBackground";
        internal const string HighlightForegroundKey = "FasterWPF.HighlightForeground";
        internal const string ItemBorderBrushKey = "FasterWPF.ItemBorderBrush";
        internal const string ItemBorderThicknessKey = "FasterWPF.ItemBorderThickness";
        internal const string ItemMinWidthKey = "FasterWPF.ItemMinWidth";

        /// <summary>
        /// Gives the items of source the look, highlighted while any of the highlightWhen
        /// properties (IsSelected, IsHighlighted) is true.
        /// </summary>
        internal static void Apply(ItemsControl source, Type itemContainerType, HorizontalAlignment contentAlignment, Brush highlightBackground, Brush highlightForeground, params DependencyProperty[] highlightWhen)
        {
            source.Resources[HighlightBackgroundKey] = highlightBackground;
            source.Resources[HighlightForegroundKey] = highlightForeground;
            source.Resources[ItemMinWidthKey] = 0d;
            RefreshItemBorder(source);

            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(Control.PaddingProperty));
            border.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetValue(FrameworkElement.HorizontalAlignmentProperty, new TemplateBindingExtension(Control.HorizontalContentAlignmentProperty));
            presenter.SetValue(FrameworkElement.VerticalAlignmentProperty, new TemplateBindingExtension(Control.VerticalContentAlignmentProperty));
            border.AppendChild(presenter);

            Style style = new Style(itemContainerType);
            style.Setters.Add(new Setter(Control.TemplateProperty, new ControlTemplate(itemContainerType) { VisualTree = border }));
            style.Setters.Add(new Setter(Control.BackgroundProperty, Brushes.Transparent));
            style.Setters.Add(new Setter(Control.BorderBrushProperty, Brushes.Transparent));
            style.Setters.Add(new Setter(Control.BorderThicknessProperty, new DynamicResourceExtension(ItemBorderThicknessKey)));
            style.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, contentAlignment));
            style.Setters.Add(new Setter(FrameworkElement.MinWidthProperty, new DynamicResourceExtension(ItemMinWidthKey)));
            // An item whose Border is collapsed (FilterByText1And2) takes no room either.
            style.Setters.Add(new Setter(UIElement.VisibilityProperty, new Binding("Content.Visibility") { RelativeSource = RelativeSource.Self }));
            foreach (DependencyProperty property in highlightWhen)
            {
                style.Triggers.Add(Helpers.NewTrigger(property, true, new Setter(Control.BackgroundProperty, new DynamicResourceExtension(HighlightBackgroundKey)),
                    new Setter(Control.ForegroundProperty, new DynamicResourceExtension(HighlightForegroundKey)), new Setter(Control.BorderBrushProperty, new DynamicResourceExtension(ItemBorderBrushKey))));
            }
            source.ItemContainerStyle = style;
        }

        /// <summary>
        /// Copies the item border that AddItemBorder stored into the resources the look reads.
        /// </summary>
        internal static void RefreshItemBorder(ItemsControl source)
        {
            source.Resources[ItemBorderBrushKey] = source.GetSetting<ItemsControl, Brush>("ItemBorderBrush");
            source.Resources[ItemBorderThicknessKey] = source.GetSetting<ItemsControl, Thickness>("ItemBorderThickness");
        }

        internal static void SetItemMinWidth(ItemsControl source, double minWidth)
        {
            source.Resources[ItemMinWidthKey] = minWidth;
        }
    }

    public static class ListBoxExt
    {
        public static ListBox Initialize(this ListBox source, double width, double height, ContainerType containerType)
        {
            return source.Initialize(width, height, containerType, null, null);
        }

        /// <summary>
        /// A ListBox container; numRows and numColumns (when both given) size each composite's
        /// Grid. The selected item shows the system highlight colours until
        /// SetSelectedContentControlColor/Foreground change them.
        /// </summary>
        public static ListBox Initialize(this ListBox source, double width, double height, ContainerType containerType, int? numRows, int? numColumns)
        {
            source.Width = width;
            source.Height = height;
            SettingsManager.InitializeAsContainer(source, containerType, new ListBoxParent());
            ItemContainerLook.Apply(source, typeof(ListBoxItem), HorizontalAlignment.Left, SystemColors.HighlightBrush, SystemColors.HighlightTextBrush, ListBoxItem.IsSelectedProperty);
            if (numRows.HasValue && numColumns.HasValue)
            {
                source.SetCompositeGridSize(numRows.Value, numColumns.Value);
            }
            return source;
        }

        /// <summary>
        /// Background of the selected item.
        /// </summary>
        public static ListBox SetSelectedContentControlColor(this ListBox chain, Color color)
        {
            chain.Resources[ItemContainerLook.HighlightBackgroundKey] = new SolidColorBrush(color);
            return chain;
        }

        /// <summary>
        /// Text colour of the selected item (its texts that set no colour of their own).
        /// </summary>
        public static ListBox SetSelectedContentControlForeground(this ListBox chain, Brush brush)
        {
            chain.Resources[ItemContainerLook.HighlightForegroundKey] = brush;
            return chain;
        }

        /// <summary>
        /// The ContentControl of the selected composite, or null when none is selected.
        /// </summary>
        public static ContentControl SelectedContentControl(this ListBox chain)
        {
            Border itemBorder = chain.SelectedItem as Border;
            return itemBorder == null ? null : itemBorder.Child as ContentControl;
        }

        /// <summary>
        /// Selects the composite key (ListBox, ComboBox) through the container's IParent.
        /// </summary>
        public static T SetSelectedKey<T>(this T chain, string key) where T : Selector
        {
            SettingsManager.GetIParent(chain).SetSelected(chain, chain.GetCompositeFromParent(key));
            return chain;
        }

        /// <summary>
        /// The texts of the TextBlocks of the composite whose ContentControl this is, by row and
        /// then column; T is the type of its parent, C that of its inner container.
        /// </summary>
        public static List<string> GetTextRuns<C, T>(this ContentControl contentControl) where C : FrameworkElement where T : FrameworkElement
        {
            Border itemBorder = (Border)contentControl.Parent;
            string key = itemBorder.GetKey();
            List<Tuple<int, int, string>> texts = new List<Tuple<int, int, string>>();
            foreach (KeyValuePair<string, object> kvp in itemBorder.GetParentFromComposite<T>().GetChildLookupDictionary())
            {
                if (kvp.Value is TextBlock && CommonExt.ChildKeyBelongsTo(kvp.Key, key))
                {
                    int row;
                    int column;
                    CommonExt.SplitChildKey(kvp.Key, out row, out column);
                    texts.Add(new Tuple<int, int, string>(row, column, ((TextBlock)kvp.Value).GetText()));
                }
            }
            return texts.OrderBy(t => t.Item1).ThenBy(t => t.Item2).Select(t => t.Item3).ToList();
        }

        /// <summary>
        /// True when the change selected an item, false when it only took a selection away.
        /// </summary>
        public static bool StillHasItemSelected(this SelectionChangedEventArgs e)
        {
            return e.AddedItems.Count > 0;
        }

        /// <summary>
        /// The key of the composite the change selected, or an empty string when it selected none.
        /// </summary>
        public static string SelectedKey(this SelectionChangedEventArgs e)
        {
            Border itemBorder = e.AddedItems.Count > 0 ? e.AddedItems[0] as Border : null;
            return itemBorder == null ? string.Empty : itemBorder.GetKey();
        }

        /// <summary>
        /// Lays the items out in a WrapPanel that wraps at the ListBox's width.
        /// </summary>
        public static ListBox UseWrapPanel(this ListBox source)
        {
            source.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            ScrollViewer.SetHorizontalScrollBarVisibility(source, ScrollBarVisibility.Disabled);
            return source;
        }

        public static T SetBackgroundColorOnItemsControl<T>(this T source, Brush brush) where T : ItemsControl
        {
            source.Background = brush;
            return source;
        }
    }
}
