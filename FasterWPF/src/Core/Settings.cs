using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// Size, border, corners and padding of the Border made around each composite; stored under
    /// "BorderSettings" by every Initialize.
    /// </summary>
    public class BorderSettings
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Thickness Padding { get; set; }
    }

    /// <summary>
    /// Rows and columns of a composite's inner Grid. A list shorter than its count repeats its last
    /// entry, so one height and one unit serve every row.
    /// </summary>
    public class GridSettings
    {
        public int NumColumns { get; set; }
        public int NumRows { get; set; }
        public List<GridUnitType> ColUnitTypes { get; set; }
        public List<GridUnitType> RowUnitTypes { get; set; }
        public List<double> RowHeights { get; set; }
        public List<double> ColWidths { get; set; }
        public double Height { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;
    }

    public class FontSettings
    {
        public string FontFamily { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
    }

    public class LabelSettings
    {
        public string LabelCaption { get; set; }
        public FontSettings LabelFontSettings { get; set; }
        public Thickness LabelMargin { get; set; }
        public double LabelMinWidth { get; set; }
        public double? LabelHeight { get; set; }
        public Brush LabelForeground { get; set; }
        public Brush LabelBackground { get; set; }
    }

    public class TitleSettings
    {
        public string TitleCaption { get; set; }
        public Brush TitleBackground { get; set; }
        public Brush TitleForeground { get; set; }
        public double TitleHeight { get; set; }
        public Thickness TitleMargin { get; set; }
        public FontSettings TitleFontSettings { get; set; }
    }

    /// <summary>
    /// Settings of the list in ShowListBoxDialog; its colours are colour strings.
    /// </summary>
    public class ListBoxSettings
    {
        public double Height { get; set; }
        public double Width { get; set; }
        public string HighlightBackgroundColor { get; set; }
        public string HighlightForegroundColor { get; set; }
        public double ItemHeight { get; set; }
        public string ScrollViewerPressedColor { get; set; }
        public string ScrollViewerBackgroundColor { get; set; }
        public string ScrollViewerMouseOverColor { get; set; }
        public Thickness ItemBorderThickness { get; set; }
        public Helpers.ItemTextRows ItemTextRows { get; set; }
        public double ItemMinWidth { get; set; }
        public Brush ItemBorderColor { get; set; }
    }

    /// <summary>
    /// Settings of the combo in ShowComboBoxDialog; its highlight colours are Brushes.
    /// </summary>
    public class ComboBoxSettings
    {
        public double ComboItemMinWidth { get; set; }
        public Brush ComboItemBorderColor { get; set; }
        public ComboStyles ComboBoxStyle { get; set; }
        public Thickness ComboItemBorderThickness { get; set; }
        public Helpers.ItemTextRows ComboItemTextRows { get; set; }
        public double ScrollViewerWidth { get; set; }
        public double ScrollViewerHeight { get; set; }
        public string ScrollViewerBackgroundColor { get; set; }
        public string ScrollViewerPressedColor { get; set; }
        public string ScrollViewerMouseOverColor { get; set; }
        public Brush HighlightBackgroundColor { get; set; }
        public Brush HighlightForegroundColor { get; set; }
    }

    /// <summary>
    /// Looks of a ComboBox container.
    /// </summary>
    public enum ComboStyles
    {
        MouseOver,
        Custom1_GridView,
        Editable_Proportional
    }
}
