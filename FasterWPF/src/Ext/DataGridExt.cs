using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using RowContent = FasterWPF.ColumnContent<System.Windows.Controls.Border, System.Windows.Controls.Border, System.Windows.Controls.Border,
    System.Windows.Controls.Border, System.Windows.Controls.Border, System.Windows.Controls.Border, System.Windows.Controls.Border,
    System.Windows.Controls.Border, System.Windows.Controls.Border, System.Windows.Controls.Border, System.Windows.Controls.Border>;

namespace FasterWPF
{
    /// <summary>
    /// A DataGrid used as a container. Its ItemsSource is an ObservableCollection of ColumnContent
    /// rows; each composite is one cell, placed by DataGridArgs in the row of its row key and in
    /// its column. Inside a cell the children are lines stacked top down, whatever ContainerType
    /// is given: (0,0) is the first line, (0,1) the second, and so on.
    /// </summary>
    public static class DataGridExt
    {
        public static DataGrid Initialize(this DataGrid source, double width, double height, ContainerType containerType, Brush background, Brush borderBrush, Brush gridLinesBrush, Thickness borderThickness)
        {
            source.Width = width;
            source.Height = height;
            source.Background = background;
            source.BorderBrush = borderBrush;
            source.BorderThickness = borderThickness;
            source.HorizontalGridLinesBrush = gridLinesBrush;
            source.VerticalGridLinesBrush = gridLinesBrush;
            source.AutoGenerateColumns = false;
            source.CanUserAddRows = false;
            source.IsReadOnly = true;
            source.ItemsSource = new ObservableCollection<RowContent>();
            return SettingsManager.InitializeAsContainer(source, ContainerType.VerticalPanel, new DataGridParent());
        }

        /// <summary>
        /// Rows, selection and column headers: rows at least rowHeight high on rowBackground, with
        /// mouse-over and selected colours; the selected cells take the selected colours too, and
        /// keep the inactive ones while the grid has no focus. Colour strings are colour names or
        /// #codes; headerBorderThickness is a Thickness string such as "1,1,1,1".
        /// </summary>
        public static DataGrid ApplyDataGridStrategy(this DataGrid source, double rowHeight, DataGridSelectionMode selectionMode, DataGridSelectionUnit selectionUnit,
            Brush rowBackground, Brush selectedBackground, Brush selectedForeground, Brush mouseOverBackground,
            string headerBorderColor, string headerBackgroundColor, string headerBorderThickness, double cellBorderThickness,
            string headerMouseOverColor, string selectedCellBorderColor, string selectedCellBackgroundColor, string inactiveSelectedCellBackgroundColor, string inactiveSelectedCellBorderColor)
        {
            source.MinRowHeight = rowHeight;
            source.SelectionMode = selectionMode;
            source.SelectionUnit = selectionUnit;
            source.RowBackground = rowBackground;

            Style rowStyle = new Style(typeof(DataGridRow), source.RowStyle);
            rowStyle.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true, new Setter(Control.BackgroundProperty, mouseOverBackground)));
            rowStyle.Triggers.Add(Helpers.NewTrigger(DataGridRow.IsSelectedProperty, true, new Setter(Control.BackgroundProperty, selectedBackground), new Setter(Control.ForegroundProperty, selectedForeground)));
            source.RowStyle = rowStyle;

