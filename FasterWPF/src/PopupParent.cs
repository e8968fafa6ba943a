using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;


namespace FasterWPF
{
    /// <summary>
    /// Represents the popup type of IParent
    /// </summary>
    public class PopupParent : IParent
    {
        /// Returns the object passed in
        public object Generate<T>(object chain, T args,
                   System.Action<ContentControl> addUIElementsAction)
        {
            // Generate builds nothing for a popup. The same object comes back so the caller keeps
            // its chain, and the single item arrives later through Add.
            return chain; //Popup.Child returns a type of border.
        }
        
        /// Adds the border to the popup.
        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            ((Popup)chain).Child = itemToAdd;

            // Assigning Child replaces any item already there, so a popup shows at most one Border
            // at a time. The key and args are not used here.
            return chain;
        }

        /// Removes the border from the Popup.
        public void Remove(object chain, string key, Border itemToRemove)
        {
            ((Popup)chain).Child = null;

            //removes it from it's own chain
            IComposite iComposite = SettingsManager.GetIComposite<Popup>((Popup)chain);
            // The Child is cleared first and then the item is dropped from the popup's own
            // composite chain. The composite is the one Initialize stored, so this cast and lookup
            // need a Popup that went through Initialize.
            iComposite.RemoveFromChain(itemToRemove);
        }

        /// Gets the single-dictionary stored in the popup.
        public Dictionary<string, object> RetrieveDictionary(object chain)
        {
            // This returns the popup's lookup dictionary itself rather than a copy, so changes
            // made by the caller show up in the popup's stored state.
            return ((Popup)chain).GetCompositeLookupDictionary();
        }

        /// Creates a new list and adds all of the borders in the dictionary to the list and returns the list
        public List<Border> RetrieveCollection(object chain)
        {
            //create new list of borders
            List<Border> temp = new List<Border>();
            //iterate through the borders dictionary and add all the values to the temp list.
            foreach (KeyValuePair<string, object> item in ((Popup)chain).GetCompositeLookupDictionary())
            {
                // Every value must be a Border. Any other type in the dictionary makes this cast
                // throw InvalidCastException.
                temp.Add((Border)item.Value);
            }

            // A new list is built on each call. Adding to or removing from it does not change the
            // popup's dictionary.
            return temp;
        }

        /// Doesn't do anything
        public void SetSelected(object chain, Border itemToSetAsSelected){

        }
    }
}
