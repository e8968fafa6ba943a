/*
 * IParent and ICanSort implementation for a WrapPanel that holds bordered composites. Add and
 * Remove edit the panel's Children, and Remove also tells the stored composite to drop the item.
 * The sort methods read the ordered key list and the child lookup dictionary and take a snapshot
 * of the Borders in their current key order. They then empty the panel, compute a new key order
 * with CommonInternalExt helpers, and re-add each Border while rebuilding the ordered key list.
 * Clearing and collection retrieval both go through the composite lookup dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    public class WrapPanelParent : IParent, ICanSort
    {
        /// <summary>
        /// No generation step: the panel passes through unchanged and the action is never called.
        /// </summary>
        public object Generate<T>(object chain, T args, Action<WrapPanel> addUIElementsAction)
        {
            return chain;
        }

        /// <summary>
        /// The orientation in WrapPanelArgs applies to the whole panel, so the last add made with
        /// such args decides the layout for every item.
        /// </summary>
        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            if (args is WrapPanelArgs)
            {
                ((WrapPanel)chain).Orientation = (args as WrapPanelArgs).Orientation;
            }
            ((WrapPanel)chain).Children.Add(itemToAdd);
            return chain;
        }

        public void Remove(object chain, string key, Border itemToRemove)
        {
            ((WrapPanel)chain).Children.Remove(itemToRemove);
            IComposite composite = SettingsManager.GetIComposite((WrapPanel)chain);
            composite.RemoveFromChain(itemToRemove);
        }

        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return ((WrapPanel)chain).GetCompositeLookupDictionary();
        }

        public List<Border> RetrieveCollection(object chain)
        {
            var dict = ((WrapPanel)chain).GetCompositeLookupDictionary();
            List<Border> collection = new List<Border>();
            foreach (var item in dict)
            {
                collection.Add(item.Value as Border);
            }
            return collection;
        }

        /// <summary>
        /// Removes each Border reported by the IParent stored under "IParent" rather than by this
        /// instance; children that it does not report stay in the panel.
        /// </summary>
        public void ClearCollection(object chain)
        {
            IParent parent = SettingsManager.GetSetting<WrapPanel, IParent>((WrapPanel)chain, "IParent");
            var collection = parent.RetrieveCollection(chain);

            foreach (var item in collection)
            {
                ((WrapPanel)chain).Children.Remove(item);
            }
        }

        /// <summary>
        /// Single-level sort: reorders the children by the value found at row and column in each
        /// composite, using a sorter chosen by the args' SortDataType. Args that do not implement
        /// ISortArgs fall through to the plain sort.
        /// </summary>
        public void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            var orderedKeys = ((WrapPanel)chain).GetOrderedKeyList();    // every key added is in this list
            var compLookupDict = ((WrapPanel)chain).GetCompositeLookupDictionary();  // not in any order, rebuilds, and not maintained during a sort
            var childLookupDict = ((WrapPanel)chain).GetChildLookupDictionary();     // retains the controls at the current row/col
            IParent parent = SettingsManager.GetSetting<WrapPanel, IParent>((WrapPanel)chain, "IParent");
            var collection = parent.RetrieveCollection(chain);
            // Clear the grid - we will re-add the children in sorted order
            List<Border> gridItems = new List<Border>();
            // Pairs each key, in display order, with its Border; First throws if a key in the
            // ordered list has no matching Border in the collection.
            foreach (var s in orderedKeys)
            {
                gridItems.Add(collection.Where(b => b.GetKey() == s).First());
            }

            // initialOrderKey matches gridItems index for index, so a key's position here still
            // finds its Border after the panel has been cleared.
            List<string> initialOrderKey = new List<string>();
            foreach (var item in gridItems)
            {
                initialOrderKey.Add(item.GetKey());
            }

            // With no items, nothing is cleared or sorted, and the panel and key list stay as they
            // were.
            if (gridItems != null && gridItems.Count > 0)
            {
                // The panel is emptied and the key list reset before sorting. The sorted keys are
                // appended back as their Borders are re-added, so the list again matches the
                // display order.
                ClearCollection(chain);

                orderedKeys.Clear();
                IEnumerable<string> sortedKeys = null;

                #region FYI - Sorting with a WrapPanelSort arg of type DateTime or Decimal or Integer
                if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.DateTime)
                {
                    // sortedKeys goes in as null, and the helper's return value replaces it.
                    sortedKeys = CommonInternalExt.PerformSortOfKeysLevelOneDateTime<T>(row, column, sortOrder, childLookupDict, sortedKeys, sortControlType);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Decimal)
                {
                    sortedKeys = CommonInternalExt.PerformSortOfKeysLevelOneDecimal<T>(row, column, sortOrder, childLookupDict, sortedKeys, sortControlType);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Integer)
                {
                    sortedKeys = CommonInternalExt.PerformSortOfKeysLevelOneInteger<T>(row, column, sortOrder, childLookupDict, sortedKeys, sortControlType);
                }
                else
                {
                    sortedKeys = CommonInternalExt.PerformSortOfKeysLevelOne<T>(row, column, sortOrder, childLookupDict, sortedKeys, sortControlType);
                }
                #endregion FYI - Sorting with a WrapPanelSort arg of type DateTime or Decimal or Integer

                // Each sorted key is mapped back to its Border through its index in
                // initialOrderKey. With original keys a, b, c and the sorted key c, FindIndex
                // returns 2, so gridItems[2] is appended to both the key list and the panel.
                List<string> itemsToList = sortedKeys.ToList();
                IterHelpers.ApplyLoop(itemsToList.Count, (int j) =>
                    {
                        var tempKey = itemsToList[j];
                        var border = gridItems[initialOrderKey.FindIndex(str => str == tempKey)];
                        orderedKeys.Add(tempKey);
                        ((WrapPanel)chain).Children.Add(border);
                    }
                );
            }
        }

        /// <summary>
        /// Two-level sort: the first level uses row and column, and the second uses row2 and
        /// column2, each with its own order and with data types from SortDataType and
        /// SortDataType2. Here chain is cast to T for the lookups, so it must be an instance of T,
        /// and the re-add step still casts it to WrapPanel.
        /// </summary>
        public void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, CommonExt.SortControlType sortControlType) where T : FrameworkElement
        {
            var orderedKeys = ((T)chain).GetOrderedKeyList();  // every key added is in this list
            var compLookupDict = ((T)chain).GetCompositeLookupDictionary();  // not in any order, rebuilds, and not maintained during a sort
            var childLookupDict = ((T)chain).GetChildLookupDictionary();  // retains the controls at the current row/col
            IParent parent = SettingsManager.GetSetting<T, IParent>((T)chain, "IParent");
            var collection = parent.RetrieveCollection(chain);
            // Clear the grid - we will re-add the children in sorted order
            List<Border> gridItems = new List<Border>();
            foreach (var s in orderedKeys)
            {
                gridItems.Add(collection.Where(b => b.GetKey() == s).First());
            }

            List<string> initialOrderKey = new List<string>();
            foreach (var item in gridItems)
            {
                initialOrderKey.Add(item.GetKey());
            }

            if (gridItems != null && gridItems.Count > 0)
            {
                ClearCollection(chain);

                // keyCollection starts empty and is handed to SetDefaultsForTextElementsAtRowCol
                // along with the default strings; its Tuple values are what
                // PerformSortOfKeysLevelTwo then sorts.
                var keyCollection = new Dictionary<string, Tuple<object, object>>();
                string defaultValueStringForArg1;
                string defaultValueStringForArg2;

                // A default string is chosen for each data type: for example "0" for Integer,
                // "0.00" for Decimal and "1/1/1900" for DateTime. Any args that are not ISortArgs
                // get an empty string.
                if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.DateTime)
                {
                    defaultValueStringForArg1 = "1/1/1900";
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Decimal)
                {
                    defaultValueStringForArg1 = "0.00";
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Integer)
                {
                    defaultValueStringForArg1 = "0";
                }
                else
                {
                    defaultValueStringForArg1 = "";
                }

                if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.DateTime)
                {
                    defaultValueStringForArg2 = "1/1/1900";
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.Decimal)
                {
                    defaultValueStringForArg2 = "0.00";
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.Integer)
                {
                    defaultValueStringForArg2 = "0";
                }
                else
                {
                    defaultValueStringForArg2 = "";
                }
                // Placed before orderedKeys is cleared on the following step, so the helper
                // receives the full key list.
                CommonInternalExt.SetDefaultsForTextElementsAtRowCol<T>(chain, row, column, row2, column2, sortControlType,
                    orderedKeys, keyCollection, defaultValueStringForArg1, defaultValueStringForArg2);
                
                orderedKeys.Clear();
                IOrderedEnumerable<KeyValuePair<string, Tuple<object, object>>> sortedItems = null;

                #region FYI - Sorting with a WrapPanelSort arg of type DateTime or Decimal or Integer
                // type1 and type2 repeat the same SortDataType mapping used for the defaults,
                // telling the level-two sorter how to compare each value; args that are not
                // ISortArgs give string for both.
                Type type1;
                Type type2;
                if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.DateTime)
                {
                    type1 = typeof(DateTime);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Decimal)
                {
                    type1 = typeof(decimal);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType == CommonExt.SortDataType.Integer)
                {
                    type1 = typeof(int);
                }
                else
                {
                    type1 = typeof(string);
                }

                if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.DateTime)
                {
                    type2 = typeof(DateTime);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.Decimal)
                {
                    type2 = typeof(decimal);
                }
                else if (args is CommonExt.ISortArgs && ((CommonExt.ISortArgs)args).SortDataType2 == CommonExt.SortDataType.Integer)
                {
                    type2 = typeof(int);
                }
                else
                {
                    type2 = typeof(string);
                }
                sortedItems = CommonInternalExt.PerformSortOfKeysLevelTwo(chain, sortOrder, sortOrder2, keyCollection, sortedItems, type1, type2);
                #endregion FYI - Sorting with a WrapPanelSort arg of type DateTime or Decimal or Integer

                // Re-adds the Borders in sorted pair order, using the same key-to-index mapping as
                // the single-level sort.
                List<KeyValuePair<string, Tuple<object, object>>> itemsToList = sortedItems.ToList();
                IterHelpers.ApplyLoop(itemsToList.Count, (int j) =>
                {
                    var tempKey = itemsToList[j].Key;
                    var border = gridItems[initialOrderKey.FindIndex(str => str == tempKey)];
                    orderedKeys.Add(tempKey);
                    ((WrapPanel)chain).Children.Add(border);
                }
                );
            }
        }

        public void AfterSortCollection<T>(object chain) where T : FrameworkElement
        {
            // not supported
        }

        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
        }
    }
}
