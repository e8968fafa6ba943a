namespace FunDemo
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.Serialization;
    using global::System.Security;
    using global::System.Text;
    using global::System.Text.RegularExpressions;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Data;
    using global::System.Windows.Documents;
    using global::System.Windows.Ink;
    using global::System.Windows.Input;
    using global::System.Windows.Media;
    using global::System.Windows.Navigation;
    using global::System.Windows.Shapes;
    using global::FasterWPF;
    using global::Microsoft.FSharp.Collections;
    using global::Microsoft.FSharp.Control;
    using global::Microsoft.FSharp.Core;
    
    public static partial class MainPanel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly StackPanel panel;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int initState;
        
        static MainPanel()
        {
            StackPanel stackPanel = new StackPanel();
            stackPanel.Background = FontsAndBrushes.navyBrush;
            // Size is fixed at 1280 by 1024 with vertical stacking, so children are laid out top
            // to bottom.
            StackPanelExt.Initialize(stackPanel, 1280, 1024, ContainerType.None, Orientation.Vertical);
            // Settings calls nest inside out: BeginSettings runs first and EndSettings last, so
            // each Set applies in reading order from the innermost call outward. The (0, 0) row
            // and column pairs target labels; (0, 1) and (0, 2) target the grid settings.
            SettingsManager.EndSettings<StackPanel>(SettingsManager.Set<DataGrid, StackPanel>(SettingsManager.Set<DataGrid, StackPanel>(SettingsManager.Set<StackPanel, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.SetHorizontalAlignmentForLabel<StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.Set<Label, StackPanel>(SettingsManager.SetFontOnLabel<StackPanel>(SettingsManager.BeginSettings<StackPanel>(stackPanel), 0, 0, "Segoe UI", 20D, FontWeights.Bold, FontStyles.Normal), 0, 0, "Padding", ((object)(new Thickness(9, 4, 0, 0)))), "Height", ((object)(47D))), 0, 0, HorizontalAlignment.Left), 0, 0, "Margin", ((object)(new Thickness(20, 0, 50, 4)))), 0, 0, "HorizontalAlignment", HorizontalAlignment.Left), 0, 0, "VerticalAlignment", VerticalAlignment.Top), 0, 1, "VerticalAlignment", VerticalAlignment.Top), 0, 2, "VerticalAlignment", VerticalAlignment.Top), 0, 2, "Margin", ((object)(new Thickness(0, 5, 0, 0)))));
            // The field is readonly, so this static constructor is the only place it is set; every
            // reader gets this one configured panel.
            MainPanel.panel = stackPanel;
        }
    }

}
