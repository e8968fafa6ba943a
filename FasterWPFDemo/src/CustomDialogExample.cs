using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FasterWPF;

namespace FasterWPFDemo
{
    /// <summary>
    /// The sample dialog: a 300 x 300 border titled "Dialog" with a "Water" checkbox, the "Iron"
    /// and "Steel" radio buttons and a "Cancel" button that takes it off the canvas. It is placed
    /// on the canvas as the composite cnvsguid0, which tab 1's Open / Close Dialog buttons put on
    /// and take off again.
    /// </summary>
    public static class CustomDialogExample
    {
        public static Border InitializeDialogExample(Canvas cnvs, string cnvsguid0)
        {
            var brd1 = new Border();

            var chkbx = new CheckBox();
            chkbx.Initialize(ContainerType.Dynamic, true)
                .BeginComposite(Guid.NewGuid().ToString()).AddText(0, 0, "Water").EndComposite();

            // Both radio buttons share the group name "metalsGroup", so selecting one clears the
            // other.
            var chkbx2 = new RadioButton();
            chkbx2.Initialize(ContainerType.Dynamic, false, false, "metalsGroup")
                .BeginComposite(Guid.NewGuid().ToString()).AddText(0, 0, "Iron").EndComposite();

            var chkbx3 = new RadioButton();
            chkbx3.Initialize(ContainerType.Dynamic, false, false, "metalsGroup")
                .BeginComposite(Guid.NewGuid().ToString()).AddText(0, 0, "Steel").EndComposite();

            // A 300 x 300 dialog with a 1 pixel black outline.
            brd1.Initialize(300, 300, ContainerType.Dynamic, Brushes.Black, new Thickness(1), Brushes.WhiteSmoke);
            brd1.BeginSettings().SetItemBorderSettings(294, 294, Brushes.LightGray, new Thickness(3)).EndSettings();

            //Must specify fixed non-hidden Width, or Canvas will not display the border.
            var stp = new StackPanel();
            stp.SetBackgroundColor(Brushes.WhiteSmoke);
            stp.Initialize(300, 300, ContainerType.Dynamic, Orientation.Vertical);

            // The dialog is placed on the canvas under cnvsguid0; Cancel removes it by that key.
            cnvs.BeginComposite(cnvsguid0).AddExisting(0, 0, brd1).EndComposite(new CanvasArgs(300, 300, 500));

            brd1.BeginComposite().AddExisting(0, 0, stp).EndComposite();

            // Rows 1 to 5 here must match the rows used by the AddExisting and AddAnything calls
            // below.
            stp.BeginSettings().
                     Set<CheckBox, StackPanel>(0, 1, "Margin", new Thickness(5)).
                     Set<RadioButton, StackPanel>(0, 2, "Margin", new Thickness(5, 3, 5, 1)).
                     Set<RadioButton, StackPanel>(0, 3, "Margin", new Thickness(5, 0, 5, 3)).
                     SetTextPadding(0, 0, new Thickness(3)).
                     Set<Rectangle, StackPanel>(0, 4, "Fill", Brushes.WhiteSmoke).
                     Set<Rectangle, StackPanel>(0, 4, "Stroke", Brushes.WhiteSmoke).
                     Set<Rectangle, StackPanel>(0, 4, "Height", 150d).
                     Set<Rectangle, StackPanel>(0, 4, "Width", 100d).
                     Set<Border, StackPanel>(0, 5, "Margin", new Thickness(215, 0, 0, 0)).
                     SetFont(0, 0, "Calibri", 17D, FontWeights.Bold, FontStyles.Oblique).
                     EndSettings();

            stp.BeginComposite().AddText(0, 0, "Dialog").EndComposite();

            stp.BeginComposite().
               AddExisting(0, 1, chkbx).SubscribeEventOnChild<CheckBox, StackPanel>(0, 1, "Checked",
                      new RoutedEventHandler((o, revargs) => MessageBox.Show("Checkbox has been checked!")), chbx => true).
               SubscribeEventOnChild<CheckBox, StackPanel>(0, 1, "Unchecked",
                      new RoutedEventHandler((o, revargs) => MessageBox.Show("Checkbox has been un-checked!")), chbx => true).
               EndComposite();

            stp.BeginComposite().AddExisting(0, 2, chkbx2).EndComposite();

            stp.BeginComposite().AddExisting(0, 3, chkbx3).EndComposite();

            // MaxHeight keeps the Cancel button from stretching, because its own size is left as
            // NaN.
            var brdr = new Border { MaxHeight = 50 };
            brdr.Initialize(double.NaN, double.NaN, ContainerType.Dynamic, Brushes.Indigo, new Thickness(2), Brushes.PowderBlue,
                 new CornerRadius(10), new Thickness(0), new Thickness(1));

            // The existence check makes a second click a no-op once the dialog is already gone.
            brdr.BeginSettings().SetTextPadding(0, 0, new Thickness(4)).
                 SubscribeMouseSingleClickOnBorder((o, ev) => { if (cnvs.IsCompositeOnParent(cnvsguid0)) { cnvs.RemoveByKey(cnvsguid0); } }).EndSettings();
            brdr.SetMouseOverColorOnBorder(Brushes.Orange);
            brdr.BeginComposite().AddText(0, 0, "  Cancel  ").EndComposite();

            //A visual break.
            stp.BeginComposite().AddAnything<Rectangle, StackPanel>(0, 4).EndComposite();

            stp.BeginComposite().AddExisting(0, 5, brdr).EndComposite();

            return brd1;
        }
    }
}
