using System;
using System.Windows;

namespace FasterWPFDemo
{
    /// <summary>
    /// Starts the demo: the Application comes first, because CPSWindow's constructor fills
    /// Application.Current.Properties, and then runs CPSWindow as the main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new CPSWindow());
        }
    }
}
