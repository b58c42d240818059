using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using AlraVio.Common.Editors;
using AlraVio.Common.Helpers;

namespace AlraVio
{
    /// <summary>
    /// The library's push button.
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    public class MaximButton : Button
    {
    }

    /// <summary>
    /// The push button under the name the Welrizo window uses.
    /// </summary>
    public class WelrevexButton : MaximButton
    {
    }

    /// <summary>
    /// The push button under the name the register viewer and the interrupt boxes use.
    /// </summary>
    public class GarmeRa : MaximButton
    {
    }

    [ToolboxBitmap(typeof(CheckBox))]
    public class MaximCheckBox : CheckBox
    {
    }

    [ToolboxBitmap(typeof(TabControl))]
    public class MaximTabControl : TabControl
    {
    }

    /// <summary>
    /// Group box whose body is filled with BackgroundColor.
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class MaximGroupBox : GroupBox
    {
        public Color BackgroundColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }

    public class WelrevexGroupBox : MaximGroupBox
    {
    }

    /// <summary>
    /// Status strip with three fixed labels: messages (taking the spare width), version info and
    /// connection status.
    /// </summary>
    public class MaximStatusStrip : StatusStrip
    {
        public ToolStripStatusLabel MessagesLabel { get; private set; }
        public ToolStripStatusLabel VersionInfoLabel { get; private set; }
        public ToolStripStatusLabel ConnectionStatusLabel { get; private set; }

        public MaximStatusStrip()
        {
            MessagesLabel = new ToolStripStatusLabel();
            MessagesLabel.Spring = true;
            MessagesLabel.TextAlign = ContentAlignment.MiddleLeft;
            VersionInfoLabel = new ToolStripStatusLabel();
            ConnectionStatusLabel = new ToolStripStatusLabel();
            Items.AddRange(new ToolStripItem[] { MessagesLabel, VersionInfoLabel, ConnectionStatusLabel });
        }
    }

    /// <summary>
    /// Base of the library's scroll bars; the dominant axis tells which way a derived bar runs.
    /// </summary>
    public class MaximScrollBar : Control
    {
        protected enum eDominateAxis
        {
            eXAxis,
            eYAxis
        }

        protected eDominateAxis dominateAxis = eDominateAxis.eYAxis;
    }

    /// <summary>
    /// State of one row of a custom-drawn list.
    /// </summary>
    [System.Flags]
    public enum MaximListViewItemStates
    {
        Default = 0,
        Selected = 1,
        Focused = 2,
        Hot = 4
    }

    /// <summary>
    /// Corner radii of a rounded control outline, in pixels.
    /// </summary>
    public class CustomRadius
    {
    }

