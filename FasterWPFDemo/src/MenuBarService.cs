using System;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;

namespace FasterWPFDemo
{
    /// <summary>
    /// The window's menu bar: the Menu in the main grid's 23-pixel first row, and its items with
    /// their drop-downs on the canvas.
    /// </summary>
    public static class MenuBarService
    {
        public static Menu CreateMenuBar()
        {
            return Factory.BeginMenuSettings(double.NaN, 23, ContainerType.None, Brushes.WhiteSmoke).EndMenuSettings();
        }

        public static void CreateMenuBarItems(Menu mnu, Canvas cnvs, String cnvsguid1, String cnvsguid2, String cnvsguid3)
        {
            MenuBuilder.BuildMenu(mnu, cnvs, cnvsguid1, cnvsguid2, cnvsguid3);
        }
    }
}
