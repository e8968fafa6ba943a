/*
 * Shows a Windows Forms bar chart of four travel costs inside a WPF tab. The constructor sets up
 * the tab's grid layout and label styling. LoadUserControl needs UserControlGuid set first,
 * because that value keys the composite it builds: the chart goes into a WindowsFormsHost, which
 * is added under a label. DisposeWinFormHost releases that host afterwards. BarChart paints itself
 * from the list it was given, recomputing every size on each paint.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using FasterWPF;
using FasterWPFDemo.UserControls;
using Drawing = System.Drawing;
using Forms = System.Windows.Forms;

namespace FasterWPFDemo
{
    /// <summary>
    /// Tab 5, "Chart": a Windows Forms bar chart of travel costs in a WindowsFormsHost, which the
    /// tab's close handler disposes through DisposeWinFormHost.
    /// </summary>
    public class TabItem05 : UserControl, IUserControlGuid
    {
        private string _userCtlGuid = null;
        public string UserControlGuid { get { return _userCtlGuid; } set { _userCtlGuid = value; } }

        /// <summary>
        /// Set only in LoadUserControl, so DisposeWinFormHost must not be called before
        /// LoadUserControl has run.
        /// </summary>
        private WindowsFormsHost _winFormHost = null;

        public TabItem05()
        {
            UserControlExt.Initialize(this, ContainerType.Grid);
            this.BeginSettings().SetSelectorClass(0, 0, "tabLabel").SetItemBorderColorAndThickness(Brushes.Gray, new Thickness(3)).EndSettings();
        }

        public void LoadUserControl()
        {
            var travels = new List<Travel>
            {
                new Travel { Attraction = "Lake Michigan", Currency = 420.50m },
                new Travel { Attraction = "Arboretum", Currency = 35.00m },
                new Travel { Attraction = "Grand Cayman", Currency = 1899.99m },
                new Travel { Attraction = "Puerto Rico", Currency = 1250.00m }
            };
            // The host gets a fixed size of 600 by 400, so the chart's width and height, and with
            // them its bar sizes, follow from that.
            _winFormHost = new WindowsFormsHost { Width = 600, Height = 400, Child = new BarChart(travels) };

            this.BeginComposite(_userCtlGuid)
                .AddLabel(0, 0, "Tab Item 5 -  Chart Example", Brushes.Green)
                .AddExisting(0, 1, _winFormHost)
                .EndComposite<UserControl, UserControlArgs>(null);
        }

        /// <summary>
        /// Disposes the host and the chart it holds.
        /// </summary>
        public void DisposeWinFormHost()
        {
            _winFormHost.Dispose();
        }

        /// <summary>
        /// One bar per travel item, its height in proportion to the item's Currency, the amount
        /// above the bar and the attraction below it.
        /// </summary>
        private class BarChart : Forms.Control
        {
            private List<Travel> _travels;

            public BarChart(List<Travel> travels)
            {
                _travels = travels;
                // DoubleBuffered avoids flicker while painting, and ResizeRedraw repaints the
                // whole control on resize, since every bar's size depends on the client size.
                BackColor = Drawing.Color.White;
                DoubleBuffered = true;
                ResizeRedraw = true;
            }

            protected override void OnPaint(Forms.PaintEventArgs e)
            {
                base.OnPaint(e);
                // The highest Currency sets the scale, so the tallest bar reaches the top of the
                // drawing area. A null Currency counts as 0.
                decimal highest = _travels.Max(t => t.Currency ?? 0m);
                // Each item gets an equal slot, and integer division drops the remainder: a
                // 600-pixel width with 4 items gives 150 per slot.
                int slot = ClientSize.Width / _travels.Count;
                // Two font heights are left below the baseline for the attraction names.
                int baseLine = ClientSize.Height - 2 * Font.Height;
                for (int i = 0; i < _travels.Count; i++)
                {
                    decimal amount = _travels[i].Currency ?? 0m;
                    // One font height is held back above the tallest bar for its amount label.
                    // With a 400-pixel client height and a Font.Height of 13, baseLine is 374 and
                    // 361 pixels are available. Arboretum then gets 361 * 35 / 1899.99 ≈ 6.65,
                    // which the cast truncates to 6.
                    int barHeight = (int)((baseLine - Font.Height) * amount / highest);
                    // A 5-pixel inset on the left, plus the width of slot - 10, leaves a 10-pixel
                    // gap between neighbouring bars.
                    int left = i * slot + 5;
                    e.Graphics.FillRectangle(Drawing.Brushes.SeaGreen, left, baseLine - barHeight, slot - 10, barHeight);
                    // C0 writes the amount as currency with no decimals in the current culture, so
                    // 420.50 rounds to a whole unit.
                    e.Graphics.DrawString(amount.ToString("C0"), Font, Drawing.Brushes.Black, left, baseLine - barHeight - Font.Height);
                    e.Graphics.DrawString(_travels[i].Attraction, Font, Drawing.Brushes.Black, left, baseLine + 2);
                }
            }
        }
    }
}
