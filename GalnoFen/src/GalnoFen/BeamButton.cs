using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using JalvaroNextGen_Back;

namespace GalnoFen
{
	/// <summary>
	/// Custom-drawn beam button.
	/// </summary>
	public class BeamButton : Button, IReferenceFrame
	{
		#region Instance Variables

		private System.ComponentModel.IContainer components;

		protected HBMainWin.ButtonStates nState;
		protected bool bLowerLeft;
		protected bool bLowerCenter;
		protected bool bLowerRight;

		protected bool bMouseDown;
		protected bool bMouseInside;

		protected Rectangle nRectRefFrame = new Rectangle(0, 0, 0, 0);

		protected bool bResetSize = true;
	
		private IShearSource shearSource;
	
		protected System.Drawing.Font fCurrentFont;
		protected SizeF sizeName;

		private float fStretchX = 1.0f;
		private float fStretchY = 1.0f;

		private float fVolumeX;
		private float fVolumeY;
		private float fTempoX;
		private float fTempoY;
		private float fErrorX;
		private float fErrorY;

		private float fTopHeight;
		private float fTopLength;
		private float fSlopeTop;
		private float yInterceptTop;

		private float fBotHeight;
		private float fBotLength;
		private float fSlopeBot;
		private float yInterceptBot;

		private RectangleF rf = new RectangleF();
		private RectangleF rfSrc = new RectangleF();

		#endregion

		#region Contructors

		public BeamButton()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.nState = HBMainWin.ButtonStates.BS_DISABLED;

			this.BackColor = HBMainWin.DialogBackgroundColor;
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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Implementation of IReferenceFrame Interface

		public Rectangle ReferenceFrame
		{
			get
			{
				return nRectRefFrame;
			}
			set
			{
				nRectRefFrame = value;
			}
		}

		public IShearSource ShearSource
		{
			get
			{
				return shearSource;
			}
			set
			{
				shearSource = value;
			}
		}

		public bool LowerLeft
		{
			get
			{
				return this.bLowerLeft;
			}
			set
			{
				bLowerLeft = value;
			}
		}

		public bool LowerCenter
		{
			get
			{
				return this.bLowerCenter;
			}
			set
			{
				bLowerCenter = value;
			}
		}

		public bool LowerRight
		{
			get
			{
				return this.bLowerRight;
			}
			set
			{
				bLowerRight = value;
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
				Refresh();
			}
		}

		#endregion

		#region Interface and Overridden Member Functions

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				bResetSize = true;

				base.Text = value;
			
				if (base.Text == "Swap Sounds")
				{
					base.Text = "Swap";
				}

