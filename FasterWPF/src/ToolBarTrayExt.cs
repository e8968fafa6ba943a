/*
 * Extension methods that set up a ToolBarTray as a keyed container. Initialize merges the Aero
 * theme and applies lock state, orientation and size. It then registers the container type,
 * composite, ToolBarTrayParent and border settings with SettingsManager. Both methods return the
 * tray for chaining.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// FYI - this class has no sort support yet.
    /// </summary>
    public static class ToolBarTrayExt
    {
        public static ToolBarTray SetBackgroundColor(this ToolBarTray chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        public static ToolBarTray Initialize(this ToolBarTray source, double width, double height, ContainerType containerType, Orientation orientation, bool isLocked)
        {
            var aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            // IsLocked stops toolbars from being dragged within the tray; orientation sets whether
            // the bands run horizontally or vertically.
            source.IsLocked = isLocked;
            source.Orientation = orientation;

            source.Width = width;
            source.Height = height;

            // This is a shared container for UI elements containing a dictionary
            SettingsManager.SetContainerType(source, containerType);
            IComposite composite = CompositeTypeHelper.CreateIComposite(source);
            SettingsManager.SetIComposite(source, composite);
            ToolBarTrayParent toolBarTrayParent = new ToolBarTrayParent();
            // Stored under the "IParent" key, the same key the parent classes read back with
            // GetSetting.
            SettingsManager.StoreSetting(source, "IParent", toolBarTrayParent);
            // Item borders here have zero thickness, unlike the toolbar and wrap panel setups,
            // which use one unit.
            SettingsManager.AddItemBorder(source, Brushes.Gray, new Thickness(0));
            SettingsManager.StoreSetting(source, "BorderSettings",
                new BorderSettings()
                {
                    Width = Double.NaN,
                    Height = Double.NaN,
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(0, 0, 0, 0),
                    CornerRadius = new CornerRadius(0),
                    Padding = new Thickness(0)
                });

            return source;
        }
    }
}
