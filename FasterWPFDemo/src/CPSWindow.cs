/*
 * Builds and lays out the main window of a FasterWPF demo and later resizes its parts to match the
 * window. The constructor creates a fresh GUID string for every key field, registers shared
 * controls in Application.Current.Properties, and builds the menu, dialog and a main grid holding
 * the menu and a tab control. It then fills the tab control with ten tab items and stores actions
 * that re-create the first three. ResizeCorrectly finds the same elements again through those
 * property names, the global store and the GUID keys, and scales them to the window size. The keys
 * must be assigned before the tabs are created, because both steps must use the same strings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using FasterWPF;
using FasterWPF.Selectors;
using FasterWPF.Observables;
using System.Reactive.Subjects;
using System.Reactive;
using System.Reactive.Linq;

namespace FasterWPFDemo
{
    /// <summary>
    /// A CPSBaseWindow whose key fields are shared by the constructor and ResizeCorrectly.
    /// Composites built with a key in the constructor are looked up by that same key when resizing.
    /// </summary>
    public class CPSWindow : CPSBaseWindow
    {
        //Guids    

        private string cnvsguid0;
        /// <summary>
        /// cnvsguid1 to cnvsguid3 go to MenuBarService.CreateMenuBarItems. cnvsguid0 goes to the
        /// dialog setup and is also published as "CanvasGuid0".
        /// </summary>
        private string cnvsguid1;
        private string cnvsguid2;
        private string cnvsguid3;

        private string dockguid3;
        private string dockguid4;
        private string dockguid5;

        /// <summary>
        /// Each tab item receives one of these user-control keys. ResizeCorrectly later looks up
        /// the composites for keys 1, 2, 3, 4, 6, 9 and 10 to size their parent UserControl.
        /// </summary>
        private string userCtlGuid1;
        private string userCtlGuid2;
        private string userCtlGuid3;
        private string userCtlGuid4;
        private string userCtlGuid5;
        private string userCtlGuid6;
        private string userCtlGuid7;
        private string userCtlGuid8;
        private string userCtlGuid9;
        private string userCtlGuid10;

        /// <summary>
        /// Tab keys, one per created tab. The closures stored under "CreateTabItem1" to
        /// "CreateTabItem3" capture tabguid0 to tabguid2, so a re-created tab reuses its original
        /// key.
        /// </summary>
        private string tabguid0;
        private string tabguid1;
        private string tabguid2;
        private string tabguid3;
        private string tabguid4;
        private string tabguid5;
        private string tabguid6;
        private string tabguid7;
        private string tabguid8;
        private string tabguid9;

        /// <summary>
        /// mgguid0 and mgguid1 key the mainGrid composites that hold the menu and the tab control.
        /// GetCompositeFromParent needs these keys to set their spans.
        /// </summary>
        private string mgguid0;
        private string mgguid1;
        private string mgguid2;
        private string mgguid3;

        private string mnuguid0;
        private string mnuguid1;
        private string mnuguid2;
        private string mnuguid3;
        private string mnuguid4;
        private string mnuguid5;
        private string submnuguid2;

        private string bdrguid1;
        private string bdrguid2;
        private string bdrguid3;

        private string chkguid2;
        private string chkguid3;

        private string rdoguid0;
        private string rdoguid1;
        private string rdoguid2;
        private string rdoguid3;

        private string tabheaderguid1;

        private string drpGuid2;
        private string drpGuid3;

        private string gridguid3;
        private string gridguid4;
        private string gridguid5;
        private string gridguid6;
        private string gridguid7;

        private string myBorderGuid3;

        private string gxguid2;
        private string gxguid3;
        private string gxguid4;
        private string gxguid5;
        private string gxguid6;
        private string gxguid7;

        private string trvguid1;
        private string trvguid2;
        private string trvguid3;
        private string trvguid4;
        
        // elements    
        Menu mnu;
        /// <summary>
        /// Root layout grid. It is placed inside the AdornerDecorator and holds the menu in row 0
        /// and the tab control from row 1.
        /// </summary>
        Grid mainGrid;        
        TabControl tabCtl;

        /// <summary>
        /// Dialog built by CustomDialogExample and published as "Dialog", so it can be reached
        /// outside this class.
        /// </summary>
        Border customDialog;
         

        public CPSWindow()
        {
            // Every key is a new random GUID for each window instance. A key only matches elements
            // built by this same instance.
            cnvsguid0 = Guid.NewGuid().ToString();
            cnvsguid1 = Guid.NewGuid().ToString();
            cnvsguid2 = Guid.NewGuid().ToString();
            cnvsguid3 = Guid.NewGuid().ToString();

            dockguid3 = Guid.NewGuid().ToString();
            dockguid4 = Guid.NewGuid().ToString();
            dockguid5 = Guid.NewGuid().ToString();

            userCtlGuid1 = Guid.NewGuid().ToString();
            userCtlGuid2 = Guid.NewGuid().ToString();
            userCtlGuid3 = Guid.NewGuid().ToString();
            userCtlGuid4 = Guid.NewGuid().ToString();
            userCtlGuid5 = Guid.NewGuid().ToString();
            userCtlGuid6 = Guid.NewGuid().ToString();
            userCtlGuid7 = Guid.NewGuid().ToString();
            userCtlGuid8 = Guid.NewGuid().ToString();
            userCtlGuid9 = Guid.NewGuid().ToString();
            userCtlGuid10 = Guid.NewGuid().ToString();

            tabguid0 = Guid.NewGuid().ToString();
            tabguid1 = Guid.NewGuid().ToString();
            tabguid2 = Guid.NewGuid().ToString();
            tabguid3 = Guid.NewGuid().ToString();
            tabguid4 = Guid.NewGuid().ToString();
            tabguid5 = Guid.NewGuid().ToString();
            tabguid6 = Guid.NewGuid().ToString();
            tabguid7 = Guid.NewGuid().ToString();
            tabguid8 = Guid.NewGuid().ToString();
            tabguid9 =  Guid.NewGuid().ToString();

            mgguid0 = Guid.NewGuid().ToString();
            mgguid1 = Guid.NewGuid().ToString();
            mgguid2 = Guid.NewGuid().ToString();
            mgguid3 = Guid.NewGuid().ToString();

            mnuguid0 = Guid.NewGuid().ToString();
            mnuguid1 = Guid.NewGuid().ToString();
            mnuguid2 = Guid.NewGuid().ToString();
            mnuguid3 = Guid.NewGuid().ToString();
            mnuguid4 = Guid.NewGuid().ToString();
            mnuguid5 = Guid.NewGuid().ToString();
            submnuguid2 = Guid.NewGuid().ToString();

            bdrguid1 = Guid.NewGuid().ToString();
            bdrguid2 = Guid.NewGuid().ToString();
            bdrguid3 = Guid.NewGuid().ToString();

            chkguid2 = Guid.NewGuid().ToString();
            chkguid3 = Guid.NewGuid().ToString();

            rdoguid0 = Guid.NewGuid().ToString();
            rdoguid1 = Guid.NewGuid().ToString();
            rdoguid2 = Guid.NewGuid().ToString();
            rdoguid3 = Guid.NewGuid().ToString();

            tabheaderguid1 = Guid.NewGuid().ToString();

            drpGuid2 = Guid.NewGuid().ToString();
            drpGuid3 = Guid.NewGuid().ToString();

            gridguid3 = Guid.NewGuid().ToString();
            gridguid4 = Guid.NewGuid().ToString();
            gridguid5 = Guid.NewGuid().ToString();
            gridguid6 = Guid.NewGuid().ToString();
            gridguid7 = Guid.NewGuid().ToString();

            myBorderGuid3 = Guid.NewGuid().ToString();

            gxguid2 = Guid.NewGuid().ToString();
            gxguid3 = Guid.NewGuid().ToString();
            gxguid4 = Guid.NewGuid().ToString();
            gxguid5 = Guid.NewGuid().ToString();
            gxguid6 = Guid.NewGuid().ToString();
            gxguid7 = Guid.NewGuid().ToString();

            trvguid1 = Guid.NewGuid().ToString();
            trvguid2 = Guid.NewGuid().ToString();
            trvguid3 = Guid.NewGuid().ToString();
            trvguid4 = Guid.NewGuid().ToString();

            // elements
            mnu = null;
            mainGrid = null;
            tabCtl = null;

            customDialog = null;
                        
            // Opens construction. EndInitializeComponent closes it further down, after all tabs
            // are built and the selector tests have run.
            StartInitializeComponent(Brushes.Silver, new Thickness(2));            
            Title = "WPF Composites";

            // init program            
            GlobalStoreService.CreateGlobalStores();
            customDialog = new Border();
            tabCtl = new TabControl();
            Background = Brushes.Gray;
                       
            // The menu bar must exist before it is published as "MenuControl" and before its items
            // are added.
            mnu = MenuBarService.CreateMenuBar();                                                     

            // Shared controls are published under string keys. ResizeCorrectly reads
            // "CoreControlFull2", "MenuControl" and "TabControl" back, so those names must stay in
            // step. "CoreControlFull2" and "Canvas" both refer to the same Canvas. "DialogGuid"
            // gets a GUID that no field of this class keeps.
            Application.Current.Properties["CoreControlFull2"] = Canvas;
            Application.Current.Properties["TabControl"] = tabCtl;
            Application.Current.Properties["MenuControl"] = mnu;
            Application.Current.Properties["Window"] = this;
            Application.Current.Properties["AdornerDecorator"] = AdornerDecorator;
            Application.Current.Properties["Canvas"] = Canvas;
            Application.Current.Properties["CanvasGuid0"] = cnvsguid0.ToString();
            Application.Current.Properties["DialogGuid"] = Guid.NewGuid().ToString();

            // Menu items are wired to the Canvas and to three of the canvas keys.
            MenuBarService.CreateMenuBarItems(mnu, Canvas, cnvsguid1, cnvsguid2, cnvsguid3);

            //customDialog creation before main grid, as we will be using these dialogs in many grids and nescesitate perserved Guids                        
            customDialog = CustomDialogExample.InitializeDialogExample(Canvas, cnvsguid0);
            Application.Current.Properties["Dialog"] = customDialog;

            mainGrid = new Grid();
            mainGrid.Name = "mainGrid";
            mainGrid.Initialize(Double.NaN, Double.NaN, 10, ContainerType.HorizontalPanel, 23, 1, 1, GridUnitType.Star, 1, GridUnitType.Star, 23, GridUnitType.Pixel);
            mainGrid.ShowGridLines = false;
            mainGrid.BeginSettings().
                SetItemBorderSettings(Double.NaN, Double.NaN, Brushes.Silver, new Thickness(2)).
                EndSettings();
            // The grid stays hidden while it is built. It is made visible only after
            // EndInitializeComponent, so the half-built tabs are never shown.
            mainGrid.Visibility = Visibility.Hidden;

            // The menu is added as the composite keyed by mgguid0, at row 0, column 0.
            mainGrid.BeginComposite(mgguid0).
                AddExisting(0, 0, mnu).
                EndComposite(new GridArgs(0, 0));

            // The tab control is added as the composite keyed by mgguid1, at row 1, column 0.
            mainGrid.BeginComposite(mgguid1).
                AddExisting(1, 0, tabCtl).
                EndComposite(new GridArgs(1, 0));

                // Spans are set after EndComposite, once each composite is in the grid and can be
                // found by its key. The tab-control composite spans 24 rows from row 1, and the
                // menu composite keeps a single row.
                Grid.SetRowSpan(mainGrid.GetCompositeFromParent(mgguid1),24);
                Grid.SetColumnSpan(mainGrid.GetCompositeFromParent(mgguid1), 1);

                Grid.SetRowSpan(mainGrid.GetCompositeFromParent(mgguid0), 1);
                Grid.SetColumnSpan(mainGrid.GetCompositeFromParent(mgguid0), 1);

            // The base window passes its AdornerDecorator to this callback. mainGrid becomes the
            // decorator's composite at position 0,0.
            AddMainParentToWindow((AdornerDecorator adornerDecorator) =>
            {

                // The null argument means no AdornerDecoratorArgs are supplied to EndComposite.
                adornerDecorator.
                    BeginComposite().
                    AddExisting(0, 0, mainGrid).
                    EndComposite<AdornerDecorator, AdornerDecoratorArgs>(null);

            });           

            // Tags the decorator with a selector class, so the class-based ancestor search below
            // has something to match.
            AdornerDecorator.SetSelectorClass("testThisSelector");
            // Each of these four searches walks up mainGrid's ancestors, limited to 100 steps.
            // They stop at the top, at the first Border, at the name "mainGrid", and at the class
            // set above, in that order. Their results are kept only in local variables.
            var topmost = FasterWPF.Selectors.Select.RecurseUpParentFrameworkElements(false, 100, mainGrid);

            var borderAncestor = FasterWPF.Selectors.Select.RecurseUpParentFrameworkElementsUntilType(false, 100, mainGrid, "Border");

            var namedAncestor = FasterWPF.Selectors.Select.RecurseUpParentFrameworkElementsUntilName(false, 100, mainGrid, "mainGrid");

            var classAncestor = FasterWPF.Selectors.Select.RecurseUpParentFrameworkElementsUntilClass(false, 100, mainGrid, "testThisSelector");

            //select
            TabControlService.InitTabControl(tabCtl); 
            // InitTabControl must run before the tabs are added. Each CreateTabItemN call takes
            // header text, five brushes, its tab key, the tab control and its user-control key.
            // The tabs are created in the order they appear.
            var tab0 = TabControlService.CreateTabItem1("Grid / ListBox",  Brushes.White, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Blue, tabguid0, tabCtl, userCtlGuid1);

            var tab1 = TabControlService.CreateTabItem2("Wrap Panel", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Gold, tabguid1, tabCtl, userCtlGuid2);

           var tab2 = TabControlService.CreateTabItem3("Rich Text", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Red, tabguid2, tabCtl, userCtlGuid3);

            var tab3 = TabControlService.CreateTabItem4("Tree View", Brushes.LightBlue, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Turquoise, tabguid3, tabCtl, userCtlGuid4);

           var tab4 = TabControlService.CreateTabItem5("Chart", Brushes.LightGreen, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Green, tabguid4, tabCtl, userCtlGuid5);

            var tab5 = TabControlService.CreateTabItem6("Dock Panel", Brushes.Lavender, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.MediumPurple, tabguid5, tabCtl, userCtlGuid6);

            var tab6 = TabControlService.CreateTabItem7("ToolBars / Xceed DataGrid", Brushes.LightSalmon, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Orange, tabguid6, tabCtl, userCtlGuid7);

            var tab7 = TabControlService.CreateTabItem8("Plain WPF DataGrid", Brushes.AliceBlue, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Navy, tabguid7, tabCtl, userCtlGuid8);

            var tab8 = TabControlService.CreateTabItem9("Group Box", FasterWPF.BrushExt.CreateSolidColorBrushFromRGB(173,255,47,70), Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.LawnGreen, tabguid8, tabCtl, userCtlGuid9);
            
            // The tenth tab also takes a list of color names as strings, on top of the brushes the
            // other tabs take.
            var tab9 = TabControlService.CreateTabItem10("Content Control 3D",  Brushes.White, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.LightBlue, tabguid9, tabCtl, userCtlGuid10,"Black","LightGray","Gold","Gold","White","Silver","Gray");
            
            // These actions let other code rebuild the first three tabs with the same text,
            // brushes and keys. Because they capture the key fields, ResizeCorrectly still finds a
            // rebuilt tab.
            Application.Current.Properties["CreateTabItem1"] = new Action(() =>
                {
                    TabControlService.CreateTabItem1("Grid / ListBox", Brushes.White, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Blue, tabguid0, tabCtl, userCtlGuid1);
                });

            Application.Current.Properties["CreateTabItem2"] = new Action(() =>
            {
                TabControlService.CreateTabItem2("Wrap Panel", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Gold, tabguid1, tabCtl, userCtlGuid2);
            });

            Application.Current.Properties["CreateTabItem3"] = new Action(() =>
            {
                TabControlService.CreateTabItem3("Rich Text", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Red, tabguid2, tabCtl, userCtlGuid3);                
            });     

            // Hides the first tab's composite. ResizeCorrectly sets it back to Visible once it has
            // sized that tab, so it appears at its scaled size.
            var border = FasterWPF.Selectors.Select.SelectCompositeByKey(this, userCtlGuid1);

            border.Visibility = Visibility.Hidden;

                // Runs the selector checks against the fully built window tree, before
                // construction is closed.
                TestSelectorsEngineService.Run(this);

            EndInitializeComponent();

            // Shows the grid that was hidden during construction.
            mainGrid.Visibility = Visibility.Visible;

            // The index is interpreted by TabControlService.SelectTab.
            TabControlService.SelectTab(tabCtl, 10);

            // Subscribes under the key "foo" to PreviewMouseDown events of DataGrid elements. The
            // second lambda chooses how the connectable observable is consumed.
            this.SubscribeObservableOnParent<DataGrid,MouseButtonEventArgs>("foo", "PreviewMouseDown", (evPtrn) =>
            {
                System.Windows.MessageBox.Show("Fire away!");
            },
             (connectableObservable,actionDelegate) =>
             {
                    // Skip(2) drops the first two events, so the message box first appears on the
                    // third mouse-down and on every one after it.
                    connectableObservable.Skip(2).Subscribe(actionDelegate);
             } );

           
        }

        /// <summary>
        /// Scales the known elements to the window. It uses the full window height and the window
        /// width minus 10, for example 1010 wide gives 1000. Nothing is resized when that width is
        /// 0 or less. Each element is changed only if its store entry, property or composite is
        /// found, so tabs not yet created are skipped.
        /// </summary>
        protected override void ResizeCorrectly()
        {
                        
            double height = WindowHeight;
            double width = WindowWidth - 10;

            if (width > 0)
            {                
                // "CoreControlFull1" is kept in the global store under TabControlGuids.One and
                // gets the full height and width.
                if (GlobalStoreService.ExistsInGlobalStore( GlobalStoreService.TabControlGuids.One ,"CoreControlFull1"))
                {
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "CoreControlFull1").Height = height;
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "CoreControlFull1").Width = width;
                }

                // Casting a missing property value gives null, which skips the block. The
                // constructor sets all three of these properties.
                if ((FrameworkElement)Application.Current.Properties["CoreControlFull2"] != null)
                {
                    ((FrameworkElement)Application.Current.Properties["CoreControlFull2"]).Height = height;
                    ((FrameworkElement)Application.Current.Properties["CoreControlFull2"]).Width = width;
                }

                if ((FrameworkElement)Application.Current.Properties["MenuControl"] != null)
                {
                    ((FrameworkElement)Application.Current.Properties["MenuControl"]).Width = width;
                }

                if ((FrameworkElement)Application.Current.Properties["TabControl"] != null)
                {
                    ((FrameworkElement)Application.Current.Properties["TabControl"]).Width = width;
                }

                // The list box takes 45% of the height and 33% of the width. With height 800 and
                // width 1000, that is 360 by 330.
                if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.One, "MyListBox"))
                {
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListBox").Height = height * 0.45;
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListBox").Width = width * 0.33;
                }

                // The list view uses the same fractions, minus 21 in height and 17 in width, but
                // only while the result stays above zero. With 800 by 1000 it gets 339 by 313.
                // With height 40, 40 × 0.45 = 18 is not above 21, so the height stays 18.
                if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.One, "MyListView"))
                {
                    if ((height * 0.45) > 21)
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Height = (height * 0.45) - 21;
                    }
                    else
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Height = height * 0.45;
                    }

                    if ((width * 0.33) > 17)
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Width = (width * 0.33) - 17;
                    }
                    else
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Width = width * 0.33;
                    }

                }


                // The first tab's composite is found by userCtlGuid1. Its parent UserControl is
                // sized to 89.2% of the height and 99% of the width, for example 713.6 by 990 for
                // 800 by 1000. The composite is then made visible again after the constructor hid
                // it.
                Border border1 = null;

                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid1, ref border1))
                {
                    var usrCont = border1.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.892;
                    usrCont.Width = width * 0.99;                    
                    border1.Visibility = Visibility.Visible;
                }

                Border border2 = null;

                // The second tab's UserControl and the content of the tab item named
                // "CustomTabItem2" are both set to 89% of the height and 98.5% of the width, for
                // example 712 by 985. Helpers.Cast turns each TabItem into a CustomTabItem so its
                // Name can be compared.
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid2, ref border2))
                {
                   var usrCont = border2.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;
                    var tabItm = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem2")).First();
                    (tabItm.Content as FrameworkElement).Height = height * 0.89;
                    (tabItm.Content as FrameworkElement).Width = width * 0.985;                    
                }
                else
                {
                    // When the composite is not found, only the tab item content is sized. The
                    // Count check comes before First, which throws on an empty sequence.
                    var tabItms = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem2")).ToList();
                    if (tabItms != null && tabItms.Count > 0)
                    {
                        TabItem tabItem = tabItms.First();
                        (tabItem.Content as FrameworkElement).Height = height * 0.89;
                        (tabItem.Content as FrameworkElement).Width = width * 0.985;
                    }
                }


                Border border3 = null;

                // The same sizing is applied to the third tab, found by userCtlGuid3 and
                // "CustomTabItem3".
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid3, ref border3))
                {
                    var usrCont = border3.GetParentFromComposite<UserControl>();
                    
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;                    
                    var tabItm = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem3")).First();
                    (tabItm.Content as FrameworkElement).Height = height * 0.89;
                    (tabItm.Content as FrameworkElement).Width = width * 0.985;                   
                }
                else
                {
                    // Without the composite, only the content of "CustomTabItem3" is sized, if
                    // such a tab item exists.
                    var tabItms = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem3")).ToList();
                    if (tabItms != null && tabItms.Count > 0)
                    {
                        TabItem tabItem = tabItms.First();
                        (tabItem.Content as FrameworkElement).Height = height * 0.89;
                        (tabItem.Content as FrameworkElement).Width = width * 0.985;
                    }
                }

                Border border4 = null;

                // The same sizing is applied to the fourth tab, found by userCtlGuid4 and
                // "CustomTabItem4".
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid4, ref border4))
                {
                    var usrCont = border4.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;
                    var tabItm = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem4")).First();
                    (tabItm.Content as FrameworkElement).Height = height * 0.89;
                    (tabItm.Content as FrameworkElement).Width = width * 0.985;
                }
                else
                {
                    // Without the composite, only the content of "CustomTabItem4" is sized, if
                    // such a tab item exists.
                    var tabItms = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem4")).ToList();
                    if (tabItms != null && tabItms.Count > 0)
                    {
                        TabItem tabItem = tabItms.First();
                        (tabItem.Content as FrameworkElement).Height = height * 0.89;
                        (tabItem.Content as FrameworkElement).Width = width * 0.985;
                    }
                }

                Border border6 = null;

                // For the sixth tab only the UserControl is sized, to 89% by 98.5%. Its tab item
                // content is left unchanged.
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid6, ref border6))
                {
                    var usrCont = border6.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;
                }
                

                Border border9 = null;

                // The same UserControl and tab-content sizing is applied to the ninth tab, found
                // by userCtlGuid9 and "CustomTabItem9".
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid9, ref border9))
                {
                    var usrCont = border9.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;
                    var tabItm = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem9")).First();
                    (tabItm.Content as FrameworkElement).Height = height * 0.89;
                    (tabItm.Content as FrameworkElement).Width = width * 0.985;
                }
                else
                {
                    // Without the composite, only the content of "CustomTabItem9" is sized, if
                    // such a tab item exists.
                    var tabItms = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem9")).ToList();
                    if (tabItms != null && tabItms.Count > 0)
                    {
                        TabItem tabItem = tabItms.First();
                        (tabItem.Content as FrameworkElement).Height = height * 0.89;
                        (tabItem.Content as FrameworkElement).Width = width * 0.985;
                    }
                }


                Border border10 = null;

                // The same sizing is applied to the tenth tab, found by userCtlGuid10 and
                // "CustomTabItem10".
                if (FasterWPF.Selectors.Select.TrySelectCompositeByKey(this, userCtlGuid10, ref border10))
                {
                    var usrCont = border10.GetParentFromComposite<UserControl>();
                    usrCont.Height = height * 0.89;
                    usrCont.Width = width * 0.985;
                    var tabItm = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem10")).First();
                    (tabItm.Content as FrameworkElement).Height = height * 0.89;
                    (tabItm.Content as FrameworkElement).Width = width * 0.985;
                }
                else
                {
                    // Without the composite, only the content of "CustomTabItem10" is sized, if
                    // such a tab item exists.
                    var tabItms = FasterWPF.Selectors.Select.SelectFrameworkElementsByType<TabItem>(this).Where(tbItm => (Helpers.Cast<CustomTabItem>(tbItm).Name == "CustomTabItem10")).ToList();
                    if (tabItms != null && tabItms.Count > 0)
                    {
                        TabItem tabItem = tabItms.First();
                        (tabItem.Content as FrameworkElement).Height = height * 0.89;
                        (tabItem.Content as FrameworkElement).Width = width * 0.985;
                    }
                }
                              
            }
            
        }

    }
}
