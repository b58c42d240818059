/*
 * Draws a round indicator light. LEDBox fills a centred circle whose colour comes from LEDState
 * and Enabled, and repaints when either changes. LEDButton tracks mouse enter and leave to paint a
 * hover fill in OnPaintBackground, beneath the circle that LEDBox's OnPaint then draws on top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	public enum LEDState
	{
		Off,
		Lit,
	}

	/// <summary>
	/// A round indicator light.
	/// </summary>
	public class LEDBox : Control
	{
		[DefaultValue(LEDState.Off)]
		public LEDState LEDState
		{
			get { return this.m_LEDState; }
			set
			{
				// Returning on an unchanged state skips a needless repaint.
				if (this.m_LEDState == value)
					return;
				this.m_LEDState = value;
				this.Invalidate();
			}
		} LEDState m_LEDState;

		public LEDBox()
		{
			// SupportsTransparentBackColor must be on before BackColor is set to Transparent
			// below, or the setter throws. ResizeRedraw repaints the whole centred circle on
			// resize.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.Selectable, false);
			this.BackColor = Color.Transparent;
		}

		protected override Size DefaultSize
		{
			get { return new Size(16, 16); }
		}

		/// <summary>
		/// Ignores proposedSize, so auto-sizing layouts keep the light at 16x16.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(16, 16);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Leaves 2 pixels on each side for the outline. A 16x16 control gets a 12-pixel circle
			// at (2, 2), and one 4 pixels or less across draws nothing.
			int diameter = Math.Min(this.ClientSize.Width, this.ClientSize.Height) - 4;
			if (diameter <= 0)
				return;
			Rectangle rect = new Rectangle((this.ClientSize.Width - diameter) / 2,
				(this.ClientSize.Height - diameter) / 2, diameter, diameter);

			// Off is a dark red, not blank; a disabled control overrides both states with grey.
			Color color = (this.m_LEDState == LEDState.Lit) ? Color.Red : Color.FromArgb(96, 32, 32);
			if (!this.Enabled)
				color = ControlPaint.Light(Color.Gray);

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush brush = new SolidBrush(color))
				e.Graphics.FillEllipse(brush, rect);
			using (Pen pen = new Pen(Color.FromArgb(64, 64, 64)))
				e.Graphics.DrawEllipse(pen, rect);
		}
	}

	/// <summary>
	/// An indicator light that can be clicked; while the mouse is over it its background turns
	/// HoverBackColor (Color.Empty: no highlight, so it does not look clickable).
	/// </summary>
	public class LEDButton : LEDBox
	{
		public static Color DefaultHoverBackColor
		{
			get { return SystemColors.GradientInactiveCaption; }
		}

		public Color HoverBackColor
		{
			get { return this.m_HoverBackColor; }
			set { this.m_HoverBackColor = value; this.Invalidate(); }
		} Color m_HoverBackColor = DefaultHoverBackColor;

		bool m_Hovered;

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.m_Hovered = true;
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.m_Hovered = false;
			this.Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// There is no fill while the control is disabled or when HoverBackColor is Empty.
			if (this.m_Hovered && this.Enabled && !this.m_HoverBackColor.IsEmpty)
			{
				using (Brush brush = new SolidBrush(this.m_HoverBackColor))
					e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
		}
	}
}
