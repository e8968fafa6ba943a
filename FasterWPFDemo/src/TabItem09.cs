/*
 * Builds a demo tab as a horizontal-panel user control. Its composite holds a caption label, a
 * scroll viewer, two flat buttons and two list boxes. The scroll viewer wraps a group box whose
 * canvas shows an editable attraction form. Each button click records which transition to use,
 * disables both buttons and flips the group box's IsEnabled. The IsEnabledChanged handler then
 * animates from the current composite on the canvas to a rebuilt one (read-only text when
 * disabled, text boxes when enabled), copying the two field values across. A completion callback
 * removes the old composite and re-enables the buttons. Selecting in the first list box rebuilds
 * the second, and selecting in the second shows a dialog.
 */
namespace FasterWPFDemo
{
    using FasterWPF;
    using FasterWPF.Dialogs;
    using FasterWPFDemo.UserControls;
    using System;
    using System.Linq;
    using System.Reactive;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Tab content whose layout is built in two stages. The constructor sets the panel type and
    /// per-cell settings, and LoadUserControl builds the whole composite tree.
    /// </summary>
    public class TabItem09 : System.Windows.Controls.UserControl, IUserControlGuid
    {
        #region Data Members

        /// <summary>
        /// Key of this control's top-level composite. BeginComposite uses it in LoadUserControl,
        /// and the button handlers and finishTransition use it to look up the buttons, so it must
        /// be assigned before LoadUserControl runs.
        /// </summary>
        public string UserControlGuid
        {
            get { return _userCtlGuid; }
            set { _userCtlGuid = value; }
        }

        /// <summary>
        /// Backing field for UserControlGuid; it starts null and is read directly by the lambdas in
        /// LoadUserControl.
        /// </summary>
        private string _userCtlGuid = null;

        /// <summary>
        /// Assigned in LoadUserControl, which creates a new scroll viewer on each call.
        /// </summary>
        private ScrollViewer scvw = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Fixes the layout type and the styling of the top-level cells only. No children exist
        /// until LoadUserControl is called.
        /// </summary>
        public TabItem09()
        {
            // Declares the top-level container as a horizontal panel, so the composite positions
            // added later (0,0 to 0,6) are laid out side by side.
            UserControlExt.Initialize(this, ContainerType.HorizontalPanel);

            // Styles the first label with the "tabLabel" selector class, widens the label at
            // position (0,4) to 159, and gives every item a gray border of thickness 3.
            this

                .BeginSettings<UserControl>()

                .SetSelectorClass(0, 0, "tabLabel")
                    .Set<Label, UserControl>(0, 4, "Width", 159.0)
                    .SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3))

