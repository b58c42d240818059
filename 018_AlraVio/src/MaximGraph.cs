/*
 * Passes every operation and mouse event to MaximGraphBackend. The control only triggers repaints.
 * The zoom, scroll and clear calls always invalidate, while a mouse move invalidates only when the
 * backend reports that something changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlraVio.Support;
using QuasaTra.Support;

namespace AlraVio
{
    /// <summary>
    /// Line graph control: MaximGraphBackend paints it, and mouse input goes on to the axis scroll
    /// bars.
    /// </summary>
    [Designer(typeof(MaximGraphDesigner))]
    public class MaximGraph : Control
    {
        public delegate void PreDrawOverlayEventHandler(object sender, EventArgs e);
        public delegate void PostRenderHandler();

        private MaximGraphBackend backend = new MaximGraphBackend();

        public MaximGraph()
        {
            // ResizeRedraw repaints on every resize. OptimizedDoubleBuffer together with
            // AllPaintingInWmPaint paints through a buffer in one pass.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw, true);
            // The axes must exist before the first Draw, and that can happen as soon as the
            // control is shown.
            backend.Axis = new AxisInfo();
            backend.VisibleTitle = true;
            backend.VisibleXLabel = true;
            backend.VisibleYLabel = true;
        }

        public void ZoomIn()
        {
            backend.ZoomIn();
            Invalidate();
        }

        public void ZoomOut()
        {
            backend.ZoomOut();
            Invalidate();
        }

        public void ScrollToEnd(Series series)
        {
            backend.ScrollToEnd(series);
            Invalidate();
        }

        public void ClearSeries()
        {
            backend.ClearSeries();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // In the designer, the example graph is set up again before every paint.
            if (DesignMode)
                backend.DesignModeExampleGraphInit();
            backend.Draw(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            backend.OnMouseDown(e);
            // The backend acts first, so MouseDown handlers see the state it has already updated.
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            backend.OnMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (backend.OnMouseMove(e))
                Invalidate();
            base.OnMouseMove(e);
        }
    }
}
