/*
 * Builds a demo tab whose content is a wrap panel of composites held in a fixed-size scroll
 * viewer, beside a flat button that appends more items at run time. The constructor only
 * initializes the control and its settings. LoadUserControl does the building and keys the
 * outermost composite with the stored UserControlGuid, so that value is read when LoadUserControl
 * runs, not at construction. Containers are built inner-first: the green stack panel and the group
 * box go into the wrap panel, the wrap panel into the scroll viewer, and that viewer plus the
 * button into a horizontal stack panel placed in the user control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;

using FasterWPF;
using FasterWPF.Generators;


namespace FasterWPFDemo
{
/// <summary>
/// Exposes UserControlGuid through the interface; the value is stored unchanged and later serves as
/// the key of the composite built in LoadUserControl.
/// </summary>
public class TabItem02 : UserControl, UserControls.IUserControlGuid
{

private string _userCtlGuid;


public string UserControlGuid
{
    get { return _userCtlGuid; }
    set { _userCtlGuid = value; }
}

public TabItem02()
{
   UserControlExt.Initialize(this,ContainerType.HorizontalPanel);
   // Settings calls nest, each taking and returning the settings object between BeginSettings and
   // EndSettings, so the chain reads inside-out: selector class tabLabel at (0,0) first, then the
   // gray border of thickness 3.
   SettingsManager.EndSettings(SettingsManager.SetItemBorderColorAndThickness                 
                             (SettingsManager.SetSelectorClass(
                             SettingsManager.BeginSettings(this),0,0,"tabLabel"),
                               Brushes.Gray,new Thickness(3d)
                             ) 
                           );
}


public void LoadUserControl()
{
     // Each fixed composite gets its own key: eleven guids are made up front, guid12 and guid13
     // are made next to the containers that use them, and items added later by the button pass no
     // key at all.
     string guid1 = System.Guid.NewGuid().ToString();
     string guid2 = System.Guid.NewGuid().ToString(); 
     string guid3 = System.Guid.NewGuid().ToString();
     string guid4 = System.Guid.NewGuid().ToString();
     string guid5 = System.Guid.NewGuid().ToString();
     string guid6 = System.Guid.NewGuid().ToString();
     string guid7 = System.Guid.NewGuid().ToString();
     string guid8 = System.Guid.NewGuid().ToString();
     string guid9 = System.Guid.NewGuid().ToString();
     string guid10 = System.Guid.NewGuid().ToString();   
     string guid11 = System.Guid.NewGuid().ToString();
     ScrollViewer scrollParent = null;  

     StackPanel sp1 = new StackPanel();
     StackPanelExt.Initialize(sp1,double.NaN,double.NaN,ContainerType.Grid,Orientation.Vertical);
     StackPanelExt.SetBackgroundColor(sp1,Brushes.Green);
     // The 13-unit padding and the White text colour are set before any composite is added to sp1.
     SettingsManager.EndSettings(SettingsManager.SetTextColorToCol(
                                 SettingsManager.SetTextPadding(SettingsManager.BeginSettings(sp1),0,0,new Thickness(13d)),
                                                                          0,0,3,Brushes.White)
                                );  
    sp1.BeginComposite(guid1).AddText(0,0,"Caribbean Islands").EndComposite<StackPanel,StackPanelArgs>(null);
    // The header is styled after its composite is ended by looking its TextBlock up again by guid1
    // and position (0,0); each of these three lines repeats that lookup.
    sp1.GetTextBlock(guid1,0,0).FontWeight = FontWeights.Bold;
    sp1.GetTextBlock(guid1,0,0).FontSize = 20;
    sp1.GetTextBlock(guid1,0,0).TextDecorations = TextDecorations.Underline;

    sp1.BeginComposite(guid2).AddText(0,0,"Grand Cayman").EndComposite<StackPanel,StackPanelArgs>(null);
    sp1.BeginComposite(guid3).AddText(0,0,"Puerto Rico").EndComposite<StackPanel,StackPanelArgs>(null);




//Align a Text and an Image vertically with the Image above the text.
///////////////////////////////////////////////////////////////////////////////
//    image
//  -----------------------------
// |  This is text for below     |
//  ----------------------------- 



//Note, in this example I added in the textblock before the image as when WrapPanelExt
//wraps the StackPanel in a Border the textblock and image get reversed.


     WrapPanel sp2 = new WrapPanel();

     GroupBox gb1 = new GroupBox();
     gb1.Name = "myGroupBox";

     // A TextBlock is used as the header rather than a string so it can carry its own WhiteSmoke
     // background and 9-point bold Arial font.
     TextBlock tkb = new TextBlock(new Run("Header"));
     tkb.Background = Brushes.WhiteSmoke;
     FontSettings fs = FontExt.CreateFont("Arial",9,FontWeights.Bold,FontStyles.Normal);
     FontExt.ApplyFontSettings(fs,tkb);
     gb1.Header = tkb;

     gb1.Initialize(Double.NaN,Double.NaN);
     gb1.SetCompositeDockPanelLastChildFill(true);
     // Every setting in this chain targets (2,1), the position of the text in guid4: wrapping, a
     // Width of 50 on the TextBlock, and 14-point bold oblique Calibri.
     SettingsManager.EndSettings(SettingsManager.SetFont(SettingsManager.Set<TextBlock>(
                                 SettingsManager.SetTextWrapping(SettingsManager.BeginSettings(gb1),
                                                          2,1,TextWrapping.Wrap),2,1,"Width",50d),
                                        2,1,"Calibri",14d,FontWeights.Bold,FontStyles.Oblique));

     gb1.BeginComposite(guid4)
        .AddText(2,1,"Hi, this is text to the right of the image.")            
        .AddImage(2,0,@"pack://siteoforigin:,,,/Images/sunset.bmp",UriKind.Absolute,150d) 
        .EndComposite<GroupBox,GroupBoxArgs>(null);    



     // 300 is passed as the first size and NaN as the second, the same NaN that WPF uses for an
     // automatic size.
     sp2.Initialize(300d,Double.NaN);
     sp2.SetCompositeDockPanelLastChildFill(true);
     SettingsManager.EndSettings(SettingsManager.SetItemBorderSettings(SettingsManager.BeginSettings(sp2),
                                                        Double.NaN,Double.NaN,Brushes.Gold,new Thickness(2)));

      // guid5 places the whole green stack panel built above as a single item, followed by a text
      // at (0,1).
      sp2.BeginComposite(guid5).AddExisting(0,0,sp1).AddText(0,1,"Hello World 1")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
      // The group box, with its own image and text, is nested at (3,1) after a text at (3,0).
      sp2.BeginComposite(guid6).AddText(3,0,"This is text beneath the image.")
       .AddExisting(3,1,gb1)
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
      sp2.BeginComposite(guid7).AddText(0,0,"Hello World 3")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
       
      sp2.BeginComposite(guid8).AddText(0,0,"Hello World 4")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
      sp2.BeginComposite(guid9).AddText(0,0,"Hello World 5")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
      sp2.BeginComposite(guid10).AddText(0,0,"Hello World 6")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);
      sp2.BeginComposite(guid11).AddText(0,0,"Hello World 7")
       .EndComposite<WrapPanel,WrapPanelArgs>(null);               

//example of how to add dynamically to a WrapPanel by adding a range of composites to 
//the WrapPanel           

       int indx = 0;
       Label lb1 = new Label(){Height = 43, Width = 43,Background=Brushes.Goldenrod};
       // The callback gets an int and a Label; indx is captured, so each call numbers its label
       // one higher than the last, and a label whose int is 1 also turns green.
       Action<int,Label> act = (f,lbl) => {indx++;if (f == 1){lbl.Background = Brushes.Green;}
                                                  lbl.Foreground = Brushes.White;
                                                  lbl.Content = indx.ToString(); };

      // lb1 is handed over with act, so the look of the added labels comes from that Label and
      // their numbering and colour from act.
      sp2.AddComposites(0,0,0,4,lb1,act,Orientation.Horizontal);

//example of how to add dynamically to a WrapPanel by adding specific number of 
//children instances to WrapPanel   


       int indx2 = 0;
       Label lb2 = new Label(){Height = 43, Width = 43,Background=Brushes.Aqua};
       // A separate counter, indx2, numbers this second batch from 1 on its own instead of
       // continuing after the first batch.
       Action<int,Label> act2 = (f,lbl) => {indx2++;if (f == 1){lbl.Background = Brushes.Green;}
                                                  lbl.Foreground = Brushes.White;
                                                  lbl.Content = indx2.ToString(); };

      sp2.AddChildrenInColumnRange(0,0,2,lb2,act2);


//add a horizontal stackpanel with an "Add Item" Flat Button to add more items to example dynamically
//the wrap panel is inside a scroll viewer so it can scroll and be contained 
//in the size constraints of the user control      



      scrollParent = new ScrollViewer();
      string guid12 = System.Guid.NewGuid().ToString();
      scrollParent.Initialize(350d,350d,ContainerType.Grid,
                              new Thickness(3,2,3,13)); 
      scrollParent.ApplyToScrollViewer("LawnGreen","Green","ForestGreen");
      // The vertical scroll bar is set visible outright rather than left to the viewer's default.
      scrollParent.GetVerticalScrollBar().Visibility = Visibility.Visible;
      SettingsManager.EndSettings(SettingsManager.SetItemBorderColorAndThickness(SettingsManager.BeginSettings(scrollParent),
                                                        Brushes.LightGray,new Thickness(3d)));
      // The wrap panel becomes the scroll viewer's content item, so it scrolls inside the viewer's
      // fixed 350 by 350 size.
      scrollParent.BeginComposite(guid12).AddExisting(0,0,sp2).EndComposite<ScrollViewer,ScrollViewerArgs>(null);

    // counter starts at 7 to match the seven Hello World items already added, so the first click
    // adds Hello World 8.
    int counter = 7;

// Each click raises counter, shows a message box, then adds a text composite to sp2 without a
// caller-supplied guid, so unlike guid5 to guid11 no key is kept to look these items up.
Action<object,MouseButtonEventArgs> createWrapPanelItem  = (o,e) => {counter++;
   MessageBox.Show("Adding Hello World " + counter.ToString());
   sp2.BeginComposite().AddText(0,0,"Hello World " + counter.ToString())
       .EndComposite<WrapPanel,WrapPanelArgs>(null);};

      // The button comes back as a Border, with createWrapPanelItem passed as the last argument.
      Border bd = FlatDesignStyle.NewFlatButton(175,50,"Add Item to Wrap Panel",VerticalAlignment.Center,
                                                      HorizontalAlignment.Center,Brushes.Black,new Thickness(0),       
                                                        Brushes.Khaki,new CornerRadius(10),new Thickness(0),
                                                                           new Thickness(1),Brushes.Goldenrod,
                                                                           createWrapPanelItem);                 

//make a Horizontal StackPanel to contain Flat Button and ScrollViewer
      StackPanel pnl = new StackPanel();
      string guid13 = System.Guid.NewGuid().ToString();
      pnl.Initialize(ContainerType.Grid,Orientation.Horizontal,1,1);
      // A Margin of 10 goes on the Border at (0,2), the flat button's position, spacing it from
      // the scroll viewer at (0,0).
      SettingsManager.EndSettings(SettingsManager.Set<Border>(SettingsManager.BeginSettings(pnl), 0,2,"Margin",new Thickness(10)));      
      pnl.BeginComposite(guid13).AddExisting(0,0,scrollParent).AddExisting(0,2,bd).EndComposite<StackPanel,StackPanelArgs>(null);

//add everything to the User Control and end the composite  
      this.BeginComposite(_userCtlGuid)
     .AddLabel(0,0,"Tab Item 2 -  Wrap Panel Example",Brushes.Gold)
     .AddExisting(0,1,pnl)
     .AddLabel(0,2,"",Brushes.DarkGoldenrod)
     .AddLabel(0,3,"",Brushes.LightGoldenrodYellow)   
     .AddFlatButton(0,4,120,120,"Remove this\n UserControl!",Brushes.GhostWhite,new Thickness(2),
                          Brushes.Gold, new CornerRadius(0),new Thickness(2), new Thickness(3),Brushes.Orange, 
                                      (o,ev)=> {GlobalStoreService.GetFromGlobalStore<Action<object,RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Two,"TabItem2RemoveUserControl")(o,ev);})
        .EndComposite<UserControl,UserControlArgs>(null);
}


}

}