				Refresh();
			}
		}
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);

			bResetSize = true;

			IFrameSource ps = Parent as IFrameSource;
			if (ps != null)
			{
				fStretchX = ps.StretchX;
				fStretchY = ps.StretchY;

				fErrorX = (nRectRefFrame.X - ps.CropX) * fStretchX - this.Bounds.Location.X; 
				fErrorY = (nRectRefFrame.Y - ps.CropY) * fStretchY - this.Bounds.Location.Y; 
			}

			rf = new RectangleF(0.0f, 0.0f, this.Width, this.Height);
			rfSrc = new RectangleF(nRectRefFrame.X - fErrorX, nRectRefFrame.Y - fErrorY, this.Bounds.Size.Width / fStretchX, this.Bounds.Size.Height / fStretchY);

			if (bLowerRight)
			{
				fTopHeight = TOPDIAG_HEIGHT * fStretchY;
				fTopLength = TOPDIAG_LENGTH * fStretchX;
				fSlopeTop = fTopHeight / fTopLength;
				yInterceptTop = -(fSlopeTop * (this.Width - fTopLength));

				fBotHeight = LOWDIAG_HEIGHT * fStretchY;
				fBotLength = LOWDIAG_LENGTH * fStretchX;
				fSlopeBot = -fBotHeight / fBotLength;
				yInterceptBot = this.Height - fSlopeBot * (this.Width - fBotLength);
			}
			else if (bLowerLeft)
			{
				fTopHeight = TOPDIAG_HEIGHT * fStretchY;
				fTopLength = TOPDIAG_LENGTH * fStretchX;
				fSlopeTop = -fTopHeight / fTopLength;
				yInterceptTop = -(fSlopeTop * fTopLength);

				fBotHeight = LOWDIAG_HEIGHT * fStretchY;
				fBotLength = LOWDIAG_LENGTH * fStretchX;
				fSlopeBot = fBotHeight / fBotLength;
				yInterceptBot = this.Height - fBotHeight;
			}

			HBMainWin hbParent = this.Parent as HBMainWin;
			if (hbParent != null)
			{
				Graphics labelGraphics = this.CreateGraphics();
		
				SizeF nameSize = labelGraphics.MeasureString("VOLUME", HBMainWin.HBFontLaserDescriptions);
				Rectangle nRect = hbParent.R_VOLUME_SLIDER;
				this.fVolumeX = (nRect.X - HBMainWin.CROP_X) * hbParent.StretchX + (nRect.Width * hbParent.StretchX - nameSize.Width) / 2.0f;
				this.fVolumeY = (nRect.Y - HBMainWin.CROP_Y) * hbParent.StretchY - (nameSize.Height + 5.0f);

				this.fVolumeX -= this.Location.X;
				this.fVolumeY -= this.Location.Y;

				nameSize = labelGraphics.MeasureString("TEMPO", HBMainWin.HBFontLaserDescriptions);
				nRect = hbParent.R_TEMPO_SLIDER;
				this.fTempoX = (nRect.X - HBMainWin.CROP_X) * hbParent.StretchX + (nRect.Width * hbParent.StretchX - nameSize.Width) / 2.0f;
				this.fTempoY = (nRect.Y - HBMainWin.CROP_Y) * hbParent.StretchY - (nameSize.Height + 5.0f);

				this.fTempoX -= this.Location.X;
				this.fTempoY -= this.Location.Y;

				labelGraphics.Dispose();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			try
			{
				bool bTheme = this.Text != "Rhythm";
			
				switch (nState)
				{
					case HBMainWin.ButtonStates.BS_READY:										
						if (bMouseInside)
						{
							if (bTheme && bMouseDown)
								pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
							else
								pe.Graphics.DrawImage(HBMainWin.s_Mixed1Bitmap, rf, rfSrc, GraphicsUnit.Pixel);
						}
						else
							pe.Graphics.DrawImage(HBMainWin.s_Ready2Bitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_ACTIVE:
						if (bMouseInside)
							pe.Graphics.DrawImage(HBMainWin.s_Mixed2Bitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_DISABLED:
					default:
						if (HBMainWin.s_MainWin.FlameOn && HBMainWin.s_MainWin.m_ActiveSong != null)
							pe.Graphics.DrawImage(HBMainWin.s_ReadyBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_DisabledBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
				}

				IFrameSource ps = Parent as IFrameSource;
				if (ps != null)
				{
					SolidBrush brushText = nState == HBMainWin.ButtonStates.BS_DISABLED
						? new SolidBrush(HBMainWin.TextDisabledColor)
						: new SolidBrush(HBMainWin.TextEnabledColor);

					pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

					if (bResetSize)
					{
						fCurrentFont = ps.FontBeamButtonNames;
						sizeName = pe.Graphics.MeasureString(Text.ToUpper(), fCurrentFont);

						//handle those names that are too long for the buttons											
						while (sizeName.Width > this.Width)
						{
							float fSize = fCurrentFont.Size;
							fSize = fSize * 0.95f;
							fCurrentFont = new Font("Arial", fSize, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
							sizeName = pe.Graphics.MeasureString(Text.ToUpper(), fCurrentFont);
						}

						bResetSize = false;
					}

					if (bLowerLeft)
					{
						if (Parent is HBMainWin)
							pe.Graphics.DrawString("VOLUME", HBMainWin.HBFontLaserDescriptions, HBMainWin.s_MainWin.FlameOn && HBMainWin.s_MainWin.VolumeIsActive()
								? new SolidBrush(HBMainWin.TextDarkColor)
								: new SolidBrush(HBMainWin.TextDisabledColor),
								this.fVolumeX, this.fVolumeY);

						float fNameX = (this.Width - (OUTSIDE_MARGIN + INSIDE_MARGIN) - sizeName.Width) / 2.0f + OUTSIDE_MARGIN;
						float fName_Y = TOPDIAG_HEIGHT * this.fStretchY;

						if (shearSource != null)
						{
							System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
							matrix.Shear(0, this.shearSource.Shear);
							pe.Graphics.Transform = matrix;
						}

						pe.Graphics.DrawString(Text.ToUpper(), fCurrentFont, brushText, fNameX, fName_Y);
					}
					else if (bLowerRight)
					{
						if (Parent is HBMainWin)
							pe.Graphics.DrawString("TEMPO", HBMainWin.HBFontLaserDescriptions, HBMainWin.s_MainWin.FlameOn && HBMainWin.s_MainWin.TempoIsActive()
								? new SolidBrush(HBMainWin.TextDarkColor)
								: new SolidBrush(HBMainWin.TextDisabledColor),
								this.fTempoX, this.fTempoY);
					
						float fName_Y = TOPDIAG_HEIGHT * this.fStretchY - ((this.shearSource != null ? this.shearSource.Shear : 0.0f) * this.Width);

						float fNameX = (this.Width - (OUTSIDE_MARGIN + INSIDE_MARGIN) - sizeName.Width) / 2.0f + INSIDE_MARGIN;

						if (shearSource != null)
						{
							System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
							matrix.Shear(0, this.shearSource.Shear);
							pe.Graphics.Transform = matrix;
						}

						pe.Graphics.DrawString(Text.ToUpper(), fCurrentFont, brushText, fNameX, fName_Y);
					}
					else
					{
                        RectangleF stringRect =	new RectangleF(3, 0, this.Width-6, this.Height);
                        
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;

                        pe.Graphics.DrawString(Text.ToUpper(), fCurrentFont, brushText, stringRect, stringFormat);
					}
				}
			}
		#if DEBUG
			catch(Exception ex)
			{ ex.ToString(); }
		#else
			catch 
			{}
		#endif
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			bMouseDown = true;

			if (bMouseInside)
			{
				base.OnMouseDown(mevent);
				Refresh();
			}
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			bMouseDown = false;

			if (bMouseInside)
			{
				base.OnMouseUp(mevent);
				Refresh();
			}
		}

		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			if (bMouseInside)
			{
				base.OnMouseClick(e);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			bool bLastMouseInside = bMouseInside;

            bMouseInside = false;

			if (nState == HBMainWin.ButtonStates.BS_DISABLED)
			{
				return;
			}

			if (bLowerLeft)
			{
				if (nState != HBMainWin.ButtonStates.BS_ACTIVE)
					State = HBMainWin.ButtonStates.BS_READY;
			}
			else if (bLowerRight)
			{
				if (bLastMouseInside != bMouseInside)
					Refresh();
			}
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove(mevent);

			if (nState == HBMainWin.ButtonStates.BS_DISABLED)
				return;

			bool bLastMouseInside = bMouseInside;

			bMouseInside = MouseInside(mevent);

			if (bLastMouseInside != bMouseInside)
				Refresh();
		}

		#endregion

		#region Helper Functions

		private bool MouseInside(MouseEventArgs mevent)
		{
			if (nState == HBMainWin.ButtonStates.BS_DISABLED)
				return false;

			if (bLowerRight)
			{
				float fTopY_Intercept = mevent.Y - fSlopeTop * mevent.X;
				float fBotY_Intercept = mevent.Y - fSlopeBot * mevent.X;

				if (fTopY_Intercept >= yInterceptTop && fBotY_Intercept < yInterceptBot)
				{
					return true;
				}
				else
					return false;
			}
			else if (bLowerLeft)
			{
				float fTopY_Intercept = mevent.Y - fSlopeTop * mevent.X;
				float fBotY_Intercept = mevent.Y - fSlopeBot * mevent.X;

				if (fTopY_Intercept >= yInterceptTop && fBotY_Intercept < yInterceptBot)
				{
					return true;
				}
				else
					return false;
			}
				
			return true;
		}

		#endregion

		static int TOPDIAG_HEIGHT = 15;
		static int TOPDIAG_LENGTH = 110;

		static int LOWDIAG_HEIGHT = 60;
		static int LOWDIAG_LENGTH = 140;

		static int OUTSIDE_MARGIN = 12;
		static int INSIDE_MARGIN = 5;
	}
}
