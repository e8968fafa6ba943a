using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Reactive;
using FasterWPF.Selectors;
using Microsoft.Win32;



namespace FasterWPF.Dialogs
{
    public static class DialogHelpers
    {
        /// <summary>
        /// Shows a dialog a list box, a list box title bar and an OK and Cancel button.
        /// </summary>
        /// <param name="canVas">The base canvas.</param>
        /// <param name="dialogGuid">The unique identifier for this dialog.</param>
        /// <param name="width">Width of the dialog.</param>
        /// <param name="internarlGridRowHeight">Height of the internarl grid row.</param>
        /// <param name="listBoxRowHeight">Height of the list box row.</param>
        /// <param name="borderWidth">Width of the border.</param>
        /// <param name="borderHeight">Height of the border.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="dialogBoxBorder">The dialog box border (style).</param>
        /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
        /// <param name="borderBackground">The border background.</param>
        /// <param name="listBoxSettings">The list box settings.</param>
        /// <param name="titleSettings">The title settings.</param>
        /// <param name="labelSettings">The label settings.</param>
        /// <param name="defaultSelectedKey">(Optional) Default combo box selection item.</param>
        /// <param name="listBoxMargin">The list box margin.</param>
        /// <param name="listBoxBackground">The list box background.</param>
        /// <param name="buttonBackgrounds">The button backgrounds.  Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonBorders">The button borders.  Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonOnMouseOverColors">The button on mouse over colors.  Usually an array of 3 colors as a Brush</param>
        /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
        /// <param name="setListBoxFocusType">Select all window items or delayed list box focus.</param>
        /// <param name="secondsToDelay">The seconds to delay.</param>
        /// <param name="addItemsToCombo">The add items to combo. Action <see cref="Action"/></param>
        /// <param name="optionalSelectionChangedHandler">The optional selection changed handler.Action <see cref="Action"/></param>
        /// <param name="OKClickAction">The ok click action. Action <see cref="Action"/></param>
        /// <param name="CANCELClickAction">The cancel click action. Action <see cref="Action"/></param>
        /// <param name="COMMON_CLOSEClickAction">The common close click action. Action <see cref="Action"/></param>
        /// <returns>Border.</returns>
        public static Border ShowListBoxDialog(
            Canvas canVas, string dialogGuid,
            double width, double internarlGridRowHeight, double listBoxRowHeight, double borderWidth, double borderHeight, double left, double top,
            Brush dialogBoxBorder, Thickness dialogBoxBorderThickness, Brush borderBackground,
            ListBoxSettings listBoxSettings, TitleSettings titleSettings, LabelSettings labelSettings,
            string defaultSelectedKey, Thickness listBoxMargin, Brush listBoxBackground,
            Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
            bool applyDropShadow, Helpers.SetFocus setListBoxFocusType, int secondsToDelay,
            Action<ListBox> addItemsToCombo,
            Action<object, SelectionChangedEventArgs> optionalSelectionChangedHandler,
            Action<string> OKClickAction,
            Action<string> CANCELClickAction,
            Action<string> COMMON_CLOSEClickAction)
        {
            // The list dialog is built on ShowCustomFormDialog; the lambda receives the panel, the
            // OK and cancel buttons and the caption label, and fills in the list and the key
            // handling.
            Border dialog = ShowCustomFormDialog(canVas, dialogGuid,titleSettings.TitleCaption,width,internarlGridRowHeight,borderWidth,borderHeight,left,top,dialogBoxBorder,dialogBoxBorderThickness,borderBackground,titleSettings.TitleBackground,buttonBackgrounds, buttonBorders, buttonOnMouseOverColors, applyDropShadow,
                                                 (sp, okButton, cancelButton, titleLabel) =>
                                                     {
                                                         titleLabel.Height = titleSettings.TitleHeight;
                                                         titleLabel.Margin = titleSettings.TitleMargin;
                                                         titleLabel.Background = titleSettings.TitleBackground;
                                                         titleLabel.Foreground = titleSettings.TitleForeground;
                                                         titleLabel.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
                                                         titleSettings.TitleFontSettings.ApplyFontSettings(titleLabel);

                                                         //combo
                                                         var colUnitTypes = new List<GridUnitType>() {GridUnitType.Pixel};

                                                         // Row heights are the requested row height less 5,
                                                         // e.g. 40 gives 35, and columns are the dialog width
                                                         // less 10, e.g. 300 gives 290.
                                                         var rowsHeights = new List<double>() {internarlGridRowHeight - 5};
                                                         var colWidths = new List<double>() {width - 10};
                                                         var comboBoxGridSettings = new GridSettings
                                                                                        {
                                                                                            NumColumns = 1,
                                                                                            NumRows = 1,
                                                                                            ColUnitTypes = colUnitTypes,
                                                                                            RowHeights = rowsHeights,
                                                                                            RowUnitTypes = colUnitTypes,
                                                                                            ColWidths = colWidths,
                                                                                            Height = internarlGridRowHeight-5,
                                                                                            Width = borderWidth
                                                                                        };

                                                         //listbox
                                                         var lstRowsHeights = new List<double>() { listBoxRowHeight - 5 };
                                                         var listboxGridSettings = new GridSettings
                                                         {
                                                             NumColumns = 1,
                                                             NumRows = 1,
                                                             ColUnitTypes = colUnitTypes,
                                                             RowHeights = lstRowsHeights,
                                                             RowUnitTypes = colUnitTypes,
                                                             ColWidths = colWidths,
                                                             Height = listBoxSettings.Height-5,
                                                             Width = borderWidth
                                                         };
                                                         // This lowers the caller's own LabelSettings object
                                                         // by 10 each time, so reusing the same settings for
                                                         // several dialogs shrinks the label width further on
                                                         // every call.
                                                         labelSettings.LabelMinWidth = labelSettings.LabelMinWidth-10;
                                                         // Clearing the label height lets the label size to
                                                         // the row instead of a fixed value.
                                                         labelSettings.LabelHeight = null;
                                                         var lst = sp.CreateLabelAndListBox(listBoxSettings, labelSettings, 
                                                                                            internarlGridRowHeight - 5, listBoxMargin, 
                                                                                            comboBoxGridSettings, listboxGridSettings, 
                                                                                            listBoxBackground, 1, 
                                                                                            optionalSelectionChangedHandler);

                                                         // The caller fills the list here, after it is
                                                         // created but before colours, handlers or the
                                                         // default selection are applied.
                                                         addItemsToCombo(lst);//just lst

                                                         lst.SetSelectedContentControlColor(BrushExt.CreateColorFromString(listBoxSettings.HighlightBackgroundColor));
                                                         lst.SetSelectedContentControlForeground(BrushExt.CreateSolidColorBrushFromString(listBoxSettings.HighlightForegroundColor));

                                                         // 730 is fixed whatever the list size; both the
                                                         // panel and its enclosing border are set so neither
                                                         // clips the content.
                                                         double newheight = 730;
                                                         sp.Height = newheight; //it gets cut off somewhere else if you dont do it like this also!!!!!!!!
                                                         var borderAsParent = sp.GetBorderFromChildElement();
                                                         (borderAsParent as Border).Height = newheight; //test

                                                         // OK reports the selected item's first text run,
                                                         // trimmed, or an empty string when no list item is
                                                         // selected; Cancel and Escape report it the same way.
                                                         Action<int> commonOKClickAction = (o) =>
                                                             {
                                                                 var theCanvas = canVas;
                                                                 var selectedUserNameDisplay = lst.SelectedContentControl()?.GetTextRuns<Grid, ListBox>().FirstOrDefault() ?? string.Empty;

                                                                 // The OK callback runs before the dialog is removed
                                                                 // and runs even if the dialog is no longer on the
                                                                 // canvas, while the close callback runs only when
                                                                 // the dialog was still there.
                                                                 OKClickAction(selectedUserNameDisplay.Trim());

                                                                 if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                                 {
                                                                     sp.DisposeEventsOnAllParents();

                                                                     theCanvas.RemoveByKey(dialogGuid);

                                                                    COMMON_CLOSEClickAction(selectedUserNameDisplay.Trim());
                                                                 }
                                                             };

                                                         //add button - just done after the sp is created, so dont have to make another border to surround the stack panel - and can kick it off without the right mouse button

                                                         Action<object, MouseButtonEventArgs> okButtonClickAction = (o1, ev1) =>
                                                                 {
                                                                     commonOKClickAction(0);
                                                                 };
                                                         //hack to unsubscribe the button first (withought having to do 2x borders)

                                                         okButton.UnsubscribeMouseSingleClickOnBorderAll(true);
                                                         
                                                         // PreviewMouseDown fires on press rather than on a
                                                         // full click, so the action runs as soon as the
                                                         // mouse button goes down on the button.
                                                         okButton.SubscribeEventOnParent("PreviewMouseDown",okButtonClickAction);

                                                         // cancel button
                                                         Action<object, MouseButtonEventArgs> cancelButtonClickAction = (o, ev) =>
                                                                 {
                                                                     var theCanvas = canVas;

                                                                     // Cancel does nothing when the dialog is already
                                                                     // gone, so neither callback fires twice for repeated
                                                                     // presses.
                                                                     if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                                     {
                                                                         sp.DisposeEventsOnAllParents();

                                                                         theCanvas.RemoveByKey(dialogGuid);

                                                                         // Cancel still reports the selected text, read after
                                                                         // the dialog is removed from the canvas.
                                                                         var selectedUserNameDisplay = lst.SelectedContentControl()?.GetTextRuns<Grid, ListBox>().FirstOrDefault() ?? string.Empty;

                                                                         CANCELClickAction(selectedUserNameDisplay.Trim());

                                                                         COMMON_CLOSEClickAction(selectedUserNameDisplay.Trim());
                                                                     }
                                                                 };
                                                         

                                                         cancelButton.UnsubscribeMouseSingleClickOnBorderAll(true);
                                                         
                                                         cancelButton.SubscribeEventOnParent("PreviewMouseDown", cancelButtonClickAction);
                                                         
                                                         //this one is similar, only it works with the "Return" and "Escape" keys on the listbox keyboard

                                                         Action<object, KeyEventArgs> keypress = (o1, ev1) =>
                                                             {
                                                                 var theCanvas = canVas;

                                                                 if (ev1.Key == Key.Escape)
                                                                 {
                                                                     if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                                     {
                                                                         sp.DisposeEventsOnAllParents();

                                                                         theCanvas.RemoveByKey(dialogGuid);

                                                                         var selectedUserNameDisplay = lst.SelectedContentControl()?.GetTextRuns<Grid, ListBox>().FirstOrDefault() ?? string.Empty;

                                                                         CANCELClickAction(selectedUserNameDisplay.Trim());

                                                                         COMMON_CLOSEClickAction(selectedUserNameDisplay.Trim());
                                                                     }
                                                                 }
                                                                 // This is a separate check, not an else, but a
                                                                 // single key can match only one of the two branches.
                                                                 if (ev1.Key == Key.Return)
                                                                 {
                                                                     commonOKClickAction(0);
                                                                 }
                                                             };
                                                         
                                                         sp.SubscribeEventOnParent("PreviewKeyDown", keypress);


                                                         // The default selection is applied last, after the
                                                         // handlers are attached, so a selection-changed
                                                         // handler also sees this change.
                                                         if (defaultSelectedKey != null)
                                                             lst.SetSelectedKey(defaultSelectedKey);
                                                     }

            );


            // Focus is only moved when the dialog was actually built and sits in a parent; a
            // duplicate key skips this block.
            if (dialog.IsThisElementAParent())
            {
                var lstBoxes = dialog.SelectFrameworkElementsByType<ListBox>();

                if (lstBoxes != null)
                {
                    if (lstBoxes.Count > 0)
                    {
                        // The last list box found is the one focused, which is this dialog's list
                        // when the form holds only one.
                        var itemBox = lstBoxes.Last();

                        if (setListBoxFocusType == Helpers.SetFocus.Delayed)
                            AnimationExt.WaitForXSeconds(itemBox, secondsToDelay, () =>
                            {
                                // A Tab key is sent to the active window before focusing, which
                                // moves keyboard focus out of whatever held it before the list box
                                // takes it.
                                System.Windows.Forms.SendKeys.SendWait("{Tab}");

                                Keyboard.Focus(itemBox);

                                itemBox.Focus();
                            });

                        // With any focus type other than Delayed or Immediate, keyboard focus is
                        // left where it is.
                        if (setListBoxFocusType == Helpers.SetFocus.Immediate)
                        {
                            System.Windows.Forms.SendKeys.SendWait("{Tab}");

                            Keyboard.Focus(itemBox);

                            itemBox.Focus();
                        }
                    }
                }

            }
            return dialog;
        }


