using System;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Win32;
using System.Security.Principal;


namespace ElleTix
{
	public partial class HBMainWin : Form,
							 IPaletteTarget, ISliderTarget, 
							 ILaserTarget
	{
		/// <summary>
		/// Maps the program's master volume onto the slider scale by shifting it up by
		/// PROGRAM_VOLUME_RANGE and dividing by PROGRAM_VOLUME_SCALE. The division is integer
		/// division, so a round trip through SliderToMasterVolume can lose detail. For example,
		/// with a range of 1000 and a scale of 10, a volume of -995 gives slider 0, and slider 0
		/// maps back to -1000.
		/// </summary>
		public int MasterVolumeToSlider()
		{
			return (m_ActiveSong.Program.GetMasterVolume() + PROGRAM_VOLUME_RANGE) / PROGRAM_VOLUME_SCALE;
		}

		/// <summary>
		/// Inverse of MasterVolumeToSlider. It also keeps the result in m_nUserMasterVolume, so the
		/// value the user last chose is remembered apart from the program.
		/// </summary>
		public int SliderToMasterVolume()
		{
			m_nUserMasterVolume = (sliderVolume.SliderValue * PROGRAM_VOLUME_SCALE) - PROGRAM_VOLUME_RANGE;
			return m_nUserMasterVolume;
		}

		/// <summary>
		/// Same mapping as MasterVolumeToSlider, but applied to the program's own volume. The
		/// layout view uses this one.
		/// </summary>
		private int MainVolumeToSlider()
		{
			return (m_ActiveSong.Program.GetVolume() + PROGRAM_VOLUME_RANGE) / PROGRAM_VOLUME_SCALE;
		}

		private int SliderToMainVolume()
		{
			return (sliderVolume.SliderValue * PROGRAM_VOLUME_SCALE) - PROGRAM_VOLUME_RANGE;
		}

		public void UpdateMasterControls()
		{
			// With no song or no program, the controls fall back to fixed defaults instead of
			// reading from a program.
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				textBoxMainTempo.Text = "120";
				sliderVolume.SliderValue = 100;
				return;
			}

			// Rounds the tempo to the nearest whole BPM by adding .5 and truncating. For example,
			// 119.6 becomes 120.1, which truncates to 120.
			int nTempo = (int)(((double)m_ActiveSong.Program.GetTempoBPM()) + .5);
			textBoxMainTempo.Text = nTempo.ToString();

			// The same slider shows the program volume in the layout view and the master volume
			// otherwise. OnMoveSlider writes back to the matching one.
			if (s_bViewLayout)
			{
				sliderVolume.SliderValue = MainVolumeToSlider();
			}
			else
			{
				sliderVolume.SliderValue = MasterVolumeToSlider();
			}
		}
		
		/// <summary>
		/// Writes settings under HKCU\Software\Jalvaro. Any registry failure is swallowed, so a
		/// failed save leaves earlier values in place.
		/// </summary>
		public static void SaveRegistrySettings()
		{          
        	try
			{
				// CreateSubKey opens the key or creates it if it is missing, so saving works on a
				// first run. AllowFactoryEdit and ShowPositions are read by ReadRegistrySettings
				// but are not written here.
				RegistryKey keycurrentuser = Registry.CurrentUser.CreateSubKey("Software");
				RegistryKey keybeamzstudio = keycurrentuser.CreateSubKey("Jalvaro");

				keybeamzstudio.SetValue("Folder", s_strHBFolder, RegistryValueKind.String);
				keybeamzstudio.SetValue("SwapBeams", (s_bUnitSwap ? 1 : 0), RegistryValueKind.DWord);
				keybeamzstudio.SetValue("EnableStudio", (s_bEnableStudio ? 1 : 0), RegistryValueKind.DWord);
				keybeamzstudio.SetValue("DisableTooltips", (s_bDisableTooltips ? 1 : 0), RegistryValueKind.DWord);
				keybeamzstudio.SetValue("ViewDouble", (s_bViewDouble ? 1 : 0), RegistryValueKind.DWord);
				keybeamzstudio.SetValue("LoadLastSong", (s_bLoadLastSong ? 1 : 0), RegistryValueKind.DWord);

				for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
				{
					for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
					{
						// The key name is the unit digit followed by the beam digit. For example,
						// unit 1, beam 3 gives "Beam2KeystrokeMap_13". ReadRegistrySettings builds
						// the same names.
						string strKey = "Beam2KeystrokeMap_" + nUnit.ToString() + nBeam.ToString();
						int nCode = s_Global.GetBeamKeystroke(nUnit, nBeam);
						// With no kind given, an int value is stored as a DWORD, which is what the
						// (int) casts in ReadRegistrySettings expect.
						keybeamzstudio.SetValue(strKey, nCode);
					}
				}
			}
			catch
			{
			}
		}

		public void SaveLastSong()
		{
			try
			{
				RegistryKey keycurrentuser = Registry.CurrentUser.CreateSubKey("Software");
				RegistryKey keybeamzstudio = keycurrentuser.CreateSubKey("Jalvaro");

				// A missing song or playlist is saved as an empty string. LoadLastSong treats an
				// empty playlist name as no playlist.
				keybeamzstudio.SetValue("LastSongGUID", (m_ActiveSong != null) ? m_ActiveSong.m_strGUID : string.Empty, RegistryValueKind.String);
				keybeamzstudio.SetValue("LastSongName", (m_ActiveSong != null) ? m_ActiveSong.ToString() : string.Empty, RegistryValueKind.String);
				keybeamzstudio.SetValue("LastPlaylist", (m_ActivePlaylist != null) ? m_ActivePlaylist.ToString() : string.Empty, RegistryValueKind.String);
			}
			catch
			{
			}
		}

