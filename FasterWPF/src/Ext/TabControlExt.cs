using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// A TabControl used as a container. Each composite is one tab: AddCustomTabItem puts the page
    /// of a TabItem container into the composite and makes the CustomTabItem that shows it, and
    /// EndComposite adds that CustomTabItem to the TabControl with the composite's item Border as
    /// its Content. The TabControl's Items are thus the CustomTabItems in the order added.
    /// </summary>
    public static class TabControlExt
    {
        private const string PendingTabItem = "PendingCustomTabItem";

        public static TabControl Initialize(this TabControl source)
        {
            return SettingsManager.InitializeAsContainer(source, ContainerType.Grid, new TabControlParent());
        }

        /// <summary>
        /// A tab header: the tab name on the background, underlined in underlineColor, and unless
        /// hideCloseX a close "X" whose click runs closeAction with this TabControl as sender. The
        /// Border is held as a ContentControl's Content, the shape that skins look for.
        /// </summary>
        public static object NewTabHeader(this TabControl source, Brush foreground, Brush background, Brush colorOfTheX, Brush underlineColor, string tabName, bool hideCloseX, Action<object, RoutedEventArgs> closeAction)
        {
            StackPanel line = new StackPanel() { Orientation = Orientation.Horizontal };
            line.Children.Add(new TextBlock(new Run(tabName)) { Foreground = foreground, VerticalAlignment = VerticalAlignment.Center });
            if (!hideCloseX)
            {
                TextBlock closeX = new TextBlock(new Run("X")) { Foreground = colorOfTheX, Background = Brushes.Transparent, FontWeight = FontWeights.Bold, Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center, Cursor = Cursors.Hand };
                // Handled first, so the click does not also select the tab being closed.
                closeX.MouseLeftButtonDown += (sender, e) =>
                {
                    e.Handled = true;
                    closeAction(source, e);
                };
                line.Children.Add(closeX);
            }
            return new ContentControl() { Focusable = false, Content = new Border() { Background = background, BorderBrush = underlineColor, BorderThickness = new Thickness(0, 0, 0, 2), Padding = new Thickness(4, 1, 4, 1), Child = line } };
        }

        /// <summary>
        /// Puts the page of tabItem (its Content: the composite built on it) at row and column of
        /// the current composite, and makes the CustomTabItem ("Custom" + tabItem.Name) with the
        /// header that EndComposite adds to the TabControl. A Template or Background set on tabItem
        /// goes to the CustomTabItem, which is the tab shown; tabItem itself is not shown.
        /// </summary>
        public static TabControl AddCustomTabItem(this TabControl chain, int row, int column, object header, TabItem tabItem)
        {
            CustomTabItem customTabItem = new CustomTabItem() { Name = "Custom" + tabItem.Name, Header = header };
            foreach (DependencyProperty property in new[] { Control.TemplateProperty, Control.BackgroundProperty })
            {
                object value = tabItem.ReadLocalValue(property);
                if (value != DependencyProperty.UnsetValue)
                {
                    customTabItem.SetValue(property, value);
                }
            }
            chain.StoreSetting(PendingTabItem, customTabItem);
            return chain.AddExisting(row, column, (FrameworkElement)tabItem.Content);
        }

        /// <summary>
        /// The CustomTabItem made by the last AddCustomTabItem, taken once.
        /// </summary>
        internal static CustomTabItem TakePendingTabItem(TabControl tabControl)
        {
            CustomTabItem customTabItem = tabControl.GetSetting<TabControl, CustomTabItem>(PendingTabItem);
            SettingsManager.RemoveSetting(tabControl, PendingTabItem);
            return customTabItem;
        }
    }

    /// <summary>
    /// A TabItem container: its one composite (the page) is its Content.
    /// </summary>
    public static class TabItemExt
    {
        public static TabItem Initialize(this TabItem source, ContainerType containerType = ContainerType.HorizontalPanel)
        {
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }

        /// <summary>
        /// A TabItem template: a border with rounded top corners around the header, in the given
        /// colours, and in the mouse-over, selected and disabled colours in those states. Colour
        /// strings are colour names or #codes.
        /// </summary>
        public static ControlTemplate ApplyTabItemStrategy(this TabItem source, string borderBrush, string background, string mouseOverBorderBrush, string mouseOverColor, string selectedBackground, string disabledBackground, string disabledBorderBrush)
        {
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            header.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            header.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border), "Bd");
            border.SetValue(Border.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(borderBrush));
            border.SetValue(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(background));
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 0));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(3, 3, 0, 0));
            border.SetValue(Border.PaddingProperty, new Thickness(6, 2, 6, 2));
            border.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 2, 0));
            border.AppendChild(header);

            ControlTemplate template = new ControlTemplate(typeof(TabItem)) { VisualTree = border };
            template.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true, new Setter(Border.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(mouseOverBorderBrush), "Bd"), new Setter(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(mouseOverColor), "Bd")));
            template.Triggers.Add(Helpers.NewTrigger(TabItem.IsSelectedProperty, true, new Setter(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(selectedBackground), "Bd"), new Setter(Panel.ZIndexProperty, 1)));
            template.Triggers.Add(Helpers.NewTrigger(UIElement.IsEnabledProperty, false, new Setter(Border.BackgroundProperty, BrushExt.CreateSolidColorBrushFromString(disabledBackground), "Bd"), new Setter(Border.BorderBrushProperty, BrushExt.CreateSolidColorBrushFromString(disabledBorderBrush), "Bd")));
            return template;
        }
    }

    /// <summary>
    /// The tab shown for each composite of a TabControl container (made by AddCustomTabItem).
    /// </summary>
    public class CustomTabItem : TabItem
    {
    }

    /// <summary>
    /// IParent of a TabControl container: each item Border is the Content of its CustomTabItem,
    /// which is one of the TabControl's Items.
    /// </summary>
    public class TabControlParent : LookupParent, IParent
    {
        private static CustomTabItem TabOf(TabControl tabControl, Border itemBorder)
        {
            return tabControl.Items.OfType<CustomTabItem>().FirstOrDefault(tab => tab.Content == itemBorder);
        }

        public object Add<T>(object chain, string key, T args, Border itemToAdd)
        {
            TabControl tabControl = (TabControl)chain;
            CustomTabItem customTabItem = TabControlExt.TakePendingTabItem(tabControl) ?? new CustomTabItem();
            customTabItem.Content = itemToAdd;
            tabControl.Items.Add(customTabItem);
            return chain;
        }

        public void Remove(object chain, string key, Border itemToRemove)
        {
            TabControl tabControl = (TabControl)chain;
            tabControl.Items.Remove(TabOf(tabControl, itemToRemove));
            tabControl.GetIComposite().RemoveFromChain(itemToRemove);
        }

        /// <summary>
        /// Selects the tab that shows the item Border.
        /// </summary>
        public void SetSelected(object chain, Border itemToSetAsSelected)
        {
            TabOf((TabControl)chain, itemToSetAsSelected).IsSelected = true;
        }
    }
}
