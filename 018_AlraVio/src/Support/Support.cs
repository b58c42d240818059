/*
 * Holds a text-placement helper that sizes a string's rectangle and shifts it relative to an
 * anchor point, and a Y-axis range holder whose span is derived from its bounds.
 */
using System.Drawing;

namespace AlraVio.Support
{
    /// <summary>
    /// TextLayoutHelper
    /// </summary>
    public class TextLayoutHelper
    {
        /// <summary>
        /// eTextRectPosition
        /// </summary>        
        public enum eTextRectPosition
        {
            eTopCenter,
            eTopLeft,
            eTopRight,
            eBottomCenter,
            eBottomLeft,
            eBottomRight
        }

        /// <summary>
        /// Function: BuildTextRectangle
        /// </summary>        
        public static Rectangle BuildTextRectangle(Graphics graphics, Font font, string str, Point pt, eTextRectPosition position)
        {
            SizeF size = graphics.MeasureString(str, font);
            // The rectangle starts with its top-left at pt, the measured height, and the measured
            // width plus 10 px of padding.
            Rectangle rect = new Rectangle(pt.X, pt.Y, ((int)size.Width + 10), (int)size.Height);

            // Top-center shifts left by half the measured width; bottom-center also shifts up by
            // the height so the text sits above pt; the other positions leave it at pt.
            switch (position)
            {
                case eTextRectPosition.eTopCenter:
                    rect.Offset(-(int)(size.Width / 2), 0);
                    break;
                case eTextRectPosition.eTopLeft:
                    // Defaults to left of X and Below Y
                    break;
                case eTextRectPosition.eTopRight:
                    break;
                case eTextRectPosition.eBottomCenter:
                    rect.Offset(-(int)(size.Width / 2), -(int)(size.Height));
                    break;
                case eTextRectPosition.eBottomLeft:
                    break;
                case eTextRectPosition.eBottomRight:
                    break;
            }
            return rect;
        }
    }

    public class AxisY
    {
        /// <summary>
        /// AxisYMin
        /// </summary>
        public double AxisYMin
        {
            get
            {
                return this.axisYMin;
            }
            set
            {
                this.axisYMin = value;
            }
        }

        /// <summary>
        /// AxisYMax
        /// </summary>
        public double AxisYMax
        {
            get
            {
                return this.axisYMax;
            }
            set
            {
                this.axisYMax = value;
            }
        }

        /// <summary>
        /// AxisYSpan
        /// </summary>
        public double AxisYSpan
        {
            get
            {
                // Computed on each read, so it follows any change to either bound; with the
                // defaults 0 and 1 the span is 1. Nothing keeps the minimum below the maximum, so
                // the span can be zero or negative.
                return this.AxisYMax - this.AxisYMin;
            }
        }

        // Private member variables
        private double axisYMin = 0;
        private double axisYMax = 1;
    }
}
