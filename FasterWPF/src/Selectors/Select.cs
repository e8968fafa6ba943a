using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FasterWPF.Selectors
{
    /// <summary>
    /// Selects elements below or above a starting element: by type, by composite key, by Name and
    /// by selector class, a list of class names kept on each element. Searches downwards walk the
    /// logical tree and, where a flag asks for it or nothing else is said, the visual tree too;
    /// upward walks follow the logical parent unless useVisualTree is set.
    /// </summary>
    public static class Select
    {
        private static readonly DependencyProperty SelectorClassProperty =
            DependencyProperty.RegisterAttached("SelectorClass", typeof(string[]), typeof(Select), new PropertyMetadata(new string[0]));

        /// <summary>
        /// Adds selector class names to the element.
        /// </summary>
        public static T SetSelectorClass<T>(this T element, params string[] classNames) where T : FrameworkElement
        {
            element.SetValue(SelectorClassProperty, ((string[])element.GetValue(SelectorClassProperty)).Union(classNames).ToArray());
            return element;
        }

        /// <summary>
        /// Adds selector class names to a container (a parent of composites) itself.
        /// </summary>
        public static T SetSelectorClassOnParent<T>(this T element, params string[] classNames) where T : FrameworkElement
        {
            return element.SetSelectorClass(classNames);
        }

        public static bool HasSelectorClass(this FrameworkElement element, string className)
        {
            return ((string[])element.GetValue(SelectorClassProperty)).Contains(className);
        }

        /// <summary>
        /// Every element below source, each once, top down.
        /// </summary>
        internal static List<FrameworkElement> Descendants(FrameworkElement source, bool useVisualTree)
        {
            List<FrameworkElement> found = new List<FrameworkElement>();
            HashSet<DependencyObject> seen = new HashSet<DependencyObject>() { source };
            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(source);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                List<DependencyObject> children = LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>().ToList();
                if (useVisualTree && (current is Visual || current is System.Windows.Media.Media3D.Visual3D))
                {
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        children.Add(VisualTreeHelper.GetChild(current, i));
                    }
                }
                foreach (DependencyObject child in children)
                {
                    if (seen.Add(child))
                    {
                        if (child is FrameworkElement)
                        {
                            found.Add((FrameworkElement)child);
                        }
                        queue.Enqueue(child);
                    }
                }
            }
            return found;
        }

        public static List<K> SelectFrameworkElementsByType<K>(this FrameworkElement source) where K : FrameworkElement
        {
            return Descendants(source, true).OfType<K>().ToList();
        }

        /// <summary>
        /// The item Border of the composite key anywhere below source, or null.
        /// </summary>
        public static Border SelectCompositeByKey(this FrameworkElement source, string key)
        {
            return Descendants(source, true).OfType<Border>().FirstOrDefault(b => b.GetKey() == key);
        }

        public static bool TrySelectCompositeByKey(this FrameworkElement source, string key, ref Border composite)
        {
            Border found = source.SelectCompositeByKey(key);
            if (found != null)
            {
                composite = found;
            }
            return found != null;
        }

        /// <summary>
        /// Runs the action on every element below source that has the selector class.
        /// </summary>
        public static void ActOnAllFrameworkElementsByClass(this FrameworkElement source, string className, bool useVisualTree, Func<FrameworkElement, object> action)
        {
            foreach (FrameworkElement fe in Descendants(source, useVisualTree).Where(fe => fe.HasSelectorClass(className)))
            {
                action(fe);
            }
        }

        public static void ActOnAllFrameworkElementsByClass(this FrameworkElement source, string className, bool useVisualTree, Action<FrameworkElement> action)
        {
            source.ActOnAllFrameworkElementsByClass(className, useVisualTree, fe => { action(fe); return null; });
        }

        /// <summary>
        /// start and its FrameworkElement ancestors, at most maxLevels above it.
        /// </summary>
        private static IEnumerable<FrameworkElement> Ancestors(bool useVisualTree, int maxLevels, FrameworkElement start)
        {
            DependencyObject current = start;
            for (int level = 0; current != null && level <= maxLevels; level++)
            {
                if (current is FrameworkElement)
                {
                    yield return (FrameworkElement)current;
                }
                current = useVisualTree && current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }
        }

        /// <summary>
        /// The topmost element reached walking up from start.
        /// </summary>
        public static FrameworkElement RecurseUpParentFrameworkElements(bool useVisualTree, int maxLevels, FrameworkElement start)
        {
            return Ancestors(useVisualTree, maxLevels, start).Last();
        }

        public static FrameworkElement RecurseUpParentFrameworkElementsUntilType(bool useVisualTree, int maxLevels, FrameworkElement start, string typeName)
        {
            return Ancestors(useVisualTree, maxLevels, start).FirstOrDefault(fe => fe.GetType().Name == typeName);
        }

        public static FrameworkElement RecurseUpParentFrameworkElementsUntilName(bool useVisualTree, int maxLevels, FrameworkElement start, string name)
        {
            return Ancestors(useVisualTree, maxLevels, start).FirstOrDefault(fe => fe.Name == name);
        }

        public static FrameworkElement RecurseUpParentFrameworkElementsUntilClass(bool useVisualTree, int maxLevels, FrameworkElement start, string className)
        {
            return Ancestors(useVisualTree, maxLevels, start).FirstOrDefault(fe => fe.HasSelectorClass(className));
        }
    }
}
