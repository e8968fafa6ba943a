/*
 * Builds a demo window entirely in code and keeps its views sized to the window. The constructor
 * assembles this tree: the window holds a canvas, the canvas holds an adorner decorator and a
 * small dialog, and the decorator holds a grid with a menu row and a tab control of ten tabs.
 * Several of these controls are published in Application.Current.Properties under string keys, and
 * the tab views are registered under per-instance GUID keys. ResizeCorrectly finds them again
 * through those keys and the global store, and scales each one from the native window rectangle.
 * It runs once during construction, on every size change reported to the window, and again after
 * the content is first rendered.
 */
using FasterWPF;
using FasterWPF.Selectors;
using Selectors = FasterWPF.Selectors.Select;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Runtime.InteropServices.ComTypes;


namespace FasterWPFDemo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Sequential layout keeps the four ints in the same order and packing as the native
        /// rectangle, so the marshaler can fill the struct directly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;        // x position of upper-left corner  
            public int Top;         // y position of upper-left corner  
            public int Right;       // x position of lower-right corner  
            public int Bottom;      // y position of lower-right corner  
        }

        /// <summary>
        /// SetLastError makes a failure code available through Marshal.GetLastWin32Error; the
        /// Boolean result is not checked by the caller, which relies on the zeroed struct instead.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Sizes every view from the outer pixel rectangle of this window, so the numbers include
        /// the window frame. Before the window has a handle the rectangle cannot be read. The
        /// rectangle can come back from the native call in either orientation, so each span is
        /// taken as an absolute difference.
        /// </summary>
        private void ResizeCorrectly()
        {
            // Starts zeroed, so a call that fills nothing leaves every edge at 0.
            RECT rct = new RECT();

            // The handle is IntPtr.Zero until the window is shown. With a zero rectangle,
            // actualWidth becomes 0 - 10 = -10, and the whole sizing block below is skipped.
            GetWindowRect(new WindowInteropHelper(this).Handle, out rct);

            double actualHeight = Math.Abs(rct.Top - rct.Bottom);

            // Ten pixels are taken off the width only, not the height. For example, a rectangle
            // from Left 0 to Right 1936 gives 1926.
            double actualWidth = Math.Abs(rct.Left - rct.Right) - 10;

            // This guard is the only check on the rectangle. Any outer width of 10 pixels or less
            // leaves every control at its current size.
            if (actualWidth > 0)
            {
                // The existence check comes before the typed fetch, so a store without this key is
                // passed over rather than read.
                if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.One, "CoreControlFull1"))
                {
                    // The full-size element gets the whole height and the frame-reduced width.
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "CoreControlFull1").Height =
                        actualHeight;
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "CoreControlFull1").Width =
                        actualWidth;
                }

                // Application.Properties returns null for a key that was never set, so these casts
                // are only checks for presence. The constructor sets all three keys before the
                // first call.
                if ((Canvas)Application.Current.Properties["CoreControlFull2"] != null)
                {
                    ((Canvas)Application.Current.Properties["CoreControlFull2"]).Height = actualHeight;
                    ((Canvas)Application.Current.Properties["CoreControlFull2"]).Width = actualWidth;
                }
                if ((Menu)Application.Current.Properties["MenuControl"] != null)
                {
                    ((Menu)Application.Current.Properties["MenuControl"]).Width = actualWidth;
                }
                if ((TabControl)Application.Current.Properties["TabControl"] != null)
                {
                    ((TabControl)Application.Current.Properties["TabControl"]).Width = actualWidth;
                }

                // The list box takes 45% of the height and 33% of the width. With a 1056 by 1926
                // area, that is 475.2 by 635.58.
                if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.One, "MyListBox"))
                {
                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListBox").Height =
                        actualHeight * 0.45;

                    GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListBox").Width =
                        actualWidth * 0.33;
                }

                if (GlobalStoreService.ExistsInGlobalStore(GlobalStoreService.TabControlGuids.One, "MyListView"))
                {
                    // The list view is 21 pixels shorter and 17 pixels narrower than the list box
                    // share. The shrink applies only while the share exceeds that margin, so small
                    // windows never push the size to zero or below. For example, 1056 * 0.45 =
                    // 475.2 gives 454.2, while a share of 20 stays 20.
                    if ((actualHeight * 0.45) > 21)
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Height =
                        (actualHeight * 0.45) - 21;
                    }
                    else
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Height =
                        (actualHeight * 0.45);
                    }

                    if ((actualWidth * 0.33) > 17)
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Width =
                        (actualWidth * 0.33) - 17;
                    }
                    else
                    {
                        GlobalStoreService.GetFromGlobalStore<FrameworkElement>(GlobalStoreService.TabControlGuids.One, "MyListView").Width =
                        (actualWidth * 0.33);
                    }
                }

                Border bd = null;
                // The lookup is keyed by the same userCtlGuid1 passed to CreateTabItem1. If the
                // tab was never created or was removed, nothing is resized here.
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid1, ref bd)) //The grid / list box view
                {
                    // The resize goes to the parent user control, not to the found border. The
                    // border itself is only made visible.
                    var usrCtl = bd.GetParentFromComposite<UserControl>();
                    usrCtl.Height = actualHeight * 0.892;
                    usrCtl.Width = actualWidth * 0.99;
                    // This undoes the Collapsed state the constructor puts on this border. The
                    // first view therefore appears only after a resize that could read a real
                    // rectangle.
                    bd.Visibility = System.Windows.Visibility.Visible;
                }

                Border bd2 = null;
                // For the remaining views, the user control and the content of its tab item get
                // the same size, 89% of the height and 98.5% of the width. For example, 1056 by
                // 1926 gives 939.84 by 1897.11.
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid2, ref bd2)) //The wrap panel view
                {
                    var usrCtl2 = bd2.GetParentFromComposite<UserControl>();
                    usrCtl2.Height = actualHeight * 0.89;
                    usrCtl2.Width = actualWidth * 0.985;
                    // In this branch a tab named CustomTabItem2 must exist; First throws
                    // InvalidOperationException if no tab item matches.
                    TabItem tbItm = this.SelectFrameworkElementsByType<TabItem>().Where(tabItem => tabItem.Cast<CustomTabItem>().Name == "CustomTabItem2").First();
                    (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                    (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                } else
                {
                    // When the user control is not found, the tab content is still sized, but only
                    // if a matching tab item is present. This avoids the throw that First would
                    // raise on an empty sequence.
                    List<TabItem> tbItmList = this.SelectFrameworkElementsByType<TabItem>().Where(tbItm => tbItm.Cast<CustomTabItem>().Name == "CustomTabItem2").ToList();
                    if (tbItmList != null && tbItmList.Count > 0)
                    {
                        TabItem tbItm = tbItmList.First();
                        (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                        (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                    }
                }

                Border bd3 = null;
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid3, ref bd3)) //The rich text view
                {
                    var usrCtl3 = bd3.GetParentFromComposite<UserControl>();
                    usrCtl3.Height = actualHeight * 0.89;
                    usrCtl3.Width = actualWidth * 0.985;
                    TabItem tbItm = this.SelectFrameworkElementsByType<TabItem>().Where(tabItem => tabItem.Cast<CustomTabItem>().Name == "CustomTabItem3").First();
                    (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                    (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                }
                else
                {
                    List<TabItem> tbItmList = this.SelectFrameworkElementsByType<TabItem>().Where(tbItm => tbItm.Cast<CustomTabItem>().Name == "CustomTabItem3").ToList();
                    if (tbItmList != null && tbItmList.Count > 0)
                    {
                        TabItem tbItm = tbItmList.First();
                        (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                        (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                    }
                }

                Border bd4 = null;
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid4, ref bd4)) //The tree view
                {
                    var usrCtl4 = bd4.GetParentFromComposite<UserControl>();
                    usrCtl4.Height = actualHeight * 0.89;
                    usrCtl4.Width = actualWidth * 0.985;
                    TabItem tbItm = this.SelectFrameworkElementsByType<TabItem>().Where(tabItem => tabItem.Cast<CustomTabItem>().Name == "CustomTabItem4").First();
                    (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                    (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                }
                else
                {
                    List<TabItem> tbItmList = this.SelectFrameworkElementsByType<TabItem>().Where(tbItm => tbItm.Cast<CustomTabItem>().Name == "CustomTabItem4").ToList();
                    if (tbItmList != null && tbItmList.Count > 0)
                    {
                        TabItem tbItm = tbItmList.First();
                        (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                        (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                    }
                }

                // userCtlGuid6 is the key given to the Dock Panel tab. Only its user control is
                // sized; its tab content is not. The views keyed by userCtlGuid5, userCtlGuid7 and
                // userCtlGuid8 are not touched by this method.
                Border bd5 = null;
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid6, ref bd5)) //The dock panel view
                {
                    var usrCtl5 = bd5.GetParentFromComposite<UserControl>();
                    usrCtl5.Height = actualHeight * 0.89;
                    usrCtl5.Width = actualWidth * 0.985;
                }

                Border bd9 = null;
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid9, ref bd9)) //The group box
                {
                    var usrCtl9 = bd9.GetParentFromComposite<UserControl>();
                    usrCtl9.Height = actualHeight * 0.89;
                    usrCtl9.Width = actualWidth * 0.985;
                    TabItem tbItm = this.SelectFrameworkElementsByType<TabItem>().Where(tabItem => tabItem.Cast<CustomTabItem>().Name == "CustomTabItem9").First();
                    (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                    (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                }
                else
                {
                    List<TabItem> tbItmList = this.SelectFrameworkElementsByType<TabItem>().Where(tbItm => tbItm.Cast<CustomTabItem>().Name == "CustomTabItem9").ToList();
                    if (tbItmList != null && tbItmList.Count > 0)
                    {
                        TabItem tbItm = tbItmList.First();
                        (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                        (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                    }
                }

                Border bd10 = null;
                // Same pattern for the 3D content control tab, keyed by userCtlGuid10 and matched
                // to CustomTabItem10.
                if (Selectors.TrySelectCompositeByKey(this, userCtlGuid10, ref bd10)) //The content control 3d
                {
                    var usrCtl10 = bd10.GetParentFromComposite<UserControl>();
                    usrCtl10.Height = actualHeight * 0.89;
                    usrCtl10.Width = actualWidth * 0.985;
                    TabItem tbItm = this.SelectFrameworkElementsByType<TabItem>().Where(tabItem => tabItem.Cast<CustomTabItem>().Name == "CustomTabItem10").First();
                    (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                    (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                }
                else
                {
                    List<TabItem> tbItmList = this.SelectFrameworkElementsByType<TabItem>().Where(tbItm => tbItm.Cast<CustomTabItem>().Name == "CustomTabItem10").ToList();
                    if (tbItmList != null && tbItmList.Count > 0)
                    {
                        TabItem tbItm = tbItmList.First();
                        (tbItm.Content as FrameworkElement).Height = actualHeight * 0.89;
                        (tbItm.Content as FrameworkElement).Width = actualWidth * 0.985;
                    }
                }
            }
        }

        /// <summary>
        /// These controls are created in the constructor and shared with other code through
        /// Application.Current.Properties. ResizeCorrectly reads the menu, canvas and tab control
        /// back from there rather than from these fields.
        /// </summary>
        Menu mnu = null;
        Canvas cnvs = null;
        Border brd1 = null;
        Grid mainGrid = null;
        TabControl tabCtl = null;
        AdornerDecorator ad = null;

        string oneGUID = null;
        string threeGUID = null;

        /// <summary>
        /// Each key is a fresh GUID string made per window instance, so composites added under one
        /// key cannot collide with another's. For example, cnvsguid0 keys the dialog on the canvas,
        /// and the Cancel handler removes it by that same key.
        /// </summary>
        string cnvsguidAdorner = Guid.NewGuid().ToString();
        string cnvsguid0 = Guid.NewGuid().ToString();
        string cnvsguid1 = Guid.NewGuid().ToString();
        string cnvsguid2 = Guid.NewGuid().ToString();
        string cnvsguid3 = Guid.NewGuid().ToString();
        string dockguid3 = Guid.NewGuid().ToString();
        string dockguid4 = Guid.NewGuid().ToString();
        string dockguid5 = Guid.NewGuid().ToString();

        /// <summary>
        /// These ten keys tie each tab's user control to its lookup in ResizeCorrectly. The number
        /// in each name matches the tab-creation call it is passed to.
        /// </summary>
        string userCtlGuid1 = Guid.NewGuid().ToString();
        string userCtlGuid2 = Guid.NewGuid().ToString();
        string userCtlGuid3 = Guid.NewGuid().ToString();
        string userCtlGuid4 = Guid.NewGuid().ToString();
        string userCtlGuid5 = Guid.NewGuid().ToString();
        string userCtlGuid6 = Guid.NewGuid().ToString();
        string userCtlGuid7 = Guid.NewGuid().ToString();
        string userCtlGuid8 = Guid.NewGuid().ToString();
        string userCtlGuid9 = Guid.NewGuid().ToString();
        string userCtlGuid10 = Guid.NewGuid().ToString();
        string tabguid0 = Guid.NewGuid().ToString();
        string tabguid1 = Guid.NewGuid().ToString();
        string tabguid2 = Guid.NewGuid().ToString();
        string tabguid3 = Guid.NewGuid().ToString();
        string tabguid4 = Guid.NewGuid().ToString();
        string tabguid5 = Guid.NewGuid().ToString();
        string tabguid6 = Guid.NewGuid().ToString();
        string tabguid7 = Guid.NewGuid().ToString();
        string tabguid8 = Guid.NewGuid().ToString();
        string tabguid9 = Guid.NewGuid().ToString();
        string mgguid0 = Guid.NewGuid().ToString();
        string mgguid1 = Guid.NewGuid().ToString();
        string mgguid2 = Guid.NewGuid().ToString();
        string mgguid3 = Guid.NewGuid().ToString();
        string mnuguid0 = Guid.NewGuid().ToString();
        string mnuguid1 = Guid.NewGuid().ToString();
        string mnuguid2 = Guid.NewGuid().ToString();
        string mnuguid3 = Guid.NewGuid().ToString();
        string mnuguid4 = Guid.NewGuid().ToString();
        string mnuguid5 = Guid.NewGuid().ToString();
        string submnuguid2 = Guid.NewGuid().ToString();
        string bdrguid0 = Guid.NewGuid().ToString();
        string bdrguid1 = Guid.NewGuid().ToString();
        string bdrguid2 = Guid.NewGuid().ToString();
        string bdrguid3 = Guid.NewGuid().ToString();
        string chkguid0 = Guid.NewGuid().ToString();
        string chkguid1 = Guid.NewGuid().ToString();
        string chkguid2 = Guid.NewGuid().ToString();
        string chkguid3 = Guid.NewGuid().ToString();
        string rdoguid0 = Guid.NewGuid().ToString();
        string rdoguid1 = Guid.NewGuid().ToString();
        string rdoguid2 = Guid.NewGuid().ToString();
        string rdoguid3 = Guid.NewGuid().ToString();
        string tabheaderguid1 = Guid.NewGuid().ToString();
        string drpGuid2 = Guid.NewGuid().ToString();
        string drpGuid3 = Guid.NewGuid().ToString();
        string gridguid3 = Guid.NewGuid().ToString();
        string gridguid4 = Guid.NewGuid().ToString();
        string gridguid5 = Guid.NewGuid().ToString();
        string gridguid6 = Guid.NewGuid().ToString();
        string gridguid7 = Guid.NewGuid().ToString();
        string myBorderGuid3 = Guid.NewGuid().ToString();
        string gxguid2 = Guid.NewGuid().ToString();
        string gxguid3 = Guid.NewGuid().ToString();
        string gxguid4 = Guid.NewGuid().ToString();
        string gxguid5 = Guid.NewGuid().ToString();
        string gxguid6 = Guid.NewGuid().ToString();
        string gxguid7 = Guid.NewGuid().ToString();
        string trvguid1 = Guid.NewGuid().ToString();
        string trvguid2 = Guid.NewGuid().ToString();
        string trvguid3 = Guid.NewGuid().ToString();
        string trvguid4 = Guid.NewGuid().ToString();

        public MainWindow()
        {
            // Runs the generated XAML setup before anything in code replaces or adds to the
            // window's content.
            InitializeComponent();

            // The global stores must exist before ResizeCorrectly queries them, which happens
            // later in this constructor.
            GlobalStoreService.CreateGlobalStores();

            cnvs = new Canvas { };

            brd1 = new Border { };

            tabCtl = new TabControl();

            ad = new AdornerDecorator { };

            Background = Brushes.Gray;

            mnu = MenuBarService.CreateMenuBar();

            // The same canvas is published under both "CoreControlFull2" and "Canvas", so code
            // reading either key gets one instance.
            Application.Current.Properties["CoreControlFull2"] = cnvs;

            Application.Current.Properties["TabControl"] = tabCtl;

            Application.Current.Properties["MenuControl"] = mnu;

            Application.Current.Properties["Window"] = this;

            Application.Current.Properties["Dialog"] = brd1;

            Application.Current.Properties["AdornerDecorator"] = ad;

            Application.Current.Properties["Canvas"] = cnvs;

            // Publishes the dialog's composite key so other code can find or remove the dialog on
            // the canvas.
            Application.Current.Properties["CanvasGuid0"] = cnvsguid0.ToString();

            // The menu items receive the canvas and three more canvas keys, so menu actions can
            // place composites of their own on the canvas.
            MenuBarService.CreateMenuBarItems(mnu, cnvs, cnvsguid1, cnvsguid2, cnvsguid3);

            cnvs.Cast<Canvas>()
                .Initialize(ContainerType.Dynamic);

            var chkbx = new CheckBox();

            // The check box is built as a composite whose only content is the text "Water", placed
            // at row 0, column 0.
            chkbx.Cast<CheckBox>().
                       Initialize(ContainerType.Dynamic, true)
                         .BeginComposite<CheckBox>(chkguid0).AddText(0, 0, "Water").EndComposite();

            var chkbx2 = new RadioButton();

            // Both radio buttons are given the same "metalsGroup" string, and each carries its own
            // text.
            chkbx2.Cast<RadioButton>().
                       Initialize(ContainerType.Dynamic, false, false, "metalsGroup")
                         .BeginComposite<RadioButton>(chkguid0).AddText(0, 0, "Iron").EndComposite();

            var chkbx3 = new RadioButton();

            chkbx3.Cast<RadioButton>().
                       Initialize(ContainerType.Dynamic, false, false, "metalsGroup")
                         .BeginComposite<RadioButton>(chkguid1).AddText(0, 0, "Steel").EndComposite();

            // The dialog is a 300 by 300 border with a one-pixel black outline.
            brd1.

                  Initialize(300, 300, ContainerType.Dynamic,

                  Brushes.Black,

                  new Thickness(1),

                  Brushes.WhiteSmoke);

            // 294 = 300 - 2 * 3, so the inner item border with a 3-pixel thickness fits exactly
            // inside the 300-pixel dialog.
            brd1.BeginSettings<Border>().

                 SetItemBorderSettings<Border>(294, 294, Brushes.LightGray, new Thickness(3)).

                 EndSettings<Border>();

            //Must specify fixed non-hidden Width, or Canvas will not display the border.
            var stp = new StackPanel { };

            // The stack panel's background matches the dialog's WhiteSmoke fill.
            stp.SetBackgroundColor(Brushes.WhiteSmoke);

            stp.Cast<StackPanel>().

               Initialize(300, 300, ContainerType.Dynamic, Orientation.Vertical);

            // The dialog is added to the canvas under cnvsguid0; that key is what the Cancel click
            // and the published "CanvasGuid0" refer to.
            cnvs.BeginComposite<Canvas>(cnvsguid0).

               AddExisting<Border, Canvas>(0, 0, brd1).

               EndComposite(new CanvasArgs(300, 300, 500));

            // The border's only child is the stack panel, so everything in the dialog stacks
            // vertically inside it.
            brd1.BeginComposite<Border>(bdrguid0).

               AddExisting(0, 0, stp). //Inside the border, we add a StackPanel, which encapsulates whatever we need.

               EndComposite();

            // These settings are registered before any children are added. Each index pair matches
            // a later placement: text at 0, check box at 1, radio buttons at 2 and 3, rectangle at
            // 4, Cancel border at 5. The 215-pixel left margin pushes Cancel toward the right edge
            // of the 300-pixel dialog.
            stp.BeginSettings<StackPanel>().
                     Set<CheckBox, StackPanel>(0, 1, "Margin", new Thickness(5)).
                     Set<RadioButton, StackPanel>(0, 2, "Margin", new Thickness(5, 3, 5, 1)).
                     Set<RadioButton, StackPanel>(0, 3, "Margin", new Thickness(5, 0, 5, 3)).
                     SetTextPadding<StackPanel>(0, 0, new Thickness(3)).//Done with the text
                     Set<Rectangle, StackPanel>(0, 4, "Fill", Brushes.WhiteSmoke). //Done with the little rectangle.
                     Set<Rectangle, StackPanel>(0, 4, "Stroke", Brushes.WhiteSmoke).
                     Set<Rectangle, StackPanel>(0, 4, "Height", 150d).
                     Set<Rectangle, StackPanel>(0, 4, "Width", 100d).
                     Set<Border, StackPanel>(0, 5, "Margin", new Thickness(215, 0, 0, 0)).
                     SetFont<StackPanel>(0, 0, "Calibri", 17D, FontWeights.Bold, FontStyles.Oblique).
                     EndSettings<StackPanel>();

            // The title text takes position 0, which the padding and font settings above target.
            stp.BeginComposite().AddText(0, 0, "Dialog").EndComposite();

            // The handlers are attached to the check box's Checked and Unchecked events. The
            // predicate given for each always returns true.
            stp.BeginComposite().

               AddExisting(0, 1, chkbx).SubscribeEventOnChild<CheckBox, StackPanel>(0, 1, "Checked",

                      new RoutedEventHandler(delegate(Object o, RoutedEventArgs revargs)
                      {
                          MessageBox.Show("Checkbox has been checked!");
                      }
                      ), chbx => true
                      ).SubscribeEventOnChild<CheckBox, StackPanel>(0, 1, "Unchecked",

                      new RoutedEventHandler(delegate(Object o, RoutedEventArgs revargs)
                      {
                          MessageBox.Show("Checkbox has been un-checked!");
                      }
                      ), chbx => true
                      ).EndComposite();

            // The radio buttons go into slots 2 and 3, matching their margin settings.
            stp.BeginComposite().AddExisting(0, 2, chkbx2).EndComposite();

            stp.BeginComposite().AddExisting(0, 3, chkbx3).EndComposite();

            // MaxHeight caps the Cancel button's height at 50 pixels.
            var brdr = new Border { MaxHeight = 50 };

            brdr.Cast<Border>().

                 Initialize(double.NaN, double.NaN, ContainerType.Dynamic, Brushes.Indigo, new Thickness(2), Brushes.PowderBlue,

                 new CornerRadius(10), new Thickness(0), new Thickness(1));

            // Clicking Cancel removes the dialog from the canvas. The presence check lets a later
            // click do nothing once the dialog is already gone.
            brdr.BeginSettings<Border>().SetTextPadding<Border>(0, 0, new Thickness(4)).

                 SubscribeMouseSingleClickOnBorder<Border>((o, ev) => { if (cnvs.IsCompositeOnParent(cnvsguid0)) { cnvs.RemoveByKey(cnvsguid0); } }).EndSettings<Border>();

            // The Cancel border shows orange while the pointer is over it.
            brdr.SetMouseOverColorOnBorder(Brushes.Orange);

            brdr.BeginComposite().AddText(0, 0, "  Cancel  ").EndComposite();

            //A visual break.
            stp.BeginComposite().AddAnything<Rectangle, StackPanel>(0, 4).EndComposite();

            // Cancel is placed after the spacer rectangle, in slot 5.
            stp.BeginComposite().AddExisting(0, 5, brdr).EndComposite();

            mainGrid = new Grid();

            // The name is set so the name-based ancestor search below has a target.
            mainGrid.Name = "mainGrid";

            mainGrid.Cast<Grid>().

                  Initialize(double.NaN, double.NaN, 10, ContainerType.Dynamic, 23, 1, 1, GridUnitType.Star, 1, GridUnitType.Star, 23, GridUnitType.Pixel);

            mainGrid.ShowGridLines = false;

            mainGrid.BeginSettings<Grid>().

                       SetItemBorderSettings<Grid>(double.NaN, double.NaN, Brushes.Silver, new Thickness(2)).EndSettings<Grid>();

            // Hidden during assembly, then made visible near the end of the constructor once the
            // tree and the first resize are done.
            mainGrid.Visibility = Visibility.Hidden;

            // The menu sits in row 0 and the tab control in row 1, each as its own composite. The
            // row and column spans are then set on those composites, not on the menu or tab
            // control directly.
            mainGrid.BeginComposite<Grid>(mgguid0).AddExisting<Menu, Grid>(0, 0, mnu).EndComposite(new GridArgs(0, 0));

            mainGrid.BeginComposite<Grid>(mgguid1).AddExisting<TabControl, Grid>(1, 0, tabCtl).EndComposite(new GridArgs(1, 0));

            // The tab control's composite spans 24 rows downward from row 1, while the menu's
            // composite stays one row by one column.
            Grid.SetRowSpan(mainGrid.GetCompositeFromParent<Grid>(mgguid1), 24);
            Grid.SetColumnSpan(mainGrid.GetCompositeFromParent<Grid>(mgguid1), 1);
            Grid.SetRowSpan(mainGrid.GetCompositeFromParent<Grid>(mgguid0), 1);
            Grid.SetColumnSpan(mainGrid.GetCompositeFromParent<Grid>(mgguid0), 1);

            // The window itself is set up as a container, and the canvas becomes its content.
            this.Cast<Window>().
                  Initialize(ContainerType.Dynamic);

            this.BeginSettings<Window>().
                            SetItemBorderSettings<Window>(double.NaN, double.NaN, Brushes.Silver, new Thickness(2)).
                            EndSettings<Window>();

            this.BeginComposite<Window>().
                  AddExisting<Canvas, Window>(0, 0, cnvs).EndComposite();

            // The decorator wraps the main grid, and the decorator is in turn placed on the canvas
            // under cnvsguidAdorner.
            ad.Cast<AdornerDecorator>().
               Initialize(double.NaN, double.NaN, ContainerType.Dynamic).
               BeginComposite<AdornerDecorator>().
               AddExisting(0, 0, mainGrid).EndComposite();

            cnvs.BeginComposite<Canvas>(cnvsguidAdorner).

                     AddExisting<AdornerDecorator, Canvas>(0, 0, ad).

                     EndComposite(new CanvasArgs(0, 0, 1));

            // Gives the decorator the selector class that the class-based ancestor search below
            // looks for.
            ad.SetSelectorClassOnParent("testThisSelector");

            // Each walk starts at the main grid and climbs at most 100 parents. The walks stop at
            // the top, at the first Border, at the name "mainGrid", or at the class
            // "testThisSelector".
            FrameworkElement topmost = Selectors.RecurseUpParentFrameworkElements(false, 100, mainGrid);

            FrameworkElement borderAncestor = Selectors.RecurseUpParentFrameworkElementsUntilType(false, 100, mainGrid, "Border");

            FrameworkElement namedAncestor = Selectors.RecurseUpParentFrameworkElementsUntilName(false, 100, mainGrid, "mainGrid");

            FrameworkElement classAncestor = Selectors.RecurseUpParentFrameworkElementsUntilClass(false, 100, mainGrid, "testThisSelector");

            // The tab control is initialized before any tab item is added to it.
            TabControlService.InitTabControl(tabCtl);

            // Each tab gets its own tab key and user-control key. ResizeCorrectly later finds the
            // views through those user-control keys.
            var tbctl1 = TabControlService.CreateTabItem1("Grid / ListBox", Brushes.White, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Blue, tabguid0, tabCtl, userCtlGuid1);

            var tbctl2 = TabControlService.CreateTabItem2("Wrap Panel", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Gold, tabguid1, tabCtl, userCtlGuid2);

            var tbctl3 = TabControlService.CreateTabItem3("Rich Text", Brushes.WhiteSmoke, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Red, tabguid2, tabCtl, userCtlGuid3);

            var tbctl4 = TabControlService.CreateTabItem4("Tree View", Brushes.LightBlue, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Turquoise, tabguid3, tabCtl, userCtlGuid4);

            var tbctl5 = TabControlService.CreateTabItem5("Chart", Brushes.LightGreen, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Green, tabguid4, tabCtl, userCtlGuid5);

            var tbctl6 = TabControlService.CreateTabItem6("Dock Panel", Brushes.Lavender, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.MediumPurple, tabguid5, tabCtl, userCtlGuid6);

            var tbctl7 = TabControlService.CreateTabItem7("ToolBars / Xceed DataGrid", Brushes.LightSalmon, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Orange, tabguid6, tabCtl, userCtlGuid7);

            var tbctl8 = TabControlService.CreateTabItem8("Plain WPF DataGrid", Brushes.AliceBlue, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.Navy, tabguid7, tabCtl, userCtlGuid8);

            // This tab's background is built from four byte components instead of a named brush.
            var tbctl9 = TabControlService.CreateTabItem9("Group Box", FasterWPF.BrushExt.CreateSolidColorBrushFromRGB(173, 255, 47, 70), Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.LawnGreen, tabguid8, tabCtl, userCtlGuid9);

            // The tenth tab also takes seven color names in addition to the brushes.
            var tbctl10 = TabControlService.CreateTabItem10("Content Control 3D", Brushes.White, Brushes.Snow, Brushes.Black, Brushes.SlateGray, Brushes.LightBlue, tabguid9, tabCtl, userCtlGuid10, "Black", "LightGray", "Gold", "Gold", "White", "Silver", "Gray");

            // Actions that rebuild tabs one to three with the same arguments and keys. A recreated
            // view therefore still matches ResizeCorrectly's lookups.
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

            // The first view's border starts collapsed. ResizeCorrectly sets it back to Visible
            // once it finds the border.
            var border = Selectors.SelectCompositeByKey(this, userCtlGuid1);

            border.Visibility = Visibility.Collapsed;

            TestSelectorsEngineService.Run(this);

            // The handler-shaped delegate lets other code hook ResizeCorrectly to a routed event.
            Application.Current.Properties["ResizeCorrectly"] = new Action<object, RoutedEventArgs>((o, ev) => ResizeCorrectly());

            // A RoutedEventHandler is accepted for any routed event, so this lambda can stand in
            // for a SizeChanged handler.
            AddHandler(FrameworkElement.SizeChangedEvent, new RoutedEventHandler((s, args) => ResizeCorrectly()));

            // Maximised before the first resize. The window has no handle yet, so that resize is
            // skipped; the sizes come from its full-screen rectangle once it is shown.
            WindowState = WindowState.Maximized;

            ResizeCorrectly();

            // The tree is complete here, so the main grid is shown.
            mainGrid.Visibility = Visibility.Visible;

            // Selects a tab on the tab control through the service.
            TabControlService.SelectTab(tabCtl, 10);

        }

        /// <summary>
        /// By the time content is rendered, the window has a handle and its shown rectangle. This
        /// call is therefore the first one that can size the views from real numbers.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            ResizeCorrectly();
        }
    }
}
