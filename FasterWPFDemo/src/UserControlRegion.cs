using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;
using FasterWPF.Selectors;

namespace FasterWPFDemo
{
    /// <summary>
    /// The Border that hosts a tab's swappable user control as its one composite, keyed by the
    /// tab's UserControlRegionGuids entry.
    /// </summary>
    public class UserControlRegion : Border
    {
        public UserControlRegion(Brush background)
        {
            this.Initialize(ContainerType.Grid, Brushes.Transparent, new Thickness(0), background);
        }

        public void AddUserControl(UserControl userControl, string regionKey)
        {
            this.BeginComposite(regionKey).AddExisting(0, 0, userControl).EndComposite<Border, BorderArgs>(null);
        }

        /// <summary>
        /// Finds the composite key anywhere in the region, such as the one a user control keeps
        /// under its own UserControlGuid.
        /// </summary>
        public bool TrySelectCompositeByKey(string key, out Border composite)
        {
            composite = this.SelectCompositeByKey(key);
            return composite != null;
        }
    }
}
