using System.Drawing;
using System.Windows.Forms;

namespace AlraVio.Common.Editors
{
    /// <summary>
    /// One-line text editor painted inside a host control's ClientRectangle. The host shows its
    /// value through stringValue; typing starts a keyboard edit that replaces that text until the
    /// host ends it with EndEdit or CancelEdit.
    /// </summary>
    class LineEditor
    {
        private string text = string.Empty;
        private bool keyboardEditMode = false;

        public Rectangle ClientRectangle { get; set; }

        public bool KeyboardEditMode
        {
            get { return keyboardEditMode; }
        }

        public string stringValue
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// The first key of an edit clears the shown value; Backspace removes the last character.
        /// </summary>
        public void OnKeyPress(char c)
        {
            if (!keyboardEditMode)
            {
                text = string.Empty;
                keyboardEditMode = true;
            }
            if (c == '\b')
            {
                if (text.Length > 0) text = text.Substring(0, text.Length - 1);
            }
            else if (!char.IsControl(c))
            {
                text += c;
            }
        }

        /// <summary>
        /// Ends the edit and returns the typed text.
        /// </summary>
        public string EndEdit()
        {
            keyboardEditMode = false;
            return text;
        }

        public void CancelEdit()
        {
            keyboardEditMode = false;
        }

        public void OnPaint(Graphics graphics, Font font, Control control)
        {
            Rectangle rect = ClientRectangle;
            rect.X += 4;
            rect.Width -= 4;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            Color textColor = control.Enabled ? control.ForeColor : Color.Gray;
            using (SolidBrush brush = new SolidBrush(textColor))
            {
                graphics.DrawString(text, font, brush, rect, sf);
            }
            if (keyboardEditMode)
            {
                // The caret stands after the last typed character.
                float x = rect.X + graphics.MeasureString(text, font, rect.Width, sf).Width;
                using (Pen pen = new Pen(textColor))
                {
                    graphics.DrawLine(pen, x, rect.Top + 4, x, rect.Bottom - 4);
                }
            }
        }
    }
}

namespace AlraVio.Common.WinApi
{
    /// <summary>
    /// Names the namespace that View.cs imports; the controls need no native calls under it.
    /// </summary>
    static class NativeMethods
    {
    }
}
