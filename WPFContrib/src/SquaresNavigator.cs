namespace WPFContrib
{
    using FasterWPF;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// A canvas of square tiles, one for each block of 198 SECDATA records in table order (the list
    /// box shows one block). Each tile hands its block's offset, the block size and the name of the
    /// block's first record to the click and hover actions.
    /// </summary>
    public class SquaresNavigator
    {
        private const int BlockSize = 198;
        private const double Side = 40;
        private const double Gap = 5;
        private const double Width = 610;

        // The caption label is stacked just under this canvas's composite, whose Canvas container
        // takes no height, so the label (35 high within a 1 px border) covers the first 39 px: the
        // tiles start below it.
        private const double Top = 40;

        public FrameworkElement AddSquares(SQLParms sqlParms, Brush squareBrush, Brush hoverBrush, Action<object, MouseButtonEventArgs, string, string, string> onClick, Action<object, DependencyPropertyChangedEventArgs, string, string, string> onMouseState)
        {
            int tiles = (int)((DataAccess.Count(sqlParms) + BlockSize - 1) / BlockSize);
            // IDs run from 1 in table order, so the block at offset n starts with ID n + 1, and the
            // names come back in ID order, one for each tile.
            List<string> names = new List<string>();
            DataAccess.LoadSubsetOfNames(sqlParms, string.Join(",", Enumerable.Range(0, tiles).Select(i => i * BlockSize + 1)), dr => names.Add(dr[0].ToString()));

            Canvas canvas = new Canvas();
            int perRow = (int)((Width + Gap) / (Side + Gap));
            for (int i = 0; i < tiles; i++)
            {
                string offset = (i * BlockSize).ToString();
                string increment = BlockSize.ToString();
                string name = names[i];
                // The number takes no mouse input, so over it the tile is still directly under the
                // mouse, as the hover action requires.
                Border tile = new Border
                {
                    Width = Side,
                    Height = Side,
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(1),
                    Cursor = Cursors.Hand,
                    Child = new TextBlock { Text = (i + 1).ToString(), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, IsHitTestVisible = false }
                };
                tile.ChangeBackgroundColor(squareBrush);
                tile.SetMouseOverColorOnBorder(hoverBrush);
                tile.MouseLeftButtonDown += (s, e) => onClick(s, e, offset, increment, name);
                tile.IsMouseDirectlyOverChanged += (s, e) => onMouseState(s, e, offset, increment, name);
                Canvas.SetLeft(tile, (i % perRow) * (Side + Gap));
                Canvas.SetTop(tile, Top + (i / perRow) * (Side + Gap));
                canvas.Children.Add(tile);
            }

            return canvas;
        }
    }
}
