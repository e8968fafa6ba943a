using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FasterWPF
{
    /// <summary>
    /// Animations of elements, and transitions that swap one composite for another placed at the
    /// same spot: the old one leaves, then the new one (already added, and hidden here until its
    /// turn) comes in, and onCompleted runs, typically to remove the old one. Durations are in
    /// seconds.
    /// </summary>
    public static class AnimationExt
    {
        /// <summary>
        /// ScaleUp: both composites grow, the old one from its size to double, the new one from
        /// nothing to its size. ScaleDown: both shrink, the old one to nothing, the new one from
        /// double to its size. Either way the old one fades out and the new one fades in.
        /// </summary>
        public enum ScaleType { ScaleUp, ScaleDown }

        /// <summary>
        /// The old composite scales out over duration seconds, then the new one scales in over as
        /// many. Meanwhile the container (inside the old composite) takes on color over
        /// colorDuration seconds, so the leaving card is seen in that colour.
        /// </summary>
        public static void ScaleOutScaleIn(Border oldComposite, Border newComposite, ScaleType scaleType, double duration, Action onCompleted, FrameworkElement container, Color color, double colorDuration)
        {
            bool up = scaleType == ScaleType.ScaleUp;
            ScaleTransform oldScale = SetScale(oldComposite, 1);
            ScaleTransform newScale = SetScale(newComposite, up ? 0 : 2);

            SolidColorBrush tint = new SolidColorBrush(Color.FromArgb(0, color.R, color.G, color.B));
            container.SetValue(Panel.BackgroundProperty, tint);
            tint.BeginAnimation(SolidColorBrush.ColorProperty, new ColorAnimation(color, new Duration(TimeSpan.FromSeconds(colorDuration))));

            AnimateScale(oldScale, up ? 2 : 0, duration, TimeSpan.Zero);
            AnimateScale(newScale, 1, duration, TimeSpan.FromSeconds(duration));
            FadeOutFadeIn(oldComposite, newComposite, duration, () =>
            {
                newComposite.RenderTransform = Transform.Identity;
                onCompleted();
            });
        }

        private static ScaleTransform SetScale(Border composite, double scale)
        {
            ScaleTransform transform = new ScaleTransform(scale, scale);
            composite.RenderTransformOrigin = new Point(0.5, 0.5);
            composite.RenderTransform = transform;
            return transform;
        }

        private static void AnimateScale(ScaleTransform transform, double to, double seconds, TimeSpan beginTime)
        {
            DoubleAnimation animation = new DoubleAnimation(to, new Duration(TimeSpan.FromSeconds(seconds))) { BeginTime = beginTime };
            transform.BeginAnimation(ScaleTransform.ScaleXProperty, animation);
            transform.BeginAnimation(ScaleTransform.ScaleYProperty, animation);
        }

        /// <summary>
        /// The old composite fades out over duration seconds, then the new one fades in over as
        /// many; the new one is left fully opaque with no animation on it.
        /// </summary>
        public static void FadeOutFadeIn(Border oldComposite, Border newComposite, double duration, Action onCompleted)
        {
            Duration phase = new Duration(TimeSpan.FromSeconds(duration));
            newComposite.Opacity = 0;
            oldComposite.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, phase));
            DoubleAnimation fadeIn = new DoubleAnimation(0, 1, phase) { BeginTime = TimeSpan.FromSeconds(duration) };
            fadeIn.Completed += (sender, e) =>
            {
                newComposite.BeginAnimation(UIElement.OpacityProperty, null);
                newComposite.Opacity = 1;
                onCompleted();
            };
            newComposite.BeginAnimation(UIElement.OpacityProperty, fadeIn);
        }

        /// <summary>
        /// Runs the action on the element's UI thread after the given number of seconds.
        /// </summary>
        public static void WaitForXSeconds(FrameworkElement element, int seconds, Action action)
        {
            element.Dispatcher.WaitFor(TimeSpan.FromSeconds(seconds), action);
        }

        /// <summary>
        /// Animates a double property between the two values given; the end value is held afterwards.
        /// </summary>
        public static T DoubleAnimate<T>(this T element, DependencyProperty property, double from, double to, TimeSpan duration, bool autoReverse, bool repeatForever) where T : FrameworkElement
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, new Duration(duration)) { AutoReverse = autoReverse };
            if (repeatForever)
            {
                animation.RepeatBehavior = RepeatBehavior.Forever;
            }
            element.BeginAnimation(property, animation);
            return element;
        }
    }
}
