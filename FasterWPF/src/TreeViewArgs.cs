/*
 * Wraps one string key, set once by the constructor and readable or replaceable later through the
 * Guid property.
 */
using System;
using System.Windows;

namespace FasterWPF
{
    public class TreeViewArgs
    {
        private string guidValue;
        public string Guid
        {
            get
            {
                return guidValue;
            }
            set
            {
                guidValue = value;
            }
        }


        /// <summary>
        /// The key is stored as given, so null or empty strings pass through unchecked.
        /// </summary>
        public TreeViewArgs(string key)
        {
            this.Guid = key;
        }

    }

}
