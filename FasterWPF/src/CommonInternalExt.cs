/*
 * Sorts the keys of child controls stored in lookup dictionaries whose keys take the form
 * "key_row_column", such as "5_2_3" for key 5 in row 2, column 3. The four level-one helpers pick
 * the cells of one row and column, order their keys by the cell's text read as a string, date,
 * decimal or integer, and then append the keys that have no cell there.
 * SetDefaultsForTextElementsAtRowCol reads two cells per key, fills in defaults for missing or
 * empty ones, and fills a key-to-pair dictionary of the shape PerformSortOfKeysLevelTwo orders by
 * two typed values. Every method works only on the dictionaries passed in, and the sorts are
 * deferred LINQ queries, so control text is read and parsed when the caller enumerates the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;

namespace FasterWPF
{
    /// <summary>
    /// Stateless helpers: each method reads the dictionaries and controls it is given and keeps
    /// nothing between calls.
    /// </summary>
    public static class CommonInternalExt
    {
        /// <summary>
        /// Orders keys by the plain text of the cell at the given row and column, then appends keys
        /// with no cell there. Example, row 0 and column 1 ascending, with "a_0_1" holding "pear",
        /// "b_0_1" holding "apple" and "c_0_2" holding "x": the cells give "b", "a", then "c" is
        /// appended, so the result is b, a, c. Each dictionary key must split on '_' into at least
        /// three parts, or enumeration throws an index error.
        /// </summary>
        internal static IEnumerable<string> PerformSortOfKeysLevelOne<T>(int row, int column, CommonExt.SortOrder sortOrder, Dictionary<string, object> ChildLookupDict, IEnumerable<string> items, CommonExt.SortControlType controlType)
        {
            // Matched against parts 1 and 2 of each split key, so row 2 and column 3 give "2_3".
            string rowColumnStr = row + "_" + column;
            char[] underScore = new char[] { '_' };
            IEnumerable<string> keySetOrdered = null;
            IEnumerable<string> keySetUnOrdered = null;
            IEnumerable<KeyValuePair<string, object>> allRemainingItems = null;

            // The control type chooses how text is read: GetText for TextBlock, Text for TextBox,
            // Content for anything else. A cell holding a control of another type sorts as an
            // empty string, which puts it first in ascending order.
            if (controlType == CommonExt.SortControlType.TextBlock)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // Ordering is stable, so cells with equal text keep the dictionary's
                    // enumeration order. Nothing is sorted here: the query runs each time it is
                    // enumerated.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? ((TextBlock)pair.Value).GetText() : new TextBlock(new Run("")).GetText())
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? ((TextBlock)pair.Value).GetText() : new TextBlock(new Run("")).GetText()) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else if (controlType == CommonExt.SortControlType.TextBox)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? ((TextBox)pair.Value).Text : new TextBox() { Text = "" }.Text)
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? ((TextBox)pair.Value).Text : new TextBox() { Text = "" }.Text) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // Content is compared as an object, so the default comparer needs contents of
                    // one mutually comparable type, such as all strings; mixing types makes
                    // enumeration throw.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? ((Label)pair.Value).Content : new Label() { Content = "" }.Content)
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? ((Label)pair.Value).Content : new Label() { Content = "" }.Content) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            // Keeps every entry whose key part is absent from the sorted list, including that
            // key's cells in other rows and columns. Contains runs the sorted query again for each
            // entry tested.
            allRemainingItems = from kvp in ChildLookupDict
                                where !items.Contains(kvp.Key.Split(underScore)[0])
                                select kvp;
            // When every key already has a cell at this row and column, the sorted keys are
            // returned alone.
            if (allRemainingItems != null && allRemainingItems.Count() > 0)
            {
                keySetUnOrdered = from kvp in allRemainingItems
                                     select kvp.Key.Split(underScore)[0];
                // A key with cells in several other columns shows up once per cell, so Distinct
                // keeps only its first occurrence.
                keySetUnOrdered = keySetUnOrdered.Distinct();
                // Keys without a cell at this position always come after the sorted ones, in both
                // ascending and descending order, in the order they first appear in the
                // dictionary.
                keySetOrdered = items.Concat(keySetUnOrdered);
                return keySetOrdered;
            }
            return items;
        }

        /// <summary>
        /// Same filtering and appending as PerformSortOfKeysLevelOne, but each cell's text is
        /// parsed as a date, so dates sort in time order rather than by character order. Text that
        /// does not parse makes enumeration throw a FormatException, and a Label whose Content is
        /// null throws when ToString is called.
        /// </summary>
        internal static IEnumerable<string> PerformSortOfKeysLevelOneDateTime<T>(int row, int column, CommonExt.SortOrder sortOrder, Dictionary<string, object> ChildLookupDict, IEnumerable<string> items, CommonExt.SortControlType controlType)
        {
            string rowColumnStr = row + "_" + column;
            char[] underScore = new char[] { '_' };
            IEnumerable<string> keySetOrdered = null;
            IEnumerable<string> keySetUnOrdered = null;
            IEnumerable<KeyValuePair<string, object>> allRemainingItems = null;

            if (controlType == CommonExt.SortControlType.TextBlock)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // The culture is rebuilt from the current thread culture's name with
                    // useUserOverride set to false, so the culture's standard date formats apply
                    // and the user's customised settings are ignored. A cell of the wrong control
                    // type gets the fixed fallback; its day and month are both 1, so it parses the
                    // same under day-first and month-first cultures.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? DateTime.Parse(((TextBlock)pair.Value).GetText(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? DateTime.Parse(((TextBlock)pair.Value).GetText(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else if (controlType == CommonExt.SortControlType.TextBox)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? DateTime.Parse(((TextBox)pair.Value).Text, new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? DateTime.Parse(((TextBox)pair.Value).Text, new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // Content is turned into a string with ToString before parsing, so non-string
                    // content is parsed through its string form.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? DateTime.Parse(((Label)pair.Value).Content.ToString(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? DateTime.Parse(((Label)pair.Value).Content.ToString(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : DateTime.Parse("1/1/1900", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            // Unlike the sort above, this step does no parsing; keys without a cell here are
            // appended unparsed and can never cause a parse failure.
            allRemainingItems = from kvp in ChildLookupDict
                                where !items.Contains(kvp.Key.Split(underScore)[0])
                                select kvp;
            if (allRemainingItems != null && allRemainingItems.Count() > 0)
            {
                keySetUnOrdered = from kvp in allRemainingItems
                                     select kvp.Key.Split(underScore)[0];
                keySetUnOrdered = keySetUnOrdered.Distinct();
                keySetOrdered = items.Concat(keySetUnOrdered);
                return keySetOrdered;
            }
            return items;
        }

        /// <summary>
        /// Same flow as the text sort, but cells are parsed as decimals, so the numeric value
        /// decides the order. Example, en-US ascending: "10.5" and "9.75" sort as 9.75 then 10.5,
        /// whereas plain text would put "10.5" first. Text that is empty or not a number throws a
        /// FormatException when the result is enumerated.
        /// </summary>
        internal static IEnumerable<string> PerformSortOfKeysLevelOneDecimal<T>(int row, int column, CommonExt.SortOrder sortOrder, Dictionary<string, object> ChildLookupDict, IEnumerable<string> items, CommonExt.SortControlType controlType)
        {
            string rowColumnStr = row + "_" + column;
            char[] underScore = new char[] { '_' };
            IEnumerable<string> keySetOrdered = null;
            IEnumerable<string> keySetUnOrdered = null;
            IEnumerable<KeyValuePair<string, object>> allRemainingItems = null;
            if (controlType == CommonExt.SortControlType.TextBlock)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // The fallback for a control of another type parses to zero, so such cells sit
                    // among the zero values rather than at either end.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? decimal.Parse(((TextBlock)pair.Value).GetText(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? decimal.Parse(((TextBlock)pair.Value).GetText(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else if (controlType == CommonExt.SortControlType.TextBox)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? decimal.Parse(((TextBox)pair.Value).Text, new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? decimal.Parse(((TextBox)pair.Value).Text, new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? decimal.Parse(((Label)pair.Value).Content.ToString(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? decimal.Parse(((Label)pair.Value).Content.ToString(), new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false)) : decimal.Parse("0.00", new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), false))) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            allRemainingItems = from kvp in ChildLookupDict
                                where !items.Contains(kvp.Key.Split(underScore)[0])
                                select kvp;
            if (allRemainingItems != null && allRemainingItems.Count() > 0)
            {
                keySetUnOrdered = from kvp in allRemainingItems
                                     select kvp.Key.Split(underScore)[0];
                keySetUnOrdered = keySetUnOrdered.Distinct();
                keySetOrdered = items.Concat(keySetUnOrdered);
                return keySetOrdered;
            }
            return items;
        }

        /// <summary>
        /// Same flow again, parsing each cell as an int. Example: texts "10", "9" and "100" sort
        /// ascending as 9, 10, 100, whereas text order would give "10", "100", "9". Decimal points,
        /// empty text or values outside the Int32 range throw when enumerated.
        /// </summary>
        internal static IEnumerable<string> PerformSortOfKeysLevelOneInteger<T>(int row, int column, CommonExt.SortOrder sortOrder, Dictionary<string, object> ChildLookupDict, IEnumerable<string> items, CommonExt.SortControlType controlType)
        {
            string rowColumnStr = row + "_" + column;
            char[] underScore = new char[] { '_' };
            IEnumerable<string> keySetOrdered = null;
            IEnumerable<string> keySetUnOrdered = null;
            IEnumerable<KeyValuePair<string, object>> allRemainingItems = null;
            if (controlType == CommonExt.SortControlType.TextBlock)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // int.Parse is given no culture, so it uses the current thread's culture,
                    // unlike the date and decimal variants, which rebuild the culture without user
                    // overrides.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? int.Parse(((TextBlock)pair.Value).GetText()) : int.Parse("0"))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBlock ? int.Parse(((TextBlock)pair.Value).GetText()) : int.Parse("0")) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else if (controlType == CommonExt.SortControlType.TextBox)
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? int.Parse(((TextBox)pair.Value).Text) : int.Parse("0"))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is TextBox ? int.Parse(((TextBox)pair.Value).Text) : int.Parse("0")) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            else
            {
                if (sortOrder == CommonExt.SortOrder.Asc)
                {
                    // Label Content goes through ToString, so null content throws a
                    // NullReferenceException during enumeration.
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? int.Parse(((Label)pair.Value).Content.ToString()) : int.Parse("0"))
                            select pair.Key.Split(underScore)[0];
                }
                else
                {
                    items = from pair in ChildLookupDict
                            where pair.Key.Split(underScore)[1] + "_" + pair.Key.Split(underScore)[2] == rowColumnStr
                            orderby (pair.Value is Label ? int.Parse(((Label)pair.Value).Content.ToString()) : int.Parse("0")) descending
                            select pair.Key.Split(underScore)[0];
                }
            }
            // The appended keys are the same as in the text sort: only key parts are compared, and
            // none are parsed.
            allRemainingItems = from kvp in ChildLookupDict
                                where !items.Contains(kvp.Key.Split(underScore)[0])
                                select kvp;
            if (allRemainingItems != null && allRemainingItems.Count() > 0)
            {
                keySetUnOrdered = from kvp in allRemainingItems
                                     select kvp.Key.Split(underScore)[0];
                keySetUnOrdered = keySetUnOrdered.Distinct();
                keySetOrdered = items.Concat(keySetUnOrdered);
                return keySetOrdered;
            }
            return items;
        }

        /// <summary>
        /// Orders whole entries by their first value and then by their second, after converting
        /// each value to the given type, so "30" converted to int sorts after "4". Example with
        /// both orders Asc, string first and int second: k1 holding ("b","30"), k2 holding
        /// ("b","25") and k3 holding ("a","40") come out as k3, k2, k1.
        /// </summary>
        internal static IOrderedEnumerable<KeyValuePair<string, Tuple<object, object>>> PerformSortOfKeysLevelTwo(object chain, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, Dictionary<string, Tuple<object, object>> sourceToSortOn, IOrderedEnumerable<KeyValuePair<string, Tuple<object, object>>> items, Type dataType1, Type dataType2)
        {
            // The four checks cover the two-by-two combinations of Asc and Desc for the two
            // levels; if none matches, the items passed in are returned unchanged.
            if (sortOrder == CommonExt.SortOrder.Asc && sortOrder2 == CommonExt.SortOrder.Asc)
            {
                // Convert.ChangeType runs during enumeration, so a value that cannot be converted,
                // such as "abc" to int, throws at that point rather than here. The converted
                // values are boxed and compared with the default comparer, so the target types
                // must implement IComparable.
                items = from pair in sourceToSortOn
                        orderby (Convert.ChangeType(pair.Value.Item1, dataType1)),
                                (Convert.ChangeType(pair.Value.Item2, dataType2))
                        select pair;
            }
            if (sortOrder == CommonExt.SortOrder.Asc && sortOrder2 == CommonExt.SortOrder.Desc)
            {
                items = from pair in sourceToSortOn
                        orderby (Convert.ChangeType(pair.Value.Item1, dataType1)),
                                (Convert.ChangeType(pair.Value.Item2, dataType2)) descending
                        select pair;
            }
            if (sortOrder == CommonExt.SortOrder.Desc && sortOrder2 == CommonExt.SortOrder.Asc)
            {
                items = from pair in sourceToSortOn
                        orderby (Convert.ChangeType(pair.Value.Item1, dataType1)) descending,
                                (Convert.ChangeType(pair.Value.Item2, dataType2))
                        select pair;
            }
            if (sortOrder == CommonExt.SortOrder.Desc && sortOrder2 == CommonExt.SortOrder.Desc)
            {
                items = from pair in sourceToSortOn
                        orderby (Convert.ChangeType(pair.Value.Item1, dataType1)) descending,
                                (Convert.ChangeType(pair.Value.Item2, dataType2)) descending
                        select pair;
            }
            // The ordering is deferred; enumerating it again repeats the conversions and reflects
            // any later changes to sourceToSortOn.
            return items;
        }
        /// <summary>
        /// For each key, reads the cell at (row, column) and the cell at (row2, column2) from the
        /// ChildLookup dictionary stored in the chain element's Tag, and adds the two texts to
        /// sourceToSortOn under that key. A missing cell, a control of the wrong type, or null or
        /// empty text is replaced by defaultValueForNull or defaultValueForNull2. Example: with
        /// only "k1_0_1" present, holding "b", and default2 "0", sourceToSortOn gets k1 mapped to
        /// ("b","0"). A duplicate key in orderedKeys, or one already in sourceToSortOn, makes Add
        /// throw an ArgumentException.
        /// </summary>
        internal static void SetDefaultsForTextElementsAtRowCol<T>(object chain, int row, int column, int row2, int column2, CommonExt.SortControlType sortControlType, List<string> orderedKeys, Dictionary<string, Tuple<object, object>> sourceToSortOn, string defaultValueForNull, string defaultValueForNull2) where T : FrameworkElement
        {
            string orderedKey;
            object childObject;
            TextBlock tb;
            object childObject2;
            TextBlock tb2;
            TextBox tb3;
            TextBox tb4;
            Label lbl;
            Label lbl2;
            if (sortControlType == CommonExt.SortControlType.TextBlock)
            {
                foreach (string item in orderedKeys)
                {
                    orderedKey = item;
                    childObject = null;
                    tb = null;
                    // The Tag must be a Dictionary<string, object> with a "ChildLookup" entry that
                    // is itself a Dictionary<string, object>; otherwise the casts or the indexer
                    // throw. The lookup key is built in the same "key_row_column" form the
                    // level-one sorts split.
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row + "_" + column, out childObject))
                    {
                        // Only a TextBlock with non-empty text is used as is; a TextBox or Label
                        // stored at this cell counts as missing and gets the default.
                        if (childObject is TextBlock && (childObject as TextBlock).GetText() != null && (childObject as TextBlock).GetText() != "")
                        {
                            tb = (TextBlock)childObject;
                        }
                        else
                        {
                            // A new control is created only to carry the default text and is never
                            // added to the lookup. Creating it and reading existing controls are
                            // WPF operations, so this method must run on the UI thread that owns
                            // the controls.
                            tb = new TextBlock(new Run(defaultValueForNull));
                        }
                    }
                    else
                    {
                        tb = new TextBlock(new Run(defaultValueForNull));
                    }
                    childObject2 = null;
                    tb2 = null;
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row2 + "_" + column2, out childObject2))
                    {
                        if (childObject2 is TextBlock && (childObject2 as TextBlock).GetText() != null && (childObject2 as TextBlock).GetText() != "")
                        {
                            tb2 = (TextBlock)childObject2;
                        }
                        else
                        {
                            tb2 = new TextBlock(new Run(defaultValueForNull2));
                        }
                    }
                    else
                    {
                        tb2 = new TextBlock(new Run(defaultValueForNull2));
                    }
                    // Only the text strings are stored, not the controls, so sourceToSortOn is a
                    // snapshot and later edits to the cells do not change it.
                    sourceToSortOn.Add(orderedKey, new Tuple<object, object>(tb.GetText(), tb2.GetText()));
                }
            }
            else if (sortControlType == CommonExt.SortControlType.TextBox)
            {
                foreach (string item in orderedKeys)
                {
                    orderedKey = item;
                    childObject = null;
                    tb3 = null;
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row + "_" + column, out childObject))
                    {
                        if (childObject is TextBox && (childObject as TextBox).Text != null && (childObject as TextBox).Text != "")
                        {
                            tb3 = (TextBox)childObject;
                        }
                        else
                        {
                            // The TextBox branch uses the same rules as the TextBlock one: a
                            // missing cell, a non-TextBox control or empty Text takes the default.
                            tb3 = new TextBox() { Text = defaultValueForNull };
                        }
                    }
                    else
                    {
                        tb3 = new TextBox() { Text = defaultValueForNull };
                    }
                    childObject2 = null;
                    tb4 = null;
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row2 + "_" + column2, out childObject2))
                    {
                        if (childObject2 is TextBox && (childObject2 as TextBox).Text != null && (childObject2 as TextBox).Text != "")
                        {
                            tb4 = (TextBox)childObject2;
                        }
                        else
                        {
                            tb4 = new TextBox() { Text = defaultValueForNull2 };
                        }
                    }
                    else
                    {
                        tb4 = new TextBox() { Text = defaultValueForNull2 };
                    }
                    // Both values are stored as strings; any typed comparison comes later, for
                    // example through the Convert.ChangeType step in PerformSortOfKeysLevelTwo.
                    sourceToSortOn.Add(orderedKey, new Tuple<object, object>(tb3.Text, tb4.Text));
                }
            }
            else
            {
                foreach (string item in orderedKeys)
                {
                    orderedKey = item;
                    childObject = null;
                    lbl = null;
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row + "_" + column, out childObject))
                    {
                        // Content that is null or an empty string is replaced by the default.
                        if (childObject is Label && (childObject as Label).Content != null && !"".Equals((childObject as Label).Content))
                        {
                            lbl = (Label)childObject;
                        }
                        else
                        {
                            lbl = new Label() { Content = defaultValueForNull };
                        }
                    }
                    else
                    {
                        lbl = new Label() { Content = defaultValueForNull };
                    }
                    childObject2 = null;
                    lbl2 = null;
                    if (((Dictionary<string, object>)((Dictionary<string, object>)((T)chain).Tag)["ChildLookup"]).TryGetValue(orderedKey + "_" + row2 + "_" + column2, out childObject2))
                    {
                        // Non-string Content counts as present even if its string form is empty,
                        // because only null and the empty string itself are tested.
                        if (childObject2 is Label && (childObject2 as Label).Content != null && !"".Equals((childObject2 as Label).Content))
                        {
                            lbl2 = (Label)childObject2;
                        }
                        else
                        {
                            lbl2 = new Label() { Content = defaultValueForNull2 };
                        }
                    }
                    else
                    {
                        lbl2 = new Label() { Content = defaultValueForNull2 };
                    }
                    // ToString turns non-string content into its string form. If a default is null
                    // and gets used, Content is null and ToString throws a NullReferenceException.
                    sourceToSortOn.Add(orderedKey, new Tuple<object, object>(lbl.Content.ToString(), lbl2.Content.ToString()));
                }
            }
        }
    }
}
