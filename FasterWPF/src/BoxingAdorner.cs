/*
 * Draws a 2-unit outline in a chosen brush around an adorned element. Optional offsets move and
 * resize the box relative to the element's actual size.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

namespace FasterWPF
{
    public class BoxingAdorner : Adorner
    {
        public BoxingAdorner(FrameworkElement adornedElement, Brush boxColor) : base(adornedElement)
        {
            BoxColor = boxColor;
            Adornee = adornedElement;
        }

        public BoxingAdorner(FrameworkElement adornedElement, Brush boxColor, double offsetX, double offsetY, double offsetWidth, double offsetHeight) : base(adornedElement)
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

        /// <summary>
        /// These stay 0 under the two-argument constructor, so the box then matches the element's
        /// bounds.
        /// </summary>
        private double _offsetWidth = 0;
        private double _offsetHeight = 0;
        private double _offsetX = 0;
        private double _offsetY = 0;

        protected override void OnRender(DrawingContext drawingContext)
        {            
            // For example, offsets -2, -2, 4, 4 on a 100 by 20 element give a box from (-2,-2)
            // sized 104 by 24. Offsets that make the width or height negative make Rect throw.
            drawingContext.DrawRectangle(null, new Pen(BoxColor, 2.0), new Rect(0 + _offsetX, 0 + _offsetY, Adornee.ActualWidth + _offsetWidth, Adornee.ActualHeight + _offsetHeight));
        }
    }    
}
