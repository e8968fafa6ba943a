using System;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;

namespace FasterWPF
{
    /// <summary>
    /// A static class to handle setting up a Popup
    /// </summary>
    public static class  PopupExt
    {
        /// <summary>
        /// Initializes a popup assembling the typical Popup controls with a default
        /// width and height of double.NaN
        /// </summary>
        /// <param name="source">the popup object you are adding these to.</param>
        /// <param name="containerType">the type of container that is the Popup</param>
        /// <param name="animation">the animation that the popup runs when opening or closing.</param>
        /// <param name="isOpen">if the popup is open or not</param>
        /// <param name="placementTarget">the UIElement that the Popup positions itself relative to</param>
        /// <param name="staysOpen">if the popup stays open when other sources lose the focus</param>
        /// <returns>returns a popup with all the controls assembled</returns>
        public static Popup Initialize(this Popup source,
                                       ContainerType containerType,
                                       bool isOpen,
                                       UIElement placementTarget,
                                       PopupAnimation animation,
                                       bool staysOpen)
        {
            // use the overloaded method
            return Initialize(source
                     , double.NaN
                     , double.NaN
                     , containerType
                     , isOpen            
                     , placementTarget
                     , animation
                     , staysOpen);
        }

        /// <summary>
        /// Initializes a popup assembling the typical Popup controls
        /// </summary>
        /// <param name="source">the popup object you are adding these to.</param>
        /// <param name="containerType">the type of container that is the Popup</param>
        /// <param name="width">the width of the popup</param>
        /// <param name="height">the height of the popup</param>
        /// <param name="animation">the animation that the popup runs when opening or closing.</param>
        /// <param name="isOpen">if the popup is open or not</param>
        /// <param name="placementTarget">the UIElement that the Popup positions itself relative to</param>
        /// <param name="staysOpen">if the popup stays open when other sources lose the focus</param>
        /// <returns>returns a popup with all the controls assembled</returns>
        public static Popup Initialize(this Popup source,
                                       double width,
                                       double height,
                                       ContainerType containerType,
                                       bool isOpen,
                                       UIElement placementTarget,
                                       PopupAnimation animation,
                                       bool staysOpen)
        {
            //Sets up the default theme.
            Uri popupThemeDictionary = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml",
                                                      UriKind.Relative);
            // merge the resources that come with the popup theme
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(popupThemeDictionary) as ResourceDictionary);
            //Sets the container type
            source.SetContainerType(containerType);

            // Create a composite UIElement based on the type.
            IComposite iComposite = source.CreateIComposite();
            // add in the IComposite UIElement
            source.SetIComposite(iComposite);

            // These assignments come after the composite is stored, so it already exists when
            // IsOpen and the other popup properties change.
            source.IsOpen = isOpen;
            // With the short overload both sizes are double.NaN, which WPF treats as Auto. The
            // popup then sizes to its content.
            source.Width = width;
            source.Height = height;
            // PlacementTarget may be null. WPF then positions the popup relative to its logical
            // parent.
            source.PlacementTarget = placementTarget;
            source.PopupAnimation = animation;
            source.StaysOpen = staysOpen;

            // The PopupParent is stored under "IParent", so later code that looks up this key gets
            // the single-Child add and remove behaviour.
            PopupParent parent = new PopupParent();
            source.StoreSetting("IParent", parent);

            // The item border is 1 pixel and gray. The BorderSettings stored below use thickness 0
            // with the same gray brush, so the two are kept as separate settings.
            source.AddItemBorder(Brushes.Gray, new Thickness(1));
            //sets the default borderSettings of the Popup to the default border.
            source.StoreSetting("BorderSettings",
                                     new BorderSettings()
                                     {
                                         Width = double.NaN,
                                         Height = double.NaN,
                                         BorderBrush = Brushes.Gray,
                                         BorderThickness = new Thickness(0),
                                         CornerRadius = new CornerRadius(0),
                                         Padding = new Thickness(0)
                                     });

            // The same Popup is returned, so calls can be chained. Calling Initialize twice on one
            // popup merges the Aero dictionary again and stores the settings again.
            return source;
        }
    }
}
