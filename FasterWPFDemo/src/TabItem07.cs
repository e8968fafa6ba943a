/*
 * Builds an editable grid of travel rows under a tray of two toolbars. LoadUserControl adds four
 * starting rows through addTravelRow. The Add Travel button calls the same method to append a
 * blank row, and the Total Currency button sums the currency editors. The label, tray and grid
 * then form the composite keyed by UserControlGuid. _currencyEditors is the state the two buttons
 * share: every row adds its currency editor to it, and the total reads those editors' live values,
 * so edits count without reading the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;
using FasterWPF.Selectors;
using FasterWPFDemo.UserControls;
using Xceed.Wpf.Toolkit;
using MessageBox = System.Windows.MessageBox;

namespace FasterWPFDemo
{
    /// <summary>
    /// Tab 7, "ToolBars / Xceed DataGrid": a tray of two toolbars over a grid of travel items whose
    /// Currency and Percent are edited in DecimalUpDowns of selector class "decimalControl" (the
    /// class Edit > Change Skin paints), each MultiLineTextExample in a MultiLineTextEditor.
    /// </summary>
    public class TabItem07 : UserControl, IUserControlGuid
    {
        private string _userCtlGuid = null;
        public string UserControlGuid { get { return _userCtlGuid; } set { _userCtlGuid = value; } }

        private List<string> _headers = new List<string> { "Attraction", "Currency", "Percent", "Notes" };
        /// <summary>
        /// Holds one currency editor per row, in the order the rows were added. Nothing here
        /// removes editors from it.
        /// </summary>
        private List<DecimalUpDown> _currencyEditors = new List<DecimalUpDown>();

        public TabItem07()
        {
            UserControlExt.Initialize(this, ContainerType.Grid);
            this.BeginSettings().SetSelectorClass(0, 0, "tabLabel").SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3)).EndSettings();
        }

        /// <summary>
        /// One grid row of four cells keyed by the travel's ID, appended below the rows there.
        /// </summary>
        private void addTravelRow(DataGrid grid, Travel trav)
        {
            // The editor is kept in _currencyEditors before it is placed, so Total Currency sees
            // this row as well.
            var currency = new DecimalUpDown { FormatString = "C2", Value = trav.Currency, Width = 110 }.SetSelectorClass("decimalControl");
            _currencyEditors.Add(currency);
            // The row index is the grid's item count at the time of the call, and all four cells
            // below share it. The new row therefore lands after the rows already added.
            int row = grid.Items.Count;
            // A cell's composite key is the travel ID plus its column number, so keys stay unique
            // within a row. DataGridArgs places the cell at its row and column under _headers.
            grid.BeginComposite(trav.ID + "0").AddText(0, 0, trav.Attraction).EndComposite(new DataGridArgs(trav.ID, row, 0, _headers));
            grid.BeginComposite(trav.ID + "1").AddExisting(0, 0, currency).EndComposite(new DataGridArgs(trav.ID, row, 1, _headers));
            // P2 shows the stored fraction as a percent, so 0.15 displays as 15.00%. Increment
            // 0.01 steps by one percentage point.
            grid.BeginComposite(trav.ID + "2")
                .AddExisting(0, 0, new DecimalUpDown { FormatString = "P2", Increment = 0.01m, Value = trav.Percent, Width = 80 }.SetSelectorClass("decimalControl"))
                .EndComposite(new DataGridArgs(trav.ID, row, 2, _headers));
            grid.BeginComposite(trav.ID + "3")
                .AddExisting(0, 0, new MultiLineTextEditor { Text = trav.MultiLineTextExample, Width = 200, Height = 40 })
                .EndComposite(new DataGridArgs(trav.ID, row, 3, _headers));
        }

        public void LoadUserControl()
        {
            var grid = new DataGrid();
            grid.Initialize(600, 350, ContainerType.VerticalPanel, Brushes.White, Brushes.Gray, Brushes.LightGray, new Thickness(1));
            // IDs are new GUIDs on every load, so the composite keys differ each time
            // LoadUserControl runs.
            new List<Travel>
            {
                new Travel { ID = Guid.NewGuid().ToString(), Attraction = "Lake Michigan", Currency = 420.50m, Percent = 0.15m, MultiLineTextExample = "Beaches and\nboat tours." },
                new Travel { ID = Guid.NewGuid().ToString(), Attraction = "Arboretum", Currency = 35.00m, Percent = 0.05m, MultiLineTextExample = "Trails and\ngardens." },
                new Travel { ID = Guid.NewGuid().ToString(), Attraction = "Grand Cayman", Currency = 1899.99m, Percent = 0.20m, MultiLineTextExample = "Snorkeling,\nSeven Mile Beach." },
                new Travel { ID = Guid.NewGuid().ToString(), Attraction = "Puerto Rico", Currency = 1250.00m, Percent = 0.10m, MultiLineTextExample = "Old San Juan,\nrain forest." }
            }.ForEach(trav => addTravelRow(grid, trav));

            var rowsToolBar = new ToolBar();
            rowsToolBar.Initialize(double.NaN, 30, ContainerType.HorizontalPanel);
            // The click handler captures this load's grid. Each added travel starts with a
            // Currency and Percent of 0.
            rowsToolBar.BeginComposite()
                .AddExisting(0, 0, new Button { Content = "Add Travel" })
                .SubscribeEventOnChild<Button, ToolBar, RoutedEventArgs>(0, 0, "Click", (o, ev) =>
                    addTravelRow(grid, new Travel { ID = Guid.NewGuid().ToString(), Attraction = "New Attraction", Currency = 0m, Percent = 0m, MultiLineTextExample = "" }))
                .EndComposite<ToolBar, ToolBarArgs>(null);

            var totalsToolBar = new ToolBar();
            totalsToolBar.Initialize(double.NaN, 30, ContainerType.HorizontalPanel);
            // Null editor values count as 0. With the starting values, 420.50 + 35.00 + 1899.99 +
            // 1250.00 gives 3605.49, formatted with C2.
            totalsToolBar.BeginComposite()
                .AddExisting(0, 0, new Button { Content = "Total Currency" })
                .SubscribeEventOnChild<Button, ToolBar, RoutedEventArgs>(0, 0, "Click", (o, ev) =>
                    MessageBox.Show("Total: " + _currencyEditors.Sum(editor => editor.Value ?? 0m).ToString("C2")))
                .EndComposite<ToolBar, ToolBarArgs>(null);

            // Both toolbars share band 0, the second after the first.
            var tray = new ToolBarTray();
            tray.Initialize(double.NaN, 35, ContainerType.HorizontalPanel, Orientation.Horizontal, false);
            tray.BeginComposite().AddExisting(0, 0, rowsToolBar).EndComposite(new ToolBarTrayArgs(0, 0));
            tray.BeginComposite().AddExisting(0, 0, totalsToolBar).EndComposite(new ToolBarTrayArgs(0, 1));

            // The label, tray and grid stack in rows 0, 1 and 2 of column 0.
            this.BeginComposite(_userCtlGuid)
                .AddLabel(0, 0, "Tab Item 7 -  ToolBars / DataGrid Example", Brushes.Orange)
                .AddExisting(1, 0, tray)
                .AddExisting(2, 0, grid)
                .EndComposite<UserControl, UserControlArgs>(null);
        }
    }
}
