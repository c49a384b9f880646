/*
 * Provides small Windows Forms helpers: a case-insensitive comparer for beam entries, borderless
 * floater panels that hold a mouse offset and two pointers, a label that draws its text rotated,
 * and list-item wrappers whose ToString returns a name for display. The video form keeps a fixed
 * aspect ratio while the user drags its border. It keeps part of the window on screen when moved
 * and switches between normal and maximized on mouse-up. It passes resize-end, size, location and
 * close events to an attached HBMainWin when one is set.
 */
namespace ElleTix
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	#region Beam Sort Class Definition
	public class BeamItem
	{
		public string	strName;
		public uint		ptrBeam;
	}

	public class BeamItemCompare : System.Collections.Generic.IComparer<BeamItem>
	{
		public int Compare(BeamItem A, BeamItem B)
		{
			// Case is ignored, so "abc" and "ABC" compare as equal (0).
			return String.Compare(A.strName, B.strName, true);
		}
	}
	#endregion

	#region Row/Cell floater window derived classes
	public class CellFloater : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Only stored here; the panel itself never reads it.
		/// </summary>
		private Point m_MouseOffset;
		public Point MouseOffset
		{
			get{ return m_MouseOffset; }
			set{ m_MouseOffset = value; }
		}
		public uint		PtrSection;
		public	uint	PtrBeam;

		public CellFloater() : base()
		{
			this.BorderStyle = BorderStyle.None;
		}
	}

	public class RowFloater : System.Windows.Forms.Panel
	{
		private Point m_MouseOffset;
		public Point MouseOffset
		{
			get{ return m_MouseOffset; }
			set{ m_MouseOffset = value; }
		}
		public uint		PtrSection;
		public	uint	PtrBeam;

		public RowFloater() : base()
		{
			// Lets BackColor take a color with alpha, such as Color.Transparent, which Panel
			// otherwise rejects.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BorderStyle = BorderStyle.None;
		}
	}
	#endregion

	#region DDX Combo Setup
	public class VerticalLabel : System.Windows.Forms.Label
	{
		public VerticalLabel()
		{
		}
    
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// Translating by Height before rotating -90 degrees makes the text start at the
			// bottom-left corner and run upward, inside the control. Rotating alone would draw it
			// above the visible area.
			e.Graphics.TranslateTransform(0, this.Height);
			e.Graphics.RotateTransform(-90);
			e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(HBMainWin.TextEnabledColor), 0, 0);
		}
	}

	public class DLSPatchItem
	{
		public uint		nPatch;
		public string	PatchName = string.Empty;

		/// <summary>
		/// List and combo boxes show an item through ToString, so the patch name is what appears.
		/// </summary>
		public override string ToString()
		{
			return PatchName;
		}
	}

	public class BeamListItem
	{
		public uint		PtrBeam;
		public uint		BeamID;
		public string	BeamName = string.Empty;

        public override string ToString()
        {
            return this.BeamName;
        }
	}

	public class SectionListItem
	{
		public uint			PtrSection;
		public string		SectionName = string.Empty;

        public override string ToString()
        {
            return this.SectionName;
        }
	}

	public class CollectionListItem
	{
		public uint		PtrCollection;
		public string	FileName = string.Empty;

        public override string ToString()
        {
            return this.FileName;
        }
	}

	public class RegionListItem
	{
		public uint PtrRegion;
		public string RegionName = string.Empty;

        public override string ToString()
        {
            return this.RegionName;
        }
	}

	public class SegmentListItem
	{
		public uint PtrSegment;
		public string SegmentName = string.Empty;

        public override string ToString()
        {
            return this.SegmentName;
        }
	}
	#endregion

	#region VideoWindow class
	public class VideoWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public HBMainWin MainWin;

		/// <summary>
		/// Lower limits applied after the aspect ratio, in pixels.
		/// </summary>
		private int		m_nVideoMinWidth	 = 150;
		private int		m_nVideoMinHeight	 = 100;
		private float	m_fAspectRatio		 = 4.0f / 3.0f;
		public float	AspectRatio
		{
			get{ return m_fAspectRatio; }
			set{ m_fAspectRatio = value;}
		}

		/// <summary>
		/// These flags record which edge the current drag controls. They stay set across repeated
		/// OnResize calls until OnResizeEnd clears them.
		/// </summary>
		private bool	m_bResizingWidth;
		private bool	m_bResizingHeight;

		public VideoWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Visible = false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "VideoWindow";
			this.ResumeLayout(false);

		}
		#endregion 

		protected override void OnResize(System.EventArgs e)
		{
			// Maximized or minimized sizes are left to the base class.
			if(WindowState != FormWindowState.Normal)
			{
				base.OnResize (e);
				return;
			}

			Point ptMouse = Cursor.Position;
			int nNewW = this.Width, nNewH = this.Height;

			// On the first resize of a drag, the border width is estimated as half of window width
			// minus client width. For example, (300 - 292) / 2 gives 4 px. A cursor within that
			// distance of the left or right edge makes width drive the resize; anywhere else,
			// height drives.
			if(!m_bResizingWidth && !m_bResizingHeight)
			{
				Rectangle Screen = DesktopBounds;
				int nDesktopBorderWidth = (Screen.Width - this.ClientRectangle.Width) >> 1;
				if( (ptMouse.X < Screen.X + nDesktopBorderWidth) ||
					(ptMouse.X > Screen.X + Screen.Width - nDesktopBorderWidth) )
				{
					m_bResizingWidth = true;
				}
				else
				{
					m_bResizingHeight = true;
				}
			}
				
			if(m_bResizingWidth)
			{
				// Width 400 at 4/3 gives 400 / 1.333 + 0.5 = 300.5, truncated to 300.
				nNewH = (int)(nNewW/m_fAspectRatio + 0.5f);
			}
			else if(m_bResizingHeight)
			{
				nNewW = (int)(nNewH * m_fAspectRatio + 0.5f);
			}

			// Width is clamped first. At 4/3, width 150 yields height 113, so the height clamp is
			// then not reached.
			if(nNewW < m_nVideoMinWidth)
			{
				nNewW = m_nVideoMinWidth;
				nNewH = (int)(nNewW/m_fAspectRatio + 0.5f);
			}

			if(nNewH < m_nVideoMinHeight)
			{
				nNewH = m_nVideoMinHeight;
				nNewW = (int)(nNewH*m_fAspectRatio + 0.5f);

			}

			// Setting Size raises another resize, which reuses the latched direction.
			this.Size = new Size(nNewW, nNewH);
		}

		protected override void OnResizeEnd(System.EventArgs e)
		{
			// Cleared so the next drag detects its direction afresh.
			m_bResizingWidth = false;
			m_bResizingHeight = false;

			base.OnResizeEnd (e);

			if(MainWin != null)
			{
				MainWin.OnVideoResizeEnd();
			}
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged (e);

			if(MainWin != null)
			{
				MainWin.OnVideoSizeChanged();
			}
		}

		protected override void OnLocationChanged(System.EventArgs e)
		{
			base.OnLocationChanged (e);

			if(WindowState == FormWindowState.Normal)
			{
				Point ptLocation = Location;

				// Keeps at least 100 px of the window on screen horizontally. The top edge is kept
				// between 0 and 50 px above the bottom of the working area.
				if(ptLocation.X + this.Width < 100)
				{
					ptLocation.X = 100 - this.Width;
				}
				else if(ptLocation.X > SystemInformation.WorkingArea.Width - 100)
				{
					Rectangle WorkingArea = SystemInformation.WorkingArea;
					ptLocation.X = WorkingArea.Width - 100;
				}

				if(ptLocation.Y < 0)
				{
					ptLocation.Y = 0;
				}
				else if(ptLocation.Y > SystemInformation.WorkingArea.Height - 50)
				{
					ptLocation.Y = SystemInformation.WorkingArea.Height - 50;
				}

				// Only rebounds when a clamp changed something. SetDesktopBounds raises
				// LocationChanged again, and the second pass finds nothing to change.
				if(ptLocation != this.Location)
				{
					SetDesktopBounds(ptLocation.X, ptLocation.Y, this.Width, this.Height);
				}
			}

			if(MainWin != null)
			{
				MainWin.OnVideoLocationChanged();
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Mouse-up on the form switches Normal and Maximized; a minimized window is left as
			// is.
			if(WindowState == FormWindowState.Normal)
			{
				WindowState = FormWindowState.Maximized;
			}
			else
			{
				if(WindowState == FormWindowState.Maximized)
				{
					WindowState = FormWindowState.Normal;
				}
			}
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed (e);
			if(MainWin != null)
			{
				MainWin.OnVideoClosed();
			}
		}
	}
	#endregion 
}