            Style headerStyle = new Style(typeof(DataGridColumnHeader), source.ColumnHeaderStyle);
            headerStyle.Setters.Add(new Setter(Control.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(headerBorderColor)));
            headerStyle.Setters.Add(new Setter(Control.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(headerBackgroundColor)));
            headerStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new ThicknessConverter().ConvertFromString(headerBorderThickness)));
            headerStyle.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true, new Setter(Control.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(headerMouseOverColor))));
            source.ColumnHeaderStyle = headerStyle;

            Style cellStyle = new Style(typeof(DataGridCell), source.CellStyle);
            cellStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(cellBorderThickness)));
            cellStyle.Triggers.Add(Helpers.NewTrigger(DataGridCell.IsSelectedProperty, true, new Setter(Control.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(selectedCellBackgroundColor)),
                new Setter(Control.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(selectedCellBorderColor)), new Setter(Control.ForegroundProperty, selectedForeground)));
            cellStyle.Triggers.Add(Helpers.NewInactiveSelectionTrigger(DataGridCell.IsSelectedProperty, new Setter(Control.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(inactiveSelectedCellBackgroundColor)),
                new Setter(Control.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(inactiveSelectedCellBorderColor))));
            source.CellStyle = cellStyle;
            return source;
        }

        /// <summary>
        /// The row of the selected item, or null when nothing is selected.
        /// </summary>
        public static DataGridRow GetSelectedRow(this DataGrid source)
        {
            return source.SelectedItem == null ? null : source.ItemContainerGenerator.ContainerFromItem(source.SelectedItem) as DataGridRow;
        }

        public static DataGrid SetBackgroundColor(this DataGrid chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        public static DataGrid SetColumnHeaderForeground(this DataGrid source, Brush brush)
        {
            return SetColumnHeaderProperty(source, Control.ForegroundProperty, brush);
        }

        public static DataGrid SetColumnHeaderColor(this DataGrid source, Brush brush)
        {
            return SetColumnHeaderProperty(source, Control.BackgroundProperty, brush);
        }

        /// <summary>
        /// Sets a property of the column headers through a style based on the present one.
        /// </summary>
        private static DataGrid SetColumnHeaderProperty(DataGrid source, DependencyProperty property, object value)
        {
            source.ColumnHeaderStyle = Helpers.DerivedStyle(typeof(DataGridColumnHeader), source.ColumnHeaderStyle, property, value);
            return source;
        }
    }

    /// <summary>
    /// Places a DataGrid composite: in the row of rowKey (a new row is inserted at index row when
    /// the key has none yet) and in column column. Missing columns are created with the
    /// matching columnHeaders as headers.
    /// </summary>
    public class DataGridArgs
    {
        public string RowKey { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public List<string> ColumnHeaders { get; set; }

        public DataGridArgs(string rowKey, int row, int column, List<string> columnHeaders = null)
        {
            this.RowKey = rowKey;
            this.Row = row;
            this.Column = column;
            this.ColumnHeaders = columnHeaders;
        }
    }

    /// <summary>
    /// One row of a composite DataGrid: a ContentControl per column, whose Content is the item
    /// Border of that column's composite (or null while the cell is empty). T0..T10 name what each
    /// column holds.
    /// </summary>
    public class ColumnContent<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
    {
        private ContentControl[] _cells = Enumerable.Range(0, 11).Select(i => new ContentControl() { Focusable = false, IsTabStop = false }).ToArray();

        public ContentControl Content0 { get { return _cells[0]; } }
        public ContentControl Content1 { get { return _cells[1]; } }
        public ContentControl Content2 { get { return _cells[2]; } }
        public ContentControl Content3 { get { return _cells[3]; } }
        public ContentControl Content4 { get { return _cells[4]; } }
        public ContentControl Content5 { get { return _cells[5]; } }
        public ContentControl Content6 { get { return _cells[6]; } }
        public ContentControl Content7 { get { return _cells[7]; } }
        public ContentControl Content8 { get { return _cells[8]; } }
        public ContentControl Content9 { get { return _cells[9]; } }
        public ContentControl Content10 { get { return _cells[10]; } }

        internal IList<ContentControl> Cells
        {
            get { return _cells; }
        }
    }

    /// <summary>
    /// A DataGrid column that shows the ContentControl of its index in each ColumnContent row.
    /// </summary>
    internal class ColumnContentColumn : DataGridColumn
    {
        private int _index;

        public ColumnContentColumn(int index)
        {
            _index = index;
        }

        /// <summary>
        /// The row's ContentControl itself; a cell made again for the same row (after a refresh
        /// of the view) takes it over from the cell made before.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ContentControl content = ((RowContent)dataItem).Cells[_index];
            if (content.Parent is DataGridCell && content.Parent != cell)
            {
                ((DataGridCell)content.Parent).Content = null;
            }
            return content;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }

    /// <summary>
    /// IParent of a DataGrid container: each item Border goes into a cell of a ColumnContent row;
    /// a row leaves the grid when its last cell is removed.
    /// </summary>
    public class DataGridParent : LookupParent, IParent
    {
        /// <summary>
        /// The rows by row key, kept in the grid's settings.
        /// </summary>
        private static Dictionary<string, RowContent> Rows(DataGrid grid)
        {
            return SettingsManager.GetOrCreateSetting(grid, "DataGridRows", () => new Dictionary<string, RowContent>());
        }

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            DataGrid grid = (DataGrid)chain;
            DataGridArgs dataGridArgs = args as DataGridArgs;
            while (grid.Columns.Count <= dataGridArgs.Column)
            {
                int index = grid.Columns.Count;
                string header = dataGridArgs.ColumnHeaders != null && index < dataGridArgs.ColumnHeaders.Count ? dataGridArgs.ColumnHeaders[index] : "";
                grid.Columns.Add(new ColumnContentColumn(index) { Header = header, CanUserSort = false });
            }
            RowContent row;
            if (!Rows(grid).TryGetValue(dataGridArgs.RowKey, out row))
            {
                row = new RowContent();
                ObservableCollection<RowContent> items = (ObservableCollection<RowContent>)grid.ItemsSource;
                items.Insert(System.Math.Min(dataGridArgs.Row, items.Count), row);
                Rows(grid)[dataGridArgs.RowKey] = row;
            }
            row.Cells[dataGridArgs.Column].Content = itemToAdd;
            return chain;
        }

        public void Remove(object chain, string key, Border itemToRemove)
        {
            DataGrid grid = (DataGrid)chain;
            foreach (KeyValuePair<string, RowContent> kvp in Rows(grid).Where(kvp => kvp.Value.Cells.Any(cell => cell.Content == itemToRemove)).ToList())
            {
                kvp.Value.Cells.First(cell => cell.Content == itemToRemove).Content = null;
                if (kvp.Value.Cells.All(cell => cell.Content == null))
                {
                    ((ObservableCollection<RowContent>)grid.ItemsSource).Remove(kvp.Value);
                    Rows(grid).Remove(kvp.Key);
                }
            }
            grid.GetIComposite().RemoveFromChain(itemToRemove);
        }

        /// <summary>
        /// Selects the row that holds the item Border.
        /// </summary>
        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
            DataGrid grid = (DataGrid)chain;
            grid.SelectedItem = Rows(grid).Values.FirstOrDefault(row => row.Cells.Any(cell => cell.Content == itemToSetAsSelected));
        }
    }
}
