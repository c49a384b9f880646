/*
 * Hosts an owner-drawn song list in a tool strip and makes it act like a hover menu. Moving the
 * mouse selects the item under the pointer, and a click or Enter passes the playlist, song and
 * index to the main window's OnSongListItem_Click. Item colours depend on custom layout and
 * selection, and the active song gets a green double outline. GetPreferredSize fits the list to
 * the screen using the PreferredWidth computed by MeasureItems, which is 50 until it runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	public class HBToolStripControlHost : ToolStripControlHost
	{
		const int	SELECTION_MARGIN = 2;

		SolidBrush	brBG = new SolidBrush(HBMainWin.DialogBackgroundColor);
		SolidBrush	brFG = new SolidBrush(HBMainWin.TextEnabledColor);
		SolidBrush	brSEL = new SolidBrush(Color.Black);
		SolidBrush	brCUS = new SolidBrush(HBMainWin.TextCustomColor);
		SolidBrush	brCUSEL = new SolidBrush(HBMainWin.TextCustomSelectedColor);
		SolidBrush	brGRN = new SolidBrush(HBMainWin.TextGreenColor);

		/// <summary>
		/// Creates the wrapped HBListBox and publishes it through HBMainWin.s_SongListBox.
		/// Owner-draw fixed mode is what routes every item through lb_DrawItem.
		/// </summary>
		public HBToolStripControlHost() : base(new HBListBox())
		{
			HBListBox	listbox = Control as HBListBox;

			Padding = new Padding(0,0,0,0);
			Margin = new Padding(0,0,0,0);

			listbox.DrawMode = DrawMode.OwnerDrawFixed;
			listbox.BorderStyle = BorderStyle.None;
			listbox.BackColor = HBMainWin.DialogBackgroundColor;
			listbox.ForeColor = HBMainWin.TextEnabledColor;
			listbox.Font = HBMainWin.HBFontMedium;
			listbox.DrawItem += new DrawItemEventHandler(lb_DrawItem);
			listbox.MouseMove += new MouseEventHandler(lb_MouseMove);
			listbox.MouseClick += new MouseEventHandler(lb_MouseClick);
			listbox.KeyUp += new KeyEventHandler(lb_KeyUp);

			HBMainWin.s_SongListBox = listbox;
		}

		void lb_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				int	index = ListBoxControl.SelectedIndex;
				// SelectedIndex is -1 when nothing is selected, so Enter is ignored then.
				if ((index >= 0) && (index < ListBoxControl.Items.Count))
				{
					HBMainWin.s_MainWin.OnSongListItem_Click(ListBoxControl.Playlist, (Song)ListBoxControl.Items[index], index);
				}
			}
		}

		void lb_KeyDown(object sender, KeyEventArgs e)
		{
		}

		void lb_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		~HBToolStripControlHost()
		{
			HBMainWin.s_SongListBox = null;
		}

		void lb_MouseClick(object sender, MouseEventArgs e)
		{
			int					nIndexUnder = ListBoxControl.IndexFromPoint(e.Location);

			// IndexFromPoint returns -1 below the last item, and such clicks are ignored.
			if (nIndexUnder >= 0)
			{
				HBMainWin.s_MainWin.OnSongListItem_Click(ListBoxControl.Playlist, (Song)ListBoxControl.Items[nIndexUnder], nIndexUnder);
			}
		}

		void lb_MouseMove(object sender, MouseEventArgs e)
		{
			int					nIndexUnder = ListBoxControl.IndexFromPoint(e.Location);

			int		nSelected = ListBoxControl.SelectedIndex;

			// Selection follows the pointer. Off the items IndexFromPoint gives -1, which clears
			// the selection.
			if (nSelected != nIndexUnder)
			{
				ListBoxControl.SelectedIndex = nIndexUnder;
			}
		}

		private bool IsValid(Rectangle r, int nHeight)
		{
			if (r.IsEmpty)
			{
				return false;
			}

			if (r.Y < SELECTION_MARGIN)
			{
				return false;
			}

			if ((r.Y + r.Height) > (nHeight - SELECTION_MARGIN))
			{
				return false;
			}

			return true;
		}

		void lb_DrawItem(object sender, DrawItemEventArgs e)
		{
			Rectangle r = e.Bounds;

			// Trims COLUMNSPACE off the right edge so adjacent columns show a gap. MeasureItems
			// adds that space into the column width.
			r.Width -= HBListBox.COLUMNSPACE;

			// Tests the Selected flag, so a selected item that has other state flags set is still
			// drawn as selected.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.FillRectangle(new SolidBrush(HBMainWin.YellowSelectedColor), r);
			}
			else
			{
				e.Graphics.FillRectangle(brBG, r);
			}
			RectangleF s = new RectangleF(r.X+1,r.Y,r.Width,r.Height);

			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;

			// The background is already filled, so an index of -1 is painted blank with no text.
			if (e.Index < 0)
			{
				return;
			}

			Song	song = (Song)ListBoxControl.Items[e.Index];

			Brush	b;

			if (song.HasCustomLayout())
			{
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					b = brCUSEL;
				}
				else
				{
					b = brCUS;
				}
			} else {
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					b = brSEL;
				}
				else
				{
					b = brFG;
				}
			}

			e.Graphics.DrawString(song.ToString(), e.Font, b, s, strFormat);

			// The active song gets two 1-pixel green rectangles, the second inset by one, forming
			// a 2-pixel frame. Shrinking by one keeps the right and bottom lines inside the item
			// bounds.
			if (song == HBMainWin.s_MainWin.m_ActiveSong)
			{
				Rectangle	v = r;
				v.Height --;
				v.Width -= 1;
				e.Graphics.DrawRectangle(new Pen(HBMainWin.TextGreenColor,1.0f),v);
				v.Inflate(-1,-1);
				e.Graphics.DrawRectangle(new Pen(HBMainWin.TextGreenColor,1.0f),v);
			}
		}

		public override Size GetPreferredSize(Size constrainingSize)
		{
			if (ListBoxControl.Items.Count == 0)
			{
				return base.GetPreferredSize (constrainingSize);
			}

			int			nHeight = ListBoxControl.PreferredHeight;

			// Caps the height 15 pixels below the primary screen's working area height.
			if (nHeight >= SystemInformation.WorkingArea.Height-15)
			{
				nHeight = SystemInformation.WorkingArea.Height-15;
			}

			int			iPreferredColumnWidth = ListBoxControl.ItemHeight;

			// iPreferredColumnWidth holds the item height. Rows per column use integer division
			// and the column count rounds up. For example, 100 songs, height 600 and item height
			// 20 give 30 rows and 4 columns.
			int			iPreferredColumns = (int)Math.Ceiling((double)ListBoxControl.Items.Count / (double)(nHeight / iPreferredColumnWidth));

			Screen monitor = Screen.FromPoint(Cursor.Position);
			// Width drops one column at a time until it fits the working area of the monitor under
			// the cursor minus two columns, but never below one column. For example, 4 columns of
			// 117 (468) with maxWidth 400 become 351.
			int maxWidth = monitor.WorkingArea.Width - ListBoxControl.PreferredWidth * 2;

			int		iWidth = ListBoxControl.PreferredWidth * iPreferredColumns;
			while (iWidth > maxWidth)
				iWidth -= ListBoxControl.PreferredWidth;

			if (iWidth < ListBoxControl.PreferredWidth)
				iWidth = ListBoxControl.PreferredWidth;

			return new Size(iWidth,nHeight);
		}

		public HBListBox ListBoxControl
		{
			get
			{
				return Control as HBListBox;
			}
		}
	}
}
