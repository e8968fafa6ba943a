namespace WPFContrib
{
    using FasterWPF;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// A titled DataGrid with a bar of page buttons under it. The caller fills the grid's rows with
    /// the first page; a page button hands the grid and the page's record span to the caller's
    /// handlers, which rewrite those rows in place.
    /// </summary>
    public class PagingSample
    {
        private double _paddingRight;
        private double _paddingLeft;

        public PagingSample(double paddingRight, double paddingLeft, string pagingTitle)
        {
            _paddingRight = paddingRight;
            _paddingLeft = paddingLeft;
            TitleLabel = new Label { Content = pagingTitle, Height = 30, FontSize = 14, FontWeight = FontWeights.Bold };
        }

        public Label TitleLabel { get; private set; }

        public DataGrid MainDataGrid { get; private set; } = new DataGrid();

        public List<string> ColumnHeaderList { get; private set; } = new List<string> { "ID / File No. / Series Name", "Address / City State Zip" };

        public int DivideTotalRecordsAlwaysRoundingUp(long totalRecords, int recordsPerPage)
        {
            return (int)((totalRecords + recordsPerPage - 1) / recordsPerPage);
        }

        /// <summary>
        /// One button for each page, 1 to pagingSizer. Page p hands the grid, fromNum
        /// (p - 1) * recordCountPerPage and toNum p * recordCountPerPage to actionDataRecycled when
        /// it is the last page, which may be short and so leave rows to blank, and to
        /// actionDataUnloaded on any other page, which fills every row.
        /// </summary>
        public StackPanel BuildPagingControl(double width, double height, int pagingSizer, int recordCountPerPage, Action<DataGrid, int, int> actionDataRecycled, Action<DataGrid, int, int> actionDataUnloaded)
        {
            StackPanel bar = new StackPanel { Width = width, Height = height, Orientation = Orientation.Horizontal, Margin = new Thickness(_paddingLeft, 5, _paddingRight, 0) };
            for (int page = 1; page <= pagingSizer; page++)
            {
                int fromNum = (page - 1) * recordCountPerPage;
                int toNum = page * recordCountPerPage;
                Action<DataGrid, int, int> pageAction = page == pagingSizer ? actionDataRecycled : actionDataUnloaded;
                bar.Children.Add(FlatDesignStyle.NewFlatButton(height, height - 4, page.ToString(), VerticalAlignment.Center, HorizontalAlignment.Center, Brushes.Gray, new Thickness(1),
                    Brushes.White, new CornerRadius(2), new Thickness(0), new Thickness(2), Brushes.LightGray, (o, e) => pageAction(MainDataGrid, fromNum, toNum)));
            }

            return bar;
        }

        /// <summary>
        /// The title, the grid and the paging bar stacked in a panel of the given size. The grid
        /// takes the height the title and the bar leave, less 20 for the title's bottom margin and
        /// the bar's top one, and is indented by the paddings.
        /// </summary>
        public StackPanel BuildDataGridInStackPanel(double width, double height, StackPanel pagingControl)
        {
            MainDataGrid.Initialize(width - _paddingLeft - _paddingRight, height - TitleLabel.Height - pagingControl.Height - 20, ContainerType.VerticalPanel, Brushes.White, Brushes.Gray, Brushes.LightGray, new Thickness(1));
            MainDataGrid.Margin = new Thickness(_paddingLeft, 0, _paddingRight, 0);
            StackPanel panel = new StackPanel { Width = width, Height = height, Orientation = Orientation.Vertical };
            panel.Children.Add(TitleLabel);
            panel.Children.Add(MainDataGrid);
            panel.Children.Add(pagingControl);
            return panel;
        }
    }
}
