/*
 * Paints a filled box in one brush over an adorned element. Optional offsets shift and resize it
 * from the element's actual size.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

namespace FasterWPF
{
    public class SolidBoxingAdorner : Adorner
    {
        public SolidBoxingAdorner(FrameworkElement adornedElement, Brush boxColor) : base(adornedElement)
        {
            BoxColor = boxColor;
            Adornee = adornedElement;
        }

        public SolidBoxingAdorner(FrameworkElement adornedElement, Brush boxColor, double offsetX, double offsetY, double offsetWidth, double offsetHeight) : base(adornedElement)
        {
            BoxColor = boxColor;
            Adornee = adornedElement;
            _offsetX = offsetX;
            _offsetY = offsetY;
            _offsetWidth = offsetWidth;
            _offsetHeight = offsetHeight;
        }

        public Brush BoxColor
        {
            get;
            set;
        }

        public FrameworkElement Adornee
        {
            get;
            set;
        }

        private double _offsetWidth = 0;
        private double _offsetHeight = 0;
        private double _offsetX = 0;
        private double _offsetY = 0;

        /// <summary>
        /// The brush both fills and outlines the rectangle, and adorners draw above their element,
        /// so an opaque brush hides the element and a translucent one tints it. With zero offsets
        /// the box covers the element's bounds exactly.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(BoxColor, new Pen(BoxColor, 2.0), new Rect(0 + _offsetX, 0 + _offsetY, Adornee.ActualWidth + _offsetWidth, Adornee.ActualHeight + _offsetHeight));
        }
    }
}
