/*
 * Turns StackPanels and DockPanels into containers. Each Initialize sets the panel's size, and for
 * a StackPanel its orientation, then hands the panel to SettingsManager.InitializeAsContainer.
 * That call is given a StackPanelParent or DockPanelParent, which then places the composites. The
 * overloads that take rows and columns run the basic Initialize first and then
 * SetCompositeGridSize.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF
{
    public static class StackPanelExt
    {
        public static StackPanel SetBackgroundColor(this StackPanel chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        /// <summary>
        /// A vertical StackPanel container of Grid composites that size themselves.
        /// </summary>
        public static StackPanel Initialize(this StackPanel source)
        {
            // NaN width and height leave the panel's own size automatic, so it sizes to its
            // children.
            return source.Initialize(double.NaN, double.NaN, ContainerType.Grid, Orientation.Vertical);
        }

        public static StackPanel Initialize(this StackPanel source, double width, double height, ContainerType containerType, Orientation orientation)
        {
            source.Width = width;
            source.Height = height;
            source.Orientation = orientation;
            // The result of InitializeAsContainer is returned as is, so further calls can chain on
            // the panel.
            return SettingsManager.InitializeAsContainer(source, containerType, new StackPanelParent());
        }

        /// <summary>
        /// As above, with the number of rows and columns in each composite's Grid.
        /// </summary>
        public static StackPanel Initialize(this StackPanel source, ContainerType containerType, Orientation orientation, int numRows, int numColumns)
        {
            // Runs first so the panel is already a container when the composite grid size is set.
            source.Initialize(double.NaN, double.NaN, containerType, orientation);
            return source.SetCompositeGridSize(numRows, numColumns);
        }
    }

    public static class DockPanelExt
    {
        public static DockPanel Initialize(this DockPanel source, double width, double height, ContainerType containerType)
        {
            source.Width = width;
            source.Height = height;
            return SettingsManager.InitializeAsContainer(source, containerType, new DockPanelParent());
        }

        public static DockPanel Initialize(this DockPanel source, double width, double height, ContainerType containerType, int numRows, int numColumns)
        {
            // Same order as the StackPanel overload: register the container, then size its
            // composites' Grid.
            source.Initialize(width, height, containerType);
            return source.SetCompositeGridSize(numRows, numColumns);
        }
    }
}
