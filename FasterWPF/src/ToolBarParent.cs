/*
 * IParent implementation that lets the shared container code put bordered items straight into a
 * ToolBar's Items and take them out again. The chain argument is cast to ToolBar everywhere, so it
 * must be one. Lookup and collection queries read the composite lookup dictionary, while clearing,
 * sorting and selection do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    public class ToolBarParent : IParent
    {
        /// <summary>
        /// No generation step: the toolbar is returned untouched and the action is never invoked.
        /// </summary>
        public object Generate<T>(object chain, T args, Action<ToolBar> addUIElementsAction)
        {
            return chain;
        }

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            ((ToolBar)chain).Items.Add(itemToAdd);
            return chain;
        }

        /// <summary>
        /// Removes the item from the toolbar's Items first, then asks the stored composite to drop
        /// it from its own bookkeeping.
        /// </summary>
        public void Remove(object chain, string key, Border itemToRemove)
        {
            ((ToolBar)chain).Items.Remove(itemToRemove);
            IComposite composite = SettingsManager.GetIComposite((ToolBar)chain);
            composite.RemoveFromChain(itemToRemove);
        }

        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return ((ToolBar)chain).GetCompositeLookupDictionary();
        }

        /// <summary>
        /// Builds a list from the lookup dictionary's values in enumeration order; any value that
        /// is not a Border becomes a null entry.
        /// </summary>
        public List<Border> RetrieveCollection(object chain)
        {
            var dict = ((ToolBar)chain).GetCompositeLookupDictionary();
            List<Border> collection = new List<Border>();
            foreach (var item in dict)
            {
                collection.Add(item.Value as Border);
            }
            return collection;
        }

        public void ClearCollection(object chain)
        {
            // not supported
        }

        public void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder) where T : FrameworkElement
        {
            // not supported
        }

        public void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2) where T : FrameworkElement
        {
            // not supported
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
