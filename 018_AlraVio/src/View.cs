/*
 * Paints a MaximNumericUpDown each time its OnPaint runs and keeps the geometry the control needs
 * for input. Every call recomputes valueRect, plusRect and minusRect from the client size, and the
 * control's mouse handlers hit-test against the rectangles of the latest paint. The button colours
 * come from the pressed and hover flags the control sets. The value area is filled and outlined
 * here, and the value text itself is drawn by LineEditor, which also gets its rectangle from here.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using AlraVio.Common.Helpers;
using AlraVio.Common.Editors;
using AlraVio.Common.WinApi;

namespace AlraVio
{
    class View
    {
        internal Rectangle valueRect;
        /// <summary>
        /// Before the first paint these are empty rectangles, so button clicks and hovers register
        /// only after the control has painted once.
        /// </summary>
        internal Rectangle plusRect;
        internal Rectangle minusRect;

        /// <summary>
        /// The area left of the buttons at full height, recomputed at each paint.
        /// </summary>
        internal Rectangle valueStringRect;

        public void Draw(MaximNumericUpDown model, ValueClass valueClass, Graphics graphics, LineEditor lineEditor)
        {
            Color colorStart, colorEnd;
            Color colorTextOuter, colorTextInner;
            Color colorOutline;
            Color colorLock;

            Color colorDarkGrayStart = Color.FromArgb(253, 253, 253);
            Color colorDarkGrayEnd = Color.FromArgb(218, 218, 218);
            Color colorDarkGrayDisabledStart = System.Drawing.Color.FromArgb(240, 240, 240); ;
            Color colorDarkGrayDisabledEnd = System.Drawing.Color.FromArgb(246, 246, 246); ;
            Color colorPressedStart = System.Drawing.Color.FromArgb(152, 243, 236); ;
            Color colorPressedEnd = System.Drawing.Color.FromArgb(29, 211, 210);
            Color colorHoverStart = System.Drawing.Color.FromArgb(216, 243, 241); ;
            Color colorHoverEnd = System.Drawing.Color.FromArgb(160, 224, 220); ;
            Color colorOutlineNormal = System.Drawing.Color.FromArgb(206, 206, 206); ;
            Color colorOutlineFocus = System.Drawing.Color.FromArgb(29, 211, 210); ;
            Color colorTextEnabled = System.Drawing.Color.Black;
            Color colorTextDisabled = System.Drawing.Color.Gray;

            colorStart = colorDarkGrayStart;
            colorEnd = colorDarkGrayEnd;
            colorTextOuter = model.ForeColor;
            colorOutline = colorOutlineNormal;
            colorLock = Color.Black;

            Color colorChecked = Color.FromArgb(0, 176, 176);
            Color colorNotChecked = Color.FromArgb(182, 182, 182);
            Color checkColor = colorNotChecked;

            Color plusPressedColor = Color.FromArgb(240, 240, 240);
            Color minusPressedColor = Color.FromArgb(240, 240, 240);

            if (model.Focused)
            {

            }
            if (model.hover)
            {

            }
            // A pressed state wins over hover for each button; a button neither pressed nor
            // hovered stays light grey.
            if (model.plusPressed)
            {
                plusPressedColor = colorPressedStart;
            }
            else if (model.plusHover)
            {
                plusPressedColor = colorHoverStart;
            }

            if (model.minusPressed)
            {
                minusPressedColor = colorPressedStart;
            }
            else if (model.minusHover)
            {
                minusPressedColor = colorHoverStart;
            }

            // A disabled control uses the grey disabled gradient pair instead of the normal one.
            if (model.Enabled)
            {
            }
            else
            {
                colorTextOuter = colorTextDisabled;
                colorStart = colorDarkGrayDisabledStart;
                colorEnd = colorDarkGrayDisabledEnd;
            }

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //Transparency
            Color c = Color.White;
            if (model.Parent != null)
            {
                c = Color.FromArgb(255, c.R, c.G, c.B);
            }
            // The surface is always cleared to opaque white before anything is drawn.
            graphics.Clear(c);

            int radius = 5;

            //Text
            String s = model.valueClass.ToString();
            SizeF s_size = graphics.MeasureString(s, model.Font);
            int w = (int)(s_size.Width + 10) + 12;

            // One pixel shorter than the client area, so that outlines drawn at clipRect.Bottom
            // still land on a visible row; at a height of 21 the bottom is 20.
            Rectangle clipRect = new Rectangle(0, 0, model.ClientRectangle.Width, model.ClientRectangle.Height-1);
            // The buttons take a 12-pixel strip on the right; at a width of 120 the value area
            // spans 0 to 108 and the buttons 108 to 120.
            valueRect = new Rectangle(0, 0, model.ClientRectangle.Width - 12, model.ClientRectangle.Height-1);

            // Plus takes the upper half and minus the lower half; at a height of 21, plus spans y
            // 0 to 10 and minus 10 to 20.
            plusRect = Rectangle.FromLTRB(clipRect.Right - 12, clipRect.Top, clipRect.Right, clipRect.Bottom / 2);
            minusRect = Rectangle.FromLTRB(clipRect.Right - 12, clipRect.Bottom / 2, clipRect.Right, clipRect.Bottom);
            // The editor's rectangle is updated on every paint, so typed text follows any resize.
            lineEditor.ClientRectangle = valueRect;


            // MAIN BUTTON
            GraphicsPath valueGp = new GraphicsPath();
            valueGp.StartFigure();
            // The value area has rounded top-left and bottom-left corners of radius 5 and a
            // straight right edge next to the buttons.
            valueGp.AddArc(0, 0, radius, radius, 180, 90);
            valueGp.AddLine(valueRect.Right, valueRect.Top, valueRect.Right, valueRect.Bottom);
            valueGp.AddArc(valueRect.Left, valueRect.Bottom - (radius), radius, radius, 90, 90);
            valueGp.CloseFigure();

            GraphicsPath plusGp = new GraphicsPath();
            plusGp.StartFigure();
            // Plus rounds only its top-right corner and minus only its bottom-right, so the three
            // shapes together give the control four rounded corners.
            plusGp.AddLine(plusRect.Left, plusRect.Bottom, plusRect.Left, valueRect.Top);
            plusGp.AddArc(plusRect.Right - (radius + 1), plusRect.Top + 0, radius, radius, 270, 90);
            plusGp.AddLine(plusRect.Right-1, plusRect.Bottom, plusRect.Left, plusRect.Bottom);
            plusGp.CloseFigure();

            GraphicsPath minusGp = new GraphicsPath();
            minusGp.StartFigure();
            minusGp.AddLine(minusRect.Left, minusRect.Top, minusRect.Right-1, minusRect.Top);
            minusGp.AddArc(minusRect.Right - (radius + 1), minusRect.Bottom - radius, radius, radius, 0, 90);
            minusGp.AddLine(minusRect.Left, minusRect.Bottom, minusRect.Left, minusRect.Top);
            minusGp.CloseFigure();



            Rectangle innerRect = new Rectangle(15, 0, model.ClientRectangle.Width - 16, model.ClientRectangle.Height);


            // Angle 90 runs the gradient from colorEnd at the top to colorStart at the bottom,
            // across the whole client area.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(model.ClientRectangle, colorEnd, colorStart, 90f);
            try
            {
                graphics.FillPath(gradientBrush, valueGp);
            }
            finally
            {
                if (gradientBrush != null) gradientBrush.Dispose();
            }

            // Each button gets its own brush, so one can show hover or pressed while the other
            // does not.
            SolidBrush plusAndMinusBrush = new SolidBrush(plusPressedColor);
            try
            {
                graphics.FillPath(plusAndMinusBrush, plusGp);
            }
            finally
            {
                if (plusAndMinusBrush != null) plusAndMinusBrush.Dispose();
            }

            plusAndMinusBrush = new SolidBrush(minusPressedColor);
            try
            {
                graphics.FillPath(plusAndMinusBrush, minusGp);
            }
            finally
            {
                if (plusAndMinusBrush != null) plusAndMinusBrush.Dispose();
            }


            // Outlines are drawn after all fills so that no fill covers them.
            Pen outlinePen = new Pen(colorOutline, 1);
            try
            {
                graphics.DrawPath(outlinePen, valueGp);
                graphics.DrawPath(outlinePen, plusGp);
                graphics.DrawPath(outlinePen, minusGp);
            }
            finally
            {
                if (outlinePen != null) outlinePen.Dispose();
            }

            SolidBrush brush = new SolidBrush(colorTextOuter);
            try
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
            }
            finally
            {
                if (brush != null) brush.Dispose();
            }
            valueStringRect = Rectangle.FromLTRB(clipRect.Left, clipRect.Top, plusRect.Left, minusRect.Bottom);

            Pen plusAndMinusPen = new Pen(colorOutline);
            try
            {
                // The first line divides the value area from the buttons, and the second divides
                // plus from minus.
                graphics.DrawLine(plusAndMinusPen, plusRect.Left, plusRect.Top, minusRect.Left, minusRect.Bottom-1);
                graphics.DrawLine(plusAndMinusPen, minusRect.Left, minusRect.Top, minusRect.Right, minusRect.Top);
            }
            finally
            {
                if (plusAndMinusPen != null) plusAndMinusPen.Dispose();
            }

            // Antialiasing is turned off so the short plus and minus strokes stay sharp
            // single-pixel lines.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            float contrast = 1f;
            // The glyphs are drawn black through ColorHelper.SetContrast, at contrast 1 when
            // enabled and at 0.55 when disabled.
            if (!model.Enabled)
            {
                contrast = 0.55f;
            }
            Color textColor = ColorHelper.SetContrast(contrast, Color.Black);
            Pen plusMinusPen = new Pen(textColor);
            try
            {
                // Each stroke reaches 2 pixels to each side of the button centre; for plusRect x
                // 108 to 120 and y 0 to 10, the one-pixel left shift gives centre (113, 5), so the
                // vertical stroke runs from y 3 to 7 and the horizontal one from x 111 to 115.
                int plusMinusExtentSize = 2;
                RectangleF plusMinusRect;
                float plusMinusCenterX;
                float plusMinusCenterY;

                plusMinusRect = RectangleF.FromLTRB(plusRect.Left, plusRect.Top, plusRect.Right, plusRect.Bottom);
                plusMinusRect.Offset(-1, 0);
                plusMinusCenterX = plusMinusRect.Left + (plusMinusRect.Width / 2);
                plusMinusCenterY = plusMinusRect.Top + (plusMinusRect.Height / 2);
                graphics.DrawLine(plusMinusPen, plusMinusCenterX, plusMinusCenterY - plusMinusExtentSize, plusMinusCenterX, plusMinusCenterY + plusMinusExtentSize);
                graphics.DrawLine(plusMinusPen, plusMinusCenterX - plusMinusExtentSize, plusMinusCenterY, plusMinusCenterX + plusMinusExtentSize, plusMinusCenterY);

                plusMinusRect = RectangleF.FromLTRB(minusRect.Left, minusRect.Top, minusRect.Right, minusRect.Bottom);
                plusMinusRect.Offset(-1, 0);
                plusMinusCenterX = plusMinusRect.Left + (plusMinusRect.Width / 2);
                plusMinusCenterY = plusMinusRect.Top + (plusMinusRect.Height / 2);
                graphics.DrawLine(plusMinusPen, plusMinusCenterX - plusMinusExtentSize, plusMinusCenterY, plusMinusCenterX + plusMinusExtentSize, plusMinusCenterY);
            }
            finally
            {
                if (plusMinusPen != null) plusMinusPen.Dispose();
            }

            // Outside keyboard editing the editor is given the formatted value on every paint,
            // while during an edit the typed text is kept as it is until EndEdit or CancelEdit.
            if (!lineEditor.KeyboardEditMode)
            {
                lineEditor.stringValue = valueClass.ToString();
            }
            lineEditor.OnPaint(graphics, model.Font, model);
        }
    }
}