        /// <summary>
        /// Shows the specified can vas.
        /// </summary>
        /// <param name="canVas">The base canvas.</param>
        /// <param name="dialogGuid">The unique identifier for this dialog.</param>
        /// <param name="width">Width of the dialog.</param>
        /// <param name="internarlGridRowHeight">Height of the internarl grid row.</param>
        /// <param name="borderWidth">Width of the border.</param>
        /// <param name="borderHeight">Height of the border.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="dialogBoxBorder">The dialog box border (style).</param>
        /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
        /// <param name="borderBackground">The border background.</param>
        /// <param name="comboBoxSettings">The combo box settings.</param>
        /// <param name="titleSettings">The title settings.</param>
        /// <param name="labelSettings">The label settings.</param>
        /// <param name="defaultSelection">The default selection.</param>
        /// <param name="comboBoxMargin">The combo box margin.</param>
        /// <param name="comboBoxBackground">The combo box background.</param>
        /// <param name="buttonBackgrounds">The button backgrounds. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonBorders">The button borders. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonOnMouseOverColors">The button on mouse over colors. Usually an array of 3 colors as a Brush</param>
        /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
        /// <param name="setComboBoxFocusType">The set combo box focus type.</param>
        /// <param name="secondsToDelay">The seconds to delay.</param>
        /// <param name="addItemsToCombo">The add items to combo. Action <see cref="Action"/></param>
        /// <param name="optionalSelectionChangedHandler">The optional selection changed handler.Action <see cref="Action"/></param>
        /// <param name="OKClickAction">The ok click action.Action <see cref="Action"/></param>
        /// <param name="CANCELClickAction">The cancel click action.Action <see cref="Action"/></param>
        /// <param name="COMMON_CLOSEClickAction">The common close click action.Action <see cref="Action"/></param>
        /// <returns>Border.</returns>
        public static Border ShowComboBoxDialog(
            Canvas canVas, string dialogGuid,
            double width, double internarlGridRowHeight, double borderWidth, double borderHeight, double left, double top,
            Brush dialogBoxBorder, Thickness dialogBoxBorderThickness, Brush borderBackground,
            ComboBoxSettings comboBoxSettings, TitleSettings titleSettings, LabelSettings labelSettings,
            string defaultSelection, Thickness comboBoxMargin, Brush comboBoxBackground,
            Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
            bool applyDropShadow, Helpers.SetFocus setComboBoxFocusType, int secondsToDelay,
            Action<ComboBox> addItemsToCombo,
            Action<object, SelectionChangedEventArgs> optionalSelectionChangedHandler,
            Action<string> OKClickAction,
            Action<string> CANCELClickAction,
            Action<string> COMMON_CLOSEClickAction)
        {
            // The combo dialog follows the same layout and close rules as the list dialog,
            // reporting the combo's text instead of a list item.
            Border dialog = ShowCustomFormDialog(canVas, dialogGuid, titleSettings.TitleCaption, width, internarlGridRowHeight, borderWidth, borderHeight, left, top, dialogBoxBorder, dialogBoxBorderThickness, borderBackground, titleSettings.TitleBackground, buttonBackgrounds, buttonBorders, buttonOnMouseOverColors, applyDropShadow,
                                                 (sp, okButton, cancelButton, titleLabel) =>
                                                 {
                                                     titleLabel.Height = titleSettings.TitleHeight;
                                                     titleLabel.Margin = titleSettings.TitleMargin;
                                                     titleLabel.Background = titleSettings.TitleBackground;
                                                     titleLabel.Foreground = titleSettings.TitleForeground;
                                                     titleLabel.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
                                                     titleSettings.TitleFontSettings.ApplyFontSettings(titleLabel);

                                                     //combo
                                                     var colUnitTypes = new List<GridUnitType>() { GridUnitType.Pixel };

                                                     var rowsHeights = new List<double>() { internarlGridRowHeight - 5 };
                                                     var colWidths = new List<double>() { width - 10 };
                                                     var comboBoxGridSettings = new GridSettings
                                                     {
                                                         NumColumns = 1,
                                                         NumRows = 1,
                                                         ColUnitTypes = colUnitTypes,
                                                         RowHeights = rowsHeights,
                                                         RowUnitTypes = colUnitTypes,
                                                         ColWidths = colWidths,
                                                         Height = internarlGridRowHeight - 5,
                                                         Width = borderWidth
                                                     };

                                                    // As in the list dialog, the caller's label width is
                                                    // reduced by 10 on every call.
                                                    labelSettings.LabelMinWidth = labelSettings.LabelMinWidth - 10;
                                                     labelSettings.LabelHeight = null;

                                                     var combo = sp.CreateLabelAndComboBox(comboBoxSettings, labelSettings, internarlGridRowHeight - 5, comboBoxMargin, comboBoxGridSettings, comboBoxBackground, 1, optionalSelectionChangedHandler);
                                                     

                                                     addItemsToCombo(combo);

                                                     double newheight = 730;
                                                     sp.Height = newheight; //it gets cut off somewhere else if you dont do it like this also!!!!!!!!
                                                     var borderAsParent = sp.GetBorderFromChildElement();
                                                     (borderAsParent as Border).Height = newheight; //test

                                                     Action<int> commonOKClickAction = (o) =>
                                                     {
                                                         var theCanvas =canVas;

                                                         // An empty or whitespace-only combo text is replaced
                                                         // by a single space, so OK always reports a string,
                                                         // which trims to an empty one.
                                                         if (string.IsNullOrWhiteSpace(combo.Text))
                                                             combo.Text = " ";

                                                         // The OK callback runs before the dialog is removed
                                                         // and even if it is already gone; the close callback
                                                         // runs only when the dialog was still on the canvas.
                                                         OKClickAction(combo.Text.Trim());

                                                         if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                         {
                                                             sp.DisposeEventsOnAllParents();

                                                             theCanvas.RemoveByKey(dialogGuid);

                                                             COMMON_CLOSEClickAction(combo.Text.Trim());
                                                         }
                                                     };

                                                     //add button - just done after the sp is created, so dont have to make another border to surround the stack panel - and can kick it off without the right mouse button

                                                     Action<object, MouseButtonEventArgs> okButtonClickAction = (o1, ev1) =>
                                                     {
                                                         commonOKClickAction(0);
                                                     };

                                                     //hack to unsubscribe the button first (withought having to do 2x borders)

                                                     okButton.UnsubscribeMouseSingleClickOnBorderAll(true);

                                                     // PreviewMouseDown on the parent triggers OK on
                                                     // mouse press, after the default close handler was
                                                     // unsubscribed just above.
                                                     okButton.SubscribeEventOnParent("PreviewMouseDown", okButtonClickAction);

                                                     // cancel button
                                                     Action<object, MouseButtonEventArgs> cancelButtonClickAction = (o, ev) =>
                                                     {
                                                         var theCanvas =canVas;

                                                         if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                         {
                                                             sp.DisposeEventsOnAllParents();

                                                             theCanvas.RemoveByKey(dialogGuid);

                                                             // Cancel reports whatever text the combo holds,
                                                             // which may be typed text rather than an item from
                                                             // the list.
                                                             CANCELClickAction(combo.Text.Trim());

                                                             COMMON_CLOSEClickAction(combo.Text.Trim());
                                                         }
                                                     };

                                                     cancelButton.UnsubscribeMouseSingleClickOnBorderAll(true);

                                                     cancelButton.SubscribeEventOnParent("PreviewMouseDown", cancelButtonClickAction);

                                                     //this one is similar, only it works with the "Return" and "Escape" keys on the listbox keyboard

                                                     Action<object, KeyEventArgs> keypress = (o1, ev1) =>
                                                     {
                                                         var theCanvas =canVas;

                                                         if (ev1.Key == Key.Escape)
                                                         {
                                                             if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                             {
                                                                 sp.DisposeEventsOnAllParents();

                                                                 theCanvas.RemoveByKey(dialogGuid);

                                                                 CANCELClickAction(combo.Text.Trim());

                                                                 COMMON_CLOSEClickAction(combo.Text.Trim());
                                                             }
                                                         }
                                                         if (ev1.Key == Key.Return)
                                                         {
                                                             commonOKClickAction(0);
                                                         }
                                                     };

                                                     sp.SubscribeEventOnParent("PreviewKeyDown", keypress);

                                                     // A non-null default sets the text directly, so it
                                                     // need not match any item added by addItemsToCombo.
                                                     if (defaultSelection != null)
                                                         combo.Text = defaultSelection;

                                                 }

            );


            if (dialog.IsThisElementAParent())
            {
                var lstBoxes = dialog.SelectFrameworkElementsByType<ComboBox>();

                if (lstBoxes != null)
                {
                    if (lstBoxes.Count > 0)
                    {
                        // The last combo found receives focus; the same Tab-then-focus steps are
                        // used as in the list dialog.
                        var itemBox = lstBoxes.Last();

                        if (setComboBoxFocusType == Helpers.SetFocus.Delayed)
                            AnimationExt.WaitForXSeconds(itemBox, secondsToDelay, () =>
                            {
                                System.Windows.Forms.SendKeys.SendWait("{Tab}");

                                Keyboard.Focus(itemBox);

                                itemBox.Focus();
                            });

                        if (setComboBoxFocusType == Helpers.SetFocus.Immediate)
                        {
                            System.Windows.Forms.SendKeys.SendWait("{Tab}");

                            Keyboard.Focus(itemBox);

                            itemBox.Focus();
                        }
                    }
                }

            }
            return dialog;
        }


