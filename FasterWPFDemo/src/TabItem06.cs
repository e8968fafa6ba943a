/*
 * Builds a demo tab whose content is a FasterWPF dock panel holding grid composites: a top row
 * with two buttons, rectangle-and-text composites docked left and right, three generated labels
 * and a row of small numbered labels. The constructor sets up the control's own grid and label
 * styling. UserControlGuid should be set before LoadUserControl runs, because it becomes the key
 * of the outer composite. Each composite gets a Guid string key. The click handlers climb from the
 * clicked element to the dock panel and use those keys to change text, recolour, sort or remove
 * composites.
 */
using FasterWPF;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Windows.Shapes;
using FasterWPF.Generators;
using FasterWPFDemo.UserControls;

namespace FasterWPFDemo
{
    public class TabItem06 : UserControl, IUserControlGuid
    {
        #region UserControlGuid_Change_Support

        /// <summary>
        /// Stays null until the setter runs and is read only in LoadUserControl, as the outer
        /// composite's key.
        /// </summary>
        private string _userCtlGuid = null;
        public string UserControlGuid
        {
            get { return _userCtlGuid; }
            set { _userCtlGuid = value; }
            }
        #endregion
        public TabItem06()
        {
            this.Initialize(ContainerType.Grid);
            this.Width = 750;
            this.Height = 750;
            this.BeginSettings().SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3)).SetSelectorClass(0, 0, "tabLabel").
                SetFontOnLabel(0, 0, "Segoe UI", 12, FontWeights.Normal, FontStyles.Normal).SetTextColorForLabel(0, 0, Brushes.White).EndSettings();
        }
        public void LoadUserControl()
        {

            var panelId = Guid.NewGuid().ToString();
            var child1Row2Id = Guid.NewGuid().ToString();
            var attachedLeft = Guid.NewGuid().ToString();

            //Reusable control - Dock Panel - contains the other three controls to give an idea how you can build complex structure with FasterWPF
            DockPanel cmp1 = null;
            cmp1 = new DockPanel();
            cmp1.Initialize(double.NaN, double.NaN, ContainerType.Thriple, 5, 3);
            // Default composite grid is 3 rows by 3 columns. The rectangle-and-text composites
            // below rely on it, putting the rectangle in row 0 and text in rows 1 and 2.
            cmp1.SetCompositeGridDimensions(250, 250, 3, 3, 0.33, GridUnitType.Auto, 0.3, GridUnitType.Auto);
            // With fill off, the last docked composite keeps its own size instead of stretching
            // over the remaining space.
            cmp1.LastChildFill = false;
            cmp1.Background = Brushes.White;

            cmp1.BeginSettings().SetItemBorderSettings(0, 0, Brushes.Transparent, new Thickness(0)).EndSettings();

            cmp1.BeginSettings()
                .SetTextColorToCol(0, 1, 2, Brushes.Black)
                .SetTextPadding(1, 0, new Thickness(3))
                .SetTextPadding(2, 0, new Thickness(3))
                .SetTextWrapping(2, 0, TextWrapping.Wrap)
                .SetVerticalAlignment(1, 0, VerticalAlignment.Center)
                .SetFont(1, 0, "Arial", 11, FontWeights.DemiBold, FontStyles.Italic)
                .Set<Rectangle, DockPanel>("Fill", Brushes.DarkGreen)
                .Set<Rectangle, DockPanel>("Stroke", Brushes.Black)
                .Set<Rectangle, DockPanel>("StrokeThickness", 3D)
                .Set<Rectangle, DockPanel>("Width", 90D)
                .Set<Rectangle, DockPanel>("Height", 90D)
                .Set<Rectangle, DockPanel>(0, 0, "Fill", Brushes.Red)
                .Set<Button, DockPanel>("HorizontalAlignment", HorizontalAlignment.Center)
                .SetAttachedProperty<Rectangle, DockPanel>("Background", new Action<Rectangle>((Rectangle obj) => obj.SetValue(Shape.FillProperty, Brushes.LightSeaGreen)))
                .SetItemBorderSettingsFull(double.NaN, double.NaN, Brushes.Silver, new Thickness(2), new CornerRadius(10), new Thickness(3))
               .EndSettings();



            var myButton = new Button { Content = "Click to Change Text" };
            var sortButton = new Button { Content = "Click to Sort Labels" };
            GridSettings innerTopSettings = cmp1.CompositeGridDimensions<DockPanel>(428, double.NaN, 1, 2, 0.5, GridUnitType.Star, 0.5, GridUnitType.Star);
            // The top composite passes its own 1x2 settings instead of the 3x3 default, so the two
            // buttons sit side by side in columns 0 and 1, each with its own Click handler.
            var obj3Top = cmp1.BeginComposite(panelId).AddExisting(0, 0, myButton).SubscribeEventOnChild<Button, DockPanel, RoutedEventArgs>(0, 0, "Click", myButton_Click).
                         AddExisting(0, 1, sortButton).SubscribeEventOnChild<Button, DockPanel, RoutedEventArgs>(0, 1, "Click", sortButton_Click).EndComposite(new DockArgs(Dock.Top), innerTopSettings);


            var obj1Row2 = cmp1.BeginComposite(child1Row2Id).AddAnything<Rectangle, DockPanel>(0, 0).AddText(1, 0, "Hello World 1a").AddText(2, 0, "This is text at Row 2 Column 0").EndComposite(new DockArgs(Dock.Left));

            // The handler is on the composite's border, so a left click anywhere on the
            // right-docked composite removes it through my_MouseSingleClick.
            var obj2Row2 = cmp1.BeginComposite(attachedLeft).AddAnything<Rectangle, DockPanel>(0, 0).AddText(1, 0, "Click to remove.").AddText(2, 0, "This is text at Row 2 Column 0").EndComposite(new DockArgs(Dock.Right)).
                SubscribeEventOnBorder<DockPanel, MouseButtonEventArgs>(attachedLeft, "PreviewMouseLeftButtonDown", my_MouseSingleClick);
            //Repostition 
            cmp1.GetTextBlock(attachedLeft, 1, 0).VerticalAlignment = VerticalAlignment.Top;

            cmp1.GetContainerFromComposite<Grid, DockPanel>(child1Row2Id).Background = Brushes.Lavender;


            var obj1Row2Ext = cmp1.GetCompositeFromParent(child1Row2Id);


            // Puts the title label in column 0 and the whole dock panel in column 1 of the user
            // control's own grid.
            this.BeginComposite(_userCtlGuid).AddLabel(0, 0, "Tab Item 6 -  Dock Panel Example", Brushes.Purple).AddExisting(0, 1, cmp1).EndComposite<UserControl, UserControlArgs>(null);

            //Dynamically generated labels
            var label = new Label();
            // Styles each generated label and picks its dock side: only index 1 docks Left, every
            // other index docks Bottom.
            Func<int, Label, Dock> setLambda = (int j, Label prot) =>
            {
                prot.Visibility = Visibility.Visible;
                prot.MinHeight = 100;
                prot.MinWidth = 100;
                prot.BorderBrush = Brushes.Black;
                prot.BorderThickness = new Thickness(2);
                prot.Background = Brushes.LightSeaGreen;
                return j == 1 ? Dock.Left : Dock.Bottom;
            };
            GridSettings labelDimens = cmp1.CompositeGridDimensions<DockPanel>(double.NaN, double.NaN, 1, 3, 0.33, GridUnitType.Star, 100, GridUnitType.Auto);

            // The returned keys are indexed 0 to 2 below, so this call must create at least three
            // composites.
            List<string> customGuids = cmp1.AddComposites(0, 0, 1, 3, label, setLambda, labelDimens);
            var w = cmp1.GetChildViaLookupDictionary<Label, DockPanel>(customGuids[0].ToString(), 0, 0);
            w.Content = "1";
            var x = cmp1.GetChildViaLookupDictionary<Label, DockPanel>(customGuids[1].ToString(), 0, 0);
            x.Content = "2";
            var y = cmp1.GetChildViaLookupDictionary<Label, DockPanel>(customGuids[2].ToString(), 0, 0);
            // myButton_Click later finds this label by the text "34".
            y.Content = "34";

            // The lambda captures and increments this counter once per call, so labels are
            // numbered 1, 2, 3 in call order whatever f is.
            int indx2 = 0;
            var label2 = new Label { Height = 43, Width = 43, Background = Brushes.Aqua };
            Action<int, Label> setLambda2 = (int f, Label lbl) =>
             {
                 indx2++;

                 if (f == 1)
                     lbl.Background = Brushes.Green;

                 lbl.Foreground = Brushes.White;
                 lbl.Content = indx2.ToString();

             };
             // label2 is a template. The lambda sets the colour, white text and running number on
             // each child created from it.
             cmp1.AddChildrenInColumnRange(0, 0, 2, label2, setLambda2);



        }

        private void myButton_Click(object sender, RoutedEventArgs e)
        {
            // The button sits inside a composite, so the handler walks up from it to the owning
            // DockPanel.
            var panel = sender.Cast<FrameworkElement>().GetParentFromChildElement<DockPanel>();

            MessageBox.Show("Change text on Hello World 1 and change 34 to gold background.");

            // Composites were docked in the order top, left, right, so index 1 is the left
            // composite's border, and its key equals child1Row2Id. The cast throws if that child
            // is not a Border.
            var border = (Border)panel.Children[1];

            var child1Row2Id = border.GetKey();

            // Replaces the text only if a text in that composite still reads "Hello World 1a", so
            // a second click finds nothing to change.
            panel.UpdateTextFoundByText(child1Row2Id, "Hello World 1a", "Change Text 1");

            // "34" is the content given to the third generated label, which sits in a composite
            // of its own, so every composite of the panel is searched for it.
            var lbl34 = panel.GetCompositeLookupDictionary().Keys.Select(key => panel.FindLabelByContent(key, "34")).First(lbl => lbl != null);

            // First throws if no composite holds a label reading "34".
            lbl34.Background = Brushes.Goldenrod;

        }

        private void sortButton_Click(object sender, RoutedEventArgs e)
        {
            var panel = sender.Cast<FrameworkElement>().GetParentFromChildElement<DockPanel>();
            // Sorts the labels at cell 0,0 by their text in descending order, which is where the
            // generated labels were placed.
            panel.SortByText(0, 0, CommonExt.SortOrder.Desc, CommonExt.SortControlType.Label);
        }

        private void my_MouseSingleClick(EventPattern<MouseButtonEventArgs> ve)
        {
            // The event was subscribed on the composite's border, so the sender is that Border.
            var border = (Border)ve.Sender;
            MessageBox.Show("Remove: " + CommonExt.GetKey(ve.EventArgs, ve.Sender));

            var dp = border.GetParentFromComposite<DockPanel>();

            // Removes the clicked composite by its key, taken from the event arguments and sender
            // rather than from the border.
            dp.RemoveByKey(CommonExt.GetKey(ve.EventArgs, ve.Sender));
        }


    }
}
