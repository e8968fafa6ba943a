using System.Windows.Controls;

namespace FasterWPF
{
    /// <summary>
    /// Places an item Border in a Grid container at a row and a column.
    /// </summary>
    public class GridArgs
    {
        public int Row { get; set; }
        public int Column { get; set; }

        public GridArgs(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }
    }

    /// <summary>
    /// When passed, it sets the orientation of the StackPanel container on every add.
    /// </summary>
    public class StackPanelArgs
    {
        public Orientation Orientation { get; set; }

        public StackPanelArgs(Orientation orientation)
        {
            this.Orientation = orientation;
        }
    }

    /// <summary>
    /// Docks an item Border in a DockPanel container.
    /// </summary>
    public class DockArgs
    {
        public Dock Dock { get; set; }

        public DockArgs(Dock dock)
        {
            this.Dock = dock;
        }
    }

    /// <summary>
    /// Places an item Border in a ComboBox container's item at a row and a column.
    /// </summary>
    public class ComboBoxArgs
    {
        public int Row { get; set; }
        public int Column { get; set; }

        public ComboBoxArgs(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }
    }

    // The containers below take no placement: each is passed as null or built empty.
    public class ListBoxArgs { }
    public class GroupBoxArgs { }
    public class ScrollViewerArgs { }
    public class UserControlArgs { }
    public class ButtonArgs { }
    public class TabItemArgs { }
    public class TabControlArgs { }
    public class AdornerDecoratorArgs { }
    public class WindowArgs { }
}