        /// <summary>
        /// Shows the question box dialog.
        /// </summary>
        /// <param name="canVas">The base canvas.</param>
        /// <param name="dialogGuid">The unique identifier for this dialog.</param>
        /// <param name="width">Width of the dialog.</param>
        /// <param name="internarlGridRowHeight">Height of the internal grid row.</param>
        /// <param name="borderWidth">Width of the border.</param>
        /// <param name="borderHeight">Height of the border.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="dialogBoxBorder">The dialog box border (style).</param>
        /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
        /// <param name="borderBackground">The border background.</param>
        /// <param name="titleSettings">The title settings.</param>
        /// <param name="labelSettings">The label settings.</param>
        /// <param name="questionDefaultText">The question default text.</param>
        /// <param name="questionTextBoxMargin">The question text box margin.</param>
        /// <param name="questionTextBoxBackground">The question text box background.</param>
        /// <param name="textBoxMaxLength">Maximum length of the text box.</param>
        /// <param name="buttonBackgrounds">The button backgrounds. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonBorders">The button borders. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonOnMouseOverColors">The button on mouse over colors. Usually an array of 3 colors as a Brush</param>
        /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
        /// <param name="setQuestionBoxFocusType">Focus: Select all window items or delayed - question box.</param>
        /// <param name="secondsToDelay">The seconds to delay.</param>
        /// <param name="OKClickAction">The ok click action. Action <see cref="Action"/></param>
        /// <param name="CANCELClickAction">The cancel click action. Action <see cref="Action"/></param>
        /// <param name="COMMON_CLOSEClickAction">The common close click action. Action <see cref="Action"/></param>
        /// <returns>Border.</returns>
        public static Border ShowQuestionBoxDialog(
            Canvas canVas,string dialogGuid,
            double width, double internarlGridRowHeight, double borderWidth, double borderHeight, 
            double left, double top,
            Brush dialogBoxBorder, Thickness dialogBoxBorderThickness,Brush borderBackground, 
            TitleSettings titleSettings, LabelSettings labelSettings,
            string questionDefaultText, Thickness questionTextBoxMargin, Brush questionTextBoxBackground, int textBoxMaxLength,
            Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
            bool applyDropShadow, Helpers.SetFocus setQuestionBoxFocusType, int secondsToDelay, 
            Action<string> OKClickAction,
            Action<string> CANCELClickAction,
            Action<string> COMMON_CLOSEClickAction)
        {
           

            // The question dialog reports the text box content, using the same layout and close
            // rules as the combo dialog.
            Border dialog = ShowCustomFormDialog(canVas, dialogGuid, titleSettings.TitleCaption, width, internarlGridRowHeight, borderWidth, borderHeight, left, top, dialogBoxBorder, dialogBoxBorderThickness, borderBackground, titleSettings.TitleBackground, buttonBackgrounds, buttonBorders, buttonOnMouseOverColors, applyDropShadow,
                                                 (sp, okButton, cancelButton, titleLabel) =>
                                                     {
                                                         titleLabel.Height = titleSettings.TitleHeight;
                                                         titleLabel.Margin = titleSettings.TitleMargin;
                                                         titleLabel.Background = titleSettings.TitleBackground;
                                                         titleLabel.Foreground = titleSettings.TitleForeground;
                                                         titleLabel.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
                                                         titleSettings.TitleFontSettings.ApplyFontSettings(titleLabel);

                                                         var colUnitTypes = new List<GridUnitType>() {GridUnitType.Pixel};

                                                         var rowsHeights = new List<double>() {internarlGridRowHeight - 5};
                                                         var colWidths = new List<double>() {width - 10};
                                                         var comboBoxGridSettings = new GridSettings
                                                                                        {
                                                                                            NumColumns = 1,
                                                                                            NumRows = 1,
                                                                                            ColUnitTypes = colUnitTypes,
                                                                                            RowHeights = rowsHeights,
                                                                                            RowUnitTypes = colUnitTypes,
                                                                                            ColWidths = colWidths,
                                                                                            Height = internarlGridRowHeight-5,
                                                                                            Width = borderWidth
                                                                                        };


                                                         // As in the other dialogs, the caller's label width
                                                         // is reduced by 10 on every call, and the reduced
                                                         // value is also passed on as the label width.
                                                         labelSettings.LabelMinWidth = labelSettings.LabelMinWidth - 10;
                                                         labelSettings.LabelHeight = null;
                                                        // The text box is limited to textBoxMaxLength
                                                        // characters.
                                                        var tb = sp.CreateLabelAndTextBox(labelSettings, 
                                                                                        internarlGridRowHeight - 5, textBoxMaxLength, 
                                                                                        questionTextBoxMargin, 
                                                                                        comboBoxGridSettings, labelSettings.LabelMinWidth,
                                                                                        questionTextBoxBackground, 1);



                                                         double newheight = 730;
                                                         sp.Height = newheight; //it gets cut off somewhere else if you dont do it like this also!!!!!!!!
                                                         var borderAsParent = sp.GetBorderFromChildElement();
                                                         (borderAsParent as Border).Height = newheight; //test

                                                         Action<int> commonOKClickAction = (o) =>
                                                         {
                                                             var theCanvas = canVas;

                                                             // Empty or whitespace-only input becomes a single
                                                             // space, so the callbacks always receive a string
                                                             // that trims to an empty one.
                                                             if (string.IsNullOrWhiteSpace(tb.Text))
                                                                 tb.Text = " ";

                                                             // The OK callback runs before removal and even if
                                                             // the dialog is already gone; the close callback
                                                             // runs only when it was still on the canvas.
                                                             OKClickAction(tb.Text.Trim());

                                                             if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                             {
                                                                 sp.DisposeEventsOnAllParents();

                                                                 theCanvas.RemoveByKey(dialogGuid);

                                                                 COMMON_CLOSEClickAction(tb.Text.Trim());
                                                             }
                                                         };

                                                         //same as the list ones and the combo ones

                                                         Action<object, MouseButtonEventArgs> okButtonClickAction = (o1, ev1) =>
                                                         {
                                                             commonOKClickAction(0);
                                                         };

                                                         // The default close handler is dropped so an OK
                                                         // press runs only the reporting handler.
                                                         okButton.UnsubscribeMouseSingleClickOnBorderAll(true);

                                                         okButton.SubscribeEventOnParent("PreviewMouseDown", okButtonClickAction);

                                                         Action<object, MouseButtonEventArgs> cancelButtonClickAction = (o, ev) =>
                                                         {
                                                             var theCanvas = canVas;

                                                             if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                             {
                                                                 sp.DisposeEventsOnAllParents();

                                                                 theCanvas.RemoveByKey(dialogGuid);

                                                                 CANCELClickAction(tb.Text.Trim());

                                                                 COMMON_CLOSEClickAction(tb.Text.Trim());
                                                             }
                                                         };


                                                         cancelButton.UnsubscribeMouseSingleClickOnBorderAll(true);

                                                         cancelButton.SubscribeEventOnParent("PreviewMouseDown", cancelButtonClickAction);

                                                         Action<object, KeyEventArgs> keypress = (o1, ev1) =>
                                                         {
                                                             var theCanvas = canVas;

                                                             // Escape cancels and reports the current text,
                                                             // trimmed.
                                                             if (ev1.Key == Key.Escape)
                                                             {
                                                                 if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                                 {
                                                                     sp.DisposeEventsOnAllParents();

                                                                     theCanvas.RemoveByKey(dialogGuid);

                                                                     CANCELClickAction(tb.Text.Trim());

                                                                     COMMON_CLOSEClickAction(tb.Text.Trim());
                                                                 }
                                                             }
                                                             // Enter accepts just like the OK button, because the
                                                             // key is caught in the preview phase before the text
                                                             // box handles it.
                                                             if (ev1.Key == Key.Return)
                                                             {
                                                                 commonOKClickAction(0);
                                                             }
                                                         };

                                                         sp.SubscribeEventOnParent("PreviewKeyDown", keypress);

                                                         // The default text is set after the handlers are
                                                         // attached; null leaves the box empty.
                                                         if (questionDefaultText != null)
                                                             tb.Text = questionDefaultText;

                                                     }

            );


            if (dialog.IsThisElementAParent())
            {
                var lstBoxes = dialog.SelectFrameworkElementsByType<TextBox>();

                if (lstBoxes != null)
                {
                    if (lstBoxes.Count > 0)
                    {
                        // The last text box found receives focus, with the same Tab-then-focus
                        // steps as the other dialogs.
                        var itemBox = lstBoxes.Last();

                        if (setQuestionBoxFocusType == Helpers.SetFocus.Delayed)
                            AnimationExt.WaitForXSeconds(itemBox, secondsToDelay, () =>
                            {
                                System.Windows.Forms.SendKeys.SendWait("{Tab}");

                                Keyboard.Focus(itemBox);

                                itemBox.Focus();
                            });

                        if (setQuestionBoxFocusType == Helpers.SetFocus.Immediate)
                        {
                            System.Windows.Forms.SendKeys.SendWait("{Tab}");

                            Keyboard.Focus(itemBox);

                            itemBox.Focus();
                        }
                    }
                }

                
            }
            return dialog;
        }




