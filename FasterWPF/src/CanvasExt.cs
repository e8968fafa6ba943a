/*
 * Sets up a Canvas as a container in the composite system and supplies background helpers for it.
 * Initialize merges the Aero theme and stores a container type, a composite, a CanvasParent, a
 * selection item border and default border settings on the Canvas through SettingsManager.
 * CanvasParent adds each item as a Canvas child, positions it from an optional CanvasArgs, and
 * reads items back from the composite lookup dictionary. The color helpers wrap the current Style
 * in a new one based on it rather than setting local values.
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
    public static class CanvasExt
    {
        /// <summary>
        /// The same Canvas is returned, null included, so calls can be chained. The background is a
        /// style setter, so a Background set directly on the Canvas still wins.
        /// </summary>
        public static Canvas SetBackgroundColor(this Canvas chain, Brush newColor)
        {
            if (chain != null)
            {
                Style existingStyle = new Style(typeof(Canvas), chain.Style);

                Setter thechange = new Setter();
                thechange.Property = Panel.BackgroundProperty;
                thechange.Value = newColor;

                existingStyle.Setters.Add(thechange);

                chain.Style = existingStyle;
            }

            return chain;
        }

        /// <summary>
        /// A Canvas with a null Background does not hit-test in its empty areas. Until a background
        /// is painted, IsMouseOver only turns true over its children.
        /// </summary>
        public static Canvas SetMouseOverColor(this Canvas parentCanvas, Brush brush)
        {
            Style _cellEnterExit = new Style(typeof(Canvas), parentCanvas.Style);
            Trigger t = new Trigger();
            t.Property = Canvas.IsMouseOverProperty;
            t.Value = true;

            Setter s = new Setter();
            s.Property = Canvas.BackgroundProperty;
            s.Value = brush;

            t.Setters.Add(s);
            _cellEnterExit.Triggers.Add(t);

            parentCanvas.Style = _cellEnterExit;

            return parentCanvas;
        }        

        /// <summary>
        /// A Canvas container of Grid composites, whose children are placed at a row and column.
        /// </summary>
        public static Canvas Initialize(this Canvas source)
        {
            // With no type given, the container type is ContainerType.Grid.
            return Initialize(source, ContainerType.Grid);
        }

        /// <summary>
        /// The Aero dictionary is appended on every call, so initializing one Canvas twice merges
        /// it twice.
        /// </summary>
        public static Canvas Initialize(this Canvas source, ContainerType containerType)
        {
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);

            SettingsManager.SetContainerType<Canvas>(source, containerType);

            IComposite chain = CompositeTypeHelper.CreateIComposite<Canvas>(source);

            SettingsManager.SetIComposite<Canvas>(source, chain); //supposedly going to use this as the single from-reference

            IParent parent = new CanvasParent();
            SettingsManager.StoreSetting<Canvas>(source, "IParent", parent); //store the IParent reference for reuse during IComposite.Add method call if the method is called on a parent who doesn't contain a direct reference to the IParent themmselves            

            SettingsManager.AddItemBorder<Canvas>(source, Brushes.Gray, new Thickness(1, 1, 1, 1)); //the border (or its border) that will be stylized to be squared when IsSelected == true

            //the following values will not be used in the control's generation, simply stored for potential reuse
            SettingsManager.StoreSetting<Canvas>(source, "BorderSettings", new BorderSettings() { Width = double.NaN, Height = double.NaN, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 0, 0), CornerRadius = new CornerRadius(0), Padding = new Thickness(0) });            

            return source;
        }        
    }


    /// <summary>
    /// A null value leaves the matching attached property unset when the item is added.
    /// </summary>
    public class CanvasArgs
    {
        public CanvasArgs(Double? left, Double? top, Int32? zIndex)
        {
            Left = left;
            Top = top;
            ZIndex = zIndex;
        }

        #region Members

        private Nullable<Double> _left;
        private Nullable<Double> _top;
        private Nullable<Int32> _zIndex;

        public Nullable<Double> Left
        {
            get { return _left; }
            set { _left = value; }
        }
        public Nullable<Double> Top
        {
            get { return _top; }
            set { _top = value; }
        }
        public Nullable<Int32> ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; }
        }

        #endregion
    }

    /// <summary>
    /// Container behavior for a Canvas, whose many children are placed by absolute coordinates.
    /// </summary>
    public class CanvasParent : IParent
    {
        public object Generate<T>(object chain, T args, Action<ContentControl> addUIElementsAction)
        {
            return chain;
        }        

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            // Only a CanvasArgs positions the item; with other args or null, it keeps Canvas
            // defaults and sits at the top-left corner. For example, Left 10, Top 20 and ZIndex 1
            // put the item 10 right and 20 down, above siblings with a lower ZIndex.
            if (args as CanvasArgs != null)
            {
                if ((args as CanvasArgs).Left != null)
                {
                    Canvas.SetLeft(itemToAdd, (Double)(args as CanvasArgs).Left);
                }

                if ((args as CanvasArgs).Top != null)
                {
                    Canvas.SetTop(itemToAdd, (Double)(args as CanvasArgs).Top);
                }

                if ((args as CanvasArgs).ZIndex != null)
                {
                    Panel.SetZIndex(itemToAdd, (Int32)(args as CanvasArgs).ZIndex);
                }
            }            

            ((Canvas)chain).Children.Add(itemToAdd);

            return chain;
        }

        /// <summary>
        /// The item leaves the visual children first, then the composite that Initialize stored on
        /// the Canvas.
        /// </summary>
        public void Remove(object chain, string key, Border itemToRemove)
        {            
            ((Canvas)chain).Children.Remove(itemToRemove);

            IComposite composite = SettingsManager.GetIComposite<Canvas>((Canvas)chain);
            composite.RemoveFromChain(itemToRemove);
        }        

        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return CommonExt.GetCompositeLookupDictionary<Canvas>((Canvas)chain);
        }

        /// <summary>
        /// Each value is cast to Border, so the lookup dictionary must hold only Borders; an empty
        /// dictionary gives an empty list.
        /// </summary>
        public List<Border> RetrieveCollection(object chain)
        {
            List<Border> items = new List<Border>();
            foreach (KeyValuePair<string, object> kvp in CommonExt.GetCompositeLookupDictionary<Canvas>((Canvas)chain))
            {
                items.Add((Border)kvp.Value);
            }

            return items;
        }        

        public void ClearCollection(object chain)
        {

        }

        public void BeforeSortCollection<T>(object chain, Object args, Int32 row, Int32 column, CommonExt.SortOrder sortOrder) where T : FrameworkElement
        {
            
        }

        public void BeforeSortCollection1Then2<T>(object chain, Object args, Int32 row, Int32 column, Int32 row2, Int32 column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2) where T : FrameworkElement
        {

        }        

        public void AfterSortCollection<T>(object chain) where T : FrameworkElement
        {
            
        }

        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
            
        }
    }    
}
