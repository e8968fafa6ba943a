/*
 * Builds a tab that shows a styled TreeView of 100 parent items, each with one child, beside three
 * buttons that re-sort the parents by their counter text. The constructor sets up the control as a
 * grid with a fixed size and border. LoadUserControl must then be called to build the content, and
 * it uses UserControlGuid as the key of the outer composite, so that property should be set first.
 * populateTravelEntities supplies the data, and temporarilyDisableSelectionChanged is shared
 * between the sort buttons and the selection handlers so sorting does not pop up message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using FasterWPF;
using FasterWPFDemo.UserControls;

using XColor = Xceed.Wpf.Toolkit.ColorPicker;
using XDecimal = Xceed.Wpf.Toolkit.DecimalUpDown;
using XInteger = Xceed.Wpf.Toolkit.IntegerUpDown;
using XDouble = Xceed.Wpf.Toolkit.DoubleUpDown;
using XDateTime = Xceed.Wpf.Toolkit.DateTimeUpDown;

namespace FasterWPFDemo
{
    public class TabItem04 : UserControl, IUserControlGuid
    {
        // required member
        private string _userCtlGuid = null;

        /// <summary>
        /// Backs the IUserControlGuid contract; LoadUserControl passes this value as the key when
        /// it adds the label and panel to this control.
        /// </summary>
        public string UserControlGuid { get { return _userCtlGuid; } set { _userCtlGuid = value; } }

        #region Tab2_LoadDataForAllUserControlDetails
        /// <summary>
        /// Set to true by each sort button while SortByText runs and back to false afterwards; both
        /// selection handlers skip their message box while it is true.
        /// </summary>
        bool temporarilyDisableSelectionChanged = false;

        /// <summary>
        /// Appends one Travel with a single ParkingGarage, whose Counter is x, and returns the next
        /// value of a 0-1-2 cycle. Starting from i = 0, successive calls return 1, 2, 0, 1, 2, and
        /// so on.
        /// </summary>
        private int populateTravelEntities(List<Travel> tListTreeView, int i, int x)
        {
            // Each Travel gets exactly one garage, which LoadUserControl reads as
            // ParkingGarages[0] to build that parent's child node.
            System.Collections.Generic.List<ParkingGarage> tList = new System.Collections.Generic.List<ParkingGarage>();
            tList.Add(new ParkingGarage() { ID = System.Guid.NewGuid().ToString(), Color = "Gray", Description = "Gray as a Goose" });
            tListTreeView.Add(new Travel()
            {
                ID = System.Guid.NewGuid().ToString(),
                Attraction = "Lake Michigan", Flight = "ORD", Hotel = "XYZ Hotel",
                ParkingGarages = tList, Counter = x
            });
            // The returned i depends only on the i passed in, not on x.
            if (i < 2)
            {
                i++;
            }
            else
            {
                i = 0;
            }
            return i;
        }
        #endregion

        #region constructor

        /// <summary>
        /// Shows the selected item's key only when the event still leaves an item selected and no
        /// sort is in progress.
        /// </summary>
        private void myTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListBoxExt.StillHasItemSelected(e) && !temporarilyDisableSelectionChanged)
            {
                MessageBox.Show(ListBoxExt.SelectedKey(e));
            }
        }

        /// <summary>
        /// Subscribed through SubscribeEventOnParent in LoadUserControl; it shows the event
        /// source's ToString text unless a sort is running.
        /// </summary>
        private void trv_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!temporarilyDisableSelectionChanged)
            {
                MessageBox.Show("Selected Item Changed " + e.Source.ToString());
            }
        }

        public TabItem04()
        {
            // The control becomes a grid container before its size and settings are applied,
            // because the settings below target its cell 0,0.
            UserControlExt.Initialize(this, ContainerType.Grid);
            Width = 934;
            Height = 850;

            // Cell 0,0 is where LoadUserControl later places the title label, so the "tabLabel"
            // selector class styles that label.
            SettingsManager.BeginSettings<UserControl>(this)
                .SetSelectorClass<UserControl>(0, 0, "tabLabel")
                .SetItemBorderColorAndThickness<UserControl>(Brushes.Gray, new Thickness(3,3,3,3))
                .EndSettings();
        }

        public void LoadUserControl()
        {
            #region Tab3_Elements

            #region StackPanelWindow
            var sp = new StackPanel();
            // NaN width and height leave the panel to size itself to its content, which is the
            // tree plus three 120-pixel buttons.
            sp.Initialize(double.NaN, double.NaN, ContainerType.HorizontalPanel, Orientation.Horizontal);
            sp.Margin = new Thickness(0, 0, 0, 0);
            SettingsManager.BeginSettings(sp)
                .SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(0, 0, 0, 0))
                .EndSettings();
            #endregion

            #region trv

            #region Initialize based on ContainerType
            TreeView trv = null;
            trv = new TreeView();
            trv.Name = "myTreeView";
            // Both keys are created before any items exist so the two grandchild nodes added at
            // the end have known IDs.
            string strID1 = Guid.NewGuid().ToString();
            string strID2 = Guid.NewGuid().ToString();
            // The tree is fixed at 475 by 815 pixels, and the Margin below adds 30 pixels on the
            // left and 15 on the right inside the panel.
            trv.Initialize(475, 815, ContainerType.VerticalPanel, 7, 3);
            trv.SetBackgroundColor(Brushes.WhiteSmoke);
            trv.Margin = new Thickness(30, 0, 15, 0);
            #endregion
            #endregion

            #region Composite Grid Dimensions
            // Every tree item is a 3-row by 2-column grid with star row heights 0.37, 0.5 and 0.5.
            // The first row therefore gets 0.37/1.37, about 27% of the item height, and each other
            // row about 36%.
            trv.SetCompositeGridDimensionsWithRowHt(3, 2,
                             0.37, GridUnitType.Star,
                             0.5, GridUnitType.Star,
                             0.5, GridUnitType.Star);
            #endregion

            trv.SetTreeViewItemBackgroundColor(Brushes.WhiteSmoke);
            trv.SetTreeViewItemForegroundColor(Brushes.Black);
            trv.SetArrowColors("WhiteSmoke", "Silver", "Black", "Blue", "Silver", "Black",
                20, 23, "LightBlue", "Black", "Khaki", "Black");

            #region Set font, color and borders for text container
            // This chain applies per-cell styling by row and column: row 0 gets Verdana 14 bold
            // dark blue text, and rows 0 to 2 get left padding 3. Row 2 also gets bottom padding
            // and a TextBlock margin of 2. The chain hooks trv_SelectedItemChanged and colours
            // both scroll bars. The last argument of each scroll button call is path markup for
            // its arrow triangle: up, down, right and left in turn.
            SettingsManager.BeginSettings(trv)
                .CreateFontStyleKey<TreeView>("mainFont", "Segoe UI", 27, FontWeights.Bold, FontStyles.Normal)
                .CreateColorStyleKey<TreeView>("mainColor", Brushes.DarkBlue)
                .SetItemBorderSettingsFull<TreeView>(375, 57, Brushes.Silver, new Thickness(2, 2, 2, 2), new CornerRadius(4), new Thickness(3, 3, 3, 3))
                .SetFont<TreeView>(0, 0, "Verdana", 14, FontWeights.Bold, FontStyles.Normal, null)
                .SetTextColor<TreeView>(0, 0, Brushes.DarkBlue)
                .SetTextPadding<TreeView>(0, 0, new Thickness(3, 0, 1, 0))
                .SetTextPadding<TreeView>(1, 0, new Thickness(3, 0, 1, 0))
                .SetTextPadding<TreeView>(2, 0, new Thickness(3, 0, 1, 2))
                .Set<TextBlock, TreeView>(2, 0, "Margin", new Thickness(0, 0, 0, 2))
                .SubscribeEventOnParent<TreeView, RoutedPropertyChangedEventArgs<object>>("SelectedItemChanged", trv_SelectedItemChanged)
            #endregion

            #region ScrollBar & SelectorScrollBar
                .SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                .SetVerticalScrollUpButtonColors("White", "Orange", "White", "#0088FF", "#DDDDDD", "0", "Gray", new Thickness(1), "Black",
                                        "Orange", "M 0 4 L 7 4 L 3.5 0 Z")
                .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                .SetVerticalScrollDownButtonColors("White", "Orange", "#DDDDDD", "#0088FF", "White", "0", "Gray", new Thickness(1), "Black",
                                        "Orange", "M 0 0 L 3.5 4 L 7 0 Z")
                .SetVerticalScrollThumbColors("#0088FF", "#0088FF", "Gray", "#DDDDDD", "1", "1")
            #endregion

            #region Horizontal ScrollBars & SelectorScrollBar
                .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                .SetHorizontalScrollRightButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE", new Thickness(1), "Black",
                                        "Orange", "M 0 0 L 4 4 L 0 8 Z")
                .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                .SetHorizontalScrollLeftButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE", new Thickness(1), "Black",
                                        "Orange", "M 4 0 L 4 8 L 0 4 Z")
                .SetHorizontalScrollThumbColors("#0088FF", "#0088FF", "Gray", "#DDDDDD", "1", "1")
            #endregion

                .SetScrollViewerCornerRectangleColor(Brushes.White)
                .EndSettings();

            #region Data
            // Runs populateTravelEntities 100 times, so the list holds Travels with Counter values
            // 0 to 99 in order.
            int itrv = 0;
            List<Travel> listOfTravelItems = new List<Travel>();
            Enumerable.Range(0, 100).ToList().ForEach(x =>
                itrv = populateTravelEntities(listOfTravelItems, itrv, x)
            ); // populate list of travel items
            #endregion

            // Receives the Border of the child node under the Counter 0 parent, so the two extra
            // items below can be nested beneath it.
            Border firstChild = null;

            #region Populate TreeView with items in list
            // Each Travel adds a top-level node (TreeViewArgs(null)) and then a child node whose
            // TreeViewArgs carries the parent's ID. The parent must be added first so that key
            // exists.
            listOfTravelItems.ForEach(trav =>
            {
                // Only the first Travel gets the plain "Flight:" and "Hotel:" labels, and only its
                // child is kept in firstChild. Cell 0,0 of every parent holds the counter as text,
                // which the sort buttons read.
                if (trav.Counter == 0)
                {
                    trv.BeginComposite(trav.ID)
                        .AddText(0, 0, trav.Counter + "")
                        .AddText(1, 0, "Flight: " + trav.Flight)
                        .AddText(1, 1, "Hotel: " + trav.Hotel)
                        .AddText(2, 0, "Attraction: " + trav.Attraction)
                        .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                    .EndComposite(new TreeViewArgs(null));

                    // EndComposite returns the child's Border, and the grandchildren later recover
                    // this node's key from it with CommonExt.GetKey.
                    firstChild = trv.BeginComposite(trav.ParkingGarages[0].ID)
                        .AddText(0, 0, "Color: " + trav.ParkingGarages[0].Color)
                        .AddText(1, 0, "Description: " + trav.ParkingGarages[0].Description)
                        .AddText(2, 0, " ")
                        .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                        .EndComposite(new TreeViewArgs(trav.ID));
                } else {
                    // All other parents show generic row and column labels so the grid layout of
                    // each cell is visible.
                    trv.BeginComposite(trav.ID)
                        .AddText(0, 0, trav.Counter + "")
                        .AddText(1, 0, "Row 1 Col 0: " + trav.Flight)
                        .AddText(1, 1, "Row 1 Col 1: " + trav.Hotel)
                        .AddText(2, 0, "Row 2 Col 0:  " + trav.Attraction)            
                        .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                    .EndComposite(new TreeViewArgs(null));

                    // the child item is added beneath its parent by passing the parent's key
                    trv.BeginComposite(trav.ParkingGarages[0].ID)
                        .AddText(0, 0, "2nd Item: " + trav.ParkingGarages[0].Color)
                        .AddText(1, 0, "Row 1 Col 0: " + trav.ParkingGarages[0].Description)
                        .AddText(2, 0, " ")
                        .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                        .EndComposite(new TreeViewArgs(trav.ID));
                }
            });
            #endregion

            // GetKey(firstChild) yields the first garage's ID, so "yacht" and "sailboat" become
            // grandchildren of the Counter 0 parent, each filling only cell 1,0.
            trv.BeginComposite(strID1)
                .AddText(1, 0, "3rd Item: yacht")
                .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                .EndComposite(new TreeViewArgs(CommonExt.GetKey(firstChild)));

            trv.BeginComposite(strID2)
                .AddText(1, 0, "3rd Item: sailboat")
                .SetMouseOverColorOnContainer<Grid, TreeView>(Brushes.Aquamarine)
                .EndComposite(new TreeViewArgs(CommonExt.GetKey(firstChild)));
            #endregion

            #region Tab1_Elements

            #region CompositeStackPanelContainingTreeViewEtc

            #region Sorting

            // The tree goes in column 1 and the three 120 by 120 sort buttons in columns 2 to 4 of
            // one horizontal composite.
            sp.BeginComposite()
                .AddExisting(0, 1, trv)
                .AddFlatButton(0, 2, 120d, 120d, "Sort Parent\n Nodes Desc", Brushes.GhostWhite,
                        new Thickness(2), Brushes.MediumAquamarine, new CornerRadius(3), new Thickness(2), new Thickness(3), Brushes.LightBlue
                        , (o, ev) =>
                        {
                            // Raising the flag before the sort keeps the selection handlers from
                            // showing a message box for every selection change the reordering
                            // causes.
                            temporarilyDisableSelectionChanged = true;
                            // The counters in cell 0,0 are whole numbers, so Integer with descending
                            // order puts 99 first and 0 last.
                            TreeViewSort treeViewSortOnReturned = new TreeViewSort(CommonExt.SortDataType.Integer);
                            trv.SortByText(treeViewSortOnReturned, 0, 0,
                                        CommonExt.SortOrder.Desc, CommonExt.SortControlType.TextBlock);
                            temporarilyDisableSelectionChanged = false;
                        })
                .AddFlatButton(0, 3, 120d, 120d, "Sort Parent\n Nodes Asc\n As Text", Brushes.GhostWhite,
                        new Thickness(2), Brushes.MediumAquamarine, new CornerRadius(3), new Thickness(2), new Thickness(3), Brushes.LightBlue
                        , (o, ev) =>
                        {
                            // Each button builds its own TreeViewSort and sorts on cell 0,0 of
                            // TextBlock content; only the data type and the order differ.
                            temporarilyDisableSelectionChanged = true;
                            // Sorting as text compares strings, so for ascending order "10" comes
                            // before "2". The Integer buttons sort the same counters numerically.
                            TreeViewSort treeViewSortOnReturned = new TreeViewSort(CommonExt.SortDataType.String);
                            trv.SortByText(treeViewSortOnReturned, 0, 0
                                        , CommonExt.SortOrder.Asc, CommonExt.SortControlType.TextBlock);
                            temporarilyDisableSelectionChanged = false;
                        })
                .AddFlatButton(0, 4, 120d, 120d, "Sort Parent\n Nodes Asc\n As Int", Brushes.GhostWhite,
                new Thickness(2), Brushes.MediumAquamarine, new CornerRadius(3), new Thickness(2), new Thickness(3), Brushes.LightBlue
                , (o, ev) =>
                {
                    // Numeric ascending order restores the original sequence 0, 1, 2 … 99, which
                    // undoes either of the other two sorts.
                    temporarilyDisableSelectionChanged = true;
                    TreeViewSort treeViewSortOnReturned = new TreeViewSort(CommonExt.SortDataType.Integer);
                    trv.SortByText(treeViewSortOnReturned, 0, 0
                                , CommonExt.SortOrder.Asc, CommonExt.SortControlType.TextBlock);
                    // The flag is lowered only after SortByText returns, so later user selections
                    // show their message boxes again.
                    temporarilyDisableSelectionChanged = false;
                })
                .EndComposite<StackPanel, StackPanelArgs>(null);

            #endregion

            // Add composite stackpanel to the window
            this.BeginComposite<UserControl>(_userCtlGuid)
                .AddLabel(0, 0, "Tab Item 4 -  Tree View Example", Brushes.Turquoise)
                .AddExisting(0, 1, sp)
                .EndComposite<UserControl, UserControlArgs>(null);
            #endregion
            #endregion
        }
        #endregion
    }
}
