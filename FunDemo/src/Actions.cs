using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Data;

using FasterWPF;
using FasterWPF.Dialogs;
using FasterWPF.Selectors;
using Selectors = FasterWPF.Selectors.Select;

namespace FunDemo
{
    public static partial class Actions
    {
        public static Action<object, MouseButtonEventArgs> getAddAContactAction(FrameworkElement mainPanel, Canvas cnvs, string dialogGuid)
        {
            return (sender, args) =>
            {
                DataGrid dg = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                dg.IsEnabled = false;

                //Create the custom dialog form to match the textboxes created in it
                var dlg = DialogHelpers.ShowCustomFormDialog(cnvs, dialogGuid, "Add a Contact", 400, 40, 410,
                630, 355, 195, Brushes.Black, new Thickness(2), Brushes.WhiteSmoke, Brushes.White,
                Brushes.Gray, Brushes.Black, Brushes.LightGray, false, (sp, titleBorder, dlgSpacerBorder, titleLabel) =>
                {
                    titleLabel.Height = 35;
                    titleLabel.Margin = new Thickness(4, 0, 10, 2);
                    titleLabel.Background = FontsAndBrushes.navyBrush;
                    titleLabel.Foreground = Brushes.White;
                    titleLabel.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);

                    var fs = FontsAndBrushes.createCalibri17Bold;
                    FontExt.ApplyFontSettings(fs, titleLabel);

                    var fs2 = FontsAndBrushes.createCalibri16Normal;



                    var gs = new GridSettings(); //No need for a static or const member
                    gs.NumColumns = 1;
                    gs.NumRows = 1;
                    gs.ColUnitTypes = new List<GridUnitType> { GridUnitType.Pixel };
                    gs.RowHeights = new List<double> { 30 };
                    gs.RowUnitTypes = new List<GridUnitType> { GridUnitType.Pixel };
                    gs.ColWidths = new List<double> { 330 };
                    gs.Height = 30;
                    gs.Width = 410;

                    var myTextBox = Actions.createLabelAndTextBox("Name", sp, gs, fs2, 1);
                    var myTextBox2 = Actions.createLabelAndTextBox("Address 1", sp, gs, fs2, 2);
                    var myTextBox3 = Actions.createLabelAndTextBox("Address 2", sp, gs, fs2, 3);
                    var myTextBox4 = Actions.createLabelAndTextBox("Address 3", sp, gs, fs2, 4);
                    var myTextBox5 = Actions.createLabelAndTextBox("Phone 1", sp, gs, fs2, 5);
                    var myTextBox6 = Actions.createLabelAndTextBox("Phone 2", sp, gs, fs2, 6);
                    var myTextBox7 = Actions.createLabelAndTextBox("Email", sp, gs, fs2, 7);
                    var myTextBox8 = Actions.createLabelAndTextBox("Notes", sp, gs, fs2, 8);
                    sp.Height = 630;
                    ((Border)sp.GetBorderFromChildElement<StackPanel>()).Height = 630; //Yikes! Why is the border bigger? Was making the Cancel Button not visible.

                    //To avoid overwriting user entered data. (The action is only
                    //needed once, so we add it when we have access to the controls.
                    Action<int> commonOKClickAction = o =>
                    {
                        if (string.IsNullOrWhiteSpace(myTextBox.Text)) myTextBox.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox2.Text)) myTextBox2.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox3.Text)) myTextBox3.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox4.Text)) myTextBox4.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox5.Text)) myTextBox5.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox6.Text)) myTextBox6.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox7.Text)) myTextBox7.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox8.Text)) myTextBox8.Text = " ";

                        if (string.Equals(myTextBox.Text.Trim() +
                            myTextBox2.Text.Trim() +
                            myTextBox3.Text.Trim() +
                            myTextBox4.Text.Trim() +
                            myTextBox5.Text.Trim() +
                            myTextBox6.Text.Trim() +
                            myTextBox7.Text.Trim() +
                            myTextBox8.Text.Trim(), "")) MessageBox.Show("All fields were left blank. No contact will be added!");
                        else
                        {
                            Action cleanUpDialog = () =>
                            {
                                //Get the selection before it's gone
                                DataGrid dataGrid = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                                var row = dataGrid.GetSelectedRow();
                                if (row != null)
                                {
                                    //Cleanup tasks for AddContact
                                    //Get the selection key
                                    var content = ((ColumnContent<Border, Border, Border, Border, Border, Border,
                                    Border, Border, Border, Border, Border>)row.Item).Content0.Content as Border;
                                    var itemKey = content.GetChildFromComposite<TextBlock, DataGrid>(0, 0).GetText().Split('-')[0].Trim();

                                    if (string.Equals(itemKey, "No matching records found.").Equals(true))
                                    {
                                        dataGrid.DisposeEventsOnAllParents();
                                        dataGrid.RemoveAll();
                                    }
                                }

                                #region Text disk write
                                string s = Helpers.readValue("Contacts.txt").ToString();
                                var write = string.Equals(s, "") ? "" : s.ToString() + "^";

                                var recordGuid = System.Guid.NewGuid().ToString();
                                var record = write +
                                    recordGuid +
                                    "~" +
                                    myTextBox.Text.ToString().Trim() + "~" +
                                    myTextBox2.Text.ToString().Trim() + "~" +
                                    myTextBox3.Text.ToString().Trim() + "~" +
                                    myTextBox4.Text.ToString().Trim() + "~" +
                                    myTextBox5.Text.ToString().Trim() + "~" +
                                    myTextBox6.Text.ToString().Trim() + "~" +
                                    myTextBox7.Text.ToString().Trim() + "~" +
                                    myTextBox8.Text.ToString().Trim();

                                Helpers.writeValue("Contacts.txt", record);
                                #endregion
                                #region Helpers.GlobalVars.ContactList
                                //second we'll add this write it to the GlobalVars List, then Save it to text file in the previous statement
                                var newContact = new Helpers.Contact(new System.Guid(recordGuid),
                                    myTextBox.Text.ToString().Trim(), myTextBox2.Text.ToString().Trim(), myTextBox3.Text.ToString().Trim(),
                                    myTextBox4.Text.ToString().Trim(), myTextBox5.Text.ToString().Trim(), myTextBox6.Text.ToString().Trim(),
                                    myTextBox7.Text.ToString().Trim(), myTextBox8.Text.ToString().Trim());

                                Helpers.GlobalVars.ContactList.Add(newContact);

                                
                                #endregion
                                #region Datagrid UI updates
                                //*Must update the Grid----remember this must update the controls! and not the data layer---DataGrid
                                var gridChildDic = dataGrid.GetChildLookupDictionary();
                                var counter = new Helpers.Counter(0);
                                counter.X = dataGrid.Items.Count;

                                //Note: it is very important to set the itemssource or binding breaks when you use this style UI approach for adding items
                                CollectionViewSource.GetDefaultView(dataGrid.ItemsSource).Refresh();

                                //*Also need to add to the ListView(DataGrid) directly if we're not going to rebind!!!!
                                var contact = Helpers.GlobalVars.ContactList.Last();  //We just added, so we can take the last

                                //This is according to the number of fields in the class. If you were to add more, you would need to increase the tuples.

                                //Column 0
                                var builder1 = dataGrid.BeginComposite(contact.ID.ToString() + "1")
                                    .AddText(0, 0, counter.X + " - " + contact.Name)
                                    .AddText(0, 1, contact.ID.ToString())
                                    .AddText(0, 2, contact.Name)
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 0));

                                //Column 1
                                var builder2 = dataGrid.BeginComposite(contact.ID.ToString() + "2")
                                    .AddText(0, 0, contact.Address1)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact.Address2)
                                    .AddText(0, 2, contact.Address3)
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 1));

                                //Column 2
                                var builder3 = dataGrid.BeginComposite(contact.ID.ToString() + "3")
                                    .AddText(0, 0, contact.Phone1)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact.Phone2)
                                    .AddText(0, 2, " ")
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 2));

                                //Column 3
                                var builder4 = dataGrid.BeginComposite(contact.ID.ToString() + "4")
                                    .AddText(0, 0, contact.Email)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact.Notes)
                                    .AddText(0, 2, " ")
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact.ID.ToString(), counter.X, 3));

                                dataGrid.UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 0, b => { b.FontWeight = FontWeights.Bold; })
                                .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 1, b => { b.Foreground = Brushes.Transparent; })
                                .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 2, b => { b.Foreground = Brushes.Transparent; });

                                CollectionViewSource.GetDefaultView(dataGrid.ItemsSource).Refresh();
                                Helpers.scrollToLastItemInGrid(dataGrid);
                                #endregion
                            };

                            cleanUpDialog();
                        }
                        if (cnvs.IsCompositeOnParent(dialogGuid)) //Close the dialog
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);

                            //Unlock DataGrid
                            DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                            dataG.IsEnabled = true;
                        }
                    };

                    //Escape and Enter keys
                    var commonOKEnterKeyAction = new KeyEventHandler((sender2, args2) =>
                    {
                        if (args2.Key == Key.Escape && cnvs.IsCompositeOnParent(dialogGuid))
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);

                            //Unlock DataGrid
                            DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                            dataG.IsEnabled = true;
                        }
                        if (args2.Key == Key.Enter)
                        {
                            commonOKClickAction.Invoke(0);

                        }
                    });
                    sp.SubscribeEventOnParent("PreviewKeyDown", commonOKEnterKeyAction);

                    // Handle the ok click on the form
                    var commonOKClick = new MouseButtonEventHandler((sender1, args1) => commonOKClickAction(0));
                    titleBorder.UnsubscribeMouseSingleClickOnBorderAll<Border>(true);
                    var okButtonEvents = titleBorder.SubscribeEventOnParent("PreviewMouseDown", commonOKClick);

                    var cancelClick = new MouseButtonEventHandler((sender1, args1) =>
                    {
                        if (cnvs.IsCompositeOnParent(dialogGuid)) //Close the dialog
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);

                            DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                            dataG.IsEnabled = true;
                        }
                    });
                    dlgSpacerBorder.UnsubscribeMouseSingleClickOnBorderAll<Border>(true);
                    var cancelButtonEvents = dlgSpacerBorder.SubscribeEventOnParent("PreviewMouseDown", cancelClick);
                });

                var control = Selectors.SelectFrameworkElementsByType<TextBox>(dlg).Last();
                System.Windows.Forms.SendKeys.SendWait("{Tab}");
                var kb = Keyboard.Focus(control);
                var focus = control.Focus();
            };


        }

        public static Action<object, MouseButtonEventArgs> getEditAContactAction(FrameworkElement mainPanel, Canvas cnvs, string dialogGuid)
        {
            return (sender, args) =>
            {
                DataGrid dg = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                dg.IsEnabled = false;

                //Create the custom dialog form to match the textboxes created in it
                var dlg = DialogHelpers.ShowCustomFormDialog(cnvs, dialogGuid, "Edit Selected Contact", 400, 40, 410,
                630, 355, 195, Brushes.Black, new Thickness(2), Brushes.WhiteSmoke, Brushes.White,
                Brushes.Gray, Brushes.Black, Brushes.LightGray, false, (sp, titleBorder, dlgSpacerBorder, titleLabel) =>
                {
                    titleLabel.Height = 35;
                    titleLabel.Margin = new Thickness(4, 0, 10, 2);
                    titleLabel.Background = FontsAndBrushes.navyBrush;
                    titleLabel.Foreground = Brushes.White;
                    titleLabel.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);

                    var fs = FontsAndBrushes.createCalibri17Bold;
                    FontExt.ApplyFontSettings(fs, titleLabel);

                    var fs2 = FontsAndBrushes.createCalibri16Normal;



                    var gs = new GridSettings(); //No need for a static or const member
                    gs.NumColumns = 1;
                    gs.NumRows = 1;
                    gs.ColUnitTypes = new List<GridUnitType> { GridUnitType.Pixel };
                    gs.RowHeights = new List<double> { 30 };
                    gs.RowUnitTypes = new List<GridUnitType> { GridUnitType.Pixel };
                    gs.ColWidths = new List<double> { 330 };
                    gs.Height = 30;
                    gs.Width = 410;

                    var myTextBox = Actions.createLabelAndTextBox("Name", sp, gs, fs2, 1);
                    var myTextBox2 = Actions.createLabelAndTextBox("Address 1", sp, gs, fs2, 2);
                    var myTextBox3 = Actions.createLabelAndTextBox("Address 2", sp, gs, fs2, 3);
                    var myTextBox4 = Actions.createLabelAndTextBox("Address 3", sp, gs, fs2, 4);
                    var myTextBox5 = Actions.createLabelAndTextBox("Phone 1", sp, gs, fs2, 5);
                    var myTextBox6 = Actions.createLabelAndTextBox("Phone 2", sp, gs, fs2, 6);
                    var myTextBox7 = Actions.createLabelAndTextBox("Email", sp, gs, fs2, 7);
                    var myTextBox8 = Actions.createLabelAndTextBox("Notes", sp, gs, fs2, 8);
                    sp.Height = 630;
                    ((Border)sp.GetBorderFromChildElement<StackPanel>()).Height = 630; //Yikes! Why is the border bigger? Was making the Cancel Button not visible.

                    DataGrid dataGrid = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                    var row = dataGrid.GetSelectedRow();
                    if (row != null)
                    {
                        var content = ((ColumnContent<Border, Border, Border, Border, Border, Border,
                        Border, Border, Border, Border, Border>)row.Item).Content0.Content as Border;

                        if (string.Equals(content.GetChildFromComposite<TextBlock, DataGrid>(0, 0).GetText().Split('-')[0].Trim(), "No matching records found.").Equals(true))
                        {
                            MessageBox.Show("Do NOT edit the No Matching Records Found! Click the X to Cancel.");
                        }
                    }

                    //To avoid overwriting user entered data. (The action is only
                    //needed once, so we add it when we have access to the controls.
                    Action<int> commonOKClickAction = o =>
                    {
                        if (string.IsNullOrWhiteSpace(myTextBox.Text)) myTextBox.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox2.Text)) myTextBox2.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox3.Text)) myTextBox3.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox4.Text)) myTextBox4.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox5.Text)) myTextBox5.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox6.Text)) myTextBox6.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox7.Text)) myTextBox7.Text = " ";
                        if (string.IsNullOrWhiteSpace(myTextBox8.Text)) myTextBox8.Text = " ";

                        var isValid = true;
                        DataGrid grid = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                        var selectedRow = grid.GetSelectedRow();
                        if (selectedRow != null)
                        {
                            //Get the selection key
                            var selectedContent = ((ColumnContent<Border, Border, Border, Border, Border, Border,
                            Border, Border, Border, Border, Border>)selectedRow.Item).Content0.Content as Border;
                            var itemKey = selectedContent.GetChildFromComposite<TextBlock, DataGrid>(0, 1).GetText().Split(':')[0].Trim();
                            var contact = Helpers.GlobalVars.ContactList.Find(x => string.Equals(x.ID.ToString(), itemKey));

                            if (string.Equals(myTextBox.Text.Trim() +
                                myTextBox2.Text.Trim() +
                                myTextBox3.Text.Trim() +
                                myTextBox4.Text.Trim() +
                                myTextBox5.Text.Trim() +
                                myTextBox6.Text.Trim() +
                                myTextBox7.Text.Trim() +
                                myTextBox8.Text.Trim(), ""))
                            {
                                System.Windows.MessageBox.Show("All fields were blank. No Contact to Edit!");
                                isValid = false;
                            }

                            if (isValid)
                            {
                                #region DataGrid edit
                                grid.DisposeEventsOnAllParents();
                                grid.RemoveAll();

                                var counter = new Helpers.Counter(0);
                                counter.X = 0;

                                Helpers.writeValue("Contacts.txt", "");
                                string s = "";

                                foreach (Helpers.Contact contact1 in Helpers.GlobalVars.ContactList)
                                {
                                    if (contact != null && string.Equals(contact1.ID.ToString(), contact.ID.ToString()))
                                    {
                                        contact1.Name = myTextBox.Text.Trim();
                                        contact1.Address1 = myTextBox2.Text.Trim();
                                        contact1.Address2 = myTextBox3.Text.Trim();
                                        contact1.Address3 = myTextBox4.Text.Trim();
                                        contact1.Phone1 = myTextBox5.Text.Trim();
                                        contact1.Phone2 = myTextBox6.Text.Trim();
                                        contact1.Email = myTextBox7.Text.Trim();
                                        contact1.Notes = myTextBox8.Text.Trim();
                                    }

                                    //Column 0
                                    var builder1 = grid.BeginComposite(contact1.ID.ToString() + "1")
                                        .AddText(0, 0, counter.X + " - " + contact1.Name)
                                        .AddText(0, 1, contact1.ID.ToString())
                                        .AddText(0, 2, contact1.Name)
                                        .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                        .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 0));

                                    //Column 1
                                    var builder2 = grid.BeginComposite(contact1.ID.ToString() + "2")
                                        .AddText(0, 0, contact1.Address1)
                                        .AddText(0, 1, contact1.Address2)
                                        .AddText(0, 2, contact1.Address3)
                                        .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                        .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 1));

                                    //Column 2
                                    var builder3 = grid.BeginComposite(contact1.ID.ToString() + "3")
                                        .AddText(0, 0, contact1.Phone1)
                                        .AddText(0, 1, contact1.Phone2)
                                        .AddText(0, 2, " ")
                                        .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                        .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 2));

                                    //Column 3
                                    var builder4 = grid.BeginComposite(contact1.ID.ToString() + "4")
                                        .AddText(0, 0, contact1.Email)
                                        .AddText(0, 1, contact1.Notes)
                                        .AddText(0, 2, " ")
                                        .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                        .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 3));

                                    grid.UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 0, b => { b.FontWeight = FontWeights.Bold; })
                                    .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 1, b => { b.Foreground = Brushes.Transparent; })
                                    .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 2, b => { b.Foreground = Brushes.Transparent; });

                                    s = s +
                                    contact1.ID.ToString() + "~" +
                                    contact1.Name + "~" +
                                    contact1.Address1 + "~" +
                                    contact1.Address2 + "~" +
                                    contact1.Address3 + "~" +
                                    contact1.Phone1 + "~" +
                                    contact1.Phone2 + "~" +
                                    contact1.Email + "~" +
                                    contact1.Notes + "^";

                                    counter.X++;
                                }

                                CollectionViewSource.GetDefaultView(grid.ItemsSource).Refresh();
                                Helpers.writeValue("Contacts.txt", s);

                                var window = Selectors.RecurseUpParentFrameworkElementsUntilType(false, 100, grid, "Window");
                                window.ActOnAllFrameworkElementsByClass("RolodexLabel", false, ch => { if (!object.Equals((ch as Label).Content, "Address Book")) (ch as Label).Content = "ALL"; });
                                #endregion //DataGrid
                            }
                        }

                        if (cnvs.IsCompositeOnParent(dialogGuid)) //Close the dialog
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);
                        }

                        //Unlock DataGrid
                        grid.IsEnabled = true;
                    };

                    //Escape and Enter keys
                    var commonOKEnterKeyAction = new KeyEventHandler((sender2, args2) =>
                    {
                        if (args2.Key == Key.Escape && cnvs.IsCompositeOnParent(dialogGuid))
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);

                            //Unlock DataGrid
                            DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                            dataG.IsEnabled = true;
                        }
                        if (args2.Key == Key.Enter)
                        {
                            commonOKClickAction.Invoke(0);
                        }
                    });
                    sp.SubscribeEventOnParent("PreviewKeyDown", commonOKEnterKeyAction);

                    // Handle the ok click on the form
                    var commonOKClick = new MouseButtonEventHandler((sender1, args1) => commonOKClickAction(0));
                    titleBorder.UnsubscribeMouseSingleClickOnBorderAll<Border>(true);
                    var okButtonEvents = titleBorder.SubscribeEventOnParent("PreviewMouseDown", commonOKClick);

                    var cancelClick = new MouseButtonEventHandler((sender1, args1) =>
                    {
                        DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                        dataG.IsEnabled = true;

                        if (cnvs.IsCompositeOnParent(dialogGuid)) //Close the dialog
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);
                        }
                    });
                    dlgSpacerBorder.UnsubscribeMouseSingleClickOnBorderAll<Border>(true);
                    var cancelButtonEvents = dlgSpacerBorder.SubscribeEventOnParent("PreviewMouseDown", cancelClick);

                    if (row != null)
                    {
                        //Fill the form with the selected Contact
                        var content = ((ColumnContent<Border, Border, Border, Border, Border, Border,
                        Border, Border, Border, Border, Border>)row.Item).Content0.Content as Border;
                        var itemKey = content.GetChildFromComposite<TextBlock, DataGrid>(0, 1).GetText().Split(':')[0].Trim();

                        var contact = Helpers.GlobalVars.ContactList.Find(x => string.Equals(x.ID.ToString(), itemKey));
                        if (contact != null)
                        {
                            myTextBox.Text = contact.Name;
                            myTextBox2.Text = contact.Address1;
                            myTextBox3.Text = contact.Address2;
                            myTextBox4.Text = contact.Address3;
                            myTextBox5.Text = contact.Phone1;
                            myTextBox6.Text = contact.Phone2;
                            myTextBox7.Text = contact.Email;
                            myTextBox8.Text = contact.Notes;
                        }
                    }
                    else
                    {
                        MessageBox.Show("No Contact selected. Please first select a Contact and then click Edit.");
                        DataGrid dataG = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                        if (cnvs.IsCompositeOnParent(dialogGuid)) //Close the dialog
                        {
                            sp.DisposeEventsOnAllParents();
                            cnvs.RemoveByKey(dialogGuid);
                        }

                        //Unlock DataGrid
                        dataG.IsEnabled = true;
                    }
                });

                var control = Selectors.SelectFrameworkElementsByType<TextBox>(dlg).Last();
                System.Windows.Forms.SendKeys.SendWait("{Tab}");
                var kb = Keyboard.Focus(control);
                var focus = control.Focus();
            };
        }

        public static Action<object, MouseButtonEventArgs> getDeleteAContactAction(FrameworkElement mainPanel, Canvas cnvs, string dialogGuid)
        {
            return (sender, args) =>
            {
                DataGrid dataGrid = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();
                dataGrid.IsEnabled = false;

                //Create the yes no cancel dialog form.
                var dlg = DialogHelpers.ShowYesNoCancelDialog(cnvs, dialogGuid, "  Are you sure you want to DELETE this Contact?", 300, 505.1, 405,
                Brushes.Black, new Thickness(1), Brushes.WhiteSmoke, Brushes.White,
                Brushes.Gray, Brushes.Black, Brushes.LightGray, false, isYesClicked =>
                {
                    if (isYesClicked)
                    {
                        if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                        {
                            //Do the action
                            var row = dataGrid.GetSelectedRow();
                            if (row != null)
                            {
                                //Get the selection key
                                var content = ((ColumnContent<Border, Border, Border, Border, Border, Border,
                                Border, Border, Border, Border, Border>)row.Item).Content0.Content as Border;
                                var itemKey = content.GetChildFromComposite<TextBlock, DataGrid>(0, 1).GetText().Split(':')[0].Trim();

                                var contact = Helpers.GlobalVars.ContactList.Find(x => string.Equals(x.ID.ToString(), itemKey));
                                var dirty = Helpers.GlobalVars.ContactList.Remove(contact);
                            }
                            else
                            {
                                MessageBox.Show("No Contact selected. Please first select a Contact and then click Delete.");
                            }

                            #region Datagrid Update A
                            dataGrid.DisposeEventsOnAllParents();
                            dataGrid.RemoveAll();

                            var counter = new Helpers.Counter(0);
                            counter.X = 0;

                            #region Text File Data Update
                            Helpers.writeValue("Contacts.txt", "");
                            string s = "";

                            #endregion //Text File Data Update

                            #region DataGrid Rebuild
                            //Rebuild the UI data grid
                            foreach (Helpers.Contact contact1 in Helpers.GlobalVars.ContactList)
                            {
                                //Column 0
                                var builder1 = dataGrid.BeginComposite(contact1.ID.ToString() + "1")
                                    .AddText(0, 0, counter.X + " - " + contact1.Name)
                                    .AddText(0, 1, contact1.ID.ToString())
                                    .AddText(0, 2, contact1.Name)
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 0));

                                //Column 1
                                var builder2 = dataGrid.BeginComposite(contact1.ID.ToString() + "2")
                                    .AddText(0, 0, contact1.Address1)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact1.Address2)
                                    .AddText(0, 2, contact1.Address3)
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 1));

                                //Column 2
                                var builder3 = dataGrid.BeginComposite(contact1.ID.ToString() + "3")
                                    .AddText(0, 0, contact1.Phone1)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact1.Phone2)
                                    .AddText(0, 2, " ")
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 2));

                                //Column 3
                                var builder4 = dataGrid.BeginComposite(contact1.ID.ToString() + "4")
                                    .AddText(0, 0, contact1.Email)//0~row, 0~column, contact.name~Content of Column
                                    .AddText(0, 1, contact1.Notes)
                                    .AddText(0, 2, " ")
                                    .SetMouseOverColorOnContainer<StackPanel, DataGrid>(Brushes.Aqua)
                                    .EndComposite(new DataGridArgs(contact1.ID.ToString(), counter.X, 3));

                                dataGrid.UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 0, b => { b.FontWeight = FontWeights.Bold; })
                                .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 1, b => { b.Foreground = Brushes.Transparent; })
                                .UpdateByKey<TextBlock, DataGrid>(builder1.GetKey(), 0, 2, b => { b.Foreground = Brushes.Transparent; });

                                #region Text File Data Update
                                s = s +
                                contact1.ID.ToString() + "~" +
                                contact1.Name + "~" +
                                contact1.Address1 + "~" +
                                contact1.Address2 + "~" +
                                contact1.Address3 + "~" +
                                contact1.Phone1 + "~" +
                                contact1.Phone2 + "~" +
                                contact1.Email + "~" +
                                contact1.Notes + "^";

                                #endregion //Text File Data
                                counter.X++;
                            }

                            //Note: it is very importand to set the itemssource or binding breaks when you use this style UI approach for adding items
                            CollectionViewSource.GetDefaultView(dataGrid.ItemsSource).Refresh(); //This or you will see the removed contact in the list
                            Helpers.writeValue("Contacts.txt", s);

                            #region Update the window title position refs label after a delete occurs.
                            var window = Selectors.RecurseUpParentFrameworkElementsUntilType(false, 100, dataGrid, "Window");
                            window.ActOnAllFrameworkElementsByClass("RolodexLabel", false, ch => { if (!object.Equals((ch as Label).Content, "Address Book")) (ch as Label).Content = "ALL"; });
                            #endregion
                            #endregion //Rebuild DataGrid

                            #endregion //Datagrid Update
                        }
                    }

                    dataGrid.IsEnabled = true; //Unlock
                });
            };
        }

        public static Action<object, MouseButtonEventArgs> getPrintAContactAction(FrameworkElement mainPanel, Canvas cnvs, string dialogGuid)
        {
            return (sender, args) =>
            {
                DataGrid dataGrid = Selectors.SelectFrameworkElementsByType<DataGrid>(mainPanel).Last();

                //Create the yes no cancel dialog form.
                var dlg = DialogHelpers.ShowYesNoCancelDialog(cnvs, dialogGuid, "  Are you sure you want to PRINT visible Contacts?", 300, 505.1, 405,
                Brushes.Black, new Thickness(1), Brushes.WhiteSmoke, Brushes.White,
                Brushes.Gray, Brushes.Black, Brushes.LightGray, false, isYesClicked =>
                {
                    if (isYesClicked) FasterWPF.Helpers.PrintFrameworkElement(dataGrid, "Address Book--Visible Contacts as of: " + DateTime.Today.ToShortDateString());
                });
            };
        }
    }
}