        /// <summary>
        /// Dialog with combo box.
        /// </summary>
        /// <param name="canVas">The base canvas.</param>
        /// <param name="dialogGuid">The unique identifier for this dialog.</param>
        /// <param name="caption">The text to display as the caption.</param>
        /// <param name="width">Width of the dialog.</param>
        /// <param name="internalGridRowHeight">Height of the internal grid row.</param>
        /// <param name="borderWidth">Width of the border.</param>
        /// <param name="borderHeight">Height of the border.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="dialogBoxBorder">The dialog box border (style).</param>
        /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
        /// <param name="borderBackground">The border background.</param>
        /// <param name="labelBackground">The label background(the label which holds the caption).</param>
        /// <param name="buttonBackgrounds">The button backgrounds. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonBorders">The button borders. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonOnMouseOverColors">The button on mouse over colors. Usually an array of 3 colors as a Brush</param>
        /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
        /// <param name="buildFormAction">The build form action. Action <see cref="Action"/></param>
        /// <returns>Border.</returns>
        public static Border ShowCustomFormDialog(
                                                    Canvas canVas, string dialogGuid,
                                                    string caption,
                                                    double width, double internalGridRowHeight, double borderWidth, double borderHeight,  double left, double top,
                                                    Brush dialogBoxBorder, Thickness dialogBoxBorderThickness, Brush borderBackground, Brush labelBackground,
                                                    Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
                                                    bool applyDropShadow,
                                                    Action<StackPanel, Border, Border, Label> buildFormAction)
        {

            // All dialogs start at a height of 149; the list, combo and question dialogs later
            // stretch the panel and its border to 730.
            double itemBoxHeight = 149;
            var mainBorder = new Border();
            mainBorder.Initialize(width, itemBoxHeight, ContainerType.HorizontalPanel, dialogBoxBorder, dialogBoxBorderThickness, Brushes.WhiteSmoke);
            mainBorder.BeginSettings().SetItemBorderSettings(width, itemBoxHeight, Brushes.Transparent, new Thickness(0)).EndSettings();

            if (applyDropShadow)
                mainBorder.Effect = new DropShadowEffect();


            // The whole dialog is built only when no composite with this key is on the canvas yet;
            // a second call with the same key returns a fresh border that is never placed on the
            // canvas.
            if (!canVas.IsCompositeOnParent(dialogGuid))
            {

                // The dialog key doubles as the composite key on the canvas, and every close path
                // checks and removes it by this key, so each open dialog needs its own key.
                canVas.BeginComposite(dialogGuid)
                        .AddExisting(0, 0, mainBorder)
                        .EndComposite(new CanvasArgs(left, top, 500));


                var stkPanel1 = new StackPanel();
                stkPanel1.SetBackgroundColor(borderBackground);

                stkPanel1.Initialize(width, itemBoxHeight, ContainerType.Grid, Orientation.Vertical);
                // Only the first row gets a fixed pixel height; the long run of 9.999999999e+9
                // values with Auto fills out the remaining row and column slots the call expects,
                // so those slots size to their content.
                stkPanel1.SetCompositeGridDimensionsWithRowHt(
                        1, 1, internalGridRowHeight, GridUnitType.Pixel, width, GridUnitType.Pixel, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9,
                        GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9,
                        GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto, 9.999999999e+9,
                        GridUnitType.Auto, 9.999999999e+9, GridUnitType.Auto
                );


                mainBorder.BeginComposite()
                    .AddExisting(0, 0, stkPanel1)
                    .EndComposite();

                stkPanel1.BeginSettings()
                    .SetFontOnLabel(0,0,"Calibri",13, FontWeights.Normal, FontStyles.Normal)
                    .Set<Border, StackPanel>(0,2,"Margin", new Thickness(0,0,10,7))
                    .Set<Border, StackPanel>(0, 1, "HorizontalAlignment", HorizontalAlignment.Right)
                    .Set<Border, StackPanel>(0, 2, "HorizontalAlignment", HorizontalAlignment.Right)
                    .EndSettings();


                // The X button closes the dialog without calling any of the caller's callbacks, so
                // only code that reacts to removal from the canvas sees this close.
                stkPanel1.BeginComposite()
                .AddFlatButton(0,1,21,21," X" ,buttonBorders,new Thickness(1),buttonBackgrounds, new CornerRadius(1),new Thickness(2,1,1,1),new Thickness(0, 0, 10, 7), buttonOnMouseOverColors,
                (o1,e) =>
                {
                    var theCanvas = canVas;

                    if (theCanvas.IsCompositeOnParent(dialogGuid))
                    {
                        stkPanel1.DisposeEventsOnAllParents();

                        theCanvas.RemoveByKey(dialogGuid);
                    }
                }
                )
                .EndComposite();


                stkPanel1.BeginComposite()
                    .AddLabel(0, 0, caption, labelBackground)
                    .EndComposite();

                var okButton = new Border();
                okButton.MaxHeight = 30;
                okButton.Initialize(double.NaN,  double.NaN, ContainerType.HorizontalPanel, buttonBorders, new Thickness(2), buttonBackgrounds,
                                    new CornerRadius(10), new Thickness(0), new Thickness(1));
                // This default OK handler only removes the dialog; the list, combo and question
                // dialogs unsubscribe it before attaching their own handler, which also reports
                // the chosen value.
                okButton.BeginSettings()
                    .SetTextPadding(0, 0, new Thickness(4))
                    .SubscribeMouseSingleClickOnBorder( (o1, ev1) =>
                                                            {
                                                                var theCanvas = canVas;

                                                                if (theCanvas.IsCompositeOnParent(dialogGuid))
                                                                {
                                                                    stkPanel1.DisposeEventsOnAllParents();

                                                                    theCanvas.RemoveByKey(dialogGuid);

                                                                }
                                                            }
                    )
                    .EndSettings();
                
                okButton.SetMouseOverColorOnBorder(buttonOnMouseOverColors);

                okButton.BeginComposite()
                    .AddText(0, 0, "  OK  ")
                    .EndComposite();

                stkPanel1.BeginComposite()
                    .AddExisting(0, 2, okButton)
                    .EndComposite();

                // The outer size is set after the composite is built, replacing the width and the
                // 149 height used during construction with the caller's border size.
                mainBorder.Width = borderWidth;
                mainBorder.Height = borderHeight;
                // Every label added to the panel from here on (the caller's form) starts at 50 by
                // 50, so the form action may resize its own labels afterwards.
                Action<FrameworkElement> alterUI = (fe) =>
                    {
                        if (fe is StackPanel )
                        {
                            (fe as StackPanel)
                                .BeginSettings()
                                .Set<Label, StackPanel>("Width",50d)
                                .Set<Label, StackPanel>("Height",50d)
                                .EndSettings();

                            // The form's row holds three children in insertion order: the close
                            // button first, the caption label second and the OK button third, so
                            // these positions must match the order in which ShowCustomFormDialog
                            // adds them.
                            var cancelButton = (Border)(fe as StackPanel).GetChildLookupDictionary().ElementAt(0).Value;
                            var okButton1 = (Border)(fe as StackPanel).GetChildLookupDictionary().ElementAt(2).Value;
                            
                            // The OK button is removed and added again after the caller's form is
                            // built, so it always ends up after any controls that buildFormAction
                            // adds to the panel.
                            var okButtonKey = ((Border)okButton1.GetBorderFromChildElement()).GetKey();

                            (fe as StackPanel).RemoveByKey(okButtonKey);

                            // After the OK button is removed, the caption label still sits at
                            // position 1, because only the entry after it was taken out.
                            var theLabelAtIndex1 = (Label)(fe as StackPanel).GetChildLookupDictionary().ElementAt(1).Value;

                            
                            buildFormAction(stkPanel1, okButton1, cancelButton, theLabelAtIndex1);

                            // Re-adding the OK button here places it in column 2 after the
                            // caller's content, keeping it at the bottom right as set by the
                            // earlier margin and alignment settings.
                            stkPanel1.BeginComposite()
                                     .AddExisting(0, 2, okButton1)
                                     .EndComposite();

                        }

                    };

                // The layout is adjusted through the parent chain of the main border, so the panel
                // passed to buildFormAction is the one already placed inside the composite on the
                // canvas.
                mainBorder.ActOnParentFrameworkElements(alterUI);
            }


            return mainBorder;
        }



