/*
 * Lays out, draws and handles mouse input for a vertical scroll bar along the right edge of a host
 * control, and ScrollTranslation2 holds the scroll arithmetic. Resize places the bar's slot from
 * the client rectangle. SizeScrollBarHandleNode then passes the content and window heights to
 * scrollTranslation, sets visibility and places the handle from the resulting offset and length.
 * Draw paints the slot and a rounded handle only when scrolling is needed. The mouse handlers
 * update hover and pressed state, move the handle offset through ScrollDelta, and raise a repaint
 * flag exposed by ShouldInvalidateHost. The content offset to apply is read from
 * scrollTranslation.WindowTranslation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlraVio.Support;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


namespace AlraVio
{
    class MyScrollBar
    {
        /// <summary>
        /// Width in pixels of the slot; Resize takes this many pixels off the right edge of the
        /// client rectangle.
        /// </summary>
        int scrollBarWidth = 7;
        /// <summary>
        /// Set by SizeScrollBarHandleNode from IsScrollNeeded; Draw paints nothing while it is
        /// false.
        /// </summary>
        bool visible;
        public bool Visible { get { return visible; } }
        public int ScrollBarWidth { get { return scrollBarWidth; } }

        /// <summary>
        /// Hover and pressed pick the handle outline colour, and pressed is checked last, so it
        /// wins when both are set.
        /// </summary>
        bool hover = false;
        bool pressed = false;
        Color colorPressed = Color.FromArgb(29, 211, 210);
        Color colorHover = Color.FromArgb(160, 224, 220);

        Rectangle clientRectangle;
        Rectangle scrollBarRectangle;       // the entire slot where the scroll handles, eg. for horizontal scroll bar it will be W=XXX H=15
        Rectangle handleRectangle;          // the actual handle to be dragged

        /// <summary>
        /// Last pointer position seen during a drag; each qualifying move scrolls by the Y
        /// difference from it and then replaces it.
        /// </summary>
        Point mouseDeltaPoint;
        public eLocation location;

        public enum eLocation { eTop, eBottom, eLeft, eRight };
        public ScrollTranslation2 scrollTranslation = new ScrollTranslation2();

        /// <summary>
        /// Raised by the mouse handlers when scroll state changed; OnMouseMove clears it whenever
        /// no drag is active.
        /// </summary>
        bool shouldInvalidateHost = false;
        internal bool ShouldInvalidateHost()
        {
            return shouldInvalidateHost;
        }

        public MyScrollBar(eLocation location)
        {
            hover = false;
            this.location = location;
        }

        /// <summary>
        /// Needs Resize to have run first, since the handle's X comes from scrollBarRectangle. The
        /// window height is passed as both window size and bar size, so handle length and travel
        /// are in window pixels: content 1000 and window 250 give a handle 62 long (62.5 truncated)
        /// with 187 pixels of travel.
        /// </summary>
        public void SizeScrollBarHandleNode(Rectangle windowRect, Rectangle contentRect)
        {
            int length = 7;

            // This early return skips SetParameters, so visible and the translation state keep
            // their previous values.
            if (contentRect.Size == Size.Empty)     // error case, no content yet
            {
                handleRectangle = new Rectangle(0, 0, length, length);
                return;
            }

            scrollTranslation.SetParameters(contentRect.Height, windowRect.Height, windowRect.Height);

            visible = scrollTranslation.IsScrollNeeded(); 

            int x = 0, y = 0, width = 0, height = 0;
            switch (location)
            {
                case eLocation.eRight:
                    x = scrollBarRectangle.X;
                    y = scrollTranslation.ScrollBarHandleOffset;
                    width = length;
                    height = scrollTranslation.ScrollBarHandleLength;
                    break;
                default:
                    throw new Exception("tbd");
            }
            handleRectangle = new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Builds a capsule: a top semicircle (180 to 360 degrees) and a bottom semicircle (0 to
        /// 180) of diameter width-1, which CloseFigure joins with straight sides. With the 7-pixel
        /// width the arcs are 6 pixels across.
        /// </summary>
        private void DrawCurvedScrollBarHandle(Graphics graphics, Rectangle controlRectangle)
        {
            Rectangle rectangle = new Rectangle(handleRectangle.Location, handleRectangle.Size);

            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddArc(rectangle.Left, rectangle.Top,
                rectangle.Width - 1, rectangle.Width - 1, 180, 180);
            path.AddArc(rectangle.Left, rectangle.Bottom - rectangle.Width,
                rectangle.Width - 1, rectangle.Width - 1, 0, 180);
            path.CloseFigure();

            Color fillColor = Color.DarkGray;
            if (hover) fillColor = colorHover;
            if (pressed) fillColor = colorPressed;

            // The horizontal white-to-gray gradient spans the whole slot rather than the handle,
            // so the shading lines up with the slot.
            using (LinearGradientBrush fillBrush =
                new LinearGradientBrush(scrollBarRectangle, Color.White, Color.LightGray, 0f))
            { graphics.FillPath(fillBrush, path); }

            using (Pen pen = new Pen(fillColor, 1f))
            { graphics.DrawPath(pen, path); }
        }

        private void DrawScrollBarHandle(Graphics graphics, Rectangle controlRectangle)
        {
            Color fillColor = Color.DarkGray;
            if (hover) fillColor = colorHover;
            if (pressed) fillColor = colorPressed;

            using (SolidBrush fillBrush = new SolidBrush(fillColor))
            { graphics.FillRectangle(fillBrush, handleRectangle); }
        }

        private void DrawFrame(Graphics graphics, Rectangle controlRectangle)
        {
            {
                using (SolidBrush fillBrush = new SolidBrush(Color.LightGray))
                { graphics.FillRectangle(fillBrush, scrollBarRectangle); }
            }
        }

        /// <summary>
        /// The frame is painted first so the handle is drawn on top of it.
        /// </summary>
        public void Draw(Graphics graphics, Rectangle controlRectangle)
        {
            // Only draw if visible.
            if (!visible) return;

            DrawFrame(graphics, controlRectangle);

            DrawCurvedScrollBarHandle(graphics, controlRectangle);
        }

        /// <summary>
        /// The slot is the rightmost scrollBarWidth pixels over the full client height: a client
        /// rectangle of 0,0,400,300 gives a slot from x 393 to 400.
        /// </summary>
        public void Resize(Rectangle clientRectangle)
        {
            this.clientRectangle = clientRectangle;

            int left = 0, right = 0, top = 0, bottom = 0;
            switch (location)
            {
                case eLocation.eRight:
                    left = clientRectangle.Right - scrollBarWidth;
                    right = clientRectangle.Right;
                    top = clientRectangle.Top;
                    bottom = clientRectangle.Bottom;
                    break;
                default:
                    throw new Exception("tbd");
            }
            scrollBarRectangle = Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Ends a drag; hover is left as it is and is recomputed on the next move.
        /// </summary>
        internal void OnMouseUp(MouseEventArgs mevent)
        {
            pressed = false;
        }

        /// <summary>
        /// Returns true only when the press lands on the handle, which starts a drag. A press
        /// elsewhere in the slot pages by one handle height toward the click and returns false. A
        /// press outside the slot changes nothing.
        /// </summary>
        internal bool OnMouseDown(MouseEventArgs mevent)
        {
            // Did they click on the handle?
            if (handleRectangle.Contains(mevent.Location))
            {
                pressed = true;
                mouseDeltaPoint = mevent.Location;
                return true;
            }

            // Did they click on the scroll bar somewhere (not on the handle)?  Page by one handle length.
            if (scrollBarRectangle.Contains(mevent.Location))
            {
                // Did they click above the handle
                if (mevent.Location.Y < handleRectangle.Top)
                {
                    // A negative delta moves the offset toward 0 through ScrollContentDown; the
                    // else branch moves it toward the maximum.
                    scrollTranslation.ScrollDelta(-handleRectangle.Height);
                    shouldInvalidateHost = true;
                }
                else
                {
                    scrollTranslation.ScrollDelta(handleRectangle.Height);
                    shouldInvalidateHost = true;
                }
            }

            return false;
        }

        /// <summary>
        /// Hover is recomputed on every move. During a drag the handle only follows while the
        /// pointer Y is strictly inside the handle. For example, a press at y 40 and a move to 45
        /// call ScrollDelta(5) and store 45.
        /// </summary>
        internal bool OnMouseMove(MouseEventArgs e)
        {
            if (handleRectangle.Contains(e.Location))
            {
                hover = true;
            }
            else
            {
                hover=false;
            }

            if (pressed)
            {
                if (e.Location.Y > handleRectangle.Top && e.Location.Y < handleRectangle.Bottom)
                {
                    int deltaY = e.Location.Y - mouseDeltaPoint.Y;

                    mouseDeltaPoint = e.Location;

                    scrollTranslation.ScrollDelta(deltaY);
                    shouldInvalidateHost = true;
                }

                // A repaint is requested on every move while pressed, even when the handle did not
                // move.
                shouldInvalidateHost = true;
                return true;
            }
            else
            {
                // Outside a drag the flag is cleared, which also clears a request left by an
                // earlier OnMouseDown.
                shouldInvalidateHost = false;
                return false;
            }
        }

        /// <summary>
        /// During a drag hover stays set, so the handle keeps its state colours.
        /// </summary>
        internal void OnMouseLeave()
        {
            if (!pressed) hover = false;
        }
    }

    /// <summary>
    /// Helper class to compute the scroll bar handle offset and the matching content translation.
    /// </summary>
    class ScrollTranslation2
    {
        /// <summary>
        /// Visible fraction of the content, clamped so it never exceeds 1.
        /// </summary>
        float windowToContentScrollRatio;
        int contentSize;
        int windowSize;
        int scrollBarSize;
        /// <summary>
        /// Handle position in bar units, kept between 0 and maxScrollBarTranslation; it survives
        /// calls to SetParameters and is clamped there.
        /// </summary>
        int scrollBarHandleOffset = 0;
        int maxScrollBarTranslation;
        int maxWindowTranslation;
        int scrollBarHandleLength;

        /// <summary>
        /// Example: content 1000, window 250, bar 250 give ratio 0.25, maxWindowTranslation 750,
        /// handle length 62 and travel 187. Content no taller than the window gives ratio 1, offset
        /// 0 and travel 0. Content height 0 with a positive window divides to infinity, which is
        /// then clamped to 1.
        /// </summary>
        public void SetParameters(int contentSize, int windowSize, int scrollBarSize)
        {
            this.contentSize = contentSize;
            this.windowSize = windowSize;
            this.scrollBarSize = scrollBarSize;

            // -- ratio between what's visible in the window to what's actually there, range 0..1
            windowToContentScrollRatio = (float)windowSize / (float)contentSize;

            maxWindowTranslation = 0;
            if (windowToContentScrollRatio > 1)
            // Not sure if this is needed, keeping as a safeguard
            {
                windowToContentScrollRatio = 1;
                scrollBarHandleOffset = 0;
            }
            else
            {
                maxWindowTranslation = contentSize - windowSize;
            }

            // Percentage that can't fit on the visible window.  If 0, then there's no need to scroll (100% of content fits on window)
            float nonVisibleRatio = (1 - windowToContentScrollRatio);

            // ---- handle length in scroll bar DrawUnits
            scrollBarHandleLength = (int)(windowToContentScrollRatio * scrollBarSize);

            // ---- maximum handle travel within the scroll bar
            maxScrollBarTranslation = (int)(nonVisibleRatio * scrollBarSize);
            // Pulls the handle back into range when the content shrinks or the window grows.
            if (scrollBarHandleOffset > maxScrollBarTranslation)
                scrollBarHandleOffset = maxScrollBarTranslation;
        }

        /// <summary>
        /// The ratio is exactly 1 both when the clamp applies and when the window height equals the
        /// content height, so this returns false in both cases.
        /// </summary>
        public bool IsScrollNeeded()
        {
            if (windowToContentScrollRatio == 1.0f)   // nothing to scroll
                return false;

            return true;
        }

        /// <summary>
        /// How much to offset the content
        /// </summary>
        public int WindowTranslation
        {
            // Maps the handle's share of its travel onto the content's maximum offset, negated so
            // the content moves up. For example, offset 93 of 187 with a maximum of 750 gives
            // about -373.
            get
            {
                if (maxScrollBarTranslation == 0)
                {
                    // Everything fits
                    return 0;
                }

                float scrollRatio = (float)scrollBarHandleOffset / (float) maxScrollBarTranslation;
                float windowTranslation =  -maxWindowTranslation * scrollRatio;

                return (int)windowTranslation;
            }
        }

        public int ScrollBarHandleOffset { get { return scrollBarHandleOffset; } }
        public int ScrollBarHandleLength { get { return scrollBarHandleLength; } }

        /// <summary>
        /// Increases the offset, moving the handle down, and clamps it at the maximum; ScrollDelta
        /// only passes positive deltas here.
        /// </summary>
        public void ScrollContentUp(int deltaTranslationPixels)
        {
            // Nothing to scroll
            if (!IsScrollNeeded())
            {
                scrollBarHandleOffset = 0;
                return;
            }

            scrollBarHandleOffset += deltaTranslationPixels;
            if ((scrollBarHandleOffset ) > maxScrollBarTranslation)
            {
                scrollBarHandleOffset = maxScrollBarTranslation;
            }
        }

        /// <summary>
        /// Decreases the offset, moving the handle up, and clamps it at 0.
        /// </summary>
        public void ScrollContentDown(int deltaTranslationPixels)
        {
            // Nothing to scroll
            if (!IsScrollNeeded())
            {
                return;
            }

            scrollBarHandleOffset -= deltaTranslationPixels;
            if (scrollBarHandleOffset < 0)
                scrollBarHandleOffset = 0;
        }

        /// <summary>
        /// Chooses by sign: zero goes to ScrollContentDown with 0 and leaves the offset unchanged.
        /// </summary>
        public void ScrollDelta(int deltaTranslationPixels)
        {
            // Nothing to scroll
            if (!IsScrollNeeded())
            {
                scrollBarHandleOffset = 0;
                return;
            }

            if (deltaTranslationPixels > 0)
            {
                ScrollContentUp(deltaTranslationPixels);
            }
            else
            {
                ScrollContentDown(-deltaTranslationPixels);
            }
        }

        /// <summary>
        /// Writes the current translation values to the console.
        /// </summary>
        internal void ConsoleDebug()
        {
            System.Console.WriteLine("WindowTranslation = " + WindowTranslation + "   scrollBarHandleOffset = " + scrollBarHandleOffset + "   maxScrollBarTranslation = " + maxScrollBarTranslation + "   maxWindowTranslation = " + maxWindowTranslation);    
        }
    }
}
