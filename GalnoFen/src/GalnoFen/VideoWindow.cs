using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for VideoWindow.
	/// </summary>
	public class VideoWindow : System.Windows.Forms.Form
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components;

		public VideoWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// webcam window defaults to hidden status 
			Visible = false;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoWindow));
			this.SuspendLayout();
			// 
			// VideoWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VideoWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "VideoWindow";
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Members

		/// <summary>
		/// Minimum client size limits; the clamping below keeps the aspect ratio, so with 4/3 a
		/// width of 150 gives height 113.
		/// </summary>
		int m_nVideoMinWidth = 150;
		int m_nVideoMinHeight = 100;
		float m_fAspectRatio = 4F / 3;

		/// <summary>
		/// These flags record which side the current drag controls; they stay set until OnResizeEnd
		/// clears them.
		/// </summary>
		bool m_bResizingWidth = false;
		bool m_bResizingHeight = false;
		/// <summary>
		/// Set only through ShutDown; until then closing just minimizes the window.
		/// </summary>
		bool m_bShuttingDown = false;

		#endregion

		#region Public Members
		
		public float AspectRatio
		{
			get {
				return m_fAspectRatio;
			}
			
			set {
				m_fAspectRatio = value;
			}
		}
		
		public HBMainWin MainWin;

		#endregion

		#region Event Handlers

		protected override void OnResize(EventArgs e)
		{
			// ignore all other window states
			if (WindowState != FormWindowState.Normal)
			{
				base.OnResize(e);
				return;
			}

			// Keep PIP window face (4/3) aspect ratio.
			Point pt = Cursor.Position;
			int nWidth = this.Width;
			int nHeight = this.Height;

			// The axis is chosen once per drag, on the first resize event, so it does not flip
			// while dragging.
			if (!m_bResizingWidth && !m_bResizingHeight)
			{
				// first time thru, decide whether width or height is controller by the drag.
				Rectangle rCaption = this.DesktopBounds;
				// Half the difference between outer and client width approximates one side border.
				int nHalfDiffFrame = (rCaption.Width - this.ClientRectangle.Width) >> 1;

				// if we are dragging by the frame of the window, that determine resizing mode
				// else compare ratio of client width to desktop width with 4/3 to see which side resizing
				if (pt.X >= rCaption.X + nHalfDiffFrame && 
					pt.X <= (rCaption.X + rCaption.Width - nHalfDiffFrame))
					m_bResizingHeight = true;
				else
					m_bResizingWidth = true;
			}

			// calculate required dimension
			if (m_bResizingWidth)
				nHeight = (int) (nWidth / m_fAspectRatio + 0.5f);
			else if (m_bResizingHeight)
				nWidth = (int) (nHeight * m_fAspectRatio + 0.5f);
				
			// check for min bounds
			if (nWidth < m_nVideoMinWidth)
			{
				nWidth= m_nVideoMinWidth;
				nHeight = (int) (nWidth / m_fAspectRatio + 0.5f);
			}
			if (nHeight < m_nVideoMinHeight)
			{
				nHeight= m_nVideoMinHeight;
				nWidth = (int) (nHeight * m_fAspectRatio + 0.5f);
			}

			// set size appropriately
			Size = new Size (nWidth, nHeight);
		}

		protected override void OnResizeEnd(EventArgs e)
		{
			// Clearing the flags lets the next drag choose its axis afresh.
			m_bResizingWidth = false;
			m_bResizingHeight = false;
			
			base.OnResizeEnd (e);

			if (MainWin != null)
				MainWin.OnVideoResizeEnd ();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			// make sure to refresh display when resizing window (it is not a double buffered window).
			if (MainWin != null)
				MainWin.OnVideoSizeChanged ();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged (e);
			
			if (MainWin != null)
				MainWin.OnVideoLocationChanged ();
		}

		/// <summary>
		/// Keys pressed while the video window has focus go to the main window, so playing by
		/// keyboard still works.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (MainWin != null)
				MainWin.ForwardKeyDown (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (MainWin != null)
				MainWin.ForwardKeyUp (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// click to resize window to full screen
			// click again to go back
            if ( (ModifierKeys == (Keys.Control | Keys.Alt)) )
            {
                MessageBox.Show(this.Bounds.ToString());
                return;
            }

			// Any other click toggles between normal and maximized; a minimized window is left as
			// it is.
			if (WindowState == FormWindowState.Normal)
				WindowState = FormWindowState.Maximized;
			else if (WindowState == FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);

			if (MainWin != null)
				MainWin.OnVideoClosed ();
		}

		public void ShutDown ()
		{
			m_bShuttingDown = true;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// we never allow the user to close the window unless
			// we are actually shutting down the app
			if (m_bShuttingDown) 
				base.OnClosing (e);
			else
			{
				e.Cancel = true;
				WindowState = FormWindowState.Minimized;
			}
		}
		
		#endregion
	}
}
