/*
 * Carries the band and the position within that band that ToolBarTrayParent.Add assigns to a
 * toolbar.
 */
namespace FasterWPF
{
    public class ToolBarTrayArgs
    {
        public int Band { get; set; }
        public int BandIndex { get; set; }

        public ToolBarTrayArgs(int band, int indexWithinABand)
        {
            this.Band = band;
            this.BandIndex = indexWithinABand;
        }
    }
}
