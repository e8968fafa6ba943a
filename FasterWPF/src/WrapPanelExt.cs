/*
 * Extension methods that configure a WrapPanel as a keyed container. Each Initialize overload
 * merges the Aero theme, sets layout properties and size, and then calls the shared helper. That
 * helper registers the container type, composite, WrapPanelParent handler and border settings with
 * SettingsManager. The shortest overload forwards to the five-argument one with Grid, horizontal
 * and left-to-right defaults. Every method returns the panel for chaining.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace FasterWPF
{
    public static class WrapPanelExt
    {
        public static WrapPanel SetBackgroundColor(this WrapPanel chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        /// <summary>
        /// Also sets ItemHeight and ItemWidth, which give every child a slot of the same size; the
        /// overload without them leaves those properties at their WPF defaults, so children are
        /// sized to their content.
        /// </summary>
        public static WrapPanel Initialize(this WrapPanel source, double width, double height, ContainerType containerType, 
            double itemHeight, double itemWidth, Orientation orientation, FlowDirection flowDirection)
        {
            var aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.ItemHeight = itemHeight;
            source.ItemWidth = itemWidth;
            source.FlowDirection = flowDirection;
            source.Orientation = orientation;

            source.Width = width;
            source.Height = height;
            sharedWrapPanelInitializeCode(source, containerType);

            return source;
        }

        public static WrapPanel Initialize(this WrapPanel source, double width, double height, ContainerType containerType, Orientation orientation, FlowDirection flowDirection)
        {
            var aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.FlowDirection = flowDirection;
            source.Orientation = orientation;

            source.Width = width;
            source.Height = height;

            sharedWrapPanelInitializeCode(source, containerType);

            return source;
        }

        /// <summary>
        /// Grid composites laid out left to right, wrapping at the width.
        /// </summary>
        public static WrapPanel Initialize(this WrapPanel source, double width, double height)
        {
            // Example: Initialize(300, 200) gives a 300 by 200 panel of Grid composites that wrap
            // at the 300 width.
            return Initialize(source, width, height, ContainerType.Grid, Orientation.Horizontal, FlowDirection.LeftToRight);
        }

        /// <summary>
        /// Called by the overloads after size and layout are set. It stores the WrapPanelParent
        /// under "IParent", which WrapPanelParent's clear and sort methods look up again.
        /// </summary>
        static void sharedWrapPanelInitializeCode(WrapPanel source, ContainerType containerType)
        {
            // This is a shared container for UI elements containing a dictionary
            SettingsManager.SetContainerType(source, containerType);
            IComposite composite = CompositeTypeHelper.CreateIComposite(source);
            SettingsManager.SetIComposite(source, composite);
            WrapPanelParent wrapPanelParent = new WrapPanelParent();
            SettingsManager.StoreSetting(source, "IParent", wrapPanelParent);
            // Item borders are gray and one unit thick, while BorderSettings keeps zero thickness
            // and NaN size so that WPF sizes the borders automatically.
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
