using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    /// <summary>
    /// Makes the IComposite of a container from the ContainerType already stored on it, so
    /// SetContainerType must run first.
    /// </summary>
    public static class CompositeTypeHelper
    {
        public static IComposite CreateIComposite<T>(this T source) where T : FrameworkElement
        {
            return new Composite(source, SettingsManager.GetContainerType(source));
        }
    }

    /// <summary>
    /// A Grid used as the inner container of composites built with ContainerType.ContentControlPanel.
    /// </summary>
    public class ContentControlPanel : Grid
    {
    }

    /// <summary>
    /// The composite builder of one container. A Grid made without composite grid settings, or
    /// given only the number of rows and columns, grows a row or a column whenever a child is
    /// placed past its last one; a Grid given their sizes keeps exactly the rows and columns they
    /// name. The children of a DockPanel container dock at the top unless they name a side.
    /// </summary>
    internal class Composite : IComposite
    {
        private static readonly DependencyProperty FixedGridProperty =
            DependencyProperty.RegisterAttached("FixedGrid", typeof(bool), typeof(Composite), new PropertyMetadata(false));

        private FrameworkElement _owner;
        private ContainerType _containerType;

        public Composite(FrameworkElement owner, ContainerType containerType)
        {
            _owner = owner;
            _containerType = containerType;
        }

        public FrameworkElement CreateContainer()
        {
            FrameworkElement container;
            GridSettings gridSettings = _owner.GetSetting<FrameworkElement, GridSettings>("CompositeGridSettings");
            // A horizontal or vertical panel whose composites are given row and column sizes
            // (SetCompositeGridDimensions) places their cells by row and column: it gets a Grid.
            bool sizedPanel = gridSettings != null && gridSettings.RowHeights != null
                && (_containerType == ContainerType.HorizontalPanel || _containerType == ContainerType.VerticalPanel);
            switch (sizedPanel ? ContainerType.Grid : _containerType)
            {
                case ContainerType.HorizontalPanel:
                    container = new StackPanel() { Orientation = Orientation.Horizontal };
                    break;
                case ContainerType.VerticalPanel:
                case ContainerType.StackPanel:
                    container = new StackPanel() { Orientation = Orientation.Vertical };
                    break;
                case ContainerType.DockPanel:
                    container = new DockPanel() { LastChildFill = _owner.GetSetting<FrameworkElement, bool?>("DockPanelLastChildFill") ?? true };
                    break;
                case ContainerType.Canvas:
                    container = new Canvas();
                    break;
                case ContainerType.GroupBoxPanel:
                    container = new GroupBox() { Content = new Grid() };
                    break;
                case ContainerType.ContentControlPanel:
                    container = new ContentControlPanel();
                    break;
                default:
                    container = new Grid();
                    break;
            }
            if (gridSettings != null)
            {
                ApplyGridSettings(container, gridSettings);
            }
            return container;
        }

        private static Grid InnerGrid(FrameworkElement container)
        {
            return container as Grid ?? (container is GroupBox ? ((GroupBox)container).Content as Grid : null);
        }

        public void PlaceChild(FrameworkElement container, FrameworkElement child, int row, int column)
        {
            CommonExt.Detach(child);
            Grid grid = InnerGrid(container);
            if (grid != null)
            {
                if (!(bool)grid.GetValue(FixedGridProperty))
                {
                    while (grid.RowDefinitions.Count <= row)
                    {
                        grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    }
                    while (grid.ColumnDefinitions.Count <= column)
                    {
                        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    }
                }
                Grid.SetRow(child, row);
                Grid.SetColumn(child, column);
                grid.Children.Add(child);
            }
            else
            {
                if (container is DockPanel && child.ReadLocalValue(DockPanel.DockProperty) == DependencyProperty.UnsetValue)
                {
                    DockPanel.SetDock(child, Dock.Top);
                }
                ((Panel)container).Children.Add(child);
            }
        }

        /// <summary>
        /// Replaces the rows and columns of a Grid container with the ones the settings name; other
        /// containers only take the size.
        /// </summary>
        public void ApplyGridSettings(FrameworkElement container, GridSettings gridSettings)
        {
            container.Width = gridSettings.Width;
            container.Height = gridSettings.Height;
            Grid grid = InnerGrid(container);
            if (grid == null)
            {
                return;
            }
            grid.SetValue(FixedGridProperty, gridSettings.RowHeights != null);
            SetRowsAndColumns(grid, gridSettings);
        }

        /// <summary>
        /// Replaces the rows and columns of a Grid with the ones the settings name.
        /// </summary>
        internal static void SetRowsAndColumns(Grid grid, GridSettings gridSettings)
        {
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            for (int i = 0; i < gridSettings.NumRows; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition() { Height = Length(gridSettings.RowHeights, gridSettings.RowUnitTypes, i) });
            }
            for (int i = 0; i < gridSettings.NumColumns; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = Length(gridSettings.ColWidths, gridSettings.ColUnitTypes, i) });
            }
        }

        /// <summary>
        /// The i-th size; past the end of a list its last entry is used, and with no entry (or a NaN
        /// size) a row or column takes an equal share (1*).
        /// </summary>
        private static GridLength Length(System.Collections.Generic.List<double> sizes, System.Collections.Generic.List<GridUnitType> units, int i)
        {
            if (sizes == null || units == null || sizes.Count == 0 || units.Count == 0)
            {
                return new GridLength(1, GridUnitType.Star);
            }
            GridUnitType unit = units[System.Math.Min(i, units.Count - 1)];
            double size = sizes[System.Math.Min(i, sizes.Count - 1)];
            return unit == GridUnitType.Auto ? GridLength.Auto : new GridLength(double.IsNaN(size) ? 1 : size, double.IsNaN(size) ? GridUnitType.Star : unit);
        }

        /// <summary>
        /// Forgets a removed item Border: its key leaves the composite lookup and the ordered key
        /// list, its cells leave the child lookup, and its event subscriptions are disposed.
        /// </summary>
        public void RemoveFromChain(Border itemToRemove)
        {
            string key = itemToRemove.GetKey();
            _owner.GetCompositeLookupDictionary().Remove(key);
            _owner.GetOrderedKeyList().Remove(key);
            System.Collections.Generic.Dictionary<string, object> children = _owner.GetChildLookupDictionary();
            foreach (string childKey in children.Keys.Where(k => CommonExt.ChildKeyBelongsTo(k, key)).ToList())
            {
                children.Remove(childKey);
            }
            CommonExt.DisposeSubscriptions(_owner, s => s.Key == key);
        }
    }
}
