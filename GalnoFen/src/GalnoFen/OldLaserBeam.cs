/*
 * A button that paints itself as a horizontal diamond whose colour follows a four-value state.
 * When the mouse enters or leaves, it reports to an ILaserTarget form that its unit and beam are
 * blocked or unblocked. Setting State repaints at once. When HBMainWin.s_bIsXP is false, OnPaint
 * first lays down a soft halo of faint overlapping diamonds, then draws the solid one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace GalnoFen
{
	public class OldLaserBeam : Button
	{
		public enum states { LS_GRAY, LS_RED, LS_BLACK, LS_GREEN };

		private System.ComponentModel.IContainer components;
		private Image grayImage = null;
		private Image redImage = null;
		private Image blackImage = null;
		private Image greenImage = null;

		private int		nBlurRange = 5;
		private states	nState = states.LS_GRAY;
		private int		nUnit;
		private int		nBeam;
		private bool	bAssigned = false;

		int				nHalfWidth;
		int				nHalfHeight;

		public int Unit
		{
			get { return nUnit; }
			set { nUnit = value; }
		}
		public int Beam
		{
			get { return nBeam; }
			set { nBeam = value; }
		}
		public bool Assigned
		{
			get { return bAssigned; }
			set { bAssigned = value; }
		}

		public Image GrayImage
		{
			get { return grayImage; }
			set { grayImage = value;}
		}
		public Image RedImage
		{
			get { return redImage; }
			set { redImage = value;}
		}
		public Image BlackImage
		{
			get { return blackImage; }
			set { blackImage = value;}
		}
		public Image GreenImage
		{
			get { return greenImage; }
			set { greenImage = value;}
		}

		public states State
		{
			get {return nState;}
			set 
			{   nState = value;
			    Refresh();
			    
			}
		}

		public OldLaserBeam() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			nState = states.LS_GRAY;
		}

		/// <summary>
		/// Fills a diamond that starts at p, spans twice nHalfWidth across, and reaches nHalfHeight
		/// up and down. The half sizes are set in OnPaint, so this only works during painting.
		/// </summary>
		protected void DrawShape(Color c, Point p, Graphics g)
		{
			SolidBrush cb = new SolidBrush(c);
			Point[] pts = new Point[4];
			pts[0].X = p.X; pts[0].Y = p.Y;
			pts[1].X = p.X+nHalfWidth; pts[1].Y = p.Y-nHalfHeight;
			pts[2].X = p.X+(nHalfWidth<<1); pts[2].Y = p.Y;
			pts[3].X = pts[1].X; pts[3].Y = p.Y+nHalfHeight;
			g.FillPolygon(cb, pts);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			pe.Graphics.FillRectangle(new SolidBrush(BackColor), this.ClientRectangle);
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// The half sizes leave nBlurRange pixels spare, so halo copies offset by up to
			// nBlurRange-1 still fit inside. For example, 40x20 with range 5 gives half width 17
			// and half height 7.
			nHalfHeight = (this.Height-nBlurRange)>>1;
			nHalfWidth = (this.Width-nBlurRange)>>1;

			Color	c;

			if (HBMainWin.s_bIsXP == false)
			{
				// Gray falls to the default branch and is drawn like black. Each copy has alpha 5,
				// so colour builds up where the 25 copies overlap.
				switch (nState)
				{
					case states.LS_RED:
						{
							c = Color.FromArgb(5, 255, 255, 255);
							break;
						}
					case states.LS_GREEN:
						{
							c = Color.FromArgb(5, 0, 255, 0);
							break;
						}
					default:
					case states.LS_BLACK:
						{
							c = Color.FromArgb(5, 128, 128, 128);
							break;
						}
				}

				// Centres the 5x5 grid of start points vertically. With height 20, the rows start
				// at y 8 to 12.
				int		nStartY = (this.Height>>1) - (nBlurRange>>1);

				for (int x = 0; x < nBlurRange; x++)
				{
					for (int y = 0; y < nBlurRange; y++)
					{
						Point p = new Point(x, y+nStartY);
						DrawShape(c, p, pe.Graphics);
					}
				}
			}

			switch (nState)
			{
				case states.LS_RED:
					{
						c = Color.FromArgb(255, 123, 24, 117);
						break;
					}
				case states.LS_GREEN:
					{
						if (HBMainWin.s_bIsXP == true)
							c = Color.FromArgb(255, 0, 128, 0);
						else
							c = Color.FromArgb(128, 0, 255, 0);
						break;
					}
				default:
				case states.LS_BLACK:
					{
						c = Color.FromArgb(255, 128, 128, 128);
						break;
					}
			}
			SolidBrush cb = new SolidBrush(c);
			Point[] pts = new Point[4];
			// The solid diamond spans the full width but only (nBlurRange+1)/2, which is 3 pixels,
			// above and below the centre line, whatever the height.
			pts[0].X = 0; pts[0].Y = this.Height>>1;
			pts[1].X = this.Width>>1; pts[1].Y = pts[0].Y-((nBlurRange+1)>>1);
			pts[2].X = this.Width; pts[2].Y = this.Height>>1;
			pts[3].X = this.Width>>1; pts[3].Y = pts[0].Y+((nBlurRange+1)>>1);
			pe.Graphics.FillPolygon(cb, pts);
		}

		/// <summary>
		/// Only non-gray beams react. Entering sets black without repainting and tells the form the
		/// mouse blocks this unit and beam.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{   if (nState != states.LS_GRAY)
			{	nState = states.LS_BLACK;
				ILaserTarget win = this.FindForm() as ILaserTarget;
				if (win != null)
				{
					win.SetMouseBlockedBeam(this.Unit, this.Beam, true);
				}
			}

			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Leaving reports the beam unblocked, but nState stays black until State is set again.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{   if (nState != states.LS_GRAY)
			{
				ILaserTarget win = this.FindForm() as ILaserTarget;
				if (win != null)
				{
					win.SetMouseBlockedBeam(this.Unit, this.Beam, false);
				}
			}
			base.OnMouseLeave(e);
		}

		/// <summary>
		///    Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
