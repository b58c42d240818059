/*
 * Radio button painted by itself: a 15-pixel circle with a gradient fill and a one-pixel outline,
 * the text to its right, and a smaller filled circle when checked. Mouse enter, leave, down and
 * up, and the Space key set the hover and pressed flags, and the base RadioButton keeps its own
 * checking behaviour. Each paint starts from default colours and changes them by Checked, Focused,
 * hover and Enabled, then clears the surface and draws circle, outline, text and dot in that
 * order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlraVio.Common.Helpers;

namespace AlraVio
{
    [ToolboxBitmap(typeof(RadioButton))]
    public class MaximRadioButton : RadioButton
    {
        private Boolean hover = false;
        private Boolean pressed = false;

        private int last_width, last_height;

        private int MIN_WIDTH = 200;
        private int MIN_HEIGHT = 25;

        private Color colorDarkGrayStart = Color.FromArgb(237, 237, 237);
        private Color colorDarkGrayEnd = Color.FromArgb(202, 202, 202);
        private Color colorDarkGrayDisabledStart = System.Drawing.Color.FromArgb(240, 240, 240);
        private Color colorDarkGrayDisabledEnd = System.Drawing.Color.FromArgb(246, 246, 246);
        private Color colorPressedStart = System.Drawing.Color.FromArgb(152, 243, 236);
        private Color colorPressedEnd = System.Drawing.Color.FromArgb(29, 211, 210);
        private Color colorHoverStart = System.Drawing.Color.FromArgb(216, 243, 241);
        private Color colorHoverEnd = System.Drawing.Color.FromArgb(160, 224, 220);
        private Color colorOutlineNormal = System.Drawing.Color.FromArgb(206, 206, 206);
        private Color colorOutlineFocus = System.Drawing.Color.FromArgb(29, 211, 210);
        private Color colorTextEnabled = System.Drawing.Color.Black;
        private Color colorTextDisabled = System.Drawing.Color.Gray;

        /// <summary>
        /// Working colours, reset at the start of every paint, so no state carries over from one
        /// paint to the next.
        /// </summary>
        private Color colorStart, colorEnd;
        private Color colorText, colorOutline;
        private Color colorFocusedDash;
        private Color colorChecked;
        private Color colorNotChecked;
        private Color checkColor;

        public MaximRadioButton() : base()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            this.pressed = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            this.pressed = true;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.hover = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.hover = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The measured text sets the layout: NATURAL_HEIGHT is the text height, raised to 17
            // when below 15 so the 15-pixel circle still fits.
            SizeF fontSize = graphics.MeasureString(this.Text, this.Font);
            int NATURAL_WIDTH = (int)fontSize.Width + 17;
            int NATURAL_HEIGHT = (int)fontSize.Height;
            
            bool bigEnough = NATURAL_HEIGHT >= 15;
            if (!bigEnough) NATURAL_HEIGHT = 17;

            // Worked example: for text 20 high, BOX_VOFFSET is 10 - 7 = 3 and BOX_TEXT_OFFSET is
            // 10 - 10 = 0. For text 13.5 high, NATURAL_HEIGHT becomes 17, BOX_VOFFSET is 8 - 7 = 1
            // and BOX_TEXT_OFFSET is 8 - 6 = 2, so the text moves down to centre on the circle.
            int VOFFSET = 2;
            int BOX_VOFFSET = NATURAL_HEIGHT/2 - 7;
            int BOX_TEXT_OFFSET = NATURAL_HEIGHT/2  - (int)(fontSize.Height / 2);

            //Defaults
            colorStart = colorDarkGrayStart;
            colorEnd = colorDarkGrayEnd;
            colorText = colorTextEnabled;
            colorOutline = colorOutlineNormal;

            colorFocusedDash = System.Drawing.Color.Black;

            colorChecked = Color.FromArgb(0, 176, 176);
            colorNotChecked = Color.FromArgb(182, 182, 182);
            checkColor = colorNotChecked;

            // When checked, the dot takes the teal colour and the circle's gradient runs the other
            // way.
            if (this.Checked)
            {
                checkColor = colorChecked;
                colorStart = colorDarkGrayEnd;
                colorEnd = colorDarkGrayStart;
            }

            // Focus and mouse hover both give the outline the teal focus colour.
            if (this.Focused)
            {
                this.colorOutline = colorOutlineFocus;
            }

            if (this.hover)
            {
                this.colorOutline = colorOutlineFocus;
            }

            if (this.pressed)
            {
            }

            if (this.Enabled)
            {

            }
            else
            {
                // When disabled, text, dot and gradient pass through ColorHelper.SetContrast, at
                // 0.55, or at 0.4 for the dot.
                colorText = ColorHelper.SetContrast(0.55f, colorTextEnabled);
                checkColor = ColorHelper.SetContrast(0.4f, checkColor);
                colorStart = ColorHelper.SetContrast(0.55f, colorStart);
                colorEnd = ColorHelper.SetContrast(0.55f, colorEnd);
            }


            // The whole surface is cleared before drawing, so a Transparent BackColor is painted
            // as white.
            if (this.BackColor != Color.Transparent)
                graphics.Clear(this.BackColor);
            else
                graphics.Clear(Color.White);

            Rectangle rect = ClientRectangle;
            rect.Inflate(-5, -5);

            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();

            GraphicsPath focusGp = null;



            int radius = 7;
            // The circle sits at the left edge, 15 by 15, moved down by BOX_VOFFSET.
            Rectangle circleRect = new Rectangle(0, BOX_VOFFSET, 15, 15);
            gp.AddArc(0, 0, radius, radius, 180, 90);
            gp.AddArc(circleRect.Right - (radius + 1), circleRect.Top, radius, radius, 270, 90);
            gp.AddArc(circleRect.Right - (radius + 1), circleRect.Bottom - (radius + 1), radius, radius, 0, 90);
            gp.AddArc(circleRect.Left, circleRect.Bottom - (radius + 1), radius, radius, 90, 90);

            // The text area starts where the circle ends at x = 15 and is one pixel larger than
            // the measured text.
            Rectangle valueRect = new Rectangle(15, 0, (int)fontSize.Width + 1, (int)fontSize.Height + 1);


            if (Focused)
            {
                focusGp = new GraphicsPath();
                Rectangle focusRect = new Rectangle(valueRect.Location.X, valueRect.Location.Y, valueRect.Size.Width, valueRect.Size.Height);
                focusRect.Inflate(-2, -2);
                focusGp.AddArc(focusRect.Left, focusRect.Top, radius, radius, 180, 90);
                focusGp.AddArc(focusRect.Right - (radius + 1), focusRect.Top, radius, radius, 270, 90);
                focusGp.AddArc(focusRect.Right - (radius + 1), focusRect.Bottom - (radius + 1), radius, radius, 0, 90);
                focusGp.AddArc(focusRect.Left, focusRect.Bottom - (radius + 1), radius, radius, 90, 90);
                focusGp.CloseFigure();
            }

            gp.CloseFigure();

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //Draw Box
            LinearGradientBrush gradientBrush = new LinearGradientBrush(this.ClientRectangle, colorStart, colorEnd, 90f);
            try
            {
                // The brush spans the whole client area from top to bottom, so the circle shows
                // only the part of the gradient at its own height.
                graphics.FillEllipse(gradientBrush, circleRect);
            }
            finally
            {
                if (gradientBrush != null) gradientBrush.Dispose();
            }

            Pen outlinePen = new Pen(colorOutline, 1);
            try
            {
                graphics.DrawEllipse(outlinePen, circleRect);   
            }
            finally
            {
                if (outlinePen != null) outlinePen.Dispose();
            }

            SolidBrush brush = new SolidBrush(colorText);
            try
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                // The text moves 2 pixels right of the circle and down by BOX_TEXT_OFFSET;
                // vertical centring within valueRect comes from LineAlignment.
                valueRect.Offset(VOFFSET, BOX_TEXT_OFFSET);
                graphics.DrawString(
                    this.Text,
                    this.Font,
                    brush,
                    new RectangleF(
                        new PointF(valueRect.Location.X, valueRect.Location.Y),
                        valueRect.Size),
                    sf);
            }
            finally
            {
                if (brush != null) brush.Dispose();
            }

            if (this.Focused)
            {
            }

            if (this.Checked)
            {
                SolidBrush check_brush = new SolidBrush(checkColor);
                try
                {
                    // The dot is the circle shrunk by 4 on each side, 7 by 7, drawn last so it
                    // lies over the fill and outline.
                    circleRect.Inflate(-4, -4);
                    graphics.FillEllipse(check_brush, circleRect);
                }
                finally
                {
                    if (check_brush != null) check_brush.Dispose();
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Space sets the pressed flag and repaints, matching a mouse press.
            if (kevent.KeyCode == Keys.Space)
            {
                this.pressed = true;
                this.Invalidate();
            }

            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            // Any key release clears a pending pressed flag, not only Space.
            if (this.pressed)
            {
                this.pressed = false;
                this.Invalidate();
            }

            base.OnKeyUp(kevent);
        }
    }
}
