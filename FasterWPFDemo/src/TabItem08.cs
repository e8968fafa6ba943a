/*
 * Fills a styled WPF DataGrid with 100 generated travel rows of three text cells each. The grid is
 * placed beside a label in the composite keyed by UserControlGuid. Each row is built directly
 * inside the loop, with its cells keyed by a new GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;
using FasterWPFDemo.UserControls;

namespace FasterWPFDemo
{
    /// <summary>
    /// Tab 8, "Plain WPF DataGrid": 100 travel items in a WPF DataGrid, one row each.
    /// </summary>
    public class TabItem08 : UserControl, IUserControlGuid
    {
        private string _userCtlGuid = null;
        public string UserControlGuid { get { return _userCtlGuid; } set { _userCtlGuid = value; } }

        public TabItem08()
        {
            UserControlExt.Initialize(this, ContainerType.Grid);
            this.BeginSettings().SetSelectorClass(0, 0, "tabLabel").SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3)).EndSettings();
        }

        public void LoadUserControl()
        {
            var headers = new List<string> { "Attraction", "Flight / Hotel", "Currency" };
            var grid = new DataGrid();
            grid.Initialize(500, 500, ContainerType.VerticalPanel, Brushes.White, Brushes.Navy, Brushes.LightGray, new Thickness(1));
            // Sets 22-pixel rows and single, full-row selection, along with the grid's brushes and
            // colours.
            grid.ApplyDataGridStrategy(22, DataGridSelectionMode.Single, DataGridSelectionUnit.FullRow, Brushes.White, Brushes.Navy, Brushes.White, Brushes.AliceBlue,
                "Gray", "Silver", "1,1,1,1", 1, "LightSteelBlue", "Navy", "Navy", "LightGray", "LightGray");

            // x serves as both the row index and Counter. Currency is 100 + x, so row 0 shows
            // 100.00 and row 99 shows 199.00 under C2.
            Enumerable.Range(0, 100).ToList().ForEach(x =>
            {
                var trav = new Travel { ID = Guid.NewGuid().ToString(), Counter = x, Attraction = "Lake Michigan", Flight = "ORD", Hotel = "XYZ Hotel", Currency = 100m + x };
                // The first cell puts the counter and the attraction side by side, in two columns
                // of one composite.
                grid.BeginComposite(trav.ID + "0").AddText(0, 0, trav.Counter + "").AddText(0, 1, trav.Attraction).EndComposite(new DataGridArgs(trav.ID, x, 0, headers));
                grid.BeginComposite(trav.ID + "1").AddText(0, 0, "Flight: " + trav.Flight).AddText(0, 1, "Hotel: " + trav.Hotel).EndComposite(new DataGridArgs(trav.ID, x, 1, headers));
                grid.BeginComposite(trav.ID + "2").AddText(0, 0, ((decimal)trav.Currency).ToString("C2")).EndComposite(new DataGridArgs(trav.ID, x, 2, headers));
            });

            // The label sits in column 0 and the grid in column 1 of the same row.
            this.BeginComposite(_userCtlGuid)
                .AddLabel(0, 0, "Tab Item 8 -  Plain WPF DataGrid Example", Brushes.Navy, Brushes.White)
                .AddExisting(0, 1, grid)
                .EndComposite<UserControl, UserControlArgs>(null);
        }
    }
}
