using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElleTix
{
	/// <summary>
	/// Summary description for GrabButton.
	/// </summary>
	public class GrabButton : Button
	{
		private System.ComponentModel.IContainer components;
		private bool m_bHighlight			= false;
		private bool m_bMouseInButton		= false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();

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

		public GrabButton()
		{
			InitializeComponent();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bMouseInButton = true;
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bMouseInButton = false;
			base.OnMouseLeave (e);
		}

		protected override void OnPaint (PaintEventArgs pevent)
		{
			FourStateButton nParentButton	= this.Parent as FourStateButton;

			// Highlight takes priority over hover, hover over the default look.
			if ( m_bHighlight )
			{
				SolidBrush nBrush	= new SolidBrush(HBMainWin.TargetColor );
				pevent.Graphics.FillRectangle(nBrush, ClientRectangle);
			}
			else if (m_bMouseInButton)
			{
				SolidBrush GrabButtonBrush = new SolidBrush(HBMainWin.GrabButtonColor);
				pevent.Graphics.FillRectangle(GrabButtonBrush, ClientRectangle);
			}
			else if ( nParentButton == null )
			{
				SolidBrush nBrush	= new SolidBrush( Color.White );
				pevent.Graphics.FillRectangle(nBrush, ClientRectangle);
			}
			else
			{
				// Draw the image onto this button.
				pevent.Graphics.DrawImage(nParentButton.CurrentImage, 0, 0, this.Bounds, GraphicsUnit.Pixel);
			}

			StringFormat s		= new StringFormat();
			s.Alignment			= StringAlignment.Center;

			// Caption alignment follows the parent's lower-corner side, centred otherwise.
			if ( nParentButton != null )
			{
				if ( nParentButton.LowerLeft )
					s.Alignment		= StringAlignment.Far;

				if ( nParentButton.LowerRight )
					s.Alignment		= StringAlignment.Near;
			}

			SolidBrush fontBrush	= new SolidBrush(Color.Black);

			pevent.Graphics.DrawString(Text, Font, fontBrush, ClientRectangle, s);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
		{
			// Drag start and release are handed to the main form; when the button sits on any
			// other form, press and release act as a plain button.
			HBMainWin frmMain = FindForm() as HBMainWin;
			if (frmMain != null)
			{
				frmMain.StartFloater(this, -1);
			}
			base.OnMouseDown (mevent);
		}


		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
		{
			HBMainWin frmMain = FindForm() as HBMainWin;
			if (frmMain != null)
			{
				frmMain.ReleaseFloater(this);
			}
			base.OnMouseUp (mevent);
		}

		public void Highlight(bool bHighlight)
		{
			// Repaints only on a real change, avoiding needless refreshes when the same value is
			// set repeatedly.
			if (bHighlight != m_bHighlight)
			{
				m_bHighlight = bHighlight;
				Refresh();
			}
		}
	}								 
}
