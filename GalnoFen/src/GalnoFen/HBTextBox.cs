/*
 * A label that draws its own text, always centred vertically. The font shrinks until the text fits
 * the width, and the text switches to the disabled colour when its own Enabled flag is cleared.
 * The Alignment and Enabled setters repaint the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Timers;

namespace GalnoFen
{
	public class HBTextBox : Label, IReferenceFrame
	{
		protected Rectangle nRectRefFrame = new Rectangle(0,0,0,0);

		private System.ComponentModel.IContainer components;

		public Rectangle ReferenceFrame
		{
			get { return nRectRefFrame; }
			set { nRectRefFrame = value; }
		}

		/// <summary>
		/// Sets only the horizontal placement, centred by default.
		/// </summary>
		private StringAlignment nAlignment = StringAlignment.Center;
		public StringAlignment Alignment
		{
			get { return nAlignment; }
			set { nAlignment = value; Invalidate(); }
		}
			
		public HBTextBox()
		{
			InitializeComponent();

			BackColor = Color.Black;
			ForeColor = HBMainWin.TextDarkColor;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Font useFont = this.Font;
			pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit; 

			SizeF sizeMeasured = pe.Graphics.MeasureString(Text, useFont);
			// Each pass cuts the size by 10% and rebuilds the font as bold Arial, so the first
			// shrink can also change the typeface from this.Font. For example, 20 pt becomes 18,
			// then 16.2, until the measured width fits.
			while (sizeMeasured.Width > Width)
			{
				float	fSize = useFont.Size;
				fSize *= 0.9f;
				useFont = new Font("Arial", fSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				sizeMeasured = pe.Graphics.MeasureString(Text, useFont);
			}

			RectangleF rf = new RectangleF(0,0, 
				Width,
				Height);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = nAlignment;
			strFormat.LineAlignment = StringAlignment.Center;

			if (bEnabled == true)
			{
				pe.Graphics.DrawString(Text, useFont, new SolidBrush(ForeColor), rf, strFormat);
			}
			else
			{
				pe.Graphics.DrawString(Text, useFont, new SolidBrush(HBMainWin.TextDisabledColor), rf, strFormat);
			}
		}

		private bool bEnabled = true;
		/// <summary>
		/// Hides Control.Enabled, so the underlying control stays enabled and still receives input.
		/// Only painting reads bEnabled, and Refresh redraws at once.
		/// </summary>
		public new bool Enabled
		{
			get
			{
				return bEnabled;
			}
			set
			{
				bEnabled = value;
				Refresh();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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
