/*
 * A modal dialog for editing playlists, with the song library in a ListView on the left and the
 * selected playlist's songs in a checked list box on the right. Load fills a local PlaylistLibrary
 * from the owning HBMainWin, and the combo box picks which playlist the list box shows. Songs are
 * added by double-click, context menu, the Add button or a drag onto the list, and removed by
 * button, menu or a drag onto the form background. List box edits reach a Playlist object only
 * when SaveCurrentPlaylist runs: on combo drop-down, arrow keys after typing, New Playlist, and
 * OK. OK then writes and deletes playlist files, replaces the owner's library contents, and leaves
 * flags the owner can read about its active playlist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
namespace ElleTix
{
	public class PlaylistMngr : Form
	{
		/// <summary>
		/// Column count of listViewSongList (Name, Genre, Artist); sizes m_bSortDirection so
		/// listView_ColumnClick can index it by column number.
		/// </summary>
		private const int SONGLIST_COLUMNS = 3;
        private HBCheckedListBox listPlaylistContents;
		/// <summary>
		/// One sort flag per song list column, flipped on each click of that header; all start
		/// false, so the first click passes true to the comparer.
		/// </summary>
		private bool[] m_bSortDirection = new bool[SONGLIST_COLUMNS];
		/// <summary>
		/// Drag threshold box centred on the mouse-down point, shared by both lists; a drag starts
		/// only when the pointer leaves it with the left button held, and Rectangle.Empty means no
		/// drag is armed.
		/// </summary>
		private Rectangle dragBoxFromMouseDown;
		/// <summary>
		/// Working-area origin taken at drag start; the QueryContinueDrag handlers subtract it from
		/// the mouse position before comparing against the form's desktop bounds.
		/// </summary>
		private Point screenOffset;
		/// <summary>
		/// True only while DoDragDrop is running from the song list; DoDragDrop blocks until the
		/// drop or cancel, so the drop handlers can read these flags to learn the source.
		/// </summary>
		private bool m_bDraggingFromSongList;
		private bool m_bDraggingFromPlaylist;
		/// <summary>
		/// Set by every edit; buttonOK_Click saves and syncs files only when it is true.
		/// </summary>
		private bool m_bPlaylistChanged;
		/// <summary>
		/// Set when the user types in the combo, so a following Up or Down key saves the list under
		/// the typed name before the selection moves.
		/// </summary>
		private bool m_bPlaylistNameChanged;

		/// <summary>
		/// Reported to the owner through the read-only properties below once the dialog has closed.
		/// </summary>
		private bool m_bActivePlaylistChanged;
		private bool m_bActivePlaylistDeleted;
		private bool m_bActivePlaylistRenamed;

        /// <summary>
        /// Working set of playlists edited by this dialog; filled in Load and pushed back into the
        /// owner's library on OK.
        /// </summary>
        private PlaylistLibrary m_LocalPlaylistLibrary;
        /// <summary>
        /// Playlists removed during this session, either by Delete Playlist or by saving an empty
        /// list; SyncPlaylistFiles deletes their files.
        /// </summary>
        private PlaylistLibrary m_DeletedPlaylists;
        /// <summary>
        /// Full file paths under the playlists' old names, recorded at rename time and deleted in
        /// SyncPlaylistFiles.
        /// </summary>
        private List<string> m_RenamedPlaylistFiles;

        /// <summary>
        /// Set from Owner in Load; the handlers that read the owner's active playlist or playlist
        /// folder expect Load to have found an HBMainWin.
        /// </summary>
        private HBMainWin mainWin;

        private System.ComponentModel.IContainer components;
        private ElleTix.HBLabel hbLabel1;
        private System.Windows.Forms.ComboBox comboPlaylists;
        private ElleTix.HBLabel hbLabel3;
        private System.Windows.Forms.Button buttonRemoveSong;
        private System.Windows.Forms.Button buttonNewPlaylist;
        private System.Windows.Forms.Button buttonDeletePlaylist;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ListView listViewSongList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private Button buttonAddSong;
        private Label label1;
        private Button buttonRenamePlaylist;

		/// <summary>
		/// Read by the owner after the dialog closes to decide how to refresh its active playlist.
		/// </summary>
		public bool ActivePlaylistDeleted { get { return m_bActivePlaylistDeleted; } }
		public bool ActivePlaylistChanged { get { return m_bActivePlaylistChanged; } }
        public bool ActivePlaylistRenamed { get { return m_bActivePlaylistRenamed; } }

		/// <summary>
		/// Wires the song list's handlers in code and turns on owner drawing for both lists, so all
		/// rows and headers are painted by the DrawItem handlers below.
		/// </summary>
		public PlaylistMngr()
		{
            InitializeComponent();
			
			listViewSongList.MouseUp += new MouseEventHandler(listView_MouseUp);
			listViewSongList.MouseDown += new MouseEventHandler(listView_MouseDown);
			listViewSongList.MouseMove += new MouseEventHandler(listView_MouseMove);
			listViewSongList.MouseDoubleClick += new MouseEventHandler(listView_MouseDoubleClick);
			listViewSongList.QueryContinueDrag += new QueryContinueDragEventHandler(listView_QueryContinueDrag);
			listViewSongList.ColumnClick += new ColumnClickEventHandler(listView_ColumnClick);
			listViewSongList.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

            listViewSongList.OwnerDraw = true;
            listViewSongList.DrawItem += new DrawListViewItemEventHandler(listViewSongList_DrawItem);
            listViewSongList.DrawSubItem += new DrawListViewSubItemEventHandler(listViewSongList_DrawSubItem);
            listViewSongList.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listViewSongList_DrawColumnHeader);

			this.comboPlaylists.ForeColor = HBMainWin.TextEnabledColor;

			hbLabel1.Enabled = true;
			hbLabel3.Enabled = true;
			
			m_LocalPlaylistLibrary = new PlaylistLibrary();
            m_DeletedPlaylists = new PlaylistLibrary();
            m_RenamedPlaylistFiles = new List<string>();

            // The sample text's height in the big bold font becomes the fixed row height, so each
            // OwnerDrawFixed row fits the text drawn by listPlaylistContents_DrawItem.
            Size size = TextRenderer.MeasureText("SomeString", HBMainWin.HBFontBigBold);
            listPlaylistContents.ForeColor = HBMainWin.TextEnabledColor;
			listPlaylistContents.DrawMode = DrawMode.OwnerDrawFixed;
            listPlaylistContents.ItemHeight = size.Height;
			listPlaylistContents.DrawItem += new DrawItemEventHandler(listPlaylistContents_DrawItem);
		}

		/// <summary>
		/// Paints one playlist row: grey fill when selected, a check box at (1,2) from the row
		/// corner, and the song text 15 pixels to the right.
		/// </summary>
		private void listPlaylistContents_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index is -1 when the list is empty, and can pass the item count while items are
			// being removed, so both cases draw nothing.
			if (e.Index < 0)
				return;

			if (e.Index >= listPlaylistContents.Items.Count)
				return;

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;

            Rectangle textRect = e.Bounds;
            // Moves the text clear of the check box drawn at X+1.
            textRect.X += 15;
            Point checkPoint = e.Bounds.Location;
            checkPoint.X += 1;
            checkPoint.Y += 2;

            Song song = listPlaylistContents.Items[e.Index] as Song;
			// Custom colour only when the song has a custom layout and its row is checked; for
			// example, a custom-layout song left unchecked is drawn in the enabled colour.
			Color textColor = (
					song.HasCustomLayout() && listPlaylistContents.GetItemCheckState(e.Index) == CheckState.Checked) ? 
					HBMainWin.TextCustomColor : 
					HBMainWin.TextEnabledColor;

			if (listPlaylistContents.GetSelected(e.Index))
				e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), e.Bounds);

			// Songs without a custom layout always get a disabled, unchecked box, whatever check
			// state is stored for the row.
			if (!song.HasCustomLayout())
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, checkPoint, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
            }
			else
			{
				if (listPlaylistContents.GetItemCheckState(e.Index) == CheckState.Checked)
                {
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, checkPoint, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                }
				else
                {
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, checkPoint, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                }
			}

			e.Graphics.DrawString(song.ToString(), 
                HBMainWin.HBFontBigBold, new SolidBrush(textColor), textRect, format);
		}

        /// <summary>
        /// Paints column 0 of a song list row; the text colour shows whether the song has a custom
        /// layout, and the other columns are drawn by listViewSongList_DrawSubItem.
        /// </summary>
        private void listViewSongList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex < 0)
                return;

            if (e.ItemIndex >= listViewSongList.Items.Count)
                return;

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;

            // Tag holds the Song attached in PlaylistMngr_Load.
            Song song = listViewSongList.Items[e.ItemIndex].Tag as Song;
            
            Color textColor = song.HasCustomLayout() ? HBMainWin.TextCustomColor : HBMainWin.TextEnabledColor;

            if (listViewSongList.Items[e.ItemIndex].Selected)
                e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), e.Bounds);

            e.Graphics.DrawString(song.ToString(),
                HBMainWin.HBFontBigBold, new SolidBrush(textColor), e.Bounds, format);
        }


        /// <summary>
        /// Draws Genre and Artist in the plain enabled colour; column 0 is skipped because
        /// listViewSongList_DrawItem has already drawn the name.
        /// </summary>
        private void listViewSongList_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex < 0)
                return;

            if (e.ItemIndex >= listViewSongList.Items.Count)
                return;

            if (e.ColumnIndex > 0)
            {
                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;

                Song song = listViewSongList.Items[e.ItemIndex].Tag as Song;

                e.Graphics.DrawString(e.SubItem.Text,
                    HBMainWin.HBFontBigBold, new SolidBrush(HBMainWin.TextEnabledColor), e.Bounds, format);
            }
        }

        private void listViewSongList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            StringFormat format = new StringFormat();

            // Maps the header's alignment to a StringFormat; Left has no case and keeps the
            // default Near.
            switch(e.Header.TextAlign)
            {
                case HorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;

                case HorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            e.DrawBackground();

            e.Graphics.DrawString(e.Header.Text,
                    HBMainWin.HBFontBigBold, new SolidBrush(HBMainWin.TextEnabledColor), e.Bounds, format);
        }
		/// <summary>
		/// Resets every flag on each show and marks all local playlists clean, so only playlists
		/// touched in this session are written on OK.
		/// </summary>
		private void PlaylistMngr_Load(object sender, System.EventArgs e)
		{
			m_bPlaylistChanged = false;
			m_bPlaylistNameChanged = false;
			m_bActivePlaylistChanged = false;
			m_bActivePlaylistDeleted = false;
			m_bActivePlaylistRenamed = false;
			
			mainWin = Owner as HBMainWin;
			if (mainWin != null)
			{
				m_LocalPlaylistLibrary.Clear();
				m_LocalPlaylistLibrary.AddRange(mainWin.m_PlaylistLibrary.ToArray());
				foreach (Playlist pl in m_LocalPlaylistLibrary)
					pl.Dirty = false;

				// BeginUpdate and EndUpdate hold off repainting while one row per library song is
				// added.
				listViewSongList.BeginUpdate();
			
				foreach (Song song in mainWin.m_SongLibrary)
				{
					ListViewItem item = new ListViewItem(song.ToString());
					item.Tag = song;

					item.SubItems.Add(song.m_strGenre);
					item.SubItems.Add(song.m_strArtist);
					listViewSongList.Items.Add(item);
				}

				listViewSongList.EndUpdate();

				RefreshPlaylists(m_LocalPlaylistLibrary);

				listPlaylistContents.Items.Clear();
                listPlaylistContents.ClearItemChecks();

				// Setting SelectedIndex raises comboPlaylists_SelectedIndexChanged, which loads
				// the chosen playlist into the list box; the active playlist is matched by its
				// display text unless it is null or the all-songs playlist.
				if (m_LocalPlaylistLibrary.Count > 0)
				{
					if (mainWin.m_ActivePlaylist != null && mainWin.m_ActivePlaylist != mainWin.m_AllSongzPlaylist) 
                        comboPlaylists.SelectedIndex = comboPlaylists.FindStringExact(mainWin.m_ActivePlaylist.ToString());
					else
						this.comboPlaylists.SelectedIndex = 0;		// First playlist
				}
				else
					this.comboPlaylists.Text = NewPlaylistName();

				this.comboPlaylists.Focus();
			}
		}

		/// <summary>
		/// Tries Playlist1, Playlist2 and so on, returning the first name the local library lacks;
		/// for example, with Playlist1 and Playlist2 present it returns Playlist3.
		/// </summary>
		string NewPlaylistName()
		{
			int nCount = 1;
			while (true)
			{
				string strName = "Playlist" + nCount;
				if (m_LocalPlaylistLibrary.FindName(strName) == null)
					return strName;
				nCount++;
			}
		}

		// Closes this context menu and safely disposes of it.
		void CloseContextMenu(Control ct)
		{
			// Clearing the property makes the next right-click build a fresh menu, because the
			// MouseUp handlers create one only when ContextMenu is null.
			ct.ContextMenu.Dispose();
			ct.ContextMenu = null;
		}

		/// <summary>
		/// Appends every selected song to the end of the playlist and selects it; duplicates are
		/// allowed, and custom-layout songs start checked, as in the other add paths.
		/// </summary>
		private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ListView listView = sender as ListView;
			if (listView == null) return;

			if (listView.SelectedItems.Count > 0)
			{
				foreach (ListViewItem item in listView.SelectedItems)
				{
					Song song = item.Tag as Song;
					listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(song);
                    if(song.HasCustomLayout())
                        listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex, CheckState.Checked);
				}
				m_bPlaylistChanged = true;
				CheckSelectionState();
			}
		}

		private void listView_MouseDown(object sender, MouseEventArgs e)
		{
			ListView listView = sender as ListView;
			if (listView == null) return;

			// A drag is armed only when something is already selected.
			if (listView.SelectedItems.Count > 0)
			{
				Size dragSize = SystemInformation.DragSize;
				// Centres the system drag box on the click; for example, a 4x4 DragSize at
				// (100,50) gives the rectangle (98,48,4,4).
				dragBoxFromMouseDown = new Rectangle(
					new Point(
					e.X - (dragSize.Width / 2),
					e.Y - (dragSize.Height / 2)),
					dragSize);
			}
			else
				dragBoxFromMouseDown = Rectangle.Empty;
		}

        /// <summary>
        /// The menu item's Tag is the ListView stored in listView_MouseUp; after adding, the menu
        /// is disposed so the next right-click builds a new one.
        /// </summary>
        private void MenuAddToPlaylist_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ListView listView = menuItem.Tag as ListView;

            if (listView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    Song song = item.Tag as Song;
                    listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(song);
                    if (song.HasCustomLayout())
                        listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex, CheckState.Checked);
                }
            }
            m_bPlaylistChanged = true;
            CheckSelectionState();
            CloseContextMenu(listView);
        }

		private void listView_MouseUp(object sender, MouseEventArgs e)
		{
			// Any button release disarms a pending drag.
			dragBoxFromMouseDown = Rectangle.Empty;

			if (e.Button == MouseButtons.Right)
			{
				ListView listView = sender as ListView;
				if (listView == null) return;

				if (listView.SelectedItems.Count > 0)
				{
					// The menu is built once and reused until CloseContextMenu disposes it.
					if (listView.ContextMenu == null)
					{
						listView.ContextMenu = new ContextMenu();

						MenuItem miAdd = new MenuItem("Add to Playlist",
							new EventHandler(MenuAddToPlaylist_Click));
						miAdd.Tag = listView;
						listView.ContextMenu.MenuItems.Add(miAdd);
					}
					listView.ContextMenu.Show(listView, new Point(e.X, e.Y));
				}
			}
		}

		private void listView_MouseMove(object sender, MouseEventArgs e)
		{
			ListView listView = sender as ListView;
			if (listView == null) return;

			if (listView.SelectedItems.Count > 0)
			{
				// The drag carries the ListView's SelectedItems collection, which
				// listPlaylistContents_DragOver and DragDrop look for by type.
				if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					if (dragBoxFromMouseDown != Rectangle.Empty &&
							!dragBoxFromMouseDown.Contains(e.X, e.Y))
					{
						screenOffset = SystemInformation.WorkingArea.Location;
						m_bDraggingFromSongList = true;
						listView.DoDragDrop(
							listView.SelectedItems, 
							DragDropEffects.All);
						// DoDragDrop returns only after the drop or cancel, so the flag is true
						// exactly while the drag is in progress.
						m_bDraggingFromSongList = false;
					}
				}
			}
		}

		/// <summary>
		/// Cancels a song list drag once the offset mouse position leaves any edge of the form's
		/// desktop bounds.
		/// </summary>
		private void listView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			ListView listView = sender as ListView;

			if (listView != null)
			{
				Form f = listView.FindForm();
				
				//  Abort if the mouse is outside the form.          
				if (Control.MousePosition.X - screenOffset.X < f.DesktopBounds.Left ||
						Control.MousePosition.X - screenOffset.X > f.DesktopBounds.Right ||
						Control.MousePosition.Y - screenOffset.Y < f.DesktopBounds.Top ||
						Control.MousePosition.Y - screenOffset.Y > f.DesktopBounds.Bottom)
				{
					e.Action = DragAction.Cancel;
				}
			}
		}

		private void listView_ColumnClick(object o, ColumnClickEventArgs e)
		{
			// Flipping the stored flag alternates direction per column; assigning a new comparer
			// makes the ListView sort again.
			m_bSortDirection[e.Column] = ! m_bSortDirection[e.Column];
			listViewSongList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_bSortDirection[e.Column]);
		}

		/// <summary>
		/// Keeps the Add Song button in step with the song list selection.
		/// </summary>
		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckSelectionState();
		}

		/// <summary>
		/// Allows Copy only for drags from the song list that carry a selected-items collection;
		/// drags from this list box get None, so it does not accept its own items.
		/// </summary>
		private void listPlaylistContents_DragOver(object sender, DragEventArgs e)
		{
			if (m_bDraggingFromSongList)
			{
				if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
					e.Effect = DragDropEffects.Copy;
				else
					e.Effect = DragDropEffects.None;
			}
			
			if (m_bDraggingFromPlaylist)
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Adds each dragged song only when the effect is Copy, matching what
		/// listPlaylistContents_DragOver granted.
		/// </summary>
		private void listPlaylistContents_DragDrop(object sender, DragEventArgs e)
		{
			if (m_bDraggingFromSongList)
			{
				if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
				{	
					ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)
						e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));

					foreach (ListViewItem item in items)
					{
						Song song = item.Tag as Song;
						if (e.Effect == DragDropEffects.Copy)
						{
							listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(song);
                            if(song.HasCustomLayout())
                                listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex, CheckState.Checked);
							m_bPlaylistChanged = true;
							CheckSelectionState();
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the list box before the user can pick another playlist, because the selection
		/// change reloads the list box and would drop unsaved edits.
		/// </summary>
		private void comboPlaylists_DropDown(object sender, EventArgs e)
		{
			SaveCurrentPlaylist();
		}

		/// <summary>
		/// Empties the list box and its check states together, then restores each row's check from
		/// the playlist's UseSongPreset.
		/// </summary>
		private void comboPlaylists_SelectedIndexChanged(object sender, EventArgs e)
		{
			listPlaylistContents.Items.Clear();
            listPlaylistContents.ClearItemChecks();

            Playlist pl = (Playlist)comboPlaylists.SelectedItem;
			listPlaylistContents.Items.AddRange(pl.ToArray());

            for (int i = 0; i < pl.Count; ++i)
            {
                if(pl.UseSongPreset(i))
                    listPlaylistContents.SetItemCheckState(i, CheckState.Checked);
            }
            
            CheckSelectionState();
		}

		/// <summary>
		/// Keeps a valid selection whenever the list has items by resetting an out-of-range index
		/// to 0; the move buttons need at least two songs, Remove needs one, and Add needs a song
		/// list selection.
		/// </summary>
		private void CheckSelectionState()
		{
			int nCount = listPlaylistContents.Items.Count; 
			if (nCount > 0)
			{
				if (listPlaylistContents.SelectedIndex < 0 ||
					listPlaylistContents.SelectedIndex >= nCount)
					listPlaylistContents.SelectedIndex = 0;

				buttonMoveUp.Enabled = nCount > 1;
				buttonMoveDown.Enabled = nCount > 1;
				buttonRemoveSong.Enabled = true;
			}
			else 
			{
				buttonMoveUp.Enabled = false;
				buttonMoveDown.Enabled = false;
				buttonRemoveSong.Enabled = false;
			}
			buttonAddSong.Enabled = listViewSongList.SelectedItems.Count > 0;
			
		}

		private void comboPlaylists_KeyDown(object sender, KeyEventArgs e)
		{
			// Up and Down change the combo selection, so a typed name is saved first; any other
			// key counts as editing the name and marks the playlist changed.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				if (m_bPlaylistNameChanged)
					SaveCurrentPlaylist();
			}
			else
			{
				m_bPlaylistNameChanged = true;
				m_bPlaylistChanged = true;
			}
		}

		/// <summary>
		/// Rebuilds the combo from the library; the combo is Sorted, so it shows playlists in text
		/// order whatever the library order.
		/// </summary>
		private void RefreshPlaylists(PlaylistLibrary pll)
		{
			comboPlaylists.Items.Clear();
			
			for (int i = 0; i < pll.Count; i++)
				comboPlaylists.Items.Add(pll[i]);
		}

		/// <summary>
		/// Saves the current list, then shows an unused name over an empty list; the playlist
		/// object is created only when a later save finds songs in the list.
		/// </summary>
		private void buttonNewPlaylist_Click(object sender, System.EventArgs e)
		{
			SaveCurrentPlaylist();

			comboPlaylists.Text = NewPlaylistName();
			listPlaylistContents.Items.Clear();
            listPlaylistContents.ClearItemChecks();
            CheckSelectionState();
		}

		private void buttonDeletePlaylist_Click(object sender, System.EventArgs e)
		{
			Playlist pl = comboPlaylists.SelectedItem as Playlist;
			if (pl != null)
			{
				// Button2 makes No the default, so pressing Enter does not delete.
				DialogResult res = MessageBox.Show("Do you really want to delete this playlist?", 
                    "Delete Playlist", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button2);
									
				if (res == DialogResult.No)
					return;
				
                // Recorded for file deletion on OK; the owner's library changes only when OK
                // copies the local library back.
                m_DeletedPlaylists.Add(pl);
				m_LocalPlaylistLibrary.Remove(pl);
				RefreshPlaylists(m_LocalPlaylistLibrary);
				
				if (pl == mainWin.m_ActivePlaylist)
					m_bActivePlaylistDeleted = true;
				
				listPlaylistContents.Items.Clear();
                listPlaylistContents.ClearItemChecks();
                // Selecting index 0 loads the first remaining playlist through
                // comboPlaylists_SelectedIndexChanged; with none left, a new name is offered
                // instead.
                if (m_LocalPlaylistLibrary.Count > 0)
				{
					comboPlaylists.SelectedIndex = 0;
				}
				else
					comboPlaylists.Text = NewPlaylistName();



				m_bPlaylistChanged = true;
				
				CheckSelectionState();
			}
		}

        /// <summary>
        /// Renames the selected playlist in place after the dialog returns OK; its new file is
        /// written when the next save finds songs under the new combo text and marks it Dirty.
        /// </summary>
        private void buttonRenamePlaylist_Click(object sender, EventArgs e)
        {
            RenamePlaylist dialog = new RenamePlaylist();
            dialog.Owner = this;
            dialog.SetOldName(comboPlaylists.Text);
            
            DialogResult res = dialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                Playlist pl = comboPlaylists.SelectedItem as Playlist;
                if (pl != null)
                {
                    // The old file path is folder, backslash, old name and ".hbp", so a playlist
                    // named Rock in folder F gives F\Rock.hbp.
                    m_RenamedPlaylistFiles.Add(mainWin.PlaylistFolder() + @"\" + pl.Name + ".hbp");
                    pl.Name = dialog.NewName;
                    RefreshPlaylists(m_LocalPlaylistLibrary);

                    if (pl == mainWin.m_ActivePlaylist)
                        m_bActivePlaylistRenamed = true;
                    
                    comboPlaylists.Text = dialog.NewName;
                    m_bPlaylistChanged = true;

                    CheckSelectionState();
                }
            }
        }

        private void buttonAddSong_Click(object sender, EventArgs e)
        {
            // Returns early when nothing is selected, so an empty click does not flag a change.
            if (listViewSongList.SelectedItems.Count <= 0)
                return;

            foreach (ListViewItem item in listViewSongList.SelectedItems)
            {
                Song song = item.Tag as Song;
                listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(song);
                if (song.HasCustomLayout())
                    listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex, CheckState.Checked);
            }
            m_bPlaylistChanged = true;
            CheckSelectionState();
        }

		private void buttonRemoveSong_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedSong();
		}

		/// <summary>
		/// Removes the selected row and its check, then selects the row above; for example,
		/// removing index 2 of 3 selects 1, removing index 0 keeps 0, and removing the only song
		/// leaves -1, which clears the selection.
		/// </summary>
		private void RemoveSelectedSong()
		{
			if (listPlaylistContents.SelectedIndex >= 0)
			{
				int nSelection = listPlaylistContents.SelectedIndex;
				
				listPlaylistContents.Items.RemoveAt(nSelection);
                listPlaylistContents.RemoveItemCheck(nSelection);
                m_bPlaylistChanged = true;

				if (nSelection >= 1) 
					nSelection--;

                if (nSelection >= listPlaylistContents.Items.Count) 
					nSelection = listPlaylistContents.Items.Count - 1;

				listPlaylistContents.SelectedIndex = nSelection;
				
				CheckSelectionState();
			}
		}

		/// <summary>
		/// Moves the selected song up one row, and the top song to the bottom; the check state is
		/// saved before removal and applied again at the new index.
		/// </summary>
		private void MoveSelectedSongUp()
		{
			Song song = listPlaylistContents.SelectedItem as Song;
			if (song != null)
			{
                listPlaylistContents.BeginUpdate();
				int nSelection = listPlaylistContents.SelectedIndex;
                CheckState check = listPlaylistContents.GetItemCheckState(nSelection);

				listPlaylistContents.Items.RemoveAt(nSelection);
                listPlaylistContents.RemoveItemCheck(nSelection);

				// With 4 songs, moving index 2 reinserts it at 1; moving index 0 appends it, and
				// Add returns 3.
				if (nSelection >= 1) 
				{
					nSelection--;
					listPlaylistContents.Items.Insert(nSelection, song);
                    listPlaylistContents.InsertItemCheck(nSelection);
				}
				else
					nSelection = listPlaylistContents.Items.Add(song);

                listPlaylistContents.SetItemCheckState(nSelection, check);

				listPlaylistContents.SelectedIndex = nSelection;
                listPlaylistContents.EndUpdate();

				m_bPlaylistChanged = true;
			}
		}

		/// <summary>
		/// Moves the selected song down one row, and the bottom song to the top, keeping its check
		/// state the same way as MoveSelectedSongUp.
		/// </summary>
		private void MoveSelectedSongDown()
		{
			Song song = listPlaylistContents.SelectedItem as Song;
			if (song != null)
			{
                listPlaylistContents.BeginUpdate();
				int nSelection = listPlaylistContents.SelectedIndex;
                CheckState check = listPlaylistContents.GetItemCheckState(nSelection);
                
                listPlaylistContents.Items.RemoveAt(nSelection);
                listPlaylistContents.RemoveItemCheck(nSelection);

                // The count is taken after removal; with 4 songs, index 1 leaves a count of 3 and
                // goes to 2, while index 3 fails 3 < 3 and wraps to 0.
                if (nSelection < listPlaylistContents.Items.Count) 
					nSelection++;
				else 
					nSelection = 0;

				listPlaylistContents.Items.Insert(nSelection, song);
                listPlaylistContents.InsertItemCheck(nSelection);
                listPlaylistContents.SetItemCheckState(nSelection, check);
				
                listPlaylistContents.SelectedIndex = nSelection;
                listPlaylistContents.EndUpdate();

				m_bPlaylistChanged = true;
			}
		}

		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			MoveSelectedSongUp();
		}

		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			MoveSelectedSongDown();
		}

		/// <summary>
		/// Each playlist menu handler takes the list box from the item's Tag, acts on the current
		/// selection, and disposes the menu.
		/// </summary>
		private void MenuRemove_Click(object sender, System.EventArgs e)
		{
			MenuItem miRemove = sender as MenuItem;
			ListBox listBox = miRemove.Tag as ListBox;
			RemoveSelectedSong();
			CloseContextMenu(listBox);
		}

		private void MenuMoveUp_Click(object sender, System.EventArgs e)
		{
			MenuItem miMoveUp = sender as MenuItem;
			ListBox listBox = miMoveUp.Tag as ListBox;
			MoveSelectedSongUp();
			CloseContextMenu(listBox);
		}

		private void MenuMoveDown_Click(object sender, System.EventArgs e)
		{
			MenuItem miMoveDown = sender as MenuItem;
			ListBox listBox = miMoveDown.Tag as ListBox;
			MoveSelectedSongDown();
			CloseContextMenu(listBox);
		}

		/// <summary>
		/// Selects the row under the pointer before anything else, so a right-click or drag acts on
		/// that row; IndexFromPoint gives -1 over empty space.
		/// </summary>
		private void listPlaylistContents_MouseDown(object sender, MouseEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			listBox.SelectedIndex = listBox.IndexFromPoint(e.Location);
			if (listBox.SelectedIndex >= 0)
			{
				// Check if the user clicked on the checkbox.
				Rectangle checkRect = listBox.GetItemRectangle(listBox.SelectedIndex);
				// A click in the first 14 pixels of the row hits the check box drawn at X+1, and
				// toggles it only for songs with a custom layout.
				checkRect.Width = 14;
				if (checkRect.Contains(e.Location))
				{
					Song song = listPlaylistContents.Items[listBox.SelectedIndex] as Song;
					if (song.HasCustomLayout())
					{
						if (listPlaylistContents.GetItemCheckState(listBox.SelectedIndex) != CheckState.Checked)
							listPlaylistContents.SetItemCheckState(listBox.SelectedIndex, CheckState.Checked);
						else
							listPlaylistContents.SetItemCheckState(listBox.SelectedIndex, CheckState.Unchecked);

						m_bPlaylistChanged = true;
					}
				}

			    Size dragSize = SystemInformation.DragSize;
				dragBoxFromMouseDown = new Rectangle(
					new Point(
					e.X - (dragSize.Width / 2),
					e.Y - (dragSize.Height / 2)),
					dragSize);
			}
			else
				dragBoxFromMouseDown = Rectangle.Empty;

            // Invalidate plus Update repaints at once, so the new selection and check box show
            // before a drag or menu begins.
            listBox.Invalidate();
            listBox.Update();
        }

		/// <summary>
		/// Right-click on a selected row shows a cached menu with Remove, a separator, Move Up and
		/// Move Down, each tagged with the list box.
		/// </summary>
		private void listPlaylistContents_MouseUp(object sender, MouseEventArgs e)
		{
			dragBoxFromMouseDown = Rectangle.Empty;
		
			if (e.Button == MouseButtons.Right)
			{
				ListBox listBox = (ListBox)sender;
				if (listBox.SelectedItem != null)
				{
					if (listBox.ContextMenu == null)
					{
						listBox.ContextMenu = new ContextMenu();

						MenuItem miRemove = new MenuItem("Remove", new EventHandler(MenuRemove_Click));
						miRemove.Tag = listBox;
						listBox.ContextMenu.MenuItems.Add(miRemove);

						listBox.ContextMenu.MenuItems.Add(new MenuItem("-"));

						MenuItem miMoveUp = new MenuItem("Move Up", new EventHandler(MenuMoveUp_Click));
						miMoveUp.Tag = listBox;
						listBox.ContextMenu.MenuItems.Add(miMoveUp);
					
						MenuItem miMoveDown = new MenuItem("Move Down", new EventHandler(MenuMoveDown_Click));
						miMoveDown.Tag = listBox;
						listBox.ContextMenu.MenuItems.Add(miMoveDown);
					}
					listBox.ContextMenu.Show(listBox, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Starts a drag of the single selected Song once the pointer leaves the threshold box;
		/// only the form background grants an effect for it.
		/// </summary>
		private void listPlaylistContents_MouseMove(object sender, MouseEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if (listBox == null) return;

			if (listBox.SelectedItem != null)
			{
				if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					if (dragBoxFromMouseDown != Rectangle.Empty &&
						!dragBoxFromMouseDown.Contains(e.X, e.Y))
					{
						screenOffset = SystemInformation.WorkingArea.Location;
						m_bDraggingFromPlaylist = true;
						listBox.DoDragDrop(
							listBox.SelectedItem, 
							DragDropEffects.All);
						m_bDraggingFromPlaylist = false;
					}
				}
			}
		}

		/// <summary>
		/// Same bounds test as the song list version: leaving the form cancels the drag, so
		/// dropping outside the dialog removes nothing.
		/// </summary>
		private void listPlaylistContents_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if (listBox == null) return;

			Form f = listBox.FindForm();
				
			//  Abort if the mouse is outside the form.          
			if (Control.MousePosition.X - screenOffset.X < f.DesktopBounds.Left ||
					Control.MousePosition.X - screenOffset.X > f.DesktopBounds.Right ||
					Control.MousePosition.Y - screenOffset.Y < f.DesktopBounds.Top ||
					Control.MousePosition.Y - screenOffset.Y > f.DesktopBounds.Bottom)
			{
				e.Action = DragAction.Cancel;
			}
		}

		/// <summary>
		/// Grants Move only for drags from the playlist carrying a Song; everything else dropped on
		/// the background gets None.
		/// </summary>
		private void background_DragOver(object sender, DragEventArgs e)
		{
			if (m_bDraggingFromPlaylist)
			{
				if (e.Data.GetDataPresent(typeof(Song)))
				{
                    e.Effect = DragDropEffects.Move;
				}
				else
					e.Effect = DragDropEffects.None;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Dragging a song onto the background removes it from the playlist, and the selection
		/// moves up one row as in RemoveSelectedSong.
		/// </summary>
		private void background_DragDrop(object sender, DragEventArgs e)
		{
			if (m_bDraggingFromPlaylist)
			{
				if (e.Data.GetDataPresent(typeof(Song)))
				{	
					Song song = (Song)e.Data.GetData(typeof(Song));
					if (e.Effect == DragDropEffects.Move)
					{
						// Item dragged out of the playlist		
						int nSelection = listPlaylistContents.Items.IndexOf(song);
						listPlaylistContents.Items.Remove(song);
                        listPlaylistContents.RemoveItemCheck(nSelection);
                        m_bPlaylistChanged = true;
						
						if (nSelection >= 1) 
							nSelection--;
					
						if (nSelection >= listPlaylistContents.Items.Count) 
							nSelection = listPlaylistContents.Items.Count - 1;
						
						listPlaylistContents.SelectedIndex = nSelection;
						
						CheckSelectionState();
					}
				}
			}
		}

        /// <summary>
        /// Builds one character per row, '1' for checked and '0' otherwise; for example, three
        /// songs with only the second checked give "010", and an empty list gives "".
        /// </summary>
        private string GetPresetStringFromCheckBoxes()
        {
            char[] chars = new char[listPlaylistContents.Items.Count];
            for (int i = 0; i < listPlaylistContents.Items.Count; ++i)
            {
                if(listPlaylistContents.GetItemCheckState(i) == CheckState.Checked)
                    chars[i] = '1';
                else
                    chars[i] = '0';
            }
            return new string(chars);
        }

		/// <summary>
		/// Clears the typed-name flag first, then matches the combo text to a local playlist by
		/// name; an empty text saves nothing.
		/// </summary>
		private void SaveCurrentPlaylist()
		{
			m_bPlaylistNameChanged = false;
			if (comboPlaylists.Text != string.Empty)
			{
				Playlist pl = m_LocalPlaylistLibrary.FindName(comboPlaylists.Text) as Playlist;
				// An empty list deletes an existing playlist of that name and records it for file
				// deletion; for a name with no playlist it does nothing.
				if (listPlaylistContents.Items.Count == 0)
				{
                	if (pl != null)
					{
                        m_DeletedPlaylists.Add(pl);
						m_LocalPlaylistLibrary.Remove(pl);
						if (pl == mainWin.m_ActivePlaylist)
							m_bActivePlaylistDeleted = true;
					}
				}
				else
				{
					if (pl != null)
					{
						// Replaces the songs and presets of the existing playlist and marks it
						// Dirty so SyncPlaylistFiles writes its file.
						pl.Clear();
						foreach (Song song in listPlaylistContents.Items)
							pl.Add(song);

                        pl.Presets = GetPresetStringFromCheckBoxes();

                        pl.Dirty = true;
						if (pl == mainWin.m_ActivePlaylist)
							m_bActivePlaylistChanged = true;
					}
					else
					{
                        // A name not in the library creates a playlist from the list box items,
                        // keeps the library sorted, and marks it Dirty for writing.
                        pl = PlaylistLibrary.CreatePlaylist(comboPlaylists.Text, listPlaylistContents.Items);
						m_LocalPlaylistLibrary.Add(pl);
						m_LocalPlaylistLibrary.Sort();
                        pl.Presets = GetPresetStringFromCheckBoxes();
                        pl.Dirty = true;
					}
				}

				RefreshPlaylists(m_LocalPlaylistLibrary);
			}
		}

        /// <summary>
        /// Deletes the old-name files, then files of deleted playlists, then writes each Dirty
        /// playlist; because writes come last, renaming A to B and back to A deletes both files and
        /// then writes A again.
        /// </summary>
        private void SyncPlaylistFiles()
        {
            foreach (string path in m_RenamedPlaylistFiles)
            {
                // An exception from one delete is swallowed so the remaining paths are still
                // processed.
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }

            foreach (Playlist pl in m_DeletedPlaylists)
            {
                PlaylistLibrary.DeletePlaylistFile(mainWin.PlaylistFolder(), pl);
            }

            foreach (Playlist pl in m_LocalPlaylistLibrary)
            {
                if (pl.Dirty == true)
                {
                    // Cleared before writing, so playlists saved now are not seen as Dirty next
                    // time.
                    pl.Dirty = false;
                    PlaylistLibrary.CreatePlaylistFile(mainWin.PlaylistFolder(), pl);
                }
            }
        }

		/// <summary>
		/// When anything changed, saves the list box, syncs the files, then replaces the owner's
		/// library contents with the local playlists in sorted order; the button's DialogResult is
		/// OK.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (m_bPlaylistChanged)
			{
				SaveCurrentPlaylist();
                SyncPlaylistFiles();
				mainWin.m_PlaylistLibrary.Clear();
				mainWin.m_PlaylistLibrary.AddRange(m_LocalPlaylistLibrary.ToArray());
				mainWin.m_PlaylistLibrary.Sort();
					
			}
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without calling SaveCurrentPlaylist or SyncPlaylistFiles, leaving the owner's
			// library list as it was loaded.
			Close();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates and places the controls and hooks the combo, playlist list box
        /// and form background drag events; the song list's events are hooked in the constructor
        /// instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElleTix.PlaylistMngr));
			this.comboPlaylists = new System.Windows.Forms.ComboBox();
			this.buttonRemoveSong = new System.Windows.Forms.Button();
			this.buttonNewPlaylist = new System.Windows.Forms.Button();
			this.buttonDeletePlaylist = new System.Windows.Forms.Button();
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.buttonMoveDown = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.listViewSongList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.buttonAddSong = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
            this.listPlaylistContents = new ElleTix.HBCheckedListBox();
            this.hbLabel3 = new ElleTix.HBLabel();
            this.hbLabel1 = new ElleTix.HBLabel();
			this.buttonRenamePlaylist = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboPlaylists
            // 
            this.comboPlaylists.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboPlaylists.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.comboPlaylists.Location = new System.Drawing.Point(500, 49);
            this.comboPlaylists.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboPlaylists.Name = "comboPlaylists";
            this.comboPlaylists.Size = new System.Drawing.Size(200, 26);
            this.comboPlaylists.Sorted = true;
            this.comboPlaylists.TabIndex = 4;
            this.comboPlaylists.SelectedIndexChanged += new System.EventHandler(this.comboPlaylists_SelectedIndexChanged);
            this.comboPlaylists.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboPlaylists_KeyDown);
            this.comboPlaylists.DropDown += new System.EventHandler(this.comboPlaylists_DropDown);
            // 
            // buttonRemoveSong
            // 
            this.buttonRemoveSong.AllowDrop = true;
            this.buttonRemoveSong.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRemoveSong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveSong.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonRemoveSong.Location = new System.Drawing.Point(500, 384);
            this.buttonRemoveSong.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonRemoveSong.Name = "buttonRemoveSong";
            this.buttonRemoveSong.Size = new System.Drawing.Size(100, 25);
            this.buttonRemoveSong.TabIndex = 7;
            this.buttonRemoveSong.Text = "Remove Song";
            this.buttonRemoveSong.UseVisualStyleBackColor = true;
            this.buttonRemoveSong.Click += new System.EventHandler(this.buttonRemoveSong_Click);
            // 
            // buttonNewPlaylist
            // 
            this.buttonNewPlaylist.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonNewPlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNewPlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonNewPlaylist.Location = new System.Drawing.Point(500, 78);
            this.buttonNewPlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonNewPlaylist.Name = "buttonNewPlaylist";
            this.buttonNewPlaylist.Size = new System.Drawing.Size(100, 25);
            this.buttonNewPlaylist.TabIndex = 8;
            this.buttonNewPlaylist.Text = "New Playlist";
            this.buttonNewPlaylist.UseVisualStyleBackColor = true;
            this.buttonNewPlaylist.Click += new System.EventHandler(this.buttonNewPlaylist_Click);
            // 
            // buttonDeletePlaylist
            // 
            this.buttonDeletePlaylist.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDeletePlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDeletePlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonDeletePlaylist.Location = new System.Drawing.Point(600, 78);
            this.buttonDeletePlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonDeletePlaylist.Name = "buttonDeletePlaylist";
            this.buttonDeletePlaylist.Size = new System.Drawing.Size(100, 25);
            this.buttonDeletePlaylist.TabIndex = 12;
            this.buttonDeletePlaylist.Text = "Delete Playlist";
            this.buttonDeletePlaylist.UseVisualStyleBackColor = true;
            this.buttonDeletePlaylist.Click += new System.EventHandler(this.buttonDeletePlaylist_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonMoveUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMoveUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonMoveUp.Location = new System.Drawing.Point(600, 360);
            this.buttonMoveUp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(100, 25);
            this.buttonMoveUp.TabIndex = 14;
            this.buttonMoveUp.Text = "Move Up";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonMoveDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMoveDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonMoveDown.Location = new System.Drawing.Point(600, 384);
            this.buttonMoveDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(100, 25);
            this.buttonMoveDown.TabIndex = 15;
            this.buttonMoveDown.Text = "Move Down";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonOK.Location = new System.Drawing.Point(600, 432);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 25);
            this.buttonOK.TabIndex = 17;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonCancel.Location = new System.Drawing.Point(500, 432);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 25);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listViewSongList
            // 
            this.listViewSongList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSongList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewSongList.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewSongList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.listViewSongList.FullRowSelect = true;
            this.listViewSongList.GridLines = true;
            this.listViewSongList.Location = new System.Drawing.Point(20, 49);
            this.listViewSongList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewSongList.Name = "listViewSongList";
            this.listViewSongList.Size = new System.Drawing.Size(451, 360);
            this.listViewSongList.TabIndex = 22;
            this.listViewSongList.UseCompatibleStateImageBehavior = false;
            this.listViewSongList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 184;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Genre";
            this.columnHeader2.Width = 124;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Artist";
            this.columnHeader3.Width = 120;
            // 
            // buttonAddSong
            // 
            this.buttonAddSong.AllowDrop = true;
            this.buttonAddSong.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAddSong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddSong.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonAddSong.Location = new System.Drawing.Point(500, 360);
            this.buttonAddSong.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonAddSong.Name = "buttonAddSong";
            this.buttonAddSong.Size = new System.Drawing.Size(100, 25);
            this.buttonAddSong.TabIndex = 23;
            this.buttonAddSong.Text = "Add Song";
            this.buttonAddSong.UseVisualStyleBackColor = true;
            this.buttonAddSong.Click += new System.EventHandler(this.buttonAddSong_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(500, 151);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 16);
            this.label1.TabIndex = 24;
            this.label1.Text = "Check songs to use custom layout.";
            // 
            // listPlaylistContents
            // 
            this.listPlaylistContents.AllowDrop = true;
            this.listPlaylistContents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listPlaylistContents.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.listPlaylistContents.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.listPlaylistContents.FormattingEnabled = true;
            this.listPlaylistContents.Location = new System.Drawing.Point(500, 171);
            this.listPlaylistContents.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listPlaylistContents.Name = "listPlaylistContents";
            this.listPlaylistContents.Size = new System.Drawing.Size(200, 186);
            this.listPlaylistContents.TabIndex = 21;
            this.listPlaylistContents.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.listPlaylistContents_QueryContinueDrag);
            this.listPlaylistContents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseUp);
            this.listPlaylistContents.DragOver += new System.Windows.Forms.DragEventHandler(this.listPlaylistContents_DragOver);
            this.listPlaylistContents.DragDrop += new System.Windows.Forms.DragEventHandler(this.listPlaylistContents_DragDrop);
            this.listPlaylistContents.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseMove);
            this.listPlaylistContents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseDown);
            // 
            // hbLabel3
            // 
            this.hbLabel3.AutoSize = true;
            this.hbLabel3.BackColor = System.Drawing.Color.Transparent;
            this.hbLabel3.Enabled = false;
            this.hbLabel3.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hbLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.hbLabel3.Location = new System.Drawing.Point(502, 21);
            this.hbLabel3.Name = "hbLabel3";
            this.hbLabel3.Size = new System.Drawing.Size(115, 22);
            this.hbLabel3.TabIndex = 5;
            this.hbLabel3.Text = "Playlist Library";
            // 
            // hbLabel1
            // 
            this.hbLabel1.AutoSize = true;
            this.hbLabel1.BackColor = System.Drawing.Color.Transparent;
            this.hbLabel1.Enabled = false;
            this.hbLabel1.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hbLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.hbLabel1.Location = new System.Drawing.Point(17, 21);
            this.hbLabel1.Name = "hbLabel1";
            this.hbLabel1.Size = new System.Drawing.Size(98, 22);
            this.hbLabel1.TabIndex = 1;
            this.hbLabel1.Text = "Song Library";
            // 
            // buttonRenamePlaylist
            // 
            this.buttonRenamePlaylist.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRenamePlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRenamePlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonRenamePlaylist.Location = new System.Drawing.Point(500, 102);
            this.buttonRenamePlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonRenamePlaylist.Name = "buttonRenamePlaylist";
            this.buttonRenamePlaylist.Size = new System.Drawing.Size(200, 25);
            this.buttonRenamePlaylist.TabIndex = 25;
            this.buttonRenamePlaylist.Text = "Rename Playlist...";
            this.buttonRenamePlaylist.UseVisualStyleBackColor = true;
            this.buttonRenamePlaylist.Click += new System.EventHandler(this.buttonRenamePlaylist_Click);
            // 
            // PlaylistMngr
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(719, 468);
            this.Controls.Add(this.buttonRenamePlaylist);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonAddSong);
            this.Controls.Add(this.listViewSongList);
            this.Controls.Add(this.listPlaylistContents);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonDeletePlaylist);
            this.Controls.Add(this.buttonNewPlaylist);
            this.Controls.Add(this.buttonRemoveSong);
            this.Controls.Add(this.hbLabel3);
            this.Controls.Add(this.comboPlaylists);
            this.Controls.Add(this.hbLabel1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlaylistMngr";
            this.Text = "Manage Playlists";
            this.Load += new System.EventHandler(this.PlaylistMngr_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.background_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.background_DragOver);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
