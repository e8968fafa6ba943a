/*
 * Builds two menus from FasterWPF composites. BuildMenu first creates three drop-down panels for
 * File, Edit and View. Each panel is a bordered vertical menu, and BuildMenu then adds a top-level
 * item for each panel to the given Menu. Clicking a top-level item asks the shared Canvas to
 * display that item's panel under one guid and hide the panels under the other two guids. A panel
 * hides itself again when the mouse leaves its Border. The panel handlers reach the rest of the
 * program only through Application.Current.Properties and GlobalStoreService entries, which must
 * be registered before the items are clicked. BuildAeroMenu separately fills a second Menu with an
 * Edit item and a View item whose three keyed sub-items show message boxes.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FasterWPF;
using FasterWPF.Dialogs;
using FasterWPF.Selectors;
using System.Windows;
using Xceed.Wpf.Toolkit;
using MessageBox = System.Windows.MessageBox;

namespace FasterWPFDemo
{
    /// <summary>
    /// Every member is static and the only fields are read-only style and size settings. After
    /// BuildMenu or BuildAeroMenu returns, the menu state lives in the controls and in the click
    /// closures they registered.
    /// </summary>
    public static class MenuBuilder
    {
        /// <summary>
        /// Top-level item colours and font. Each BeginMenuComposite call passes the mouse-over
        /// background, then the normal background, then the mouse-over foreground, then the normal
        /// foreground.
        /// </summary>
        private static readonly Brush BACKGROUND_COLOR = Brushes.WhiteSmoke;
        private static readonly Brush FOREGROUND_COLOR = Brushes.Black;
        private static readonly Brush MOUSEOVER_BACKGROUND_COLOR = Brushes.LightBlue;
        private static readonly Brush MOUSEOVER_FOREGROUND_COLOR = Brushes.Black;
        private static readonly Brush MOUSEOVER_BORDER_COLOR = Brushes.Gray;
        private static readonly string FONT_FAMILY = "Segoe UI";
        private static readonly double FONT_SIZE = 12;
        private static readonly FontWeight FONT_WEIGHT = FontWeights.Bold;
        /// <summary>
        /// Each item border is 2 smaller than its top-level item in both directions. For example,
        /// File is 85x20 around an 83x18 border, and the same gap holds for Edit (90/88) and View
        /// (95/93).
        /// </summary>
        private const double MENU1_WIDTH = 85;
        private const double MENU1_HEIGHT = 20;
        private const double MENU1_BORDER_WIDTH = 83;
        private const double MENU1_BORDER_HEIGHT = 18;

        /// <summary>
        /// Shared by every item in the three drop-down panels. Those items pass Brushes.Black
        /// directly for both foregrounds, so no sub-menu foreground setting exists here.
        /// </summary>
        private static readonly Brush SUBMENU_BACKGROUND_COLOR = Brushes.WhiteSmoke;
        private static readonly Brush SUBMENU_MOUSEOVER_BACKGROUND_COLOR = Brushes.LightBlue;
        private static readonly Brush SUBMENU_MOUSEOVER_BORDER_COLOR = Brushes.Gray;
        private static readonly double SUBMENU_FONT_SIZE = 10;
        private static readonly string SUBMENU_FONT_FAMILY = "Verdana";
        private static readonly FontWeight SUBMENU_FONT_WEIGHT = FontWeights.Bold;

        private const double MENU2_WIDTH = 90;
        private const double MENU2_HEIGHT = 20;
        private const double MENU2_BORDER_WIDTH = 88;
        private const double MENU2_BORDER_HEIGHT = 18;
        /// <summary>
        /// The Edit panel is 290x170 and holds 286x20 items whose borders are 284x18. That makes
        /// items 4 narrower than the panel and borders 2 smaller than items. Its eight 20-high
        /// items total 160, under the 170 panel height.
        /// </summary>
        private const double SUB_MENU_WIDTH = 290;
        private const double SUB_MENU_HEIGHT = 170;
        private const double SUB_MENU_ITEM_WIDTH = 286;
        private const double SUB_MENU_ITEM_HEIGHT = 20;
        private const double SUB_MENU_ITEM_BORDER_WIDTH = 284;
        private const double SUB_MENU_ITEM_BORDER_HEIGHT = 18;

        private const double MENU3_WIDTH = 95;
        private const double MENU3_HEIGHT = 20;
        private const double MENU3_BORDER_WIDTH = 93;
        private const double MENU3_BORDER_HEIGHT = 18;

        /// <summary>
        /// Adds the File item to mnu. On click it displays the File panel (subMenuBorder, keyed by
        /// cnvsguid1) and hides the panels keyed by cnvsguid2 and cnvsguid3. After a File click,
        /// only File's panel has been displayed among the three. The EndMenuComposite result is
        /// held only in a local, so the item is reached afterwards through mnu alone.
        /// </summary>
        private static void createTopLevelMenu1(Menu mnu, Canvas cnvs, String cnvsguid1, String cnvsguid2, String cnvsguid3, Border subMenuBorder)
        {
            var menuItemFile = Factory
                .BeginMenuComposite(MENU1_WIDTH, MENU1_HEIGHT, "_File", mnu, MOUSEOVER_BACKGROUND_COLOR, BACKGROUND_COLOR, MOUSEOVER_FOREGROUND_COLOR, FOREGROUND_COLOR, FONT_FAMILY, FONT_SIZE, FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(MENU1_BORDER_WIDTH, MENU1_BORDER_HEIGHT, (o, ev) =>
                {
                    // Display comes before the two hides, and each top-level handler keeps this
                    // order. The third argument differs per menu: 3 here, MENU2_BORDER_WIDTH for
                    // Edit and 178 for View.
                    cnvs.DisplaySubMenu(cnvsguid1, subMenuBorder, 3);
                    cnvs.HideSubMenu(cnvsguid2);
                    cnvs.HideSubMenu(cnvsguid3);
                })
                .EndMenuComposite();
        }

        /// <summary>
        /// Edit counterpart of the File item: same style arguments, its own 90x20 size, and a click
        /// that displays the cnvsguid2 panel and hides the other two.
        /// </summary>
        private static void createTopLevelMenu2(Menu mnu, Canvas cnvs, String cnvsguid1, String cnvsguid2, String cnvsguid3, Border subMenuBorder)
        {
            var menuItemEdit = Factory
                .BeginMenuComposite(MENU2_WIDTH, MENU2_HEIGHT, "_Edit", mnu, MOUSEOVER_BACKGROUND_COLOR, BACKGROUND_COLOR, MOUSEOVER_FOREGROUND_COLOR, FOREGROUND_COLOR, FONT_FAMILY, FONT_SIZE, FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(MENU2_BORDER_WIDTH, MENU2_BORDER_HEIGHT, (o, ev) =>
                {
                    // Passes the Edit item's border width (88) as the third DisplaySubMenu
                    // argument, where File passes the literal 3.
                    cnvs.DisplaySubMenu(cnvsguid2, subMenuBorder, MENU2_BORDER_WIDTH);
                    cnvs.HideSubMenu(cnvsguid1);
                    cnvs.HideSubMenu(cnvsguid3);
                })
                .EndMenuComposite();
        }

        /// <summary>
        /// View counterpart of the other two. The parameter named subMenuBorder2 receives the View
        /// panel, which BuildMenu built as subMenuBorder3, and the click displays it under
        /// cnvsguid3.
        /// </summary>
        private static void createTopLevelMenu3(Menu mnu, Canvas cnvs, String cnvsguid1, String cnvsguid2, String cnvsguid3, Border subMenuBorder2)
        {
            var menuItemView = Factory
                .BeginMenuComposite(MENU3_WIDTH, MENU3_HEIGHT, "_View", mnu, MOUSEOVER_BACKGROUND_COLOR, BACKGROUND_COLOR, MOUSEOVER_FOREGROUND_COLOR, FOREGROUND_COLOR, FONT_FAMILY, FONT_SIZE, FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(MENU3_BORDER_WIDTH, MENU3_BORDER_HEIGHT, (o, ev) =>
                {
                    cnvs.DisplaySubMenu(cnvsguid3, subMenuBorder2, 178);
                    cnvs.HideSubMenu(cnvsguid1);
                    cnvs.HideSubMenu(cnvsguid2);
                })
                .EndMenuComposite();
                
        }

        /// <summary>
        /// Expects three different guids, one per panel, because every show and hide goes through
        /// these keys. Each click handler calls HideSubMenu on the other two guids right after
        /// DisplaySubMenu. If a guid were repeated, say cnvsguid1 equal to cnvsguid2, a File click
        /// would display that key and then hide the same key.
        /// </summary>
        public static void BuildMenu(Menu mnu, Canvas cnvs, String cnvsguid1, String cnvsguid2, String cnvsguid3)
        {
            // build menu level 1
            var subMenuBorder = createSubMenu_forMenu1(cnvs, cnvsguid1);
            // Each panel is built before its top-level item because the item's click handler
            // captures the Border it passes to DisplaySubMenu.
            createTopLevelMenu1(mnu, cnvs, cnvsguid1, cnvsguid2, cnvsguid3, subMenuBorder);
            
            // build menu level 2
            var subMenuBorder2 = createSubMenu_forMenu2(cnvs, cnvsguid2);
            createTopLevelMenu2(mnu, cnvs, cnvsguid1, cnvsguid2, cnvsguid3, subMenuBorder2);

            // build menu level 3
            var subMenuBorder3 = createSubMenu_forMenu3(cnvs, cnvsguid3);
            createTopLevelMenu3(mnu, cnvs, cnvsguid1, cnvsguid2, cnvsguid3, subMenuBorder3);
        }

        /// <summary>
        /// Builds the File panel, a 120x27 gray-edged Border holding a vertical 150-wide menu with
        /// a single 145x20 Exit item. This method only returns the Border; DisplaySubMenu receives
        /// it on each File click.
        /// </summary>
        private static Border createSubMenu_forMenu1(Canvas cnvs, String cnvsguid1)
        {
            var brdr1 = new Border();
            brdr1.Initialize(120, 27, ContainerType.None, Brushes.Gray, new Thickness(1, 1, 1, 1), Brushes.WhiteSmoke);
            brdr1
                .BeginSettings()
                .SetItemBorderSettings(200, 27, Brushes.LightGray, new Thickness(1, 1, 1, 1))
                .EndSettings();

            // The handler closes over cnvs and cnvsguid1, so moving the mouse out of the panel
            // hides it without any click.
            brdr1.SubscribeEventOnParent<Border, System.Windows.Input.MouseEventArgs>("MouseLeave", (o) =>
            {
                cnvs.HideSubMenu(cnvsguid1);
            });

            var menu1 = Factory
                .BeginMenuSettings(150, 27, ContainerType.None, Brushes.WhiteSmoke)
                .EndMenuSettings();
            // Stacks the panel's items in a column instead of a row.
            menu1.SetMenuOrientationToVertical();

            var subMenuItem1 = Factory
                .BeginMenuComposite(145, 20, "_Exit Alt-F4", menu1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(115, 18, (o, ev) =>
                {
                    // Shuts down the whole application through Application.Current, not just the
                    // window the menu sits in.
                    Application.Current.Shutdown();
                })
                .EndMenuComposite();

            // Puts the vertical menu inside the Border; without this step the returned Border
            // would hold none of the items built above.
            brdr1
               .BeginComposite()
               .AddExisting(0, 0, menu1)
               .EndComposite();
                
            return brdr1;
        }

        /// <summary>
        /// Builds the Edit panel from the SUB_MENU constants: eight items that recolour tab labels,
        /// run stored tab actions, re-create closed tabs, or reskin the window red. Like the File
        /// panel, it hides itself by cnvsguid2 when the mouse leaves.
        /// </summary>
        private static Border createSubMenu_forMenu2(Canvas cnvs, String cnvsguid2)
        {
            var brdr2 = new Border();
            brdr2.Initialize(SUB_MENU_WIDTH, SUB_MENU_HEIGHT, ContainerType.None, Brushes.Gray, new Thickness(1, 1, 1, 1), Brushes.WhiteSmoke);
            brdr2
                .BeginSettings()
                .SetItemBorderSettings(SUB_MENU_WIDTH, SUB_MENU_HEIGHT, Brushes.LightGray, new Thickness(1, 1, 1, 1))
                .EndSettings();

            // Same mouse-leave rule as the File panel, keyed by cnvsguid2.
            brdr2.SubscribeEventOnParent<Border, System.Windows.Input.MouseEventArgs>("MouseLeave", (o) =>
                {
                    cnvs.HideSubMenu(cnvsguid2);
                });

            // build sub-menu for Menu 2
            var menu2_1 = Factory
                .BeginMenuSettings(SUB_MENU_WIDTH, SUB_MENU_HEIGHT, ContainerType.None, Brushes.WhiteSmoke)
                .EndMenuSettings();
            menu2_1.SetMenuOrientationToVertical();

            // Click counter captured by the first item's handler. It persists between clicks for
            // the life of this panel, and each BuildMenu call gets its own counter.
            var toggleIt = 0;
  
            var smi2_menuItemSub1 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Change Color on Tab Labels      Alt+E+C", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    toggleIt++;
                    // The counter cycles through six colours. Clicks 1 to 5 give DarkOrange,
                    // DarkGreen, DarkKhaki, DarkCyan and DarkTurquoise. Click 6 reaches default,
                    // gives DarkOrchid and resets the counter to 0, so click 7 gives DarkOrange
                    // again.
                    switch (toggleIt)
                    {
                        // Each case reads the window stored under "Window" in
                        // Application.Current.Properties. It then sets Background on every element
                        // with the "tabLabel" selector class, and the cast to Control means those
                        // elements are expected to be Controls.
                        case 1:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkOrange));
                            break;
                        case 2:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkGreen));
                            break;
                        case 3:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkKhaki));
                            break;
                        case 4:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkCyan));
                            break;
                        case 5:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkTurquoise));
                            break; 
                        // Reached when the counter is 6. Resetting to 0 here keeps the counter
                        // within 1 to 6.
                        default:
                            ((Application.Current.Properties["Window"] as Window)).ActOnAllFrameworkElementsByClass("tabLabel", false, (fe) => ((fe as Control).Background = Brushes.DarkOrchid));
                            toggleIt = 0;
                            break;
                    }
                })
                .AddImageToMenuItem("pack://siteoforigin:,,,/Images/changecolors.png", UriKind.Absolute)
                .EndMenuComposite();

     
            var smi2_menuItemSub2 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Remove User Control from 10    Alt+E+R", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // Runs only if tab control Ten has an action stored under "RegionOneAction1";
                    // the menu click's sender and event args are passed straight through. With
                    // nothing stored, the click does nothing.
                    if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction1"))
                    {
                        var regionOneAction1 = GlobalStoreService.GetFromGlobalStore<Action<Object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction1");
                        regionOneAction1(o, ev);
                    }
                })
                .EndMenuComposite();

            var smi2_menuItemSub3 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Add User Control to Tab 10", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // Same lookup as the Remove item, but under "RegionOneAction2" of tab control
                    // Ten.
                    if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction2"))
                    {
                        var regionOneAction2 = GlobalStoreService.GetFromGlobalStore<Action<Object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction2");
                        regionOneAction2(o, ev);
                    }
                })
                .EndMenuComposite();

            var smi2_menuItemSub4 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Add WrapPanel User Control", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // tab 2
                    if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.Two, "TabItem2AddUserControl"))
                    {
                        // The action tab control Two stored under "TabItem2AddUserControl"
                        // receives this click's arguments. When that key is absent, the item is a
                        // no-op.
                        var tabItem2AddUserControl = GlobalStoreService.GetFromGlobalStore<Action<Object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Two, "TabItem2AddUserControl");
                        tabItem2AddUserControl(o, ev);
                    }
                })
                .EndMenuComposite();

            var smi2_menuItemSub5 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Add RichText User Control", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // tab 3
                    if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.Three, "TabItem3AddUserControl"))
                    {
                        // Same pattern for tab control Three and its "TabItem3AddUserControl"
                        // action.
                        var tabItem3AddUserControl = GlobalStoreService.GetFromGlobalStore<Action<Object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Three, "TabItem3AddUserControl");
                        tabItem3AddUserControl(o, ev);
                    }
                })
                .EndMenuComposite();


            var smi2_menuItemSub6 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_aRe-Add Closed WrapPanel", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // Only the "CreateTabItem2" entry is checked. When it is present, the
                    // "ResizeCorrectly" handler is also read from application properties and
                    // called with the click's arguments, so both entries are expected to be
                    // registered together.
                    if (Application.Current.Properties["CreateTabItem2"] != null)
                    {
                        ((Action)Application.Current.Properties["CreateTabItem2"])();
                        ((Action<object, RoutedEventArgs>)Application.Current.Properties["ResizeCorrectly"])(o, ev);
                    }
                })
                .EndMenuComposite();

            var smi2_menuItemSub7 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_bRe-Add Closed RichText", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // Same pair of calls as the WrapPanel item, using the "CreateTabItem3" entry
                    // instead.
                    if (Application.Current.Properties["CreateTabItem3"] != null)
                    {
                        ((Action)Application.Current.Properties["CreateTabItem3"])();
                        ((Action<object, RoutedEventArgs>)Application.Current.Properties["ResizeCorrectly"])(o, ev);
                    }
                })
                .EndMenuComposite();


            var smi2_menuItemSub8 = Factory
                .BeginMenuComposite(SUB_MENU_ITEM_WIDTH, SUB_MENU_ITEM_HEIGHT, "_Z Change Skin", menu2_1, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(SUB_MENU_ITEM_BORDER_WIDTH, SUB_MENU_ITEM_BORDER_HEIGHT, (o, ev) =>
                {
                    // Reskins the main window in several passes. Each ChangeSkin call pairs a
                    // brush with a setter that casts the element to the matching type argument, so
                    // brushes and setters must stay in the same order as the type arguments.
                    BrushExt.ChangeSkin<StackPanel, TextBlock, Border>(Application.Current.MainWindow, Brushes.Red,
                        (fe, b) => ((StackPanel)fe).Background = b,
                        Brushes.Red,
                        (fe, b) => ((TextBlock)fe).Background = b,
                        Brushes.Red,
                        (fe, b) => ((Border)fe).Background = b);

                    // ListBox and DataGrid are recoloured in the window stored under "Window", not
                    // in MainWindow. Besides the red background, each gets scroll-thumb colours
                    // given as colour-name strings, and the DataGrid also gets white text on red
                    // column headers.
                    BrushExt.ChangeSkin<ListBox, DataGrid>((Application.Current.Properties["Window"] as Window), Brushes.Red,
                        (fe, b) =>
                        {
                            ((ListBox)fe).SetVerticalScrollThumbColors("Red", "Silver", "Gray", "Red", "0", "0");
                            ((ListBox)fe).Background = b;
                        },
                        Brushes.Red,
                        (fe, b) =>
                        {
                            ((DataGrid)fe).SetVerticalScrollThumbColors("Red", "Silver", "Gray", "Red", "0", "0");
                            ((DataGrid)fe).Background = b;
                            ((DataGrid)fe).SetColumnHeaderForeground(Brushes.White);
                            ((DataGrid)fe).SetColumnHeaderColor(Brushes.Red);
                        });

                    // Labels, combo boxes and Menus in the main window turn red; this includes
                    // Menu controls such as the ones these builders fill.
                    BrushExt.ChangeSkin<Label, ComboBox, Menu>(Application.Current.MainWindow, Brushes.Red,
                        (fe, b) => ((Label)fe).Background = b,
                        Brushes.Red,
                        (fe, b) => ((ComboBox)fe).Background = b,
                        Brushes.Red,
                        (fe, b) => ((Menu)fe).Background = b);

                    // Containers are selected by ContainerType. StackPanels of type StackPanel and
                    // of type None are handled in two separate calls, then Grid-typed Grids, all
                    // set to red.
                    BrushExt.ChangeSkinOnContainers<StackPanel>(Application.Current.MainWindow, ContainerType.StackPanel, Brushes.Red,
                        (fe, b) => ((StackPanel)fe).Background = b);

                    BrushExt.ChangeSkinOnContainers<StackPanel>(Application.Current.MainWindow, ContainerType.None, Brushes.Red,
                        (fe, b) => ((StackPanel)fe).Background = b);

                    BrushExt.ChangeSkinOnContainers<Grid>(Application.Current.MainWindow, ContainerType.Grid, Brushes.Red,
                    (fe, b) => ((Grid)fe).Background = b);

                    // Rectangle has no Background, so its setter writes Fill instead; text boxes
                    // and tab controls get Background.
                    BrushExt.ChangeSkin<Rectangle, TextBox, TabControl>(Application.Current.MainWindow, Brushes.Red,
                        (fe, b) => ((Rectangle)fe).Fill = b,
                        Brushes.Red,
                        (fe, b) => ((TextBox)fe).Background = b,
                        Brushes.Red,
                        (fe, b) => ((TabControl)fe).Background = b);

                    // The brush argument b is not used; the elements reached here are set to Gold
                    // directly. The three checks are separate ifs, and Label is a ContentControl.
                    // So a Label whose Content is a Border matches the first and third checks, and
                    // both the Border and the Label turn Gold.
                    BrushExt.ChangeSkinOnHeaderedContent(Application.Current.MainWindow, Brushes.Red, (fe, b) =>
                    {
                        if (fe is ContentControl && (fe as ContentControl).Content is Border)
                        {
                            ((fe as ContentControl).Content as Border).Background = Brushes.Gold;
                        }
                        if (fe is TextBlock)
                        {
                            (fe as TextBlock).Background = Brushes.Gold;
                        }
                        if (fe is Label)
                        {
                            (fe as Label).Background = Brushes.Gold;
                        }
                    });

                    // Elements with the "decimalControl" selector class get a Purple background
                    // through a cast to Xceed's DecimalUpDown. The last lambda returns true for
                    // every element it is given.
                    BrushExt.ChangeSkinByClass(Application.Current.MainWindow, "decimalControl", Brushes.Purple, (fe, b) =>
                    {
                        ((DecimalUpDown)fe).Background = b;
                    },
                    (fe) =>
                    {
                        return true;
                    });

                })
                .EndMenuComposite();

            // Puts the Edit menu inside its Border, as the File panel does.
            brdr2
                .BeginComposite()
                .AddExisting(0, 0, menu2_1)
                .EndComposite();

            return brdr2;
        }

        /// <summary>
        /// Builds the View panel, a 200x27 Border holding a vertical 230-wide menu with one item.
        /// That item opens two dialogs on click.
        /// </summary>
        private static Border createSubMenu_forMenu3(Canvas cnvs, String cnvsguid3)
        {
            var brdr3 = new Border();
            brdr3.Initialize(200, 27, ContainerType.None, Brushes.Gray, new Thickness(1, 1, 1, 1), Brushes.WhiteSmoke);
            brdr3
                .BeginSettings()
                .SetItemBorderSettings(200, 27, Brushes.LightGray, new Thickness(1, 1, 1, 1))
                .EndSettings();

            // Hides the View panel by cnvsguid3 when the mouse leaves it.
            brdr3.SubscribeEventOnParent<Border, System.Windows.Input.MouseEventArgs>("MouseLeave", (o) =>
            {
                cnvs.HideSubMenu(cnvsguid3);
            });

            var menu3 = Factory
                .BeginMenuSettings(230, 27, ContainerType.None, Brushes.WhiteSmoke)
                .EndMenuSettings();
            menu3.SetMenuOrientationToVertical();

            var subMenuItem5 = Factory
                .BeginMenuComposite(225, 20, "_Launch Question Box", menu3, SUBMENU_MOUSEOVER_BACKGROUND_COLOR, SUBMENU_BACKGROUND_COLOR, Brushes.Black, Brushes.Black, SUBMENU_FONT_FAMILY, SUBMENU_FONT_SIZE, SUBMENU_FONT_WEIGHT, FontStyles.Normal)
                .SetMouseOverBorderColor(SUBMENU_MOUSEOVER_BORDER_COLOR)
                .AddMenuItem(195, 18, (o, ev) =>
                {
                    // The dialogs go onto the canvas stored under "Canvas" in application
                    // properties, not onto the cnvs this panel was built with.
                    var canvas = (Canvas)Application.Current.Properties["Canvas"];

                    // A new key on every click means each launch gets its own dialog; the OK
                    // dialog and the list box dialog below each get their own key.
                    var guid = Guid.NewGuid().ToString();

                    // Title text, font and colours, passed as dialogSettings to the list box
                    // dialog; the OK dialog takes its colours as direct arguments instead.
                    var dialogSettings = new TitleSettings
                    {
                        TitleCaption = "My Question",
                        TitleFontSettings = new FontSettings { FontFamily = FONT_FAMILY, FontSize = 12, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Bold },
                        TitleMargin = new Thickness(1, 1, 1, 1),
                        TitleBackground = Brushes.Navy,
                        TitleForeground = Brushes.White,
                        TitleHeight = 30
                    };

                    // Question text for the list box dialog. Its minimum width of 257 matches the
                    // ComboItemMinWidth set just below.
                    var labelSettings = new LabelSettings
                    {
                        LabelCaption = "How did the chicken get across the road?",
                        LabelFontSettings = new FontSettings
                        {
                            FontFamily = FONT_FAMILY,
                            FontSize = 12,
                            FontStyle = FontStyles.Italic,
                            FontWeight = FontWeights.Normal
                        },
                        LabelMargin = new Thickness(4, 0, 10, 2),
                        LabelMinWidth = 257,
                        LabelForeground = Brushes.Black,
                        LabelBackground = Brushes.LightSteelBlue
                    };

                    var comboSettings = new ComboBoxSettings
                    {
                        ComboItemMinWidth = 257,
                        ComboItemBorderColor = Brushes.Blue,
                        ComboBoxStyle = ComboStyles.MouseOver,
                        ComboItemBorderThickness = new Thickness(0, 0, 0, 1),
                        ComboItemTextRows = Helpers.ItemTextRows.Double,
                        ScrollViewerWidth = 150,
                        ScrollViewerBackgroundColor = "Gainsboro",
                        ScrollViewerPressedColor = "Silver",
                        ScrollViewerMouseOverColor = "White",
                        HighlightBackgroundColor = Brushes.AliceBlue,
                        HighlightForegroundColor = Brushes.Black,
                        ScrollViewerHeight = 150
                    };

                    // A 155x145 list of 21-high double-row items. Its highlight and scroll colours
                    // are colour-name strings, while the item border colour is a Brush.
                    var listBoxSettings = new ListBoxSettings
                    {
                        HighlightForegroundColor = "Navy",
                        ItemHeight = 21,
                        ScrollViewerPressedColor = "LightSteelBlue",
                        HighlightBackgroundColor = "SeaShell",
                        ScrollViewerBackgroundColor = "Silver",
                        ScrollViewerMouseOverColor = "Navy",
                        Height = 145,
                        Width = 155,
                        ItemBorderThickness = new Thickness(0, 0, 0, 2),
                        ItemTextRows = Helpers.ItemTextRows.Double,
                        ItemMinWidth = 150,
                        ItemBorderColor = Brushes.Black
                    };

                    // The OK dialog is shown first; the list box dialog that follows needs a key of
                    // its own, as a dialog is built only when no composite has its key.
                    DialogHelpers.ShowOKDialog(canvas, guid, "hello", 297, 35, 300, Brushes.Black, new Thickness(1, 1, 1, 1), Brushes.LightSteelBlue, Brushes.Gray, Brushes.White, Brushes.White, Brushes.Blue, true);
                    // The list box dialog is sized by the numeric arguments, with a 3-wide black
                    // border. Its "1" argument matches the key of the first item added below. The
                    // selection-changed callback is empty, and the next three callbacks show the
                    // answer string, then "Cancelled", then "Closed".
                    DialogHelpers.ShowListBoxDialog(canvas, Guid.NewGuid().ToString(), 297, 44, 135, 300, 320, 300, 150, Brushes.Black, new Thickness(3, 3, 3, 3), Brushes.LightSteelBlue,
                        listBoxSettings, dialogSettings, labelSettings,

                        "1", new Thickness(4, 0, 10, 4),  Brushes.Gainsboro, Brushes.AliceBlue, Brushes.Black, Brushes.WhiteSmoke, true, Helpers.SetFocus.ListBox, 3,
                        (listBx) =>
                        {
                            // Each item is a composite with a colour name at (0,0) and a
                            // description at (1,0). Each composite gets its own string key, here
                            // "1" through "8" and then "hi".
                            listBx
                                .BeginComposite("1")
                                .AddText(0, 0, "Blue")
                                .AddText(1, 0, "Blue as water.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("2")
                                .AddText(0, 0, "Red")
                                .AddText(1, 0, "Red as apple.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("3")
                                .AddText(0, 0, "Green")
                                .AddText(1, 0, "Green as grass.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("4")
                                .AddText(0, 0, "Orange")
                                .AddText(1, 0, "Orange as pumpkin.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("5")
                                .AddText(0, 0, "Yellow")
                                .AddText(1, 0, "Yellow as taxicab.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("6")
                                .AddText(0, 0, "Purple")
                                .AddText(1, 0, "Purple as grape.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("7")
                                .AddText(0, 0, "Brown")
                                .AddText(1, 0, "Brown as dirt.")
                                .EndComposite(new ListBoxArgs());
                            listBx
                                .BeginComposite("8")
                                .AddText(0, 0, "Black")
                                .AddText(1, 0, "Black as midnight.")
                                .EndComposite(new ListBoxArgs());

                            // The Silver item also tags its first TextBlock with the "SilverClick"
                            // selector class. A single click on that TextBlock shows "fired!".
                            listBx
                                .BeginComposite("hi")
                                .AddText(0, 0, "Silver")
                                .ModifyAtXY<TextBlock, ListBox>(0, 0, txtblock => txtblock.SetSelectorClass("SilverClick"))
                                .SubscribeMouseSingleClickOnChild<TextBlock, ListBox>(0, 0, (object o3, System.Windows.Input.MouseButtonEventArgs e) => { MessageBox.Show("fired!"); })
                                .AddText(1, 0, "Silver as lining.")
                                .EndComposite(new ListBoxArgs());
                            // The list box itself is tagged "SilverClickParent" only after all
                            // nine items have been added.
                            listBx.SetSelectorClass("SilverClickParent");
                        },
                        (object o1, System.Windows.Controls.SelectionChangedEventArgs ev1) =>
                        {
                        },
                        (answer) =>
                        {
                            MessageBox.Show(answer);
                        },
                        (answer) =>
                        {
                            MessageBox.Show("Cancelled");
                        },
                        (answer) =>
                        {
                            MessageBox.Show("Closed");
                        });

                })
                .EndMenuComposite();

            brdr3
                .BeginComposite()
                .AddExisting(0, 0, menu3)
                .EndComposite();

            return brdr3;
        }

        /// <summary>
        /// Fills mnu with a plain Edit MenuItem keyed by mnuguid1 and a factory-built View item
        /// keyed by mnuguid3. The View item's three child MenuItems are keyed by mnuguid3, mnuguid4
        /// and mnuguid5. Clicking View shows "Clicked View!", each child shows its own ToString
        /// text, and the third child also closes the View sub-menu on click and on mouse leave.
        /// </summary>
        public static void BuildAeroMenu(Menu mnu, String mnuguid1, String mnuguid3, String mnuguid4, String mnuguid5)
        {
            // The Edit item is a bare MenuItem with an underscore access-key header and no click
            // handler; it is only wrapped in a composite under mnuguid1.
            var mi1 = new MenuItem();
            mi1.Header = ("_Edit");
            mnu
                .BeginComposite(mnuguid1)
                .AddExisting(0, 0, mi1)
                .EndComposite();

            // This BeginMenuComposite overload takes no sizes but does take mnuguid3 as a key. Its
            // mouse-over border colour is given twice, both gray.
            var m3 = Factory
                .BeginMenuComposite("_View", mnu, mnuguid3, Brushes.Silver, Brushes.WhiteSmoke, Brushes.Black, Brushes.Black, "Verdana", 12, FontWeights.Bold, FontStyles.Normal)
                .SetMouseOverBorderColor(Brushes.Gray, Brushes.Gray)
                .AddMenuItem((o, ev) =>
                    {
                        MessageBox.Show("Clicked View!");
                    })
                .EndMenuComposite();

            var mi3 = new MenuItem();
            mi3.Header = ("Sub-Menu 1");
            // Only the first child gets the context-menu item strategy with the colour names
            // "White", "White", "Blue"; the other two children get no such call.
            ContextMenuExt.ApplyContextMenuItemStrategy(mi3, "White", "White", "Blue");
            // The first child's composite reuses mnuguid3, the same key the View item itself was
            // created with.
            m3
                .BeginComposite(mnuguid3)
                .AddExisting(0, 0, mi3)
                .SubscribeEventOnChild<MenuItem, MenuItem, RoutedEventArgs>(
                    0, 0,
                    "Click",
                    delegate(Object o, RoutedEventArgs ev)
                    {
                        // The sender is the clicked MenuItem, so the message box text comes from
                        // the MenuItem's ToString rather than from its header alone.
                        MessageBox.Show(o.ToString());
                    })
                .EndComposite();


            var mi4 = new MenuItem();
            mi4.Header = ("Sub-Menu 2");
            m3
                .BeginComposite(mnuguid4)
                .AddExisting(0, 0, mi4)
                .SubscribeEventOnChild<MenuItem, MenuItem, RoutedEventArgs>(
                    0, 0,
                    "Click",
                    delegate(Object o, RoutedEventArgs ev)
                    {
                        MessageBox.Show(o.ToString());
                    })
                .EndComposite();

            // The third child is created inline, so it is reachable only through this composite
            // and its handlers.
            m3
                .BeginComposite(mnuguid5)
                .AddExisting(0, 0,
                    new MenuItem()
                    {
                        Header = "Sub-Menu 3"
                    })
                .SubscribeEventOnChild<MenuItem, MenuItem, RoutedEventArgs>(
                    0, 0,
                    "Click",
                    delegate(Object o, RoutedEventArgs ev)
                    {
                        MessageBox.Show(o.ToString()); // displays MenuItem
                        // MessageBox.Show blocks until dismissed, so the View drop-down is closed
                        // only after the user closes the message box.
                        m3.IsSubmenuOpen = false;
                    })
                .SubscribeEventOnChild<MenuItem, MenuItem, System.Windows.Input.MouseEventArgs>(
                    0, 0,
                    "MouseLeave",
                    delegate(Object o, System.Windows.Input.MouseEventArgs ev)
                    {
                        // Leaving the third sub-item with the mouse also closes the View sub-menu.
                        m3.IsSubmenuOpen = false;
                    })
                .EndComposite();
        }
    }
}
