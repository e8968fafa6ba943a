using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FasterWPFDemo.UserControls;
using FasterWPF;
using FasterWPF.Generators;
using Xceed.Wpf.Toolkit;
using System.Windows.Threading;
using System.Data;
using System.Windows.Documents;
using System.Reactive.Linq;

namespace FasterWPFDemo
{
    /// <summary>
    /// This demo uses a Grid to construct a vacation entry form (labels, textboxes, comboboxes, a masked TextBox,
    /// currency and percent boxes, flat buttons) and a DockPanel holding a ListBox of vacation photos with
    /// overlayed text.
    /// 
    /// Examples shown on "TabItem01" include:
    /// 
    /// -  Use of the "composite generators" (AddChildrenInColumnRange, AddComposites, AddLabelsAndFields)
    /// -  Styling of border and ScrollViewer components of ListBox
    /// -  Use of "Contemporary Style"
    /// -  Filtering and sorting a ListBox by its texts
    /// -  Visually updating things in a ListBox and Grid
    /// -  Subscribing to events on child boxes and containers
    /// -  Validating TextBoxes with error rectangles
    /// -  "Flat buttons" with "close dialog" animation
    /// -  Using "GroupBox" and adding the contemporary header to it
    /// 
    /// </summary>
    public class TabItem01 : System.Windows.Controls.UserControl, UserControls.IUserControlGuid
    {
        /// <summary>
        /// Key for the composite that hosts the whole tab inside this control. LoadUserControl
        /// passes it to BeginComposite on this control as its last layout step, so it has to be set
        /// through UserControlGuid before that call.
        /// </summary>
        private string _userCtlGuid;
        public string UserControlGuid
        {
            get
            {
                return _userCtlGuid;
            }

            set
            {
                _userCtlGuid = value;
            }
        }

        /// <summary>
        /// Key of the list item built for x = 1, a Woods item, recorded by varyEveryThirdImage
        /// while the list is filled. b_Click uses it to rename, re-image and select that item, so
        /// it stays null until LoadUserControl has run.
        /// </summary>
        private string twoGUID;
        /// <summary>
        /// Created in LoadUserControl and used again by b_Click for the selection, filter and sort,
        /// so b_Click relies on LoadUserControl having run first.
        /// </summary>
        private ListBox myListBox;
        /// <summary>
        /// One tuple per list item. Item1 picks the text and image (0, 1 or 2), Item2 is the item's
        /// GUID key, and Item3 is the running number 0 to 99 shown as the item's second text.
        /// </summary>
        private List<Tuple<int, string, int>> tList;

