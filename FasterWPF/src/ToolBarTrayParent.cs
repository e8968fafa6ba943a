/*
 * IParent implementation that lets the container code place toolbars in a ToolBarTray. Each
 * incoming item is a Border wrapping a ContentControl whose content is a StackPanel with the
 * ToolBar as its first child. The tray's ToolBars collection holds ToolBar objects, so Add
 * detaches the toolbar and leaves a ContentControl placeholder with the toolbar in its Tag. Remove
 * uses that Tag to find the toolbar again. Clearing, sorting and selection do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    public class ToolBarTrayParent : IParent
    {
        public ToolBarTrayParent()
        {
        }

        public object Generate<T>(object chain, T args, Action<ToolBarTray> addUIElementsAction)
        {
            return chain;
        }

        /// <summary>
        /// The item must have exactly this shape, with a ContentControl child holding a StackPanel
        /// whose first child is a ToolBar; any other shape makes a cast throw InvalidCastException.
        /// </summary>
        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            // The following code modifies the StackPanel to hold a separate ContentControl
            // and places the ToolBar child (extracted from the itemToAdd) in the Tag of the ContentControl.
            ToolBar toolBar = (ToolBar)((StackPanel)((ContentControl)itemToAdd.Child).Content).Children[0];
            ContentControl cc = new ContentControl();
            cc.Tag = toolBar;
            ((StackPanel)((ContentControl)itemToAdd.Child).Content).Children.Remove(toolBar);
            ((StackPanel)((ContentControl)itemToAdd.Child).Content).Children.Add(cc);

            // Band placement is applied only when the args are ToolBarTrayArgs; otherwise the
            // toolbar keeps its current Band and BandIndex.
            if (args is ToolBarTrayArgs)
            {
                toolBar.Band = (args as ToolBarTrayArgs).Band;
                toolBar.BandIndex = (args as ToolBarTrayArgs).BandIndex;
            }

            // We add the ToolBar instead of the ContentControl to the ToolBarTray
            ((ToolBarTray)chain).ToolBars.Add(toolBar);

            return chain;
        }

        /// <summary>
        /// Relies on the layout Add leaves behind: the StackPanel's first child is the placeholder
        /// whose Tag holds the toolbar. Clearing the StackPanel afterwards discards the
        /// placeholder.
        /// </summary>
        public void Remove(object chain, string key, Border itemToRemove)
        {
            // See Add above
            ContentControl cc = (ContentControl)((StackPanel)((ContentControl)itemToRemove.Child).Content).Children[0];
            ((ToolBarTray)chain).ToolBars.Remove(cc.Tag as ToolBar);
            ((StackPanel)((ContentControl)itemToRemove.Child).Content).Children.Clear();
        }

        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            return ((ToolBarTray)chain).GetCompositeLookupDictionary();
        }

        public List<Border> RetrieveCollection(object chain)
        {
            var dict = ((ToolBarTray)chain).GetCompositeLookupDictionary();
            List<Border> collection = new List<Border>();
            foreach (var item in dict)
            {
                collection.Add(item.Value as Border);
            }
            return collection;
        }

        public void ClearCollection(object chain)
        {
        }

        public void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder) where T : FrameworkElement
        {
        }

        public void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2) where T : FrameworkElement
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
