/*
 * A multi-column list box that sets its column width from its widest item text, measured with
 * graphics from the main window. HBToolStripControlHost reads PreferredWidth to size the drop-down
 * it hosts.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

namespace GalnoFen
{
	public class HBListBox : System.Windows.Forms.ListBox
	{
		public static int	COLUMNSPACE = 7;

		public HBListBox()
		{
			MultiColumn = true;
			HorizontalScrollbar = true;

			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
		}

		Playlist	m_Playlist;
		public Playlist		Playlist
		{
			get { return m_Playlist; }
			set { m_Playlist = value; }
		}

		int m_nPreferredWidth = 50;
		public int PreferredWidth
		{
			get { return m_nPreferredWidth; }
		}

		/// <summary>
		/// The width only grows. An item whose text plus 8 pixels reaches the current width sets it
		/// to that width plus COLUMNSPACE plus 2. For example, text 100 wide gives 108, so the
		/// width becomes 117.
		/// </summary>
		public void MeasureItems()
		{
			Graphics g = HBMainWin.s_MainWin.CreateGraphics();

			foreach (object o in Items)
			{
				SizeF s = g.MeasureString(o.ToString(),this.Font);
				s.Width += 8;
				if (s.Width >= m_nPreferredWidth)
				{
					m_nPreferredWidth = (int)(s.Width+COLUMNSPACE+2);
				}
			}

			ColumnWidth = m_nPreferredWidth;
			g.Dispose();
		}

		public void		OnMouseWheel(int nDelta)
		{
		}
	}
}
