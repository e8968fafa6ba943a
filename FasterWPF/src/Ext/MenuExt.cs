using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FasterWPF
{
    /// <summary>
    /// Starts menus and menu items. A menu is a Menu container (its composites are Items). A menu
    /// item is a MenuItem container (composites added to it are its sub-items) whose Header is a
    /// Border holding a StackPanel with the AccessText caption; the Border shows the colours,
    /// takes the mouse-over colours and runs the click action. The MenuItem joins its Menu at
    /// EndMenuComposite.
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// A Menu container with a settings chain open until EndMenuSettings.
        /// </summary>
        public static Menu BeginMenuSettings(double width, double height, ContainerType containerType, Brush background)
        {
            Menu menu = new Menu() { Width = width, Height = height, Background = background };
            return SettingsManager.InitializeAsContainer(menu, containerType, new ItemsParent()).BeginSettings();
        }

        public static Menu EndMenuSettings(this Menu menu)
        {
            return menu.EndSettings();
        }

        /// <summary>
        /// A menu item of the given size; the mouse-over colours apply to its header Border.
        /// </summary>
        public static MenuItem BeginMenuComposite(double width, double height, string text, Menu menu, Brush mouseOverBackground, Brush background, Brush mouseOverForeground, Brush foreground, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle)
        {
            MenuItem item = NewMenuItem(text, menu, mouseOverBackground, background, mouseOverForeground, foreground, fontFamily, fontSize, fontWeight, fontStyle);
            item.Width = width;
            item.Height = height;
            return item;
        }

        /// <summary>
        /// A menu item sized by its content; the key becomes its Uid.
        /// </summary>
        public static MenuItem BeginMenuComposite(string text, Menu menu, string key, Brush mouseOverBackground, Brush background, Brush mouseOverForeground, Brush foreground, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle)
        {
            MenuItem item = NewMenuItem(text, menu, mouseOverBackground, background, mouseOverForeground, foreground, fontFamily, fontSize, fontWeight, fontStyle);
            item.Uid = key;
            return item;
        }

        private static MenuItem NewMenuItem(string text, Menu menu, Brush mouseOverBackground, Brush background, Brush mouseOverForeground, Brush foreground, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle)
        {
            StackPanel content = new StackPanel() { Orientation = Orientation.Horizontal };
            content.Children.Add(new AccessText()
            {
                Text = text,
                FontFamily = new FontFamily(fontFamily),
                FontSize = fontSize,
                FontWeight = fontWeight,
                FontStyle = fontStyle,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 4, 0)
            });
            // Colours go through the Border's Style, so the mouse-over triggers can win over them.
            Border header = new Border() { BorderThickness = new Thickness(1), Child = content };
            BorderExt.ChangeBackgroundColor(header, background);
            header.SetMouseOverColorOnBorder(mouseOverBackground);
            header.SetMouseOverForeGroundAndRegularForegroundOnBorder(mouseOverForeground, foreground);

            MenuItem item = new MenuItem() { Header = header, Background = background, Foreground = foreground, Padding = new Thickness(0) };
            SettingsManager.InitializeAsContainer(item, SettingsManager.GetContainerType(menu), new ItemsParent());
            return item.StoreSetting("Menu", menu);
        }
    }

    public static class MenuExt
    {
        /// <summary>
        /// The z-index of drop-downs on a Canvas: above its content, below dialogs (500).
        /// </summary>
        private const int SubMenuZIndex = 400;

        private static Border Header(MenuItem item)
        {
            return (Border)item.Header;
        }

        /// <summary>
        /// The border colour of the item's header while the mouse is over it.
        /// </summary>
        public static MenuItem SetMouseOverBorderColor(this MenuItem item, Brush brush)
        {
            Border header = Header(item);
            Style style = new Style(typeof(Border), header.Style);
            style.Triggers.Add(Helpers.NewTrigger(UIElement.IsMouseOverProperty, true, new Setter(Border.BorderBrushProperty, brush)));
            header.Style = style;
            return item;
        }

        /// <summary>
        /// The header's border colour under the mouse (brush) and otherwise (borderBrush).
        /// </summary>
        public static MenuItem SetMouseOverBorderColor(this MenuItem item, Brush brush, Brush borderBrush)
        {
            Border header = Header(item);
            Style style = new Style(typeof(Border), header.Style);
            style.Setters.Add(new Setter(Border.BorderBrushProperty, borderBrush));
            header.Style = style;
            return item.SetMouseOverBorderColor(brush);
        }

        /// <summary>
        /// Sizes the item's header Border and runs the action when it is clicked (on release, as
        /// menu items do).
        /// </summary>
        public static MenuItem AddMenuItem(this MenuItem item, double width, double height, Action<object, MouseButtonEventArgs> clickAction)
        {
            Header(item).Width = width;
            Header(item).Height = height;
            return item.AddMenuItem(clickAction);
        }

        public static MenuItem AddMenuItem(this MenuItem item, Action<object, MouseButtonEventArgs> clickAction)
        {
            Header(item).MouseLeftButtonUp += (sender, e) => clickAction(sender, e);
            return item;
        }

        /// <summary>
        /// A 16x16 image before the item's caption.
        /// </summary>
        public static MenuItem AddImageToMenuItem(this MenuItem item, string uri, UriKind uriKind)
        {
            Image image = new Image() { Source = new BitmapImage(new Uri(uri, uriKind)), Width = 16, Height = 16, Margin = new Thickness(2, 0, 0, 0) };
            ((StackPanel)Header(item).Child).Children.Insert(0, image);
            return item;
        }

        /// <summary>
        /// Adds the item to the Menu it was begun on and returns it.
        /// </summary>
        public static MenuItem EndMenuComposite(this MenuItem item)
        {
            item.GetSetting<MenuItem, Menu>("Menu").Items.Add(item);
            return item;
        }

        /// <summary>
        /// Lays the Menu's items out top to bottom.
        /// </summary>
        public static Menu SetMenuOrientationToVertical(this Menu menu)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);
            menu.ItemsPanel = new ItemsPanelTemplate(panel);
            return menu;
        }

        /// <summary>
        /// Shows the drop-down Border as the composite key of the Canvas (a container), at
        /// left and just below the menu item under the mouse, the one whose click calls this (at
        /// the top when there is none). A drop-down already shown stays as it is.
        /// </summary>
        public static Canvas DisplaySubMenu(this Canvas canvas, string key, Border subMenu, double left)
        {
            if (!canvas.IsCompositeOnParent(key))
            {
                MenuItem clicked = FindAncestor<MenuItem>(Mouse.DirectlyOver as DependencyObject);
                double top = clicked == null ? 0 : clicked.TranslatePoint(new Point(0, clicked.ActualHeight), canvas).Y;
                canvas.BeginComposite(key).AddExisting(0, 0, subMenu).EndComposite(new CanvasArgs(left, top, SubMenuZIndex));
            }
            return canvas;
        }

        /// <summary>
        /// Takes the drop-down key off the Canvas, if it is shown.
        /// </summary>
        public static Canvas HideSubMenu(this Canvas canvas, string key)
        {
            if (canvas.IsCompositeOnParent(key))
            {
                canvas.RemoveByKey(key);
            }
            return canvas;
        }

        private static T FindAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return (T)element;
        }
    }

    public static class ContextMenuExt
    {
        /// <summary>
        /// Re-templates the MenuItem: a plain box in the background colour whose sub-items open to
        /// the right in a box of the same colour; while highlighted it shows highlightBackground
        /// with highlightForeground text. The colours are names or hex strings.
        /// </summary>
        public static void ApplyContextMenuItemStrategy(MenuItem menuItem, string background, string highlightForeground, string highlightBackground)
        {
            string xaml =
                "<ControlTemplate TargetType='MenuItem' xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" +
                "  <Border x:Name='Bd' Background='" + background + "' Padding='6,3,6,3'>" +
                "    <Grid>" +
                "      <ContentPresenter ContentSource='Header' RecognizesAccessKey='True' VerticalAlignment='Center'/>" +
                "      <Popup x:Name='PART_Popup' Placement='Right' AllowsTransparency='True' Focusable='False' PopupAnimation='Fade'" +
                "             IsOpen='{Binding IsSubmenuOpen, RelativeSource={RelativeSource TemplatedParent}}'>" +
                "        <Border Background='" + background + "' BorderBrush='" + highlightBackground + "' BorderThickness='1'>" +
                "          <StackPanel IsItemsHost='True' KeyboardNavigation.DirectionalNavigation='Cycle'/>" +
                "        </Border>" +
                "      </Popup>" +
                "    </Grid>" +
                "  </Border>" +
                "  <ControlTemplate.Triggers>" +
                "    <Trigger Property='IsHighlighted' Value='True'>" +
                "      <Setter TargetName='Bd' Property='Background' Value='" + highlightBackground + "'/>" +
                "      <Setter Property='Foreground' Value='" + highlightForeground + "'/>" +
                "    </Trigger>" +
                "  </ControlTemplate.Triggers>" +
                "</ControlTemplate>";
            menuItem.Template = (ControlTemplate)XamlReader.Parse(xaml);
        }
    }
}
