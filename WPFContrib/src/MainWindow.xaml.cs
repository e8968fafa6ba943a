/*
 * Builds the main window's whole interface in code when it is constructed: a record list box, a
 * panel of squares that reload that list, a toggle button, and a paged data grid, all placed in
 * cells of one grid that sits inside an adorner decorator on a full-window canvas. Each data view
 * is filled through DataAccess.LoadData with the shared sql_parms, and its callback receives one
 * DataRow at a time. The canvas and the grid are also stored in the application properties, and
 * ResizeCorrectly reads them back from there to stretch both to the window's screen rectangle.
 * Resizing runs on every size change, once at the end of the constructor, and again after the
 * first render, when the window handle exists.
 */
namespace WPFContrib
{
    using FasterWPF;
    using System;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The sql_parms.
        /// </summary>
        private SQLParms sql_parms = null;
        
        /// <summary>
        /// The canvas to draw in.
        /// </summary>
        private Canvas cnvs = null;

        /// <summary>
        /// Adorner Decorator to start controls off of.
        /// </summary>
        private AdornerDecorator ad = null;

        /// <summary>
        /// Main Grid to draw in. Occupies the user area of the canvas. 
        /// Local coordinate system for everything but base canvas and adorndecorator.
        /// </summary>
        private Grid mainGrid = null;

        /// <summary>
        /// Represents the rectangle of a window.  Used to determine the size of the screen. 
        /// </summary>
        public struct RECT
        {
            /// <summary>
            /// The left coordinate area.
            /// </summary>
            public int Left;     
            
            /// <summary>
            /// The top coordinate area.
            /// </summary>
            public int Top;

            /// <summary>
            /// The right coordinate area.
            /// </summary>
            public int Right;        
            
            /// <summary>
            /// The bottom coordinate area.
            /// </summary>
            public int Bottom;      
        }

