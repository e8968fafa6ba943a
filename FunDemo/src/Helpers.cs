/*
 * Utility pieces for the demo: text read and write of files, a mutable counter, DataGrid selection
 * helpers, and a contact record with app-wide static lists. selectFirstItemInGrid builds on
 * scrollToLastItemInGrid, first moving selection to the last row of a grid and then back to row 0.
 * GlobalVars keeps two static lists that start as null, so something must assign them before they
 * are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Selectors = FasterWPF.Selectors.Select;

namespace FunDemo
{
    public static class Helpers
    {
        /// <summary>
        /// The whole text of a file beside the program (relative to the working directory), or
        /// null when there is no such file.
        /// </summary>
        public static string readValue(string fileName) =>
            File.Exists(fileName) ? File.ReadAllText(fileName) : null;

        /// <summary>
        /// Replaces the whole text of the file, creating it when missing.
        /// </summary>
        public static void writeValue(string fileName, string contents) =>
            File.WriteAllText(fileName, contents);

        /// <summary>
        /// A mutable int, standing in for an F# ref cell (the running row number).
        /// </summary>
        public class Counter
        {
            public Counter(int x) { X = x; }
            public int X { get; set; }
        }

        public static bool isEmpty(string line) =>
            string.IsNullOrWhiteSpace(line);

        public static void scrollToLastItemInGrid(DataGrid sourceDataGrid)
        {
            // Row, column and panel virtualization are switched off on this grid, and nothing here
            // turns them back on afterwards.
            sourceDataGrid.SetValue(DataGrid.EnableRowVirtualizationProperty, false);
            sourceDataGrid.SetValue(DataGrid.EnableColumnVirtualizationProperty, false);
            sourceDataGrid.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, false);
            // With 5 items this selects index 4; with no items it sets -1, which clears the
            // selection, and the check below skips scrolling.
            sourceDataGrid.SelectedIndex = sourceDataGrid.Items.Count - 1;
            if (sourceDataGrid.Items.Count != 0)
                // rowIndex is zero based so decrement by one
                sourceDataGrid.ScrollIntoView(sourceDataGrid.Items.GetItemAt(sourceDataGrid.Items.Count - 1));
        }


        /// <summary>
        /// The grid acted on is the last DataGrid the selector finds under mainPanel, not the
        /// sourceDataGrid argument; Last() throws InvalidOperationException when the panel holds no
        /// DataGrid.
        /// </summary>
        public static void selectFirstItemInGrid(DataGrid sourceDataGrid, StackPanel mainPanel)
        {
            DataGrid dg = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
            if (dg.Items != null && dg.Items.Count > 0)
            {
                // The grid is first moved to its last row, with virtualization off, and only then
                // is selection and scrolling set back to row 0.
                Helpers.scrollToLastItemInGrid(dg);
                dg.SelectedIndex = 0;
                dg.ScrollIntoView(dg.Items.GetItemAt(0));

            }

        }

        /// <summary>
        /// Each string property reads back "" for null or whitespace, while its setter stores the
        /// value as given. For example, setting Name to "  " keeps "  " in _name, but Name then
        /// returns "".
        /// </summary>
        [Serializable]
        public class Contact
        {
            internal Guid _id;
            internal string _name;
            internal string _address1;
            internal string _address2;
            internal string _address3;
            internal string _phone1;
            internal string _phone2;
            internal string _email;
            internal string _notes;

            public Contact(Guid id, string name, string address1, string address2, string address3, string phone1, string phone2, string email, string notes)
            {
                _id = id; _name = name; _address1 = address1; _address2 = address2; _address3 = address3;
                _phone1 = phone1; _phone2 = phone2; _email = email; _notes = notes;
            }

            /// <summary>
            /// ID has only a getter, so outside the assembly it is fixed by the constructor; code
            /// in the same assembly can still write _id directly.
            /// </summary>
            public Guid ID { get { return _id; } }

            public string Name { get { if (string.IsNullOrWhiteSpace(_name)) { return ""; } else { return _name; } } set { _name = value; } }
            public string Address1 { get { if (string.IsNullOrWhiteSpace(_address1)) { return ""; } else { return _address1; } } set { _address1 = value; } }
            public string Address2 { get { if (string.IsNullOrWhiteSpace(_address2)) { return ""; } else { return _address2; } } set { _address2 = value; } }
            public string Address3 { get { if (string.IsNullOrWhiteSpace(_address3)) { return ""; } else { return _address3; } } set { _address3 = value; } }
            public string Phone1 { get { if (string.IsNullOrWhiteSpace(_phone1)) { return ""; } else { return _phone1; } } set { _phone1 = value; } }
            public string Phone2 { get { if (string.IsNullOrWhiteSpace(_phone2)) { return ""; } else { return _phone2; } } set { _phone2 = value; } }
            public string Email { get { if (string.IsNullOrWhiteSpace(_email)) { return ""; } else { return _email; } } set { _email = value; } }
            public string Notes { get { if (string.IsNullOrWhiteSpace(_notes)) { return ""; } else { return _notes; } } set { _notes = value; } }
        }


        [Serializable]
        public class GlobalVars
        {
            /// <summary>
            /// Both lists are static and shared by every caller. Because they are static, they are
            /// not part of any serialized GlobalVars instance.
            /// </summary>
            internal static List<Contact> contactList = null;
            internal static List<Contact> filteredList = null;

            /// <summary>
            /// These properties hand out the same list objects, so changes made through one
            /// reference are seen by all readers.
            /// </summary>
            public static List<Contact> ContactList { get { return contactList; } set { contactList = value; } }
            public static List<Contact> FilteredList { get { return filteredList; } set { filteredList = value; } }
        }
    }

}
