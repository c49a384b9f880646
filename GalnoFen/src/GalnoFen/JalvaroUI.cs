/*
 * Two classes live here: a small holder for a MIDI input value with its display text, and a
 * button-based control that draws one slanted laser beam. The beam is drawn as a slice of shared
 * bitmaps, with optional name and description labels, and it reports the mouse crossing the beam
 * to its parent. RecalcOffsets runs on each size change and sets the bitmap source rectangle, the
 * beam's edge heights and the shear slope, which OnPaint and the mouse handlers then read. Setters
 * that change appearance repaint at once, unless SuspendUpdate was called first; ResumeUpdate then
 * issues at most one repaint.
 */
namespace GalnoFen
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Drawing;

	/// <summary>
	/// Pairs a raw message value with its text, and ToString returns only the text, so anything
	/// that formats the object through ToString shows the text rather than the number.
	/// </summary>
	public class MidiInMsg
	{
		public int MidiMsg;
		private string m_strMidiMsg;

		public MidiInMsg(int nMidiMsg,string strMidiMsg)
		{
			MidiMsg = nMidiMsg;
			m_strMidiMsg = strMidiMsg;
		}

		public override string ToString()
		{
			return m_strMidiMsg;
		}
	}

	public class LaserBeam : System.Windows.Forms.Button, IReferenceFrame, IShearSource
	{
		public enum states { LS_GRAY = 0, LS_RED = 1, LS_BLACK = 2, LS_GREEN = 3 };

		protected System.ComponentModel.IContainer components;
		
		/// <summary>
		/// The beam's position in unscaled bitmap coordinates; RecalcOffsets maps it through the
		/// parent's crop and stretch.
		/// </summary>
		protected Rectangle nRectRefFrame = new Rectangle(0,0,0,0);
		protected states nState;
		protected int nUnit, nBeam;
		protected bool bAssigned=false;
		protected bool bFlooded=false;
		protected bool bBlack=false;
		protected bool bMouseInside=false;
		protected bool bMouseAbove=false;
		protected bool bMouseBelow=false;
		/// <summary>
		/// While bSuspendUpdate is set, setters only raise bNeedsUpdate instead of calling Refresh.
		/// </summary>
		protected bool bSuspendUpdate=false;
		protected bool bNeedsUpdate=false;
		/// <summary>
		/// These make the next OnPaint fit the label fonts again; they are set by the label setters
		/// and by RecalcOffsets.
		/// </summary>
		protected bool bResetNameSize=true;
		protected bool bResetDescriptionSize=true;

		/// <summary>
		/// rf covers the whole control and rfSrc is the matching area of the shared bitmap; both
		/// are set in RecalcOffsets.
		/// </summary>
		RectangleF rf = new RectangleF(0,0,0,0);
		RectangleF rfSrc = new RectangleF(0,0,0,0);

		Font fCurrentNameFont;
		Font fCurrentDescriptionFont;
		SizeF sizeName;
		SizeF sizeDescription;
		
		/// <summary>
		/// Y positions, in control pixels, of the beam's top and bottom edges at the control's left
		/// (L) and right (R) sides.
		/// </summary>
		float fTopR,fTopL,fBotR,fBotL;
		float fShear=0.0F;
		/// <summary>
		/// This is the gap between where the reference frame lands after crop and stretch and where
		/// the control really sits. Example: ReferenceFrame.X 100, CropX 20, StretchX 1.5 gives
		/// 120; with Bounds.X 118, fErrorX is 2, so the source X becomes 98. If the parent is not
		/// an IFrameSource, the previous value is kept.
		/// </summary>
		float fErrorX,fErrorY;

		public LaserBeam()
		{
			InitializeComponent();
			this.BackColor = HBMainWin.DialogBackgroundColor;
		}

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// bNeedsUpdate is cleared so that only changes made after this call lead to a repaint.
		/// </summary>
		public void SuspendUpdate()
		{
			bSuspendUpdate = true;
			bNeedsUpdate = false;
		}
	
		/// <summary>
		/// Repaints only if something changed and the control is visible; both flags are cleared
		/// either way.
		/// </summary>
		public void ResumeUpdate()
		{
			if (bNeedsUpdate && Visible) {
				Refresh();
			}
			bSuspendUpdate = false;
			bNeedsUpdate = false;
		}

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

		protected string beamName;
		public string BeamName
		{
			get
			{
				return beamName;
			}
			set
			{
				// Setting the name also sets the button's Text.
				Text = value;	// base.Text
				beamName = value;
				bResetNameSize = true;
				if (bSuspendUpdate) {
					bNeedsUpdate = true;
				} else {
					Refresh();
				}
			}
		}
		
		protected string beamDescription;
		public string BeamDescription
		{
			get
			{
				return beamDescription;
			}
			set
			{
				beamDescription = value;
				bResetDescriptionSize = true;
				if (bSuspendUpdate) {
					bNeedsUpdate = true;
				} else {
					Refresh();
				}
			}
		}

	
		public int Unit
		{
			get
			{
				return nUnit;
			}
			set
			{
				nUnit = value;
			}
		}

		public int Beam
		{
			get
			{
				return nBeam;
			}
			set
			{
				nBeam = value;
			}
		}

		public bool Assigned
		{
			get
			{
				return bAssigned;
			}
			set
			{
				bAssigned = value;
			}
		}

		public bool Black
		{
			get
			{
				return bBlack;
			}
			set
			{
				bBlack = value;
				if (bSuspendUpdate) {
					bNeedsUpdate = true;
				} else {
					Refresh();
				}
			}
		}
		
		public bool Flooded
		{
			get
			{
				return bFlooded;
			}
			set
			{
				bFlooded = value;
				if (bSuspendUpdate) {
					bNeedsUpdate = true;
				} else {
					Refresh();
				}
			}
		}
		
		public LaserBeam.states State
		{
			get
			{
				return nState;
			}
			set
			{
				nState = value;
				if (bSuspendUpdate) {
					bNeedsUpdate = true;
				} else {
					Refresh();
				}
			}
		}

		/// <summary>
		/// Read-only; only RecalcOffsets sets it.
		/// </summary>
		public float Shear
		{
			get
			{
				return fShear;
			}
		}

		private void tFloodTimer_Tick(object sender, System.EventArgs e)
		{
			Refresh();
		}

		protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
		{
			try
			{
				IFrameSource pParent = Parent as IFrameSource;
				// Freestyle bitmaps are chosen only when the parent is an ExtraUnitWin.
				bool bIsFreestyle = false;
				if (pParent != null) {
					if (pParent is ExtraUnitWin)
						bIsFreestyle = true;
				}

				// DRAW LASER BEAM
				switch (nState)
				{
					// Bitmap priority is flooded, then black, then freestyle, then the standard or
					// wide width variant.
					case states.LS_RED:
						if (bFlooded)
							pe.Graphics.DrawImage(HBMainWin.s_FloodedBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (bBlack)
							pe.Graphics.DrawImage(HBMainWin.s_BlackBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (bIsFreestyle)
							pe.Graphics.DrawImage(HBMainWin.s_FreestyleRemBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (HBMainWin.s_bLaserWidthStandard)
							pe.Graphics.DrawImage(HBMainWin.s_ReadyBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_ReadyBitmap10X, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case states.LS_GREEN:
						if (bFlooded)
							pe.Graphics.DrawImage(HBMainWin.s_FloodedBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (bBlack)
							pe.Graphics.DrawImage(HBMainWin.s_BlackBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (bIsFreestyle)
							pe.Graphics.DrawImage(HBMainWin.s_FreestyleRemHLBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else if (HBMainWin.s_bLaserWidthStandard)
							pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap10X, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case states.LS_GRAY:
					// Any state other than red or green falls through to here.
					default:
						if (HBMainWin.s_bLaserWidthStandard)
							pe.Graphics.DrawImage(HBMainWin.s_DisabledBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage(HBMainWin.s_ReadyBitmap10X, rf, rfSrc, GraphicsUnit.Pixel);
						break;
				}

				if (pParent != null) {
					pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
					// Shear(0, fShear) maps y to y + fShear·x, so text drawn at the left edge's
					// height follows the beam's slope across the control.
					System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
					m.Shear(0.0F, fShear);
					pe.Graphics.Transform = m;

					RectangleF rRect = new RectangleF(0,0,Width,Height);

					// draw name
					if ((beamName != null) && (beamName != String.Empty)) {
						// The font is fitted once per reset. It starts from the parent's font; at
						// 120 DPI it becomes Arial bold at 75% of that size. It then shrinks by 5%
						// per pass until the upper-cased name fits the width. Example: 12pt
						// measuring 100 wide in a 90-wide control becomes 11.4pt, then 10.83pt,
						// and so on.
						if (bResetNameSize) {
							fCurrentNameFont = pParent.FontLaserNames;
							if (pe.Graphics.DpiX == 120.0F) {
								float fCalcFontSize = fCurrentNameFont.Size;
								fCalcFontSize *= 0.75F;
								fCurrentNameFont = new Font("Arial",fCalcFontSize,FontStyle.Bold,GraphicsUnit.Point,0);
							}
							sizeName = pe.Graphics.MeasureString(beamName.ToUpper(),fCurrentNameFont);
							while (sizeName.Width > Width) {
								float fCalcFontSize = fCurrentNameFont.Size;
								fCalcFontSize *= 0.95F;
								fCurrentNameFont = new Font("Arial",fCalcFontSize,FontStyle.Bold,GraphicsUnit.Point,0);
								sizeName = pe.Graphics.MeasureString(beamName.ToUpper(),fCurrentNameFont);
							}
							bResetNameSize = false;
						}
					
						// The name is centred horizontally. Its top is set 90% of the text height
						// above the top edge, so it overlaps the beam by a tenth of that height;
						// the shear carries it from fTopL to fTopR.
						float fNameX = (Width - sizeName.Width) / 2F;
						float fNameY = fTopL - (sizeName.Height * 0.9F);
						DrawGlowingText(pe.Graphics,beamName.ToUpper(),fCurrentNameFont,fNameX,fNameY,true);
					}

					if ((beamDescription != null) && (beamDescription != String.Empty)) {
						if (bResetDescriptionSize) {
							fCurrentDescriptionFont = pParent.FontLaserDescriptions;
							sizeDescription = pe.Graphics.MeasureString(beamDescription,fCurrentDescriptionFont);
							while (sizeDescription.Width > Width) {
								float fCalcFontSize = fCurrentDescriptionFont.Size;
								fCalcFontSize *= 0.95F;
								fCurrentDescriptionFont = new Font("Arial",fCalcFontSize,FontStyle.Bold,GraphicsUnit.Point,0);
								sizeDescription = pe.Graphics.MeasureString(beamDescription,fCurrentDescriptionFont);
							}
							bResetDescriptionSize = false;
						}
					
						float fDescriptionX = (Width - sizeDescription.Width) / 2F;
						// The description sits 2 pixels under the bottom edge and slants the same
						// way.
						float fDescriptionY = fBotL + 2;
						DrawGlowingText(pe.Graphics,beamDescription,fCurrentDescriptionFont,fDescriptionX,fDescriptionY,false);
					}
				}
			}
			catch
			{
			}
		}

		private void DrawGlowingText(System.Drawing.Graphics g, string strText, Font f, float x, float y, bool bUpper)
		{
			// The halo draws the text 121 times, on an 11×11 grid offset from -5 to +5, with alpha
			// 1, so the overlaps build up a soft glow. It is skipped for gray beams and when
			// s_bIsXP is set. The solid text is drawn last, on top.
			if (nState != states.LS_GRAY && !HBMainWin.s_bIsXP) {
				System.Drawing.Brush b;
				if (bUpper) {
					b = new SolidBrush(Color.FromArgb(1,HBMainWin.YellowColor));
				} else {
					b = new SolidBrush(Color.FromArgb(1,HBMainWin.TextGrayColor));
				}
				float fX = x-5;
				float fY = y-5;
				for(int i=0;i<11;i++) { 
					for(int j=0;j<11;j++) { 
						g.DrawString(strText,f,b,i + fX,j + fY); 
					} 
				}
			} 
			SolidBrush b2;
			if (nState == states.LS_GRAY) {
				b2 = new SolidBrush(HBMainWin.TextDisabledColor);
			} else if (bUpper) {
				b2 = new SolidBrush(HBMainWin.YellowColor);
			} else {
				b2 = new SolidBrush(HBMainWin.TextGrayColor);
			}
			g.DrawString(strText,f,b2,x,y);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			RecalcOffsets();
		}

		/// <summary>
		/// Both label sizes are marked for refitting because the width they are fitted to may have
		/// changed.
		/// </summary>
		public void RecalcOffsets()
		{
			bResetNameSize = true;
			bResetDescriptionSize = true;
			float fStretchX = 1.0F;
			float fStretchY = 1.0F;

			IFrameSource pParent = Parent as IFrameSource;
			if (pParent != null) {
				fStretchX = pParent.StretchX;
				fStretchY = pParent.StretchY;
				
				fErrorX = (ReferenceFrame.X - pParent.CropX) * fStretchX - Bounds.Location.X;
				fErrorY = (ReferenceFrame.Y - pParent.CropY) * fStretchY - Bounds.Location.Y;
			}

			rf = new RectangleF(0,0,Width,Height);
			// The source size is the control size divided by the stretch, so the bitmap is scaled
			// by the stretch factor when drawn into rf.
			rfSrc = new RectangleF(ReferenceFrame.X-fErrorX,ReferenceFrame.Y-fErrorY,
				((float)Bounds.Size.Width / fStretchX),
				((float)Bounds.Size.Height / fStretchY));

			// Odd beams slope one way and even beams are mirrored. Example: Height 200, stretch 1,
			// odd beam gives fTopL 163, fTopR 28, fBotL 177, fBotR 42, which is a beam 14 pixels
			// thick rising to the right.
			if ((nBeam & 0x1) == 0x1) {
				fTopL = Height - 37F * fStretchY;
				fTopR = 28F * fStretchY;
				fBotL = Height - 23F * fStretchY;
				fBotR = 42F * fStretchY;
			} else {
				fTopR = Height - 37F * fStretchY;
				fTopL = 28F * fStretchY;
				fBotR = Height - 23F * fStretchY;
				fBotL = 42F * fStretchY;
			}

			// The wide width adds 12 scaled pixels above and below, making the beam 38 pixels
			// thick in the example above.
			if (!HBMainWin.s_bLaserWidthStandard) {
				fTopL -= 12F * fStretchY;
				fTopR -= 12F * fStretchY;
				fBotL += 12F * fStretchY;
				fBotR += 12F * fStretchY;
			}

			// Example: (28 − 163) / 100 wide gives a shear of −1.35, the slope of the top edge.
			fShear = ((float)(fTopR - fTopL)) / Width;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			// fMT slides the point back along the slope to x = 0, so only the left edge heights
			// are needed. Example: with shear −1.35, the point (50, 100) gives 167.5, which lies
			// between 163 and 177, so the beam counts as blocked.
			if (nState != states.LS_GRAY) {
				ILaserTarget parentTarget = Parent as ILaserTarget;
				if (parentTarget != null) {
					Point p = PointToClient(Cursor.Position);
					float fMT = ((float)p.Y) - fShear * p.X;
					if (fMT < fTopL) {
						bMouseAbove = true;
					} else if (fMT > fBotL) {
						bMouseBelow = true;
					} else {
						parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
						bMouseInside = true;
					}
				}
			}
		}

		/// <summary>
		/// Leaving on the side opposite the one entered from means the cursor crossed the beam, so
		/// a block and an immediate unblock are sent. Leaving from inside sends only an unblock.
		/// The flags are cleared even for gray beams.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (nState != states.LS_GRAY) {
				ILaserTarget parentTarget = Parent as ILaserTarget;
				if (parentTarget != null) {
					Point p = PointToClient(Cursor.Position);
					float fMT = ((float)p.Y) - fShear * p.X;
					if (fMT < fTopL) {
						if (bMouseBelow) {
							parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
							parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
						}
					} else if (fMT > fBotL) {
						if (bMouseAbove) {
							parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
							parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
						}
					}
					if (bMouseInside) {
						parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
					}
				}
			}
			bMouseInside = false;
			bMouseAbove = false;
			bMouseBelow = false;
			base.OnMouseLeave (e);
		}

		/// <summary>
		/// The same three zones as above. Entering the band sends a block once; jumping from one
		/// side to the other in a single move sends a block and unblock pair; leaving the band
		/// sends an unblock.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			if (nState != states.LS_GRAY) {
				ILaserTarget parentTarget = Parent as ILaserTarget;
				if (parentTarget != null) {
					// Event coordinates are already client-relative, so no PointToClient call is
					// needed here.
					float fMT = ((float)mevent.Y) - fShear * mevent.X;
					if (fMT < fTopL) {
						if (!bMouseAbove) {
							if (bMouseBelow) {
								parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
								parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
							}
							if (bMouseInside) {
								parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
							}
							bMouseAbove = true;
							bMouseInside = false;
							bMouseBelow = false;
						}
					} else if (fMT >= fTopL && fMT <= fBotL) {
						if (!bMouseInside) {
							parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
							bMouseAbove = false;
							bMouseInside = true;
							bMouseBelow = false;
						}
					} else {
						if (!bMouseBelow) {
							if (bMouseAbove) {
								parentTarget.SetMouseBlockedBeam(Unit,Beam,true);
								parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
							}
							if (bMouseInside) {
								parentTarget.SetMouseBlockedBeam(Unit,Beam,false);
							}
							bMouseAbove = false;
							bMouseInside = false;
							bMouseBelow = true;
						}
					}
				}
			}
			base.OnMouseMove (mevent);
		}
	}
}
