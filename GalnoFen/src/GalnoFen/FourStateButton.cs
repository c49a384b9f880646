/*
 * A button that, unless SystemDraw is set, paints itself by copying a slice of shared HBMainWin
 * bitmaps, picked by its state and whether the mouse is over it. OnSizeChanged computes the source
 * slice from ReferenceFrame and the parent form's stretch factors. ReferenceFrame must therefore
 * be set before the control is sized, or the slice will not line up. Mouse enter and leave switch
 * between READY and SELECTED, while DISABLED and ACTIVE stay as they are. Transport controls keep
 * their state and only repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Text;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for FourStateButton.
	/// </summary>
	public class FourStateButton : System.Windows.Forms.Button, IReferenceFrame
	{
		protected HBMainWin.ButtonStates nState;

		protected System.Windows.Forms.Control controlFontReference;

		private System.ComponentModel.IContainer components;

		#region IReferenceFrame Members
		public Control FontReferenceControl
		{
			get{return controlFontReference;}
			set{controlFontReference = value;}
		}

		public Rectangle ReferenceFrame
		{
			get{return nRectRefFrame;}
			set{nRectRefFrame = value;}
		}
		#endregion

		protected Rectangle nRectRefFrame = new Rectangle(0,0,0,0);

		protected bool bMouseDown;

		protected bool bSystemDraw;
		public bool SystemDraw
		{
			get{return bSystemDraw;}
			set{bSystemDraw = value;}
		}

		protected bool bMouseInside;

		protected bool bTransportControl;
		public bool TransportControl
		{
			get{return bTransportControl;}
			set{bTransportControl = value; }
		}

		protected bool bRecordButton;
		public bool RecordButton
		{
			get{return bRecordButton;}
			set{bRecordButton = value; }
		}

		protected bool bVolumeButton;
		public bool VolumeButton
		{
			get{return bVolumeButton;}
			set
			{
				bVolumeButton = value;
			}
		}

		protected float fErrorX;
		protected float fErrorY;
		protected System.Drawing.RectangleF rf = new System.Drawing.RectangleF();
		protected System.Drawing.RectangleF rfSrc = new System.Drawing.RectangleF();
		protected System.Drawing.Font fCurrentFont;

        /// <summary>
        /// Setting State repaints at once, so a state change shows without waiting for an
        /// invalidation.
        /// </summary>
        public HBMainWin.ButtonStates State
        {
            get { return nState; }
            set
            {
                nState = value;
                Refresh();
            }
        }

		public FourStateButton()
		{
			InitializeComponent();	// Required for Windows Form Designer support
			// The button starts DISABLED and draws the disabled bitmap until a caller sets another
			// state.
			nState = HBMainWin.ButtonStates.BS_DISABLED;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			
			float fRatioX = 1;
			float fRatioY = 1;

			// When the parent is not an HBMainWin, both ratios stay 1, so the source slice is the
			// same size as the control.
			HBMainWin frmParentForm = this.Parent as HBMainWin;

			if(frmParentForm != null)
			{
				fRatioX = frmParentForm.StretchX;
				fRatioY = frmParentForm.StretchY;
			}

			// This is the offset between the frame position scaled to screen and the actual
			// position. For example, with X 100, StretchX 1.5 and a left edge at 148, fErrorX is
			// 2, and the source X becomes 98.
			fErrorX = nRectRefFrame.X * fRatioX - this.Bounds.Location.X;
			fErrorY = nRectRefFrame.Y * fRatioY - this.Bounds.Location.Y;

			rf = new RectangleF(0,0,Width, Height);

			// The source size is the control size divided by the stretch. A 60-pixel width at
			// StretchX 1.5 reads 40 source pixels, which DrawImage then stretches to fill rf.
			rfSrc = new RectangleF((float)nRectRefFrame.X - fErrorX,
				(float)nRectRefFrame.Y - fErrorY,
				this.Bounds.Size.Width / fRatioX,
				this.Bounds.Size.Height / fRatioY);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{

			// With SystemDraw, the standard button painting is used and every bitmap is ignored.
			if(this.SystemDraw)
			{
				base.OnPaint(pe);
				return;
			}
      
			// Any exception from DrawImage, such as a null shared bitmap, is swallowed, so that
			// paint pass simply leaves the button undrawn.
			try
			{
				switch(nState)
				{
					case HBMainWin.ButtonStates.BS_READY:
						if(bMouseInside)
							pe.Graphics.DrawImage(HBMainWin.s_SelectedBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_ReadyBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;

					case HBMainWin.ButtonStates.BS_ACTIVE:
						if(bMouseInside)
						{
							// When an active button is hovered, record buttons show the stop
							// highlight and volume buttons keep the active image. All others show
							// the selected image.
							if(bRecordButton)
								pe.Graphics.DrawImage(HBMainWin.s_StopHighlightBitmap, rf, rfSrc, GraphicsUnit.Pixel);
							else if (bVolumeButton)
								pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
							else
								pe.Graphics.DrawImage(HBMainWin.s_SelectedBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						}
						else
							pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;

					case HBMainWin.ButtonStates.BS_SELECTED:
						pe.Graphics.DrawImage(HBMainWin.s_SelectedBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;

					case HBMainWin.ButtonStates.BS_DISABLED:
					default:
						pe.Graphics.DrawImage(HBMainWin.s_DisabledBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;

				}
			}
			catch
			{
			}
		}


		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			bMouseDown = true;
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			bMouseDown = false;
			base.OnMouseUp(mevent);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			bMouseInside = true;
			base.OnMouseEnter (e);
			if(nState != HBMainWin.ButtonStates.BS_DISABLED)
			{
				// Transport buttons keep their state. Refresh lets OnPaint choose the hover image
				// from bMouseInside instead.
				if(bTransportControl)
				{
					this.Refresh();
					return;
				}

				// Going through State rather than nState triggers the repaint. An ACTIVE button
				// keeps its state while hovered.
				if(nState != HBMainWin.ButtonStates.BS_ACTIVE)
					State = HBMainWin.ButtonStates.BS_SELECTED ;

			}
		}


		protected override void OnMouseLeave(EventArgs e)
		{
			bMouseInside = false;
			base.OnMouseLeave (e);
			if(nState != HBMainWin.ButtonStates.BS_DISABLED)
			{
				if(bTransportControl)
				{
					this.Refresh();
					return;
				}

				// Leaving restores READY from SELECTED; an ACTIVE button stays ACTIVE.
				if(nState != HBMainWin.ButtonStates.BS_ACTIVE)
					State = HBMainWin.ButtonStates.BS_READY ;
			}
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
	}
}
