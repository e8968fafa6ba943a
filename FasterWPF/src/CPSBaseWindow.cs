using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;

namespace FasterWPF
{
    /// <summary>
    /// The frame of a code-only main window: the window's one composite is a Canvas (the host of
    /// dialogs and drop-downs), and on the Canvas an AdornerDecorator holds the main parent. A
    /// derived window builds between StartInitializeComponent and EndInitializeComponent; from
    /// then on every size change, and the first render, call ResizeCorrectly, which is also
    /// published as Application.Current.Properties["ResizeCorrectly"] for other code to call.
    /// </summary>
    public class CPSBaseWindow : Window
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        public Canvas Canvas { get; private set; }

        public AdornerDecorator AdornerDecorator { get; private set; }

        /// <summary>
        /// The outer pixel height of this window (frame included); 0 before it has a handle.
        /// </summary>
        public double WindowHeight
        {
            get { RECT rct; GetWindowRect(new WindowInteropHelper(this).Handle, out rct); return Math.Abs(rct.Top - rct.Bottom); }
        }

        /// <summary>
        /// The outer pixel width of this window (frame included); 0 before it has a handle.
        /// </summary>
        public double WindowWidth
        {
            get { RECT rct; GetWindowRect(new WindowInteropHelper(this).Handle, out rct); return Math.Abs(rct.Left - rct.Right); }
        }

        /// <summary>
        /// Makes the window a container whose composites have the given border, puts the Canvas in
        /// it, and publishes ResizeCorrectly.
        /// </summary>
        public void StartInitializeComponent(Brush borderBrush, Thickness borderThickness)
        {
            Canvas = new Canvas();
            AdornerDecorator = new AdornerDecorator();
            Canvas.Initialize(ContainerType.Dynamic);

            this.Initialize(ContainerType.Dynamic);
            this.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, borderBrush, borderThickness).EndSettings();
            this.BeginComposite().AddExisting(0, 0, Canvas).EndComposite();

            Application.Current.Properties["ResizeCorrectly"] = new Action<object, RoutedEventArgs>((o, e) => ResizeCorrectly());
        }

        /// <summary>
        /// Lets the action fill the AdornerDecorator with the main parent, then places the
        /// AdornerDecorator at the top left of the Canvas.
        /// </summary>
        public void AddMainParentToWindow(Action<AdornerDecorator> addMainParent)
        {
            AdornerDecorator.Initialize(double.NaN, double.NaN, ContainerType.Dynamic);
            addMainParent(AdornerDecorator);
            Canvas.BeginComposite().AddExisting(0, 0, AdornerDecorator).EndComposite(new CanvasArgs(0, 0, 1));
        }

        /// <summary>
        /// Hooks size changes, maximises the window and sizes its parts once; before the window
        /// has a handle that sizing is skipped, and its first size change and render size them.
        /// </summary>
        public void EndInitializeComponent()
        {
            SizeChanged += (s, e) => ResizeCorrectly();
            WindowState = WindowState.Maximized;
            ResizeCorrectly();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            ResizeCorrectly();
        }

        /// <summary>
        /// Sizes the window's parts from WindowHeight and WindowWidth; here the Canvas, less ten
        /// pixels of width.
        /// </summary>
        protected virtual void ResizeCorrectly()
        {
            double width = WindowWidth - 10;
            if (width > 0)
            {
                Canvas.Height = WindowHeight;
                Canvas.Width = width;
            }
        }
    }
}
