using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalnoFen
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
			else
			{
				SolidBrush nBrush	= new SolidBrush( Color.White );
				pevent.Graphics.FillRectangle(nBrush, ClientRectangle);
			}

			StringFormat s		= new StringFormat();
			s.Alignment			= StringAlignment.Center;

			SolidBrush fontBrush	= new SolidBrush(Color.Black);

			pevent.Graphics.DrawString(Text, Font, fontBrush, ClientRectangle, s);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
		{
			// Drag start and release are handed to a form that floats palette items; when the
			// button sits on any other form, press and release act as a plain button.
			IPaletteTarget frmMain = FindForm() as IPaletteTarget;
			if (frmMain != null)
			{
				frmMain.StartFloater(this, -1);
			}
			base.OnMouseDown (mevent);
		}


		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
		{
			IPaletteTarget frmMain = FindForm() as IPaletteTarget;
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
