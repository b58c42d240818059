/*
 * Draws a dial whose scale maps values linearly onto a 270-degree arc. ValueToAngle clamps a value
 * into MinimumValue..MaximumValue and turns it into an angle, ResetTicks caches eleven tick angles
 * with their labels, and each hand stores the angle that SetAngle gives it. A hand's read-out is
 * separate: setting a ValueLabelLayer's Value does not move its hand. MinimumValue, MaximumValue
 * and TickLabelFormat neither repaint nor re-lay the ticks, so a change to them needs ResetTicks
 * and new SetAngle calls. OnPaint draws the ring, scale, ticks, title and read-outs, then the
 * hands and hub on top.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// A dial over MinimumValue..MaximumValue on a 270 degree scale, with a title, labelled
	/// ticks and up to two hands (primary and secondary), each with its value read out under the
	/// hub.
	/// </summary>
	public class RadialGauge : Control
	{
		#region Class values
		public enum HandName
		{
			Primary,
			Secondary,
		}

		/// <summary>
		/// Angles grow clockwise because y points down. So 135 is lower left, the scale ends at 405
		/// (that is, 45, lower right), and the gap is at the bottom.
		/// </summary>
		const float StartAngle	= 135f;		// degrees clockwise from 3 o'clock, at MinimumValue
		const float SweepAngle	= 270f;
		/// <summary>
		/// Ten steps give eleven ticks; on 0..100 they fall at 0, 10, ..., 100.
		/// </summary>
		const int NumOfTickSteps = 10;

		/// <summary>
		/// A hand of the dial; it points at an angle on the scale.
		/// </summary>
		public class HandLayer
		{
			readonly RadialGauge m_Owner;
			readonly Color m_Color;

			public string Name { get; set; }

			/// <summary>
			/// Degrees clockwise from 3 o'clock.
			/// </summary>
			public float Angle { get; private set; }

			internal HandLayer(RadialGauge owner, Color color)
			{
				this.m_Owner = owner;
				this.m_Color = color;
				this.Angle = StartAngle;
			}

			/// <summary>
			/// Points the hand at the value on the gauge's scale; values beyond it stop at the
			/// ends.
			/// </summary>
			public void SetAngle(RadialGauge gauge, double value)
			{
				// The angle comes from the scale of the gauge passed in, while the repaint is
				// asked of the owning gauge.
				this.Angle = gauge.ValueToAngle(value);
				this.m_Owner.Invalidate();
			}

			internal void Draw(Graphics g, PointF center, float length)
			{
				// With y down, 270 degrees gives cos 0 and sin -1, so the tip is straight above
				// the centre. This is value 50 on 0..100.
				double radians = this.Angle * Math.PI / 180;
				PointF tip = new PointF(center.X + (float)(length * Math.Cos(radians)), center.Y + (float)(length * Math.Sin(radians)));
				using (Pen pen = new Pen(this.m_Color, 3f) { StartCap = LineCap.Round, EndCap = LineCap.ArrowAnchor })
					g.DrawLine(pen, center, tip);
			}
		}

		/// <summary>
		/// The read-out of a hand's value, with its unit.
		/// </summary>
		public class ValueLabelLayer
		{
			readonly RadialGauge m_Owner;

			internal readonly Color Color;

			public string Unit
			{
				get { return this.m_Unit; }
				set { this.m_Unit = value; this.m_Owner.Invalidate(); }
			} string m_Unit;

			public double Value
			{
				get { return this.m_Value; }
				set { this.m_Value = value; this.m_Owner.Invalidate(); }
			} double m_Value;

			internal ValueLabelLayer(RadialGauge owner, Color color)
			{
				this.m_Owner = owner;
				this.Color = color;
			}

			public override string ToString()
			{
				// "0.###" keeps up to three decimals. 3.14159 with unit "V" gives "3.142 V", and a
				// null unit gives "3.142" once TrimEnd drops the trailing space.
				return (this.m_Value.ToString("0.###") + " " + this.m_Unit).TrimEnd();
			}
		}
		#endregion



		#region Properties
		[Browsable(false)]
		public HandLayer PrimaryHand { get; private set; }
		[Browsable(false)]
		public HandLayer SecondaryHand { get; private set; }
		[Browsable(false)]
		public ValueLabelLayer PrimaryValueLabel { get; private set; }
		[Browsable(false)]
		public ValueLabelLayer SecondaryValueLabel { get; private set; }

		[Browsable(false)]
		public string PrimaryHandUnit { get { return this.PrimaryValueLabel.Unit; } }
		[Browsable(false)]
		public string SecondaryHandUnit { get { return this.SecondaryValueLabel.Unit; } }

		[DefaultValue(false)]
		public bool PrimaryHandVisible
		{
			get { return this.m_PrimaryHandVisible; }
			set { this.m_PrimaryHandVisible = value; this.Invalidate(); }
		} bool m_PrimaryHandVisible;

		[DefaultValue(false)]
		public bool SecondaryHandVisible
		{
			get { return this.m_SecondaryHandVisible; }
			set { this.m_SecondaryHandVisible = value; this.Invalidate(); }
		} bool m_SecondaryHandVisible;

		[DefaultValue(0.0)]
		public double MinimumValue { get; set; }

		[DefaultValue(100.0)]
		public double MaximumValue { get; set; } = 100;

		/// <summary>
		/// Number format of the tick labels.
		/// </summary>
		[DefaultValue("0")]
		public string TickLabelFormat { get; set; } = "0";

		[DefaultValue(null)]
		public string Title
		{
			get { return this.m_Title; }
			set { this.m_Title = value; this.Invalidate(); }
		} string m_Title;

		List<KeyValuePair<float, string>> m_Ticks = new List<KeyValuePair<float, string>>();
		#endregion



		#region Constructor
		public RadialGauge()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor				= Color.White;
			this.PrimaryHand			= new HandLayer(this, Color.Firebrick);
			this.SecondaryHand			= new HandLayer(this, Color.RoyalBlue);
			this.PrimaryValueLabel		= new ValueLabelLayer(this, Color.Firebrick);
			this.SecondaryValueLabel	= new ValueLabelLayer(this, Color.RoyalBlue);
			// The initializers have already set 0..100 and "0", so the first ticks read 0 to 100.
			this.ResetTicks();
		}

		protected override Size DefaultSize
		{
			get { return new Size(200, 200); }
		}
		#endregion



		#region Public methods
		/// <summary>
		/// Lays the tick labels out again from MinimumValue, MaximumValue and TickLabelFormat.
		/// </summary>
		public void ResetTicks()
		{
			this.m_Ticks.Clear();
			for (int i = 0; i <= NumOfTickSteps; ++i)
			{
				// For i = 3 on 0..100 the value is 30, at angle 135 + 270 * 0.3 = 216, labelled
				// "30".
				double value = this.MinimumValue + (this.MaximumValue - this.MinimumValue) * i / NumOfTickSteps;
				this.m_Ticks.Add(new KeyValuePair<float, string>(this.ValueToAngle(value), value.ToString(this.TickLabelFormat)));
			}
			this.Invalidate();
		}

		public float ValueToAngle(double value)
		{
			double span = this.MaximumValue - this.MinimumValue;
			// A zero span puts every value at StartAngle instead of dividing by zero.
			double ratio = (span == 0) ? 0 : (value - this.MinimumValue) / span;
			// Clamping holds a value outside the range at an end. For example, 120 on 0..100 gives
			// ratio 1.2, which is cut to 1, giving angle 405.
			ratio = Math.Max(0, Math.Min(1, ratio));
			return (float)(StartAngle + SweepAngle * ratio);
		}
		#endregion



		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// The radius is four pixels short of half the smaller side, so 200x200 gives 96. At 10
			// or less, that is 28 pixels across or fewer, nothing is drawn.
			float radius = Math.Min(this.ClientSize.Width, this.ClientSize.Height) / 2f - 4;
			if (radius <= 10)
				return;
			PointF center = new PointF(this.ClientSize.Width / 2f, this.ClientSize.Height / 2f);
			RectangleF dial = new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);

			using (Pen pen = new Pen(Color.DimGray, 2f))
				g.DrawEllipse(pen, dial);
			// The scale sits inside the ring by 12% of the radius; at radius 96 its own radius is
			// 84.48.
			RectangleF scale = RectangleF.Inflate(dial, -radius * 0.12f, -radius * 0.12f);
			using (Pen pen = new Pen(Color.Black, 2f))
				g.DrawArc(pen, scale, StartAngle, SweepAngle);

			StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			float scaleRadius = scale.Width / 2;
			using (Pen pen = new Pen(Color.Black, 1.5f))
			using (Font font = new Font(this.Font.FontFamily, Math.Max(6f, radius / 11f)))
			{
				foreach (KeyValuePair<float, string> tick in this.m_Ticks)
				{
					double radians = tick.Key * Math.PI / 180;
					float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
					// Each tick runs inward from the scale by 8% of the radius, and its label is
					// centred 20% of the radius inside the scale.
					g.DrawLine(pen, center.X + scaleRadius * cos, center.Y + scaleRadius * sin,
						center.X + (scaleRadius - radius * 0.08f) * cos, center.Y + (scaleRadius - radius * 0.08f) * sin);
					float labelRadius = scaleRadius - radius * 0.2f;
					g.DrawString(tick.Value, font, Brushes.Black, center.X + labelRadius * cos, center.Y + labelRadius * sin, centered);
				}
			}

			using (Font font = new Font(this.Font.FontFamily, Math.Max(7f, radius / 12f), FontStyle.Bold))
			{
				if (!string.IsNullOrEmpty(this.m_Title))
					g.DrawString(this.m_Title, font, Brushes.Black, center.X, center.Y - radius * 0.35f, centered);

				// Read-outs start below the hub by 22% of the radius and stack one font height
				// apart, primary first.
				float y = center.Y + radius * 0.22f;
				foreach (KeyValuePair<HandLayer, ValueLabelLayer> each in this.visibleHands())
				{
					// A hand named "In" with value 3 and unit "V" shows "In: 3 V"; without a name
					// it shows only "3 V".
					string text = string.IsNullOrEmpty(each.Key.Name) ? each.Value.ToString() : each.Key.Name + ": " + each.Value;
					using (Brush brush = new SolidBrush(each.Value.Color))
						g.DrawString(text, font, brush, center.X, y, centered);
					y += font.Height;
				}
			}

			// Hands are drawn after the text so they lie over it, and the hub comes last to cover
			// their bases. Each hand is 90% of the scale radius long.
			foreach (KeyValuePair<HandLayer, ValueLabelLayer> each in this.visibleHands())
				each.Key.Draw(g, center, scaleRadius * 0.9f);
			g.FillEllipse(Brushes.DimGray, center.X - 5, center.Y - 5, 10, 10);
		}

		private IEnumerable<KeyValuePair<HandLayer, ValueLabelLayer>> visibleHands()
		{
			// Both visibility flags start false, so no hand or read-out shows until one is set.
			if (this.m_PrimaryHandVisible)
				yield return new KeyValuePair<HandLayer, ValueLabelLayer>(this.PrimaryHand, this.PrimaryValueLabel);
			if (this.m_SecondaryHandVisible)
				yield return new KeyValuePair<HandLayer, ValueLabelLayer>(this.SecondaryHand, this.SecondaryValueLabel);
		}
		#endregion
	}
}
