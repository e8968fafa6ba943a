using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using FasterWPF;
using FasterWPF.Selectors;

namespace FunDemo
{
    /// <summary>
    /// Starts the address book: a window whose Canvas holds the main panel and, on top of it, the
    /// dialogs; the panel gets the title with the four contact buttons, then the rolodex and grid.
    /// </summary>
    public static class App
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var cnvs = new Canvas();
            cnvs.Initialize();
            // A plain Window: Edit and Delete walk up from the grid to the type named "Window".
            var window = new Window { Title = "Address Book", Width = 1280, Height = 1024, Content = cnvs };

            var mainPanel = MainPanel.setupMainPanel;
            var dialogGuid = Guid.NewGuid().ToString();
            var titleLabel = new Label { Content = "Address Book", Foreground = Brushes.White }.SetSelectorClass("RolodexLabel");
            mainPanel.BeginComposite()
                .AddExisting<Label, StackPanel>(0, 0, titleLabel)
                .AddFlatButton(0, 1, 80, 34, "Add", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, Actions.getAddAContactAction(mainPanel, cnvs, dialogGuid))
                .AddFlatButton(0, 2, 80, 34, "Edit", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, Actions.getEditAContactAction(mainPanel, cnvs, dialogGuid))
                .AddFlatButton(0, 3, 80, 34, "Delete", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, Actions.getDeleteAContactAction(mainPanel, cnvs, dialogGuid))
                .AddFlatButton(0, 4, 80, 34, "Print", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, Actions.getPrintAContactAction(mainPanel, cnvs, dialogGuid))
                .EndComposite<StackPanel, object>(null);
            MainPanel.setupDataGridAndRolodex(mainPanel, cnvs);
            cnvs.BeginComposite().AddExisting<StackPanel, Canvas>(0, 0, mainPanel).EndComposite(new CanvasArgs(0, 0, 1));

            app.Run(window);
        }
    }
}
