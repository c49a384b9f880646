using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for Floater.
	/// </summary>
	public class Floater : System.Windows.Forms.Panel // win for floating text
	{
		#region Private Members

		System.Drawing.Point m_MouseOffset;


		#endregion

		#region Public Properties

		public System.Drawing.Point MouseOffset
		{
			get {
				return m_MouseOffset;
			}
			
			set {
				m_MouseOffset = value;
			}
		}
		#endregion

		#region Public Members
		public uint BeamID;
		public uint PtrBeam;

		#endregion

		public Floater ()
		{
			// Border is turned off so the panel shows only its text, without a frame around it.
			BorderStyle	= BorderStyle.None;
		}

		public override string Text 
		{
			get {
				return base.Text;
			}
			
			set {
				// The base text is stored first and then compared, so the replacement text is what
				// later reads return.
				base.Text = value;

				// water down the text a little...
				if (base.Text == "Swap Sounds")
				{
					base.Text = "Swap Up";
				}
			}
		}
	}
}
