/*
 * A picture box that paints a region of the shared active bitmap into itself, mapping its
 * reference frame through the parent window's stretch factors. OnSizeChanged computes the source
 * and destination rectangles and OnPaint only draws them, so both stay empty until the first size
 * change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

namespace GalnoFen
{
	public class HBPictureBox : System.Windows.Forms.PictureBox, IReferenceFrame
	{
		protected RectangleF rf = new RectangleF();
		protected RectangleF rfSrc = new RectangleF();

		public Rectangle ReferenceFrame
		{
			get { return nRectRefFrame; }
			set { nRectRefFrame = value; }
		}
			
		protected Rectangle nRectRefFrame = new Rectangle(0,0,0,0);

		protected float fErrorX, fErrorY;

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Without an HBMainWin parent the stretch stays 1, so the source is the frame origin
			// at the control's own size.
			float sx = 1.0f, sy = 1.0f;
			HBMainWin win = this.Parent as HBMainWin;
			if (win != null)
			{
				sx = win.StretchX;
				sy = win.StretchY;
			}

			// The error is how far the stretched frame origin lies from the control's real
			// location, and the source origin is shifted back by it. For example, frame X 10,
			// stretch 2 and location 18 give error 2 and source X 8.
			fErrorX = nRectRefFrame.X * sx - this.Bounds.Location.X;
			fErrorY = nRectRefFrame.Y * sy - this.Bounds.Location.Y;

			rf = new RectangleF(0,0,
				this.Width,
				this.Height);

			rfSrc = new RectangleF(
				nRectRefFrame.X - fErrorX,
				nRectRefFrame.Y - fErrorY,
				this.Bounds.Size.Width/sx,
				this.Bounds.Size.Height/sy);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap,rf,rfSrc,GraphicsUnit.Pixel);
		}

	}
}