    /// <summary>
    /// A pick-only combo box (as ComboBoxModel sets it up) drawn by itself, so that the text of
    /// the closed box follows TextAlign and the items of the open list follow TextAlignDropDownList.
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class MaximComboBox : ComboBox
    {
        private HorizontalAlignment textAlign = HorizontalAlignment.Left;
        private HorizontalAlignment textAlignDropDownList = HorizontalAlignment.Left;

        public MaximComboBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public virtual HorizontalAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(); }
        }

        public HorizontalAlignment TextAlignDropDownList
        {
            get { return textAlignDropDownList; }
            set { textAlignDropDownList = value; Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                // The closed box is drawn with the ComboBoxEdit state; list rows without it.
                HorizontalAlignment align = ((e.State & DrawItemState.ComboBoxEdit) != 0) ? TextAlign : TextAlignDropDownList;
                TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                if (align == HorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
                if (align == HorizontalAlignment.Right) flags |= TextFormatFlags.Right;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, flags);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// Numeric up-down painted by View: a value area that takes typed text through LineEditor,
    /// and plus and minus buttons. ValueClass holds the value, formats it by ValueType and keeps
    /// stepped and typed values within Minimum and Maximum (or MinimumFloat and MaximumFloat);
    /// values set from code are taken as given. Up and Down keys step, Enter or leaving the
    /// control takes the typed text, Escape drops it.
    /// </summary>
    [ToolboxBitmap(typeof(NumericUpDown))]
    public class MaximNumericUpDown : Control
    {
        internal bool hover, plusHover, plusPressed, minusHover, minusPressed;
        internal ValueClass valueClass = new ValueClass();
        private View view = new View();
        private LineEditor lineEditor = new LineEditor();

        public event EventHandler ValueChanged;

        public MaximNumericUpDown()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.Size = new Size(120, 21);
        }

        public long Value
        {
            get { return valueClass.ToValueInt(); }
            set
            {
                if (valueClass.ToValueInt() == value) return;
                valueClass.SetValue((int)value);
                OnValueChanged();
            }
        }

        public double ValueFloat
        {
            get { return valueClass.ToValueFloat(); }
            set
            {
                if (valueClass.ToValueFloat() == value) return;
                valueClass.SetValue(value);
                OnValueChanged();
            }
        }

        public long Minimum
        {
            get { return valueClass.intMinimum; }
            set { valueClass.intMinimum = (int)value; Invalidate(); }
        }

        public long Maximum
        {
            get { return valueClass.intMaximum; }
            set { valueClass.intMaximum = (int)value; Invalidate(); }
        }

        public long Increment
        {
            get { return valueClass.intInc; }
            set { valueClass.intInc = (int)value; }
        }

        public double MinimumFloat
        {
            get { return valueClass.floatMinimum; }
            set { valueClass.floatMinimum = value; Invalidate(); }
        }

        public double MaximumFloat
        {
            get { return valueClass.floatMaximum; }
            set { valueClass.floatMaximum = value; Invalidate(); }
        }

        public double IncrementFloat
        {
            get { return valueClass.floatInc; }
            set { valueClass.floatInc = value; }
        }

        public int DecimalPlaces
        {
            get { return valueClass.floatDecimalPlaces; }
            set { valueClass.floatDecimalPlaces = value; Invalidate(); }
        }

        public bool Thousands
        {
            get { return valueClass.Thousands; }
            set { valueClass.Thousands = value; Invalidate(); }
        }

        public bool EnforceMultiple
        {
            get { return valueClass.EnforceMultiple; }
            set { valueClass.EnforceMultiple = value; }
        }

        public eValueType ValueType
        {
            get { return valueClass.ValueType; }
            set { valueClass.ValueType = value; Invalidate(); }
        }

        protected virtual void OnValueChanged()
        {
            Invalidate();
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        private void Step(bool up)
        {
            if (lineEditor.KeyboardEditMode) valueClass.ValueAsString = lineEditor.EndEdit();
            if (up) valueClass.IncValue(); else valueClass.DecValue();
            OnValueChanged();
        }

        private void EndEdit()
        {
            if (!lineEditor.KeyboardEditMode) return;
            // ToValueInt parses the pending text by ValueType and clamps it.
            valueClass.ValueAsString = lineEditor.EndEdit();
            valueClass.ToValueInt();
            OnValueChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            view.Draw(this, valueClass, e.Graphics, lineEditor);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            hover = true;
            plusHover = view.plusRect.Contains(e.Location);
            minusHover = view.minusRect.Contains(e.Location);
            Invalidate();
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = plusHover = minusHover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                plusPressed = view.plusRect.Contains(e.Location);
                minusPressed = view.minusRect.Contains(e.Location);
                if (plusPressed || minusPressed) Step(plusPressed);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            plusPressed = minusPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Step(e.KeyCode == Keys.Up);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                EndEdit();
            else if (e.KeyChar == (char)Keys.Escape)
                lineEditor.CancelEdit();
            else
                lineEditor.OnKeyPress(e.KeyChar);
            e.Handled = true;
            Invalidate();
            base.OnKeyPress(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            EndEdit();
            base.OnLostFocus(e);
        }
    }
}

namespace AlraVio.Controls
{
    /// <summary>
    /// Names the namespace that the MAX17320 wizard imports; the controls themselves stand in
    /// namespace AlraVio.
    /// </summary>
    static class NamespaceDoc
    {
    }
}
