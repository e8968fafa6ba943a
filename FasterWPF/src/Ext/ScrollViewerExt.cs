using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FasterWPF
{
    /// <summary>
    /// ScrollViewer as a container, and the looks and steps of the scroll bars of any element with
    /// a ScrollViewer (the element itself, or the one in its template: ListBox, TextBox, ComboBox,
    /// DataGrid, TreeView, RichTextBox...).
    /// The looks are kept in the element's Resources, so they also reach ScrollViewers whose
    /// template is not applied yet or that live in a popup: an implicit ScrollBar Style gives every
    /// ScrollBar below the element a template whose parts (line buttons, page areas, thumb) each
    /// take their Style from a resource of their own ("FasterWPFVerticalScrollUp",
    /// "FasterWPFHorizontalThumb", ...), and the Set... members replace those resources.
    /// </summary>
    public static class ScrollViewerExt
    {
        private const string Xmlns = "xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'";
        private const string CornerKey = "FasterWPFScrollViewerCorner";

        /// <summary>
        /// One part of the scroll bars: its look (the XAML of its ControlTemplate) and, for the
        /// buttons, the command it sends or, once a step is given, the offset it scrolls by.
        /// </summary>
        private class ScrollPart
        {
            public double Sign;
            public RoutedCommand Command;
            public string Look;
            public double? Step;
            public int? Delay;
            public int? Interval;
        }

        /// <summary>
        /// A ScrollViewer container whose one composite is its Content; both scroll bars show when
        /// the content does not fit.
        /// </summary>
        public static ScrollViewer Initialize(this ScrollViewer source, double width, double height, ContainerType containerType, Thickness margin)
        {
            source.Width = width;
            source.Height = height;
            source.Margin = margin;
            source.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            source.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            return SettingsManager.InitializeAsContainer(source, containerType, new ContentParent());
        }

        /// <summary>
        /// As above, with the number of rows and columns of the composite's Grid.
        /// </summary>
        public static ScrollViewer Initialize(this ScrollViewer source, double width, double height, ContainerType containerType, Thickness margin, int numRows, int numColumns)
        {
            source.Initialize(width, height, containerType, margin);
            return source.SetCompositeGridSize(numRows, numColumns);
        }

        public static ScrollViewer SetBackgroundColor(this ScrollViewer chain, Brush brush)
        {
            chain.Background = brush;
            return chain;
        }

        /// <summary>
        /// The vertical ScrollBar of the ScrollViewer's template, which is applied first if need be.
        /// </summary>
        public static ScrollBar GetVerticalScrollBar(this ScrollViewer source)
        {
            if (!source.IsInitialized)
            {
                // An element made in code fetches its theme style (and so its template) when it
                // is initialized.
                source.BeginInit();
                source.EndInit();
            }
            source.ApplyTemplate();
            return (ScrollBar)source.Template.FindName("PART_VerticalScrollBar", source);
        }

        /// <summary>
        /// Makes a TextBox or RichTextBox scroll its text: width and height of the box, and the
        /// height of the scrolling area (its ScrollViewer) inside it. The vertical scroll bar shows
        /// when the text does not fit; a TextBox wraps its lines and accepts Enter.
        /// </summary>
        public static T InitializeForScrollViewerSupport<T>(this T source, double width, double height, double scrollViewerHeight) where T : FrameworkElement
        {
            source.Width = width;
            source.Height = height;
            ScrollViewer.SetVerticalScrollBarVisibility(source, ScrollBarVisibility.Auto);
            if (source is TextBoxBase)
            {
                (source as TextBoxBase).AcceptsReturn = true;
            }
            if (source is TextBox)
            {
                (source as TextBox).TextWrapping = TextWrapping.Wrap;
            }
            Style viewerStyle = new Style(typeof(ScrollViewer));
            viewerStyle.Setters.Add(new Setter(FrameworkElement.HeightProperty, scrollViewerHeight));
            source.Resources[typeof(ScrollViewer)] = viewerStyle;
            return source;
        }

        public static T SetVerticalScrollBarColor<T>(this T source, Brush brush) where T : FrameworkElement
        {
            return SetResource(source, "FasterWPFVerticalScrollBar", brush);
        }

        public static T SetHorizontalScrollBarColor<T>(this T source, Brush brush) where T : FrameworkElement
        {
            return SetResource(source, "FasterWPFHorizontalScrollBar", brush);
        }

        /// <summary>
        /// The colour of the square between the two scroll bars.
        /// </summary>
        public static T SetScrollViewerCornerRectangleColor<T>(this T source, Brush brush) where T : FrameworkElement
        {
            return SetResource(source, CornerKey, brush);
        }

        public static T SetVerticalScrollUpButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string pressedBorder, string pressedArrow, string cornerRadius, string borderBrush, Thickness borderThickness, string arrowColor, string arrowMouseOverColor, string arrowPathData) where T : FrameworkElement
        {
            return SetLook(source, "VerticalScrollUp", ButtonLook(background, mouseOverBackground, pressedBackground, pressedBorder, pressedArrow, cornerRadius, borderBrush, borderThickness, arrowColor, arrowMouseOverColor, arrowPathData));
        }

        public static T SetVerticalScrollDownButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string pressedBorder, string pressedArrow, string cornerRadius, string borderBrush, Thickness borderThickness, string arrowColor, string arrowMouseOverColor, string arrowPathData) where T : FrameworkElement
        {
            return SetLook(source, "VerticalScrollDown", ButtonLook(background, mouseOverBackground, pressedBackground, pressedBorder, pressedArrow, cornerRadius, borderBrush, borderThickness, arrowColor, arrowMouseOverColor, arrowPathData));
        }

        public static T SetHorizontalScrollLeftButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string pressedBorder, string pressedArrow, string cornerRadius, string borderBrush, Thickness borderThickness, string arrowColor, string arrowMouseOverColor, string arrowPathData) where T : FrameworkElement
        {
            return SetLook(source, "HorizontalScrollLeft", ButtonLook(background, mouseOverBackground, pressedBackground, pressedBorder, pressedArrow, cornerRadius, borderBrush, borderThickness, arrowColor, arrowMouseOverColor, arrowPathData));
        }

        public static T SetHorizontalScrollRightButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string pressedBorder, string pressedArrow, string cornerRadius, string borderBrush, Thickness borderThickness, string arrowColor, string arrowMouseOverColor, string arrowPathData) where T : FrameworkElement
        {
            return SetLook(source, "HorizontalScrollRight", ButtonLook(background, mouseOverBackground, pressedBackground, pressedBorder, pressedArrow, cornerRadius, borderBrush, borderThickness, arrowColor, arrowMouseOverColor, arrowPathData));
        }

        /// <summary>
        /// The page area between the thumb and the up button: its background, its background under
        /// the mouse and while pressed, and its border.
        /// </summary>
        public static T SetVerticalPageUpButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string borderBrush) where T : FrameworkElement
        {
            return SetLook(source, "VerticalPageUp", PageLook(background, mouseOverBackground, pressedBackground, borderBrush));
        }

        public static T SetVerticalPageDownButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string borderBrush) where T : FrameworkElement
        {
            return SetLook(source, "VerticalPageDown", PageLook(background, mouseOverBackground, pressedBackground, borderBrush));
        }

        public static T SetHorizontalPageLeftButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string borderBrush) where T : FrameworkElement
        {
            return SetLook(source, "HorizontalPageLeft", PageLook(background, mouseOverBackground, pressedBackground, borderBrush));
        }

        public static T SetHorizontalPageRightButtonColors<T>(this T source, string background, string mouseOverBackground, string pressedBackground, string borderBrush) where T : FrameworkElement
        {
            return SetLook(source, "HorizontalPageRight", PageLook(background, mouseOverBackground, pressedBackground, borderBrush));
        }

        public static T SetVerticalScrollThumbColors<T>(this T source, string background, string mouseOverBackground, string draggingBackground, string borderBrush, string borderThickness, string cornerRadius) where T : FrameworkElement
        {
            return SetLook(source, "VerticalThumb", ThumbLook(background, mouseOverBackground, draggingBackground, borderBrush, borderThickness, cornerRadius));
        }

        public static T SetHorizontalScrollThumbColors<T>(this T source, string background, string mouseOverBackground, string draggingBackground, string borderBrush, string borderThickness, string cornerRadius) where T : FrameworkElement
        {
            return SetLook(source, "HorizontalThumb", ThumbLook(background, mouseOverBackground, draggingBackground, borderBrush, borderThickness, cornerRadius));
        }

        // A step is in the units of the ScrollViewer's offset (pixels, or items where the panel
        // scrolls by item); delay and interval are the button's repeat times in milliseconds.

        public static T SetVerticalScrollUpStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "VerticalScrollUp", step, delay, interval);
        }

        public static T SetVerticalScrollDownStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "VerticalScrollDown", step, delay, interval);
        }

        public static T SetVerticalPageUpStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "VerticalPageUp", step, delay, interval);
        }

        public static T SetVerticalPageDownStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "VerticalPageDown", step, delay, interval);
        }

        public static T SetHorizontalScrollLeftStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "HorizontalScrollLeft", step, delay, interval);
        }

        public static T SetHorizontalScrollRightStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "HorizontalScrollRight", step, delay, interval);
        }

        public static T SetHorizontalPageLeftStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "HorizontalPageLeft", step, delay, interval);
        }

        public static T SetHorizontalPageRightStepDelayAndInterval<T>(this T source, double step, int delay, int interval) where T : FrameworkElement
        {
            return SetStep(source, "HorizontalPageRight", step, delay, interval);
        }

        /// <summary>
        /// Dragging the vertical thumb moves the offset in whole steps.
        /// </summary>
        public static T SetVerticalThumbStep<T>(this T source, double step) where T : FrameworkElement
        {
            return SetStep(source, "VerticalThumb", step, null, null);
        }

        public static T SetHorizontalThumbStep<T>(this T source, double step) where T : FrameworkElement
        {
            return SetStep(source, "HorizontalThumb", step, null, null);
        }

        private static string ButtonLook(string background, string mouseOverBackground, string pressedBackground, string pressedBorder, string pressedArrow, string cornerRadius, string borderBrush, Thickness borderThickness, string arrowColor, string arrowMouseOverColor, string arrowPathData)
        {
            return $@"<ControlTemplate {Xmlns} TargetType='RepeatButton'>
  <Border x:Name='Bd' Background='{background}' BorderBrush='{borderBrush}' BorderThickness='{borderThickness}' CornerRadius='{cornerRadius}'>
    <Path x:Name='Arrow' HorizontalAlignment='Center' VerticalAlignment='Center' Fill='{arrowColor}' Data='{arrowPathData}'/>
  </Border>
  <ControlTemplate.Triggers>
    <Trigger Property='IsMouseOver' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{mouseOverBackground}'/>
      <Setter TargetName='Arrow' Property='Fill' Value='{arrowMouseOverColor}'/>
    </Trigger>
    <Trigger Property='IsPressed' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{pressedBackground}'/>
      <Setter TargetName='Bd' Property='BorderBrush' Value='{pressedBorder}'/>
      <Setter TargetName='Arrow' Property='Fill' Value='{pressedArrow}'/>
    </Trigger>
  </ControlTemplate.Triggers>
</ControlTemplate>";
        }

        private static string PageLook(string background, string mouseOverBackground, string pressedBackground, string borderBrush)
        {
            return $@"<ControlTemplate {Xmlns} TargetType='RepeatButton'>
  <Border x:Name='Bd' Background='{background}' BorderBrush='{borderBrush}' BorderThickness='1'/>
  <ControlTemplate.Triggers>
    <Trigger Property='IsMouseOver' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{mouseOverBackground}'/>
    </Trigger>
    <Trigger Property='IsPressed' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{pressedBackground}'/>
    </Trigger>
  </ControlTemplate.Triggers>
</ControlTemplate>";
        }

        private static string ThumbLook(string background, string mouseOverBackground, string draggingBackground, string borderBrush, string borderThickness, string cornerRadius)
        {
            return $@"<ControlTemplate {Xmlns} TargetType='Thumb'>
  <Border x:Name='Bd' Background='{background}' BorderBrush='{borderBrush}' BorderThickness='{borderThickness}' CornerRadius='{cornerRadius}'/>
  <ControlTemplate.Triggers>
    <Trigger Property='IsMouseOver' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{mouseOverBackground}'/>
    </Trigger>
    <Trigger Property='IsDragging' Value='True'>
      <Setter TargetName='Bd' Property='Background' Value='{draggingBackground}'/>
    </Trigger>
  </ControlTemplate.Triggers>
</ControlTemplate>";
        }

        /// <summary>
        /// The ScrollBar template of one orientation: line buttons at the ends, and a Track with
        /// the two page areas and the thumb, each styled by its part's resource.
        /// </summary>
        private static ControlTemplate BarTemplate(string orientation, string lineDecrease, string pageDecrease, string pageIncrease, string lineIncrease)
        {
            bool vertical = orientation == "Vertical";
            string rc = vertical ? "Row" : "Column";
            string size = vertical ? "MaxHeight='{DynamicResource {x:Static SystemParameters.VerticalScrollBarButtonHeightKey}}'"
                                   : "MaxWidth='{DynamicResource {x:Static SystemParameters.HorizontalScrollBarButtonWidthKey}}'";
            string length = vertical ? "Height" : "Width";
            return (ControlTemplate)XamlReader.Parse($@"<ControlTemplate {Xmlns} TargetType='ScrollBar'>
  <Grid Background='{{DynamicResource FasterWPF{orientation}ScrollBar}}'>
    <Grid.{rc}Definitions>
      <{rc}Definition {size}/>
      <{rc}Definition {length}='0.00001*'/>
      <{rc}Definition {size}/>
    </Grid.{rc}Definitions>
    <RepeatButton Style='{{DynamicResource FasterWPF{lineDecrease}}}'/>
    <Track x:Name='PART_Track' Grid.{rc}='1' IsDirectionReversed='{vertical}'>
      <Track.DecreaseRepeatButton><RepeatButton Style='{{DynamicResource FasterWPF{pageDecrease}}}'/></Track.DecreaseRepeatButton>
      <Track.Thumb><Thumb Style='{{DynamicResource FasterWPF{orientation}Thumb}}'/></Track.Thumb>
      <Track.IncreaseRepeatButton><RepeatButton Style='{{DynamicResource FasterWPF{pageIncrease}}}'/></Track.IncreaseRepeatButton>
    </Track>
    <RepeatButton Grid.{rc}='2' Style='{{DynamicResource FasterWPF{lineIncrease}}}'/>
  </Grid>
</ControlTemplate>");
        }

        /// <summary>
        /// The parts of the element's scroll bars; the first call puts the ScrollBar Style and the
        /// default looks in the element's Resources.
        /// </summary>
        private static Dictionary<string, ScrollPart> Parts(FrameworkElement source)
        {
            return SettingsManager.GetOrCreateSetting(source, "ScrollBarParts", () =>
            {
                Style barStyle = new Style(typeof(ScrollBar));
                barStyle.Setters.Add(new Setter(Control.TemplateProperty, BarTemplate("Vertical", "VerticalScrollUp", "VerticalPageUp", "VerticalPageDown", "VerticalScrollDown")));
                barStyle.Setters.Add(new EventSetter(FrameworkElement.LoadedEvent, new RoutedEventHandler(ScrollBarLoaded)));
                barStyle.Triggers.Add(Helpers.NewTrigger(ScrollBar.OrientationProperty, Orientation.Horizontal,
                    new Setter(Control.TemplateProperty, BarTemplate("Horizontal", "HorizontalScrollLeft", "HorizontalPageLeft", "HorizontalPageRight", "HorizontalScrollRight"))));
                source.Resources[typeof(ScrollBar)] = barStyle;
                source.Resources["FasterWPFVerticalScrollBar"] = Brushes.WhiteSmoke;
                source.Resources["FasterWPFHorizontalScrollBar"] = Brushes.WhiteSmoke;
                source.Resources[CornerKey] = SystemColors.ControlBrush;

                Func<double, RoutedCommand, string, ScrollPart> line = (sign, command, arrow) => new ScrollPart() { Sign = sign, Command = command,
                    Look = ButtonLook("WhiteSmoke", "Silver", "Gray", "Gray", "White", "0", "Gray", new Thickness(1), "Black", "Black", arrow) };
                Func<double, RoutedCommand, ScrollPart> page = (sign, command) => new ScrollPart() { Sign = sign, Command = command,
                    Look = PageLook("#DDDDDD", "#DDDDDD", "Gray", "#DDDDDD") };
                Func<ScrollPart> thumb = () => new ScrollPart() { Look = ThumbLook("Gray", "DimGray", "DimGray", "Gray", "1", "1") };
                Dictionary<string, ScrollPart> parts = new Dictionary<string, ScrollPart>()
                {
                    { "VerticalScrollUp", line(-1, ScrollBar.LineUpCommand, "M 0 4 L 7 4 L 3.5 0 Z") },
                    { "VerticalScrollDown", line(1, ScrollBar.LineDownCommand, "M 0 0 L 3.5 4 L 7 0 Z") },
                    { "HorizontalScrollLeft", line(-1, ScrollBar.LineLeftCommand, "M 4 0 L 4 8 L 0 4 Z") },
                    { "HorizontalScrollRight", line(1, ScrollBar.LineRightCommand, "M 0 0 L 4 4 L 0 8 Z") },
                    { "VerticalPageUp", page(-1, ScrollBar.PageUpCommand) },
                    { "VerticalPageDown", page(1, ScrollBar.PageDownCommand) },
                    { "HorizontalPageLeft", page(-1, ScrollBar.PageLeftCommand) },
                    { "HorizontalPageRight", page(1, ScrollBar.PageRightCommand) },
                    { "VerticalThumb", thumb() },
                    { "HorizontalThumb", thumb() }
                };
                foreach (KeyValuePair<string, ScrollPart> part in parts)
                {
                    PutStyle(source, part.Key, part.Value);
                }
                return parts;
            });
        }

        /// <summary>
        /// Puts the Style of a part in the element's Resources: its look, and for a button either
        /// its usual command or, once a step is given, a click that scrolls by the step, with the
        /// repeat delay and interval given.
        /// </summary>
        private static void PutStyle(FrameworkElement source, string name, ScrollPart part)
        {
            ControlTemplate template = (ControlTemplate)XamlReader.Parse(part.Look);
            Style style = new Style(template.TargetType);
            style.Setters.Add(new Setter(Control.TemplateProperty, template));
            style.Setters.Add(new Setter(UIElement.FocusableProperty, false));
            style.Setters.Add(new Setter(Control.IsTabStopProperty, false));
            if (part.Delay.HasValue)
            {
                style.Setters.Add(new Setter(RepeatButton.DelayProperty, part.Delay.Value));
            }
            if (part.Interval.HasValue)
            {
                style.Setters.Add(new Setter(RepeatButton.IntervalProperty, part.Interval.Value));
            }
            if (part.Step.HasValue)
            {
                double step = part.Step.Value;
                if (part.Command == null)
                {
                    style.Setters.Add(new EventSetter(Thumb.DragDeltaEvent, new DragDeltaEventHandler((sender, e) => DragInSteps((Thumb)sender, e, step))));
                }
                else
                {
                    double delta = part.Sign * step;
                    style.Setters.Add(new EventSetter(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
                    {
                        ScrollBar bar = (ScrollBar)((FrameworkElement)sender).TemplatedParent;
                        MoveTo(bar, bar.Value + delta);
                    })));
                }
            }
            else if (part.Command != null)
            {
                style.Setters.Add(new Setter(ButtonBase.CommandProperty, part.Command));
            }
            source.Resources["FasterWPF" + name] = style;
        }

        private static T SetResource<T>(T source, string key, object value) where T : FrameworkElement
        {
            Parts(source);
            source.Resources[key] = value;
            return source;
        }

        private static T SetLook<T>(T source, string name, string look) where T : FrameworkElement
        {
            ScrollPart part = Parts(source)[name];
            part.Look = look;
            PutStyle(source, name, part);
            return source;
        }

        private static T SetStep<T>(T source, string name, double step, int? delay, int? interval) where T : FrameworkElement
        {
            ScrollPart part = Parts(source)[name];
            part.Step = step;
            part.Delay = delay;
            part.Interval = interval;
            PutStyle(source, name, part);
            return source;
        }

        /// <summary>
        /// Moves the thumb to the dragged offset rounded to a whole number of steps.
        /// </summary>
        private static void DragInSteps(Thumb thumb, DragDeltaEventArgs e, double step)
        {
            ScrollBar bar = (ScrollBar)thumb.TemplatedParent;
            double value = bar.Value + bar.Track.ValueFromDistance(e.HorizontalChange, e.VerticalChange);
            MoveTo(bar, Math.Round(value / step) * step);
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls the bar's ScrollViewer (or a ScrollBar of its own) to the value.
        /// </summary>
        private static void MoveTo(ScrollBar bar, double value)
        {
            value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            ScrollViewer viewer = bar.TemplatedParent as ScrollViewer;
            if (viewer == null)
            {
                bar.Value = value;
            }
            else if (bar.Orientation == Orientation.Vertical)
            {
                viewer.ScrollToVerticalOffset(value);
            }
            else
            {
                viewer.ScrollToHorizontalOffset(value);
            }
        }

        /// <summary>
        /// Once a ScrollViewer's scroll bar is shown, its corner square takes the corner colour.
        /// </summary>
        private static void ScrollBarLoaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer viewer = ((ScrollBar)sender).TemplatedParent as ScrollViewer;
            Rectangle corner = viewer == null ? null : viewer.Template.FindName("Corner", viewer) as Rectangle;
            if (corner != null)
            {
                corner.SetResourceReference(Shape.FillProperty, CornerKey);
            }
        }

    }
}
