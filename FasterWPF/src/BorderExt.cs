/*
 * Turns a Border into a one-child container for the composite system and adds style helpers for
 * its colors and fonts. Each Initialize overload merges the Aero theme, sets the values it was
 * given, and ends in sharedBorderInitializeCode. That method stores a container type, a composite,
 * a BorderParent and default border settings on the Border through SettingsManager. BorderParent
 * then puts one item into Border.Child and reads items back from the composite lookup dictionary.
 * The color and font helpers wrap the current Style in a new Style based on it, so earlier setters
 * and triggers keep applying.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace FasterWPF
{
    /// <summary>
    /// Holds no data; only a parameterless constructor is defined.
    /// </summary>
    public class BorderArgs
    {
        public BorderArgs()
        {
        }
    }

    /// <summary>
    /// Container behavior for a Border: a Border holds one child, so adding an item replaces
    /// whatever child it had, and removing clears the child outright.
    /// </summary>
    public class BorderParent : IParent
    {
        /// <summary>
        /// Nothing is generated; the chain is returned as given, and args and addUIElementsAction
        /// are ignored.
        /// </summary>
        public object Generate<T>(object chain, T args, Action<ContentControl> addUIElementsAction)
        {
            return chain;
        }

        /// <summary>
        /// The key and args are ignored, and chain must be a Border or the cast throws
        /// InvalidCastException. A second call replaces the first item as the visual child.
        /// </summary>
        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            ((Border)chain).Child = itemToAdd;

            return chain;
        }

        /// <summary>
        /// Child is set to null whichever item is passed. The item is then dropped from the
        /// composite that sharedBorderInitializeCode stored on this Border.
        /// </summary>
        public void Remove(object chain, string key, Border itemToRemove)
        {            
            ((Border)chain).Child = null;

            IComposite composite = SettingsManager.GetIComposite<Border>((Border)chain);
            composite.RemoveFromChain(itemToRemove);
        }

        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return CommonExt.GetCompositeLookupDictionary<Border>((Border)chain);
        }

        /// <summary>
        /// Copies the lookup dictionary's values into a new list in enumeration order. Every value
        /// is cast to Border, so a non-Border value throws InvalidCastException; an empty
        /// dictionary gives an empty list.
        /// </summary>
        public List<Border> RetrieveCollection(object chain)
        {
            List<Border> items = new List<Border>();
            foreach (KeyValuePair<string, object> kvp in CommonExt.GetCompositeLookupDictionary<Border>((Border)chain))
            {
                items.Add((Border)kvp.Value);
            }

            return items;
        }

        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
            
        }
    }    

    public static class BorderExt
    {
        /// <summary>
        /// The new Style is based on the current one, so its setters and triggers still apply. A
        /// null border is ignored, and each call adds one more BasedOn layer.
        /// </summary>
        public static void ChangeBackgroundColor(this Border button, Brush newColor)
        {            
            if (button != null)
            {
                Style existingStyle = new Style(typeof(Border), button.Style);

                Setter thechange = new Setter();
                thechange.Property = Border.BackgroundProperty;
                thechange.Value = newColor;

                existingStyle.Setters.Add(thechange);

                button.Style = existingStyle;
            }
        }

        /// <summary>
        /// One Style is built from the first border's current Style, and that same instance is
        /// assigned to every border, so the rest take the first one's base instead of their own. A
        /// null or empty list does nothing.
        /// </summary>
        public static void ChangeBackgroundColor(List<Border> buttons, Brush newColor)
        {            
            if (buttons != null &&
                buttons.Count > 0)
            {
                Style existingStyle = new Style(typeof(Border), buttons[0].Style);

                Setter thechange = new Setter();
                thechange.Property = Border.BackgroundProperty;
                thechange.Value = newColor;

                existingStyle.Setters.Add(thechange);

                foreach (Border button in buttons)
                {
                    button.Style = existingStyle;
                }
            }
        }

        /// <summary>
        /// The trigger sets the background to brush only while IsMouseOver is true, and it falls
        /// back to the style's setter or default when the pointer leaves. parentBorder's Style is
        /// read without a null check, so a null border throws NullReferenceException.
        /// </summary>
        public static Border SetMouseOverColorOnBorder(this Border parentBorder, Brush brush)
        {            
            Style _cellEnterExit = new Style(typeof(Border), parentBorder.Style);
            Trigger t = new Trigger();
            t.Property = Border.IsMouseOverProperty;
            t.Value = true;

            Setter s = new Setter();
            s.Property = Border.BackgroundProperty;
            s.Value = brush;

            t.Setters.Add(s);
            _cellEnterExit.Triggers.Add(t);

            parentBorder.Style = _cellEnterExit;

            return parentBorder;
        }

        /// <summary>
        /// TextBlock.ForegroundProperty is an inherited attached property, so setting it on the
        /// Border recolors descendant TextBlocks that set no Foreground of their own.
        /// </summary>
        public static Border SetMouseOverForeGroundOnBorder(this Border parentBorder, Brush brush)
        {
            var existingStyle = new Style(typeof(Border), parentBorder.Style);
            var trigger = new Trigger();

            trigger.Property = UIElement.IsMouseOverProperty;
            trigger.Value = true;

            var setter = new Setter();

            setter.Property = TextBlock.ForegroundProperty;
            setter.Value = brush;

            trigger.Setters.Add(setter);
            existingStyle.Triggers.Add(trigger);

            parentBorder.Style = existingStyle;

            return parentBorder;
        }

        /// <summary>
        /// Style triggers outrank style setters, so text shows mouseOverForeground while hovered
        /// and regularForeground otherwise. For example, regular Black and hover White gives black
        /// text that turns white under the pointer.
        /// </summary>
        public static Border SetMouseOverForeGroundAndRegularForegroundOnBorder(this Border parentBorder,  Brush mouseOverForeground, Brush regularForeground)
        {
            var existingStyle = new Style(typeof(Border), parentBorder.Style);
            var trigger = new Trigger();

            trigger.Property = UIElement.IsMouseOverProperty;
            trigger.Value = true;

            var setter = new Setter();

            setter.Property = TextBlock.ForegroundProperty;
            setter.Value = mouseOverForeground;

            trigger.Setters.Add(setter);

            Setter s2 = new Setter();
            s2.Property = TextBlock.ForegroundProperty;
            s2.Value = regularForeground;

            existingStyle.Setters.Add(s2);

            existingStyle.Triggers.Add(trigger);

            parentBorder.Style = existingStyle;

            return parentBorder;
        }

        /// <summary>
        /// Same layering extended to FontFamily, FontSize, FontWeight and FontStyle:
        /// mouseOverFontSettings feeds the trigger and regularFontSettings feeds the base setters.
        /// Both objects are read without null checks.
        /// </summary>
        public static Border SetMouseOverForeGroundAndRegularForegroundOnBorderWithFonts(this Border parentBorder, Brush mouseOverForeground, Brush regularForeground, FontSettings regularFontSettings, FontSettings mouseOverFontSettings)
        {
            var existingStyle = new Style(typeof(Border), parentBorder.Style);
            var trigger = new Trigger();

            trigger.Property = UIElement.IsMouseOverProperty;
            trigger.Value = true;

            var setter = new Setter();

            setter.Property = TextBlock.ForegroundProperty;
            setter.Value = mouseOverForeground;

            trigger.Setters.Add(setter);

            Setter mouseOverSetterFont = new Setter();
            mouseOverSetterFont.Property = TextBlock.FontFamilyProperty;
            mouseOverSetterFont.Value = new FontFamily(mouseOverFontSettings.FontFamily);

            trigger.Setters.Add(mouseOverSetterFont);

            Setter mouseOverSetterFontSize = new Setter();
            mouseOverSetterFontSize.Property = TextBlock.FontSizeProperty;
            mouseOverSetterFontSize.Value = mouseOverFontSettings.FontSize;

            trigger.Setters.Add(mouseOverSetterFontSize);

            Setter mouseOverSetterFontWeight = new Setter();
            mouseOverSetterFontWeight.Property = TextBlock.FontWeightProperty;
            mouseOverSetterFontWeight.Value = mouseOverFontSettings.FontWeight;

            trigger.Setters.Add(mouseOverSetterFontWeight);

            Setter mouseOverSetterFontStyle = new Setter();
            mouseOverSetterFontStyle.Property = TextBlock.FontStyleProperty;
            mouseOverSetterFontStyle.Value = mouseOverFontSettings.FontStyle;

            trigger.Setters.Add(mouseOverSetterFontStyle);
           

            Setter s2 = new Setter();
            s2.Property = TextBlock.ForegroundProperty;
            s2.Value = regularForeground;

            existingStyle.Setters.Add(s2);

            Setter regularSetterFont = new Setter();
            regularSetterFont.Property = TextBlock.FontFamilyProperty;
            regularSetterFont.Value = new FontFamily(regularFontSettings.FontFamily);

            existingStyle.Setters.Add(regularSetterFont);

            Setter regularSetterFontSize = new Setter();
            regularSetterFontSize.Property = TextBlock.FontSizeProperty;
            regularSetterFontSize.Value = regularFontSettings.FontSize;

            existingStyle.Setters.Add(regularSetterFontSize);

            Setter regularSetterFontWeight = new Setter();
            regularSetterFontWeight.Property = TextBlock.FontWeightProperty;
            regularSetterFontWeight.Value = regularFontSettings.FontWeight;

            existingStyle.Setters.Add(regularSetterFontWeight);

            Setter regularSetterFontStyle = new Setter();
            regularSetterFontStyle.Property = TextBlock.FontStyleProperty;
            regularSetterFontStyle.Value = regularFontSettings.FontStyle;

            existingStyle.Setters.Add(regularSetterFontStyle);

            existingStyle.Triggers.Add(trigger);

            parentBorder.Style = existingStyle;

            return parentBorder;
        }

        #region Border Extentions WITH container type, borderbrush, background, coiners, padding, width, height, BorderThickness, and Margin
        /// <summary>
        /// The Aero dictionary is loaded from the PresentationFramework.Aero assembly, which must
        /// be resolvable at run time. Each call appends another copy to MergedDictionaries.
        /// </summary>
        public static Border Initialize(this Border source, double width, double height, ContainerType containerType, Brush borderBrush, Thickness borderThickness, Brush background, CornerRadius cornerRadius, Thickness padding, Thickness margin)
        {   
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.Width = width;
            source.Height = height;     
            source.BorderBrush = borderBrush;
            source.BorderThickness = borderThickness;
            source.CornerRadius = cornerRadius;            
            source.Padding = padding;
            source.Margin = margin;

            // Going through ChangeBackgroundColor makes the background a style setter, not a local
            // value. A local Background would override background triggers added later by
            // SetMouseOverColorOnBorder.
            BorderExt.ChangeBackgroundColor(source, background);

            sharedBorderInitializeCode(source, containerType);            

            return source;
        }
        /// <summary>
        /// Corner radius, padding and margin keep whatever values the Border already had.
        /// </summary>
        public static Border Initialize(this Border source, double width, double height, ContainerType containerType, Brush borderBrush, Thickness borderThickness, Brush background)
        {
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.Width = width;
            source.Height = height;     
            source.BorderBrush = borderBrush;
            source.BorderThickness = borderThickness;                   

            BorderExt.ChangeBackgroundColor(source, background);

            sharedBorderInitializeCode(source, containerType);            

            return source;
        }
        public static Border Initialize(this Border source, ContainerType containerType, Brush borderBrush, Thickness borderThickness, Brush background)
        {
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.BorderBrush = borderBrush;
            source.BorderThickness = borderThickness;

            BorderExt.ChangeBackgroundColor(source, background);

            sharedBorderInitializeCode(source, containerType);

            return source;
        }
        /// <summary>
        /// No background is applied, so the current Style and Background stay.
        /// </summary>
        public static Border Initialize(this Border source, ContainerType containerType, Brush borderBrush, Thickness borderThickness)
        {
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            source.BorderBrush = borderBrush;
            source.BorderThickness = borderThickness;         

            sharedBorderInitializeCode(source, containerType);

            return source;
        }
        public static Border Initialize(this Border source, ContainerType containerType)
        {
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            sharedBorderInitializeCode(source, containerType);

            return source;
        }
        #endregion

        /// <summary>
        /// Registers the Border with SettingsManager in this order: container type, a new composite
        /// for it, a BorderParent under "IParent", the selection item border, then default
        /// BorderSettings.
        /// </summary>
        private static void sharedBorderInitializeCode(Border source, ContainerType containerType)
        {
            SettingsManager.SetContainerType<Border>(source, containerType);
            
            IComposite chain = CompositeTypeHelper.CreateIComposite<Border>(source);

            SettingsManager.SetIComposite<Border>(source, chain); //equivalent to: panel.IComposite = chain; is used for the From reference

            IParent parent = new BorderParent();
            SettingsManager.StoreSetting<Border>(source, "IParent", parent); //store the IParent reference for reuse during IComposite.Add method call if the method is called on a parent who doesn't contain a direct reference to the IParent themmselves
            
            SettingsManager.AddItemBorder<Border>(source, Brushes.Gray, new Thickness(1,1,1,1)); //the border (or its border) that will be stylized to be squared when IsSelected == true

            // Width and Height of double.NaN mean automatic sizing. These stored defaults are
            // separate from the values the overloads just set on the Border.
            SettingsManager.StoreSetting<Border>(source, "BorderSettings", new BorderSettings() { Width = double.NaN, Height = double.NaN, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 0, 0), CornerRadius = new CornerRadius(0), Padding = new Thickness(0) });            
        }
    }
}
