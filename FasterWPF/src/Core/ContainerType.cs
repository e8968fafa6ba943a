namespace FasterWPF
{
    /// <summary>
    /// Names the inner layout of every composite built on a container: what the ContentControl
    /// inside each item Border holds. Grid, Dynamic, None and Thriple give a Grid (fixed by the
    /// composite grid settings when given, else growing a row or column for each new cell);
    /// ContentControlPanel gives a ContentControlPanel, a Grid of its own type; the panel types
    /// give a StackPanel (a Grid once SetCompositeGridDimensions sizes the composites' rows and
    /// columns), DockPanel or Canvas; GroupBoxPanel gives a GroupBox holding a Grid.
    /// </summary>
    public enum ContainerType
    {
        None,
        Grid,
        Dynamic,
        HorizontalPanel,
        VerticalPanel,
        StackPanel,
        DockPanel,
        Canvas,
        GroupBoxPanel,
        ContentControlPanel,
        Thriple
    }
}
