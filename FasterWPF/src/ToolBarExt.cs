/*
 * Fluent extension methods that prepare a ToolBar to act as a keyed container. Initialize merges
 * the Aero theme and sets the size, then the shared helper registers the container type,
 * composite, IParent handler and border settings with SettingsManager. Each method returns the
 * same ToolBar so calls can be chained.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF
{
    public static class ToolBarExt
    {
        /// <summary>
        /// Sets the background and returns the same toolbar so further calls can be chained.
        /// </summary>
        public static ToolBar SetBackgroundColor(this ToolBar chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        public static ToolBar Initialize(this ToolBar source, double width, double height, ContainerType containerType)
        {
            // Loads the Aero normal-color resource dictionary and merges it into this toolbar's
            // own resources, so the theme applies to this control and its items rather than to the
            // whole application.
            var aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.Width = width;
            source.Height = height;

            sharedToolBarInitializeCode(source, containerType);

            return source;
        }

        /// <summary>
        /// Runs after the size is set; ToolBarParent.Remove later fetches the composite stored here
        /// through GetIComposite.
        /// </summary>
        static void sharedToolBarInitializeCode(ToolBar source, ContainerType containerType)
        {
            // This is a shared container for UI elements containing a dictionary
            SettingsManager.SetContainerType(source, containerType);
            IComposite composite = CompositeTypeHelper.CreateIComposite(source);
            SettingsManager.SetIComposite(source, composite);
            ToolBarParent toolBarParent = new ToolBarParent();
            // Stored under the "IParent" key; SettingsManager.GetIParent reads it back by this exact
            // string, so the key must match.
            SettingsManager.StoreSetting(source, "IParent", toolBarParent);
            // Item borders are gray and one unit thick, while the BorderSettings below record zero
            // thickness and NaN width and height, which WPF treats as auto sizing.
            SettingsManager.AddItemBorder(source, Brushes.Gray, new Thickness(1, 1, 1, 1));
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
        }
    }
}
