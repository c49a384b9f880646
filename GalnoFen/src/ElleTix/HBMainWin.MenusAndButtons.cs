/*
 * Handles the main window's keyboard, button and menu input. Key releases free beams or move the
 * playback position, menus pick songs and playlists, and buttons step through a playlist, fire
 * beams and change tempo. BuildSongPlaylistMenu builds the song/playlist context menu on first use
 * and again after the playlist manager closes, storing each item's Song or Playlist in its Tag.
 * Click handlers read those Tags to set m_ActivePlaylist and m_nPlaylistIndex before calling
 * OpenSongForPlaying. Custom-layout toggles change m_BeamMap and the song program, then refresh
 * labels, volumes and the back-end beam map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using HB_BackEnd;


namespace ElleTix
{
	public partial class HBMainWin : Form, IPaletteTarget, ISliderTarget, ILaserTarget
	{
		#region Keyboard Handling
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Both tables have eight entries, indexed by beam number, so the loop below relies on
			// BEAMS_PER_UNIT being at most eight.
			long[] barVals = { (long)Keys.A, (long)Keys.S, (long)Keys.D, (long)Keys.F, (long)Keys.G, (long)Keys.H, (long)Keys.J, (long)Keys.K };
			long[] shotVals = { (long)Keys.Q, (long)Keys.W, (long)Keys.E, (long)Keys.R, (long)Keys.T, (long)Keys.Y, (long)Keys.U, (long)Keys.I };
			switch (e.KeyCode)
			{
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					CursorControl(e);
					break;

				default:
					// Handle Bars
					for (int t = 0; t < BEAMS_PER_UNIT; t++)
					{
						if (barVals[t] == (int)(e.KeyValue))
						{
							SetKeyBlockedBeam(0, t, false);
							return;
						}

						if (shotVals[t] == (int)(e.KeyValue))
						{
							SetKeyBlockedBeam(1, t, false);
							return;
						}
					}
					base.OnKeyUp(e);
					break;
			}
		}

		/// <summary>
		/// Does nothing unless a song with a program is loaded and FlameOn is set. PauseSong(true)
		/// returns the current position, which is shifted and passed to ContinueSong. Left and
		/// Right move by 1, and Up/PageUp and Down/PageDown move by 4. Only the lower end is
		/// clamped: from position 2, Up gives -2, which becomes 0.
		/// </summary>
		public void CursorControl(KeyEventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null && FlameOn)
			{
				int cur;
				switch (e.KeyCode)
				{
					case Keys.Left:
						cur = m_ActiveSong.Program.PauseSong(true);
						--cur;
						if (cur < 0)
							cur = 0;
						m_ActiveSong.Program.ContinueSong(cur);
						break;

					case Keys.Right:
						cur = m_ActiveSong.Program.PauseSong(true);
						++cur;
						m_ActiveSong.Program.ContinueSong(cur);
						break;

					case Keys.PageUp:
					case Keys.Up:
						cur = m_ActiveSong.Program.PauseSong(true);
						cur -= 4;
						if (cur < 0)
							cur = 0;
						m_ActiveSong.Program.ContinueSong(cur);
						break;

					case Keys.PageDown:
					case Keys.Down:
						cur = m_ActiveSong.Program.PauseSong(true);
						cur += 4;
						m_ActiveSong.Program.ContinueSong(cur);
						break;

					case Keys.Home:
						m_ActiveSong.Program.PauseSong(true);
						m_ActiveSong.Program.ContinueSong(0);
						break;

					case Keys.End:
						m_ActiveSong.Program.PauseSong(true);
						// Unlike the other cases, End passes -1 straight through with no clamp.
						m_ActiveSong.Program.ContinueSong(-1);
						break;

					default:
						break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Pushes the form's current physical-to-logical beam map to the back end, so it must be
		/// called after m_BeamMap changes.
		/// </summary>
		public void UpdateBackEndBeamMap()
		{
			s_Global.SetBeamMap(m_BeamMap);
		}

		/// <summary>
		/// The custom layout is shown only if the song has one. When playing from a playlist (index
		/// 0 or more), the playlist's per-song preset flag must also be set.
		/// </summary>
		public void UpdatePreset()
		{
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
				return;

			bool bCustomAvailable = m_ActiveSong.HasCustomLayout();
			m_bViewCustomLayout = bCustomAvailable;
			if (m_nPlaylistIndex >= 0)
				m_bViewCustomLayout = m_ActivePlaylist.UseSongPreset(m_nPlaylistIndex) && bCustomAvailable;
			DisplaySongTitle();
			UpdateBeamLabels(true);
		}

		#region Song and Playlist Buttons and Menus
		#region Song/Playlist Menu
		// Event Handlers
		private void MenuSongItem_Click(object sender, EventArgs e)
		{
			// A song picked from a genre submenu is not part of a playlist, so the playlist is
			// cleared and the index set to -1 before the prev/next buttons update. Any exception,
			// such as a Tag that is not a Song, is silently discarded.
			try
			{
				m_ActivePlaylist = null;
				m_nPlaylistIndex = -1;
				UpdatePlaylistButtons();

				ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
				Song song = tsmi.Tag as Song;

				labelProgram.ForeColor = TextEnabledColor;
				labelProgram.Text = "Loading " + song.ToString() + "...";
				SetWaitCursor(true);

				OpenSongForPlaying(song, false);
			}
			catch
			{ }
		}

		private void MenuSongPlaylist_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
				// The parent item's Tag is the playlist. The song's position among the parent's
				// drop-down items is its playlist index. The all-songs list adds its separator and
				// genre items after its songs, so positions still match. For example, the third
				// song gives index 2.
				ToolStripMenuItem groupTsmi = tsmi.OwnerItem as ToolStripMenuItem;
				m_ActivePlaylist = groupTsmi.Tag as Playlist;
				m_nPlaylistIndex = groupTsmi.DropDownItems.IndexOf(tsmi);
				Song song = tsmi.Tag as Song;

				labelProgram.ForeColor = TextEnabledColor;
				labelProgram.Text = "Loading " + song.ToString() + "...";
				SetWaitCursor(true);

				OpenSongForPlaying(song, false);
			}
			catch
			{ }
		}

		private void MenuSongPlaylistTop_Click(object sender, EventArgs e)
		{
			try
			{
				// Clicking a playlist header starts it from its first song. The menu is then
				// closed explicitly after the load begins.
				ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
				m_ActivePlaylist = tsmi.Tag as Playlist;
				m_nPlaylistIndex = 0;

				Song song = m_ActivePlaylist[0];
				labelProgram.ForeColor = TextEnabledColor;
				labelProgram.Text = "Loading " + song.ToString() + "...";
				SetWaitCursor(true);

				OpenSongForPlaying(song, false);

				m_PlaylistMenu.Close();
			}
			catch
			{ }
		}

		/// <summary>
		/// Recursively recolours song items that have a custom layout. Items without a Tag, such as
		/// genre groups, are walked into. Items tagged with a Playlist are not. Colours are only
		/// set here, never reset to the default.
		/// </summary>
		private void UpdateSongPlaylistDropDownMenu(ToolStripMenuItem menuItem)
		{
			foreach (ToolStripItem tsi in menuItem.DropDownItems)
			{
				ToolStripMenuItem subtsmi = tsi as ToolStripMenuItem;
				if (subtsmi != null)
				{
					if (subtsmi.Tag != null)
					{
						Song song = subtsmi.Tag as Song;
						if (song != null && song.HasCustomLayout())
							subtsmi.ForeColor = TextCustomColor;
					}
					else
						UpdateSongPlaylistDropDownMenu(subtsmi);
				}
			}
		}

		/// <summary>
		/// Returns quietly if the menu has not been built or is empty. Otherwise it recolours
		/// starting from the first top-level item.
		/// </summary>
		public void UpdateSongPlaylistMenu()
		{
			if (m_PlaylistMenu == null) return;
			if (m_PlaylistMenu.Items.Count <= 0) return;

			ToolStripMenuItem menuItem = m_PlaylistMenu.Items[0] as ToolStripMenuItem;
			if (menuItem == null) return;

			UpdateSongPlaylistDropDownMenu(menuItem);
		}

		/// <summary>
		/// Disposes any previous menu and rebuilds it. The order is: the manager item, a separator,
		/// then the all-songs item (each song, a separator, then one submenu per genre). If any
		/// playlists exist, a separator and one item per playlist follow.
		/// </summary>
		public void BuildSongPlaylistMenu()
		{
			if (m_PlaylistMenu != null)
				m_PlaylistMenu.Dispose();

			m_PlaylistMenu = new ContextMenuStrip();
			m_PlaylistMenu.RenderMode = ToolStripRenderMode.System;
			m_PlaylistMenu.LayoutStyle = ToolStripLayoutStyle.Table;
			m_PlaylistMenu.Font = HBFontBigBold;
			m_PlaylistMenu.Opening += new System.ComponentModel.CancelEventHandler(m_PlaylistMenu_Opening);

			ToolStripMenuItem managerTsmi = new ToolStripMenuItem("Manage Playlists...");
			managerTsmi.Click += new EventHandler(menuPlaylistManager_Click);
			managerTsmi.Paint += new PaintEventHandler(menuItem_Paint);
			m_PlaylistMenu.Items.Add(managerTsmi);

			// The all-songs list is refilled from the library on every build, so its order always
			// matches the drop-down items created just below.
			m_AllSongzPlaylist.Clear();
			m_AllSongzPlaylist.AddRange(m_SongLibrary.ToArray());

			ToolStripMenuItem mainTsmi = new ToolStripMenuItem(ALL_SONGS_PLAYLIST);
			mainTsmi.Paint += new PaintEventHandler(menuItem_Paint);
			mainTsmi.Tag = m_AllSongzPlaylist;

			foreach (Song song in m_AllSongzPlaylist)
			{
				ToolStripMenuItem subPlayTsmi = new ToolStripMenuItem(song.ToString());
				subPlayTsmi.Click += new EventHandler(MenuSongPlaylist_Click);
				subPlayTsmi.Tag = song;
				subPlayTsmi.Paint += new PaintEventHandler(menuItem_Paint);
				mainTsmi.DropDownItems.Add(subPlayTsmi);
			}

			mainTsmi.DropDownItems.Add(new ToolStripSeparator());

			// add songs to drop down list
			foreach (string strGenre in m_SongLibrary.GetGenres())
			{
				ToolStripMenuItem genreTsmi = new ToolStripMenuItem(strGenre);
				genreTsmi.Paint += new PaintEventHandler(menuItem_Paint);

				// Each genre scans the whole library, so building costs genres × songs
				// comparisons.
				foreach (Song song in m_SongLibrary)
				{
					if (song.m_strGenre == strGenre)
					{
						ToolStripMenuItem subTsmi = new ToolStripMenuItem(song.ToString());
						subTsmi.Click += new EventHandler(MenuSongItem_Click);
						subTsmi.Tag = song;
						subTsmi.Paint += new PaintEventHandler(menuItem_Paint);
						genreTsmi.DropDownItems.Add(subTsmi);
					}
				}

				mainTsmi.DropDownItems.Add(genreTsmi);
			}

			m_PlaylistMenu.Items.Add(new ToolStripSeparator());
			m_PlaylistMenu.Items.Add(mainTsmi);

			// add playlists
			if (m_PlaylistLibrary.Count > 0)
			{
				m_PlaylistMenu.Items.Add(new ToolStripSeparator());
				foreach (Playlist playlist in m_PlaylistLibrary)
				{
					ToolStripMenuItem playTsmi = new ToolStripMenuItem(playlist.ToString());
					playTsmi.Paint += new PaintEventHandler(menuItem_Paint);
					playTsmi.Click += new EventHandler(MenuSongPlaylistTop_Click);
					playTsmi.Tag = playlist;

					foreach (Song song in playlist)
					{
						ToolStripMenuItem subPlayTsmi = new ToolStripMenuItem(song.ToString());
						subPlayTsmi.Click += new EventHandler(MenuSongPlaylist_Click);
						subPlayTsmi.Tag = song;
						subPlayTsmi.Paint += new PaintEventHandler(menuItem_Paint);
						playTsmi.DropDownItems.Add(subPlayTsmi);
					}

					m_PlaylistMenu.Items.Add(playTsmi);
				}
			}
		}
		#endregion

		/// <summary>
		/// Refreshes the check marks and colours each time the menu opens, because the active song
		/// or playlist may have changed since the menu was built.
		/// </summary>
		private void m_PlaylistMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ContextMenuStrip cms = sender as ContextMenuStrip;
			CheckActive(cms.Items);
		}

		/// <summary>
		/// Walks all items recursively. It checks the item whose Song is m_ActiveSong and the item
		/// whose Playlist is m_ActivePlaylist. nIndex counts every item in the current collection,
		/// separators included, and is used as the song's playlist position for UseSongPreset.
		/// </summary>
		private void CheckActive(ToolStripItemCollection tsic)
		{
			int nIndex = 0;
			foreach (ToolStripItem tsi in tsic)
			{
				if (tsi is ToolStripMenuItem)
				{
					ToolStripMenuItem tsmi = tsi as ToolStripMenuItem;
					if (tsmi.Tag != null)
					{
						if (tsmi.Tag is Song)
						{
							Song song = tsmi.Tag as Song;
							tsmi.Checked = song == m_ActiveSong;
							// Song tags only appear inside drop-downs, where OwnerItem is set.
							if (tsmi.OwnerItem.Tag != null && tsmi.OwnerItem.Tag is Playlist)
							{
								Playlist pl = tsmi.OwnerItem.Tag as Playlist;
								if (pl.UseSongPreset(nIndex) && song.HasCustomLayout())
									tsmi.ForeColor = TextCustomColor;
							}
							else
							{
								if (song.HasCustomLayout())
									tsmi.ForeColor = TextCustomColor;
							}
						}

						if (tsi.Tag is Playlist)
						{
							Playlist playlist = tsi.Tag as Playlist;
							tsmi.Checked = playlist == m_ActivePlaylist;
						}
					}

					CheckActive(tsmi.DropDownItems);
				}
				nIndex++;
			}
		}

		/// <summary>
		/// Recolours song items with a custom layout as they paint, so the colour holds even for
		/// items not walked by CheckActive.
		/// </summary>
		private void menuItem_Paint(object sender, PaintEventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi != null && tsmi.Tag != null)
			{
				Song song = tsmi.Tag as Song;
				if (song != null && song.HasCustomLayout())
					tsmi.ForeColor = TextCustomColor;
			}
			base.OnPaint(e);
		}

		private void m_PlaylistMenu_MouseLeave(Object sender, EventArgs e)
		{
			((ContextMenuStrip)sender).Close();
		}

		private void buttonSongs_Click(object sender, EventArgs e)
		{
			// Shows a warning and returns when the library is empty, so no menu is ever built or
			// shown with zero songs.
			if (m_SongLibrary.Count <= 0)
			{
				MessageBox.Show("Your Song Library is Empty!  There are no Jalvaro songs in the folder you have selected.", "No Songs or Playlists Available", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (m_PlaylistMenu == null)
				BuildSongPlaylistMenu();

			Button button = sender as Button;
			// Adds the cursor's offset inside the button to the button's form position, so the
			// menu opens under the cursor. For example, a button at (100,50) clicked at (10,5)
			// inside it gives (110,55).
			Point menuLoc = new Point(button.Location.X + button.PointToClient(Cursor.Position).X, button.Location.Y + button.PointToClient(Cursor.Position).Y);

			m_PlaylistMenu.Show(this, menuLoc);
		}
		#endregion

		#region Other Buttons and Menus
		// ============== Help button =============================================================
		//

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			Point menuLoc = new Point(button.Location.X + button.PointToClient(Cursor.Position).X, button.Location.Y + button.PointToClient(Cursor.Position).Y);
			contextMenuHelp.Show(this, menuLoc);
		}

		// ============== Tools button =============================================================
		//
		private void buttonTools_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			Point menuLoc = new Point(button.Location.X + button.PointToClient(Cursor.Position).X, button.Location.Y + button.PointToClient(Cursor.Position).Y);

			// Layout view has its own tools menu. In the normal view, the custom-layout entry is
			// enabled only while a song is loaded.
			if (s_bViewLayout)
				contextMenuToolsLayout.Show(this, menuLoc);
			else
			{
				contextMenuTools.Items[contextMenuTools.Items.IndexOf(menuCustomLayout)].Enabled = m_ActiveSong != null;
				contextMenuTools.Show(this, menuLoc);
			}
		}
		#endregion

		private void SwitchSong()
		{
			// Relies on m_nPlaylistIndex already being within the active playlist's range.
			OpenSongForPlaying(m_ActivePlaylist[m_nPlaylistIndex], false);
		}

		/// <summary>
		/// Steps back with wrap-around. From index 0 it goes to -1, which wraps to the last song.
		/// An index beyond the list, for example after the playlist shrank, also lands on the last
		/// song.
		/// </summary>
		private void buttonPlaylistPrev_Click(object sender, EventArgs e)
		{
			if (m_ActivePlaylist == null)
				return;

			--m_nPlaylistIndex;
			if (m_nPlaylistIndex < 0 || m_nPlaylistIndex >= m_ActivePlaylist.Count)
				m_nPlaylistIndex = m_ActivePlaylist.Count - 1;

			// The back end receives a 1-based program number.
			s_Global.SetProgramNumber(m_nPlaylistIndex + 1);
			SwitchSong();
		}

		private void buttonPlaylistNext_Click(object sender, EventArgs e)
		{
			if (m_ActivePlaylist == null)
				return;

			// Steps forward with wrap-around. The last index goes past the end and wraps to 0.
			++m_nPlaylistIndex;
			if (m_nPlaylistIndex < 0 || m_nPlaylistIndex >= m_ActivePlaylist.Count)
				m_nPlaylistIndex = 0;
			s_Global.SetProgramNumber(m_nPlaylistIndex + 1);
			SwitchSong();
		}


		#region Beam Handling
		// ################################################################################
		// ######## Beam Handling Section #################################################
		// ################################################################################

		private void buttonUnit1_Click(object sender, EventArgs e)
		{
			// Both unit buttons do the same thing: toggle the program's beam swap, then redraw the
			// unit buttons and beam labels to match.
			if (m_ActiveSong != null)
			{
				bool bSwap = m_ActiveSong.Program.AreBeamsSwapped();
				m_ActiveSong.Program.SetSwappedBeams(!bSwap);
				SwapUnitButtons();
				UpdateBeamLabels(true);
			}
		}

		private void buttonUnit2_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null)
			{
				bool bSwap = m_ActiveSong.Program.AreBeamsSwapped();
				m_ActiveSong.Program.SetSwappedBeams(!bSwap);
				SwapUnitButtons();
				UpdateBeamLabels(true);
			}
		}

		/// <summary>
		/// Turns a physical button into the logical unit and beam the program expects. The physical
		/// id is nBeam + nUnit × BEAMS_PER_UNIT, which is mapped through m_BeamMap and the swap
		/// state. The result is then split back into unit and beam by repeated subtraction. With
		/// eight beams per unit, unit 1 beam 6 is id 14, and a logical 14 becomes unit 1, beam 6.
		/// </summary>
		private void PerformBeamClick(int nUnit, int nBeam)
		{
			bool bSwap = m_ActiveSong.Program.AreBeamsSwapped();
			int nBeamId = nBeam + nUnit * BEAMS_PER_UNIT;
			int nLogicalBeam = Physical2Logical(m_BeamMap, nBeamId, bSwap);
			int nNewUnit = 0;
			while (nLogicalBeam >= BEAMS_PER_UNIT)
			{
				nLogicalBeam -= BEAMS_PER_UNIT;
				nNewUnit++;
			}

			// Sending on then off straight away makes a mouse click act as a single tap, tagged
			// with the mouse block source.
			m_ActiveSong.Program.BeamOn((int)BLOCK_MOUSE, nNewUnit, nLogicalBeam);
			m_ActiveSong.Program.BeamOff((int)BLOCK_MOUSE, nNewUnit, nLogicalBeam);

		}
		#endregion

		#region Beam Click Handling
		/// <summary>
		/// These four buttons send beams 6 and 7 of each unit through the mapping, and only while a
		/// program is loaded.
		/// </summary>
		private void buttonBeam7_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
				PerformBeamClick(0, 6);
		}

		private void buttonBeam8_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
				PerformBeamClick(0, 7);
		}

		private void buttonBeam17_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
				PerformBeamClick(1, 6);
		}

		private void buttonBeam18_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
				PerformBeamClick(1, 7);
		}
		#endregion


		/// <summary>
		/// Toggles layout view. On entering, it saves the beam-swap state, double view, tempo,
		/// volume, beam map and beam volume offsets. It then turns swapping off, forces double view
		/// and loads the song's own beam map. On leaving, this method only refreshes the display.
		/// </summary>
		private void menuCustomLayout_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong == null)
				return;

			s_bViewLayout = !s_bViewLayout;
			if (s_bViewLayout)
			{
				s_bSaveBeamsAreSwapped = m_ActiveSong.Program.AreBeamsSwapped();
				m_ActiveSong.Program.SetSwappedBeams(false);
				m_ActiveSong.Program.EnableSwapping(false);
				s_bSaveViewDouble = s_bViewDouble;
				s_bViewDouble = true;

				m_SaveMasterTempo = m_ActiveSong.Program.GetTempo();
				m_SaveMasterVolume = m_ActiveSong.Program.GetVolume();
				for (int nLine = 0; nLine < TOTAL_BEAMS; nLine++)
				{
					m_SaveBeamMap[nLine] = m_BeamMap[nLine];
					m_SaveBeamVolumes[nLine] = m_BeamUserVolumeOffsets[nLine];
					m_BeamMap[nLine] = m_ActiveSong.m_BeamMap[nLine];
				}
			}
			SetupBeamDisplay();
			UpdateMasterControls();
			UpdateBeamVolumes();
		}

		/// <summary>
		/// Rebuilds the menu only when the dialog returns OK. If the active playlist was both
		/// deleted and changed, the deletion is handled and the change is not.
		/// </summary>
		private void menuPlaylistManager_Click(object sender, EventArgs e)
		{
			PlaylistMngr dlgPlaylistMngr = new PlaylistMngr();
			dlgPlaylistMngr.Owner = this;

			if (dlgPlaylistMngr.ShowDialog() == DialogResult.OK)
			{

				BuildSongPlaylistMenu();
				if (dlgPlaylistMngr.ActivePlaylistDeleted)
				{
					ActivePlaylistDeleted();
					return;
				}
				else if (dlgPlaylistMngr.ActivePlaylistChanged)
				{
					ActivePlaylistChanged();
					return;
				}
			}
		}

		/// <summary>
		/// Snapshots the static settings before the modal options dialog so they can be compared
		/// afterwards. A unit-swap change is pushed to the back end, and a folder change reloads
		/// the libraries. A view or folder change redraws the unit buttons and beam display.
		/// </summary>
		private void menuPreferences_Click(object sender, EventArgs e)
		{
			bool bSave = s_bUnitSwap;
			bool bDouble = s_bViewDouble;
			string strSave = s_strHBFolder;

			Options dlgOptions = new Options();
			dlgOptions.Owner = this;
			dlgOptions.ShowDialog();

			if (bSave != s_bUnitSwap)
				s_Global.SetUnitSwap(s_bUnitSwap);

			if (strSave != s_strHBFolder)
				ReloadLibraries();

			if (bDouble != s_bViewDouble || strSave != s_strHBFolder)
			{
				SwapUnitButtons();
				SetupBeamDisplay();
			}
		}

		/// <summary>
		/// Draws the track images behind a slider knob. A vertical track is 8×144 pixels, centred
		/// on the knob (hence the −4), and starts SliderRange above the knob's rest position, with
		/// plus above it and minus below it. A horizontal track starts at the knob's centre, with
		/// plus placed SliderRange + 4 to its right.
		/// </summary>
		public static void PaintSliderTrack(Graphics g, SliderKnob s, bool bEnabled)
		{
			if (s.Vertical)
			{
				int xPos = (int)(s.GetRestLocation().X + s.Width / 2) - 4;
				int yPos = (int)(s.GetRestLocation().Y - s.SliderRange + s.Height / 2);
				g.DrawImage(ElleTix.Properties.Resources.volume_bar_vert, new Rectangle(xPos, yPos, 8, 144), new Rectangle(0, 0, 8, 144), GraphicsUnit.Pixel);

				g.DrawImage(ElleTix.Properties.Resources.main_volume_plus, new Point(xPos - 2, yPos - 22));
				g.DrawImage(ElleTix.Properties.Resources.main_volume_minus, new Point(xPos - 3, yPos + s.SliderRange + 9));
			}
			else
			{
				// Draw the backing image where the slider will be
				int xPos = (int)(s.GetRestLocation().X + s.Width / 2);
				int yPos = (int)(s.GetRestLocation().Y + s.Height / 2 - 3);
				g.DrawImage(ElleTix.Properties.Resources.volume_bar_horiz, new Point(xPos, yPos));
				g.DrawImage(ElleTix.Properties.Resources.volume_plus, new Point(xPos + s.SliderRange + 4, yPos - 2));
				g.DrawImage(ElleTix.Properties.Resources.volume_minus, new Point(xPos - SPI_GETSCREENSAVERTIMEOUT, yPos - 2));
			}
		}

		/// <summary>
		/// The main volume track is always painted. The per-beam tracks are painted only in layout
		/// view, where those sliders are shown.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			// Main slider
			PaintSliderTrack(g, sliderVolume, sliderVolume.Enabled);

			// Beam volume sliders
			if (s_bViewLayout)
			{
				for (int t = 0; t < TOTAL_BEAMS; t++)
				{
					PaintSliderTrack(g, m_VolumeSliders[t], m_VolumeSliders[t].Enabled);
				}
			}
		}

		/// <summary>
		/// Passing 0 to SetMasterTempo is how this button resets the tempo.
		/// </summary>
		private void buttonResetTempo_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong != null)
				m_ActiveSong.Program.SetMasterTempo(0);
		}

		private void buttonTempoUp_Click(object sender, EventArgs e)
		{
			// Steps the tempo shown in the text box by one and applies it only within 20–999 BPM.
			// Convert.ToInt32 throws if the text is not a number. In layout view each change is
			// also recorded for undo.
			int nTempo = Convert.ToInt32(textBoxMainTempo.Text);
			nTempo++;
			if (nTempo >= 20 && nTempo <= 999)
			{
				m_ActiveSong.Program.SetTempoBPM(nTempo);
				if (s_bViewLayout)
					AddUndo();
			}
		}

		private void buttonTempoDown_Click(object sender, EventArgs e)
		{
			// Same as the up button, stepping down by one within the same 20–999 range.
			int nTempo = Convert.ToInt32(textBoxMainTempo.Text);
			nTempo--;
			if (nTempo >= 20 && nTempo <= 999)
			{
				m_ActiveSong.Program.SetTempoBPM(nTempo);
				if (s_bViewLayout)
					AddUndo();
			}
		}

		/// <summary>
		/// The preset entry is checked when the custom layout is in view. It is enabled only when
		/// the loaded song has a custom layout.
		/// </summary>
		private void contextMenuTools_Opening(object sender, CancelEventArgs e)
		{
			useCustomPresetToolStripMenuItem.Checked = m_bViewCustomLayout;
			useCustomPresetToolStripMenuItem.Enabled = m_ActiveSong != null && m_ActiveSong.HasCustomLayout();

			// The cursor can keep showing an i-beam inside the main form after a
			// context menu opens. Nudge the cursor one pixel to the right so it
			// gets redrawn.
			Point newPoint = Cursor.Position;
			newPoint.X += 1;
			Cursor.Position = newPoint;
		}

		/// <summary>
		/// Does nothing unless the song has a custom layout. Turning it on applies the song's
		/// tempo, volume and beam map. Turning it off restores the program tempo, the user's master
		/// volume and the default beam map. The choice is saved per song in named playlists but not
		/// in the all-songs list. The display and back-end map are then refreshed.
		/// </summary>
		private void useCustomPresetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_ActiveSong == null)
				return;

			if (m_ActiveSong.HasCustomLayout())
			{
				m_bViewCustomLayout = !m_bViewCustomLayout;
				if (m_bViewCustomLayout)
				{
					m_ActiveSong.Program.SetMasterTempo(m_ActiveSong.m_fTempo);
					m_ActiveSong.Program.SetMasterVolume(m_ActiveSong.m_nVolume);
					for (int t = 0; t < TOTAL_BEAMS; t++)
						m_BeamMap[t] = m_ActiveSong.m_BeamMap[t];
				}
				else
				{
					m_ActiveSong.Program.SetMasterTempo(m_ActiveSong.Program.GetTempo());
					m_ActiveSong.Program.SetMasterVolume(m_nUserMasterVolume);
					ResetBeamMap(m_BeamMap);
				}

				if (m_ActivePlaylist != null && m_ActivePlaylist.Name != ALL_SONGS_PLAYLIST)
					m_ActivePlaylist.SaveViewPreset(m_bViewCustomLayout, m_nPlaylistIndex, PlaylistFolder());

				DisplaySongTitle();
				UpdateMasterControls();
				UpdateBeamLabels(true);
				UpdateBeamVolumes();
				UpdateBackEndBeamMap();
			}
		}

		/// <summary>
		/// Opens a web page through the shell and ignores any failure to start it.
		/// </summary>
		private void buttonBuyMore_Click(object sender, EventArgs e)
		{
			try
			{
				ProcessStartInfo sinfo = new ProcessStartInfo("http://www.vendor.example");
				Process.Start(sinfo);
			}
			catch
			{ }
		}

		/// <summary>
		/// Called after the playlist manager reports that the active playlist was deleted. It
		/// unloads the current song and leaves playlist mode.
		/// </summary>
		public void ActivePlaylistDeleted()
		{
			UnloadSongs(m_ActiveSong);
			m_nPlaylistIndex = -1;
			m_ActivePlaylist = null;
			UpdatePlaylistButtons();
			DisplaySongTitle();
		}

		/// <summary>
		/// Finds the current song's new position in the edited playlist. If the song is gone, the
		/// old index is kept. The neighbouring songs are then reloaded.
		/// </summary>
		public void ActivePlaylistChanged()
		{
			int nIndex = m_ActivePlaylist.GetIndexForSong(m_ActiveSong);
			if (nIndex >= 0)
				m_nPlaylistIndex = nIndex;
			DisplaySongTitle();
			LoadNextPrevSong();
		}

		// Event handlers for menu items
		private void registerJalvaroToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Registration.CheckRegistration(true);
		}

		private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Help files are looked up next to the executable. Any failure to start them,
				// whatever the cause, is reported as a missing file.
				string path = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
				path += "\\Jalvaro_help.chm";
				ProcessStartInfo sinfo = new ProcessStartInfo(path);
				Process.Start(sinfo);
			}
			catch
			{
				MessageBox.Show("The Jalvaro User Guide (Jalvaro_help.chm) is missing!", "Missing File");
			}
		}

		private void tutorialToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string path = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
				path += "\\Studio_Tutorial.chm";
				ProcessStartInfo sinfo = new ProcessStartInfo(path);
				Process.Start(sinfo);
			}
			catch
			{
				MessageBox.Show("The Jalvaro Studio Tutorial (Studio_Tutorial.chm) is missing!", "Missing File");
			}
		}

		private void aboutJalvaroPlayerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutHB dlgAbout = new AboutHB();
			dlgAbout.ShowDialog();
		}

		private void mapJalvaroToKeystrokesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// On OK, each unit/beam keystroke from the dialog is copied into the back end, then
			// saved to the registry.
			Keystroker dlgKey = new Keystroker();
			if (dlgKey.ShowDialog() == DialogResult.OK)
			{
				for (int i = 0; i < BEAM_UNITS; i++)
				{
					for (int j = 0; j < BEAMS_PER_UNIT; j++)
					{
						s_Global.SetBeamKeystroke(i, j, (int)dlgKey.GetBeamKeystroke(i, j));
					}
				}
				SaveRegistrySettings();
			}
		}

		private void mapMIDIInputToJalvaroToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer's component container is disposed only on explicit disposal, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
