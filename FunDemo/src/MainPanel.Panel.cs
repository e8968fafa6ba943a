/*
 * Builds one shared vertical StackPanel in the static constructor and exposes it through a
 * read-only field. The panel gets a navy background, 1280 by 1024 sizing and a chain of label,
 * panel and data grid settings.
 */
namespace FunDemo
{
    using System.Windows;
    using System.Windows.Controls;
    using FasterWPF;
    
    public static partial class MainPanel
    {
        /// <summary>
        /// Assigned only in the static constructor, so it is set before MainPanel is first used.
        /// </summary>
        internal static readonly StackPanel panel;
        
        static MainPanel()
        {
            StackPanel stackPanel = new StackPanel();
            stackPanel.Background = FontsAndBrushes.navyBrush;
            StackPanelExt.Initialize(stackPanel, 1280, 1024, ContainerType.None, Orientation.Vertical);
            // The calls are nested, so BeginSettings runs first, each Set takes the previous
            // result, and EndSettings runs last.
            SettingsManager.EndSettings<StackPanel>(SettingsManager.Set<DataGrid, StackPanel>(SettingsManager.Set<DataGrid, StackPanel>(SettingsManager.Set<StackPanel, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.SetHorizontalAlignmentForLabel<StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.SetFontOnLabel<StackPanel>(SettingsManager.BeginSettings<StackPanel>(stackPanel), 0, 0, "Segoe UI", 20, FontWeights.Bold, FontStyles.Normal), 0, 0, "Padding", new Thickness(9, 4, 0, 0)), "Height", 47d), 0, 0, HorizontalAlignment.Left), 0, 0, "Margin", new Thickness(20, 0, 50, 4)), 0, 0, "HorizontalAlignment", HorizontalAlignment.Left), 0, 0, "VerticalAlignment", VerticalAlignment.Top), 0, 1, "VerticalAlignment", VerticalAlignment.Top), 0, 2, "VerticalAlignment", VerticalAlignment.Top), 0, 2, "Margin", new Thickness(0, 5, 0, 0)));
            MainPanel.panel = stackPanel;
        }
    }

}
