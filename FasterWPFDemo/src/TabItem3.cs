/*
 * Builds a demo tab holding a scrollable rich text box and two buttons that change the font of
 * whatever text is selected in it. The constructor fixes the control at 450 by 350 on a dock panel
 * and sets styles for each position. LoadUserControl then creates the editor, wires the buttons
 * and adds everything, plus a remove button, as one composite keyed by UserControlGuid. The remove
 * button fetches its stored action under "TabItem3RemoveUserControl" each time it is clicked, not
 * when it is built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;

using FasterWPF;

namespace FasterWPFDemo
{
/// <summary>
/// UserControlGuid is stored as given and used as the key of the composite built in
/// LoadUserControl.
/// </summary>
public class TabItem03 : UserControl, UserControls.IUserControlGuid
{

private string _userCtlGuid;

public string UserControlGuid
{
    get { return _userCtlGuid; }
    set { _userCtlGuid = value; }
}


public TabItem03()
{
   UserControlExt.Initialize(this,ContainerType.DockPanel);
   SettingsManager.SetCompositeDockPanelLastChildFill(this,true);
   this.Width = 450;
   this.Height = 350;     
   // Selector classes stack through nesting: (1,0) gets tabLabel, (1,1) bold and tabItem3, and
   // (1,2) italic, bold and tabItem3, matching the label, btn1 and btn2 positions in
   // LoadUserControl; (1,1) also gets a red Button Foreground.
   SettingsManager.EndSettings(SettingsManager.SetItemBorderColorAndThickness                 
                                (SettingsManager.SetSelectorClass(
                                   SettingsManager.SetSelectorClass(
                                     SettingsManager.SetSelectorClass(
                                      SettingsManager.Set<Button,UserControl>(
                                        SettingsManager.BeginSettings(this),1,1,"Foreground",Brushes.Red),
                                          1,0,"tabLabel"),1,1,"bold","tabItem3"),1,2,"italic","bold","tabItem3"),
                                    Brushes.Gray, new Thickness(3d)
                                 ) 
                            );
}

public void LoadUserControl()
{
//Add a RichTextBox that is scrolled
     RichTextBox myRichTextBox = new RichTextBox();
     //Initialize scrolling capacity and initial size.
     myRichTextBox.InitializeForScrollViewerSupport(150,150,140);
     myRichTextBox.ApplyToScrollViewer("MistyRose","White","Red");

     // Each AddParagraph returns the document, so the two calls chain and their result becomes the
     // editor's Document; the newlines after Hello World add height along with the long red
     // paragraph.
     FlowDocument myFlowDocument = new FlowDocument();
     // Add paragraphs with different kinds of text.
     myRichTextBox.Document = myFlowDocument.AddParagraph("Arial",FontStyles.Normal,12,Brushes.Black,FontWeights.Bold,
                                 new Run("Hello World\n\n\n\n"))
        .AddParagraph("Arial",FontStyles.Normal,12,Brushes.Red,FontWeights.Normal,
                      "Here is longer text to force the vertical scrollbar to display.\nMake this a long run-on sentence just to make the scrollbar display.");

//add some buttons to the user control and subscribe to these two button's events.
//there are two ways to use a click action; either way works.

//this button bolds the selected text       
      Button btn1 = new Button();
      btn1.Initialize(155,27,ContainerType.ContentControlPanel);
      btn1.BeginComposite().AddText(0,0,"Bold Selected Text").EndComposite<Button,ButtonArgs>(null);
      // PreviewMouseDown is a tunneling event, so the handler runs before the button itself
      // handles the press, and it applies bold only to the range in myRichTextBox.Selection.
      btn1.SubscribeEventOnParent("PreviewMouseDown", 
        new MouseButtonEventHandler((o,roe) => { myRichTextBox.Selection.ApplyPropertyValue(Inline.FontWeightProperty,
                                                   FontWeights.Bold);}));
//this button sets the selected text to a Verdana font       
      Button btn2 = new Button();
      btn2.Initialize(305,27,ContainerType.ContentControlPanel);
      btn2.BeginComposite().AddText(0,0,"Apply Verdana to Selected Text").EndComposite<Button,ButtonArgs>(null);
      // Same wiring as btn1, but the handler is first built as an Action and then wrapped in a
      // MouseButtonEventHandler.
      Action<object,MouseButtonEventArgs> act = (o,roe) => { myRichTextBox.Selection.ApplyPropertyValue(Inline.FontFamilyProperty, 
                                                             new FontFamily("Verdana")); };
      btn2.SubscribeEventOnParent("PreviewMouseDown", new MouseButtonEventHandler(act));
     
    // Positions (1,0) through (1,4) line up with the per-position styles set in the constructor.
    this.BeginComposite(_userCtlGuid)
     .AddLabel(1,0,"Tab Item 3 -  Rich Text Example",Brushes.Red)
     .AddExisting(1,1,btn1)
     .AddExisting(1,2,btn2)
     .AddExisting(1,3,myRichTextBox)
    .AddFlatButton(1,4,120,120,"Remove this\n UserControl!",Brushes.GhostWhite,new Thickness(2),
                          Brushes.Red, new CornerRadius(0),new Thickness(2), new Thickness(3),Brushes.Orange, 
                                      (o,ev)=> {GlobalStoreService.GetFromGlobalStore<Action<object,RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Three,"TabItem3RemoveUserControl")(o,ev);})

     .EndComposite<UserControl,UserControlArgs>(null);  
}


}

}
