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
    /// A TreeView used as a container. Each composite is the Header of a TreeViewItem, nested by
    /// TreeViewArgs under the item of its parent key (null: at the top). The composites are Grids
    /// of numRows by numColumns, whatever ContainerType is given, since their children sit at rows
    /// and columns. The TreeViewItem look is kept in an implicit TreeViewItem style in the
    /// TreeView's resources, which each Set... call extends.
    /// </summary>
    public static class TreeViewExt
    {
        public static TreeView Initialize(this TreeView source, double width, double height, ContainerType containerType, int numRows, int numColumns)
        {
            source.Width = width;
            source.Height = height;
            SettingsManager.InitializeAsContainer(source, ContainerType.Grid, new TreeViewParent());
            return source.SetCompositeGridSize(numRows, numColumns);
        }

        public static TreeView SetBackgroundColor(this TreeView source, Brush brush)
        {
            source.Background = brush;
            return source;
        }

        public static TreeView SetTreeViewItemBackgroundColor(this TreeView source, Brush brush)
        {
            return SetItemProperty(source, Control.BackgroundProperty, brush);
        }

        public static TreeView SetTreeViewItemForegroundColor(this TreeView source, Brush brush)
        {
            return SetItemProperty(source, Control.ForegroundProperty, brush);
        }

        /// <summary>
        /// Gives the TreeViewItems a template whose expander is an arrow of the given fill and
        /// stroke colours (pointing right when collapsed, down when expanded; the mouse-over
        /// colours while the mouse is on it) in a toggle of expanderWidth by expanderHeight, and
        /// whose selected header takes the selected colours (the inactive ones while the tree has
        /// no focus).
        /// </summary>
        public static TreeView SetArrowColors(this TreeView source, string arrowFill, string arrowStroke, string mouseOverArrowFill, string mouseOverArrowStroke,
            string expandedArrowFill, string expandedArrowStroke, double expanderWidth, double expanderHeight,
            string selectedBackground, string selectedForeground, string inactiveSelectedBackground, string inactiveSelectedForeground)
        {
            FrameworkElementFactory arrow = new FrameworkElementFactory(typeof(System.Windows.Shapes.Path), "Arrow");
            arrow.SetValue(System.Windows.Shapes.Path.DataProperty, Geometry.Parse("M 0 0 L 5 5 L 0 10 Z"));
            arrow.SetValue(System.Windows.Shapes.Shape.FillProperty, BrushExt.CreateSolidColorBrushFromString(arrowFill));
            arrow.SetValue(System.Windows.Shapes.Shape.StrokeProperty, BrushExt.CreateSolidColorBrushFromString(arrowStroke));
            arrow.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            arrow.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            FrameworkElementFactory arrowBorder = new FrameworkElementFactory(typeof(Border));
            arrowBorder.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            arrowBorder.AppendChild(arrow);
            ControlTemplate expanderTemplate = new ControlTemplate(typeof(ToggleButton)) { VisualTree = arrowBorder };
            expanderTemplate.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true,
                new Setter(System.Windows.Shapes.Shape.FillProperty, BrushExt.CreateSolidColorBrushFromString(mouseOverArrowFill), "Arrow"),
                new Setter(System.Windows.Shapes.Shape.StrokeProperty, BrushExt.CreateSolidColorBrushFromString(mouseOverArrowStroke), "Arrow")));
            expanderTemplate.Triggers.Add(Helpers.NewTrigger(ToggleButton.IsCheckedProperty, true,
                new Setter(System.Windows.Shapes.Path.DataProperty, Geometry.Parse("M 0 0 L 10 0 L 5 5 Z"), "Arrow"),
                new Setter(System.Windows.Shapes.Shape.FillProperty, BrushExt.CreateSolidColorBrushFromString(expandedArrowFill), "Arrow"),
                new Setter(System.Windows.Shapes.Shape.StrokeProperty, BrushExt.CreateSolidColorBrushFromString(expandedArrowStroke), "Arrow")));

            FrameworkElementFactory expander = new FrameworkElementFactory(typeof(ToggleButton), "Expander");
            expander.SetValue(Control.TemplateProperty, expanderTemplate);
            expander.SetValue(FrameworkElement.WidthProperty, expanderWidth);
            expander.SetValue(FrameworkElement.HeightProperty, expanderHeight);
            expander.SetValue(ButtonBase.ClickModeProperty, ClickMode.Press);
            expander.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsExpanded") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });

            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            FrameworkElementFactory headerBorder = new FrameworkElementFactory(typeof(Border), "Bd");
            headerBorder.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            headerBorder.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            headerBorder.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            headerBorder.SetValue(Border.PaddingProperty, new TemplateBindingExtension(Control.PaddingProperty));
            headerBorder.AppendChild(header);
            FrameworkElementFactory headerLine = new FrameworkElementFactory(typeof(StackPanel));
            headerLine.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            headerLine.AppendChild(expander);
            headerLine.AppendChild(headerBorder);

            // The items below are indented by the width of the expander.
            FrameworkElementFactory itemsHost = new FrameworkElementFactory(typeof(ItemsPresenter), "ItemsHost");
            itemsHost.SetValue(FrameworkElement.MarginProperty, new Thickness(expanderWidth, 0, 0, 0));

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(headerLine);
            panel.AppendChild(itemsHost);

            ControlTemplate itemTemplate = new ControlTemplate(typeof(TreeViewItem)) { VisualTree = panel };
            itemTemplate.Triggers.Add(Helpers.NewTrigger(TreeViewItem.IsExpandedProperty, false, new Setter(UIElement.VisibilityProperty, Visibility.Collapsed, "ItemsHost")));
            itemTemplate.Triggers.Add(Helpers.NewTrigger(ItemsControl.HasItemsProperty, false, new Setter(UIElement.VisibilityProperty, Visibility.Hidden, "Expander")));
            itemTemplate.Triggers.Add(Helpers.NewTrigger(TreeViewItem.IsSelectedProperty, true,
                new Setter(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(selectedBackground), "Bd"),
                new Setter(Control.ForegroundProperty, BrushExt.CreateSolidColorBrushFromString(selectedForeground))));
            itemTemplate.Triggers.Add(Helpers.NewInactiveSelectionTrigger(TreeViewItem.IsSelectedProperty, new Setter(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(inactiveSelectedBackground), "Bd"),
                new Setter(Control.ForegroundProperty, BrushExt.CreateSolidColorBrushFromString(inactiveSelectedForeground))));
            return SetItemProperty(source, Control.TemplateProperty, itemTemplate);
        }

        /// <summary>
        /// Adds a setter to the implicit TreeViewItem style of the tree, based on the style there.
        /// </summary>
        private static TreeView SetItemProperty(TreeView source, DependencyProperty property, object value)
        {
            source.Resources[typeof(TreeViewItem)] = Helpers.DerivedStyle(typeof(TreeViewItem), source.TryFindResource(typeof(TreeViewItem)) as Style, property, value);
            return source;
        }
    }

    /// <summary>
    /// IParent of a TreeView container. Each item Border is the Header of a TreeViewItem, added
    /// under the TreeViewItem of the parent key in TreeViewArgs, or at the top for null. Removing
    /// a composite takes its TreeViewItem out with the items below it (their composites stay
    /// registered until removed in turn). Sorting re-orders the top-level items by the cell
    /// text of the top-level composites, each taking its subtree along.
    /// </summary>
    public class TreeViewParent : LookupParent, IParent, ICanSort
    {
        private static TreeViewItem ItemOf(Border itemBorder)
        {
            return (TreeViewItem)itemBorder.Parent;
        }

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            TreeView tree = (TreeView)chain;
            TreeViewArgs treeViewArgs = args as TreeViewArgs;
            TreeViewItem item = new TreeViewItem() { Header = itemToAdd };
            if (treeViewArgs == null || treeViewArgs.Guid == null)
            {
                tree.Items.Add(item);
            }
            else
            {
                ItemOf(tree.GetCompositeFromParent(treeViewArgs.Guid)).Items.Add(item);
            }
            return chain;
        }

        public void Remove(object chain, string key, Border itemToRemove)
        {
            TreeViewItem item = ItemOf(itemToRemove);
            ((ItemsControl)item.Parent).Items.Remove(item);
            ((TreeView)chain).GetIComposite().RemoveFromChain(itemToRemove);
        }

        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
            ItemOf(itemToSetAsSelected).IsSelected = true;
        }

        /// <summary>
        /// Takes the top-level items out of the tree.
        /// </summary>
        public void ClearCollection(object chain)
        {
            ((TreeView)chain).Items.Clear();
        }

        public void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            TreeView tree = (TreeView)chain;
            HashSet<string> topKeys = new HashSet<string>(TopKeys(tree));
            Dictionary<string, object> topCells = tree.GetChildLookupDictionary().Where(kvp => topKeys.Contains(kvp.Key.Split('_')[0])).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            Reorder(tree, OrderedParent.SortKeys<T>(topCells, args, row, column, sortOrder, sortControlType).ToList());
        }

        public void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            TreeView tree = (TreeView)chain;
            Reorder(tree, OrderedParent.SortKeys1Then2<T>(chain, TopKeys(tree), args, row, column, row2, column2, sortOrder, sortOrder2, sortControlType));
        }

        public void AfterSortCollection<T>(object chain) where T : FrameworkElement
        {
        }

        /// <summary>
        /// The keys of the top-level composites in the order shown.
        /// </summary>
        private static List<string> TopKeys(TreeView tree)
        {
            return tree.Items.OfType<TreeViewItem>().Select(item => ((Border)item.Header).GetKey()).ToList();
        }

        /// <summary>
        /// Shows the top-level items in the order of sortedKeys, followed by any the sort did not
        /// return, and rebuilds the ordered key list as the tree reads top down.
        /// </summary>
        private void Reorder(TreeView tree, List<string> sortedKeys)
        {
            List<TreeViewItem> topItems = tree.Items.OfType<TreeViewItem>().ToList();
            List<TreeViewItem> newOrder = sortedKeys.Distinct().Select(key => topItems.FirstOrDefault(item => ((Border)item.Header).GetKey() == key)).Where(item => item != null).ToList();
            newOrder.AddRange(topItems.Where(item => !newOrder.Contains(item)).ToList());
            ClearCollection(tree);
            foreach (TreeViewItem item in newOrder)
            {
                tree.Items.Add(item);
            }
            List<string> orderedKeys = tree.GetOrderedKeyList();
            orderedKeys.Clear();
            AddKeysTopDown(tree, orderedKeys);
        }

        private static void AddKeysTopDown(ItemsControl itemsControl, List<string> orderedKeys)
        {
            foreach (TreeViewItem item in itemsControl.Items.OfType<TreeViewItem>())
            {
                orderedKeys.Add(((Border)item.Header).GetKey());
                AddKeysTopDown(item, orderedKeys);
            }
        }
    }
}
