/*
 * Owner-drawn slider control that keeps its position internally as a percentage (0 to 100) of the
 * MinValue to MaxValue range. The knob is KNOBWIDTH pixels wide, scaled by the parent HBMainWin's
 * StretchX when there is one. A left-button press on the knob starts a drag. Each move updates
 * SliderValue and reports it through SliderTarget.OnMoveSlider, and on release OnSliderChanged
 * fires only if the knob actually moved. Hovering switches State between BS_SELECTED and BS_READY,
 * which repaints, but painting draws nothing unless PlainBackground is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for HBSlider.
	/// </summary>
	public class HBSlider : System.Windows.Forms.Control, IReferenceFrame
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#endregion

		#region public members
		/// Slider Target is informed of user manipulation of the slider handle.
		public ISliderTarget SliderTarget;

		// IReferenceFrame members
		public Rectangle ReferenceFrame
		{
			get {
				return nRectRefFrame;
			}

			set {
				nRectRefFrame = value;
			}
		}

		// properties
		public float MaxValue
		{
			get {
				return (fMaxValue);
			}
			set {
				fMaxValue = value;
			}
		}
		public float MinValue
		{
			get {
				return (fMinValue);
			}
			set {
				fMinValue = value;
			}
		}

		public bool PlainBackground
		{
			get {
				return bPlainBackground;
			}

			set {
				bPlainBackground = value;
			}
		}
		public bool DarkBackground
		{
			get {
				return bDarkBackground;
			}

			set {
				bDarkBackground = value;
			}
		}

		public HBMainWin.ButtonStates State
		{
			get {
				return nState;
			}

			set {
				nState = value;
				// Repaints at once so a hover state change shows without waiting for another
				// invalidation.
				Refresh ();
			}
		}
		
        public bool Vertical
		{
			get 
			{
				return bVertical;
			}
			set
			{
				bVertical = value;
			}
		}

		public float SliderValue 
		{
			get 
			{
				// Maps the stored percentage back into user units. With min -10, max 10 and 75
				// stored: 75 * 20 / 100 - 10 = 5.
				return (fSliderValue * (fMaxValue - fMinValue) / 100.0f + fMinValue);
			}

			set 
			{ 
				// Clamps to the range before conversion, so the stored percentage never leaves 0
				// to 100.
				if (value > fMaxValue)
					value = fMaxValue;
				else if (value < fMinValue)
					value = fMinValue;
				
				// With min -10, max 10 and value 5: 100 * 15 / 20 = 75. Equal min and max would
				// divide by zero.
				float fNew = 100.0f * (value - fMinValue) / (fMaxValue - fMinValue);
				// An unchanged position skips the invalidate and Update work entirely.
				if (fNew == fSliderValue)
					return;

				float fOld = fSliderValue;
				fSliderValue = fNew;

				// figure out new (x) strech from parent window
				float nStretch = 1.0f;
				HBMainWin win = Parent as HBMainWin;
				if (win != null)
					nStretch = win.StretchX;

				// calculate the union of both knobs location to 
				// invalidate the minimum area
				int nLeft = 0;
				// The invalidated strip covers both the old and new knob. With width 117, stretch
				// 1 and a 100 pixel track, moving from 20 to 50 gives left 20, right 50 + 17 = 67.
				int nRight = Width;
				if (fSliderValue > fOld) 
				{
					nLeft = (int) ((Width - KNOBWIDTH * nStretch) * fOld / 100.0f);
					nRight = (int) ((Width - KNOBWIDTH * nStretch) * fNew / 100.0f);
				}
				else
				{
					nLeft = (int) ((Width - KNOBWIDTH * nStretch) * fNew / 100.0f);			
					nRight = (int) ((Width - KNOBWIDTH * nStretch) * fOld / 100.0f);
				}
				nRight += (int) (KNOBWIDTH * nStretch + 0.5);

				Rectangle rInvalid = new Rectangle (nLeft, 0, nRight - nLeft, Height);
				Invalidate (rInvalid);
				// Update paints the invalidated strip immediately, so the knob tracks the mouse
				// during a drag.
				Update ();
			}
		}
		#endregion

		#region private member

		static int KNOBWIDTH = 17;
		private float fMaxValue = 100;
		protected HBMainWin.ButtonStates nState = HBMainWin.ButtonStates.BS_DISABLED;
		protected Rectangle nRectRefFrame = new Rectangle (0, 0, 0, 0);

		private Point mouseDownCursorLocation;
		/// <summary>
		/// Stored as a percentage, not in user units. MinValue and MaxValue changes alone leave it
		/// untouched.
		/// </summary>
		private float fSliderValue = 0;
		private float fMinValue = 0;
		private float fDoubleClickReturnPosition = 0;
		private int nKnobX = 0;
		private int nMouseDownOffset = 0;
		private bool bSliderMoved = false;
		private bool bMouseInKnob = false;
		private bool bVertical = false;
		private bool bPlainBackground = false;
		private bool bDarkBackground = false;
		#endregion



		public HBSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Turns click and double-click detection on or off together. The value given is where
		/// OnDoubleClick sends the knob.
		/// </summary>
		public void AllowDoubleClick (bool bAllow, float fValue)
		{
			SetStyle (ControlStyles.StandardClick, bAllow);
			SetStyle (ControlStyles.StandardDoubleClick, bAllow);

			fDoubleClickReturnPosition = fValue;
		}

		#region Event Handlers

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			SuspendLayout ();
			try
			{
				// determine stretch factor
				float nStretch = 1.0f;
				HBMainWin win = Parent as HBMainWin;
				if (win != null)
				{
					nStretch = win.StretchX;
					float yStretch = win.StretchY;
				}
				else
				{
					float yStretch = (float) Height / KNOBWIDTH;
				}

				// adjust knob position based on stretch factor
				nKnobX = (int) ((Width - KNOBWIDTH * nStretch) * fSliderValue / 100.0f);

				// paint state background
				if (PlainBackground)
				{
					// the line runs between the knob centres at either end
					int nLineStart = (int) ((KNOBWIDTH >> 1) * nStretch);
					// The line stops half a scaled knob width from each edge, so it spans the knob
					// centres at both extremes.
					int nLineEnd = Width - nLineStart;

					switch (nState)
					{

						case HBMainWin.ButtonStates.BS_READY:
							// The dark background swaps the normal text colour for yellow so the
							// line stays visible.
							Pen p0 = bDarkBackground ? new Pen(HBMainWin.YellowColor, 2) : 
								 new Pen (HBMainWin.StudioTextEnabledColor, 2);
							pe.Graphics.DrawLine (p0, 
								nLineStart,
								Height >> 1,
								nLineEnd,
								Height >> 1);
							pe.Graphics.DrawImage (Properties.Resources.knob_active, nKnobX, 
								0, (int) (KNOBWIDTH * nStretch), Height);
							break;
						case HBMainWin.ButtonStates.BS_SELECTED:
							Pen p1 = bDarkBackground ? new Pen(HBMainWin.YellowSelectedColor, 2) : 
									new Pen (HBMainWin.StudioTextEnabledColor, 2);
							pe.Graphics.DrawLine (p1, 
								nLineStart,
								Height >> 1,
								nLineEnd,
								Height >> 1);
							pe.Graphics.DrawImage (Properties.Resources.knob_selected, nKnobX, 
								0, (int) (KNOBWIDTH * nStretch), Height);
							break;
						case HBMainWin.ButtonStates.BS_ACTIVE:
							Pen p2 = bDarkBackground ? new Pen(HBMainWin.YellowSelectedColor, 2) : 
								 new Pen (HBMainWin.StudioTextEnabledColor, 2);
							pe.Graphics.DrawLine (p2, 
								nLineStart,
								Height >> 1,
								nLineEnd,
								Height >> 1);
							pe.Graphics.DrawImage (Properties.Resources.knob_active, nKnobX, 
								0, (int) (KNOBWIDTH * nStretch), Height);
							break;
						case HBMainWin.ButtonStates.BS_DISABLED:
						default:
							Pen p3 = new Pen (HBMainWin.TextDisabledColor, 2);
							pe.Graphics.DrawLine (p3, 
								nLineStart,
								Height >> 1,
								nLineEnd,
								Height >> 1);
							pe.Graphics.DrawImage (Properties.Resources.knob_disabled, nKnobX,
								0, (int) (KNOBWIDTH * nStretch), Height);
							break;
					}
				}
			}
			catch	{}

			ResumeLayout ();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			bSliderMoved = false;
			bMouseInKnob = false;

			base.OnMouseEnter (e);

			if (nState != HBMainWin.ButtonStates.BS_DISABLED)
				State = HBMainWin.ButtonStates.BS_SELECTED;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			if (nState != HBMainWin.ButtonStates.BS_DISABLED)
				State = HBMainWin.ButtonStates.BS_READY;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			bSliderMoved = false;
			bMouseInKnob = false;

			base.OnMouseDown (e);

			// Drags start only on an enabled slider with the left button. Both flags were cleared
			// above, so a press outside the knob leaves the slider inert.
			if(nState != HBMainWin.ButtonStates.BS_DISABLED && e.Button == MouseButtons.Left)
			{
				mouseDownCursorLocation = e.Location;

				float nStretch = 1.0f;
				HBMainWin win = Parent as HBMainWin;
				if (win != null)
				{
					nStretch = win.StretchX;
				}

				// Let's find out if mouse is within knob area
				if (mouseDownCursorLocation.X >= nKnobX && 
					mouseDownCursorLocation.X <= (nKnobX + KNOBWIDTH * nStretch))
				{
					// Remembers where inside the knob the press landed, so the knob does not jump
					// to put its left edge under the cursor.
					nMouseDownOffset = mouseDownCursorLocation.X - nKnobX;
					bMouseInKnob = true;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			
			// The target hears about a committed change only once per drag, on release, and only
			// if some move was seen.
			if (bSliderMoved)
				SliderTarget.OnSliderChanged (this);

			bSliderMoved = false;
			bMouseInKnob = false;
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if(bMouseInKnob)
			{
				float fDiff;
				// In vertical mode upward movement counts as positive. This difference only
				// decides whether a move happened; the position below is always taken from X.
				if (!bVertical)
				{
					Point p = e.Location;
					fDiff = p.X - mouseDownCursorLocation.X;
				}
				else
				{
					fDiff = mouseDownCursorLocation.Y - e.Location.Y;
				}
				
				
				if (fDiff != 0)
				{
					bSliderMoved = true;

					float nStretch = 1.0f;
					HBMainWin win = Parent as HBMainWin;
					if (win != null)
						nStretch = win.StretchX;
				
					// calculate new position based on user gesture
					float fRange = Width - KNOBWIDTH * nStretch;
					// Width 117, stretch 1 gives a 100 pixel range. With min 0, max 10, mouse X 60
					// and offset 5: 55 * 10 / 100 = 5.5. The knob is then drawn at 55, keeping the
					// grab point under the cursor.
					float NewPos = (e.Location.X - nMouseDownOffset) * (fMaxValue - fMinValue) /
						fRange + fMinValue;

					// set position and inform listener
					SliderValue = NewPos;
					// Reports the clamped SliderValue, not NewPos, so listeners never see
					// out-of-range values.
					SliderTarget.OnMoveSlider(this, SliderValue);
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			// Jumps to the value set in AllowDoubleClick and reports it through OnMoveSlider, not
			// OnSliderChanged.
			SliderValue = fDoubleClickReturnPosition;
			SliderTarget.OnMoveSlider (this, fDoubleClickReturnPosition);
		}
		#endregion


	}

}
