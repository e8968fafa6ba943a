using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FasterWPF;
using FasterWPF.Selectors;

namespace FasterWPFDemo
{
    /// <summary>
    /// A self-test of the selector engine on the finished window: it selects by selector class,
    /// by name and by type, downwards from the window and upwards from the main grid, and writes
    /// each result to the debug output.
    /// </summary>
    public static class TestSelectorsEngineService
    {
        public static void Run(Window window)
        {
            var byClass = new List<FrameworkElement>();
            window.ActOnAllFrameworkElementsByClass("testThisSelector", false, fe => byClass.Add(fe));
            Report("class", byClass.Count == 1 && byClass[0] is AdornerDecorator);

            FrameworkElement byName = window.SelectFrameworkElementsByType<FrameworkElement>().FirstOrDefault(fe => fe.Name == "mainGrid");
            Report("name", byName is Grid);

            List<TabControl> tabControls = window.SelectFrameworkElementsByType<TabControl>();
            List<CustomTabItem> tabs = window.SelectFrameworkElementsByType<CustomTabItem>();
            Report("type", tabControls.Count > 0 && tabControls[0].Items.OfType<CustomTabItem>().All(tab => tabs.Contains(tab)));

            if (byName != null)
            {
                Report("class, upwards", Select.RecurseUpParentFrameworkElementsUntilClass(false, 100, byName, "testThisSelector") == byClass.FirstOrDefault());
                Report("name, upwards", Select.RecurseUpParentFrameworkElementsUntilName(false, 100, byName, "mainGrid") == byName);
                Report("type, upwards", Select.RecurseUpParentFrameworkElementsUntilType(false, 100, byName, window.GetType().Name) == window);
            }
        }

        private static void Report(string selector, bool passed)
        {
            Debug.WriteLine("Selector engine by " + selector + (passed ? ": passed" : ": FAILED"));
        }
    }
}
