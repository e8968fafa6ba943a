using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FasterWPF
{
    /// <summary>
    /// Builds and queries composites. A composite is one keyed item Border holding a ContentControl
    /// that holds the inner container named by the parent's ContainerType; each child sits in it at
    /// a row and a column. BeginComposite starts one (the Add... calls place children in it at
    /// once) and EndComposite hands the Border to the parent's IParent. The parent keeps the
    /// composite lookup (key to Border), the child lookup ("key_row_column" to child) and the
    /// ordered key list in step with what it shows.
    /// </summary>
    public static partial class CommonExt
    {
        public enum SortOrder { Asc, Desc }

        public enum SortDataType { String, DateTime, Decimal, Integer }

        public enum SortControlType { TextBlock, TextBox, Label }

        public interface ISortArgs
        {
            SortDataType SortDataType { get; set; }
            SortDataType SortDataType2 { get; set; }
        }

        private static readonly DependencyProperty CompositeKeyProperty =
            DependencyProperty.RegisterAttached("CompositeKey", typeof(string), typeof(CommonExt));

        private static readonly DependencyProperty CompositeParentProperty =
            DependencyProperty.RegisterAttached("CompositeParent", typeof(FrameworkElement), typeof(CommonExt));

        #region Keys and lookup dictionaries

        /// <summary>
        /// The key of an item Border, or null for any other Border.
        /// </summary>
        public static string GetKey(this Border border)
        {
            return (string)border.GetValue(CompositeKeyProperty);
        }

        /// <summary>
        /// The key of the composite that raised the event: the nearest item Border at or above the
        /// sender.
        /// </summary>
        public static string GetKey(this RoutedEventArgs e, object sender)
        {
            Border border = FindItemBorder((sender as DependencyObject) ?? (e.OriginalSource as DependencyObject));
            return border == null ? null : border.GetKey();
        }

        public static Dictionary<string, object> GetCompositeLookupDictionary<T>(this T chain) where T : FrameworkElement
        {
            return SettingsManager.GetOrCreateSetting(chain, "CompositeLookup", () => new Dictionary<string, object>());
        }

        public static Dictionary<string, object> GetChildLookupDictionary<T>(this T chain) where T : FrameworkElement
        {
            return SettingsManager.GetOrCreateSetting(chain, "ChildLookup", () => new Dictionary<string, object>());
        }

        /// <summary>
        /// The keys in the order the composites are shown; adds append, sorts rebuild it.
        /// </summary>
        public static List<string> GetOrderedKeyList<T>(this T chain) where T : FrameworkElement
        {
            return SettingsManager.GetOrCreateSetting(chain, "OrderedKeyList", () => new List<string>());
        }

        internal static string ChildKey(string key, int row, int column)
        {
            return key + "_" + row + "_" + column;
        }

        /// <summary>
        /// Reads the row and column back from a "key_row_column" child key.
        /// </summary>
        internal static void SplitChildKey(string childKey, out int row, out int column)
        {
            string[] parts = childKey.Split('_');
            row = int.Parse(parts[parts.Length - 2]);
            column = int.Parse(parts[parts.Length - 1]);
        }

        internal static bool ChildKeyBelongsTo(string childKey, string key)
        {
            return childKey.StartsWith(key + "_", StringComparison.Ordinal) && childKey.Substring(key.Length + 1).Split('_').Length == 2;
        }

        private static IEnumerable<KeyValuePair<string, object>> ChildrenOf(FrameworkElement chain, string key)
        {
            return chain.GetChildLookupDictionary().Where(kvp => ChildKeyBelongsTo(kvp.Key, key)).ToList();
        }

        #endregion

        #region Building composites

        /// <summary>
        /// Takes an element out of the logical parent it has, so it can be placed again.
        /// </summary>
        internal static void Detach(FrameworkElement element)
        {
            DependencyObject parent = element.Parent;
            if (parent is Panel)
            {
                ((Panel)parent).Children.Remove(element);
            }
            else if (parent is ContentControl)
            {
                ((ContentControl)parent).Content = null;
            }
            else if (parent is Decorator)
            {
                ((Decorator)parent).Child = null;
            }
            else if (parent is ItemsControl)
            {
                ((ItemsControl)parent).Items.Remove(element);
            }
        }

        private static Border CreateItemBorder(FrameworkElement chain, string key)
        {
            BorderSettings borderSettings = SettingsManager.GetBorderSettings(chain);
            Border itemBorder = new Border()
            {
                Width = borderSettings.Width,
                Height = borderSettings.Height,
                BorderBrush = borderSettings.BorderBrush,
                BorderThickness = borderSettings.BorderThickness,
                CornerRadius = borderSettings.CornerRadius,
                Padding = borderSettings.Padding
            };
            bool? useLayoutRounding = chain.GetSetting<FrameworkElement, bool?>("UseLayoutRounding");
            if (useLayoutRounding != null)
            {
                itemBorder.UseLayoutRounding = (bool)useLayoutRounding;
            }
            itemBorder.SetValue(CompositeKeyProperty, key);
            itemBorder.SetValue(CompositeParentProperty, chain);
            itemBorder.Child = new ContentControl() { Focusable = false, IsTabStop = false, Content = chain.GetIComposite().CreateContainer() };
            return itemBorder;
        }

        /// <summary>
        /// The composite between BeginComposite and EndComposite.
        /// </summary>
        private static Border Current(FrameworkElement chain)
        {
            Border itemBorder = chain.GetSetting<FrameworkElement, Border>("CurrentComposite");
            if (itemBorder == null)
            {
                throw new InvalidOperationException("BeginComposite must be called before adding to a composite.");
            }
            return itemBorder;
        }

        private static FrameworkElement Container(Border itemBorder)
        {
            return (FrameworkElement)((ContentControl)itemBorder.Child).Content;
        }

        public static T BeginComposite<T>(this T chain) where T : FrameworkElement
        {
            return chain.BeginComposite(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Starts the composite key; a key already on the parent is refused.
        /// </summary>
        public static T BeginComposite<T>(this T chain, string key) where T : FrameworkElement
        {
            if (key == null)
            {
                throw new KeyNullException("A composite key cannot be null.");
            }
            if (chain.GetCompositeLookupDictionary().ContainsKey(key))
            {
                throw new DuplicateSettingException("A composite with this key is already on the parent.", key);
            }
            return chain.StoreSetting("CurrentComposite", CreateItemBorder(chain, key));
        }

        public static Border EndComposite<T>(this T chain) where T : FrameworkElement
        {
            return chain.EndComposite<T, object>(null, null);
        }

        public static Border EndComposite<T, A>(this T chain, A args) where T : FrameworkElement
        {
            return chain.EndComposite<T, A>(args, null);
        }

        /// <summary>
        /// Finishes the composite: registers its key, attaches the Border events set for the
        /// parent's composites, and hands the Border to the parent's IParent with args. Grid
        /// settings given here fix the rows and columns of this composite's Grid.
        /// </summary>
        public static Border EndComposite<T, A>(this T chain, A args, GridSettings compositeGridSettings) where T : FrameworkElement
        {
            Border itemBorder = Current(chain);
            SettingsManager.RemoveSetting(chain, "CurrentComposite");
            string key = itemBorder.GetKey();
            if (compositeGridSettings != null)
            {
                chain.GetIComposite().ApplyGridSettings(Container(itemBorder), compositeGridSettings);
            }
            chain.GetCompositeLookupDictionary()[key] = itemBorder;
            chain.GetOrderedKeyList().Add(key);
            AttachBorderEvents(chain, itemBorder);
            SettingsManager.GetIParent(chain).Add(chain, key, args, itemBorder);
            return itemBorder;
        }

        /// <summary>
        /// Adds the composite key at once and then lets the action fill its ContentControl with
        /// cc.AddExisting / cc.AddAnything.
        /// </summary>
        public static Border AddComposite<T, A>(this T chain, string key, A args, Action<ContentControl> addUIElementsAction) where T : FrameworkElement
        {
            return chain.AddComposite(key, args, null, addUIElementsAction);
        }

        public static Border AddComposite<T, A>(this T chain, string key, A args, GridSettings compositeGridSettings, Action<ContentControl> addUIElementsAction) where T : FrameworkElement
        {
            Border itemBorder = chain.BeginComposite(key).EndComposite(args, compositeGridSettings);
            addUIElementsAction((ContentControl)itemBorder.Child);
            return itemBorder;
        }

        private static T AddChild<T>(T chain, int row, int column, FrameworkElement child) where T : FrameworkElement
        {
            Border itemBorder = Current(chain);
            PlaceAndRegister(chain, itemBorder, row, column, child);
            return chain;
        }

        private static void PlaceAndRegister(FrameworkElement chain, Border itemBorder, int row, int column, FrameworkElement child)
        {
            chain.GetIComposite().PlaceChild(Container(itemBorder), child, row, column);
            chain.GetChildLookupDictionary()[ChildKey(itemBorder.GetKey(), row, column)] = child;
            SettingsManager.ApplySettings(chain, child, row, column);
        }

        public static T AddText<T>(this T chain, int row, int column, string text) where T : FrameworkElement
        {
            return AddChild(chain, row, column, new TextBlock(new Run(text)));
        }

        public static T AddExisting<K, T>(this T chain, int row, int column, K existingElement) where K : FrameworkElement where T : FrameworkElement
        {
            return AddChild(chain, row, column, existingElement);
        }

        /// <summary>
        /// Adds to the composite key that owns this ContentControl (used inside AddComposite).
        /// </summary>
        public static ContentControl AddExisting<K, T>(this ContentControl chain, string key, int row, int column, K existingElement) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = chain.GetTFromChildContentControl<T>();
            PlaceAndRegister(parent, parent.GetCompositeFromParent(key), row, column, existingElement);
            return chain;
        }

        public static ContentControl AddAnything<K, T>(this ContentControl chain, string key, int row, int column) where K : FrameworkElement, new() where T : FrameworkElement
        {
            return chain.AddExisting<K, T>(key, row, column, new K());
        }

        public static T AddLabel<T>(this T chain, int row, int column, string text, Brush background) where T : FrameworkElement
        {
            return AddChild(chain, row, column, new Label() { Content = text, Background = background });
        }

        public static T AddLabel<T>(this T chain, int row, int column, string text, Brush background, Brush foreground) where T : FrameworkElement
        {
            return AddChild(chain, row, column, new Label() { Content = text, Background = background, Foreground = foreground });
        }

        public static T AddAnything<K, T>(this T chain, int row, int column) where K : FrameworkElement, new() where T : FrameworkElement
        {
            return AddChild(chain, row, column, new K());
        }

        /// <summary>
        /// Adds a new K that the action makes a container of (Initialize and its own composites).
        /// </summary>
        public static T AddAnyIParent<K, T>(this T chain, int row, int column, Action<K> initializeAction) where K : FrameworkElement, new() where T : FrameworkElement
        {
            K child = new K();
            initializeAction(child);
            return AddChild(chain, row, column, child);
        }

        /// <summary>
        /// Runs the action on the K already added at row and column of the current composite.
        /// </summary>
        public static T ModifyAtXY<K, T>(this T chain, int row, int column, Action<K> modifyAction) where K : FrameworkElement where T : FrameworkElement
        {
            modifyAction((K)chain.GetChildLookupDictionary()[ChildKey(Current(chain).GetKey(), row, column)]);
            return chain;
        }

        public static T AddFlatButton<T>(this T chain, int row, int column, double width, double height, string text, Brush borderBrush, Thickness borderThickness, Brush background, CornerRadius cornerRadius, Thickness padding, Thickness margin, Brush mouseOverColor, Action<object, MouseButtonEventArgs> clickAction) where T : FrameworkElement
        {
            return AddChild(chain, row, column, FlatDesignStyle.NewFlatButton(width, height, text, VerticalAlignment.Center, HorizontalAlignment.Center, borderBrush, borderThickness, background, cornerRadius, padding, margin, mouseOverColor, clickAction));
        }

        public static T AddFlatButton<T>(this T chain, int row, int column, double width, double height, string text, Brush borderBrush, Thickness borderThickness, Brush background, CornerRadius cornerRadius, Thickness padding, Thickness margin, Brush mouseOverColor, Brush foreground, Action<object, MouseButtonEventArgs> clickAction) where T : FrameworkElement
        {
            Border button = FlatDesignStyle.NewFlatButton(width, height, text, VerticalAlignment.Center, HorizontalAlignment.Center, borderBrush, borderThickness, background, cornerRadius, padding, margin, mouseOverColor, clickAction);
            TextBlock.SetForeground(button, foreground);
            return AddChild(chain, row, column, button);
        }

        /// <summary>
        /// A flat button whose text colour and font switch between the regular and the mouse-over
        /// values.
        /// </summary>
        public static T AddFlatButton<T>(this T chain, int row, int column, double width, double height, string text, Brush borderBrush, Thickness borderThickness, Brush background, CornerRadius cornerRadius, Thickness padding, Thickness margin, Brush mouseOverColor, Brush foreground, Brush mouseOverForeground, FontSettings regularFont, FontSettings mouseOverFont, Action<object, MouseButtonEventArgs> clickAction) where T : FrameworkElement
        {
            Border button = FlatDesignStyle.NewFlatButton(width, height, text, VerticalAlignment.Center, HorizontalAlignment.Center, borderBrush, borderThickness, background, cornerRadius, padding, margin, mouseOverColor, clickAction);
            button.SetMouseOverForeGroundAndRegularForegroundOnBorderWithFonts(mouseOverForeground, foreground, regularFont, mouseOverFont);
            return AddChild(chain, row, column, button);
        }

        public static T AddImage<T>(this T chain, int row, int column, string uri, UriKind uriKind, double width) where T : FrameworkElement
        {
            return AddChild(chain, row, column, new Image() { Source = new BitmapImage(new Uri(uri, uriKind)), Width = width });
        }

        public static T AddImage<T>(this T chain, int row, int column, string uri, UriKind uriKind, double width, int rowSpan, int columnSpan) where T : FrameworkElement
        {
            Image image = new Image() { Source = new BitmapImage(new Uri(uri, uriKind)), Width = width };
            Grid.SetRowSpan(image, rowSpan);
            Grid.SetColumnSpan(image, columnSpan);
            return AddChild(chain, row, column, image);
        }

        public static T ShowGridLinesOnGridComposite<T>(this T chain) where T : FrameworkElement
        {
            ((Grid)Container(Current(chain))).ShowGridLines = true;
            return chain;
        }

        private static DependencyProperty BackgroundProperty(FrameworkElement container)
        {
            return container is Control ? Control.BackgroundProperty : Panel.BackgroundProperty;
        }

        /// <summary>
        /// Background of the current composite's inner container (C names its expected type). It
        /// is set in a derived Style, as BorderExt.ChangeBackgroundColor does, since a local value
        /// would always win over a mouse-over trigger.
        /// </summary>
        public static T SetColorOnContainer<C, T>(this T chain, Brush brush) where C : FrameworkElement where T : FrameworkElement
        {
            FrameworkElement container = Container(Current(chain));
            container.Style = Helpers.DerivedStyle(container.GetType(), container.Style, BackgroundProperty(container), brush);
            return chain;
        }

        /// <summary>
        /// A mouse-over background on the current composite's inner container, kept on top of its
        /// existing style.
        /// </summary>
        public static T SetMouseOverColorOnContainer<C, T>(this T chain, Brush brush) where C : FrameworkElement where T : FrameworkElement
        {
            FrameworkElement container = Container(Current(chain));
            Style style = new Style(container.GetType(), container.Style);
            style.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true, new Setter(BackgroundProperty(container), brush)));
            container.Style = style;
            return chain;
        }

        #endregion

        #region Finding composites and children

        public static bool IsCompositeOnParent<T>(this T chain, string key) where T : FrameworkElement
        {
            return chain.GetCompositeLookupDictionary().ContainsKey(key);
        }

        public static Border GetCompositeFromParent<T>(this T chain, string key) where T : FrameworkElement
        {
            object itemBorder;
            if (!chain.GetCompositeLookupDictionary().TryGetValue(key, out itemBorder))
            {
                throw new CompositeKeyNotFoundException("No composite with this key is on the parent.", key);
            }
            return (Border)itemBorder;
        }

        /// <summary>
        /// Takes the composite key off the parent through its IParent, which also drops it from
        /// the lookups.
        /// </summary>
        public static T RemoveByKey<T>(this T chain, string key) where T : FrameworkElement
        {
            SettingsManager.GetIParent(chain).Remove(chain, key, chain.GetCompositeFromParent(key));
            return chain;
        }

        public static T RemoveAll<T>(this T chain) where T : FrameworkElement
        {
            foreach (string key in chain.GetCompositeLookupDictionary().Keys.ToList())
            {
                chain.RemoveByKey(key);
            }
            return chain;
        }

        public static T GetParentFromComposite<T>(this Border composite) where T : FrameworkElement
        {
            return composite.GetValue(CompositeParentProperty) as T;
        }

        public static K GetContainerFromComposite<K, T>(this T chain, Border composite) where K : FrameworkElement where T : FrameworkElement
        {
            return Container(composite) as K;
        }

        public static K GetContainerFromComposite<K, T>(this T chain, string key) where K : FrameworkElement where T : FrameworkElement
        {
            return chain.GetContainerFromComposite<K, T>(chain.GetCompositeFromParent(key));
        }

        public static K GetChildFromParent<K, T>(this T chain, string key, int row, int column) where K : FrameworkElement where T : FrameworkElement
        {
            object child;
            chain.GetChildLookupDictionary().TryGetValue(ChildKey(key, row, column), out child);
            return child as K;
        }

        public static K GetChildViaLookupDictionary<K, T>(this T chain, string key, int row, int column) where K : FrameworkElement where T : FrameworkElement
        {
            return chain.GetChildFromParent<K, T>(key, row, column);
        }

        public static K GetChildFromComposite<K, T>(this Border composite, int row, int column) where K : FrameworkElement where T : FrameworkElement
        {
            return composite.GetParentFromComposite<T>().GetChildFromParent<K, T>(composite.GetKey(), row, column);
        }

        public static TextBlock GetTextBlock<T>(this T chain, string key, int row, int column) where T : FrameworkElement
        {
            return chain.GetChildFromParent<TextBlock, T>(key, row, column);
        }

        /// <summary>
        /// The parent T of the composite whose ContentControl this is.
        /// </summary>
        public static T GetTFromChildContentControl<T>(this ContentControl contentControl) where T : FrameworkElement
        {
            return ((Border)contentControl.Parent).GetParentFromComposite<T>();
        }

        private static Border FindItemBorder(DependencyObject element)
        {
            while (element != null)
            {
                if (element is Border && ((Border)element).GetKey() != null)
                {
                    return (Border)element;
                }
                element = LogicalTreeHelper.GetParent(element) ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null);
            }
            return null;
        }

        /// <summary>
        /// The item Border of the composite that holds the child.
        /// </summary>
        public static FrameworkElement GetBorderFromChildElement<T>(this T child) where T : FrameworkElement
        {
            return FindItemBorder(child.Parent ?? VisualTreeHelper.GetParent(child));
        }

        public static T GetParentFromChildElement<T>(this FrameworkElement child) where T : FrameworkElement
        {
            Border itemBorder = (Border)child.GetBorderFromChildElement();
            return itemBorder == null ? null : itemBorder.GetParentFromComposite<T>();
        }

        /// <summary>
        /// True for an element initialized as a container.
        /// </summary>
        public static bool IsThisElementAParent(this FrameworkElement element)
        {
            return element.GetSetting<FrameworkElement, IParent>("IParent") != null;
        }

        /// <summary>
        /// The element and every container below it, top down.
        /// </summary>
        internal static List<FrameworkElement> ParentsAtAndBelow(FrameworkElement element)
        {
            return new[] { element }.Concat(Selectors.Select.Descendants(element, false)).Where(fe => fe.IsThisElementAParent()).ToList();
        }

        /// <summary>
        /// Runs the action on the element and on every container below it; the list is taken
        /// first, so the action may change the tree.
        /// </summary>
        public static void ActOnParentFrameworkElements(this FrameworkElement element, Action<FrameworkElement> action)
        {
            foreach (FrameworkElement parent in ParentsAtAndBelow(element))
            {
                action(parent);
            }
        }

        #endregion

        #region Updating

        public static T UpdateByKey<K, T>(this T chain, string key, int row, int column, Action<K> updateAction) where K : FrameworkElement where T : FrameworkElement
        {
            updateAction((K)chain.GetChildLookupDictionary()[ChildKey(key, row, column)]);
            return chain;
        }

        public static TextBlock UpdateTextByKey<T>(this T chain, string key, int row, int column, string text) where T : FrameworkElement
        {
            return ((TextBlock)chain.GetChildLookupDictionary()[ChildKey(key, row, column)]).SetText(text);
        }

        public static T UpdateImageByKey<T>(this T chain, string key, int row, int column, string uri, UriKind uriKind) where T : FrameworkElement
        {
            return chain.UpdateByKey<Image, T>(key, row, column, img => img.Source = new BitmapImage(new Uri(uri, uriKind)));
        }

        private static IEnumerable<K> ChildrenAt<K>(FrameworkElement chain, int row, int column) where K : FrameworkElement
        {
            foreach (string key in chain.GetOrderedKeyList().ToList())
            {
                object child;
                if (chain.GetChildLookupDictionary().TryGetValue(ChildKey(key, row, column), out child) && child is K)
                {
                    yield return (K)child;
                }
            }
        }

        /// <summary>
        /// Runs the action on the TextBlock at row and column of every composite.
        /// </summary>
        public static T UpdateTextBlocks<T>(this T chain, int row, int column, Action<TextBlock> updateAction) where T : FrameworkElement
        {
            foreach (TextBlock tb in ChildrenAt<TextBlock>(chain, row, column))
            {
                updateAction(tb);
            }
            return chain;
        }

        /// <summary>
        /// Sets a property on the K at row and column of every composite through a Style of
        /// targetType based on its present one.
        /// </summary>
        public static T UpdateViaStyle<K, T>(this T chain, int row, int column, Type targetType, DependencyProperty property, object value) where K : FrameworkElement where T : FrameworkElement
        {
            foreach (K child in ChildrenAt<K>(chain, row, column))
            {
                Style style = new Style(targetType, child.Style);
                style.Setters.Add(new Setter(property, value));
                child.Style = style;
            }
            return chain;
        }

        public static T UpdateTextFoundByText<T>(this T chain, string key, string oldText, string newText) where T : FrameworkElement
        {
            foreach (KeyValuePair<string, object> kvp in ChildrenOf(chain, key))
            {
                if (kvp.Value is TextBlock && ((TextBlock)kvp.Value).GetText() == oldText)
                {
                    ((TextBlock)kvp.Value).SetText(newText);
                }
            }
            return chain;
        }

        /// <summary>
        /// The Label of composite key whose content reads content, or null.
        /// </summary>
        public static Label FindLabelByContent<T>(this T chain, string key, string content) where T : FrameworkElement
        {
            return ChildrenOf(chain, key).Select(kvp => kvp.Value as Label).FirstOrDefault(lbl => lbl != null && lbl.Content != null && lbl.Content.ToString() == content);
        }

        /// <summary>
        /// The text of the TextBlock at row and column of a composite; empty when there is none.
        /// </summary>
        public static string GetText<T>(this Border composite, int row, int column) where T : FrameworkElement
        {
            TextBlock tb = composite.GetChildFromComposite<TextBlock, T>(row, column);
            return tb == null ? "" : tb.GetText();
        }

        /// <summary>
        /// The text of all the Runs of a TextBlock.
        /// </summary>
        public static string GetText(this TextBlock textBlock)
        {
            return string.Concat(textBlock.Inlines.OfType<Run>().Select(run => run.Text));
        }

        public static TextBlock SetText(this TextBlock textBlock, string text)
        {
            textBlock.Inlines.Clear();
            textBlock.Inlines.Add(new Run(text));
            return textBlock;
        }

        #endregion

        #region Sorting and filtering

        private static ICanSort GetSorter(FrameworkElement chain)
        {
            ICanSort sorter = SettingsManager.GetIParent(chain) as ICanSort;
            if (sorter == null)
            {
                throw new NotAParentException(chain.GetType().Name + " cannot sort its composites.");
            }
            return sorter;
        }

        public static T SortByText<T>(this T chain, int row, int column, SortOrder sortOrder, SortControlType sortControlType) where T : FrameworkElement
        {
            return chain.SortByText(null, row, column, sortOrder, sortControlType);
        }

        /// <summary>
        /// Re-orders the composites by the text at row and column, parsed as sortArgs
        /// (ISortArgs) names.
        /// </summary>
        public static T SortByText<T>(this T chain, object sortArgs, int row, int column, SortOrder sortOrder, SortControlType sortControlType) where T : FrameworkElement
        {
            ICanSort sorter = GetSorter(chain);
            sorter.BeforeSortCollection<T>(chain, sortArgs, row, column, sortOrder, sortControlType);
            sorter.AfterSortCollection<T>(chain);
            return chain;
        }

        /// <summary>
        /// Re-orders the composites by the TextBlock text at row and column, then at row2 and
        /// column2.
        /// </summary>
        public static T SortByText1AndThenBy2<T>(this T chain, int row, int column, int row2, int column2, SortOrder sortOrder, SortOrder sortOrder2) where T : FrameworkElement
        {
            ICanSort sorter = GetSorter(chain);
            sorter.BeforeSortCollection1Then2<T>(chain, null, row, column, row2, column2, sortOrder, sortOrder2, SortControlType.TextBlock);
            sorter.AfterSortCollection<T>(chain);
            return chain;
        }

        /// <summary>
        /// Shows the composites whose two TextBlock texts pass the filter and collapses the rest.
        /// </summary>
        public static T FilterByText1And2<T>(this T chain, int row, int column, int row2, int column2, Func<Tuple<string, string>, bool> filter) where T : FrameworkElement
        {
            foreach (KeyValuePair<string, object> kvp in chain.GetCompositeLookupDictionary())
            {
                Border itemBorder = (Border)kvp.Value;
                bool show = filter(new Tuple<string, string>(itemBorder.GetText<T>(row, column), itemBorder.GetText<T>(row2, column2)));
                itemBorder.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
            return chain;
        }

        #endregion

        #region Composite grid dimensions

        /// <summary>
        /// Grid settings with one size and unit for every column and one for every row (the
        /// column's come first, as the callers pass them: 5 rows, 3 columns, 107 wide, 43 high).
        /// </summary>
        public static GridSettings CompositeGridDimensions<T>(this T chain, double width, double height, int numRows, int numColumns, double columnWidth, GridUnitType columnUnitType, double rowHeight, GridUnitType rowUnitType) where T : FrameworkElement
        {
            return new GridSettings()
            {
                Width = width,
                Height = height,
                NumRows = numRows,
                NumColumns = numColumns,
                RowHeights = new List<double>() { rowHeight },
                RowUnitTypes = new List<GridUnitType>() { rowUnitType },
                ColWidths = new List<double>() { columnWidth },
                ColUnitTypes = new List<GridUnitType>() { columnUnitType }
            };
        }

        /// <summary>
        /// The rows and columns of the Grid inside each later composite of this parent.
        /// </summary>
        public static T SetCompositeGridDimensions<T>(this T chain, double width, double height, int numRows, int numColumns, double columnWidth, GridUnitType columnUnitType, double rowHeight, GridUnitType rowUnitType) where T : FrameworkElement
        {
            return chain.StoreSetting("CompositeGridSettings", chain.CompositeGridDimensions(width, height, numRows, numColumns, columnWidth, columnUnitType, rowHeight, rowUnitType));
        }

        public static T SetCompositeGridDimensions<T>(this T chain, int numRows, int numColumns, double columnWidth, GridUnitType columnUnitType, double rowHeight, GridUnitType rowUnitType) where T : FrameworkElement
        {
            return chain.SetCompositeGridDimensions(double.NaN, double.NaN, numRows, numColumns, columnWidth, columnUnitType, rowHeight, rowUnitType);
        }

        /// <summary>
        /// Rows of the given height; the columns share the width equally.
        /// </summary>
        public static T SetCompositeGridDimensions<T>(this T chain, int numRows, int numColumns, double rowHeight, GridUnitType rowUnitType) where T : FrameworkElement
        {
            return chain.SetCompositeGridDimensions(double.NaN, double.NaN, numRows, numColumns, 1, GridUnitType.Star, rowHeight, rowUnitType);
        }

        /// <summary>
        /// The number of rows and columns of each later composite's Grid, sharing its size equally.
        /// </summary>
        internal static T SetCompositeGridSize<T>(this T chain, int numRows, int numColumns) where T : FrameworkElement
        {
            return chain.StoreSetting("CompositeGridSettings", new GridSettings() { NumRows = numRows, NumColumns = numColumns });
        }

        /// <summary>
        /// Rows and columns with a size each: (size, GridUnitType) pairs, first one per row, then
        /// one per column. A row or column without a pair takes an equal share; pairs past the
        /// last column are not used.
        /// </summary>
        public static T SetCompositeGridDimensionsWithRowHt<T>(this T chain, int numRows, int numColumns, params object[] sizesAndUnits) where T : FrameworkElement
        {
            GridSettings gridSettings = new GridSettings()
            {
                NumRows = numRows,
                NumColumns = numColumns,
                RowHeights = new List<double>(),
                RowUnitTypes = new List<GridUnitType>(),
                ColWidths = new List<double>(),
                ColUnitTypes = new List<GridUnitType>()
            };
            for (int i = 0; i < numRows + numColumns; i++)
            {
                bool given = 2 * i + 1 < sizesAndUnits.Length;
                double size = given ? Convert.ToDouble(sizesAndUnits[2 * i]) : 1;
                GridUnitType unit = given ? (GridUnitType)sizesAndUnits[2 * i + 1] : GridUnitType.Star;
                (i < numRows ? gridSettings.RowHeights : gridSettings.ColWidths).Add(size);
                (i < numRows ? gridSettings.RowUnitTypes : gridSettings.ColUnitTypes).Add(unit);
            }
            return chain.StoreSetting("CompositeGridSettings", gridSettings);
        }

        #endregion
    }
}
