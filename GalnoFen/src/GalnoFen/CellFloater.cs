/*
 * A borderless panel that carries section and beam handles and a mouse offset, all set and read by
 * its callers.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GalnoFen
{
	public class CellFloater:Panel
	{
		Point m_MouseOffset;
	
		public uint PtrSection = 0;
		public uint PtrBeam = 0;
		
		public Point MouseOffset{get{return m_MouseOffset;}set{m_MouseOffset = value;}}

		public CellFloater() : base()
		{
			BorderStyle = BorderStyle.None;
		}
	}
}
