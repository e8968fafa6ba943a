using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;
using FasterWPFDemo.UserControls;
using Thriple.Controls;

namespace FasterWPFDemo
{
    /// <summary>
    /// Tab 10, "Content Control 3D": a travel card in a ContentControl3D, whose Flip button turns
    /// it between its front and back. LoadUserControl also stores RegionOneAction1 (remove this
    /// user control) and RegionOneAction2 (add a new one) for Edit > "Remove User Control from 10"
    /// and "Add User Control to Tab 10".
    /// </summary>
    public class TabItem10 : UserControl, IUserControlGuid
    {
        private string _userCtlGuid = null;
        public string UserControlGuid { get { return _userCtlGuid; } set { _userCtlGuid = value; } }

        public TabItem10()
        {
            UserControlExt.Initialize(this, ContainerType.Grid);
            this.BeginSettings().SetSelectorClass(0, 0, "tabLabel").SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3)).EndSettings();
        }

        private static StackPanel newSide(Brush background, string line1, string line2)
        {
            var side = new StackPanel();
            side.Initialize(300, 200, ContainerType.VerticalPanel, Orientation.Vertical);
            side.SetBackgroundColor(background);
            side.BeginComposite().AddText(0, 0, line1).AddText(1, 0, line2).EndComposite<StackPanel, StackPanelArgs>(null);
            return side;
        }

        public void LoadUserControl()
        {
            var card = new ContentControl3D
            {
                Content = newSide(Brushes.LightBlue, "Lake Michigan", "Flip to see the trip."),
                BackContent = newSide(Brushes.Gold, "Flight: ORD", "Hotel: XYZ Hotel")
            };

            this.BeginComposite(_userCtlGuid)
                .AddLabel(0, 0, "Tab Item 10 -  Content Control 3D Example", Brushes.LightBlue)
                .AddExisting(0, 1, card)
                .AddFlatButton(0, 2, 120, 50, "Flip", Brushes.GhostWhite, new Thickness(2), Brushes.LightBlue, new CornerRadius(0), new Thickness(2), new Thickness(3), Brushes.Orange,
                    (o, ev) => { card.Rotate(); })
                .EndComposite<UserControl, UserControlArgs>(null);

            // The tab's own remove and add actions are stored by TabControlService after this
            // method returns, so they are looked up when the menu item is clicked.
            GlobalStoreService.PutInGlobalStore(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction1", (o, ev) =>
            {
                GlobalStoreService.GetFromGlobalStore<Action<object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Ten, "TabItem10RemoveUserControl")(o, ev);
            });
            GlobalStoreService.PutInGlobalStore(GlobalStoreService.TabControlGuids.Ten, "RegionOneAction2", (o, ev) =>
            {
                GlobalStoreService.GetFromGlobalStore<Action<object, RoutedEventArgs>>(GlobalStoreService.TabControlGuids.Ten, "TabItem10AddUserControl")(o, ev);
            });
        }
    }
}
