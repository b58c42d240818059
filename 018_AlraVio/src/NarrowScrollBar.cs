/*
 * Implements a painted scroll bar that is not a Control: its host supplies the frame rectangle,
 * calls Draw and forwards mouse events. Range, value and pixel geometry are delegated to a
 * ScrollTranslation. Setting the frame passes its length along the orientation to the translation.
 * Draw rebuilds the handle rectangle from the translated offset and length, then paints the frame
 * and the handle. A mouse-down inside the handle starts a drag, and each move feeds the pixel
 * delta to the translation and raises ScrollEvent with the new value until mouse-up. The two
 * subclasses fix the orientation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace AlraVio
{
    public class NarrowScrollBar
    {
        public enum eOrientation
        {
            eHorizontal,
            eVertical
        }

        Rectangle controlRectangle;
        Rectangle handleRectangle;
        /// <summary>
        /// Decides whether frame width or height is the scroll length and which mouse axis drives
        /// the handle.
        /// </summary>
        public eOrientation orientation;

        /// <summary>
        /// True only between a mouse-down inside the handle and the next mouse-up.
        /// </summary>
        private bool pressed = false;
        /// <summary>
        /// Last mouse position seen in a drag, so each move yields an incremental delta.
        /// </summary>
        Point mouseDeltaPoint;

        public event ScrollEventHandler ScrollEvent;

        public int ScrollBarWidth { get; set; }
        public bool Visible { get; set; }

        public ScrollTranslation scrollTranslation = new ScrollTranslation();


        public NarrowScrollBar(eOrientation location)
        {
            orientation = location;
            this.Visible = true;
            // The handle thickness used when placing the handle is a fixed 7, not this width.
            this.ScrollBarWidth = 7;
        }

        /// <summary>
        /// Offsets the handle from the frame origin along the scroll axis. A vertical frame at y 10
        /// with offset 20 puts the handle top at y 30.
        /// </summary>
        private void UpdateScrollBarHandlePosition()
        {
            int thickness = 7;
            int x = 0, y = 0, handleWidth = 0, handleHeight = 0;

            switch (orientation)
            {
                case eOrientation.eVertical:
                    x = controlRectangle.X;
                    y = scrollTranslation.ScrollBarHandleOffset + controlRectangle.Y;
                    handleWidth = thickness;
                    handleHeight = scrollTranslation.ScrollBarHandleLength;
                    break;
                case eOrientation.eHorizontal:
                    x = scrollTranslation.ScrollBarHandleOffset + controlRectangle.X;
                    y = controlRectangle.Y;
                    handleWidth = scrollTranslation.ScrollBarHandleLength;
                    handleHeight = thickness;
                    break;
            }
            handleRectangle = new Rectangle(x, y, handleWidth, handleHeight);
        }

        internal void ScrollToEnd()
        {
            this.scrollTranslation.ScrollToEnd();
        }


        public Rectangle ControlRectangle    //graph rectangle, or text pane rectangle
        {
            get
            {
                return controlRectangle;
            }
            set//bkgnd rectangle
            {
                // Storing the frame also sets the frame length, which makes the translation
                // recompute handle length and travel.
                controlRectangle = value;
                int length = 0;
                if (orientation == eOrientation.eHorizontal)
                {
                    length = controlRectangle.Width;
                }
                if (orientation == eOrientation.eVertical)
                {
                    length = controlRectangle.Height;
                }
                scrollTranslation.ControlFrameLength = length;
            }
        }

        public RectangleF ClientRectangleF
        {
            set 
            {
                // Coordinates are truncated toward zero by the int casts.
                Rectangle UserControlRectangle = new Rectangle((int)value.X, (int)value.Y,
                                                                (int)value.Width, (int)value.Height);
                ControlRectangle = UserControlRectangle;
            }
        }

        private void DrawScrollBarHandle(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(Color.DarkGray))
            {
                graphics.FillRectangle(brush, this.handleRectangle);
            }
        }


        private void DrawFrame(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(Color.LightGray))
            {
                graphics.FillRectangle(brush, this.controlRectangle);                
            }
        }

        public int Min
        {
            get
            {
                return scrollTranslation.Min;
            }
            set
            {
                scrollTranslation.Min = value;
            }
        }

        public int Max
        {
            get
            {
                return scrollTranslation.Max;
            }
            set
            {
                scrollTranslation.Max = value;
            }
        }



        public int ControlFrameLength
        {
            get
            {
                return scrollTranslation.ControlFrameLength;
            }
            set
            {
                scrollTranslation.ControlFrameLength = value;
            }
        }

        public float ScrollBarSizeRatio
        {
            get
            {
                return scrollTranslation.ScrollBarSizeRatio;
            }
            set
            {
                scrollTranslation.ScrollBarSizeRatio = value;
            }
        }

        public int Value
        {
            get
            {
                return scrollTranslation.Value;
            }
            set 
            {
                scrollTranslation.Value = value;
            }
        }

        /// <summary>
        /// Gives the fraction of the range reached by Value: Min 0, Max 200 and Value 50 give 0.25.
        /// When Max equals Min, the float division yields infinity or NaN instead of throwing.
        /// </summary>
        public float CalculateFactor()
        {
            float f1 = (float)(this.scrollTranslation.Max - this.scrollTranslation.Min);
            float f2 = (float)(this.Value - this.scrollTranslation.Min);
            return f2 / f1;
        }

        public void Draw(Graphics graphics)
        {
            if (Visible == false)
                return;

            // The handle is rebuilt on each draw so it follows drags and value changes; the frame
            // is painted first so the handle sits on top.
            UpdateScrollBarHandlePosition();
            DrawFrame(graphics);
            DrawScrollBarHandle(graphics);
        }

        internal void OnMouseUp(MouseEventArgs mevent)
        {
            if (Visible == false)
                return;

            this.pressed = false;
        }

        internal void OnScroll()
        {
            if (ScrollEvent != null)
            {
                ScrollEventArgs seArgs = new ScrollEventArgs(ScrollEventType.ThumbPosition, Value);
                ScrollEvent(this, seArgs);
            }
        }

        internal void OnMouseDown(MouseEventArgs mevent)
        {
            if (Visible == false)
                return;

            // A drag starts only from a press inside the handle as last drawn; presses elsewhere
            // do nothing.
            if (handleRectangle.Contains(mevent.Location))
            {
                this.pressed = true;
                mouseDeltaPoint = mevent.Location; 
            }
        }

        /// <summary>
        /// Returns true for each move while pressed, even with zero delta, after raising
        /// ScrollEvent; it returns false when hidden or not dragging.
        /// </summary>
        internal bool OnMouseMove(MouseEventArgs e)
        {
            if (Visible == false)
                return false;

            bool modified = false;
           if (pressed)  //user must mouse down on the scrollbar to move it
            {
                int dx = e.Location.X - mouseDeltaPoint.X;
                int dy = e.Location.Y - mouseDeltaPoint.Y;
                // The next delta is measured from this move, not from the original press.
                this.mouseDeltaPoint = e.Location;

                int delta = 0;
                if (orientation == eOrientation.eVertical)
                    delta = dy;

                if (orientation == eOrientation.eHorizontal)
                    delta = dx;

                // The translation clamps the offset and turns it back into Value.
                scrollTranslation.ScrollDelta(delta);
                modified = true;
            }

            if (modified)
            {
                OnScroll();

            }
            return modified;

        }

        /// <summary>
        /// Only flips the mapping; the handle moves on the next value set or drag.
        /// </summary>
        internal void ReverseEnds(bool p)
        {
            scrollTranslation.ReverseEnds(p);
        }

    }

    public class NarrowVScrollBar : NarrowScrollBar
    {
        public NarrowVScrollBar()
            :
            base(eOrientation.eVertical)
        {
        }

        /// <summary>
        /// Recomputes the handle offset from Value, for example after the range or frame changed.
        /// </summary>
        internal void SetScrollByValue()
        {
            scrollTranslation.SetScrollByValue();
        }
    }

    public class NarrowHScrollBar : NarrowScrollBar
    {
        public NarrowHScrollBar()
            :
            base(eOrientation.eHorizontal)
        {
        }
    }

}
