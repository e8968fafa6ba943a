using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace FasterWPF
{
    public static class GridExt
    {
        public static Grid SetBackgroundColor(this Grid chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        /// <summary>
        /// A Grid container whose composites are placed in its own rows and columns by GridArgs:
        /// numRows rows of rowHeight and numColumns columns of columnWidth. zIndex is the Grid's
        /// Panel.ZIndex among its siblings.
        /// </summary>
        public static Grid Initialize(this Grid source, double width, double height, int zIndex, ContainerType containerType, int numRows, int numColumns, double rowHeight, GridUnitType rowUnitType, double columnWidth, GridUnitType columnUnitType)
        {
            return Initialize(source, width, height, zIndex, containerType, numRows, numColumns, new List<double>() { rowHeight }, new List<GridUnitType>() { rowUnitType }, columnWidth, columnUnitType);
        }

        /// <summary>
        /// As above, with the first row (row 0, such as a menu bar or a heading) given its own
        /// size: firstRowHeight in firstRowUnitType.
        /// </summary>
        public static Grid Initialize(this Grid source, double width, double height, int zIndex, ContainerType containerType, int numRows, int numColumns, double rowHeight, GridUnitType rowUnitType, double columnWidth, GridUnitType columnUnitType, double firstRowHeight, GridUnitType firstRowUnitType)
        {
            return Initialize(source, width, height, zIndex, containerType, numRows, numColumns, new List<double>() { firstRowHeight, rowHeight }, new List<GridUnitType>() { firstRowUnitType, rowUnitType }, columnWidth, columnUnitType);
        }

        /// <summary>
        /// Row i takes the i-th height and unit, the rows past the lists the last ones.
        /// </summary>
        private static Grid Initialize(Grid source, double width, double height, int zIndex, ContainerType containerType, int numRows, int numColumns, List<double> rowHeights, List<GridUnitType> rowUnitTypes, double columnWidth, GridUnitType columnUnitType)
        {
            source.Width = width;
            source.Height = height;
            Panel.SetZIndex(source, zIndex);
            Composite.SetRowsAndColumns(source, new GridSettings()
            {
                NumRows = numRows,
                NumColumns = numColumns,
                RowHeights = rowHeights,
                RowUnitTypes = rowUnitTypes,
                ColWidths = new List<double>() { columnWidth },
                ColUnitTypes = new List<GridUnitType>() { columnUnitType }
            });
            return SettingsManager.InitializeAsContainer(source, containerType, new GridParent());
        }
    }

    public static class GroupBoxExt
    {
        /// <summary>
        /// A GroupBox container of Grid composites; its one item Border is the GroupBox's Content.
        /// </summary>
        public static GroupBox Initialize(this GroupBox source, double width, double height)
        {
            return source.Initialize(width, height, ContainerType.Grid);
        }

        public static GroupBox Initialize(this GroupBox source, double width, double height, ContainerType containerType)
        {
            source.Width = width;
            source.Height = height;
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }

        /// <summary>
        /// As above, with the number of rows and columns in each composite's Grid.
        /// </summary>
        public static GroupBox Initialize(this GroupBox source, double width, double height, ContainerType containerType, int numRows, int numColumns)
        {
            source.Initialize(width, height, containerType);
            return source.SetCompositeGridSize(numRows, numColumns);
        }

        /// <summary>
        /// A filled header band: the text in its colour and font on the background, framed by the
        /// border brush and thickness; the Border is held as a ContentControl's Content, the shape
        /// that skins look for.
        /// </summary>
        public static GroupBox CreateGroupBoxHeader(this GroupBox source, string text, Brush background, Brush foreground, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle, Brush borderBrush, Thickness borderThickness)
        {
            TextBlock headerText = new TextBlock(new Run(text)) { Foreground = foreground, Padding = new Thickness(4, 2, 4, 2) };
            FontExt.CreateFont(fontFamily, fontSize, fontWeight, fontStyle).ApplyFontSettings(headerText);
            source.Header = new ContentControl() { Focusable = false, Content = new Border() { Background = background, BorderBrush = borderBrush, BorderThickness = borderThickness, Child = headerText } };
            return source;
        }

        // The themes' GroupBox template less its two white borders (the one outside and the one
        // inside the BorderBrush border): one border of BorderBrush and BorderThickness, with the
        // gap for the header cut out of its top edge.
        private const string SingleBorderTemplate =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='GroupBox'>" +
            "<ControlTemplate.Resources><BorderGapMaskConverter x:Key='gapMask'/></ControlTemplate.Resources>" +
            "<Grid SnapsToDevicePixels='True'>" +
            "<Grid.ColumnDefinitions><ColumnDefinition Width='6'/><ColumnDefinition Width='Auto'/><ColumnDefinition Width='*'/><ColumnDefinition Width='6'/></Grid.ColumnDefinitions>" +
            "<Grid.RowDefinitions><RowDefinition Height='Auto'/><RowDefinition Height='Auto'/><RowDefinition Height='*'/><RowDefinition Height='6'/></Grid.RowDefinitions>" +
            "<Border Grid.Row='1' Grid.RowSpan='3' Grid.ColumnSpan='4' CornerRadius='CORNER' Background='{TemplateBinding Background}'/>" +
            "<Border x:Name='Header' Grid.Column='1' Grid.RowSpan='2' Padding='3,1,3,0'><ContentPresenter ContentSource='Header' RecognizesAccessKey='True'/></Border>" +
            "<ContentPresenter Grid.Row='2' Grid.Column='1' Grid.ColumnSpan='2' Margin='{TemplateBinding Padding}'/>" +
            "<Border Grid.Row='1' Grid.RowSpan='3' Grid.ColumnSpan='4' CornerRadius='CORNER' BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}'>" +
            "<Border.OpacityMask><MultiBinding Converter='{StaticResource gapMask}' ConverterParameter='7'>" +
            "<Binding ElementName='Header' Path='ActualWidth'/><Binding Path='ActualWidth' RelativeSource='{RelativeSource Self}'/><Binding Path='ActualHeight' RelativeSource='{RelativeSource Self}'/>" +
            "</MultiBinding></Border.OpacityMask></Border>" +
            "</Grid></ControlTemplate>";

        /// <summary>
        /// Replaces the template by one that draws only the GroupBox's own border (BorderBrush,
        /// BorderThickness), with cornerRadius rounding its corners.
        /// </summary>
        public static GroupBox ApplyGroupBoxStrategyToRemoveExtraWhiteBorders(this GroupBox source, double cornerRadius)
        {
            source.Template = (ControlTemplate)XamlReader.Parse(SingleBorderTemplate.Replace("CORNER", cornerRadius.ToString(CultureInfo.InvariantCulture)));
            return source;
        }
    }

    public static class UserControlExt
    {
        /// <summary>
        /// A UserControl container; its one item Border is the UserControl's Content.
        /// </summary>
        public static UserControl Initialize(this UserControl source, ContainerType containerType)
        {
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }
    }

    public static class WindowExt
    {
        /// <summary>
        /// A Window container of Grid composites; its one item Border is the Window's Content.
        /// </summary>
        public static Window Initialize(this Window source)
        {
            return source.Initialize(ContainerType.Grid);
        }

        public static Window Initialize(this Window source, ContainerType containerType)
        {
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }
    }

    public static class AdornerDecoratorExt
    {
        /// <summary>
        /// An AdornerDecorator container of Grid composites; its one item Border is its Child.
        /// </summary>
        public static AdornerDecorator Initialize(this AdornerDecorator source, double width, double height)
        {
            return source.Initialize(width, height, ContainerType.Grid);
        }

        public static AdornerDecorator Initialize(this AdornerDecorator source, double width, double height, ContainerType containerType)
        {
            source.Width = width;
            source.Height = height;
            return SettingsManager.InitializeAsContainer(source, containerType, new DecoratorParent());
        }
    }

    public static class ButtonExt
    {
        /// <summary>
        /// A Button container; its one item Border is the Button's Content.
        /// </summary>
        public static Button Initialize(this Button source, double width, double height, ContainerType containerType)
        {
            source.Width = width;
            source.Height = height;
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }
    }

    public static class RadioButtonExt
    {
        /// <summary>
        /// A RadioButton container; its one item Border is the RadioButton's Content. RadioButtons
        /// with the same groupName uncheck each other.
        /// </summary>
        public static RadioButton Initialize(this RadioButton source, ContainerType containerType, bool? isChecked, bool isThreeState, string groupName)
        {
            source.IsChecked = isChecked;
            source.IsThreeState = isThreeState;
            source.GroupName = groupName;
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }
    }
}
