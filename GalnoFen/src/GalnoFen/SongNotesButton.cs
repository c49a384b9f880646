/*
 * A FourStateButton variant whose Visible property also sets its state, and which paints with its
 * own bitmap set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Text;

namespace GalnoFen
{
	public class SongNotesButton : FourStateButton
	{
		private System.ComponentModel.IContainer components;

		public SongNotesButton() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This hides the base Visible, so the state changes only when the property is set through
		/// a SongNotesButton reference. Showing sets READY and hiding sets DISABLED, writing nState
		/// directly without the State setter's Refresh.
		/// </summary>
		public new bool Visible
		{
			get{return base.Visible;}
			set
			{
				base.Visible = value;
				if(value == true)
				{
					nState = HBMainWin.ButtonStates.BS_READY;
				}else
				{
					nState = HBMainWin.ButtonStates.BS_DISABLED;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// A disabled button paints nothing, not even a background. Because of this early
			// return, the last branch below draws only for state values outside the named cases.
			if(nState == HBMainWin.ButtonStates.BS_DISABLED)
				return;
			
			try
			{
				switch(nState)
				{
					// This state is reached on hover through the inherited OnMouseEnter, which
					// switches READY to SELECTED.
					case HBMainWin.ButtonStates.BS_SELECTED:
						pe.Graphics.DrawImage(HBMainWin.s_FreestyleRemHLBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_ACTIVE:
						// rf and rfSrc come from the inherited OnSizeChanged, so this control's
						// slice follows the same ReferenceFrame and stretch rules.
						pe.Graphics.DrawImage(HBMainWin.s_ActiveBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_READY:
						pe.Graphics.DrawImage(HBMainWin.s_FreestyleRemBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_DISABLED:
					default:
						pe.Graphics.DrawImage(HBMainWin.s_FreestyleImpBitmap, rf, rfSrc, GraphicsUnit.Pixel);
						break;
				}
			}catch{}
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