		public void LoadLastSong()
		{
			try
			{
				// OpenSubKey returns null when the key is absent. The next call then throws, and
				// the outer catch runs the same launch-window cleanup as the no-song branch.
				RegistryKey keycurrentuser = Registry.CurrentUser.OpenSubKey("Software");
				RegistryKey keybeamzstudio = keycurrentuser.OpenSubKey("Jalvaro");

				string strSongGUID = (string)keybeamzstudio.GetValue("LastSongGUID", string.Empty);
				string strSongPath = (string)keybeamzstudio.GetValue("LastSongName", string.Empty);
				string strPlaylistName = (string)keybeamzstudio.GetValue("LastPlaylist", string.Empty);

				// Starts at -1, meaning "not playing from a playlist", in case no song is found.
				m_nPlaylistIndex = -1;

				// The lookup is given both the stored GUID and the stored name.
				Song songNew = m_SongLibrary.FindSong(strSongGUID, strSongPath);

				// When the stored name is empty, m_ActivePlaylist keeps whatever value it already
				// had.
				if (strPlaylistName != string.Empty)
				{
					m_ActivePlaylist = m_PlaylistLibrary.FindName(strPlaylistName);
				}

				// If no playlist is set by now, the all-songs playlist is used, so GetIndexForSong
				// below has a playlist to search.
				if (m_ActivePlaylist == null)
				{
					m_ActivePlaylist = m_AllSongzPlaylist;
				}

				if (songNew != null)
				{
					m_nPlaylistIndex = m_ActivePlaylist.GetIndexForSong(songNew);

					// song not in this playlist so drop the playlist
					if (m_nPlaylistIndex < 0)
					{
						m_ActivePlaylist = null;
					}

					// The second argument is passed as false.
					OpenSongForPlaying(songNew, false);
				}
				else
				{
					// With nothing to open, the launching window is closed here and the
					// registration check runs instead.
					if (s_jalvaroLaunchingWnd != null)
					{
						s_jalvaroLaunchingWnd.Close();
						s_jalvaroLaunchingWnd = null;

						Registration.CheckRegistration(false);
					}
				}
			}
			catch
			{
				if (s_jalvaroLaunchingWnd != null)
				{
					s_jalvaroLaunchingWnd.Close();
					s_jalvaroLaunchingWnd = null;

					Registration.CheckRegistration(false);
				}
			}
		}

		private void ReadRegistrySettings()
        {
			// Defaults are set before any read, so a missing key or value leaves these in place.
			// "NOTFOUND" marks the folder as not yet located, for the fallbacks below.
			s_bUnitSwap = false;
			s_bViewDouble = false;
			s_bLoadLastSong = true;
			s_bShowPositions = true;
			s_bEnableStudio = false;
			s_bAllowFactoryEdit = false;
			s_bDisableTooltips = false;
			s_strHBFolder = "NOTFOUND";
			
			try
			{
				RegistryKey keybeamzstudio = Registry.CurrentUser.OpenSubKey(@"Software\Jalvaro");

				try
				{
					// When the value is absent, GetValue returns the boxed bool default, and the
					// (int) cast throws. The catch then keeps the default, so each value sits in
					// its own try and one bad or missing value does not stop the rest.
					s_bUnitSwap = ((int)keybeamzstudio.GetValue("SwapBeams", s_bUnitSwap) == 0) ? false : true;
				}
				catch
				{
				}
				
				try
				{
					s_bEnableStudio = ((int)keybeamzstudio.GetValue("EnableStudio", s_bEnableStudio) == 0) ? false : true;
				}
				catch
				{
				}
   				
				try
				{
					s_bDisableTooltips = ((int)keybeamzstudio.GetValue("DisableTooltips", s_bDisableTooltips) == 0) ? false : true;
				}
				catch
				{
				}

				try
				{
					s_bViewDouble = ((int)keybeamzstudio.GetValue("ViewDouble", s_bViewDouble) == 0) ? false : true;
				}
				catch
				{
				}

				try
				{
					s_bLoadLastSong = ((int)keybeamzstudio.GetValue("LoadLastSong", s_bLoadLastSong) == 0) ? false : true;
				}
				catch
				{
				}

				try
				{
					s_bAllowFactoryEdit = ((int)keybeamzstudio.GetValue("AllowFactoryEdit", s_bAllowFactoryEdit) == 0) ? false : true;
				}
				catch
				{
				}

				try
				{
					s_strHBFolder = (string)keybeamzstudio.GetValue("Folder", s_strHBFolder);
				}
				catch
				{
				}
				
				for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
				{
					for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
					{
						string strKey = "Beam2KeystrokeMap_" + nUnit.ToString() + nBeam.ToString();
						// The default here is a boxed int, so a missing value casts cleanly to 0.
						// If the whole key is missing, GetValue throws on the null key and every
						// mapping is set to 0.
						int nCode = 0;

						try
						{
							nCode = (int)keybeamzstudio.GetValue(strKey, nCode);
						}
						catch
						{
						}

						s_Global.SetBeamKeystroke(nUnit, nBeam, nCode);
					}
				}
			}
			catch
			{
			}

			try
			{
				// The comparison ignores case. It only falls back to the machine-wide key when no
				// per-user folder was read.
				if (string.Compare(s_strHBFolder, "NOTFOUND", true) == 0)
				{
					RegistryKey keymachine = Registry.LocalMachine.OpenSubKey("Software");
					RegistryKey keybeamzstudio = keymachine.OpenSubKey("Jalvaro");

					s_strHBFolder = (string)keybeamzstudio.GetValue("Folder", s_strHBFolder);
				}
			}
			catch
			{
			}

			// Last resort: a fixed folder under Program Files.
			if (string.Compare(s_strHBFolder, "NOTFOUND", true) == 0)
			{
				s_strHBFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +
								@"\Beamz\Jalvaro Music";
			}
		}

