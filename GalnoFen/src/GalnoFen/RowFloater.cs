/*
 * A borderless panel that carries section and beam handles and a mouse offset. Unlike CellFloater,
 * it accepts a transparent BackColor.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GalnoFen
{
	public class RowFloater:Panel
	{
		Point m_MouseOffset;

        public uint PtrSection = 0;
        public uint PtrBeam = 0;
        
		public Point MouseOffset{get{return m_MouseOffset;}set{m_MouseOffset = value;}}

		public RowFloater() : base()
		{
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BorderStyle = BorderStyle.None;
		}
	}
}
