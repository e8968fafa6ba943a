/*
 * Builds the contact screen: a grid of contacts read from Contacts.txt and a strip of letter
 * buttons that filter it. createDataGrid parses records separated by '^' with nine fields
 * separated by '~' into GlobalVars.ContactList and sorts them by name. It adds one grid row per
 * contact, made of four cells keyed by the contact ID plus 1 to 4. When no contact yields a
 * column, it adds and saves a sample record instead. setupDataGridAndRolodex calls it and wires 27
 * buttons that set a caption label and call performRolodexFilter, which clears the grid and
 * rebuilds it from the matching contacts.
 */
using FasterWPF;
using FasterWPF.Selectors;
using static FunDemo.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FunDemo
{
    public static partial class MainPanel
    {
        /// <summary>
        /// Builds and returns the main contact grid. Along the way it replaces
        /// GlobalVars.ContactList and GlobalVars.FilteredList, may append a sample record to
        /// Contacts.txt, and adds two rectangles to cnvs. Row indexes come from counter.X, so the
        /// first contact after sorting lands in row 0 and its label reads "0 - Name".
        /// </summary>
        public static DataGrid createDataGrid(Canvas cnvs)
        {
            //THE MAIN GRID
            var mainDataGrid = new DataGrid();
            // The items panel becomes a plain StackPanel, and virtualization is switched off on
            // both the template and the grid. WPF then generates a container for every row rather
            // than only the rows on screen, which matters because the UpdateByKey calls below
            // reach into rows that may lie outside the view.
            var mainItemsPanelTemplate = new FrameworkElementFactory(typeof(StackPanel));
            mainItemsPanelTemplate.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, false);
            mainDataGrid.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, false);
            mainDataGrid.ItemsPanel = new ItemsPanelTemplate(mainItemsPanelTemplate);
            // ContainerType.Grid means each cell's texts are placed by the index pairs given to
            // AddText. Every cell in this method uses the three slots (0,0), (0,1) and (0,2).
            var initialize = DataGridExt.Initialize(mainDataGrid, 777, 910, ContainerType.Grid, Brushes.WhiteSmoke, Brushes.Gray, Brushes.Gray, new Thickness(0));

            // These settings cover the TextBlocks of the composites added below: padding of 2 on
            // the left and right, black text in slot (0,1), and a margin per slot. Only (0,0) gets
            // a top margin of 3, and only (0,2) gets a bottom margin of 3. Every slot gets 3 on
            // the left and right.
            mainDataGrid.BeginSettings()
                .SetBackgroundColorOnItemsControl(Brushes.LightSlateGray)
                .SetItemBorderColorAndThickness(Brushes.LightSteelBlue, new Thickness(0))
                .Set<TextBlock, DataGrid>("Padding", new Thickness(2,0,2,0))
                .SetTextColor(0, 1, Brushes.Black)
                .Set<TextBlock, DataGrid>(0, 0, "Margin", new Thickness(3.0d,3.0d,3.0d,1.0d))
                .Set<TextBlock, DataGrid>(0, 1, "Margin", new Thickness(3, 0, 3, 1))
                .Set<TextBlock, DataGrid>(0, 2, "Margin", new Thickness(3.0d,0.0d,3.0d,3.0d))
                .EndSettings();

            // The border brush is black but its thickness is 0, so no outer border is drawn.
            mainDataGrid.BorderBrush = Brushes.Black;
            mainDataGrid.BorderThickness = new Thickness(0);
            mainDataGrid.ApplyToScrollViewer("LightSteelBlue", "Aqua", "#FF002050");
            // There is one header per column index, 0 to 3, in the order the four composites of
            // each contact use. The trailing spaces are part of the header text. The same list
            // goes into every DataGridArgs in this method.
            var headerNames = new List<string>();
            headerNames.Add(" Name                                    ");
            headerNames.Add(" Address                                      ");
            headerNames.Add(" Phone                                ");
            headerNames.Add(" Email / Notes                                                                         ");
            // Single selection of full rows, so one click selects all four cells of a contact
            // together.
            mainDataGrid.ApplyDataGridStrategy(20, DataGridSelectionMode.Single, DataGridSelectionUnit.FullRow, Brushes.White, Brushes.Aqua, Brushes.Black, Brushes.Aqua, "Gray", "Silver", "1,1,1,1", 1, "Gray", "Aqua", "Aqua", "Aqua", "Aqua");

            // Appending "" turns a null result into an empty string, so Split below never runs on
            // null.
            var fileContents = Helpers.readValue("Contacts.txt")+ "";
            // Records split on '^' here and into fields on '~' in the loop. An empty file yields a
            // single empty piece, which the loop skips.
            var splitContents = fileContents.Split('^');

            // Both shared lists are replaced on every call, so later code sees only the contacts
            // loaded here. FilteredList stays empty until performRolodexFilter assigns it.
            var contactList = new List<Contact>();
            GlobalVars.ContactList = contactList;
            var filteredList = new List<Contact>();
            GlobalVars.FilteredList = filteredList;
            // Counter keeps the running row index in X, which the four cells of each contact
            // share.
            var counter = new Counter(0);
            counter.X = 0;
            foreach (var item in splitContents)
            {
                var isplit = item.Split('~');
                // A piece with one field or none is skipped, such as the empty piece before a
                // leading '^'. For example, "^g~Ann~..." splits into "" and "g~Ann~...", and only
                // the second becomes a Contact. The fields are taken in order: ID, name, three
                // address lines, two phones, email and notes. new Guid throws FormatException when
                // the first field is not a GUID, which ends createDataGrid.
                if(isplit.Length > 1)
                    GlobalVars.ContactList.Add(new Contact(new Guid(isplit.ElementAt(0)), isplit.ElementAt(1), isplit.ElementAt(2), isplit.ElementAt(3), isplit.ElementAt(4), isplit.ElementAt(5), isplit.ElementAt(6), isplit.ElementAt(7), isplit.ElementAt(8)));
            }
            // Orders contacts by name with string.CompareTo, which compares culture-sensitively.
            // List.Sort keeps no fixed order among equal names. performRolodexFilter keeps
            // whatever order ContactList has.
            GlobalVars.ContactList.Sort(new Comparison<Contact>((first, second) => first.Name.CompareTo(second.Name)));
            foreach (var contact in GlobalVars.ContactList)
            {
                // Each contact becomes one grid row of four cells, columns 0 to 3, whose composite
                // keys are its ID followed by "1" to "4". The first cell shows the row label in
                // (0,0), for example "0 - Ann", and keeps the ID and name in (0,1) and (0,2).
                var con = mainDataGrid.BeginComposite(contact.ID.ToString() + "1")
                    .AddText(0, 0, counter.X + " - " + contact.Name)
                    .AddText(0, 1, contact.ID.ToString())
                    .AddText(0, 2, contact.Name).SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 0, headerNames));

                // Column 1 holds the three address lines.
                var con2 = mainDataGrid.BeginComposite(contact.ID.ToString() + "2")
                    .AddText(0, 0, contact.Address1)
                    .AddText(0, 1, contact.Address2)
                    .AddText(0, 2, contact.Address3).SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 1, headerNames));

                // Column 2 holds the two phone numbers. Slot (0,2) gets a single space, so the
                // cell still fills all three slots.
                var con3 = mainDataGrid.BeginComposite(contact.ID.ToString() + "3")
                    .AddText(0, 0, contact.Phone1).AddText(0, 1, contact.Phone2).AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 2, headerNames));

                // Column 3 holds the email and notes, again with a single space in slot (0,2).
                var con4 = mainDataGrid.BeginComposite(contact.ID.ToString() + "4")
                    .AddText(0, 0, contact.Email).AddText(0, 1, contact.Notes).AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 3, headerNames));

                // Bolds the row label. con.GetKey() names the first cell's composite, the one
                // built under the contact ID plus "1".
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 0, (obj) => { obj.FontWeight = FontWeights.Bold; });
                // The ID and name stay in the cell as text but are drawn with a transparent brush.
                // They are invisible on screen yet can still be read from the TextBlocks.
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 1, (obj) => { obj.Foreground = Brushes.Transparent; });
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 2, (obj) => { obj.Foreground = Brushes.Transparent; });
                // Incremented only after all four cells are added, so they share one row index.
                counter.X++;
            }
            // This tests the grid's columns, not ContactList. The branch runs when the loop left
            // the grid with no column, as with a missing or empty Contacts.txt, and builds one
            // sample row in the same four-cell layout.
            if (mainDataGrid.Columns.Count == 0)
            {
                // A fresh GUID string serves as both the ID and the key stem. Its text equals
                // Guid.ToString() of the Guid parsed from it at newContact, so rows rebuilt from
                // that contact get the same keys.
                var exampleKey = Guid.NewGuid().ToString();
                var con = mainDataGrid.BeginComposite(exampleKey + "1")
                    .AddText(0, 0, "Example Name")
                    .AddText(0, 1, exampleKey)
                    .AddText(0, 2, "Example Name").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(exampleKey, 0, 0, headerNames));

                var con2 = mainDataGrid.BeginComposite(exampleKey + "2")
                    .AddText(0, 0, "Address 1 goes here.")
                    .AddText(0, 1, "Address 2 goes here.")
                    .AddText(0, 2, "Address 3 goes here.").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(exampleKey, 0, 1, headerNames));

                var con3 = mainDataGrid.BeginComposite(exampleKey + "3")
                    .AddText(0, 0, "Phone 1 goes here.").AddText(0, 1, "Phone 2 goes here.").AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(exampleKey, 0, 2, headerNames));

                var con4 = mainDataGrid.BeginComposite(exampleKey + "4")
                    .AddText(0, 0, "Email goes here.").AddText(0, 1, "Notes go here.").AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(exampleKey, 0, 3, headerNames));

                // Hides the ID and name as for loaded contacts. The (0,0) label here reads
                // "Example Name", with no row number and no bolding.
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 1, (obj) => { obj.Foreground = Brushes.Transparent; });
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 2, (obj) => { obj.Foreground = Brushes.Transparent; });

                // The sample record is written with no leading '^', so it only parses as its own
                // record because, with no readable contact, fileContents holds nothing that forms
                // a record. It stores the same text as the grid row above.
                var sampleRecord = exampleKey + "~" + "Example Name" + "~" + "Address 1 goes here." + "~" + "Address 2 goes here." + "~" + "Address 3 goes here." + "~" + "Phone 1 goes here." + "~" + "Phone 2 goes here." + "~" + "Email goes here." + "~" + "Notes go here.";
                // Saves the sample, so the next run loads it from the file like any other contact.
                Helpers.writeValue("Contacts.txt", fileContents + sampleRecord);
                // The sample also goes into ContactList, so performRolodexFilter finds it.
                // FilteredList is left empty.
                var newContact = new Contact(new Guid(exampleKey), "Example Name", "Address 1 goes here.", "Address 2 goes here.", "Address 3 goes here.", "Phone 1 goes here.", "Phone 2 goes here.", "Email goes here.", "Notes go here.");
                GlobalVars.ContactList.Add(newContact);
            }

            // These two lines need at least two columns, since ElementAt throws
            // ArgumentOutOfRangeException for a missing index.
            mainDataGrid.Columns.ElementAt(0).MinWidth = 100;
            mainDataGrid.Columns.ElementAt(1).MinWidth = 90;
            // Background and header colours are set after the rows exist.
            mainDataGrid.SetBackgroundColor(Brushes.WhiteSmoke)
                .SetColumnHeaderForeground(Brushes.White)
                .SetColumnHeaderColor(Brushes.Black);

            // Refreshes the default view over ItemsSource so the grid re-reads the rows added
            // above.
            CollectionViewSource.GetDefaultView(mainDataGrid.ItemsSource).Refresh();

            // Scrolls to the last row first. The selection and ScrollIntoView that follow bring
            // row 0 back into view and select it. GetItemAt(0) needs at least one item, which
            // either a loaded contact or the sample supplies.
            Helpers.scrollToLastItemInGrid(mainDataGrid);

            // Select the first line
            mainDataGrid.SelectedIndex = 0;
            
            // Make the first line visible
            mainDataGrid.ScrollIntoView(mainDataGrid.Items.GetItemAt(0));


            // Add the black rectangles to the canvas
            cnvs.BeginComposite().AddAnything<Rectangle, Canvas>(0, 0).ModifyAtXY<Rectangle, Canvas>(0, 0, 
                (obj) =>
                {
                    // Two black rectangles, 22 wide and 16 high, go onto the canvas passed in.
                    // They differ only in their first CanvasArgs value: 178 for this one and 935
                    // for the next.
                    obj.Width = 22;
                    obj.Height = 16;
                    obj.Fill = Brushes.Black;
                }).EndComposite(new CanvasArgs(178, 56, 2));
            cnvs.BeginComposite().AddAnything<Rectangle, Canvas>(0, 0).ModifyAtXY<Rectangle, Canvas>(0, 0,
                (obj) =>
                {
                    // Same 22 by 16 black rectangle as above; only its CanvasArgs, at 935, differ.
                    obj.Width = 22;
                    obj.Height = 16;
                    obj.Fill = Brushes.Black;
                }).EndComposite(new CanvasArgs(935, 56, 2));
           
            // The caller places this grid in the main panel and hands it to every rolodex button.
            return mainDataGrid;
        }

        /// <summary>
        /// Returns the shared panel field, the same one performRolodexFilter passes to
        /// selectFirstItemInGrid. Reading it builds nothing.
        /// </summary>
        public static StackPanel setupMainPanel => panel;

        /// <summary>
        /// Assembles the screen. It creates the caption label and the rolodex strip, builds the
        /// grid through createDataGrid, and adds 27 buttons of 35 by 34. It then places the label,
        /// strip and grid into mainPanel as (0,0), (0,1) and (0,2). Each button sets the label to
        /// its own text and calls performRolodexFilter with that text; for example, "K" shows K and
        /// keeps only names starting with k or K. The grid is created before the buttons, so every
        /// handler closes over that one grid.
        /// </summary>
        public static void setupDataGridAndRolodex(FrameworkElement mainPanel, Canvas cnvs)
        {
            // Create Rolodex components
            var allLabel = new Label();
            // A 59 by 10 caption box with an aqua border 2 thick on every side and white text on
            // navy.
            allLabel.Width = 59;
            allLabel.Height = 10;
            allLabel.BorderBrush = Brushes.Aqua;
            allLabel.Background = FontsAndBrushes.navyBrush;
            allLabel.BorderThickness = new Thickness(2, 2, 2, 2);
            // Starts at "ALL", matching the unfiltered grid that createDataGrid builds.
            allLabel.Content = "ALL";
            allLabel.Foreground = Brushes.White;
            // Edit and Delete find this caption by its selector class to reset it to "ALL".
            allLabel.SetSelectorClass("RolodexLabel");

            // The strip that holds the 27 letter buttons.
            var rolodex = new StackPanel();
            // The strip is 50 wide and 921 high with vertical orientation and holds 27 buttons,
            // ALL plus A to Z, stacked top to bottom in the order added (a VerticalPanel
            // composite; in a Grid one their (0, n) cells would lay them side by side).
            var rolodexInitialized = StackPanelExt.Initialize(rolodex, 50, 921, ContainerType.VerticalPanel, Orientation.Vertical);
            // The same navy brush the buttons are given for their background and border.
            rolodex.Background = FontsAndBrushes.navyBrush;

            // create the main data grid
            var mainDataGrid = createDataGrid(cnvs);

            // Add the rolodex components to the rolodex
            rolodex.BeginComposite()
                .AddFlatButton(0,0,35,34,"ALL", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => {allLabel.Content = "ALL"; performRolodexFilter(mainDataGrid, "ALL");}))
                .AddFlatButton(0, 1, 35, 34, "A", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "A"; performRolodexFilter(mainDataGrid, "A"); }))
                .AddFlatButton(0, 2, 35, 34, "B", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "B"; performRolodexFilter(mainDataGrid, "B"); }))
                .AddFlatButton(0, 3, 35, 34, "C", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "C"; performRolodexFilter(mainDataGrid, "C"); }))
                .AddFlatButton(0, 4, 35, 34, "D", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "D"; performRolodexFilter(mainDataGrid, "D"); }))
                .AddFlatButton(0, 5, 35, 34, "E", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "E"; performRolodexFilter(mainDataGrid, "E"); }))
                .AddFlatButton(0, 6, 35, 34, "F", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "F"; performRolodexFilter(mainDataGrid, "F"); }))
                .AddFlatButton(0, 7, 35, 34, "G", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "G"; performRolodexFilter(mainDataGrid, "G"); }))
                .AddFlatButton(0, 8, 35, 34, "H", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "H"; performRolodexFilter(mainDataGrid, "H"); }))
                .AddFlatButton(0, 9, 35, 34, "I", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "I"; performRolodexFilter(mainDataGrid, "I"); }))
                .AddFlatButton(0, 10, 35, 34, "J", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "J"; performRolodexFilter(mainDataGrid, "J"); }))
                .AddFlatButton(0, 11, 35, 34, "K", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "K"; performRolodexFilter(mainDataGrid, "K"); }))
                .AddFlatButton(0, 12, 35, 34, "L", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "L"; performRolodexFilter(mainDataGrid, "L"); }))
                .AddFlatButton(0, 13, 35, 34, "M", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "M"; performRolodexFilter(mainDataGrid, "M"); }))
                .AddFlatButton(0, 14, 35, 34, "N", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "N"; performRolodexFilter(mainDataGrid, "N"); }))
                .AddFlatButton(0, 15, 35, 34, "O", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "O"; performRolodexFilter(mainDataGrid, "O"); }))
                .AddFlatButton(0, 16, 35, 34, "P", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "P"; performRolodexFilter(mainDataGrid, "P"); }))
                .AddFlatButton(0, 17, 35, 34, "Q", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "Q"; performRolodexFilter(mainDataGrid, "Q"); }))
                .AddFlatButton(0, 18, 35, 34, "R", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "R"; performRolodexFilter(mainDataGrid, "R"); }))
                .AddFlatButton(0, 19, 35, 34, "S", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "S"; performRolodexFilter(mainDataGrid, "S"); }))
                .AddFlatButton(0, 20, 35, 34, "T", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "T"; performRolodexFilter(mainDataGrid, "T"); }))
                .AddFlatButton(0, 21, 35, 34, "U", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "U"; performRolodexFilter(mainDataGrid, "U"); }))
                .AddFlatButton(0, 22, 35, 34, "V", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "V"; performRolodexFilter(mainDataGrid, "V"); }))
                .AddFlatButton(0, 23, 35, 34, "W", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "W"; performRolodexFilter(mainDataGrid, "W"); }))
                .AddFlatButton(0, 24, 35, 34, "X", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "X"; performRolodexFilter(mainDataGrid, "X"); }))
                .AddFlatButton(0, 25, 35, 34, "Y", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "Y"; performRolodexFilter(mainDataGrid, "Y"); }))
                .AddFlatButton(0, 26, 35, 34, "Z", FontsAndBrushes.navyBrush, new Thickness(0), FontsAndBrushes.navyBrush, new CornerRadius(1), new Thickness(3, 3, 3, 2), new Thickness(0), FontsAndBrushes.navyBrush, Brushes.White, Brushes.Aqua, FontsAndBrushes.before, FontsAndBrushes.after, new Action<object, MouseButtonEventArgs>((arg1, arg2) => { allLabel.Content = "Z"; performRolodexFilter(mainDataGrid, "Z"); }))
                .EndComposite<StackPanel, object>(null);

            // add the allLabel, the rolodex and the datagrid to the mainPanel
            var mainPanelAdded = mainPanel.BeginComposite()
                .AddExisting<Label, FrameworkElement>(0, 0, allLabel)
                .AddExisting<StackPanel, FrameworkElement>(0, 1, rolodex)
                .AddExisting<DataGrid, FrameworkElement>(0, 2, mainDataGrid)
                .EndComposite<FrameworkElement, object>(null);
        }

        /// <summary>
        /// Rebuilds the grid with the contacts of GlobalVars.ContactList whose name starts with
        /// letter ("ALL" takes all), kept in GlobalVars.FilteredList, in the cells createDataGrid
        /// makes. When none match, one row reads "No matching records found.". The first row is
        /// then selected.
        /// </summary>
        public static void performRolodexFilter(DataGrid mainDataGrid, string letter)
        {
            // Runs before RemoveAll, while the current rows are still in the grid to act on.
            // RemoveAll then takes away every row, including a sample row or an earlier "No
            // matching records found." row.
            mainDataGrid.DisposeEventsOnAllParents();
            mainDataGrid.RemoveAll();

            // FindAll builds a new list in ContactList's order. "ALL" takes every contact. Any
            // other letter is matched against the start of each name without regard to case, so
            // "B" takes "Bea" and "bob" but not " Bob" with a leading space. The test for "ALL"
            // itself is exact and case-sensitive.
            GlobalVars.FilteredList = GlobalVars.ContactList.FindAll(contact => letter == "ALL" || contact.Name.StartsWith(letter, StringComparison.OrdinalIgnoreCase));
            // Rows are numbered within the filtered list. A contact shown as "5 - Bea" under ALL
            // shows as "0 - Bea" when it is the first match for B.
            var counter = new Counter(0);
            foreach (var contact in GlobalVars.FilteredList)
            {
                // Same four cells and keys as in createDataGrid. The keys come from the ID, so a
                // contact gets the same keys on every rebuild. These DataGridArgs carry no header
                // names.
                var con = mainDataGrid.BeginComposite(contact.ID.ToString() + "1")
                    .AddText(0, 0, counter.X + " - " + contact.Name)
                    .AddText(0, 1, contact.ID.ToString())
                    .AddText(0, 2, contact.Name).SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 0));

                // Column 1: the three address lines.
                mainDataGrid.BeginComposite(contact.ID.ToString() + "2")
                    .AddText(0, 0, contact.Address1)
                    .AddText(0, 1, contact.Address2)
                    .AddText(0, 2, contact.Address3).SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 1));

                // Column 2: the two phones, with a single space filling slot (0,2).
                mainDataGrid.BeginComposite(contact.ID.ToString() + "3")
                    .AddText(0, 0, contact.Phone1).AddText(0, 1, contact.Phone2).AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 2));

                // Column 3: email and notes, with a single space filling slot (0,2).
                mainDataGrid.BeginComposite(contact.ID.ToString() + "4")
                    .AddText(0, 0, contact.Email).AddText(0, 1, contact.Notes).AddText(0, 2, " ").SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 3));

                // Same styling as createDataGrid: a bold label, and the ID and name kept as text
                // but drawn transparent.
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 0, (obj) => { obj.FontWeight = FontWeights.Bold; });
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 1, (obj) => { obj.Foreground = Brushes.Transparent; });
                mainDataGrid.UpdateByKey<TextBlock, DataGrid>(con.GetKey(), 0, 2, (obj) => { obj.Foreground = Brushes.Transparent; });
                // Advanced after all four cells, so they share one row index.
                counter.X++;
            }
            // The (0,0) text is what Add and Edit test for; the blank (0,1) line stands where the
            // other rows keep their ID, which Edit and Delete read.
            if (GlobalVars.FilteredList.Count == 0)
            {
                // A fresh GUID keeps this row's key from matching any contact's key. Only the
                // first cell is filled.
                var noMatchKey = Guid.NewGuid().ToString();
                mainDataGrid.BeginComposite(noMatchKey + "1")
                    .AddText(0, 0, "No matching records found.")
                    .AddText(0, 1, " ")
                    .EndComposite(new DataGridArgs(noMatchKey, 0, 0));
            }

            // Refreshes the view so the grid shows the rebuilt rows.
            CollectionViewSource.GetDefaultView(mainDataGrid.ItemsSource).Refresh();
            // At this point the grid holds at least one row, either a matching contact or the
            // no-match row, so there is a first row to select.
            Helpers.selectFirstItemInGrid(mainDataGrid, panel);
        }
    }
}
