/*
 * Thin scroll bar control that hands its work to the NarrowScrollBar held in narrowScrollBar.
 * Value, Min, Max and HandleRatio read and write the helper directly. Mouse down, up and move are
 * forwarded to it, and a move it reports as handled raises ScrollEvent and repaints. Each layout
 * pass pushes the client rectangle, range and handle ratio back into the helper. Derived classes
 * create the helper in their constructor, and only OnPaint checks it for null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlraVio
{
    [Designer(typeof(FixedWidthUserControlDesigner))]
    class MaximNarrowScrollBar : Control
    {
        private IContainer components = null;

        /// <summary>
        /// Created by each derived class constructor, for example a NarrowHScrollBar in
        /// MaximNarrowHScrollBar.
        /// </summary>
        protected NarrowScrollBar narrowScrollBar;
        public int ValueOffset;



        public MaximNarrowScrollBar()
        {
            Layout += new LayoutEventHandler(MaximNarrowScrollBar_Layout);
        }

        /// <summary>
        /// Runs on every layout pass and keeps the current HandleRatio (0.1 when none is set) and Value.
        /// </summary>
        private void MaximNarrowScrollBar_Layout(object sender, LayoutEventArgs e)
        {
            Console.WriteLine("MaximNarrowScrollBar_Layout");
            Console.WriteLine(ClientRectangle.ToString());
            // The position is saved before the rectangle, range and ratio are pushed, then written
            // back last, so it is applied against the new geometry.
            int currentValue = narrowScrollBar.Value;
            // A ratio of zero or less becomes 0.1, so the handle always has some length; a ratio
            // of 0.25 is kept as it is.
            if (HandleRatio <= 0f) HandleRatio = 0.1f;
            narrowScrollBar.ControlRectangle = ClientRectangle;
            narrowScrollBar.Min = Min;
            narrowScrollBar.Max = Max;
            narrowScrollBar.ScrollBarSizeRatio = HandleRatio;
            narrowScrollBar.Value = currentValue;
        }

        public event ScrollEventHandler ScrollEvent;


        public int Value
        {
            get { return narrowScrollBar.Value; }
            set
            {
                narrowScrollBar.Value = value;
                // Only Value repaints at once; the Min, Max and HandleRatio setters below do not
                // call Invalidate.
                this.Invalidate();
            }
        }

        public int Min
        {
            get { return narrowScrollBar.Min; }
            set
            {
                narrowScrollBar.Min = value;
            }
        }

        public int Max
        {
            get { return narrowScrollBar.Max; }
            set
            {
                narrowScrollBar.Max = value;
            }
        }

        public float HandleRatio
        {
            get { return narrowScrollBar.ScrollBarSizeRatio; }
            set
            {
                narrowScrollBar.ScrollBarSizeRatio = value;
            }
        }

        /// <summary>
        /// Sends the current Value as a ThumbPosition scroll; nothing is sent while no handler is
        /// attached.
        /// </summary>
        void OnScroll()
        {
            if (ScrollEvent != null)
            {
                ScrollEventArgs e = new ScrollEventArgs(ScrollEventType.ThumbPosition, Value);
                ScrollEvent(this, e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            narrowScrollBar.OnMouseUp(mevent);
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            narrowScrollBar.OnMouseDown(mevent);
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only when the helper's OnMouseMove returns true is ScrollEvent raised and the
            // control repainted; on false neither happens.
            if (narrowScrollBar.OnMouseMove(e))
            {
                OnScroll();
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (narrowScrollBar != null) narrowScrollBar.Draw(graphics);
        }
        private void UserControl1_Resize(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            this.SuspendLayout();
            // 
            // AlraVioVScrollBar1
            // 
            this.Name = "AlraVioVScrollBar1";
            this.Resize += new System.EventHandler(this.UserControl1_Resize);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
