// Stand-in for Thriple's ContentControl3D (namespace Thriple.Controls), which is not served here.
// The real control shows Content and BackContent on the two faces of a 3-D panel and turns the
// panel over with an animation. This one has no 3-D rendering: it shows one side at a time, and
// Rotate swaps the side shown at once. It holds only what FasterWPFDemo's TabItem10 calls.
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Thriple.Controls
{
    public class ContentControl3D : ContentControl
    {
        public static readonly DependencyProperty BackContentProperty = DependencyProperty.Register("BackContent", typeof(object), typeof(ContentControl3D),
            new PropertyMetadata(null, (d, e) =>
            {
                ((ContentControl3D)d).RemoveLogicalChild(e.OldValue);
                ((ContentControl3D)d).AddLogicalChild(e.NewValue);
            }));

        private static readonly DependencyPropertyKey IsFrontInViewPropertyKey =
            DependencyProperty.RegisterReadOnly("IsFrontInView", typeof(bool), typeof(ContentControl3D), new PropertyMetadata(true));

        public static readonly DependencyProperty IsFrontInViewProperty = IsFrontInViewPropertyKey.DependencyProperty;

        /// <summary>
        /// One presenter shows Content, or BackContent while the back is in view.
        /// </summary>
        public ContentControl3D()
        {
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter), "presenter");
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Content") { RelativeSource = RelativeSource.TemplatedParent });
            var backInView = new Trigger() { Property = IsFrontInViewProperty, Value = false };
            backInView.Setters.Add(new Setter(ContentPresenter.ContentProperty, new Binding("BackContent") { RelativeSource = RelativeSource.TemplatedParent }, "presenter"));
            var template = new ControlTemplate(typeof(ContentControl3D)) { VisualTree = presenter };
            template.Triggers.Add(backInView);
            Template = template;
        }

        public object BackContent
        {
            get { return GetValue(BackContentProperty); }
            set { SetValue(BackContentProperty, value); }
        }

        public bool IsFrontInView
        {
            get { return (bool)GetValue(IsFrontInViewProperty); }
        }

        /// <summary>
        /// Both sides are logical children, so either is found from the control while hidden.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return new[] { Content, BackContent }.Where(side => side != null).GetEnumerator(); }
        }

        /// <summary>
        /// Turns the control over: the side not in view is shown.
        /// </summary>
        public void Rotate()
        {
            SetValue(IsFrontInViewPropertyKey, !IsFrontInView);
        }
    }
}
