/*
 * Base user control for load-control algorithms: it defines their name, status, current limits,
 * time slicing and GUI layout values. Most of these are virtual members whose base bodies throw
 * Exceptions.Unreachable, so a subclass must override any it uses. Minimum and maximum current
 * live in Observable fields that default to 0 and 1000 mA, and their changes reach the virtual
 * OnMinCurrentValueChanged and OnMaxCurrentValueChanged hooks. Helpers convert between milliamps
 * and integer track-bar positions by scaling with LoadCurrentCoeff, and they also serve as the
 * TextBoxHTrackBar text callbacks. Before a DAC code tooltip is shown, DACCodeToolTipOpening is
 * raised so that listeners can supply its text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions.LDCTL
{
	public class LoadControlAlgo : ExtUserControlBase
	{
		#region ToolTip DACCode
		/// <summary>
		/// One tooltip is reused for every DAC code display; ShowToolTipDACCode clears it before
		/// each new showing.
		/// </summary>
		private MaximToolTip			m_ToolTipDACCode	= new MaximToolTip();
		/// <summary>
		/// ShowToolTipDACCode reads this only after raising DACCodeToolTipOpening, so a handler of
		/// that event can set the text for the tip about to appear.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string					DACCodeToolTipText	{ get; set; }
		internal event EventHandler<DACCodeToolTipOpeningEventArgs>	DACCodeToolTipOpening;
		#endregion ToolTip DACCode

		#region Algo
		/// <summary>
		/// The base getter throws Exceptions.Unreachable, so a derived algorithm must override it
		/// before anything reads it.
		/// </summary>
		[Browsable(false)]
		public virtual	string							AlgoName		{ get { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		public virtual	string							StatusText		{ get { throw Exceptions.Unreachable; } }
		#endregion Algo
		
		#region GUI Controls
		/// <summary>
		/// The scale between milliamps and track-bar positions, used by both conversion helpers;
		/// because the base throws, those conversions work only in subclasses that override it.
		/// </summary>
		[Browsable(false)]
		public virtual	double							LoadCurrentCoeff	{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		/// <summary>
		/// Format string passed to double.ToString by LoadCurrentString.
		/// </summary>
		[Browsable(false)]
		public virtual	string							LoadCurrentFloating	{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual	int								PreferredLabelWidth	{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual	int								PreferredRowHeight	{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		#endregion GUI Controls

		#region Serialization
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual	bool							EnableChecked		{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual	bool							ToggleButtonChecked	{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual	ToggleButton					SetToggleButton		{ get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		/// <summary>
		/// Raised by HandleToggleButtonClick, while EnableCheckedChanged below is raised by
		/// HandleCheckBoxEnableClick, each with this control as sender.
		/// </summary>
		public event	EventHandler					ToggleButtonChanged;
						internal	event	EventHandler	EnableCheckedChanged;
		#endregion Serialization

		#region Current Bounds
		/// <summary>
		/// The constructor hooks ValueChanged on both stores, so assigning MinCurrent_mA or
		/// MaxCurrent_mA reaches the virtual change handlers.
		/// </summary>
		private	Observable<double>  m_MinCurrent_mA	= new Observable<double>( 0, null );
		private	Observable<double>  m_MaxCurrent_mA	= new Observable<double>( 1000, null );

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MinCurrent_mA { get { return m_MinCurrent_mA.Value; } set { m_MinCurrent_mA.Value = value; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MaxCurrent_mA { get { return m_MaxCurrent_mA.Value; } set { m_MaxCurrent_mA.Value = value; } }
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual double LoadCurrentLowerLimit_mA { get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual double LoadCurrentUpperLimit_mA { get { throw Exceptions.Unreachable; } set { throw Exceptions.Unreachable; } }
		[Browsable(false)]
		public virtual double LoadCurrent_mA { get { throw Exceptions.Unreachable; } }
		#endregion Current Bounds

		#region Time Slice
		[Browsable(false)]
		public virtual int	TimeSlice_ms	{ get { throw Exceptions.Unreachable; } }

		/// <summary>
		/// Does nothing in the base class.
		/// </summary>
		public virtual void NextTimeSlice() {}
		#endregion Time Slice

		protected LoadControlAlgo()
		{
			// The base constructor runs before any subclass constructor, and the handlers dispatch
			// virtually, so overrides also see changes made during subclass construction.
			m_MinCurrent_mA.ValueChanged += OnMinCurrentValueChanged;
			m_MaxCurrent_mA.ValueChanged += OnMaxCurrentValueChanged;
		}

		protected virtual void OnMinCurrentValueChanged( object sender, EventArgs e ) {}
		protected virtual void OnMaxCurrentValueChanged( object sender, EventArgs e ) {}

		public virtual void UpdateHTrackBar() {}


		#region ToolTip DACCode
		[ System .Diagnostics .CodeAnalysis .SuppressMessage ( "Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed" ) ]
		protected void ShowToolTipDACCode( Control control, double current_mA )
		{
			// Clears any tip still showing, so only one DAC code tip is visible at a time.
			CloseToolTipDACCode();
			
			// Passes the current in mA to listeners; because this comes before ShowOnCursor, text
			// they put into DACCodeToolTipText is used for this showing.
			GUIThreading.InvokeEvent( DACCodeToolTipOpening, this, new DACCodeToolTipOpeningEventArgs( current_mA ) );
			
			m_ToolTipDACCode.ShowOnCursor( control, DACCodeToolTipText );
		}

		[ System .Diagnostics .CodeAnalysis .SuppressMessage ( "Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed" ) ]
		protected void CloseToolTipDACCode()
		{
			m_ToolTipDACCode.RemoveAll();
		}
		#endregion ToolTip DACCode


		#region GUI Controls
		protected void HandleCheckBoxEnableClick()
		{	GUIThreading.RaiseEvent( EnableCheckedChanged, this );	}
		protected void HandleToggleButtonClick()
		{	GUIThreading.RaiseEvent( ToggleButtonChanged, this );	}
		#endregion GUI Controls

		#region GUI Conversion
		/// <summary>
		/// Multiplies and truncates toward zero: with LoadCurrentCoeff 10, 12.34 mA gives 123. In
		/// an unchecked context an out-of-range product yields an unspecified int instead of
		/// throwing.
		/// </summary>
		protected int LoadCurrentToTrackBarValue( double current )
		{	return unchecked ( (int) ( current * LoadCurrentCoeff ) );	}
		/// <summary>
		/// Divides in double arithmetic: 123 with coeff 10 gives 12.3 mA, so the fraction dropped
		/// by the forward conversion does not come back; a zero coeff yields infinity or NaN rather
		/// than an exception.
		/// </summary>
		protected double TrackBarValueToLoadCurrent( int value )
		{	return value / LoadCurrentCoeff;	}
		
		protected string LoadCurrentString( double current )
		{	return current.ToString( LoadCurrentFloating );	}

		/// <remarks>
		/// <list type="bullet">
		///		<item>
		///			callback to TextBoxHTrackBar's <see cref="TextBoxHTrackBar.ValueToTextCallback"/>
		///		</item>
		/// </list>
		/// </remarks>
		protected string TextBoxHTrackBarCurrentValueToTextCallback( TextBoxHTrackBar caller, int value )
		{
			// Turns a track-bar position into displayed text by unscaling and then formatting.
			var current = TrackBarValueToLoadCurrent( value );
			return LoadCurrentString( current );
		}

		/// <remarks>
		/// <list type="bullet">
		///		<item>
		///			callback to TextBoxHTrackBar's <see cref="TextBoxHTrackBar.TextToValueCallback"/>
		///		</item>
		/// </list>
		/// </remarks>
		protected int TextBoxHTrackBarCurrentTextToValueCallback( TextBoxHTrackBar caller, string text )
		{
			// Parses the typed text, then scales and truncates the value to a track-bar position.
			var current = text.ConvertSignedOrDouble();
			return LoadCurrentToTrackBarValue( current );
		}
		#endregion GUI Conversion


		#region internal class DACCodeToolTipOpeningEventArgs
		/// <summary>
		/// EventArgs outputting Current in mA
		/// </summary>
		internal class DACCodeToolTipOpeningEventArgs : EventArgs
		{
			/// <summary>
			/// Current in mA
			/// </summary>
			public double 		Current_mA { get; private set; }

			/// <summary>
			/// The only place Current_mA is set, since its setter is private.
			/// </summary>
			public DACCodeToolTipOpeningEventArgs( double i_mA ) : base()
			{
				Current_mA	= i_mA;
			}
		}
		#endregion internal class DACCodeToolTipOpeningEventArgs
	}
}
