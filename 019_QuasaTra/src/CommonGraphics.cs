/*
 * Static drawing helpers for owner-painted controls: background clearing, smoothing mode, text
 * drawing that follows alignment, right-to-left and the enabled state, and GraphicsPath builders
 * for a rounded box and a pill outline. Each method works on the Graphics it is given, and the
 * path builders return a new GraphicsPath that the caller owns and should dispose.
 */
using System.Drawing;
using System.Windows.Forms;

class CommonGraphics
{
    internal static void ClearBackground(Graphics graphics, System.Windows.Forms.Control control)
    {
        // A transparent control with a parent takes the parent's color, or white when the parent
        // is transparent too; without a parent the control's own BackColor is used, whatever it
        // is.
        if (control.BackColor == Color.Transparent && control.Parent != null)
        {
            if (control.Parent.BackColor != Color.Transparent)
            {
                graphics.Clear(control.Parent.BackColor);
            }
            else
            {
                graphics.Clear(Color.White);
            }
        }
        else
        {
            graphics.Clear(control.BackColor);
        }
    }

    internal static void InitializeDefaultMode(Graphics graphics)
    {
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
    }

	internal static void DrawDebugRectangle(Graphics graphics, Color color, Rectangle rect)
    {
        using (Pen pen = new Pen(color, 3))
        {
            graphics.DrawRectangle(pen, rect);
        }
    }

    internal static void DrawText(Graphics graphics, Control control, ContentAlignment alignment, RightToLeft rightToLeft, Rectangle rectangle)
    {
        // Justify text alignment according to RightToLeft
        ContentAlignment actualAlignment = alignment;

        // Right-to-left mirrors left and right alignments; the three center alignments stay as
        // they are.
        if (rightToLeft == RightToLeft.Yes)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft: actualAlignment = ContentAlignment.TopRight; break;
                case ContentAlignment.TopCenter: break;
                case ContentAlignment.TopRight: actualAlignment = ContentAlignment.TopLeft; break;
                case ContentAlignment.MiddleLeft: actualAlignment = ContentAlignment.MiddleRight; break;
                case ContentAlignment.MiddleCenter: break;
                case ContentAlignment.MiddleRight: actualAlignment = ContentAlignment.MiddleLeft; break;
                case ContentAlignment.BottomLeft: actualAlignment = ContentAlignment.BottomRight; break;
                case ContentAlignment.BottomCenter: break;
                case ContentAlignment.BottomRight: actualAlignment = ContentAlignment.BottomLeft; break;
            }
        }

        using (Brush foreBrush = new SolidBrush(control.ForeColor))
        {
            // This starting value is kept only if the alignment is none of the nine cases below.
            TextFormatFlags format = TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;

            switch (actualAlignment)
            {
                case ContentAlignment.TopLeft: format = (TextFormatFlags.Default); break;
                case ContentAlignment.TopCenter: format = TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.TopRight: format = TextFormatFlags.Right; break;
                case ContentAlignment.MiddleLeft: format = TextFormatFlags.VerticalCenter; break;
                case ContentAlignment.MiddleCenter: format = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter; break;
                case ContentAlignment.MiddleRight: format = TextFormatFlags.Right | TextFormatFlags.VerticalCenter; break;
                case ContentAlignment.BottomLeft: format = TextFormatFlags.Bottom; break;
                case ContentAlignment.BottomCenter: format = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.BottomRight: format = TextFormatFlags.Bottom | TextFormatFlags.Right; break;
            }

            // WordBreak is added after the switch so every alignment wraps long text.
            format |= TextFormatFlags.WordBreak;

            Color foreColor = control.ForeColor;
            // A disabled control draws gray text regardless of ForeColor.
            if (!control.Enabled) foreColor = Color.Gray;

            TextRenderer.DrawText(graphics, control.Text, control.Font, rectangle, foreColor, format);
            
            // Clears any transform on the Graphics, which also affects what the caller draws
            // afterwards.
            graphics.ResetTransform();
        }
    }
    internal static System.Drawing.Drawing2D.GraphicsPath BuildArcBoxPath(Rectangle rectangle)
    {
        System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
        gfxPath.StartFigure();

        // Right and Bottom lie one past the last pixel, so offsetting by diameter + 1 puts the far
        // corners on the last pixel: for a rectangle 20 wide at x 0 the top-right arc spans x 14
        // to 19.
        int diameter = 5;
        gfxPath.AddArc(rectangle.Left, rectangle.Top, diameter, diameter, 180, 90);
        gfxPath.AddArc(rectangle.Right - (diameter + 1), rectangle.Top, diameter, diameter, 270, 90);
        gfxPath.AddArc(rectangle.Right - (diameter + 1), rectangle.Bottom - (diameter + 1), diameter, diameter, 0, 90);
        gfxPath.AddArc(rectangle.Left, rectangle.Bottom - (diameter + 1), diameter, diameter, 90, 90);
        gfxPath.CloseFigure();

        return gfxPath;
    }


    internal static System.Drawing.Drawing2D.GraphicsPath BuildArcPillPath(Rectangle rectangle)
    {
        System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
        gfxPath.StartFigure();

		// Both half circles have a fixed 13-pixel diameter whatever the rectangle height, starting
		// one pixel below its top; CloseFigure joins them with straight top and bottom edges. For
		// a rectangle 50 wide at x 0 the right arc ends at x 48.
		int diameter = 13;
		gfxPath.AddArc(rectangle.X, rectangle.Y+1, diameter, diameter, 90, 180);
		gfxPath.AddArc(rectangle.Right-15, rectangle.Y+1, diameter, diameter, 270, 180);
        gfxPath.CloseFigure();

        return gfxPath;
    }

}