       /// <summary>
       /// Dialog with an ok button.
       /// </summary>
       /// <param name="canVas">The base canvas.</param>
       /// <param name="dialogGuid">The unique identifier for this dialog.</param>
       /// <param name="caption">The caption.</param>
       /// <param name="width">The width.</param>
       /// <param name="left">The left.</param>
       /// <param name="top">The top.</param>
       /// <param name="dialogBoxBorder">The dialog box border (style).</param>
       /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
       /// <param name="borderBackground">The border background.</param>
       /// <param name="labelBackground">The label background(the label which holds the caption).</param>
       /// <param name="buttonBackgrounds">The button backgrounds. Usually an array of 3 colors as a Brush</param>
       /// <param name="buttonBorders">The button borders. Usually an array of 3 colors as a Brush</param>
       /// <param name="buttonOnMouseOverColors">The button on mouse over colors. Usually an array of 3 colors as a Brush</param>
       /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
       /// <returns>Border.</returns>
       public static Border ShowOKDialog(
            Canvas canVas,string dialogGuid,
            string caption,
            double width, double left, double top,
            Brush dialogBoxBorder, Thickness dialogBoxBorderThickness, Brush borderBackground, Brush labelBackground,
            Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
            bool applyDropShadow)
        {
            // The OK dialog builds its own layout instead of using ShowCustomFormDialog, so it has
            // no form callback and reports nothing to the caller.
            double itemBoxHeight =  149;
            var mainBorder = new Border();
            mainBorder.Initialize(width, itemBoxHeight, ContainerType.HorizontalPanel, dialogBoxBorder, dialogBoxBorderThickness, Brushes.WhiteSmoke);
            mainBorder.BeginSettings().SetItemBorderSettings(width, itemBoxHeight, Brushes.Transparent, new Thickness(0)).EndSettings();

            if (applyDropShadow)
                mainBorder.Effect = new DropShadowEffect();

            if (!canVas.IsCompositeOnParent(dialogGuid))
            {
                canVas.BeginComposite(dialogGuid)
                    .AddExisting(0, 0, mainBorder)
                    .EndComposite(new CanvasArgs(left, top, 500));


                var stkPanel1 = new StackPanel();
                stkPanel1.SetBackgroundColor(borderBackground);

                stkPanel1.Initialize(width, itemBoxHeight, ContainerType.Grid, Orientation.Vertical);

            //To make the OK button scootch up really close to the label immediately above it.
            //root cause --> for some weird reason, the first textbox that you add to a Label is centered vertically
            //           --> for some more weird reason, the first textbox's height also controls the label's height.... but not so for any other controls.
                //My obvious solution:  make the fist text box silly, silly simple.....its height of 1 pixel....

                stkPanel1.SetCompositeGridDimensionsWithRowHt(
                        1, 1, 50, GridUnitType.Pixel, width, GridUnitType.Pixel,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto);


                mainBorder.BeginComposite()
                    .AddExisting(0, 0, stkPanel1)
                    .EndComposite();

                stkPanel1.BeginSettings()
                    .SetFontOnLabel(0, 0, "Calibri", 13, FontWeights.Normal, FontStyles.Normal)
                    .Set<Border, StackPanel>(0, 2, "Margin",new Thickness(0,0,10,7))
                    .Set<Border, StackPanel>(0, 1, "HorizontalAlignment", HorizontalAlignment.Right)
                    .Set<Border, StackPanel>(0, 2, "HorizontalAlignment", HorizontalAlignment.Right)
                    .EndSettings();

                //Making the OK button UP close to the caption.

                stkPanel1.BeginComposite()
                    .AddAnything<TextBox, StackPanel>(0, 0)
                    .ModifyAtXY<TextBox, StackPanel>(0, 0, tb => tb.Height = 1)
                    .AddFlatButton(0, 1, 21, 21, " X", buttonBorders, new Thickness(1), buttonBackgrounds, new CornerRadius(1), new Thickness(2, 1, 1, 1), new Thickness(0, 0, 10, 7),
                                    buttonOnMouseOverColors,
                                    (o1, e) =>
                                        {
                                            var theCanvas = canVas;

                                            if (theCanvas.IsCompositeOnParent(dialogGuid))
                                            {
                                                stkPanel1.DisposeEventsOnAllParents();

                                                theCanvas.RemoveByKey(dialogGuid);
                                            }
                                        }
                    )
                    .EndComposite();


                // The caption label is added after the 1-pixel text box so it shares the same
                // cell.
                stkPanel1.BeginComposite()
                    .AddLabel(0, 0, caption, labelBackground)
                    .EndComposite();

                var okButton = new Border();
                okButton.MaxHeight = 30;
                okButton.Initialize(double.NaN, double.NaN, ContainerType.HorizontalPanel, buttonBorders, new Thickness(2), buttonBackgrounds,
                                    new CornerRadius(10), new Thickness(0), new Thickness(1));
                // OK only removes the dialog; no result is reported.
                okButton.BeginSettings()
                    .SetTextPadding(0, 0, new Thickness(4))
                    .SubscribeMouseSingleClickOnBorder((o1, ev1) =>
                    {
                        var theCanvas = canVas;

                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);

                        }
                    }
                    )
                    .EndSettings();