                .EndSettings();
        }

        #endregion

        /// <summary>
        /// Creates the nested containers, wires the toggle and selection handlers, and adds
        /// everything under the UserControlGuid key. Keys are generated fresh on each call, so
        /// lookups inside the handlers only match the tree built by the same call.
        /// </summary>
        public void LoadUserControl()
        {
            #region Guids

            // Key for the scroll viewer's composite, which holds the group box.
            string gpScvwUserCtlGuid = Guid.NewGuid().ToString();
            // Key for the group box's composite. The handler uses it with (0,0) to find the
            // canvas.
            string groupBoxGuid = Guid.NewGuid().ToString();
            // Key of the editable form composite (text boxes, image, labels). The initial form and
            // every rebuilt editable form reuse this key.
            string canvasGuid = Guid.NewGuid().ToString();
            // Key of the read-only composite shown while the group box is disabled.
            string canvasGuid2 = Guid.NewGuid().ToString();

            #endregion

            #region Scroll Viewer

            scvw = new ScrollViewer();

            // Sizes the scroll viewer and gives it a grid layout with a wide bottom margin of 100.
            scvw.Initialize(400, 305, ContainerType.Grid,
                            new Thickness(10, 10, 10, 100), 4, 3);

            // Fixes the grid dimensions of the scroll viewer's composite in pixel units, so the
            // group box inside can exceed the visible area and scroll.
            scvw.SetCompositeGridDimensions(385.0, 455.0, 1, 1, 400.0, GridUnitType.Pixel, 430.0, GridUnitType.Pixel);

            scvw.SetBackgroundColor(Brushes.WhiteSmoke);

            // Styles every part of both scroll bars. The vertical bar uses greens, the horizontal
            // bar uses blue, red and orange, and each arrow button takes a small triangular path
            // as its glyph.
            scvw
                .BeginSettings()

                    .SetVerticalScrollBarColor(Brushes.WhiteSmoke)
                        .SetVerticalScrollUpButtonColors("WhiteSmoke", "LawnGreen", "Green", "Green", "Green", "0", "Gray",
                                                         new Thickness(1), "Black", "LawnGreen", "M 0 4 L 7 4 L 3.5 0 Z")
                        .SetVerticalPageUpButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                        .SetVerticalPageDownButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                        .SetVerticalScrollDownButtonColors("WhiteSmoke", "LawnGreen", "Green", "Green", "Green", "0", "Gray",
                                                           new Thickness(1), "Black", "LawnGreen", "M 0 0 L 3.5 4 L 7 0 Z")
                        .SetVerticalScrollThumbColors("ForestGreen", "LawnGreen", "LawnGreen", "#DDDDDD", "1", "1")

                    .SetHorizontalScrollBarColor(Brushes.WhiteSmoke)
                        .SetHorizontalScrollRightButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE",
                                                              new Thickness(1), "Black", "Orange", "M 0 0 L 4 4 L 0 8 Z")
                        .SetHorizontalPageRightButtonColors("#DDDDDD", "#DDDDDD", "Gray", "Gray")
                        .SetHorizontalPageLeftButtonColors("#DDDDDD", "Gray", "Gray", "#DDDDDD")
                        .SetHorizontalScrollLeftButtonColors("#BBB", "Blue", "Red", "Red", "Red", "0", "#FFEE",
                                                             new Thickness(1), "Black", "Orange", "M 4 0 L 4 8 L 0 4 Z")
                        .SetHorizontalScrollThumbColors("#0088FF", "#0088FF", "Gray", "#DDDDDD", "1", "1")

                    .SetScrollViewerCornerRectangleColor(Brushes.White)

                .EndSettings();

            #endregion

            #region Group Box

            GroupBox gpb = new GroupBox();

            // Sets up the group box as a vertical panel. The canvas added later takes its height
            // from this box's Height.
            gpb.Initialize(349, 405, ContainerType.VerticalPanel, 4, 3);

            // The header is a TextBlock rather than a string so that it can carry its own
            // background and bold Arial font.
            TextBlock header = new TextBlock(new Run("Vacation Destinations"));
            header.Background = Brushes.WhiteSmoke;

            FontSettings headerFont = FontExt.CreateFont("Arial", 15, FontWeights.Bold, FontStyles.Normal);
            FontExt.ApplyFontSettings(headerFont, header);

            gpb.Header = header;
            gpb.BorderBrush = Brushes.Green;
            gpb.BorderThickness = new Thickness(5);
            gpb.Padding = new Thickness(7, 5, 5, 7);

            // Applied after the border brush, thickness and padding are set, with 10 as the
            // argument.
            gpb.ApplyGroupBoxStrategyToRemoveExtraWhiteBorders(10);

            // Transition length in seconds, shared by every toggle. The handler shortens it by 0.3
            // before each transition while the result stays above 0.5: 3 becomes 2.7, 2.4 and so
            // on down to about 0.6, where 0.6 minus 0.3 is 0.3, which is not above 0.5, so it
            // stops shrinking. The first toggle therefore already runs at 2.7.
            double duration = 3;
            // Written by the button handlers just before they flip IsEnabled, and read by the
            // IsEnabledChanged handler to choose scale (true) or fade (false).
            bool switchTransition = false;
            // Declared here so the list box selection lambda can capture it. It is only assigned
            // by the top-level EndComposite further down, before any selection can happen.
            Border thisUserControl = null;

            // Runs when a transition completes, receiving the key of the composite being replaced.
            // Only when that composite is still on the canvas does it remove it, reset the z-index
            // setting for (0,0) on the canvas to 1, and re-enable the two buttons. The buttons
            // stay disabled while the animation runs, which prevents a second toggle from
            // overlapping it.
            Action<Canvas, string> finishTransition = (myCanvas, compositeGuid) =>
            {
                // Check For Composite
                if (myCanvas.IsCompositeOnParent(compositeGuid))
                {
                    // If so remove the old composite and re-enable the buttons
                    myCanvas.RemoveByKey(compositeGuid);
                    // The existing z-index setting for (0,0) is removed first, and then a new
                    // value of 1 is set.
                    SettingsManager.RemoveZIndexSetting<Border, Canvas>(myCanvas, 0, 0);
                    SettingsManager.SetZIndex<Border, Canvas>(myCanvas, 0, 0, 1);

                    // Position (0,3) holds the fade button and (0,2) holds the scale button, both
                    // added as flat buttons to the top-level composite.
                    this.GetCompositeFromParent(_userCtlGuid)
                        .GetChildFromComposite<Border, UserControl>(0, 3)
                        .IsEnabled = true;

                    this.GetCompositeFromParent(_userCtlGuid)
                        .GetChildFromComposite<Border, UserControl>(0, 2)
                        .IsEnabled = true;
                }
            };

            // The IsEnabledChanged subscription is the only place the composites are swapped. Each
            // button click flips gpb.IsEnabled, so each click runs this handler once.
            gpb
                .BeginSettings()
                .SetItemBorderSettings(double.NaN, 400, Brushes.Silver, new Thickness(0))
                .SubscribeDependencyEventOnParent("IsEnabledChanged", (EventPattern<ValueChangedEventArgs> ve) =>
                {
                    // Shortens the duration before either branch runs, so enabling and disabling
                    // both count toward the floor described at its declaration.
                    if (duration - 0.3 > 0.5)
                    {
                        duration -= 0.3;
                    }

                    // The canvas is the (0,0) child of the group box composite. It stays the same
                    // object across toggles, and only the composites on it are replaced.
                    Canvas _myCanvas = gpb.GetChildFromParent<Canvas, GroupBox>(groupBoxGuid, 0, 0);

                    // The group box has just been disabled, so the editable form is replaced by
                    // the read-only summary.
                    if (!gpb.IsEnabled)
                    {
                        // At this point the editable composite is registered under canvasGuid,
                        // either the initial one or the one rebuilt by the else branch.
                        Border _myComposite = _myCanvas.GetCompositeFromParent(canvasGuid);

                        // Captures what the user typed in the two text boxes at rows 1 and 2,
                        // column 1, so the summary shows the current values rather than the
                        // defaults.
                        string _firstTextBoxText = _myComposite.GetChildFromComposite<TextBox, Canvas>(1, 1).Text;
                        string _secondTextBoxText = _myComposite.GetChildFromComposite<TextBox, Canvas>(2, 1).Text;

                        // Silver marks the disabled state, and the else branch restores
                        // WhiteSmoke.
                        _myCanvas.SetBackgroundColor(Brushes.Silver);

                        // Adds the summary composite alongside the old one so both exist during
                        // the animation. The old one is removed later by finishTransition.
                        Border newContainer = _myCanvas

                                             .BeginComposite(canvasGuid2)

                                             .AddText(0, 1, "This is a brand new Composite!")

                                             .AddText(1, 0, "Attraction:")
                                             .AddText(2, 0, "Location:")

                                             .AddText(1, 1, _firstTextBoxText)
                                             .AddText(2, 1, _secondTextBoxText)

                                             .EndComposite(new CanvasArgs(0, 0, 0));

                        // Lets the heading text in row 0 span both columns.
                        newContainer.GetChildFromComposite<TextBlock, Canvas>(0, 1).SetValue(Grid.ColumnSpanProperty, 2);

                        newContainer.GetChildFromComposite<TextBlock, Canvas>(1, 1).TextAlignment = TextAlignment.Left;
                        newContainer.GetChildFromComposite<TextBlock, Canvas>(2, 1).TextAlignment = TextAlignment.Left;

                        newContainer.GetChildFromComposite<TextBlock, Canvas>(1, 1).VerticalAlignment = VerticalAlignment.Center;
                        newContainer.GetChildFromComposite<TextBlock, Canvas>(2, 1).VerticalAlignment = VerticalAlignment.Center;

                        // switchTransition is set by whichever button was clicked last. True
                        // selects a scale animation and false selects a fade. Both paths use
                        // the same duration.
                        if (switchTransition)
                        {
                            // Disabling scales up into the summary. The completion callback
                            // removes the canvasGuid composite, and the old composite's grid
                            // container, gray and the duration are also passed.
                            AnimationExt.ScaleOutScaleIn(_myComposite,
                                                         newContainer,
                                                         AnimationExt.ScaleType.ScaleUp,
                                                         duration,
                                                         () => finishTransition(_myCanvas, canvasGuid),
                                                         _myComposite.GetParentFromComposite<Canvas>()
                                                                     .GetContainerFromComposite<Grid, Canvas>(_myComposite),
                                                         Colors.Gray,
                                                         duration);
                        }
                        else
                        {
                            // Fade path. Its callback removes the same old composite as the scale
                            // path.
                            AnimationExt.FadeOutFadeIn(_myComposite,
                                                       newContainer,
                                                       duration,
                                                       () => finishTransition(_myCanvas, canvasGuid));
                        }
                    }
                    else
                    {
                        // The group box has just been re-enabled, so the summary registered under
                        // canvasGuid2 is replaced by a fresh editable form.
                        Border _myComposite = _myCanvas.GetCompositeFromParent(canvasGuid2);

                        // Reads the summary's values so they can be written back into the new text
                        // boxes. This makes text typed before disabling survive the round trip.
                        string _firstTextBlockText = _myComposite.GetChildFromComposite<TextBlock, Canvas>(1, 1).GetText();
                        string _secondTextBlockText = _myComposite.GetChildFromComposite<TextBlock, Canvas>(2, 1).GetText();

                        // Restores the enabled background.
                        _myCanvas.SetBackgroundColor(Brushes.WhiteSmoke);

                        // Rebuilds the editable form under the original canvasGuid key. The next
                        // disable, the GotFocus-free layout and finishTransition all look it up by
                        // that key.
                        Border newContainer2 = _myCanvas

                                              .BeginComposite(canvasGuid)

                                              .AddAnything<TextBox, Canvas>(1, 1)
                                              .AddAnything<TextBox, Canvas>(2, 1)

                                              .AddText(1, 0, "Attraction:")
                                              .AddText(2, 0, "Location:")

                                              .AddText(3, 0, "this is text at row 3 column 0")

                                              .AddText(0, 0, "Arboretum")

                                              .AddImage(0, 1, "pack://siteoforigin:,,,/Images/woods.bmp",
                                                        UriKind.Absolute, double.NaN, 1, 1)

                                              .SetColorOnContainer<Grid, Canvas>(Brushes.Transparent)
                                              .SetMouseOverColorOnContainer<Grid, Canvas>(Brushes.LightYellow)

                                              .EndComposite(new CanvasArgs(0, 0, 0));

                        // The values are copied after EndComposite, once the new text boxes exist.
                        newContainer2.GetChildFromComposite<TextBox, Canvas>(1, 1).Text = _firstTextBlockText;
                        newContainer2.GetChildFromComposite<TextBox, Canvas>(2, 1).Text = _secondTextBlockText;

                        // Enabling scales down, mirroring the scale up used when disabling. Its
                        // callback removes canvasGuid2.
                        if (switchTransition)
                        {
                            AnimationExt.ScaleOutScaleIn(_myComposite,
                                                         newContainer2,
                                                         AnimationExt.ScaleType.ScaleDown,
                                                         duration,
                                                         () => finishTransition(_myCanvas, canvasGuid2),
                                                         _myComposite.GetParentFromComposite<Canvas>()
                                                                     .GetContainerFromComposite<Grid, Canvas>(_myComposite),
                                                         Colors.Gray,
                                                         duration);
                        }
                        else
                        {
                            // Fade path back to the editable form. Its callback removes the
                            // summary under canvasGuid2.
                            AnimationExt.FadeOutFadeIn(_myComposite,
                                                       newContainer2,
                                                       duration,
                                                       () => finishTransition(_myCanvas, canvasGuid2));
                        }

                        // The rebuilt canvasGuid composite carries new TextBox instances, so the
                        // TextChanged handler has to be subscribed again on every return to the
                        // editable view.
                        _myCanvas.SubscribeEventOnChild<TextBox, Canvas, TextChangedEventArgs>(canvasGuid, 2, 1, "TextChanged",
                            (EventPattern<TextChangedEventArgs> ve2) =>
                                MessageBox.Show("Text Changed Added Length: "
                                                + ve2.EventArgs.Changes.ToList().FirstOrDefault().AddedLength.ToString()));
                    }
                })
                .EndSettings();

            #endregion

            // Builds the whole tab under UserControlGuid in position order: caption (0,0), scroll
            // viewer with group box and canvas (0,1), scale button (0,2), fade button (0,3), list
            // caption (0,4), source list (0,5) and target list (0,6). Each nested container is
            // filled by its own BeginComposite/EndComposite pair and then handed to AddExisting as
            // its parent control.
            thisUserControl =
                this
                    .BeginComposite<UserControl>(_userCtlGuid)
                    .AddLabel(0, 0, "Tab Item 9 -  Group Box and Transitions Example", Brushes.LawnGreen)
                    .AddExisting<ScrollViewer, UserControl>(0, 1, scvw.BeginComposite(gpScvwUserCtlGuid)

                        #region Tab Item 9 - Toggled Items

                        .AddExisting<GroupBox, ScrollViewer>(0, 0, gpb.BeginComposite(groupBoxGuid)
                            .AddAnyIParent<Canvas, GroupBox>(0, 0, canv =>
                            {
                                // The canvas is laid out as a grid, so row and column positions in
                                // its composites map to grid cells.
                                canv.Initialize(ContainerType.Grid);

                                // Ties the canvas height to the group box height, minus 45.
                                canv.Height = gpb.Height - 45;

                                // Uses pixel column widths of 107 and row heights of 43, with the
                                // canvas height computed above.
                                canv.SetCompositeGridDimensions(double.NaN, canv.Height, 5, 3,
                                                                107, GridUnitType.Pixel, 43, GridUnitType.Pixel);

                                // Matches the enabled-state colour that the handler switches back
                                // to.
                                canv.SetBackgroundColor(Brushes.WhiteSmoke);

                                // Per-cell settings for the canvas: bold Arial for the labels,
                                // right-aligned labels with padding, centred values and a drop
                                // shadow on the (0,0) heading. The row 3 text spans two columns,
                                // and the text boxes get a capped height. The Text settings for
                                // (1,1) and (2,1) give the starting values that the toggle handler
                                // later copies into the summary.
                                canv
                                    .BeginSettings()

                                    .SetItemBorderSettings(double.NaN, double.NaN, Brushes.Silver, new Thickness(1))
                                    .SetUseLayoutRounding(true)

                                    .SetFont(0, 0, "Arial", 11, FontWeights.Bold, FontStyles.Normal)
                                    .SetFont(1, 0, "Arial", 11, FontWeights.Bold, FontStyles.Normal)

                                    .SetTextEffect(0, 0, new DropShadowEffect())

                                    .SetHorizontalAlignmentForText(1, 1, TextAlignment.Center)
                                    .SetHorizontalAlignmentForText(2, 1, TextAlignment.Center)

                                    .SetAttachedProperty<TextBlock, Canvas>("ColumnSpan", 3, 0,
                                        txtBlock => txtBlock.SetValue(Grid.ColumnSpanProperty, 2))

                                    .Set<CheckBox, Canvas>("Content", "Hello World")
                                    .Set<TextBox, Canvas>("MaxHeight", 30.0)
                                    .Set<TextBox, Canvas>(1, 1, "Text", "Arboretum")
                                    .Set<TextBox, Canvas>(2, 1, "Text", "Lisle, Illinois")
                                    .Set<ListBox, Canvas>("Margin", new Thickness(1, 1, 1, 1))

                                    .SetVerticalAlignment(2, 1, VerticalAlignment.Bottom)
                                    .SetVerticalAlignment(0, 1, VerticalAlignment.Center)
                                    .SetVerticalAlignment(0, 0, VerticalAlignment.Center)
                                    .SetHorizontalAlignmentForText(0, 0, TextAlignment.Center)

                                    .SetHorizontalAlignmentForText(1, 0, TextAlignment.Right)
                                    .SetVerticalAlignment(1, 0, VerticalAlignment.Center)
                                    .SetTextPadding(1, 0, new Thickness(7))

                                    .SetHorizontalAlignmentForText(2, 0, TextAlignment.Right)
                                    .SetVerticalAlignment(2, 0, VerticalAlignment.Center)
                                    .SetTextPadding(2, 0, new Thickness(7))
                                    .SetFont(2, 0, "Arial", 11, FontWeights.Bold, FontStyles.Normal)

                                    .SetItemBorderColorAndThickness(Brushes.Blue, new Thickness(0))

                                    .EndSettings();

                                #region TextBlocks, TextBoxes, Etc.

                                // The composite created here uses the same canvasGuid that the
                                // IsEnabledChanged handler looks up when the form is first
                                // disabled. The two keys must match.
                                canv
                                    .BeginComposite(canvasGuid)

                                    .AddAnything<TextBox, Canvas>(1, 1)
                                    .AddAnything<TextBox, Canvas>(2, 1)

                                    .SubscribeEventOnChild<TextBox, Canvas, TextChangedEventArgs>(2, 1, "TextChanged",
                                        (object sender, TextChangedEventArgs e) =>
                                            MessageBox.Show("Text Changed Added Length: "
                                                            + e.Changes.ToList().FirstOrDefault().AddedLength.ToString()))

                                    .AddText(1, 0, "Attraction:")
                                    .AddText(2, 0, "Location:")
                                    .AddText(3, 0, "this is text at row 3 column 0")
                                    .AddText(0, 0, "Arboretum")

                                    .AddImage(0, 1, "pack://siteoforigin:,,,/Images/woods.bmp",
                                              UriKind.Absolute, double.NaN, 1, 1)

                                    .SubscribeEventOnContainer<Grid, Canvas, RoutedEventArgs>("GotFocus",
                                        (object sender, RoutedEventArgs e) =>
                                            MessageBox.Show("GotFocus " + e.Source.ToString()))

                                    .SetColorOnContainer<Grid, Canvas>(Brushes.Transparent)
                                    .SetMouseOverColorOnContainer<Grid, Canvas>(Brushes.LightYellow)

                                    .EndComposite(new CanvasArgs(0, 0, 1));

                                #endregion
                            })
                            .EndComposite<GroupBox, GroupBoxArgs>(null)
                            .GetParentFromComposite<GroupBox>())

                        #endregion

                        .EndComposite<ScrollViewer, ScrollViewerArgs>(null)
                        .GetParentFromComposite<ScrollViewer>())

                    .AddFlatButton(0, 2, 175, 87,
                                   "Click here to\nchange toggle state\n" +
                                   "via Scale Transition.",
                                   Brushes.GhostWhite,
                                   new Thickness(2),
                                   Brushes.LightSalmon,
                                   new CornerRadius(3),
                                   new Thickness(2),
                                   new Thickness(100, 0, 0, 0),
                                   Brushes.LightSlateGray,
                                   Brushes.White,
                                   (o, ev) =>
                                   {
                                       // Selects the scale transition. Disabling both buttons
                                       // blocks further clicks until finishTransition re-enables
                                       // them.
                                       switchTransition = true;

                                       this.GetCompositeFromParent(_userCtlGuid)
                                           .GetChildFromComposite<Border, UserControl>(0, 3)
                                           .IsEnabled = false;

                                       this.GetCompositeFromParent(_userCtlGuid)
                                           .GetChildFromComposite<Border, UserControl>(0, 2)
                                           .IsEnabled = false;

                                       // Flipping IsEnabled triggers the IsEnabledChanged handler,
                                       // which reads switchTransition as set just above.
                                       gpb.IsEnabled = !gpb.IsEnabled;
                                   })

                    .AddFlatButton(0, 3, 175, 87,
                                   "Click here to\nchange toggle state\n" +
                                   "via Fade Transition.",
                                   Brushes.GhostWhite,
                                   new Thickness(2),
                                   Brushes.LightGreen,
                                   new CornerRadius(3),
                                   new Thickness(2),
                                   new Thickness(100, 0, 0, 0),
                                   Brushes.LightSlateGray,
                                   Brushes.White,
                                   (o, ev) =>
                                   {
                                       // Same sequence as the scale button, but it selects the
                                       // fade transition.
                                       switchTransition = false;

                                       this.GetCompositeFromParent(_userCtlGuid)
                                           .GetChildFromComposite<Border, UserControl>(0, 3)
                                           .IsEnabled = false;

                                       this.GetCompositeFromParent(_userCtlGuid)
                                           .GetChildFromComposite<Border, UserControl>(0, 2)
                                           .IsEnabled = false;

                                       gpb.IsEnabled = !gpb.IsEnabled;
                                   })

                    .AddLabel(0, 4, "Cascading ListBox Example", Brushes.Khaki)

                    .AddAnyIParent<ListBox, UserControl>(0, 5, myIParent =>
                    {
                        // Source list box. Choosing an item here rebuilds the list at (0,6).
                        myIParent.Initialize(100, 100, ContainerType.HorizontalPanel, null, null);

                        myIParent
                            .BeginSettings()
                            .SetFontOnLabel(0, 0, "Arial", 12, FontWeights.DemiBold, FontStyles.Italic)
                            .SetSelectedContentControlColor(Colors.Green)
                            .EndSettings();

                        // Item A gives the prefix "List Box Item A-", and any other key, including
                        // items C to J, gives "List Box Item B-". If the target's first-keyed item
                        // already reads prefix + "1", nothing is rebuilt. For example, choosing C
                        // after B leaves "B-1", "B-2" and "B-3" untouched.
                        myIParent.SubscribeSelectionChangedOnParent((o, e) =>
                        {
                            // Reads the target list through thisUserControl, which is assigned by
                            // the time any selection can fire.
                            ListBox _thisListBox = thisUserControl.GetChildFromComposite<ListBox, UserControl>(0, 6);

                            string listPrefix = (e.SelectedKey() == ListBoxItemGuids.ItemA) ? "List Box Item A-" : "List Box Item B-";

                            if (
                                 _thisListBox.Items.Count > 0
                                 && _thisListBox.GetChildFromParent<TextBlock, ListBox>(
                                        _thisListBox.GetCompositeLookupDictionary().Keys.First(), 0, 0)
                                        .GetText() == listPrefix + "1"
                               )
                                return;

                            // Clears the target list and adds three new items numbered 1 to 3
                            // under the chosen prefix.
                            _thisListBox.RemoveAll();

                            for (int itemNumber = 1; itemNumber <= 3; itemNumber++)
                            {
                                _thisListBox
                                    .BeginComposite()
                                    .AddText(0, 0, listPrefix + itemNumber)
                                    .EndComposite<ListBox, ListBoxArgs>(null);
                            }
                        });

                        // Items A and B get the fixed keys ListBoxItemGuids.ItemA and ItemB,
                        // because the selection handler compares SelectedKey against ItemA. Items
                        // C to J are added without a key.
                        myIParent
                            .BeginComposite(ListBoxItemGuids.ItemA)
                            .AddText(0, 0, "List Box Item A")
                            .EndComposite<ListBox, ListBoxArgs>(null);

                        myIParent
                            .BeginComposite(ListBoxItemGuids.ItemB)
                            .AddText(0, 0, "List Box Item B")
                            .EndComposite<ListBox, ListBoxArgs>(null);

                        foreach (string itemLetter in new[] { "C", "D", "E", "F", "G", "H", "I", "J" })
                        {
                            myIParent
                                .BeginComposite()
                                .AddText(0, 0, "List Box Item " + itemLetter)
                                .EndComposite<ListBox, ListBoxArgs>(null);
                        }
                    })

                    .AddAnyIParent<ListBox, UserControl>(0, 6, myIParent =>
                    {
                        // Target list box, filled only by the source list's selection handler.
                        myIParent.Initialize(100, 100, ContainerType.HorizontalPanel, null, null);

                        myIParent
                            .BeginSettings()
                            .SetFontOnLabel(0, 0, "Arial", 12, FontWeights.DemiBold, FontStyles.Italic)
                            .SetSelectedContentControlColor(Colors.LawnGreen)
                            .EndSettings();

                        // Shows an OK dialog on the canvas stored in the application properties
                        // under "Canvas". Each dialog gets a fresh lookup key.
                        myIParent.SubscribeSelectionChangedOnParent((o, e) =>
                        {
                            var _mainCanvas = (Canvas)Application.Current.Properties["Canvas"];

                            string _lookupGuid = Guid.NewGuid().ToString();

                            // The dialog is only shown when SelectedKey is not empty. The clicked
                            // item's text is read from its (0,0) TextBlock by that key.
                            if (e.SelectedKey() != string.Empty)
                                DialogHelpers.ShowOKDialog(_mainCanvas, _lookupGuid,
                                                           "  Clicked '" + myIParent.GetChildFromParent<TextBlock, ListBox>(
                                                                                e.SelectedKey(), 0, 0)
                                                                                .GetText() + "'.", 200, 505, 405,
                                                           Brushes.Black, new Thickness(1), Brushes.WhiteSmoke,
                                                           Brushes.White, Brushes.Gray, Brushes.Black, Brushes.LightGray,
                                                           false);
                        });
                    })

                    .EndComposite<UserControl, UserControlArgs>(null);

            // The canvas is looked up only after the whole composite tree has been built. Before
            // that, groupBoxGuid is not registered on the group box.
            Canvas groupBoxCanvas = gpb.GetChildFromParent<Canvas, GroupBox>(groupBoxGuid, 0, 0);

            // Detaches the GotFocus handler that was subscribed on the initial canvasGuid
            // container, so focusing the form no longer shows that message box. Rebuilt forms
            // never subscribe GotFocus.
            groupBoxCanvas.UnsubscribeContainerEventByKey("GotFocus", canvasGuid);
        }
    }
}
