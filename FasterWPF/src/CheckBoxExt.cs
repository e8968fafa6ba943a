using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Reactive.Linq;

namespace FasterWPF
{
    /// <summary>
    /// Fluent set-up helpers for a CheckBox used as a container; each method returns the same
    /// CheckBox so calls can be chained.
    /// </summary>
    public static class CheckBoxExt
    {
        public static CheckBox SetBackgroundColor(this CheckBox chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        /// <summary>
        /// A two-state CheckBox container.
        /// </summary>
        public static CheckBox Initialize(this CheckBox source, ContainerType containerType, Boolean? isChecked)
        {
            return Initialize(source, containerType, isChecked, false);
        }

        public static CheckBox Initialize(this CheckBox source, ContainerType containerType, Boolean? isChecked, Boolean isThreeState)
        {
            // The Aero theme dictionary is merged into this control's own resources, so the look
            // applies here regardless of the application's theme. Calling Initialize twice merges
            // it twice.
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.IsChecked = isChecked;
            source.IsThreeState = isThreeState;

            // The container type is stored before the IComposite is created, so creation can read
            // it from the settings.
            SettingsManager.SetContainerType<CheckBox>(source, containerType);

            IComposite chain = CompositeTypeHelper.CreateIComposite<CheckBox>(source);

            SettingsManager.SetIComposite<CheckBox>(source, chain); //supposedly going to use this as the single from-reference

            IParent parent = new CheckBoxParent();
            SettingsManager.StoreSetting<CheckBox>(source, "IParent", parent); //store the IParent reference for reuse during IComposite.Add method call if the method is called on a parent who doesn't contain a direct reference to the IParent themmselves

            // Registers a gray 1-pixel item border with the settings; the stored BorderSettings
            // below have a zero thickness, so the two are kept separately.
            SettingsManager.AddItemBorder<CheckBox>(source, Brushes.Gray, new Thickness(1, 1, 1, 1)); //the border (or its border) that will be stylized to be squared when IsSelected == true

            // NaN width and height mean auto size in WPF, so stored items default to sizing to
            // their content.
            SettingsManager.StoreSetting<CheckBox>(source, "BorderSettings", new BorderSettings() { Width = double.NaN, Height = double.NaN, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 0, 0), CornerRadius = new CornerRadius(0), Padding = new Thickness(0) });            

            return source;
        }        
    }
}