                okButton.SetMouseOverColorOnBorder(buttonOnMouseOverColors);

                okButton.BeginComposite()
                    .AddText(0, 0, "  OK  ")
                    .EndComposite();

                stkPanel1.BeginComposite()
                    .AddExisting(0, 2, okButton)
                    .EndComposite();

                //This one is a bit more complicated than the combo one I started with....
                //WIth this dialog, there is no listbox or combo to select items....so I have to rig something up to listen and respond to the Return key
                //so the user gets the same benefits and shouldnt have to go to the mouse to use it..

                Action<EventPattern<KeyEventArgs>> keypress = (eventPattern) =>
                {
                    if (eventPattern.EventArgs.Key == Key.Escape || eventPattern.EventArgs.Key == Key.Return)
                    {
                        var theCanvas = canVas;

                        // Closing checks for the key first, so repeated key presses after the
                        // dialog is gone do nothing.
                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);
                        }
                    }
                    
                };

                // The key handler is attached before focus moves to the hidden text box below, so
                // the first key press after opening is already handled.
                stkPanel1.SubscribeEventOnParent("PreviewKeyDown", keypress);

                //hack to fix the accidentally getting the tex box absorbing an "enter" something

                var theTextBox=stkPanel1.SelectFrameworkElementsByType<TextBox>().First();
                // A Tab is sent to the active window first, then focus is forced onto the hidden
                // box both as keyboard focus and as logical focus.
                System.Windows.Forms.SendKeys.SendWait("{Tab}");
                Keyboard.Focus(theTextBox);
                theTextBox.Focus();
            }


            return mainBorder;
        }


        /// <summary>
        /// Shows a dialog which is a label with a Yes/No/Cancel button.
        /// </summary>
        /// <param name="canVas">The base canvas.</param>
        /// <param name="dialogGuid">The unique identifier for this dialog.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="width">The width.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="dialogBoxBorder">The dialog box border (style).</param>
        /// <param name="dialogBoxBorderThickness">The dialog box border thickness.</param>
        /// <param name="borderBackground">The border background.</param>
        /// <param name="labelBackground">The label background(the label which holds the caption).</param>
        /// <param name="buttonBackgrounds">The button backgrounds. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonBorders">The button borders. Usually an array of 3 colors as a Brush</param>
        /// <param name="buttonOnMouseOverColors">The button on mouse over colors. Usually an array of 3 colors as a Brush</param>
        /// <param name="applyDropShadow">if set to <c>true</c> [apply drop shadow].</param>
        /// <param name="resultCallback">The result callback.Action <see cref="Action"/></param>
        /// <returns>Border.</returns>
        public static Border ShowYesNoCancelDialog(
                                                    Canvas canVas, string dialogGuid,
                                                    string caption,
                                                    double width, double left, double top,
                                                    Brush dialogBoxBorder, Thickness dialogBoxBorderThickness, Brush borderBackground, Brush labelBackground,
                                                    Brush buttonBackgrounds, Brush buttonBorders, Brush buttonOnMouseOverColors,
                                                    bool applyDropShadow, Action<bool> resultCallback)
        {

            double itemBoxHeight = 149;
            var mainBorder = new Border();
            mainBorder.Initialize(width, itemBoxHeight, ContainerType.HorizontalPanel, dialogBoxBorder, dialogBoxBorderThickness, Brushes.WhiteSmoke);
            mainBorder.BeginSettings().SetItemBorderSettings(width, itemBoxHeight, Brushes.Transparent, new Thickness(0)).EndSettings();

            if (applyDropShadow)
                mainBorder.Effect = new DropShadowEffect();

            if (!canVas.IsCompositeOnParent(dialogGuid))
            {
                canVas.BeginComposite(dialogGuid)
                    .AddExisting(0, 0, mainBorder)
                    .EndComposite(new CanvasArgs(left, top, 500));

                var stkPanel1 = new StackPanel();
                stkPanel1.SetBackgroundColor(borderBackground);
                stkPanel1.Initialize(width, itemBoxHeight, ContainerType.Grid, Orientation.Vertical);
                // Same row layout as the OK dialog: a 50-pixel first row and content-sized slots
                // after it.
                stkPanel1.SetCompositeGridDimensionsWithRowHt(
                        1, 1, 50, GridUnitType.Pixel, width, GridUnitType.Pixel,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto,
                        9.999999999e+9, GridUnitType.Auto);

                mainBorder.BeginComposite()
                    .AddExisting(0, 0, stkPanel1)
                    .EndComposite();

                stkPanel1.BeginSettings()
                    .SetFontOnLabel(0, 0, "Calibri", 13, FontWeights.Normal, FontStyles.Normal)
                    .Set<Border, StackPanel>(0, 2, "Margin", new Thickness(0, 0, 10, 7))
                    .Set<Border, StackPanel>(0, 1, "HorizontalAlignment", HorizontalAlignment.Right)
                    .Set<Border, StackPanel>(0, 2, "HorizontalAlignment", HorizontalAlignment.Right)
                    .EndSettings();

                // The 1-pixel text box keeps the buttons close to the caption and later takes
                // focus so Enter reaches the panel handler.
                stkPanel1.BeginComposite()
                    .AddAnything<TextBox, StackPanel>(0, 0)
                    .ModifyAtXY<TextBox, StackPanel>(0, 0, tb => tb.Height = 1)
                    .AddFlatButton(0, 1, 21, 21, " X", buttonBorders, new Thickness(1), buttonBackgrounds, new CornerRadius(1), new Thickness(2, 1, 1, 1),
                                    new Thickness(0, 0, 10, 7), buttonOnMouseOverColors,
                                    (o1, e) =>
                                    {
                                        var theCanvas = canVas;

                                        if(theCanvas.IsCompositeOnParent(dialogGuid))
                                        { 
                                            stkPanel1.DisposeEventsOnAllParents();

                                            theCanvas.RemoveByKey(dialogGuid);
                                            // Closing with X counts as No, so the callback gets
                                            // false.
                                            resultCallback(false);
                                        }
                                    }
                    )
                    .EndComposite();


                stkPanel1.BeginComposite()
                    .AddLabel(0, 0, caption, labelBackground)
                    .EndComposite();


                //////////////////yes button

                var yesButton = new Border();
                yesButton.MaxHeight = 30;
                // The small right margin spaces Yes from No.
                yesButton.Margin=new Thickness(0,0,3,0);
                yesButton.Initialize(double.NaN, double.NaN, ContainerType.HorizontalPanel, buttonBorders, new Thickness(2), buttonBackgrounds,
                                        new CornerRadius(10), new Thickness(0), new Thickness(1));

                yesButton.BeginSettings()
                    .SetTextPadding(0, 0, new Thickness(4))
                    .SubscribeMouseSingleClickOnBorder((o1, ev1) =>
                    {
                        var theCanvas = canVas;

                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);
                            // Yes reports true only when the dialog was still on the canvas, so a
                            // second press gives no second result.
                            resultCallback(true);
                        }
                    }
                    )
                    .EndSettings();

                yesButton.SetMouseOverColorOnBorder(buttonOnMouseOverColors);

                yesButton.BeginComposite()
                    .AddText(0, 0, "  Yes  ")
                    .EndComposite();




                //////////////////no button

                var noButton = new Border();
                noButton.MaxHeight = 30;
                noButton.Margin = new Thickness(0, 0, 5, 0);
                noButton.Initialize(double.NaN, double.NaN, ContainerType.HorizontalPanel, buttonBorders, new Thickness(2), buttonBackgrounds,
                                    new CornerRadius(10), new Thickness(0), new Thickness(1));

                noButton.BeginSettings()
                    .SetTextPadding(0, 0, new Thickness(4))
                    .SubscribeMouseSingleClickOnBorder((o1, ev1) =>
                    {
                        var theCanvas = canVas;

                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);
                            // No reports false under the same one-time rule as Yes.
                            resultCallback(false);
                        }
                    }
                    )
                    .EndSettings();

                noButton.SetMouseOverColorOnBorder(buttonOnMouseOverColors);

                noButton.BeginComposite()
                    .AddText(0, 0, "  No  ")
                    .EndComposite();



                //////////////////dock it

                var outsidePanel = new DockPanel();
                outsidePanel.Initialize(width, 33, ContainerType.ContentControlPanel);
                // LastChildFill is off so the last button added keeps its own width instead of
                // stretching over the rest of the row.
                outsidePanel.LastChildFill = false;

                // The transparent 10-pixel rectangle docked right first keeps the buttons 10
                // pixels from the right edge.
                var dummyRect = new Rectangle();
                dummyRect.Fill = Brushes.Transparent;
                dummyRect.Stroke = Brushes.Transparent;
                dummyRect.Width = 10;
                dummyRect.Height = 1;

                // Items docked right stack from the right edge inward in the order added, giving
                // the layout spacer, No, Yes from right to left, so Yes shows left of No.
                outsidePanel.BeginComposite()
                            .AddExisting(0, 0, dummyRect)
                            .EndComposite(new DockArgs(Dock.Right));

                outsidePanel.BeginComposite()
                            .AddExisting(0, 0, noButton)
                            .EndComposite(new DockArgs(Dock.Right));

                outsidePanel.BeginComposite()
                            .AddExisting(0, 0, yesButton)
                            .EndComposite(new DockArgs(Dock.Right));


                Action<EventPattern<KeyEventArgs>> keypress = (eventPattern) =>
                {
                    if (eventPattern.EventArgs.Key == Key.Escape)
                    {
                        var theCanvas = canVas;

                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);
                            resultCallback(false);
                        }
                    }
                    // Return accepts as Yes and Escape declines as No; both check the key first so
                    // only one result is ever sent.
                    if (eventPattern.EventArgs.Key == Key.Return)
                    {
                        var theCanvas = canVas;

                        if (theCanvas.IsCompositeOnParent(dialogGuid))
                        {
                            stkPanel1.DisposeEventsOnAllParents();

                            theCanvas.RemoveByKey(dialogGuid);
                            resultCallback(true);
                        }
                    }

                };

                // The key handler is attached before focus moves to the hidden text box, so Enter
                // and Escape work right away.
                stkPanel1.SubscribeEventOnParent("PreviewKeyDown", keypress);

                // The button row goes in column 2, the slot that the earlier settings align right
                // with a bottom and right margin.
                stkPanel1.BeginComposite()
                    .AddExisting(0, 2, outsidePanel)
                    .EndComposite();

                //hack to fix the accidentally getting the tex box absorbing an "enter" something

                var theTextBox = stkPanel1.SelectFrameworkElementsByType<TextBox>().First();
                // Tab is sent first and then focus forced onto the hidden box, so the first Enter
                // goes to the panel's key handler.
                System.Windows.Forms.SendKeys.SendWait("{Tab}");
                Keyboard.Focus(theTextBox);
                theTextBox.Focus();
            }


            return mainBorder;
        }


    }

}
