/*
 * A play/pause image button built on FourStateButton's state field. Each mouse release inside it
 * flips the flame flag, sets the state to active or ready to match, asks a parent HBMainWin to
 * switch the beams on or off, and repaints at once. Hovering moves a button that is not disabled
 * to selected, and leaving restores active or ready from the flag. Painting draws one of four
 * images chosen by the state.
 */
namespace GalnoFen
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	#region	Custom Button class for Play/Pause button used for beam flaming
	public class StartButton : FourStateButton
	{
		/// <summary>
		/// Flipped on each release inside the button. It decides which state leaving the button
		/// returns to, and whether a pressed ready button draws the active image.
		/// </summary>
		bool			m_bFlameOn;
		protected Image disabledImage;
		protected Image readyImage;
		protected Image selectedImage;
		protected Image activeImage;

		private System.ComponentModel.IContainer components = null;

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#region Constructor
		public StartButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_bFlameOn = false;
		}
		#endregion

		#region Properties
		public bool FlameOn
		{
			get{return m_bFlameOn;}
			set{m_bFlameOn = value;}
		}

		public Image DisabledImage
		{
			set{disabledImage = value;}
			get{return disabledImage;}
		}

		public Image ReadyImage
		{
			set{readyImage = value;}
			get{return readyImage;}
		}

		public Image SelectedImage
		{
			set{selectedImage = value;}
			get{return selectedImage;}
		}

		public Image ActiveImage
		{
			set{activeImage = value;}
			get{return activeImage;}
		}

		/// <summary>
		/// Any state other than selected, active or ready, disabled included, maps to the disabled
		/// image.
		/// </summary>
		public Image CurrentImage
		{
			get
			{ 
				if (nState == HBMainWin.ButtonStates.BS_SELECTED) 
					return SelectedImage;
				else if (nState == HBMainWin.ButtonStates.BS_ACTIVE)
					return ActiveImage;	 
				else if (nState == HBMainWin.ButtonStates.BS_READY)
					return ReadyImage;
				else
					return DisabledImage;
			}
		}
		#endregion

		#region Event overrides
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// If an image is unset, DrawImage throws, and the empty catch leaves that pass
			// unpainted.
			try
			{
				Rectangle   ClipRect = new Rectangle(0, 0, Width, Height);
	
				switch(nState) 
				{
					case HBMainWin.ButtonStates.BS_READY:
						// While the button is held down with the flame on, the ready state draws
						// the active image instead of the ready one.
						if(bMouseDown && m_bFlameOn)
							pe.Graphics.DrawImage(activeImage, ClipRect);
						else
							pe.Graphics.DrawImage(readyImage, ClipRect);
						break;
					case HBMainWin.ButtonStates.BS_SELECTED:
						pe.Graphics.DrawImage(selectedImage, ClipRect);
						break;
					case HBMainWin.ButtonStates.BS_ACTIVE: 
						pe.Graphics.DrawImage(activeImage, ClipRect);
						break;
	
					case HBMainWin.ButtonStates.BS_DISABLED: 
					default:
						pe.Graphics.DrawImage(disabledImage, ClipRect);
						break;
				}

			}
			catch
			{}
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			// A disabled button ignores hover and keeps its disabled state.
			if(nState != HBMainWin.ButtonStates.BS_DISABLED)
				State = HBMainWin.ButtonStates.BS_SELECTED;

			base.OnMouseEnter( e );
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{	
			if(nState != HBMainWin.ButtonStates.BS_DISABLED)
			{
				// This undoes the hover: for example, flame on gives active and flame off gives
				// ready.
				State = m_bFlameOn ? HBMainWin.ButtonStates.BS_ACTIVE : HBMainWin.ButtonStates.BS_READY;
			}
			base.OnMouseLeave( e );
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			bMouseDown = true;
			base.OnMouseDown( mevent );
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
		{
			bMouseDown = false;

			base.OnMouseUp( mevent );
			// The toggle happens only if the release lands inside the client area, so dragging off
			// before releasing changes nothing.
			if( this.ClientRectangle.Contains(mevent.Location) )
			{
				m_bFlameOn = !m_bFlameOn;
				nState = m_bFlameOn ? HBMainWin.ButtonStates.BS_ACTIVE : HBMainWin.ButtonStates.BS_READY;
				// With any other parent the flag and the image still toggle, but no beams are
				// switched.
				if(this.Parent is HBMainWin)
				{
					((HBMainWin)this.Parent).ActivateBeams(m_bFlameOn);
				}
				this.Refresh();
			}
		}
		#endregion
	}
	#endregion
}
