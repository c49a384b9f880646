/*
 * Sets up the main player window. The constructor builds the per-beam control lists and wires
 * events, Load reads settings, lays out the beams, creates the song and playlist libraries and
 * starts the timers, and FormClosing tears playback down. Every per-beam list uses the index beam
 * + unit * BEAMS_PER_UNIT. SetupBeamDisplay positions and shows the controls for single or dual
 * view and for layout mode; Load calls it twice and ReloadLibraries calls it again. The static
 * view flags, s_Global and the fields at the end are shared by all of these methods. Two Forms
 * timers make the tempo buttons repeat while held.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HB_BackEnd;
using ElleTix.Properties;
using Microsoft.Win32;

namespace ElleTix
{
	public partial class HBMainWin : Form, IPaletteTarget, ISliderTarget, ILaserTarget
	{
		/// <summary>
		/// Lists are filled before the loop that indexes them. The loop reaches index BEAM_UNITS *
		/// BEAMS_PER_UNIT - 1, so each list needs at least that many entries; sixteen are added to
		/// each.
		/// </summary>
		public HBMainWin()
		{
			InitializeComponent();

			// Load, WndProc and FormClosing all call into this object, so it is created first.
			s_Global = new MGlobal();

			this.Text = "Jalvaro® Player";

			// The beam map and both volume arrays are reset before any later step reads them.
			ResetBeamMap( m_BeamMap );
			ResetVolumes( m_BeamFactoryVolumes );
			ResetVolumes( m_BeamUserVolumeOffsets );

			// A control's position in each list is its beam index. Controls numbered 1 to 8 come
			// first and 11 to 18 follow, so index 8 holds labelBeamName11. The name, description
			// and laser lists must keep this same order.
			m_BeamNames.Add( labelBeamName1 );
			m_BeamNames.Add( labelBeamName2 );
			m_BeamNames.Add( labelBeamName3 );
			m_BeamNames.Add( labelBeamName4 );
			m_BeamNames.Add( labelBeamName5 );
			m_BeamNames.Add( labelBeamName6 );
			m_BeamNames.Add( labelBeamName7 );
			m_BeamNames.Add( labelBeamName8 );
			m_BeamNames.Add( labelBeamName11 );
			m_BeamNames.Add( labelBeamName12 );
			m_BeamNames.Add( labelBeamName13 );
			m_BeamNames.Add( labelBeamName14 );
			m_BeamNames.Add( labelBeamName15 );
			m_BeamNames.Add( labelBeamName16 );
			m_BeamNames.Add( labelBeamName17 );
			m_BeamNames.Add( labelBeamName18 );

			m_BeamDescriptions.Add( labelBeamDescription1 );
			m_BeamDescriptions.Add( labelBeamDescription2 );
			m_BeamDescriptions.Add( labelBeamDescription3 );
			m_BeamDescriptions.Add( labelBeamDescription4 );
			m_BeamDescriptions.Add( labelBeamDescription5 );
			m_BeamDescriptions.Add( labelBeamDescription6 );
			m_BeamDescriptions.Add( labelBeamDescription7 );
			m_BeamDescriptions.Add( labelBeamDescription8 );
			m_BeamDescriptions.Add( labelBeamDescription11 );
			m_BeamDescriptions.Add( labelBeamDescription12 );
			m_BeamDescriptions.Add( labelBeamDescription13 );
			m_BeamDescriptions.Add( labelBeamDescription14 );
			m_BeamDescriptions.Add( labelBeamDescription15 );
			m_BeamDescriptions.Add( labelBeamDescription16 );
			m_BeamDescriptions.Add( labelBeamDescription17 );
			m_BeamDescriptions.Add( labelBeamDescription18 );

			m_LaserBeams.Add( laserBeam1 );
			m_LaserBeams.Add( laserBeam2 );
			m_LaserBeams.Add( laserBeam3 );
			m_LaserBeams.Add( laserBeam4 );
			m_LaserBeams.Add( laserBeam5 );
			m_LaserBeams.Add( laserBeam6 );
			m_LaserBeams.Add( laserBeam7 );
			m_LaserBeams.Add( laserBeam8 );
			m_LaserBeams.Add( laserBeam11 );
			m_LaserBeams.Add( laserBeam12 );
			m_LaserBeams.Add( laserBeam13 );
			m_LaserBeams.Add( laserBeam14 );
			m_LaserBeams.Add( laserBeam15 );
			m_LaserBeams.Add( laserBeam16 );
			m_LaserBeams.Add( laserBeam17 );
			m_LaserBeams.Add( laserBeam18 );

			for (int unit = 0; unit < BEAM_UNITS; unit++)
			{
				for (int beam = 0; beam < BEAMS_PER_UNIT; beam++)
				{
					// Worked example: with BEAMS_PER_UNIT at 8, unit 1 beam 2 gives index 2 + 1 *
					// 8 = 10. That is laserBeam13, and it is told Unit 1, Beam 2.
					int index = beam + unit * BEAMS_PER_UNIT;

					m_LaserBeams[ index ].Unit = unit;
					m_LaserBeams[ index ].Beam = beam;

					// These fonts are only the starting ones. SetupBeamDisplay later sets the name
					// font again for dual or single view.
					m_BeamNames[ index ].Font = HBFontBigBold;
					m_BeamDescriptions[ index ].Font = HBFontSmall;
				}
			}

			// The four lower beam buttons get click feedback and a corner flag, left for 7 and 17,
			// right for 8 and 18.
			buttonBeam7.ShowClick = true;
			buttonBeam8.ShowClick = true;
			buttonBeam17.ShowClick = true;
			buttonBeam18.ShowClick = true;

			buttonBeam7.LowerLeft = true;
			buttonBeam8.LowerRight = true;
			buttonBeam17.LowerLeft = true;
			buttonBeam18.LowerRight = true;

			FormClosing += new FormClosingEventHandler( HBMainWin_FormClosing );
			KeyPress += new KeyPressEventHandler( HBMainWin_KeyPress );

			contextMenuTools.Opening +=
				new CancelEventHandler( contextMenuTools_Opening );

			buttonPlaylistNext.Click +=
				new EventHandler( buttonPlaylistNext_Click );
			buttonPlaylistPrev.Click +=
				new EventHandler( buttonPlaylistPrev_Click );

			buttonResetTempo.ShowClick = true;

			// Holding a tempo button repeats through a timer: MouseDown starts it and MouseUp
			// stops it.
			buttonTempoUp.MouseUp +=
				new MouseEventHandler( buttonTempoUp_MouseUp );
			buttonTempoUp.MouseDown +=
				new MouseEventHandler( buttonTempoUp_MouseDown );
			buttonTempoDown.MouseUp +=
				new MouseEventHandler( buttonTempoDown_MouseUp );
			buttonTempoDown.MouseDown +=
				new MouseEventHandler( buttonTempoDown_MouseDown );

			m_TempoUpTimer.Tick +=
				new EventHandler( m_TempoUpTimer_Tick );

			m_TempoDownTimer.Tick +=
				new EventHandler( m_TempoDownTimer_Tick );

			// Any exception from removing the MIDI mapping item is swallowed so construction goes
			// on.
			contextMenuHelp.Items.Remove( tutorialToolStripMenuItem );

			try{
				contextMenuTools.Items.Remove( mapMIDIInputToJalvaroToolStripMenuItem );
			}catch{}

			// SetupBeamDisplay later indexes m_GrabButtons and m_VolumeSliders, which this
			// constructor never fills directly, so this call must come before the first layout
			// pass.
			CreateLayoutControls();

			ClearLabels( true );

			// Set last, so the static reference is only set once construction has finished without
			// throwing.
			s_MainWin = this;
		}

		/// <summary>
		/// After the first tick the interval drops to 100 ms. With the 400 ms set on MouseDown,
		/// holding for one second ticks at 400, 500, …, 1000 ms, which is seven tempo steps.
		/// </summary>
		private void m_TempoDownTimer_Tick( object sender, EventArgs e )
		{
			m_TempoDownTimer.Interval = 100;
			buttonTempoDown_Click( null, null );
		}

		private void m_TempoUpTimer_Tick( object sender, EventArgs e )
		{
			m_TempoUpTimer.Interval = 100;
			buttonTempoUp_Click( null, null );
		}

		/// <summary>
		/// The interval is reset to 400 ms on every press, so the 100 ms repeat rate from an
		/// earlier hold does not shorten the first delay.
		/// </summary>
		private void buttonTempoDown_MouseDown( object sender, MouseEventArgs e )
		{
			m_TempoDownTimer.Interval = 400;
			m_TempoDownTimer.Start();
		}

		private void buttonTempoDown_MouseUp( object sender, MouseEventArgs e )
		{
			m_TempoDownTimer.Stop();
		}

		private void buttonTempoUp_MouseDown( object sender, MouseEventArgs e )
		{
			m_TempoUpTimer.Interval = 400;
			m_TempoUpTimer.Start();
		}

		private void buttonTempoUp_MouseUp( object sender, MouseEventArgs e )
		{
			m_TempoUpTimer.Stop();
		}

		private void HBMainWin_Load( object sender, EventArgs e )
		{
			if( s_jalvaroLaunchingWnd != null ){
				s_jalvaroLaunchingWnd.SetVisibleProgress();
			}
			// The screen-saver state is read once, here at load.
			m_bScreenSaverActive = GetScreenSaverActive();

			AutoScaleMode = AutoScaleMode.None; // otherwise the hb window is resized on certain screens

			// Runs before s_bUnitSwap, SetupBeamDisplay and s_bLoadLastSong are used below, so any
			// of those it sets take effect in this pass.
			ReadRegistrySettings();

			sliderVolume.SliderTarget = this;
			sliderVolume.SliderRange = MAINVOLUME_MAX;
			sliderVolume.Vertical = true;
			sliderVolume.GreyBackground = true;
			// The rest point is placed one full SliderRange below VOLUME_Y; with a range of 100 it
			// sits at VOLUME_Y + 100.
			sliderVolume.SetRestLocation( new Point( VOLUME_X, VOLUME_Y + sliderVolume.SliderRange ) );

			s_Global.SetUnitSwap( s_bUnitSwap );

			// First layout pass, run before the libraries exist. It is repeated below once the
			// libraries and timers are set up.
			SetupBeamDisplay();

			// m_nPlaylistIndex is still -1 here, so the playlist next/prev buttons come out
			// disabled.
			UpdatePlaylistButtons();
			EnablePlaylistAccess( true );

			buttonSongs.State = ButtonStates.BS_READY;
			buttonTools.State = ButtonStates.BS_READY;
			buttonHelp.State = ButtonStates.BS_READY;

			// if the size of jalvaro player is too big, move the upper left to the very upper left
			if( System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 &&
				System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600 ){

				// Half the difference between window and client width is one side border. With
				// Width 816 and client width 800 the border is 8, and the window moves to x = -8
				// so the client area starts at the screen's left edge. This only happens when the
				// primary screen is at most 800 by 600.
				int widthBorder = (Width - ClientRectangle.Width) / 2;
				SetBounds( -widthBorder, 0, 0, 0, BoundsSpecified.Location );
			}

			toolTipLayout.SetToolTip( layoutPalette, "Drag and drop instruments to desired beam." );
			toolTipLayout.IsBalloon = true;

			// The libraries are created in Load, not the constructor. ReloadLibraries uses
			// m_SongLibrary without a null check, so it needs Load to have run first.
			m_SongLibrary = new SongLibrary();
			m_PlaylistLibrary = new PlaylistLibrary();

			// The all-songs playlist is cleared and then filled only when the song library is
			// created successfully; the playlist library is also built only in that case.
			m_AllSongzPlaylist.Clear();
			if( m_SongLibrary.CreateSongLibrary( SongsFolder(), FILEEXT_SONG ) ){
				m_PlaylistLibrary.CreatePlaylistLibrary( PlaylistFolder(),
															FILEEXT_PLAYLIST,
															m_SongLibrary );

				m_AllSongzPlaylist.AddRange( m_SongLibrary.ToArray() );
			}

			// A System.Timers.Timer raises Elapsed on a thread-pool thread by default, not on the
			// UI thread. Only m_Timer is started here.
			m_Timer.Elapsed += new ElapsedEventHandler( OnTimerEvent );
			m_Timer.Interval = TIMER_INTERVAL;

			// The playback timer gets its handler here, but its interval is not set and it is not
			// started.
			m_PlaybackTimer.Elapsed +=
				new ElapsedEventHandler( OnPlaybackTimerEvent );

			// The LED delay timer is a Forms timer set to one second; it is only configured here,
			// not started.
			m_LEDDelayTimer.Tick += new EventHandler( m_LEDDelayTimer_Tick );
			m_LEDDelayTimer.Interval = 1000;

			SetupBeamDisplay();
			// Beams are deactivated before m_Timer starts ticking.
			ActivateBeams( false );

			m_Timer.Start();

			// The launching window is closed here, and the registration check made, only when the
			// last song is not being loaded.
			if( s_bLoadLastSong ){
				LoadLastSong();
			} else{
				if( s_jalvaroLaunchingWnd != null ){
					s_jalvaroLaunchingWnd.Close();
					s_jalvaroLaunchingWnd = null;
				}
				Registration.CheckRegistration(false);
			}
		}

		/// <summary>
		/// m_Timer stops first so it cannot fire during teardown. Then the performance stops if a
		/// song with a program is active, the active program is cleared, beams are deactivated and
		/// songs are unloaded. s_Global is closed last because the earlier steps still use it.
		/// </summary>
		private void HBMainWin_FormClosing( object sender,
										  FormClosingEventArgs e )
		{
			m_Timer.Stop();

			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null)) {
				m_ActiveSong.Program.StopPerformance();
			}

			s_Global.SetActiveProgram( null, 0 );
			ActivateBeams( false );

			UnloadSongs( null );

			s_Global.Close();
		}

		protected override void WndProc( ref Message m )
		{
			// Only a device change whose wParam is 7 starts a device check. Every message,
			// including that one, still goes to the base handler.
			switch( m.Msg ){
				case WM_DEVICECHANGE:
					if( m.WParam.ToInt32() == 7 ){
						s_Global.CheckDevices();
					}
					break;
			}
			base.WndProc( ref m );
		}

		private void HBMainWin_KeyPress( object sender, KeyPressEventArgs e )
		{
			// The test needs Control held with no other modifier, since Ctrl+Shift does not equal
			// Keys.Control, and it only acts in layout view. Character 26 runs undo and 25 runs
			// redo.
			if( (Control.ModifierKeys == Keys.Control) && s_bViewLayout ){
				if( e.KeyChar == 26 ){
					UndoConfig();
				} else if( e.KeyChar == 25 ){
					RedoConfig();
				}
			}
		}

		/// <summary>
		/// No separate field holds this state; it reads the power button directly.
		/// </summary>
		public bool FlameOn
		{
			get
			{
				return buttonPower.FlameOn;
			}
		}

		/// <summary>
		/// With no active song, no library, or an empty library, the button is disabled and unlit
		/// whatever bFlameOn is; otherwise it follows bFlameOn.
		/// </summary>
		public void UpdatePowerButton( bool bFlameOn )
		{
			if( (m_ActiveSong == null) ||
				(m_SongLibrary == null) ||
				(m_SongLibrary.Count <= 0) ){
				buttonPower.Enabled = false;
				buttonPower.FlameOn = false;
				buttonPower.State = ButtonStates.BS_DISABLED;
			} else{
				buttonPower.Enabled = true;
				buttonPower.FlameOn = bFlameOn;
				buttonPower.State = (bFlameOn ?
										ButtonStates.BS_ACTIVE :
											ButtonStates.BS_READY);
			}
		}

		/// <summary>
		/// Clears everything, lays the beams out again, rebuilds both libraries from disk and the
		/// song menu, then refreshes the power button with its current lit state. It ends by
		/// setting s_bFirstSongLoaded.
		/// </summary>
		public void ReloadLibraries()
		{
			UnloadAll();

			ActivateBeams( false );
			ClearLabels( true );

			SetupBeamDisplay();

			if( m_SongLibrary.CreateSongLibrary( SongsFolder(),
				FILEEXT_SONG ) ){
				m_PlaylistLibrary.CreatePlaylistLibrary( PlaylistFolder(),
															FILEEXT_PLAYLIST,
															m_SongLibrary );
			}

			BuildSongPlaylistMenu();

			UpdatePowerButton( FlameOn );

			s_bFirstSongLoaded = true;
		}

		private void SwapUnitButtons()
		{
			bool bSwapped = false;

			// This assumes an active song always has a non-null Program, since Program is
			// dereferenced without a check.
			if( (m_ActiveSong != null) && 
				m_ActiveSong.Program.AreBeamsSwapped() ){
				bSwapped = true;
				buttonUnit1.State = ButtonStates.BS_ACTIVE;
				buttonUnit2.State = ButtonStates.BS_ACTIVE;
			} else{
				buttonUnit1.State =
					(m_ActiveSong == null) ?
						ButtonStates.BS_DISABLED : ButtonStates.BS_READY;
				buttonUnit2.State =
					(m_ActiveSong == null) ?
						ButtonStates.BS_DISABLED : ButtonStates.BS_READY;
			}

			// In dual view both buttons show and swap X positions when beams are swapped. In
			// single view both keep their fixed spots and only one shows: unit 1 normally, unit 2
			// when swapped.
			if( s_bViewDouble ){
				buttonUnit1.Visible = true;
				buttonUnit2.Visible = true;

				buttonUnit1.SetBounds( bSwapped ? BEAMUNIT2_X_DUAL : BEAMUNIT1_X_DUAL, BEAMUNIT_Y_DUAL, 0, 0, BoundsSpecified.Location );
				buttonUnit2.SetBounds( bSwapped ? BEAMUNIT1_X_DUAL : BEAMUNIT2_X_DUAL, BEAMUNIT_Y_DUAL, 0, 0, BoundsSpecified.Location );
			} else{
				buttonUnit1.Visible = !bSwapped;
				buttonUnit2.Visible = bSwapped;

				buttonUnit1.SetBounds( BEAMUNIT1_X, BEAMUNIT_Y, 0, 0, BoundsSpecified.Location );
				buttonUnit2.SetBounds( BEAMUNIT2_X, BEAMUNIT_Y, 0, 0, BoundsSpecified.Location );
			}
		}

		private void SetupBeamDisplay()
		{
			// Layout is suspended until the end so the many SetBounds calls do not relayout one at
			// a time; the client area is always set to 800 by 540.
			this.SuspendLayout();

			int nRight = 800;
			int nBottom = 540;
			ClientSize = new Size( nRight, nBottom );

			if( s_bViewDouble ){
				BackgroundImage = (s_bViewLayout ?
				ElleTix.Properties.Resources.Jalvaro_UI_Dual :
				ElleTix.Properties.Resources.Jalvaro_UI_Dual);

				buttonBeam7.SetBounds( BEAM7_X_DUAL, BEAM_LOWER_Y_DUAL, BEAM_LOWER_WIDTH_DUAL, BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam8.SetBounds( BEAM8_X_DUAL, BEAM_LOWER_Y_DUAL, BEAM_LOWER_WIDTH_DUAL, BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam17.SetBounds( BEAM17_X_DUAL, BEAM_LOWER_Y_DUAL, BEAM_LOWER_WIDTH_DUAL, BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam18.SetBounds( BEAM18_X_DUAL, BEAM_LOWER_Y_DUAL, BEAM_LOWER_WIDTH_DUAL, BEAM_LOWER_HEIGHT, BoundsSpecified.All );

				buttonBeam7.ActiveImage		= Resources.BeamLeftDual_activated;
				buttonBeam7.DisabledImage	= Resources.BeamLeftDual_deactivated;
				buttonBeam7.SelectedImage	= Resources.BeamLeftDual_hover;
				buttonBeam7.ReadyImage		= Resources.BeamLeftDual_ready;

				buttonBeam17.ActiveImage	= Resources.BeamLeftDual_activated;
				buttonBeam17.DisabledImage	= Resources.BeamLeftDual_deactivated;
				buttonBeam17.SelectedImage	= Resources.BeamLeftDual_hover;
				buttonBeam17.ReadyImage		= Resources.BeamLeftDual_ready;

				buttonBeam8.ActiveImage = Resources.BeamRightDual_activated;
				buttonBeam8.DisabledImage = Resources.BeamRightDual_deactivated;
				buttonBeam8.SelectedImage = Resources.BeamRightDual_hover;
				buttonBeam8.ReadyImage = Resources.BeamRightDual_ready;

				buttonBeam18.ActiveImage = Resources.BeamRightDual_activated;
				buttonBeam18.DisabledImage = Resources.BeamRightDual_deactivated;
				buttonBeam18.SelectedImage = Resources.BeamRightDual_hover;
				buttonBeam18.ReadyImage = Resources.BeamRightDual_ready;

				buttonBeam7.Visible = true;
				buttonBeam8.Visible = true;
				buttonBeam17.Visible = true;
				buttonBeam18.Visible = true;

				buttonUnit1.SetBounds( BEAMUNIT1_X_DUAL, BEAMUNIT_Y_DUAL, BEAMUNIT_WIDTH_DUAL, BEAMUNIT_HEIGHT_DUAL, BoundsSpecified.All );
				buttonUnit2.SetBounds( BEAMUNIT2_X_DUAL, BEAMUNIT_Y_DUAL, BEAMUNIT_WIDTH_DUAL, BEAMUNIT_HEIGHT_DUAL, BoundsSpecified.All );
				buttonUnit1.ActiveImage		= Resources.Jalvaro1Dual_activated;
				buttonUnit1.DisabledImage	= Resources.Jalvaro1Dual_deactivated;
				buttonUnit1.SelectedImage	= Resources.Jalvaro1Dual_hover;
				buttonUnit1.ReadyImage		= Resources.Jalvaro1Dual_ready;

				buttonUnit2.ActiveImage = Resources.Jalvaro2Dual_activated;
				buttonUnit2.DisabledImage = Resources.Jalvaro2Dual_deactivated;
				buttonUnit2.SelectedImage = Resources.Jalvaro2Dual_hover;
				buttonUnit2.ReadyImage = Resources.Jalvaro2Dual_ready;

				foreach( HBLabel label in m_BeamNames ){
					label.Font = HBFontBigMed;
				}
			} else{
				BackgroundImage = (s_bViewLayout ?
				ElleTix.Properties.Resources.Jalvaro_UI_Single :
				ElleTix.Properties.Resources.Jalvaro_UI_Single);

				buttonBeam7.SetBounds( BEAM7_X, BEAM_LOWER_Y, BEAM_LOWER_WIDTH_LEFT,  BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam8.SetBounds( BEAM8_X, BEAM_LOWER_Y, BEAM_LOWER_WIDTH_RIGHT, BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam17.SetBounds( BEAM17_X, BEAM_LOWER_Y, BEAM_LOWER_WIDTH_LEFT,  BEAM_LOWER_HEIGHT, BoundsSpecified.All );
				buttonBeam18.SetBounds( BEAM18_X, BEAM_LOWER_Y, BEAM_LOWER_WIDTH_RIGHT, BEAM_LOWER_HEIGHT, BoundsSpecified.All );

				buttonBeam7.ActiveImage = Resources.BeamLeftSingle_activated;
				buttonBeam7.DisabledImage = Resources.BeamLeftSingle_deactivated;
				buttonBeam7.SelectedImage = Resources.BeamLeftSingle_hover;
				buttonBeam7.ReadyImage = Resources.BeamLeftSingle_ready;

				buttonBeam17.ActiveImage = Resources.BeamLeftSingle_activated;
				buttonBeam17.DisabledImage = Resources.BeamLeftSingle_deactivated;
				buttonBeam17.SelectedImage = Resources.BeamLeftSingle_hover;
				buttonBeam17.ReadyImage = Resources.BeamLeftSingle_ready;

				buttonBeam8.ActiveImage = Resources.BeamRightSingle_activated;
				buttonBeam8.DisabledImage = Resources.BeamRightSingle_deactivated;
				buttonBeam8.SelectedImage = Resources.BeamRightSingle_hover;
				buttonBeam8.ReadyImage = Resources.BeamRightSingle_ready;

				buttonBeam18.ActiveImage = Resources.BeamRightSingle_activated;
				buttonBeam18.DisabledImage = Resources.BeamRightSingle_deactivated;
				buttonBeam18.SelectedImage = Resources.BeamRightSingle_hover;
				buttonBeam18.ReadyImage = Resources.BeamRightSingle_ready;

				buttonBeam7.Visible = true;
				buttonBeam8.Visible = true;
				buttonBeam17.Visible = false;
				buttonBeam18.Visible = false;

				buttonUnit1.SetBounds( BEAMUNIT1_X, BEAMUNIT_Y, BEAMUNIT_WIDTH, BEAMUNIT_HEIGHT, BoundsSpecified.All );
				buttonUnit2.SetBounds( BEAMUNIT2_X, BEAMUNIT_Y, BEAMUNIT_WIDTH, BEAMUNIT_HEIGHT, BoundsSpecified.All );
				buttonUnit1.ActiveImage = Resources.Jalvaro1Single_activated;
				buttonUnit1.DisabledImage = Resources.Jalvaro1Single_deactivated;
				buttonUnit1.SelectedImage = Resources.Jalvaro1Single_hover;
				buttonUnit1.ReadyImage = Resources.Jalvaro1Single_ready;

				buttonUnit2.ActiveImage = Resources.Jalvaro2Single_activated;
				buttonUnit2.DisabledImage = Resources.Jalvaro2Single_deactivated;
				buttonUnit2.SelectedImage = Resources.Jalvaro2Single_hover;
				buttonUnit2.ReadyImage = Resources.Jalvaro2Single_ready;

				foreach( HBLabel label in m_BeamNames ){
					label.Font = HBFontBigBold;
				}
			}

			// Unit buttons are enabled only outside layout view while the power button is lit.
			if( s_bViewLayout || !FlameOn ){
				buttonUnit1.Enabled = false;
				buttonUnit1.State = ButtonStates.BS_DISABLED;
				buttonUnit2.Enabled = false;
				buttonUnit2.State = ButtonStates.BS_DISABLED;
			} else{
				buttonUnit1.Enabled = true;
				buttonUnit1.State = ButtonStates.BS_READY;
				buttonUnit2.Enabled = true;
				buttonUnit2.State = ButtonStates.BS_READY;
			}

			// This must follow the enable block because it overwrites both unit buttons' States
			// and positions.
			SwapUnitButtons();

			UpdateSongPositions();

			for( int unit = 0; unit < BEAM_UNITS; unit++ ){
				for( int beam = 0; beam < BEAMS_PER_UNIT; beam++ ){
					int index = beam + unit * BEAMS_PER_UNIT;

					int nBeamX;
					if( s_bViewDouble ){
						nBeamX = (unit == 0) ?
							BEAMPOS_X_DUAL_LEFT[beam] : BEAMPOS_X_DUAL_RIGHT[beam];
					} else{
						nBeamX = BEAMPOS_X[beam];
					}
					int nBeamY = BEAMPOS_Y[beam];
					int nBeamWidth;
					if( s_bViewDouble ){
						nBeamWidth = (unit == 0) ?
							BEAM_WIDTH_DUAL_LEFT[beam] : BEAM_WIDTH_DUAL_RIGHT[beam];
					} else{
						nBeamWidth = BEAM_WIDTH[beam];
					}

					// Lower beams, those at or above BEAMS_VISIBLE, put their grab button in the
					// middle third of the parent. For a parent 90 high the part is 30, so the
					// button sits 35 below the parent's top, inset 2 on each side,
					// GRABBUTTONHEIGHT tall.
					if( beam >= BEAMS_VISIBLE ){
						Rectangle rtParent = m_GrabButtons[index].Parent.ClientRectangle;
						int nParentPartHeight = rtParent.Height/3;
						Rectangle rtButton = new Rectangle(rtParent.Location.X + 2,
													rtParent.Location.Y + nParentPartHeight+5,
													rtParent.Width - 2*2,
													rtParent.Height - 2*nParentPartHeight );

						m_GrabButtons[index].SetBounds( rtButton.X,
								rtButton.Y,
								rtButton.Width,
								GRABBUTTONHEIGHT,
								BoundsSpecified.All );
					} else {
						// Visible beams put the grab button just above the beam: inset 2 px on
						// each side and a 2 px gap above the beam's top.
						m_GrabButtons[index].SetBounds( nBeamX + 2,
										nBeamY - (GRABBUTTONHEIGHT + 2),
										nBeamWidth - (2 * 2),
										GRABBUTTONHEIGHT,
										BoundsSpecified.All );
					}
					m_GrabButtons[index].Visible = s_bViewLayout;

					m_BeamNames[index].SetBounds( nBeamX,
													nBeamY - (BEAMLABELHEIGHT + 2),
													nBeamWidth,
													BEAMLABELHEIGHT,
													BoundsSpecified.All );
					// Names show only outside layout view, for visible beams, and in single view
					// only for unit 0.
					bool bShowBeamLabel = false;
					if( !s_bViewLayout && (beam < BEAMS_VISIBLE) ){
						if( s_bViewDouble ){
							bShowBeamLabel = true;
						} else{
							bShowBeamLabel = unit == 0;
						}
					}
					m_BeamNames[index].Visible = bShowBeamLabel;

					m_LaserBeams[index].SetBounds( nBeamX,
													nBeamY,
													nBeamWidth,
													BEAM_HEIGHT,
													BoundsSpecified.All );
					// Unlike names, laser beams ignore layout view. They show for visible beams in
					// dual view, or for unit 0 in single view.
					bool bShowLaseBeam = false;
					if( beam < BEAMS_VISIBLE ){
						if( s_bViewDouble ){
							bShowLaseBeam = true;
						} else{
							bShowLaseBeam = unit == 0;
						}
					}
					m_LaserBeams[index].Visible = bShowLaseBeam;

					m_BeamDescriptions[index].SetBounds( nBeamX,
														nBeamY + (BEAM_HEIGHT + 1),
														nBeamWidth,
														BEAMLABELHEIGHT,
														BoundsSpecified.All );
					bool bShowVolumeSlider = false;
					if( (beam < BEAMS_VISIBLE) && !s_bViewLayout ){
						if( s_bViewDouble ){
							bShowVolumeSlider = true;
						} else{
							bShowVolumeSlider = unit == 0;
						}
					}
					m_BeamDescriptions[index].Visible = bShowVolumeSlider;

					// The slider is centred under the beam. For x 100 and width 60 the centre is
					// 130; with range 40 and knob width 10 the left edge is 130 - 25 = 105.
					int nSliderX = nBeamX + nBeamWidth/2;
					int nSliderYOffset = nBeamY + BEAM_HEIGHT+2;
					// Lower beams push their slider down by BEAM_LOWER_HEIGHT.
					if( beam >= BEAMS_VISIBLE ){
						nSliderYOffset += BEAM_LOWER_HEIGHT;
					}
					int nSliderLeft = nSliderX -
										(m_VolumeSliders[index].SliderRange +
										 m_VolumeSliders[index].Width) / 2;
					m_VolumeSliders[index].SetRestLocation(
										new Point( nSliderLeft, nSliderYOffset ) );
					// Sliders are the reverse of the descriptions: they show only in layout view,
					// and in single view only for unit 0.
					bool bShowSliders = false;
					if( s_bViewLayout ){
						if( s_bViewDouble ){
							bShowSliders = true;
						} else{
							bShowSliders = unit == 0;
						}
					}
					m_VolumeSliders[index].Visible = bShowSliders;
				}
			}

			// Title, palette, layout controls and playlist buttons are refreshed after every beam
			// has been placed.
			DisplaySongTitle();

			PopulateLayoutPalette();
			ShowLayoutControls();

			UpdatePlaylistButtons();

			ResumeLayout();
		}

		public void UpdateSongPositions()
		{
			// With positions hidden or in layout view, the program label grows to 40 px and a
			// larger font. The three position labels show only outside layout view when positions
			// are enabled.
			if( s_bViewLayout || !s_bShowPositions ){
				labelProgram.SetBounds( LABELPROG_X, LABELPROG_Y+5, 460, 40, BoundsSpecified.All );
				labelProgram.Font = HBFontReallyHuge;
			} else{
				labelProgram.SetBounds( LABELPROG_X, LABELPROG_Y, 460, 30, BoundsSpecified.All );
				labelProgram.Font = HBFontVeryBig;
			}
			labelSongPos.Visible = !s_bViewLayout && s_bShowPositions;
			labelSectionTime.Visible = !s_bViewLayout && s_bShowPositions;
			labelSongTime.Visible = !s_bViewLayout && s_bShowPositions;
		}

		public void UpdatePlaylistButtons()
		{
			// Next/prev are enabled only outside layout view when a playlist index is set, the
			// playlist holds at least two songs and the songs button is enabled. A single-song
			// playlist leaves them disabled.
			if( s_bViewLayout ||
				(m_nPlaylistIndex == -1) ||
				(m_ActivePlaylist == null) ||
				(m_ActivePlaylist.Count <= 1) ||
				(buttonSongs.Enabled == false) ){
				buttonPlaylistNext.Enabled = false;
				buttonPlaylistNext.State = ButtonStates.BS_DISABLED;
				buttonPlaylistPrev.Enabled = false;
				buttonPlaylistPrev.State = ButtonStates.BS_DISABLED;
			} else{
				buttonPlaylistNext.Enabled = true;
				buttonPlaylistNext.State = ButtonStates.BS_READY;
				buttonPlaylistPrev.Enabled = true;
				buttonPlaylistPrev.State = ButtonStates.BS_READY;
			}
		}

		private int m_nPaletteIndex = -1;

		public int[] m_SaveBeamMap = new int[TOTAL_BEAMS];
		public int[] m_SaveBeamVolumes = new int[TOTAL_BEAMS];

		/// <summary>
		/// Undo and redo history for layout edits, used by UndoConfig and RedoConfig.
		/// </summary>
		private List< ConfigState > m_UndoStack = new List< ConfigState >();
		private List< ConfigState > m_RedoStack = new List< ConfigState >();

		/// <summary>
		/// These five per-beam lists all use the beam + unit * BEAMS_PER_UNIT index; the
		/// constructor fills the first three.
		/// </summary>
		private List<HBLabel> m_BeamNames = new List<HBLabel>( TOTAL_BEAMS );
		private List<HBLabel> m_BeamDescriptions = new List<HBLabel>( TOTAL_BEAMS );
		private List<LaserBeam> m_LaserBeams = new List<LaserBeam>( TOTAL_BEAMS );
		private List<GrabButton> m_GrabButtons = new List<GrabButton>( TOTAL_BEAMS );
		private List<SliderKnob> m_VolumeSliders = new List<SliderKnob>( TOTAL_BEAMS );

		public int[] m_BeamMap = new int[TOTAL_BEAMS];
		/// <summary>
		/// The factory volumes are sized by TOTAL_BEAM_ASSIGNMENTS, not TOTAL_BEAMS, so they are
		/// not indexed like the per-beam arrays around them.
		/// </summary>
		public int[] m_BeamFactoryVolumes = new int[TOTAL_BEAM_ASSIGNMENTS];
		public int[] m_BeamUserVolumeOffsets = new int[TOTAL_BEAMS];

		private VideoWindow m_VideoWindow = new VideoWindow();

		/// <summary>
		/// While this is -1, UpdatePlaylistButtons keeps next/prev disabled.
		/// </summary>
		private int m_nPlaylistIndex = -1;

		public Playlist m_AllSongzPlaylist = new Playlist();

		/// <summary>
		/// These two are System.Timers timers and raise Elapsed off the UI thread by default. The
		/// Forms timers below tick on the UI thread.
		/// </summary>
		private System.Timers.Timer m_Timer = new System.Timers.Timer();
		private System.Timers.Timer m_PlaybackTimer = new System.Timers.Timer();

		private System.Windows.Forms.Timer m_TempoUpTimer = new System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer m_TempoDownTimer = new System.Windows.Forms.Timer();


		public int m_nUserMasterVolume = DEFAULT_MAIN_VOLUME;

		private System.Windows.Forms.Timer m_LEDDelayTimer = new System.Windows.Forms.Timer();
	}
}
