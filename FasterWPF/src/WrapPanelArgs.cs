/*
 * Argument object for adding to a WrapPanel; WrapPanelParent.Add copies its Orientation onto the
 * whole panel, not only onto the added item.
 */
using System.Windows.Controls;

namespace FasterWPF
{
    public class WrapPanelArgs
    {
        private Orientation _orientation;
        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
            }
        }

        public WrapPanelArgs(Orientation orientation)
        {
            this.Orientation = orientation;
        }
    }
}