		/// <summary>
		/// Playlists and songs share a single base folder. Both methods return s_strHBFolder.
		/// </summary>
		public string PlaylistFolder()
		{
			return s_strHBFolder;
		}

		public string SongsFolder()
		{
			return s_strHBFolder;
		}

		public void DisplaySongTitle()
		{
			if (m_ActiveSong == null)
			{
				labelProgram.Text = string.Empty;
				return;
			}

			// In the layout view, the title is colored by whether settings differ from saved ones.
			// In the play view, it is colored by whether a custom layout is in use.
			if (s_bViewLayout)
			{
				labelProgram.ForeColor = SettingsAreChanged() ? TextCustomColor : TextEnabledColor;
				labelProgram.Text = m_ActiveSong.ToString();
			}
			else
			{
				labelProgram.ForeColor = m_bViewCustomLayout ? TextCustomColor : TextEnabledColor;

				// In the play view, a playlist position is shown 1-based and padded to two digits.
				// For example, index 0 shows "01  Title", index 9 shows "10  Title", and index -1
				// shows the bare title.
				if (m_nPlaylistIndex < 0)
				{
					labelProgram.Text = m_ActiveSong.ToString();
				}
				else if ((m_nPlaylistIndex + 1) < 10)
				{
					labelProgram.Text = "0" + (m_nPlaylistIndex + 1).ToString() +
											"  " + m_ActiveSong.ToString();
				}
				else
				{
					labelProgram.Text = (m_nPlaylistIndex + 1).ToString() +
											"  " + m_ActiveSong.ToString();
				}
			}
		}

