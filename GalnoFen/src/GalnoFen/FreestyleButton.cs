using System.Windows.Forms;
using System.Drawing;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for FreestyleButton.
	/// </summary>
	public class FreestyleButton : FourStateButton
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FreestyleButton ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		// Override paint as default behavior has bad performance in these buttons
		//
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// Any drawing exception is swallowed so a missing or disposed bitmap leaves the button
			// unpainted instead of throwing from the paint loop.
			try 
			{
				// Bitmap for freestyle are kept to be in synch with content.
				switch (nState)
				{
					// Selected and hovered-ready share the highlight bitmap, so both states look
					// the same to the user.
					case HBMainWin.ButtonStates.BS_SELECTED:
						pe.Graphics.DrawImage (HBMainWin.s_StopHighlightBitmap, rf, rfSrc, 
							GraphicsUnit.Pixel);	
						break;
					case HBMainWin.ButtonStates.BS_ACTIVE:
						// While active, hovering shows the bitmap for removing the freestyle
						// instead of the plain active one.
						if (bMouseInside)
							pe.Graphics.DrawImage (HBMainWin.s_FreestyleRemHLBitmap, rf, rfSrc, 
								GraphicsUnit.Pixel);	
						else
							pe.Graphics.DrawImage (HBMainWin.s_ActiveBitmap, rf, rfSrc, 
								GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_READY:
						if (bMouseInside)
							pe.Graphics.DrawImage (HBMainWin.s_StopHighlightBitmap, rf, 
								rfSrc, GraphicsUnit.Pixel);
						else
							pe.Graphics.DrawImage (HBMainWin.s_FreestyleImpBitmap, rf, 
								rfSrc, GraphicsUnit.Pixel);
						break;
					case HBMainWin.ButtonStates.BS_DISABLED:
					// Disabled and any unknown state fall back to the idle freestyle bitmap.
					default:
						pe.Graphics.DrawImage (HBMainWin.s_FreestyleImpBitmap, rf, rfSrc, 
							GraphicsUnit.Pixel);
						break;
				} 

			}
			catch 
			{
			   // do nothing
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