        /// <summary>
        /// Gets the size of the window.
        /// </summary>
        /// <param name="hWnd">Window handle.</param>
        /// <param name="lpRect">The returned size of the window.</param>
        /// <returns>Size of window or error.</returns>
        [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            // Runs first so the markup part of the window is loaded before any control is built in
            // code.
            this.InitializeComponent();

            // This one SQLParms instance is shared by every load below and by the click handler,
            // which clears its DS before each reload.
            sql_parms = new SQLParms();

            DataAccess.SetConnection(sql_parms);
            // cnt is later used to size the paging control; it stays 0 only if no count is taken.
            long cnt = 0;

            // sql_parms was assigned just above, so in the code shown this check always passes.
            if (sql_parms != null)
            {
                cnt = DataAccess.Count(sql_parms);
            }

            ListBox lbx = new ListBox();
            // The list box starts at 497 by 300.
            lbx.Initialize(497, 300, ContainerType.ContentControlPanel);
            lbx.Background = Brushes.AliceBlue;
            // Loads 198 rows from offset 0, with both values passed as strings; each row becomes
            // one list item showing column 0 after "ID: " and column 4 as a second text.
            DataAccess.LoadData(sql_parms, "0", 198.ToString(), dr => { lbx.BeginComposite().AddText<ListBox>(0, 0, "ID: " + dr[0].ToString()).AddText<ListBox>(0, 4, "  " + dr[4].ToString()).EndComposite<ListBox, ListBoxArgs>(null); });

            cnvs = new Canvas();
            ad = new AdornerDecorator();
            mainGrid = new Grid();

            // The window gets a silver border 2 wide, with NaN passed for both sizes.
            this.Initialize();
            this.BeginSettings<Window>().SetItemBorderSettings(Double.NaN, Double.NaN, Brushes.Silver, new Thickness(2)).EndSettings();
            cnvs.Initialize();
            cnvs.Background = Brushes.WhiteSmoke;

            // The canvas becomes the window's composite content, and the key "Canvas" stores it so
            // ResizeCorrectly can find it without a field.
            this.BeginComposite<Window>().AddExisting<Canvas, Window>(0, 0, cnvs).EndComposite<Window, WindowArgs>(null);
            System.Windows.Application.Current.Properties["Canvas"] = cnvs;
            ad.Initialize(Double.NaN, Double.NaN);
            // mainGrid goes inside the adorner decorator, and on the next steps the decorator is
            // placed on the canvas at 0,0 under a fresh GUID key, so the grid starts at the canvas
            // origin.
            ad.BeginComposite().AddExisting<Grid, AdornerDecorator>(0, 0, mainGrid).EndComposite<AdornerDecorator, AdornerDecoratorArgs>(null);

            string midGridDecoratorKey = Guid.NewGuid().ToString();
            cnvs.BeginComposite(midGridDecoratorKey).AddExisting<AdornerDecorator, Canvas>(0, 0, ad).EndComposite<Canvas, CanvasArgs>(new CanvasArgs(0, 0, 1));

            // The 500 by 500 starting size is replaced by the window size whenever ResizeCorrectly
            // finds a usable rectangle.
            mainGrid.Initialize(500, 500, 23, ContainerType.Canvas, 4, 3, 1.0, GridUnitType.Star, 1.0, GridUnitType.Star, 100, GridUnitType.Pixel);
            mainGrid.ShowGridLines = true;
            // The grid stays hidden until the end of the constructor, after the first resize
            // attempt.
            mainGrid.Visibility = Visibility.Hidden;
            // Stored under "MainGrid" for the same lookup in ResizeCorrectly as the canvas.
            System.Windows.Application.Current.Properties["MainGrid"] = mainGrid;

            var brush = BrushExt.CreateSolidColorBrushFromString("Green");
            // The label at cell 0,0 gets 20 point bold Segoe UI and centred alignment; this is the
            // title label added next.
            mainGrid.BeginSettings().SetItemBorderSettings(Double.NaN, Double.NaN, Brushes.Silver, new Thickness(2))
                .SetFontOnLabel(0, 0, "Segoe UI", 20, FontWeights.Bold, System.Windows.FontStyles.Normal)
                .Set<TextBox, Grid>("HorizontalAlignment", System.Windows.HorizontalAlignment.Stretch)
                .Set<DatePicker, Grid>("HorizontalAlignment", System.Windows.HorizontalAlignment.Stretch)
                .Set<System.Windows.Shapes.Rectangle, Grid>("Height", 50d)
                .Set<Label, Grid>("Padding", new Thickness(5, 25, 5, 5))
                .SetHorizontalAlignmentForLabel(0, 0, System.Windows.HorizontalAlignment.Center)
                .EndSettings();
                
            // Kept in helloWorldLabel so that the toggle button's click handler can collapse it
            // and show it again.
            Border helloWorldLabel = mainGrid.BeginComposite().AddLabel<Grid>(0, 0, "WPF Composites Contrib", brush, System.Windows.Media.Brushes.White)
                .EndComposite<Grid, GridArgs>(new GridArgs(0, 1));

            // The record list box is placed in the grid with GridArgs(2, 1).
            mainGrid.BeginComposite().AddExisting<ListBox, Grid>(1, 1, lbx).EndComposite<Grid, GridArgs>(new GridArgs(2, 1));

            // Null here but captured by both handlers below; they read it only when invoked, and
            // it is assigned the label composite before the constructor ends.
            Border bdr1 = null;

            // The navigator supplies offset, increment and name as strings; offset and increment
            // become the start and row count of the reload.
            var onClick = new Action<object, System.Windows.Input.MouseButtonEventArgs, string, string, string>((o, me, offset, increment, name) =>
            {
                // Clearing DS first keeps rows from the previous load from mixing with the new
                // ones.
                this.sql_parms.DS.Clear();
                // Old list items are removed so the list shows only the rows of the new load.
                lbx.RemoveAll();
                DataAccess.LoadData(sql_parms, offset, increment, (DataRow dr) => { lbx.BeginComposite().AddText<ListBox>(0, 0, "ID: " + dr[0].ToString()).AddText<ListBox>(0, 4, "  " + dr[4].ToString()).EndComposite<ListBox, ListBoxArgs>(null); });
                // The label is the child at 0,0 of bdr1's StackPanel; offset "500" and name "Block
                // 3" would show "ID: 500 Block 3".
                var l = bdr1.GetChildFromComposite<Label, StackPanel>(0, 0);
                l.Content = "ID: " + offset + " " + name;
            });

            SquaresNavigator sn = new SquaresNavigator();

            // Runs when a mouse-related dependency property of a square changes.
            var onMouseState = new Action<object, DependencyPropertyChangedEventArgs, string, string, string>((o, me, offset, increment, name) =>
            {
                if (o is Border b)
                {
                    // The label is updated only while the border itself is directly under the
                    // pointer, so moving off a square leaves the last text in place.
                    if (b.IsMouseDirectlyOver)
                    {
                        var l = bdr1.GetChildFromComposite<Label, StackPanel>(0, 0);
                        l.Content = "ID: " + offset + " " + name;
                    }
                }
            });

            // A transparent, vertical 610 by 190 panel holds the squares and, below them, the
            // status label.
            StackPanel squareForBothMainGrid = new StackPanel { Background = Brushes.Transparent };
            squareForBothMainGrid.Initialize(610, 190, ContainerType.Canvas, System.Windows.Controls.Orientation.Vertical);
            // Each label in this panel is 35 high and 595 wide with a black border 1 wide.
            squareForBothMainGrid.BeginSettings()
                    .Set<Label, StackPanel>("Height", 35d)
                    .Set<Label, StackPanel>("Width", 595d)
                    .SetItemBorderSettings(Double.NaN, Double.NaN, Brushes.Black, new Thickness(1, 1, 1, 1))
                    .EndSettings();

            // AddSquares receives sql_parms and both handlers; its result is used as a Canvas.
            Canvas squareContainerForButtons = sn.AddSquares(sql_parms, Brushes.White, Brushes.Silver, onClick, onMouseState) as Canvas;
            squareContainerForButtons.Background = Brushes.Transparent;
            squareForBothMainGrid.BeginComposite().AddExisting<Canvas, StackPanel>(0, 0, squareContainerForButtons).EndComposite<StackPanel, StackPanelArgs>(new StackPanelArgs(System.Windows.Controls.Orientation.Vertical));
            
            // Added after the squares so it sits below them in the vertical stack; the text starts
            // as "ID: 0 Start".
            bdr1 = squareForBothMainGrid.BeginComposite().AddLabel<StackPanel>(0, 0, "ID: " + 0 + " " + "Start", Brushes.White)
                  .EndComposite<StackPanel, StackPanelArgs>(new StackPanelArgs(System.Windows.Controls.Orientation.Vertical));

            // Put this last so the buttons don't get covered up by its neighbors.
            mainGrid.BeginComposite().AddExisting<StackPanel, Grid>(1, 1, squareForBothMainGrid).EndComposite<Grid, GridArgs>(new GridArgs(2, 2));

            // A rotation of 0 and a scale of 1 leave the icon unchanged; the render origin of
            // 0.5,0.5 set below centres both transforms on the icon.
            TransformGroup transGrp = new TransformGroup();
            transGrp.Children.Add(new RotateTransform { Angle = 0 });
            transGrp.Children.Add(new ScaleTransform { ScaleX = 1, ScaleY = 1 });
            // The icon is 26 by 26, stretched uniformly, with a white fill.
            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path      // Data is the SVG file contents
                                            {
                                                    Data = Geometry.Parse("M5.2010002,14.812L5.2010002,43.573997 56.098,43.573997 56.098,14.812z M29.868601,3.8869994C28.026201,3.8869996 26.534,5.3791947 26.534,7.2190399 26.534,9.0588851 28.026201,10.553 29.868601,10.553 31.7085,10.553 33.202,9.0588851 33.202,7.2190399 33.202,5.3791947 31.7085,3.8869996 29.868601,3.8869994z M19.200649,3.8869994C17.359457,3.8869996 15.867001,5.3791947 15.867001,7.2190399 15.867001,9.0588851 17.359457,10.553 19.200649,10.553 21.042044,10.553 22.536999,9.0588851 22.536999,7.2190399 22.536999,5.3791947 21.042044,3.8869996 19.200649,3.8869994z M8.5339746,3.8869994C6.6931,3.8869996 5.2010002,5.3791947 5.2010002,7.2190399 5.2010002,9.0588851 6.6931,10.553 8.5339746,10.553 10.37495,10.553 11.867,9.0588851 11.867,7.2190399 11.867,5.3791947 10.37495,3.8869996 8.5339746,3.8869994z M0,0L63.999001,0 63.999001,48.792999 0,48.792999z"),
                                                    Stretch = Stretch.Uniform,
                                                    Fill = BrushExt.CreateSolidColorBrushFromString("#FFFFFFFF"),
                                                    Width = 26,
                                                    Height = 26,
                                                    Margin = new Thickness(0),
                                                    RenderTransformOrigin = new Point(0.5, 0.5),
                                                    RenderTransform = transGrp
                                            };
            
            // Wraps the icon in a 48 by 48 green grid captioned "Toggle Label", with a hover
            // callback and a click handler.
            var tmpGrd = FlatDesignStyle.CreateGridContainerForPath(48, 48, BrushExt.CreateSolidColorBrushFromString("Green"), path,
                actionCheckMouseState: new Action<object, System.Windows.DependencyPropertyChangedEventArgs>((sender, e) =>
                {
                    // Both label and path.
                    Grid theGrid = null;
                    System.Windows.Shapes.Path thePath = null;
                    // Get reference of the grid object.
                    if (sender is Grid)
                    {
                        theGrid = sender as Grid;
                        // A grid sender is taken to hold the path as its first child.
                        thePath = theGrid.Children[0] as System.Windows.Shapes.Path;
                    }
                    else
                    {
                       // Otherwise the sender is the path and its parent is the grid, so either
                       // sender gives both elements.
                       thePath = sender as System.Windows.Shapes.Path;
                       theGrid = (thePath.Parent as Grid);
                    }

                    // Hovering either the grid or the icon highlights both: the background becomes
                    // WhiteSmoke and the icon silver.
                    if (theGrid.IsMouseDirectlyOver || thePath.IsMouseDirectlyOver)
                    {
                        theGrid.Background = Brushes.WhiteSmoke;
                        thePath.Fill = Brushes.Silver;
                    }
                    else
                    {
                        // These are the same green and white the button was created with.
                        theGrid.Background = BrushExt.CreateSolidColorBrushFromString("Green");
                        thePath.Fill = BrushExt.CreateSolidColorBrushFromString("#FFFFFFFF");
                    }
                }),
                eventHandler: new Action<object, System.Windows.Input.MouseButtonEventArgs>((o, ev) =>
                {
                    // Collapsed, not Hidden, so the label gives up its layout space; any state
                    // other than Visible, such as Hidden, switches back to Visible.
                    if (helloWorldLabel.Visibility == Visibility.Visible)
                    {
                        helloWorldLabel.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        helloWorldLabel.Visibility = System.Windows.Visibility.Visible;
                    }
                }),
                text: "Toggle Label");
            // The button composite is kept in border to look up its container later.
            var border = mainGrid.BeginComposite().AddExisting<Grid, Grid>(0, 0, tmpGrd).EndComposite<Grid, GridArgs>(new GridArgs(0, 0));

            // counter2 numbers the records during the initial load below and becomes each record's
            // row index in DataGridArgs.
            int counter2 = 0;

            // paddingLeft 23 matches the left margin given to the title label further down.
            PagingSample pgs = new PagingSample(paddingRight: 0, paddingLeft: 23, pagingTitle: "Paging Control - 250 Records Per Page (Page Recycled)");
            // The page count comes from cnt with 250 records per page, and the whole control is
            // 580 by 30.
            StackPanel stp = pgs.BuildPagingControl(580, 30,  // Size of the whole thing
                    pagingSizer: pgs.DivideTotalRecordsAlwaysRoundingUp(cnt, 250), recordCountPerPage: 250,
                    actionDataRecycled: (mainDataGrid, fromNum, toNum) => // Page Recycled a.k.a. Double Buffered
                        {
                            var item = mainDataGrid;
                            int counter = 0;
                            // Loads toNum - fromNum rows starting at fromNum; fromNum 250 and
                            // toNum 500 give offset "250" and count "250".
                            DataAccess.LoadData(sql_parms, fromNum.ToString(), (toNum - fromNum).ToString(), (DataRow dr) => {
                                string name = dr[4].ToString();
                                // Names longer than 50 characters are cut; a 60-character name
                                // becomes its first 50 characters plus "...", 53 in all.
                                if(name.Length > 50)
                                {
                                    name = name.Substring(0, 50) + "...";
                                }

                                // Change the text of the already existing items to the new data.
                                string guid = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(counter) as Border).GetKey();
                                // Each record fills two consecutive composites: the nth value of
                                // the lookup dictionary is taken as the nth display row, and
                                // ElementAt throws if the page has more records than the initial
                                // load built rows for.
                                item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 0, txtBlck => txtBlck.SetText(dr[0].ToString()));
                                item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 1, txtBlck => txtBlck.SetText(dr[1].ToString()));
                                item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 2, txtBlck => txtBlck.SetText(name));
                                counter = counter + 1;

                                // The second composite of the pair shows columns 8 and 9, then
                                // columns 10, 11 and 12 joined by spaces.
                                string guid2 = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(counter) as Border).GetKey();
                                item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 0, txtBlck => txtBlck.SetText(dr[8].ToString()));
                                item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 1, txtBlck => txtBlck.SetText(dr[9].ToString()));
                                item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 2, txtBlck => txtBlck.SetText(dr[10].ToString() + " " + dr[11].ToString() + " " + dr[12].ToString()));
                                counter = counter + 1;
                            });

                            // Example: a 250-record page that returns only 100 rows leaves counter
                            // at 200, so rows 200 to 499 are blanked below.
                            if (counter != (toNum - fromNum) * 2)
                            {
                                // Clear the items that got no new data.
                                for (int index = counter; index < (toNum - fromNum) * 2; index++)
                                {
                                    // The count is read each pass, and both checks keep ElementAt
                                    // inside the existing composites.
                                    int itemCount = item.GetCompositeLookupDictionary().Values.Count;
                                    if (index < itemCount)
                                    {
                                        string key = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(index) as Border).GetKey();
                                        item.UpdateByKey<TextBlock, DataGrid>(key, 0, 0, txtBlck => txtBlck.SetText(string.Empty));
                                        item.UpdateByKey<TextBlock, DataGrid>(key, 0, 1, txtBlck => txtBlck.SetText(string.Empty));
                                        item.UpdateByKey<TextBlock, DataGrid>(key, 0, 2, txtBlck => txtBlck.SetText(string.Empty));
                                    }

                                    // index grows here and again in the loop header, so each pass
                                    // blanks one pair; counter is always even, so pairs stay
                                    // aligned.
                                    index = index + 1;
                                    if (index < itemCount)
                                    {
                                        string key2 = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(index) as Border).GetKey();
                                        item.UpdateByKey<TextBlock, DataGrid>(key2, 0, 0, txtBlck => txtBlck.SetText(string.Empty));
                                        item.UpdateByKey<TextBlock, DataGrid>(key2, 0, 1, txtBlck => txtBlck.SetText(string.Empty));
                                        item.UpdateByKey<TextBlock, DataGrid>(key2, 0, 2, txtBlck => txtBlck.SetText(string.Empty));
                                    }
                                }
                            }
                        }, 
                    actionDataUnloaded: (mainDataGrid, fromNum, toNum) => // Data Unloaded and Recycled Again
                    {
                        // The same two-composite mapping as in the recycled handler.
                        var item = mainDataGrid; 
                        int counter = 0;
                        // Unlike the recycled handler, this one blanks no leftover rows: PagingSample
                        // hands it only full pages, as the last page, which may be short, goes to
                        // the recycled handler.
                        DataAccess.LoadData(sql_parms, fromNum.ToString(), (toNum - fromNum).ToString(), (DataRow dr) => {                       
                            string name = dr[4].ToString();
                            if (name.Length > 50)
                            {
                                name = name.Substring(0, 50) + "...";
                            }

                            // loop thru already existing items and then just change the text of those items to the new data.
                            string guid = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(counter) as Border).GetKey();
                            item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 0, txtBlck => txtBlck.SetText(dr[0].ToString()));
                            item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 1, txtBlck => txtBlck.SetText(dr[1].ToString()));
                            item.UpdateByKey<TextBlock, DataGrid>(guid, 0, 2, txtBlck => txtBlck.SetText(name));
                            counter = counter + 1;

                            // The odd-numbered composite of each pair gets the second group of
                            // columns.
                            string guid2 = (item.GetCompositeLookupDictionary().Values.ElementAt<object>(counter) as Border).GetKey();
                            item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 0, txtBlck => txtBlck.SetText(dr[8].ToString()));
                            item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 1, txtBlck => txtBlck.SetText(dr[9].ToString()));
                            item.UpdateByKey<TextBlock, DataGrid>(guid2, 0, 2, txtBlck => txtBlck.SetText(dr[10].ToString() + " " + dr[11].ToString() + " " + dr[12].ToString()));
                            counter = counter + 1;
                        });
                    });

            // Places the paging control stp together with the data grid in a 557 by 703 panel.
            StackPanel sth = pgs.BuildDataGridInStackPanel(557, 703, stp);            
                
            // Set span so it takes up more space - will go out of bounds in the window if not spanned.
            var border1 = mainGrid.BeginComposite().AddExisting<StackPanel, Grid>(0, 0, sth).EndComposite<Grid, GridArgs>(new GridArgs(1, 0));
            // Spans rows 0 to 2 from GridArgs(1, 0).
            Grid.SetRowSpan(border1, 3);

            // The left margin of 23 matches the paddingLeft passed above; 15 at the bottom
            // separates the title from what follows.
            pgs.TitleLabel.Margin = new Thickness(23, 0, 0, 15);
            
            // Builds the composites that both page handlers later reuse: two per record, 500 in
            // all for the first 250 records.
            DataAccess.LoadData(sql_parms, 0.ToString(), 250.ToString(), dr => {
                
                var item = pgs.MainDataGrid; // item
                // A fresh GUID per record; the keys id + "1" and id + "2" stay distinct but share
                // the id given to DataGridArgs.
                string id = Guid.NewGuid().ToString();
                string name = dr[4].ToString();
                if (name.Length > 50)
                {
                    name = name.Substring(0, 50) + "...";
                }

                // Both composites of a record turn green on mouse over and pass the same counter2
                // with 0 and 1 as the last index.
                item.BeginComposite(id + "1")
                    .AddText<DataGrid>(0, 0, dr[0].ToString())
                    .AddText<DataGrid>(0, 1, dr[1].ToString())
                    .AddText<DataGrid>(0, 2, name)
                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Green)
                    .EndComposite<DataGrid, DataGridArgs>(new DataGridArgs(id, counter2, 0, pgs.ColumnHeaderList));
                item.BeginComposite(id + "2")
                    .AddText<DataGrid>(0, 0, dr[8].ToString())
                    .AddText<DataGrid>(0, 1, dr[9].ToString())
                    .AddText<DataGrid>(0, 2, dr[10].ToString() + " " + dr[11].ToString() + " " + dr[12].ToString())
                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Green)
                    .EndComposite<DataGrid, DataGridArgs>(new DataGridArgs(id, counter2, 1, pgs.ColumnHeaderList));
                // Advances once per record, not per composite.
                counter2 = counter2 + 1;
            }
            );

            // Gets the Canvas container of the toggle button's composite and colours it light
            // gray.
            Canvas contentTest1 = mainGrid.GetContainerFromComposite<Canvas, Grid>(border);
            contentTest1.Background = Brushes.LightGray;

            // The resize action is stored in the application properties so that code reading them
            // can run ResizeCorrectly.
            System.Windows.Application.Current.Properties["ResizeCorrectly"] = (System.Action<object, RoutedEventArgs>)((o, ev) =>
            {
                this.ResizeCorrectly();
            });

            // AddHandler accepts a RoutedEventHandler for any routed event, so the size details in
            // the event args are simply not used.
            this.AddHandler
                (
                    System.Windows.FrameworkElement.SizeChangedEvent,
                    (System.Windows.RoutedEventHandler)((s, args) =>
                    {
                        this.ResizeCorrectly();
                    })
                );

            // Maximizing raises SizeChanged, which resizes through the handler above; the direct
            // call below changes nothing while the window has no handle yet.
            this.WindowState = System.Windows.WindowState.Maximized;

            this.ResizeCorrectly();
            // Shown only now, after the resize attempts, so the grid is never seen at its 500 by
            // 500 starting size once the window is sized.
            mainGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Overrides the OnContentRendered
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // By the first render the window has a handle, so this call reads a real rectangle.
            this.ResizeCorrectly();
        }

        /// <summary>
        /// Resizes the window.
        /// </summary>
        private void ResizeCorrectly()
        {
            // Filled by GetWindowRect in screen pixels; its return value is not checked.
            RECT windowRect;
            // The size is read from this window; before it has a handle the call fails, the
            // rectangle stays all zero and the width check below skips the resize.
            GetWindowRect(new System.Windows.Interop.WindowInteropHelper(this).Handle, out windowRect);

            // A rectangle from 0,0 to 1930,1040 gives a height of 1040 and a width of 1930 - 10 =
            // 1920.
            double height = Math.Abs((windowRect.Top - windowRect.Bottom));
            // Remove the drop shadow from all windows. Fills the whole screen.
            double width = Math.Abs((windowRect.Left - windowRect.Right)) - 10;

            // Set main canvas width and height equal to window width and height.
            if (width > 0)
            {
                // A missing key returns null from the properties, so this check skips an element
                // that was never stored.
                if (((FrameworkElement)System.Windows.Application.Current.Properties["Canvas"]) != null)
                {
                    ((FrameworkElement)System.Windows.Application.Current.Properties["Canvas"]).Height = height;
                    ((FrameworkElement)System.Windows.Application.Current.Properties["Canvas"]).Width = width;
                }

                // Set main grid width and height equal to window width and height.
                if (((FrameworkElement)System.Windows.Application.Current.Properties["MainGrid"]) != null)
                {
                    ((FrameworkElement)System.Windows.Application.Current.Properties["MainGrid"]).Height = height;
                    ((FrameworkElement)System.Windows.Application.Current.Properties["MainGrid"]).Width = width;
                }
            }
        }
    }
}