		private void UpdateBeamLabels(bool bInit)
		{
			if (m_ActiveSong == null)
				return;
			if (m_ActiveSong.Program == null)
				return;

			// Layout is suspended while up to all beam controls change, then resumed once at the
			// end.
			this.SuspendLayout();

			bool bSwapChanged = m_ActiveSong.Program.AreBeamsSwapped();

			for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
			{
				for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
				{
					int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

					// get the logical position of the beam based upon the physical position
					int nStreamPosition = Physical2Logical(m_BeamMap, nUnitBeam, bSwapChanged);

					int nBeamSource = 0;

					while (nStreamPosition >= BEAMS_PER_UNIT)
					{
						nStreamPosition -= BEAMS_PER_UNIT;
						nBeamSource ++;
					}

					bool bBeamChanged = false;

					string strBeamName = m_ActiveSong.Program.GetRunningBeamName(nBeamSource, nStreamPosition);
					string strBeamDescription = m_ActiveSong.Program.GetBeamDescription(nBeamSource, nStreamPosition);
					bool bBeamPlaying = m_ActiveSong.Program.BeamPlaying(nBeamSource, nStreamPosition);

					if (s_bViewLayout)
					{
						// The layout view updates only the grab buttons and volume sliders.
						// bBeamChanged stays false here, so the indicator refresh further down
						// runs only when bInit is set.
						if (strBeamName != m_GrabButtons[nUnitBeam].Text)
						{
							if (strBeamName == string.Empty) 
							{	
								m_GrabButtons[nUnitBeam].Text				= string.Empty;
								m_VolumeSliders[nUnitBeam].State			= ButtonStates.BS_DISABLED;
								// An unnamed beam gets a disabled slider at minimum volume. A
								// named beam's slider shows its stored user offset and is enabled
								// only while FlameOn is set.
								m_VolumeSliders[nUnitBeam].SliderValue  = Volume2Slider(MINVOLUME, m_VolumeSliders[nUnitBeam].SliderRange);
							}
							else
							{
								// enable the slider and set the volume
								m_GrabButtons[nUnitBeam].Text				= strBeamName;
								m_VolumeSliders[nUnitBeam].State			= FlameOn ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
								m_VolumeSliders[nUnitBeam].SliderValue	= Volume2Slider(m_BeamUserVolumeOffsets[nUnitBeam], m_VolumeSliders[nUnitBeam].SliderRange);
							}
						}

						// the special beam buttons stay blank in the layout view
						switch (nUnitBeam)
						{
							// beam 7
							case 6 :
							{
								if (buttonBeam7.Text != string.Empty || buttonBeam7.Description != string.Empty)
								{
									buttonBeam7.Text		= string.Empty;
									buttonBeam7.Description = string.Empty;
								}
								break;
							}

							// beam 8
							case 7 :
							{
								if (buttonBeam8.Text != string.Empty || buttonBeam8.Description != string.Empty)
								{
									buttonBeam8.Text		= string.Empty;
									buttonBeam8.Description = string.Empty;
								}
								break;
							}

							// beam 17
							case 14 :
							{
								if (buttonBeam17.Text != string.Empty || buttonBeam17.Description != string.Empty)
								{
									buttonBeam17.Text		= string.Empty;
									buttonBeam17.Description = string.Empty;
								}
								break;
							}

							// beam 18
							case 15 :
							{
								if (buttonBeam18.Text != string.Empty || buttonBeam18.Description != string.Empty)
								{
									buttonBeam18.Text		= string.Empty;
									buttonBeam18.Description = string.Empty;
								}
								break;
							}
						}
					}
					else
					{
						// The play view compares before assigning so unchanged labels are not
						// rewritten. Any change triggers the indicator refresh below.
						if (strBeamName != m_BeamNames[nUnitBeam].Text)
						{
							m_BeamNames[nUnitBeam].Text				= strBeamName;
							bBeamChanged							= true;
						}
						if (strBeamDescription != m_BeamDescriptions[nUnitBeam].Text)
						{
							m_BeamDescriptions[nUnitBeam].Text		= strBeamDescription;
							bBeamChanged							= true;
						}

						switch (nUnitBeam)
						{
							// beam 7
							case 6 :
							{
								if (strBeamName != buttonBeam7.Text || strBeamDescription != buttonBeam7.Description)
								{
									buttonBeam7.Text		= strBeamName;
									buttonBeam7.Description = strBeamDescription;
								}
								break;
							}

							// beam 8
							case 7 :
							{
								if (strBeamName != buttonBeam8.Text || strBeamDescription != buttonBeam8.Description)
								{
									buttonBeam8.Text		= strBeamName;
									buttonBeam8.Description = strBeamDescription;
								}
								break;
							}

							// beam 17
							case 14 :
							{
								if (strBeamName != buttonBeam17.Text || strBeamDescription != buttonBeam17.Description)
								{
									buttonBeam17.Text	= strBeamName;
        							buttonBeam17.Description	= strBeamDescription;
								}
								break;
							}
    						// beam 18
						    case 15 :
							{
								if (strBeamName != buttonBeam18.Text || strBeamDescription != buttonBeam18.Description)
								{
									buttonBeam18.Text		= strBeamName;
        							buttonBeam18.Description	= strBeamDescription;
								}
								break;
							}
						}
					}

					// Assigned is taken from the beam-name label, and ActivateBeams later uses it
					// to decide which beams to enable. The laser shows green while playing, red
					// when assigned and idle, and gray when unassigned or when FlameOn is off.
					if (bInit || bBeamChanged)
					{
						m_LaserBeams[nUnitBeam].Assigned = (m_BeamNames[nUnitBeam].Text != string.Empty) ? true : false;

						bool bEnable = m_LaserBeams[nUnitBeam].Assigned && FlameOn;

						m_LaserBeams[nUnitBeam].State = bEnable ? (bBeamPlaying ? LaserBeam.states.LS_GREEN : LaserBeam.states.LS_RED) : LaserBeam.states.LS_GRAY;

						m_BeamNames[nUnitBeam].Enabled			= bEnable;
						m_BeamDescriptions[nUnitBeam].Enabled	= bEnable;

						switch (nUnitBeam)
						{
							case 6 :
							{
								buttonBeam7.State	= bEnable ? (bBeamPlaying ? ButtonStates.BS_PROPERTY : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
								break;
							}
					
							case 7 :
							{
								buttonBeam8.State	= bEnable ? (bBeamPlaying ? ButtonStates.BS_PROPERTY : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
								break;
							}

							case 14 :
							{
								buttonBeam17.State	= bEnable ? (bBeamPlaying ? ButtonStates.BS_PROPERTY : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
								break;
							}
		
							case 15 :
							{
								buttonBeam18.State	= bEnable ? (bBeamPlaying ? ButtonStates.BS_PROPERTY : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
								break;
							}
						}
					}
				}
			}

			this.ResumeLayout();
		}

		private void UpdateBeamVolumes()
		{
			if (m_ActiveSong == null)
				return;
			if (m_ActiveSong.Program == null)
				return;

			bool bSwapChanged = m_ActiveSong.Program.AreBeamsSwapped();

			// Stored user offsets are applied only for songs with a custom layout. When playing
			// from a playlist, the playlist entry must also ask for the song's preset.
			bool bHaveCustomLayout = m_ActiveSong.HasCustomLayout();
			bool bUseCustomVolumes = bHaveCustomLayout;
			if (m_nPlaylistIndex >= 0)
			{
				bUseCustomVolumes = m_ActivePlaylist.UseSongPreset(m_nPlaylistIndex) ? bHaveCustomLayout : false;
			}

			// The factory table has one slot per beam assignment, including autoplay. The offset
			// table has no autoplay slot, so indexes after autoplay are shifted down by one.
			for (int nUnitBeam = 0; nUnitBeam < TOTAL_BEAM_ASSIGNMENTS; nUnitBeam++)
			{
				// skips auto_play in the user offsets
				// auto_play should always remain at max volume if enabled
				int nActualUnitBeam = (nUnitBeam < BEAM_AUTOPLAY) ? nUnitBeam : (nUnitBeam - 1);

				// get unit base for current beam
				int nBeamUnit = (nUnitBeam > BEAM_AUTOPLAY) ? BEAM_UNIT2 : BEAM_UNIT1;

				// get base beam number for current beam
				int nBeamBase = (nBeamUnit == BEAM_UNIT2) ? (nUnitBeam - (BEAM_AUTOPLAY + 1)) : nUnitBeam;

				// setting default volume using volume factory setting plus user offset
				if (bUseCustomVolumes && nUnitBeam != BEAM_AUTOPLAY)
				{
					m_ActiveSong.Program.SetBeamVolume(nBeamUnit, nBeamBase, m_BeamFactoryVolumes[nUnitBeam] + m_BeamUserVolumeOffsets[nActualUnitBeam]);
				}
				else
				{
					m_ActiveSong.Program.SetBeamVolume(nBeamUnit, nBeamBase, m_BeamFactoryVolumes[nUnitBeam]);
				}
			}

			// if we have a custom layout for this song, the volume
			// sliders show the user offsets
			if (m_bViewCustomLayout)
			{
				for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
				{
					for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
					{
						int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

						// get the logical position of the beam based upon the physical position
						int nStreamPosition = Physical2Logical(m_BeamMap, nUnitBeam, bSwapChanged);

						// validate logical position 
						int nBeamSource = 0;
						while (nStreamPosition >= BEAMS_PER_UNIT)
						{
							nStreamPosition -= BEAMS_PER_UNIT;
							nBeamSource++;
						}

						// read user offset
						int nBeamVolumeOffset = m_BeamUserVolumeOffsets[nUnitBeam];

						// update volume slider value
						m_VolumeSliders[nUnitBeam].SliderValue = Volume2Slider(nBeamVolumeOffset, m_VolumeSliders[nUnitBeam].SliderRange);
					}
				}
			}
		}

		public void UpdateTempoControls(bool bActive)
		{
			// Tempo controls are enabled only when beams are active and the program uses tempo. In
			// every other case, all four controls are disabled together.
			if (	(bActive) 
				 && (m_ActiveSong != null)
				 && (m_ActiveSong.Program != null)
				 && (m_ActiveSong.Program.UseTempo())
			   )
			{
				textBoxMainTempo.Enabled	= true;
				textBoxMainTempo.ForeColor = TextEnabledColor;

				buttonResetTempo.Enabled	= true;
				buttonResetTempo.State		= ButtonStates.BS_READY;

				buttonTempoDown.Enabled		= true;
				buttonTempoDown.State		= ButtonStates.BS_READY;

				buttonTempoUp.Enabled		= true;
				buttonTempoUp.State			= ButtonStates.BS_READY;
			}
			else
			{
				textBoxMainTempo.Enabled	= false;

				buttonResetTempo.Enabled	= false;
				buttonResetTempo.State		= ButtonStates.BS_DISABLED;

				buttonTempoDown.Enabled		= false;
				buttonTempoDown.State		= ButtonStates.BS_DISABLED;

				buttonTempoUp.Enabled		= false;
				buttonTempoUp.State			= ButtonStates.BS_DISABLED;
			}
		}

		public void EnablePlaylistAccess(bool bEnable)
		{
			buttonSongs.Enabled		= bEnable;
			buttonSongs.State		= bEnable ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;

			// The playlist buttons are refreshed after buttonSongs so they follow the new access
			// state.
			UpdatePlaylistButtons();
		}

		private void UpdateSectionLabels(bool bEnable)
		{
			labelSongPos.Enabled		= bEnable;
			labelSectionTime.Enabled	= bEnable;
			labelSongTime.Enabled		= bEnable;
		}

		public void ActivateBeams(bool bActive)
		{
			// s_Global is told first, whether beams are being activated or deactivated.
			s_Global.Activate(bActive);

			if ((bActive) && (m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				m_ActiveSong.ActivateProgram(true);
				SetupVideo(true);

				UpdateTempoControls(true);

				// When activating, the main slider always shows the master volume, whatever view
				// is selected.
				sliderVolume.SliderValue = MasterVolumeToSlider();
				sliderVolume.Enabled = true;
				sliderVolume.State = HBMainWin.ButtonStates.BS_READY;

				buttonRecord.State	= ButtonStates.BS_READY;

				// Play and save are offered only when the program reports an existing recording.
				bool bRecordFile		= m_ActiveSong.Program.HaveRecordFile();

				buttonPlay.State	= bRecordFile ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
				buttonSave.State	= bRecordFile ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;

				UpdateSectionLabels(true);

				for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
				{
					for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
					{
						int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

						// Only beams whose Assigned flag was set, by UpdateBeamLabels, are
						// enabled. The others keep their previous state.
						if (m_LaserBeams[nUnitBeam].Assigned)
						{
							m_LaserBeams[nUnitBeam].State				= LaserBeam.states.LS_RED;
							m_BeamNames[nUnitBeam].Enabled				= true;
							m_BeamDescriptions[nUnitBeam].Enabled		= true;
							m_VolumeSliders[nUnitBeam].Enabled			= true;
							m_VolumeSliders[nUnitBeam].State			= ButtonStates.BS_READY;	
						}
					}
				}

				// The four special buttons follow the Assigned flags of beam indexes 6, 7, 14 and
				// 15.
				buttonBeam7.State	= m_LaserBeams[6].Assigned ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
				buttonBeam8.State	= m_LaserBeams[7].Assigned ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
				buttonBeam17.State	= m_LaserBeams[14].Assigned ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
				buttonBeam18.State	= m_LaserBeams[15].Assigned ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
				
				buttonUnit1.Enabled = true;
				buttonUnit1.State = HBMainWin.ButtonStates.BS_READY;
				buttonUnit2.Enabled = true;
				buttonUnit2.State = HBMainWin.ButtonStates.BS_READY;

				m_Timer.Start();
			}
			else
			{
				// deactivate current song
				if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
				{
					m_ActiveSong.DeactivateProgram(true);
					SetupVideo(false);
				}

				UpdateTempoControls(false);

				sliderVolume.Enabled = false;
				sliderVolume.State = HBMainWin.ButtonStates.BS_DISABLED;

				buttonRecord.State		= ButtonStates.BS_DISABLED;

				buttonPlay.State	= ButtonStates.BS_DISABLED;
 				buttonSave.State	= ButtonStates.BS_DISABLED;

				UpdateSectionLabels(false);
				
				for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
				{
					for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
					{
						int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

						m_LaserBeams[nUnitBeam].State				= LaserBeam.states.LS_GRAY;
						m_BeamNames[nUnitBeam].Enabled				= false;
						m_BeamDescriptions[nUnitBeam].Enabled		= false;
						m_VolumeSliders[nUnitBeam].Enabled			= false;
						m_VolumeSliders[nUnitBeam].State			= ButtonStates.BS_DISABLED;
					}
				}

				buttonBeam7.State				= ButtonStates.BS_DISABLED;
				buttonBeam8.State				= ButtonStates.BS_DISABLED;
				buttonBeam17.State				= ButtonStates.BS_DISABLED;
				buttonBeam18.State				= ButtonStates.BS_DISABLED;
				
					
				buttonUnit1.Enabled = false;
				buttonUnit1.State = HBMainWin.ButtonStates.BS_DISABLED;
				buttonUnit2.Enabled = false;
				buttonUnit2.State = HBMainWin.ButtonStates.BS_DISABLED;
				}
		}
	
		private void EnablePlaylistNext( bool bEnable )
		{
			buttonPlaylistNext.Enabled = bEnable;
		}

		private void EnablePlaylistPrev( bool bEnable )
		{
			buttonPlaylistPrev.Enabled = bEnable;
		}

		private void ClearLabels(bool blnClearProgramName) 
		{
			// The song title is cleared only on request. Time labels, tempo, beam texts and volume
			// sliders are always cleared.
			if(blnClearProgramName)
			{
				labelProgram.Text			= string.Empty;
			}
			labelSongPos.Text			= string.Empty;
			labelSectionTime.Text		= string.Empty;
			labelSongTime.Text			= string.Empty;

			textBoxMainTempo.Clear();
		
			for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
			{
				for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
				{
					int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

					m_BeamNames[nUnitBeam].Text			= string.Empty;
					m_BeamDescriptions[nUnitBeam].Text	= string.Empty;
					m_VolumeSliders[nUnitBeam].SliderValue		= 0;
				}
			}
	
			buttonBeam7.Text					= string.Empty;		
			buttonBeam7.Description				= string.Empty;	
		
			buttonBeam8.Text					= string.Empty;		
			buttonBeam8.Description				= string.Empty;	
		
			buttonBeam17.Text					= string.Empty;		
			buttonBeam17.Description			= string.Empty;	

			buttonBeam18.Text					= string.Empty;		
			buttonBeam18.Description			= string.Empty;	
		
		}

		private void buttonRecord_Click(object sender, System.EventArgs e)
		{
			// A disabled button can still raise Click, so the state is checked first.
			if (buttonRecord.State == ButtonStates.BS_DISABLED)
				return;

			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				// The button toggles: READY starts recording and RECORDING stops it. Every other
				// state is ignored.
				switch (m_ActiveSong.Program.GetRecordState())
				{
					case HBBasePrograms.RECORD_STATE_NONE :
					case HBBasePrograms.RECORD_STATE_ERROR :
						break;

					case HBBasePrograms.RECORD_STATE_READY :
						m_ActiveSong.Program.StartRecording();
						break;

					case HBBasePrograms.RECORD_STATE_RECORDING :
						m_ActiveSong.Program.StopRecording();
						break;

					case HBBasePrograms.RECORD_STATE_PLAYING :
						break;

					default :
						break;
				}
			}
		}

		/// <summary>
		/// Returns the length in whole seconds by dividing the byte length by SAMPLE_RATE times
		/// four (the shift by 2), truncating. For example, with a SAMPLE_RATE of 1000, a
		/// 10,000-byte file gives 10000 / 4000 = 2. Any failure to open the file returns 0.
		/// </summary>
		private int GetSongLength(string strSongPath)
		{
			try
			{
				using (FileStream fs = new FileStream(strSongPath, FileMode.Open, FileAccess.Read))
				{
					long lngSamplePos = fs.Length;
					return (int)(lngSamplePos / (SAMPLE_RATE << 2));
				}
			}
			catch
			{
				return 0;
			}
		}

		private void buttonPlay_Click(object sender, System.EventArgs e)
		{
			if (buttonPlay.State == ButtonStates.BS_DISABLED)
				return;

			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				switch (m_ActiveSong.Program.GetRecordState())
				{
					case HBBasePrograms.RECORD_STATE_NONE :
					case HBBasePrograms.RECORD_STATE_RECORDING :
						break;

					case HBBasePrograms.RECORD_STATE_READY : 
					{
						int nLength = GetSongLength(m_ActiveSong.Program.GetRecordFileName());
						// A length of 0, from a missing file or one under a second long, starts
						// nothing.
						if(nLength > 0)
						{
							m_ActiveSong.Program.StartPlayback();

							// The timer is set one second past the length in milliseconds. For
							// example, 5 s gives 6000 ms, which allows for the truncation in
							// GetSongLength.
							m_PlaybackTimer.Interval = (nLength + 1) * 1000;
							m_PlaybackTimer.Start();
						}

						break;
					}

					case HBBasePrograms.RECORD_STATE_ERROR :
						break;

					case HBBasePrograms.RECORD_STATE_PLAYING :
						// The timer is stopped before playback is stopped, so it cannot fire for a
						// playback that has already ended.
						m_PlaybackTimer.Stop();
						m_ActiveSong.Program.StopPlayback();
						break;

					default :
						break;
				}
			}
		}

		private void buttonFile_Click(object sender, System.EventArgs e)
		{
			if (buttonSave.State == ButtonStates.BS_DISABLED)
				return;

			// Saving needs an idle program (READY) and an existing recording file, on top of the
			// button not being disabled.
			if (	(m_ActiveSong != null)
				 && (m_ActiveSong.Program != null)
				 && (m_ActiveSong.Program.GetRecordState() == HBBasePrograms.RECORD_STATE_READY)
				 && (m_ActiveSong.Program.HaveRecordFile())
			   )
			{
				
				SaveFileDialog dlgSave = new SaveFileDialog();

				// Opens in the last folder saved to during this session, or in My Music the first
				// time.
				dlgSave.InitialDirectory = (s_strSaveFolder != string.Empty) ? s_strSaveFolder : Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				dlgSave.Filter = MP3Encoder.HaveMP3Encoder() ? "MP3 (*.mp3)|*.mp3|Wave (*.wav)|*.wav|Windows Media (*.wma)|*.wma" :
								 "Wave (*.wav)|*.wav|Windows Media (*.wma)|*.wma";
				dlgSave.Title = "Save Recording";
				// FilterIndex is 1-based, so the first entry is preselected: MP3 when the encoder
				// is present, otherwise Wave.
				dlgSave.FilterIndex = 1;

				if (dlgSave.ShowDialog() == DialogResult.OK)
				{
					try
					{
						s_strSaveFolder = Path.GetDirectoryName(dlgSave.FileName);

						// The progress window is created at most once. OnFinishedSaving closes it,
						// disposes it and clears the reference.
						if (s_savingRecordingWnd == null)
						{
							s_savingRecordingWnd = new SavingRecording();
						}

						string strExt = Path.GetExtension(dlgSave.FileName).ToLowerInvariant();

						// The extension is lower-cased first, so an extension typed in
						// capitals still matches its branch.
						if (strExt == ".wav")
						{
							// Wave output is a plain copy of the recording file, overwriting any
							// existing file. Any other extension besides the three handled here
							// writes nothing.
							File.Copy(m_ActiveSong.Program.GetRecordFileName(), dlgSave.FileName, true);
						}
						else if (strExt == ".wma")
						{
							WMAEncoder.EncodeToWMA(m_ActiveSong.Program.GetRecordFileName(), dlgSave.FileName);
						}
						else if (strExt == ".mp3")
						{
							MP3Encoder.EncodeToMP3(m_ActiveSong.Program.GetRecordFileName(), dlgSave.FileName);
						}
					}
					catch
					{
						// Any exception from copying or encoding ends up in this one warning,
						// naming only the file.
						MessageBox.Show("There was an error saving the file " + Path.GetFileName(dlgSave.FileName),
										"Error Saving Recording",
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
					}
				}
			}
		}

		public void OnFinishedSaving()
		{
			if (s_savingRecordingWnd != null)
			{
				s_savingRecordingWnd.Close();
				s_savingRecordingWnd.Dispose();
				s_savingRecordingWnd = null;
			}
		}

		public void OnSliderChanged(SliderKnob obj)
		{
			if (s_bViewLayout)
			{
				// Slider changes add an undo step only in the layout view.
				AddUndo();
			}
		}

		public void OnMoveSlider(SliderKnob obj, int nValue, Rectangle rInvalid)
		{						
			// Invalidate and then Update repaint the moved knob's area right away, not on the next
			// paint cycle.
			this.Invalidate(rInvalid);
			this.Update();

			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				if (s_bViewLayout)
				{
					// Any slider move in the layout view enables the reset button.
					buttonResetConfig.Enabled = true;
				}

				if (obj == sliderVolume)
				{
					if (s_bViewLayout)
					{
						m_ActiveSong.Program.SetVolume(SliderToMainVolume());	
					}
					else
					{
						m_ActiveSong.Program.SetMasterVolume(SliderToMasterVolume());	
					}
				}
				else
				{		
					bool bSwapChanged = m_ActiveSong.Program.AreBeamsSwapped();

					if (s_bViewLayout)
					{
						// Beam sliders change volumes only in the layout view. The loop stops at
						// the first slider that matches obj.
						for (int nUnitBeam = 0; nUnitBeam < TOTAL_BEAMS; nUnitBeam++)
						{
							if (obj == m_VolumeSliders[nUnitBeam])
							{
								// get the logical position of the beam based upon the physical position
								int nStreamPosition = Physical2Logical(m_BeamMap, nUnitBeam, bSwapChanged);

								// validate logical position 
								int nBeamSource = 0;
								while (nStreamPosition >= BEAMS_PER_UNIT)
								{
									nStreamPosition -= BEAMS_PER_UNIT;
									nBeamSource++;
								}

								// The slider index is shifted past the autoplay slot to index the
								// factory table, the same as in UpdateBeamVolumes. The stored
								// offset keeps the slider index.
								int nUnit = (nUnitBeam >= BEAM_AUTOPLAY) ? (nUnitBeam + 1) : nUnitBeam;

								// Maps the slider linearly from MINVOLUME to MAXVOLUME, truncating
								// toward zero. For example, value 50 of range 100, with MINVOLUME
								// -1000 and MAXVOLUME 0, gives 0.5 * 1000 - 1000 = -500.
								int nVolumeOffset = (int)((((float)obj.SliderValue) / ((float)obj.SliderRange)) * (MAXVOLUME - MINVOLUME) + MINVOLUME);
								m_BeamUserVolumeOffsets[nUnitBeam] = nVolumeOffset;
								m_ActiveSong.Program.SetBeamVolume(nBeamSource , nStreamPosition, (nVolumeOffset + m_BeamFactoryVolumes[nUnit])); 
								uint uId = (uint)m_ActiveSong.Program.GetBeamID(nBeamSource, nStreamPosition);

								// changes all beams that are sourced with the same BeamID
								// so all instances of power, volume and banana beams will
								// have volume changed along as well
								for (int i = 0; i < TOTAL_BEAMS; i++)
								{
									if (nUnitBeam != i)
									{
										int nStream = Physical2Logical(m_BeamMap, i, bSwapChanged);
										int nSource = 0;
										while (nStream >= BEAMS_PER_UNIT)
										{
											nStream -= BEAMS_PER_UNIT;
											nSource++;
										}

										uint uOtherId = (uint)m_ActiveSong.Program.GetBeamID(nSource, nStream);
										
										if (uOtherId == uId) 
										{
											m_ActiveSong.Program.SetBeamVolume(nSource , nStream, (nVolumeOffset + m_BeamFactoryVolumes[nUnit]));
											// Linked beams get the same program volume and have
											// their sliders moved to match. Their entries in
											// m_BeamUserVolumeOffsets are not written.
											m_VolumeSliders[i].SliderValue = Volume2Slider(nVolumeOffset, m_VolumeSliders[i].SliderRange);
										}
									}
								}

								break;
							}
						}
					}

				}
			}
        }

		/// <summary>
		/// nSource names what is blocking the beam, such as the keyboard or the mouse; it is not a
		/// beam unit. The on-screen unit and beam are mapped to a logical source and position as in
		/// UpdateBeamLabels. Returns the program's result, or false when no program is loaded.
		/// </summary>
		public bool ChangeBeam(int nSource, int nUnit, int nBeam, bool bOn)
		{
			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				bool bSwapChanged = m_ActiveSong.Program.AreBeamsSwapped();
				
				int nUnitBeam = nBeam + (nUnit * BEAMS_PER_UNIT);

				// get the logical position of the beam based upon the physical position
				int nStreamPosition = Physical2Logical(m_BeamMap, nUnitBeam, bSwapChanged);

				// validate logical position beyond units
				int nBeamSource = 0;
				while (nStreamPosition >= BEAMS_PER_UNIT)
				{
					nStreamPosition -= BEAMS_PER_UNIT;
					nBeamSource ++;
				}

				if (bOn)
				{
					return m_ActiveSong.Program.BeamOn(nSource, nBeamSource, nStreamPosition);
				}

				return m_ActiveSong.Program.BeamOff(nSource, nBeamSource, nStreamPosition);
			}

			return false;
		}

		public void SetKeyBlockedBeam(int nUnit, int nBeam, bool fOn)
        {
			ChangeBeam((int)BLOCK_KEY, nUnit, nBeam, fOn);
		}

		public void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter)
        {
			ChangeBeam((int)BLOCK_MOUSE, nUnit, nBeam, bEnter);

			// Mouse blocking also hands a keystroke to s_Global for the same unit and beam.
			s_Global.SendKeystroke(nUnit, nBeam, bEnter);
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// Tells s_Global whether the window has focus. OnDeactivate reports the opposite.
			s_Global.SetActivated(true);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate (e);
			s_Global.SetActivated(false);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The video window is hidden while minimized and shown again for any other window
			// state.
			if(WindowState == FormWindowState.Minimized)
			{
				ShowVideoWindow(false);
			}
			else
			{
				ShowVideoWindow(true);
			}
		}
	
		protected override void OnKeyDown(KeyEventArgs e)
		{		
			long[] s_KeysUnit1 = new long[] {
											(long)Keys.A, 
											(long)Keys.S, 
											(long)Keys.D, 
											(long)Keys.F, 
											(long)Keys.G, 
											(long)Keys.H, 
											(long)Keys.J, 
											(long)Keys.K
										};

			long[] s_KeysUnit2 = new long[] {
											(long)Keys.Q, 
											(long)Keys.W, 
											(long)Keys.E, 
											(long)Keys.R, 
											(long)Keys.T, 
											(long)Keys.Y, 
											(long)Keys.U, 
											(long)Keys.I
										};

			// P acts as the power button and skips the beam lookup.
			if (	(e.KeyCode == Keys.P)	)
			{	
				buttonPower.PerformClick();
				return;
			}

			// Only the first matching key is handled, as a key-down on that beam. Keys that match
			// nothing fall through to the base handler.
			for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
			{
				if (	(s_KeysUnit1[nBeam] == e.KeyValue)	)
				{	
					SetKeyBlockedBeam(BEAM_UNIT1, nBeam, true);
					return;
				}	
			
				if (	(s_KeysUnit2[nBeam] == e.KeyValue)	)
				{	
					SetKeyBlockedBeam(BEAM_UNIT2, nBeam, true);
					return;
				}
			}
		
			base.OnKeyDown (e);
		}
	}
}
