namespace ElleTix
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FourStateButton.
	/// </summary>
	public class FourStateButton : Button
	{
		/// <summary>
		/// Possible images for the button to use.
		/// </summary>
		protected Image disabledImage, readyImage, selectedImage, activeImage;

		/// <summary>
		/// Current state
		/// </summary>
		protected HBMainWin.ButtonStates nState;

		protected bool bLowerLeft			= false;
		protected bool bLowerRight			= false;
		protected bool bNoText				= false;
		protected bool bShowClick			= false;
		protected bool bMouseDown			= false;
		protected string strDescription		= string.Empty;

		private System.ComponentModel.IContainer components;

		#region Properties
		public bool ShowClick
		{
			get
			{
				return bShowClick;
			}
			set
			{
				bShowClick = value;
			}
		}

		public bool NoText
		{
			get
			{
				return bNoText;
			}
			set
			{
				bNoText = value;
			}
		}

		public bool LowerLeft
		{
			get
			{
				return bLowerLeft;
			}
			set
			{
				bLowerLeft = value;
			}
		}

		public bool LowerRight
		{
			get
			{
				return bLowerRight;
			}
			set
			{
				bLowerRight = value;
			}
		}

		public Image DisabledImage
		{
			get
			{
				return disabledImage;
			}
			set
			{
				disabledImage = value;
			}
		}

		public Image ReadyImage
		{
			get
			{
				return readyImage;
			}
			set
			{
				readyImage = value;
			}
		}

		public Image SelectedImage
		{
			get
			{
				return selectedImage;
			}
			set
			{
				selectedImage = value;
			}
		}

		public Image ActiveImage
		{
			get
			{
				return activeImage;
			}
			set
			{
				activeImage = value;
			}
		}

		public HBMainWin.ButtonStates State
		{
			get
			{
				return nState;
			}
			set
			{
				nState = value;
				// Refresh repaints immediately so the new state image shows without waiting for
				// the next paint.
				Refresh();
			}
		}

		/// <summary>
		/// Any state other than Selected, Active or Ready falls back to DisabledImage.
		/// </summary>
		public Image CurrentImage
		{
			get
			{
				if (nState == HBMainWin.ButtonStates.BS_SELECTED)
					return SelectedImage;
				else if (nState == HBMainWin.ButtonStates.BS_ACTIVE)
					return ActiveImage;
				else if (nState == HBMainWin.ButtonStates.BS_READY)
					return ReadyImage;
				else
					return DisabledImage;
			}
		}

		public string Description
		{
			get { return strDescription; }
			set { strDescription = value; }
		}
		#endregion

		public FourStateButton()
		{
			InitializeComponent();
			// Buttons start disabled until a caller sets a state.
			nState	= HBMainWin.ButtonStates.BS_DISABLED;
		}

		/// <summary>
		/// Painting for the state button.  Draws the background image first, then draws the text over it using the
		/// supplied font of this object.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Any drawing failure, such as a state image left null, is swallowed here, so the
			// button paints nothing rather than throwing out of the paint cycle.
			try
			{
				// make a rectangle with the size of this window (origin at 0, 0).
				Rectangle r	= new Rectangle(0, 0, Width, Height);

				// draw the background image at our rectangle's size.
				if (bShowClick)
				{
					// With ShowClick on, a pressed button draws SelectedImage in any enabled
					// state, and a released Selected button draws ActiveImage, so hover and press
					// look different.
					switch (nState)
					{
						case HBMainWin.ButtonStates.BS_READY:
							if ( bMouseDown )
								pe.Graphics.DrawImage(selectedImage, r);	// show as down
							else
								pe.Graphics.DrawImage(readyImage, r);
							break;

						case HBMainWin.ButtonStates.BS_SELECTED:
							if ( bMouseDown )
								pe.Graphics.DrawImage(selectedImage, r);	// show as down
							else
								pe.Graphics.DrawImage(activeImage, r);
							break;

						case HBMainWin.ButtonStates.BS_ACTIVE:
							if ( bMouseDown )
								pe.Graphics.DrawImage(selectedImage, r);	// show as down
							else
								pe.Graphics.DrawImage(activeImage, r);
							break;

						case HBMainWin.ButtonStates.BS_DISABLED:
						default:
							pe.Graphics.DrawImage(disabledImage, r);
							break;
					}
				}
				else
				{
					switch (nState)
					{
						case HBMainWin.ButtonStates.BS_READY:
							pe.Graphics.DrawImage(readyImage, r);
							break;

						case HBMainWin.ButtonStates.BS_SELECTED:
							pe.Graphics.DrawImage(selectedImage, r);
							break;

						case HBMainWin.ButtonStates.BS_ACTIVE:
							pe.Graphics.DrawImage(activeImage, r);
							break;

						case HBMainWin.ButtonStates.BS_DISABLED:
						default:
							pe.Graphics.DrawImage(disabledImage, r);
							break;
					}
				}

				// Captions are drawn only for lower-corner buttons, and then only if NoText is off
				// and Text is non-empty.
				if ( LowerLeft || LowerRight )
				{
					// if we're lower left/right and we're supposed to draw text, then draw some black text on top.
					if ( !bNoText && this.Text != null && this.Text != string.Empty )
					{
						SolidBrush fontBrush;

						if ( nState == HBMainWin.ButtonStates.BS_DISABLED )
							fontBrush = new SolidBrush(HBMainWin.TextDisabledColor);
						else
							fontBrush = new SolidBrush(HBMainWin.TextEnabledColor);

						StringFormat s = new StringFormat();

						// remove the bottom third, and 2 pixels from both sides ( for the borders ).
						int nHeightOfEachArea = r.Height/3;

						// work out how big of a rectangle we need to fit all the text in
						Rectangle nName = new Rectangle(r.Location.X, r.Location.Y+nHeightOfEachArea+4, r.Width-2, TextRenderer.MeasureText("SomeString", HBMainWin.HBFontSmall).Height);	// leave the border for the rating char
						Rectangle nDesc = new Rectangle(r.Location.X, r.Location.Y+(nHeightOfEachArea*2)+1, r.Width-2, TextRenderer.MeasureText("SomeString", HBMainWin.HBFontTiny).Height);	// leave the border for the rating char

						// If both LowerLeft and LowerRight are set, the LowerRight branch runs
						// last and wins with left alignment.
						if ( LowerLeft )
							s.Alignment = StringAlignment.Far;		// right edge of the rectangle

						if ( LowerRight )
						{
							s.Alignment = StringAlignment.Near;		// left edge of the rectange
							// Shifting right by 2 while the width is already 2 short keeps the
							// text inside both side borders.
							nName.Offset(new Point(2, 0));
							nDesc.Offset(new Point(2, 0));
						}

						// draw the 2 texts
						pe.Graphics.DrawString(Text, HBMainWin.HBFontSmall, fontBrush, nName, s);
						// The description line is optional; the name is drawn even when it is
						// empty.
						if ( strDescription != null && strDescription != string.Empty )
							pe.Graphics.DrawString(strDescription, HBMainWin.HBFontTiny, fontBrush, nDesc, s);
					}
				}
			}
			catch 
			{
			}
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{			
			// Pressed state is tracked only to choose the image when ShowClick is on.
			bMouseDown	= true;
			base.OnMouseDown (mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{			
			bMouseDown	= false;
			base.OnMouseUp (mevent);
		}

		/// <summary>
		/// Move over this guy.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			// Hover only toggles between Ready and Selected; disabled, active and lower-corner
			// buttons keep their state.
			if ( !LowerLeft && !LowerRight && nState != HBMainWin.ButtonStates.BS_DISABLED && nState != HBMainWin.ButtonStates.BS_ACTIVE )
				State	= HBMainWin.ButtonStates.BS_SELECTED;

			base.OnMouseEnter (e);
		}

		/// <summary>
		/// Move off this guy
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			if ( !LowerLeft && !LowerRight && nState != HBMainWin.ButtonStates.BS_DISABLED && nState != HBMainWin.ButtonStates.BS_ACTIVE )
				State	= HBMainWin.ButtonStates.BS_READY;

			base.OnMouseLeave (e);
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