        /// <summary>
        /// Styles the label at cell (0,0) of this control, which LoadUserControl later adds with
        /// AddLabel as the tab title, as white Segoe UI 12 inside a gray item border 3 units thick.
        /// The tab content itself is built only in LoadUserControl.
        /// </summary>
        public TabItem01()
        {
            this.Initialize(ContainerType.ContentControlPanel);
            this.BeginSettings().SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3))
                .SetSelectorClass(0, 0, "tabLabel")
                .SetFontOnLabel(0, 0, "Segoe UI", 12, FontWeights.Normal, FontStyles.Normal)
                .SetTextColorForLabel(0, 0, Brushes.White)
                .EndSettings();
        }

        /// <summary>
        /// Builds and wires the whole tab. The order matters: handlers are attached to the buttons
        /// before the main composite that holds them exists, and the validate handler finds that
        /// composite through the captured thisComposite variable.
        /// </summary>
        public void LoadUserControl()
        {
            var myGrid = new Grid();
            myListBox = new ListBox();
            // These four values must be stored in Application.Current.Properties before this runs.
            // The as casts leave a variable null when its key is missing or holds another type,
            // and the canvas is used further down without a null check.
            var cnvs = Application.Current.Properties["Canvas"] as Canvas;
            var brd1 = Application.Current.Properties["Dialog"] as Border;
            var cnvsguid0 = Application.Current.Properties["CanvasGuid0"] as string;
            var ad = Application.Current.Properties["AdornerDecorator"] as AdornerDecorator;
            // Registers the grid and the list box in the global store under TabControlGuids.One,
            // with the names "CoreControlFull1" and "MyListBox".
            GlobalStoreService.PutInGlobalStore(GlobalStoreService.TabControlGuids.One, "CoreControlFull1", myGrid);
            GlobalStoreService.PutInGlobalStore(GlobalStoreService.TabControlGuids.One, "MyListBox", myListBox);

            #region predeclarations
            // Nine item keys, one per color. Both combo boxes reuse the same set, so one key names
            // the matching item in each box; for example cboxGreenKey selects "Green" in both.
            var cboxBlueKey = Guid.NewGuid().ToString();
            var cboxRedKey = Guid.NewGuid().ToString();
            var cboxGreenKey = Guid.NewGuid().ToString();
            var cboxOrangeKey = Guid.NewGuid().ToString();
            var cboxYellowKey = Guid.NewGuid().ToString();
            var cboxPurpleKey = Guid.NewGuid().ToString();
            var cboxBrownKey = Guid.NewGuid().ToString();
            var cboxBlackKey = Guid.NewGuid().ToString();
            var cboxSilverKey = Guid.NewGuid().ToString();
            #endregion predeclarations

            string gridguid2 = Guid.NewGuid().ToString();
            var myDockPanel2 = new DockPanel();
            // Declared as null up front so the click handlers below can capture them.
            // thisComposite is only assigned when the main composite is built, and that happens
            // before any click can run.
            Border flatButton1 = null;
            Border flatButton2 = null;
            Border thisComposite = null;
            

            myListBox.Name = "myListBox";

            #region Top Half of UI
            // top of UI - labels, textboxes, combobox

            // set the main grid of this "UserControl"
            myGrid.Background = System.Windows.Media.Brushes.WhiteSmoke;
            myGrid.Initialize(Double.NaN, Double.NaN, 27, ContainerType.VerticalPanel, 2, 3, 0.33, GridUnitType.Star, 0.5, GridUnitType.Star);
            // The 17 and 4 match the cells used below, which run from row 0 to row 16 and from
            // column 0 to column 3.
            myGrid.SetCompositeGridDimensions(17, 4, 0.33, GridUnitType.Auto, 100, GridUnitType.Auto);
            myGrid.ShowGridLines = true;

            #region Main Grid

            // Define a key to identify this "composite"
            string mainCompositeKey = Guid.NewGuid().ToString();

            // Settings name cells as (row, column) of the composite built later under
            // mainCompositeKey, so they reach the children added at those cells. For example,
            // "Lake Michigan" pre-fills the TextBox added at (1,1) and "Chicago, Illinois" the one
            // at (2,1). Calls without a cell, such as MaxHeight 30 for TextBox, carry no position.
            // The label at (0,0) spans two columns, the multi-line TextBox at (11,3) spans four
            // rows, and the "Overlay Text" TextBlock at (15,0) spans two columns.
            myGrid.BeginSettings().SetSelectorClass(0, 0, "mainLabels")
                .SetBackgroundColor(Brushes.White).SetUseLayoutRounding(true)
                .SetFont(0, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(1, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(2, 1, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(3, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(4, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(5, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(14, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(15, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(16, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(5, 3, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetFont(8, 3, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .SetTextBackground(0, 0, Brushes.Aqua)
                .SetHorizontalAlignment(1, 1, TextAlignment.Center)
                .SetHorizontalAlignment(2, 1, TextAlignment.Center)
                .SetTextEffect(0, 0, new System.Windows.Media.Effects.DropShadowEffect())
                .Set<CheckBox, Grid>("Content", "Hello World")
                .Set<TextBox, Grid>("MaxHeight", 30d)
                .Set<TextBox, Grid>(1, 1, "Text", "Lake Michigan")
                .Set<TextBox, Grid>(2, 1, "Text", "Chicago, Illinois")
                .Set<TextBox, Grid>("Margin", new Thickness(1, 3, 1, 3))
                .Set<ListBox, Grid>("Margin", new Thickness(1, 1, 1, 1))
                .SetVerticalAlignment(2, 1, VerticalAlignment.Bottom)
                .SetVerticalAlignment(3, 1, VerticalAlignment.Top)
                .SetAttachedProperty<Label, Grid>("ColumnSpan", 0, 0, (obj) => obj.SetValue(Grid.ColumnSpanProperty, 2))
                .Set<Label, Grid>("Content", "Add a New Vacation")
                .Set<Label, Grid>("HorizontalContentAlignment", HorizontalAlignment.Left)
                .Set<Label, Grid>("Background", Brushes.GhostWhite)
                .SetVerticalAlignment(0, 0, VerticalAlignment.Center)
                .SetHorizontalAlignment(0, 0, TextAlignment.Center)
                .SetHorizontalAlignment(1, 0, TextAlignment.Right)
                .SetHorizontalAlignment(3, 0, TextAlignment.Right)
                .SetHorizontalAlignment(4, 0, TextAlignment.Right)
                .SetHorizontalAlignment(5, 0, TextAlignment.Right)
                .SetHorizontalAlignment(15, 0, TextAlignment.Right)
                .SetTextPadding(15, 0, new Thickness(4))
                .SetVerticalAlignment(1, 0, VerticalAlignment.Center)
                .SetTextPadding(1, 0, new Thickness(7))
                .SetHorizontalAlignment(2, 0, TextAlignment.Right)
                .SetVerticalAlignment(2, 0, VerticalAlignment.Center)
                .SetVerticalAlignment(3, 0, VerticalAlignment.Center)
                .SetVerticalAlignment(4, 0, VerticalAlignment.Center)
                .SetVerticalAlignment(5, 0, VerticalAlignment.Center)
                .SetVerticalAlignment(5, 3, VerticalAlignment.Center)
                .SetVerticalAlignment(8, 3, VerticalAlignment.Center)
                .SetTextPadding(2, 0, new Thickness(7))
                .SetTextPadding(3, 0, new Thickness(7))
                .SetTextPadding(4, 0, new Thickness(7))
                .SetTextPadding(5, 0, new Thickness(7))
                .SetTextPadding(8, 3, new Thickness(3, 0, 0, 0))
                .SetFont(2, 0, "Arial", 11.0, FontWeights.Bold, FontStyles.Normal)
                .Set<MultiLineTextEditor, Grid>("Width", 57d)
                .SetAttachedProperty<TextBox, Grid>("RowSpan", 11, 3, (txtBox) => txtBox.SetValue(Grid.RowSpanProperty, 4))
                .SetAttachedProperty<TextBlock, Grid>("ColSpan", 15, 0, (txtBlk) => txtBlk.SetValue(Grid.ColumnSpanProperty, 2))
                .SetHorizontalAlignment(14, 0, TextAlignment.Right)
                .SetItemBorderColorAndThickness(Brushes.Blue, new Thickness(0))
                .EndSettings();

            // Padding for the "Masked TextBox:" caption at (14,0), set outside the settings chain
            // that sets the other caption paddings.
            myGrid.SetTextPadding<Grid>(14, 0, new Thickness(7));

            // First of four rounded Border buttons that share the same Initialize arguments. Each
            // one gets a single-click handler, an orange mouse-over color and one caption text at
            // (0,0).
            var borderButton = new Border();
            borderButton.MaxHeight = 50;
            borderButton.Initialize(Double.NaN, Double.NaN, ContainerType.HorizontalPanel,
                    System.Windows.Media.Brushes.Indigo, // overall border brush
                    new Thickness(2), //overall border thickness
                    System.Windows.Media.Brushes.PowderBlue,  //Background brush
                    new CornerRadius(10), // cornerradius
                    new Thickness(0), //padding
                    new Thickness(1)   // margin
                    );
            borderButton.BeginSettings().SetTextPadding(0, 0, new Thickness(4)).EndSettings();
            IDisposable dispB = null;
            // A click turns the button khaki at once and starts a 5-second timer that puts back
            // the powder blue background and the orange hover, then runs b_Click for the sorting
            // demo. Each click starts its own timer, so after clicks less than 5 seconds apart the
            // first timer to fire restores the colors.
            borderButton.SubscribeMouseSingleClickOnBorder((o, ev) =>
            {                
               borderButton.ChangeBackgroundColor(Brushes.Khaki);
               borderButton.SetMouseOverColorOnBorder(Brushes.Khaki);
               // Observable.Timer delivers its value on a scheduler thread, not on the UI thread,
               // so the color changes go back through the dispatcher with RunInUiThread.
               dispB = Observable.Timer(TimeSpan.FromSeconds(5)).Subscribe(t => base.Dispatcher.RunInUiThread(() =>
                  {
                      borderButton.ChangeBackgroundColor(Brushes.PowderBlue);
                      borderButton.SetMouseOverColorOnBorder(Brushes.Orange);
                  })); 
                b_Click(o, ev);
            });
            borderButton.SetMouseOverColorOnBorder(Brushes.Orange);
            // The button caption is the only child of this one-cell composite.
            borderButton.BeginComposite().AddText<Border>(0, 0, "Test Sorting of ListBox").EndComposite<Border, BorderArgs>(null);            

            var borderCellTestValidate = new Border();
            borderCellTestValidate.MaxHeight = 50;
            borderCellTestValidate.Initialize(Double.NaN, Double.NaN, ContainerType.HorizontalPanel,
                    System.Windows.Media.Brushes.Indigo, // overall border brush
                    new Thickness(2), //overall border thickness
                    System.Windows.Media.Brushes.PowderBlue,  //Background brush
                    new CornerRadius(10), // cornerradius
                    new Thickness(0), //padding
                    new Thickness(1)   // margin
                    );
            borderCellTestValidate.BeginSettings().SetTextPadding(0, 0, new Thickness(4)).EndSettings();
            // Checks the Location (2,1), Attraction (1,1), Flight (4,1) and Hotel (5,1) TextBoxes:
            // null or empty text shows an error rectangle, and any other text removes it. With the
            // pre-filled values only Flight is empty at first, so the first click marks that box
            // alone.
            borderCellTestValidate.SubscribeMouseSingleClickOnBorder((o, ev) =>
            {
                var comp = thisComposite.GetChildFromComposite<TextBox, Grid>(2, 1);
                if (comp.Text == null || comp.Text == "")
                {
                    comp.DisplayErrorRectangle();
                }
                else
                {
                    comp.RemoveErrorRectangle();
                }
                var comp1 = thisComposite.GetChildFromComposite<TextBox, Grid>(1, 1);
                if (comp1.Text == null || comp1.Text == "")
                {
                    comp1.DisplayErrorRectangle();
                }
                else
                {
                    comp1.RemoveErrorRectangle();
                }
                var comp2 = thisComposite.GetChildFromComposite<TextBox, Grid>(4, 1);
                if (comp2.Text == null || comp2.Text == "")
                {
                    comp2.DisplayErrorRectangle();
                }
                else
                {
                    comp2.RemoveErrorRectangle();
                }
                var comp3 = thisComposite.GetChildFromComposite<TextBox, Grid>(5, 1);
                if (comp3.Text == null || comp3.Text == "")
                {
                    comp3.DisplayErrorRectangle();
                }
                else
                {
                    comp3.RemoveErrorRectangle();
                }
                // The message is decided apart from the four checks above. The loop scans every
                // child of the grid holding the Hotel TextBox and sets error when the adorner
                // layer of the "AdornerDecorator" reports any adorner on one of them.
                // AdornerLayer.GetAdorners returns null for an element with none, hence the null
                // test before Length.
                Boolean error = false;

                foreach (UIElement row in Helpers.Cast<Grid>(thisComposite.GetChildFromComposite<TextBox, Grid>(5, 1).Parent).Children)
                {
                    if (ad.AdornerLayer.GetAdorners(row) != null && ad.AdornerLayer.GetAdorners(row).Length > 0)
                    {
                        error = true;
                    }
                }

                if (error)
                {
                    System.Windows.MessageBox.Show("Please fill in required fields!");
                }
            });
            borderCellTestValidate.SetMouseOverColorOnBorder(Brushes.Orange);
            borderCellTestValidate.BeginComposite().AddText<Border>(0, 0, "Validate TextBoxes").EndComposite<Border, BorderArgs>(null);


            // Both flat buttons go into a list so each handler can recolor the pair: the clicked
            // one turns khaki and the other goes back to powder blue, which marks whether Close or
            // Open was used last.
            flatButton1 = new Border();
            flatButton2 = new Border();
            var flatButtons = new List<Border>();
            flatButtons.Add(flatButton1);
            flatButtons.Add(flatButton2);
            flatButton1.Initialize(Double.NaN, Double.NaN, ContainerType.HorizontalPanel,
                    System.Windows.Media.Brushes.Indigo, // overall border brush
                    new Thickness(2), //overall border thickness
                    System.Windows.Media.Brushes.PowderBlue,  //Background brush
                    new CornerRadius(10), // cornerradius
                    new Thickness(0), //padding
                    new Thickness(3)   // margin
                    );
            flatButton1.BeginSettings().SetTextPadding(0, 0, new Thickness(4)).EndSettings();

            // Acts only if a composite keyed by cnvsguid0 is on the canvas. It fades opacity from
            // 1 to 0 and slides Left from 330 to 0 over half a second, and removes the composite
            // by key only after that same half second, so the animation is seen before the border
            // leaves the canvas.
            flatButton1.SubscribeMouseSingleClickOnBorder((o, ev) =>
                {
                    // animate it if it is there
                    if (cnvs.IsCompositeOnParent(cnvsguid0))
                    {
                        var aBorder = cnvs.GetCompositeFromParent(cnvsguid0);
                        aBorder.DoubleAnimate(Canvas.OpacityProperty, 1, 0, TimeSpan.FromSeconds(.5), false, false);
                        aBorder.DoubleAnimate(Canvas.LeftProperty, 330, 0, TimeSpan.FromSeconds(.5), false, false);
                        this.Dispatcher.WaitFor(TimeSpan.FromSeconds(.5), () =>
                        {
                            cnvs.RemoveByKey(cnvsguid0);
                        });
                    }
                    flatButtons[0].ChangeBackgroundColor(System.Windows.Media.Brushes.Khaki);
                    flatButtons[1].ChangeBackgroundColor(System.Windows.Media.Brushes.PowderBlue);
                });
            flatButton1.SetMouseOverColorOnBorder(Brushes.Orange);
            string flatButton1Key = Guid.NewGuid().ToString();
            flatButton1.BeginComposite(flatButton1Key)
                .AddText<Border>(0, 0, "Close Dialog")
                .EndComposite<Border, BorderArgs>(null);


            flatButton2.Initialize(Double.NaN, Double.NaN, ContainerType.HorizontalPanel,
                    System.Windows.Media.Brushes.Indigo, // overall border brush
                    new Thickness(2), //overall border thickness
                    System.Windows.Media.Brushes.PowderBlue,  //Background brush
                    new CornerRadius(10), // cornerradius
                    new Thickness(0), //padding
                    new Thickness(3)   // margin
                    );
            flatButton2.BeginSettings().SetTextPadding(0, 0, new Thickness(4)).EndSettings();

            // Adds the shared dialog border brd1 only when no composite under cnvsguid0 is on the
            // canvas, so repeated clicks add it once. It then runs the reverse of the close
            // animation, opacity 0 to 1 and Left 0 to 330 in half a second.
            flatButton2.SubscribeMouseSingleClickOnBorder((o, ev) =>
            {
                if (!cnvs.IsCompositeOnParent(cnvsguid0))
                {
                    // a border needed to be sent this time
                    var someBorder = cnvs.BeginComposite(cnvsguid0)
                    .AddExisting<Border, Canvas>(0, 0, brd1)
                    .EndComposite<Canvas, CanvasArgs>(new CanvasArgs(0, 330, 500));

                    someBorder.DoubleAnimate(Canvas.OpacityProperty, 0, 1, TimeSpan.FromSeconds(.5), false, false);
                    someBorder.DoubleAnimate(Canvas.LeftProperty, 0, 330, TimeSpan.FromSeconds(.5), false, false);
                }
                flatButtons[1].ChangeBackgroundColor(System.Windows.Media.Brushes.Khaki);
                flatButtons[0].ChangeBackgroundColor(System.Windows.Media.Brushes.PowderBlue);
            });
            flatButton2.SetMouseOverColorOnBorder(Brushes.Orange);
            string flatButton2Key = Guid.NewGuid().ToString();
            flatButton2.BeginComposite(flatButton2Key).AddText<Border>(0, 0, "Open Dialog").EndComposite<Border, BorderArgs>(null);

            #endregion

            #region Comboboxes

            // remove the dialog from the canvas if it is already there
            if (cnvs.IsCompositeOnParent(cnvsguid0))
            {
                cnvs.RemoveByKey(cnvsguid0);
            }

            // Nine color items, each a composite with the name at (0,0) and a short phrase at
            // (1,0); Green is selected at the start through its key. The SelectionChanged handler
            // cb_SelectionChanged has an empty body.
            var combo1 = new ComboBox();
            combo1.Initialize(142, 57, ContainerType.VerticalPanel, 1, 1, true, 150, ComboStyles.Custom1_GridView, Brushes.Navy, Brushes.LightGray);
            combo1.SetCompositeGridDimensions(2, 1, 93, GridUnitType.Pixel, 25, GridUnitType.Pixel);
            combo1.BeginSettings().SetItemBorderSettings(90, 50, Brushes.Black, new Thickness(2)).EndSettings();
            combo1.SubscribeEventOnParent("SelectionChanged", new SelectionChangedEventHandler(cb_SelectionChanged));            
            combo1.BeginComposite(cboxBlueKey).AddText<ComboBox>(0, 0, "Blue").AddText<ComboBox>(1, 0, "Blue as water.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxRedKey).AddText<ComboBox>(0, 0, "Red").AddText<ComboBox>(1, 0, "Red as apple.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxGreenKey).AddText<ComboBox>(0, 0, "Green").AddText<ComboBox>(1, 0, "Green as grass.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxOrangeKey).AddText<ComboBox>(0, 0, "Orange").AddText<ComboBox>(1, 0, "Orange as pumpkin.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxYellowKey).AddText<ComboBox>(0, 0, "Yellow").AddText<ComboBox>(1, 0, "Yellow as taxicab.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxPurpleKey).AddText<ComboBox>(0, 0, "Purple").AddText<ComboBox>(1, 0, "Purple as grape.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxBrownKey).AddText<ComboBox>(0, 0, "Brown").AddText<ComboBox>(1, 0, "Brown as dirt.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxBlackKey).AddText<ComboBox>(0, 0, "Black").AddText<ComboBox>(1, 0, "Black as midnight.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));
            combo1.BeginComposite(cboxSilverKey).AddText<ComboBox>(0, 0, "Silver").AddText<ComboBox>(1, 0, "Silver as lining.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(0, 0));

            combo1.SetSelectedKey(cboxGreenKey);


            // Same nine items as combo1, but in the editable style with green scroll bar colors.
            // It is handled by cb1_SelectionChanged, which shows the chosen color name.
            var combo2 = new ComboBox();
            combo2.Initialize(142, 57, ContainerType.VerticalPanel, 1, 1, true, 150, ComboStyles.Editable_Proportional, Brushes.DarkGreen, Brushes.Khaki);
            combo2.ApplyToScrollViewer("LawnGreen", "Green", "ForestGreen");
            combo2.SetCompositeGridDimensions(2, 1, 93, GridUnitType.Pixel, 25, GridUnitType.Pixel);
            combo2.BeginSettings().SetItemBorderSettings(90, 50, Brushes.Black, new Thickness(2)).EndSettings();
            combo2.SubscribeEventOnParent("SelectionChanged", new SelectionChangedEventHandler(cb1_SelectionChanged));
            
            // The SelectionChanged handler is detached before the items are added and the initial
            // selection is set, and attached again after it, so cb1_SelectionChanged fires only
            // for the user's own choices.
            combo2.UnsubscribeSelectionChangedOnParent();
            combo2.BeginComposite(cboxBlueKey).AddText<ComboBox>(0, 0, "Blue").AddText<ComboBox>(1, 0, "Blue as water.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxRedKey).AddText<ComboBox>(0, 0, "Red").AddText<ComboBox>(1, 0, "Red as apple.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxGreenKey).AddText<ComboBox>(0, 0, "Green").AddText<ComboBox>(1, 0, "Green as grass.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxOrangeKey).AddText<ComboBox>(0, 0, "Orange").AddText<ComboBox>(1, 0, "Orange as pumpkin.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxYellowKey).AddText<ComboBox>(0, 0, "Yellow").AddText<ComboBox>(1, 0, "Yellow as taxicab.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxPurpleKey).AddText<ComboBox>(0, 0, "Purple").AddText<ComboBox>(1, 0, "Purple as grape.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxBrownKey).AddText<ComboBox>(0, 0, "Brown").AddText<ComboBox>(1, 0, "Brown as dirt.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxBlackKey).AddText<ComboBox>(0, 0, "Black").AddText<ComboBox>(1, 0, "Black as midnight.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));
            combo2.BeginComposite(cboxSilverKey).AddText<ComboBox>(0, 0, "Silver").AddText<ComboBox>(1, 0, "Silver as lining.").EndComposite<ComboBox, ComboBoxArgs>(new ComboBoxArgs(1, 0));

            combo2.SetSelectedKey(cboxGreenKey);
            combo2.SubscribeEventOnParent("SelectionChanged", new SelectionChangedEventHandler(cb1_SelectionChanged));

            #endregion

            #region Multiline Textbox, MaskedTextbox, Currency and Percent Text boxes

            // Multi-line TextBox with enough text to show its vertical scroll bar. It is placed at
            // (11,3), where the settings above give it a row span of 4.
            var multilineTextBox1 = new TextBox();
            multilineTextBox1.InitializeForScrollViewerSupport(100.0, 150.0, 140.0);
            multilineTextBox1.ApplyToScrollViewer("PowderBlue", "White", "Blue");
            multilineTextBox1.Text = "This is an example\n of a\n multi-line textbox with enough text in it to trigger the vertical scrollbar to display.";

            // The main form: captions in column 0 and inputs in column 1, with the numeric, editor
            // and multi-line boxes in column 3. The result is kept in thisComposite so the
            // validate handler can find its TextBoxes by cell. The currency box uses the .NET
            // format "C2", and the percent box uses "P2", which shows a value multiplied by 100.
            // That is why its decimal arguments stay within 0.00 and 1.00 while its caption says
            // "Max 100.00"; for example, 1.00 shows as 100.00 %.
            thisComposite =
                myGrid.BeginComposite(mainCompositeKey)
                .ShowGridLinesOnGridComposite<Grid>()
                .AddAnything<Label, Grid>(0, 0)
                .SubscribeEventOnContainer<Grid, Grid>("GotFocus", new RoutedEventHandler((sender, e) => System.Windows.MessageBox.Show("GotFocus " + e.Source.ToString())))
                .SubscribeMouseSingleClickOnContainer<Grid, Grid>((o, ev) =>
                System.Windows.MessageBox.Show("singleclick!"))
                .AddText<Grid>(1, 0, "Attraction:")
                .AddText<Grid>(2, 0, "Location:")
                .AddText<Grid>(4, 0, "Flight:")
                .AddText<Grid>(5, 0, "Hotel:")
                .AddText<Grid>(3, 0, "Parking Garage Color:")
                .AddText<Grid>(14, 0, "Masked TextBox:")
                .AddText<Grid>(15, 0, "Overlay Text")
                .AddText<Grid>(5, 3, "Currency (Max $999.99):")
                .AddText<Grid>(8, 3, "Percent (Max 100.00):")
                .AddAnything<TextBox, Grid>(1, 1)
                .AddAnything<TextBox, Grid>(2, 1)
                .SubscribeEventOnChild<TextBox, Grid>(2, 1, "TextChanged", new TextChangedEventHandler((sender, e) => System.Windows.MessageBox.Show("Text Changed Added Length: " + e.Changes.ToList().FirstOrDefault().AddedLength.ToString())))
                .AddExisting<ComboBox, Grid>(3, 1, combo1)
                .AddAnything<TextBox, Grid>(4, 1)
                .AddAnything<TextBox, Grid>(5, 1)
                .AddExisting<Border, Grid>(7, 1, borderButton)
                .AddExisting<Border, Grid>(8, 1, flatButton1)
                .AddExisting<Border, Grid>(9, 1, flatButton2)
                .AddExisting<Border, Grid>(10, 1, borderCellTestValidate)
                .AddExisting<ComboBox, Grid>(11, 1, combo2)
                .AddText<Grid>(12, 1, " ")
                .AddAnything<DatePicker, Grid>(13, 1)
                .AddFixedLengthMaskedTextBox<Grid>(14, 1, "(219) 999-9999", "(000) 000-0000", true, true)
                .AddNumericTextBox<Grid>(7, 3, 100.0, 30.0, 299.99m, 999.99m, 0.00m, 1.00m, "C2", true)
                .AddNumericTextBox<Grid>(9, 3, 100.0, 30.0, 0.99m, 1.00m, 0.00m, 0.010m, "P2", true)
                .AddAnything<MultiLineTextEditor, Grid>(10, 3)
                .AddExisting<TextBox, Grid>(11, 3, multilineTextBox1)
                .EndComposite<Grid, GridArgs>(new GridArgs(0, 0));
            // Removes, by the composite key, the single-click container handler attached in the
            // chain above, so the "singleclick!" box no longer appears.
            myGrid.UnsubscribeMouseSingleClickOnContainerByKey<Grid>(mainCompositeKey);
            // Pre-fills Hotel, so at first only Flight fails the validate check.
            thisComposite.GetChildFromComposite<TextBox, Grid>(5, 1).Text = "hi!";

            // The heading label at (0,0) gets its content "Add a New Vacation" from the settings.
            // Here it gets a blue bottom rule, a 2-unit bottom margin and a Tahoma 20 semibold
            // font.
            Label label1 = myGrid.GetChildFromParent<Label, Grid>(mainCompositeKey, 0, 0);
            label1.VerticalAlignment = VerticalAlignment.Center;
            label1.BorderBrush = Brushes.Blue;
            label1.BorderThickness = new Thickness(0, 0, 0, 2);
            label1.Margin = new Thickness(0, 0, 0, 2);
            FontExt.ApplyFontSettings(new FontSettings() { FontFamily = "Tahoma", FontSize = 20, FontWeight = FontWeights.SemiBold, FontStyle = FontStyles.Normal }, label1);
            // The whole main composite is backed with GhostWhite, which differs from the
            // WhiteSmoke of the grid behind it.
            var borderComposite = myGrid.GetCompositeFromParent(mainCompositeKey);
            borderComposite.Background = Brushes.GhostWhite;
            #endregion
            #endregion


            #region DockPanel and configured ListBox

            #region DockPanel
            // vacation photos
            var getPhotosKey = Guid.NewGuid().ToString();
            // The DockPanel holds only the list box, docked to the top; with LastChildFill that
            // last child takes the remaining space.
            myDockPanel2.Initialize(Double.NaN, Double.NaN, ContainerType.HorizontalPanel, 5, 3);
            myDockPanel2.LastChildFill = true;
            myDockPanel2.Background = System.Windows.Media.Brushes.GhostWhite;

            myDockPanel2.BeginComposite(getPhotosKey)
                .AddExisting<ListBox, DockPanel>(0, 0, myListBox)
                .EndComposite<DockPanel, DockArgs>(new DockArgs(Dock.Top));

            // Second composite in the main grid, at GridArgs(0,1): a heading label at (0,0) and
            // the DockPanel with the photo list at (2,0), added through a callback that uses
            // gridguid2 as the key.
            myGrid.AddComposite(gridguid2, new GridArgs(0, 1),
                container =>
                    container.AddAnything<Label, Grid>(gridguid2, 0, 0)
                             .AddExisting<DockPanel, Grid>(gridguid2, 2, 0, myDockPanel2)
            );
            // Styled the same way as the form heading above, so both sections look alike, but with
            // its own text.
            Label headingLabel = myGrid.GetChildFromParent<Label, Grid>(gridguid2, 0, 0);
            headingLabel.Content = "View Vacation Photos";
            headingLabel.VerticalAlignment = VerticalAlignment.Center;
            headingLabel.BorderBrush = Brushes.Blue;
            headingLabel.BorderThickness = new Thickness(0, 0, 0, 2);
            headingLabel.Margin = new Thickness(0, 0, 0, 2);
            FontExt.ApplyFontSettings(new FontSettings() { FontFamily = "Tahoma", FontSize = 20, FontWeight = FontWeights.SemiBold, FontStyle = FontStyles.Normal }, headingLabel);
            var compo3 = myGrid.GetCompositeFromParent(gridguid2);
            compo3.Background = Brushes.GhostWhite;
            #endregion

            #region ListBox
            // Detaches, by gridguid2, the border double-click on the composite that was just
            // created.
            myGrid.UnsubscribeMouseDoubleClickOnBorderByKey(gridguid2);
            myListBox.Initialize(Double.NaN, Double.NaN, ContainerType.VerticalPanel, 5, 3);
            myListBox.UseWrapPanel();
            myListBox.SetCompositeGridDimensions(2, 3, 193, GridUnitType.Pixel);
            // Item settings for the list: the image at (0,0) stretched to fill, the row 1 texts
            // styled through the "mainFont" and "mainColor" keys, and custom scroll bar colors,
            // arrow paths and step timings. Double-click is subscribed only for items whose (1,0)
            // text contains "Lake". Given the cycle in populateTuple, these are the items numbered
            // 0, 3, 6 and so on up to 99.
            myListBox.BeginSettings()
                .SetBackgroundColorOnItemsControl(BrushExt.CreateGradientBrush("#DDDDDD", 25.0d, "#33AAFF", 25, 1, 50, 1, 50))
                .CreateFontStyleKey("mainFont", "Segoe UI", 27, FontWeights.Bold, FontStyles.Normal)
                .CreateColorStyleKey("mainColor", Brushes.Snow)
                .SetItemBorderColorAndThickness(Brushes.MidnightBlue, new Thickness(0, 0, 1, 0))
                .SetImageMargin(0, 0, new Thickness(0, 0, 0, 0))
                .SetImageStretch(0, 0, Stretch.Fill)
                .SetImageHorizontalAlignment(0, 0, HorizontalAlignment.Left)
                .SetTextPadding(0, 1, new Thickness(0, 5, 0, 10))
                .SetTextPadding(0, 2, new Thickness(0, 10, 0, 10))

                .SubscribeMouseDoubleClickOnBorder(my_MouseDoubleClick, item => item.GetText<ListBox>(1, 0).Contains("Lake"))
                .SubscribeSelectionChangedOnParent(myListBox_SelectionChanged)

                // Change the colors of the scrollbars, their buttons and thumbs
                .SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                .SetVerticalScrollUpButtonColors("White", "Orange", "White", "#0088FF", "#DDDDDD", "0", "Gray", new Thickness(1), "Black", "Orange", "M 0 4 L 7 4 L 3.5 0 Z")
                .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                .SetVerticalScrollDownButtonColors("White", "Orange", "#DDDDDD", "#0088FF", "White", "0", "Gray", new Thickness(1), "Black", "Orange", "M 0 0 L 3.5 4 L 7 0 Z")
                .SetVerticalScrollThumbColors("#0088FF", "#0088FF", "Gray", "#DDDDDD", "1", "1")

                .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                .SetHorizontalScrollRightButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE", new Thickness(1), "Black", "Orange", "M 0 0 L 4 4 L 0 8 Z")
                .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                .SetHorizontalScrollLeftButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE", new Thickness(1), "Black", "Orange", "M 4 0 L 4 8 L 0 4 Z")
                .SetHorizontalScrollThumbColors("#0088FF", "#0088FF", "Gray", "#DDDDDD", "1", "1")
                .SetScrollViewerCornerRectangleColor(Brushes.White)

                .SetFontToRowByStyleKey("mainFont", 1, 0, 2)
                .SetTextColorToRowByStyleKey("mainColor", 1, 0, 2)
                .SetVerticalAlignment(0, 1, VerticalAlignment.Center)
                .SetHorizontalAlignment(1, 0, TextAlignment.Center)
                .SetVerticalAlignment(0, 2, VerticalAlignment.Center)
                .SetTextWrapping(0, 1, TextWrapping.Wrap)
                .SetTextMaxHeight(0, 1, 50)
                .SetTextMaxWidth(0, 1, 300)
                .SetUseLayoutRounding(true)
                .SetHorizontalAlignment(0, 1, TextAlignment.Right)

                .SetVerticalScrollDownStepDelayAndInterval(1, 30, 3)
                .SetVerticalPageDownStepDelayAndInterval(25, 30, 3)
                .SetHorizontalScrollRightStepDelayAndInterval(10, 30, 3)
                .SetHorizontalPageRightStepDelayAndInterval(25, 30, 3)
                .SetVerticalThumbStep(1)
                .SetHorizontalThumbStep(1)
                .SetVerticalPageUpStepDelayAndInterval(25, 30, 3)
                .SetVerticalScrollUpStepDelayAndInterval(1, 30, 3)
                .SetHorizontalPageLeftStepDelayAndInterval(25, 30, 3)
                .SetHorizontalScrollLeftStepDelayAndInterval(10, 30, 3)
                .SetSelectedContentControlColor(System.Windows.Media.Colors.LightBlue)
                .EndSettings();
            #endregion
            #endregion
            
            // populates tList
            tList = new List<Tuple<int, string, int>>();
            // Builds tList for x = 0 to 99. Since i cycles 0, 1, 2, 0, and so on, each tuple's
            // Item1 equals x % 3; for example x = 7 gives Item1 = 1.
            int i = 0;
            Enumerable.Range(0, 100).ToList().ForEach(x =>
            {
                i = populateTuple(i, x);
            });
            // One list item per tuple, keyed by its GUID. The image is at (0,0), the type text at
            // (1,0) (such as " Woods #: ") and the number at (1,1) (such as "1: "). Each item's
            // container gets a light coral mouse-over.
            tList.ForEach(tup =>
            {
                string varyText, varyImage;
                varyEveryThirdImage(tup, out varyText, out varyImage);

                myListBox
                    .BeginComposite(tup.Item2)
                    .AddImage<ListBox>(0, 0, varyImage, UriKind.Absolute, Double.NaN, 1, 2)
                    .AddText<ListBox>(1, 0, varyText + ": ")                    
                    .AddText<ListBox>(1, 1, tup.Item3 + ": ")                    
                    .SetMouseOverColorOnContainer<Grid, ListBox>(Brushes.LightCoral)
                    .EndComposite<ListBox, ListBoxArgs>(null);
            });
            myListBox.Margin = new Thickness(3);
            // Paints the type text at (1,0) navy, once directly and once through a TextBlock
            // style, and the number text at (1,1) gray.
            myListBox.UpdateTextBlocks(1, 0, txb1 => txb1.Background = Brushes.Navy);      
            myListBox.UpdateViaStyle<TextBlock, ListBox>(1, 0, typeof(TextBlock), TextBlock.BackgroundProperty, Brushes.Navy);
            myListBox.UpdateTextBlocks(1, 1, txb1 => txb1.Background = Brushes.Gray);   
            
            // Places the title label at (0,0), which the constructor styled, and the main grid at
            // (0,1) inside this control under _userCtlGuid.
            this.BeginComposite(_userCtlGuid).AddLabel<UserControl>(0, 0, "Tab Item 1 -  Grid / ListBox Example", Brushes.Blue)
                .AddExisting<Grid, UserControl>(0, 1, myGrid).EndComposite<UserControl, UserControlArgs>(null);
            // Moves the "Overlay Text" TextBlock from (15,0) to row 0, column 0 of its parent grid
            // and turns it white, so it lies over the heading cell; the settings gave it a column
            // span of 2.
            var txbkCheck = myGrid.GetChildViaLookupDictionary<TextBlock, Grid>(mainCompositeKey, 15, 0);
            txbkCheck.Foreground = Brushes.White;
            Grid.SetColumn(txbkCheck, 0);
            Grid.SetRow(txbkCheck, 0);

            // Drops the GotFocus handler attached in the main composite chain, so focusing a child
            // no longer shows a message box.
            myGrid.UnsubscribeContainerEventByKey<Grid>("GotFocus", mainCompositeKey);

            #region StackPanel
            //test stackpanel elements
            StackPanel stk = new StackPanel();
            stk.Height = Double.NaN;
            stk.Width = Double.NaN;
            stk.Background = Brushes.LightBlue;

            var gridSettings = myGrid.CompositeGridDimensions(Double.NaN, Double.NaN, 1, 3, 0.33, GridUnitType.Star, 100, GridUnitType.Auto);

            // Runs on each StackPanel composite. It initializes the panel at 330 by 330 with
            // vertical orientation and adds a double-click message. It also gives the labels at
            // (1,1), (1,2) and (1,3) a 43 by 43 size with Aqua, LightBlue and Violet backgrounds;
            // these are the cells filled with "1", "2" and "3" below.
            Action<StackPanel> act = (protx) =>
            {
                protx.Initialize(330, 330, ContainerType.HorizontalPanel, Orientation.Vertical);
                protx.SubscribeMouseDoubleClickOnParent((o, ev) => System.Windows.MessageBox.Show("mouse double click!"));
                protx.BeginSettings().Set<Label, StackPanel>(1, 1, "Width", 43d).Set<Label, StackPanel>(1, 1, "Height", 43d).Set<Label, StackPanel>(1, 1, "Background", Brushes.Aqua).Set<Label, StackPanel>(1, 1, "Foreground", Brushes.Black)
                            .Set<Label, StackPanel>(1, 2, "Width", 43d).Set<Label, StackPanel>(1, 2, "Height", 43d).Set<Label, StackPanel>(1, 2, "Background", Brushes.LightBlue).Set<Label, StackPanel>(1, 2, "Foreground", Brushes.Black)
                            .Set<Label, StackPanel>(1, 3, "Width", 43d).Set<Label, StackPanel>(1, 3, "Height", 43d).Set<Label, StackPanel>(1, 3, "Background", Brushes.Violet).Set<Label, StackPanel>(1, 3, "Foreground", Brushes.Black)
                            .EndSettings();
            };

            // Two batches of StackPanel composites are built from the template stk. Only the keys
            // of the second batch are kept, and composite1Keys[1] picks the panel looked up at
            // (0,1).
            myGrid.AddComposites<StackPanel>(0, 1, 0, 2, 0, 2, stk, act, gridSettings);
            List<string> composite1Keys = myGrid.AddComposites<StackPanel>(0, 1, 1, 0, 1, 1, stk, act, gridSettings);
            string stkGuid = Guid.NewGuid().ToString();
            StackPanel stackpanelAtCell1_1 = myGrid.GetChildViaLookupDictionary<StackPanel, Grid>(composite1Keys[1].ToString(), 0, 1);
            // Adds labels from the template in one call and returns a single key for them. The
            // callback makes each label seashell with a black border, and coral when
            // itemAlternator is 1.
            string labelKey = stackpanelAtCell1_1.AddChildrenInColumnRange<Label>(0, 1, 4, new Label() { Width = 45, Height = 45 }, (int itemAlternator, Label lb) => { lb.Background = Brushes.SeaShell; lb.BorderBrush = Brushes.Black; if (itemAlternator == 1) { lb.Background = Brushes.Coral; } }
                                                                 );
            // set the content of each label to its index
            1.ApplyLoop(4, y => stackpanelAtCell1_1.GetChildViaLookupDictionary<Label, StackPanel>(labelKey, 0, y).Content = y.ToString());

            // use a composite as a "container" for adding labels
            stackpanelAtCell1_1.BeginComposite(stkGuid)
                .AddAnything<Label, StackPanel>(1, 1)
                .AddAnything<Label, StackPanel>(1, 2)
                .AddAnything<Label, StackPanel>(1, 3)
                .EndComposite<StackPanel, StackPanelArgs>(null);

            // These three labels get the sizes and colors set in act, so they show as 43-unit
            // squares holding 1, 2 and 3.
            stackpanelAtCell1_1.GetChildViaLookupDictionary<Label, StackPanel>(stkGuid, 1, 1).Content = "1";
            stackpanelAtCell1_1.GetChildViaLookupDictionary<Label, StackPanel>(stkGuid, 1, 2).Content = "2";
            stackpanelAtCell1_1.GetChildViaLookupDictionary<Label, StackPanel>(stkGuid, 1, 3).Content = "3";
            

            // Template rectangle at least 43 by 43 with a black outline. The callback fills it
            // silver when the flag is 0 and blue for any other value.
            Rectangle rectA = new Rectangle() { MinHeight = 43, MinWidth = 43, Stroke = Brushes.Black };
            Action<int, Rectangle> rectAAct = (alternatorFlag, rectangle) => { if (alternatorFlag == 0) { rectangle.Fill = Brushes.Silver; } else { rectangle.Fill = Brushes.Blue; } };
            stackpanelAtCell1_1.AddComposites(2, 0, 0, 4, rectA, rectAAct, Orientation.Vertical);
            #endregion
            #region GroupBox - using "Contemporary Style" Group Box Header   

            // The key is kept as a string because the composite methods take string keys.
            Guid gbKey = Guid.NewGuid();
            string gbComposite = gbKey.ToString();
            var mygb = new GroupBox();
            mygb.Margin = new Thickness(4);
            mygb.Padding = new Thickness(4);
            // Pass Header description to get a "Contemporary Style" Header
            mygb.CreateGroupBoxHeader("Test Generator", Brushes.Navy, Brushes.White, "Segoe UI", 12, FontWeights.SemiBold, FontStyles.Normal, Brushes.Navy, new Thickness(2));
            mygb.Initialize(300, 300, ContainerType.GroupBoxPanel);


            // Third composite in the main grid, at GridArgs(1,2). It holds only the GroupBox and
            // shows a message when the GroupBox is clicked.
            myGrid
            .BeginComposite(gbComposite)
            .AddExisting<GroupBox, Grid>(0, 1, mygb)
            .SubscribeMouseSingleClickOnChild<GroupBox, Grid>(0, 1, (o, ev) => System.Windows.MessageBox.Show("Hey! You clicked on the GroupBox."))
            .EndComposite<Grid, GridArgs>(new GridArgs(1, 2));

            // Template for the captions: white text on cornflower blue in a 115 by 39 label.
            Label label1_a = new Label();
            label1_a.Width = 115; label1_a.Height = 39; label1_a.Margin = new Thickness(17, 5, 7, 5); label1_a.Background = Brushes.CornflowerBlue; label1_a.Foreground = Brushes.White;

            // Only a flag value of 4 turns a label silver; any other value keeps the template's
            // cornflower blue.
            Action<int, Label> labelAct_a = (alternatorFlag, lbl) => { if (alternatorFlag == 4) { lbl.Background = Brushes.Silver; } };

            TextBox textBox_a = new TextBox();
            textBox_a.Width = 150; textBox_a.Height = 39; textBox_a.Margin = new Thickness(7, 5, 7, 5); textBox_a.Background = Brushes.AliceBlue;
            // The fields keep the template look as given; this callback does nothing.
            Action<int, TextBox> txtAct_a = (curIndx, txtBx) => { };

            var stringParamsA = new List<string>();
            stringParamsA.Add("Label 1");
            stringParamsA.Add("Label 2");
            stringParamsA.Add("Long Label 3");
            stringParamsA.Add("Label 4");
            stringParamsA.Add("Label 5");
            // Five caption texts for the label and field pairs; "Long Label 3" is longer text in
            // the same 115-unit label width.
            mygb.AddLabelsAndFields(stringParamsA, 0, 0, 4, 41, label1_a, labelAct_a, textBox_a, txtAct_a);


            #endregion
        }

        /// <summary>
        /// Chooses text and image from Item1: 0 gives " Lake #" with lake.bmp, 1 gives " Woods #"
        /// with woods.bmp, and 2 gives " Desert #" with desert.bmp. Any other value leaves both
        /// empty, a value populateTuple never produces. It also records the key of the tuple whose
        /// Item3 is 1 in twoGUID.
        /// </summary>
        private void varyEveryThirdImage(Tuple<int, string, int> tup, out string varyText, out string varyImage)
        {
            // Item3 is the running number, so this matches only the item for x = 1. Its Item1 is
            // 1, so it is a Woods item, which b_Click later turns into the Sunset item.
            if (tup.Item3 == 1)
            {
                twoGUID = tup.Item2;
            }
            int i = tup.Item1;
            varyText = "";
            varyImage = "";                        
            if (i == 0)
            {
                varyText = " Lake #";
                // siteoforigin pack URIs read the image from an Images folder at the application's
                // site of origin, not from embedded resources.
                varyImage = "pack://siteoforigin:,,,/Images/lake.bmp";
            }
            if (i == 1)
            {
                varyText = " Woods #";
                varyImage = "pack://siteoforigin:,,,/Images/woods.bmp";
            }
            if (i == 2)
            {
                varyText = " Desert #";
                varyImage = "pack://siteoforigin:,,,/Images/desert.bmp";
            }
        }


        /// <summary>
        /// Appends a tuple for x with the current i and a fresh GUID, then returns the next i: 0
        /// becomes 1, 1 becomes 2, and 2 wraps back to 0. For example, i = 2 and x = 5 adds (2,
        /// key, 5) and returns 0.
        /// </summary>
        private int populateTuple(int i, int x)
        {
            tList.Add(new Tuple<int, string, int>(i, Guid.NewGuid().ToString(), x));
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

        /// <summary>
        /// WPF raises SelectionChanged also when code changes the selection, so the SetSelectedKey
        /// in b_Click shows the Sunset item's key here. The check skips events for which
        /// StillHasItemSelected is false.
        /// </summary>
        private void myListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListBoxExt.StillHasItemSelected(e))
            {
                System.Windows.MessageBox.Show(ListBoxExt.SelectedKey(e));                
            }
        }

        /// <summary>
        /// Runs after each click on the sorting button. It first shows every text of the selected
        /// item, or asks for a selection. It then relabels the twoGUID item " Sunset:" with the
        /// sunset image, selects it, and filters and sorts the list. It needs LoadUserControl to
        /// have filled the list and set twoGUID.
        /// </summary>
        private void b_Click(object sender, RoutedEventArgs e)
        {
            var contentControl = myListBox.SelectedContentControl();
            if (contentControl != null)
            {
                contentControl.GetTextRuns<Grid, ListBox>().ForEach(str => System.Windows.MessageBox.Show(str.ToString()));
            }
            else
            {
                System.Windows.MessageBox.Show("Please select an item!");
            }

            // Only the (1,0) text changes, so the Sunset item keeps its number text "1: ".
            TextBlock txtBlk = myListBox.UpdateTextByKey(twoGUID, 1, 0, " Sunset:");
            myListBox.UpdateImageByKey(twoGUID, 0, 0, "pack://siteoforigin:,,,/Images/sunset.bmp", UriKind.Absolute);
            // The settings subscribed double-click only for "Lake" items, and this item started as
            // a Woods item, so the TextBlock returned above is subscribed here.
            myListBox.SubscribeMouseDoubleClickOnBorder(txtBlk);

            myListBox.SetSelectedKey(twoGUID);

            // Keeps items whose (1,0) text holds Woods, Desert or Sunset and whose (1,1) text
            // holds the digit 1. For example, x = 1 (Sunset, "1: ") and x = 10 (Woods, "10: ")
            // stay, while x = 4 (Woods, "4: ") and x = 12 (Lake, "12: ") go.
            myListBox.FilterByText1And2(1, 0, 1, 1, (tuple) => { return (tuple.Item1.Contains("Woods") || tuple.Item1.Contains("Desert") || tuple.Item1.Contains("Sunset")) && tuple.Item2.Contains('1'); });
            // Orders the remaining items by the (1,0) text descending and, among equal texts, by
            // the (1,1) text ascending.
            myListBox.SortByText1AndThenBy2(1, 0, 1, 1, CommonExt.SortOrder.Desc, CommonExt.SortOrder.Asc);
        }

        /// <summary>
        /// Attached to combo1 and left empty, so choices in that box show nothing.
        /// </summary>
        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs scea)
        {
        }

        /// <summary>
        /// Shows the key of the double-clicked item; through the subscriptions above, this fires
        /// for the "Lake" items and the Sunset TextBlock.
        /// </summary>
        private void my_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            System.Windows.MessageBox.Show(e.GetKey(sender));
        }

        /// <summary>
        /// AddedItems is empty when a selection is only removed, hence the guard. Each item is a
        /// Border composite whose (0,0) text is the color name, so choosing Red shows "ComboBox
        /// Selected Changed: Red".
        /// </summary>
        private void cb1_SelectionChanged(object sender, SelectionChangedEventArgs scea)
        {
            if (scea != null && scea.AddedItems != null && scea.AddedItems.Count > 0)
            {
                System.Windows.MessageBox.Show("ComboBox Selected Changed: " + Helpers.Cast<Border>(scea.AddedItems[0]).GetText<ComboBox>(0, 0).ToString());
            }

        }
    }
}
