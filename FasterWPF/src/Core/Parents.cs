using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    /// <summary>
    /// The two lookups of the IParents written here: the container's composites by key, and
    /// their item Borders.
    /// </summary>
    public abstract class LookupParent
    {
        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return ((FrameworkElement)chain).GetCompositeLookupDictionary();
        }

        public List<Border> RetrieveCollection(object chain)
        {
            return ((FrameworkElement)chain).GetCompositeLookupDictionary().Values.OfType<Border>().ToList();
        }
    }

    /// <summary>
    /// IParent of a container that shows its item Borders in order in one collection (Children or
    /// Items). It sorts them as WrapPanelParent does: the keys are ordered by the text of a cell,
    /// and the Borders are taken out and put back in that order while the ordered key list is
    /// rebuilt.
    /// </summary>
    public abstract class OrderedParent : LookupParent, IParent, ICanSort
    {
        protected abstract IList Items(object chain);

        /// <summary>
        /// Applies the placement args to an item Border before it is added.
        /// </summary>
        protected virtual void Place<T>(object chain, T args, Border itemToAdd)
        {
        }

        public virtual object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            Place(chain, args, itemToAdd);
            Items(chain).Add(itemToAdd);
            return chain;
        }

        public virtual void Remove(object chain, string key, Border itemToRemove)
        {
            Items(chain).Remove(itemToRemove);
            SettingsManager.GetIComposite((FrameworkElement)chain).RemoveFromChain(itemToRemove);
        }

        public virtual void SetSelected(object chain, Border itemToSetAsSelected)
        {
        }

        public void ClearCollection(object chain)
        {
            foreach (Border itemBorder in RetrieveCollection(chain))
            {
                Items(chain).Remove(itemBorder);
            }
        }

        public void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            Reorder(chain, SortKeys<T>(((FrameworkElement)chain).GetChildLookupDictionary(), args, row, column, sortOrder, sortControlType).ToList());
        }

        public void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            Reorder(chain, SortKeys1Then2<T>(chain, ((FrameworkElement)chain).GetOrderedKeyList(), args, row, column, row2, column2, sortOrder, sortOrder2, sortControlType));
        }

        /// <summary>
        /// The composite keys of the cells ordered by the text at row and column, parsed as the
        /// sort args' first data type.
        /// </summary>
        internal static IEnumerable<string> SortKeys<T>(Dictionary<string, object> cells, object args, int row, int column, CommonExt.SortOrder sortOrder, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            switch (SortDataType(args, false))
            {
                case CommonExt.SortDataType.DateTime:
                    return CommonInternalExt.PerformSortOfKeysLevelOneDateTime<T>(row, column, sortOrder, cells, null, sortControlType);
                case CommonExt.SortDataType.Decimal:
                    return CommonInternalExt.PerformSortOfKeysLevelOneDecimal<T>(row, column, sortOrder, cells, null, sortControlType);
                case CommonExt.SortDataType.Integer:
                    return CommonInternalExt.PerformSortOfKeysLevelOneInteger<T>(row, column, sortOrder, cells, null, sortControlType);
                default:
                    return CommonInternalExt.PerformSortOfKeysLevelOne<T>(row, column, sortOrder, cells, null, sortControlType);
            }
        }

        /// <summary>
        /// The keys ordered by the text at row and column, then at row2 and column2, each parsed as
        /// its data type in the sort args; an empty cell stands for a default that parses.
        /// </summary>
        internal static List<string> SortKeys1Then2<T>(object chain, List<string> keys, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            Dictionary<string, Tuple<object, object>> keyCollection = new Dictionary<string, Tuple<object, object>>();
            CommonInternalExt.SetDefaultsForTextElementsAtRowCol<T>(chain, row, column, row2, column2, sortControlType,
                keys, keyCollection, DefaultText(SortDataType(args, false)), DefaultText(SortDataType(args, true)));
            return CommonInternalExt.PerformSortOfKeysLevelTwo(chain, sortOrder, sortOrder2, keyCollection, null,
                ClrType(SortDataType(args, false)), ClrType(SortDataType(args, true))).Select(kvp => kvp.Key).ToList();
        }

        public void AfterSortCollection<T>(object chain) where T : FrameworkElement
        {
        }

        private static CommonExt.SortDataType SortDataType(object args, bool second)
        {
            CommonExt.ISortArgs sortArgs = args as CommonExt.ISortArgs;
            return sortArgs == null ? CommonExt.SortDataType.String : (second ? sortArgs.SortDataType2 : sortArgs.SortDataType);
        }

        /// <summary>
        /// The text that stands in for an empty cell, one that parses as the data type.
        /// </summary>
        private static string DefaultText(CommonExt.SortDataType sortDataType)
        {
            switch (sortDataType)
            {
                case CommonExt.SortDataType.DateTime: return "1/1/1900";
                case CommonExt.SortDataType.Decimal: return "0.00";
                case CommonExt.SortDataType.Integer: return "0";
                default: return "";
            }
        }

        private static Type ClrType(CommonExt.SortDataType sortDataType)
        {
            switch (sortDataType)
            {
                case CommonExt.SortDataType.DateTime: return typeof(DateTime);
                case CommonExt.SortDataType.Decimal: return typeof(decimal);
                case CommonExt.SortDataType.Integer: return typeof(int);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// Shows the composites in the order of sortedKeys, followed by any whose key the sort did
        /// not return, and rebuilds the ordered key list to match.
        /// </summary>
        private void Reorder(object chain, List<string> sortedKeys)
        {
            FrameworkElement parent = (FrameworkElement)chain;
            Dictionary<string, object> lookup = parent.GetCompositeLookupDictionary();
            List<string> orderedKeys = parent.GetOrderedKeyList();
            List<string> newOrder = sortedKeys.Where(lookup.ContainsKey).Distinct().ToList();
            newOrder.AddRange(orderedKeys.Where(k => !newOrder.Contains(k)).ToList());
            ClearCollection(chain);
            foreach (string key in newOrder)
            {
                Items(chain).Add(lookup[key]);
            }
            orderedKeys.Clear();
            orderedKeys.AddRange(newOrder);
        }
    }

    /// <summary>
    /// IParent of a Grid container: GridArgs give each item Border its row and column.
    /// </summary>
    public class GridParent : OrderedParent
    {
        protected override IList Items(object chain)
        {
            return ((Panel)chain).Children;
        }

        protected override void Place<T>(object chain, T args, Border itemToAdd)
        {
            if (args is GridArgs)
            {
                Grid.SetRow(itemToAdd, (args as GridArgs).Row);
                Grid.SetColumn(itemToAdd, (args as GridArgs).Column);
            }
        }
    }

    /// <summary>
    /// IParent of a StackPanel container; StackPanelArgs, when given, set the panel's orientation.
    /// </summary>
    public class StackPanelParent : OrderedParent
    {
        protected override IList Items(object chain)
        {
            return ((Panel)chain).Children;
        }

        protected override void Place<T>(object chain, T args, Border itemToAdd)
        {
            if (args is StackPanelArgs)
            {
                ((StackPanel)chain).Orientation = (args as StackPanelArgs).Orientation;
            }
        }
    }

    /// <summary>
    /// IParent of a DockPanel container; DockArgs dock each item Border.
    /// </summary>
    public class DockPanelParent : OrderedParent
    {
        protected override IList Items(object chain)
        {
            return ((Panel)chain).Children;
        }

        protected override void Place<T>(object chain, T args, Border itemToAdd)
        {
            if (args is DockArgs)
            {
                DockPanel.SetDock(itemToAdd, (args as DockArgs).Dock);
            }
        }
    }

    /// <summary>
    /// IParent of an ItemsControl container: each item Border is one of its Items.
    /// </summary>
    public class ItemsParent : OrderedParent
    {
        protected override IList Items(object chain)
        {
            return ((ItemsControl)chain).Items;
        }
    }

    /// <summary>
    /// IParent of a container that shows one item Border: adding replaces the one there, and
    /// removing clears it.
    /// </summary>
    public abstract class SingleItemParent : LookupParent, IParent
    {
        protected abstract object GetItem(object chain);

        protected abstract void SetItem(object chain, Border item);

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            SetItem(chain, itemToAdd);
            return chain;
        }

        public void Remove(object chain, string key, Border itemToRemove)
        {
            if (GetItem(chain) == itemToRemove)
            {
                SetItem(chain, null);
            }
            SettingsManager.GetIComposite((FrameworkElement)chain).RemoveFromChain(itemToRemove);
        }

        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
        }
    }

    /// <summary>
    /// IParent of a ContentControl container: its one item Border is the Content.
    /// </summary>
    public class ContentParent : SingleItemParent
    {
        protected override object GetItem(object chain)
        {
            return ((ContentControl)chain).Content;
        }

        protected override void SetItem(object chain, Border item)
        {
            ((ContentControl)chain).Content = item;
        }
    }

    /// <summary>
    /// IParent of a CheckBox container: its one item Border is the CheckBox's Content.
    /// </summary>
    public class CheckBoxParent : ContentParent
    {
    }

    /// <summary>
    /// IParent of a Decorator container (such as AdornerDecorator): its one item Border is the
    /// Child.
    /// </summary>
    public class DecoratorParent : SingleItemParent
    {
        protected override object GetItem(object chain)
        {
            return ((Decorator)chain).Child;
        }

        protected override void SetItem(object chain, Border item)
        {
            ((Decorator)chain).Child = item;
        }
    }
}
