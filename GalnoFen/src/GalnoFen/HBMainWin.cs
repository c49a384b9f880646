/*
 * Runs the main player window. The constructor takes the device layout from a shared MGlobal
 * object and reads the user's options from the registry. It builds the beam and button controls,
 * whose positions are drawn on a 1230x720 design bitmap and scaled on every resize. Choosing a
 * song from the playlist menu calls OpenSongForPlaying, which unloads other songs and then calls
 * OnSongOpened directly or after the song loads. OnSongOpened copies volumes and the beam map into
 * the window and activates the beams. A one-shot 50 ms timer is marshalled onto the UI thread,
 * where TimerEventHandler polls the song and s_Global for beam, button and error state and then
 * restarts itself. Two optional extra unit windows mirror these updates, and window, video and
 * option settings are saved in the current user's registry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Xml;
using System.IO;
using Microsoft.Win32;

using FenreTix;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Xml.XPath;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for HBMainWin.
	/// </summary>
	public class HBMainWin : System.Windows.Forms.Form, ILaserTarget, IFrameSource
	{
		/// <summary>
		/// Is64Bit uses this import: it returns the number of characters written, and zero when the
		/// system has no WOW64 directory.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern uint GetSystemWow64Directory([Out] StringBuilder lpBuffer, uint uSize);

		#region Constants

		/// <summary>
		/// Size of the design bitmap. Every ReferenceFrame rectangle is given in these coordinates,
		/// and ResizeControls divides the client size by them to get the stretch factors.
		/// </summary>
		public static int
			BITMAP_WIDTH = 1230,
			BITMAP_HEIGHT = 720,
			CROP_X = 0,
			CROP_Y = 0;

		/// <summary>
		/// Shared gateway to the device back end, created in the constructor. Beam activation,
		/// LEDs, keystroke mapping, the active program and hardware button polling all go through
		/// it.
		/// </summary>
		public static FenreTix.MGlobal s_Global = null;
		/// <summary>
		/// GetSongLength divides a file's byte length by SAMPLE_RATE * 4, so 176,400 bytes count as
		/// one second: a 1,764,000-byte file gives 10.
		/// </summary>
		public static int SAMPLE_RATE = 44100;
		/// <summary>
		/// Sizes m_BeamMap and both volume arrays. TOTAL_BEAMS, computed later as units times beams
		/// per unit, must not exceed it, since loops index these arrays up to TOTAL_BEAMS.
		/// </summary>
		public static int MAX_BEAMS = 20;
		/// <summary>
		/// Possible device layouts. s_Global.BeamUnits and BeamsPerUnit return one of these, and
		/// BEAMS_PER_UNIT is compared against EIGHTBEAM_C6 and SIXBEAM_U4 throughout the window.
		/// </summary>
		public static int TWOUNIT_C6 = 2, THREEUNIT_U4 = 3, SIXBEAM_U4 = 6, EIGHTBEAM_C6 = 8;
		public static int MAXVOLUME = 300, MINVOLUME = -2000;
		/// <summary>
		/// Starting value of m_nUserMasterVolume, which OnSongOpened applies to the master volume
		/// of each song it opens.
		/// </summary>
		public static int DEFAULT_MAIN_VOLUME = -1080;
		/// <summary>
		/// CreatePresetFile and DeletePresetFile build the preset path by replacing FILEEXT_SONG
		/// with FILEEXT_PRESET in the song path. ALL_SONGS_PLAYLIST names the top playlist menu
		/// item, and the custom preset toggle compares against it before saving a view preset.
		/// </summary>
		public static String
			FILEEXT_SONG = ".hb",
			FILEEXT_PRESET = ".hpr",
			FILEEXT_PLAYLIST = ".hbp",
			ALL_SONGS_PLAYLIST = "Master Song List",
			BEAMZ_SUBKEY = "BeamzPlayer";

		public const int
			MODE_RECORD = 0,
			MODE_SWAP = 1,
			MODE_ADVANCE = 2;
		/// <summary>
		/// Values of Program.GetRecordState(). The record button moves a song from REC_READY to
		/// REC_RECORDING and back, and auto-save runs only once the state has returned to
		/// REC_READY.
		/// </summary>
		public const uint
			REC_DISABLED = 0,
			REC_READY = 1,
			REC_RECORDING = 2,
			REC_PLAYING = 3;

		#endregion

		/// <summary>
		/// Placeholders that the constructor overwrites from s_Global. TOTAL_BEAMS becomes units
		/// times beams per unit, TOTAL_BEAM_ASSIGNMENTS one more than that, and BEAM_AUTOPLAY
		/// equals BEAMS_PER_UNIT. They are instance fields, read elsewhere as
		/// s_MainWin.TOTAL_BEAMS.
		/// </summary>
		public int
			BEAM_UNITS = TWOUNIT_C6,
			BEAMS_PER_UNIT = EIGHTBEAM_C6,
			BEAMS_VISIBLE = 6,
			TOTAL_BEAMS = 16;
		/// <summary>
		/// The constructor sets BEAM_MUTE_TOGGLE to BEAMS_PER_UNIT.
		/// </summary>
		public uint
			UNIT_MUTE_TOGGLE = 1,
			BEAM_MUTE_TOGGLE = 8;
		public int
			BEAM_AUTOPLAY = 8,
			TOTAL_BEAM_ASSIGNMENTS = 17;

		private int m_nNoButtonSpecialVolume;
		/// <summary>
		/// Millisecond tick of the last Previous click. buttonPlaylistPrev_Click compares it
		/// against a 500 ms window to tell a double press from a single one.
		/// </summary>
		private uint m_nLastPrevClick;
		/// <summary>
		/// Windows for the second and third units. Each is null while closed, is created by
		/// CheckOpenXtraUnits or extraPanel_Click, and is disposed and nulled again in
		/// XtraUnitClosed.
		/// </summary>
		private ExtraUnitWin XtraUnit2, XtraUnit3;
		/// <summary>
		/// Set at the end of HBMainWin_Load. Until then HBMainWin_SizeChanged does not write the
		/// maximized flag, so the sizing done during startup cannot overwrite the stored value.
		/// </summary>
		private bool m_bLoaded;
		/// <summary>
		/// Used by the P key in OnKeyUp: pausing stores the position PauseSong returns, and
		/// resuming continues from it. OnSongOpened clears both values.
		/// </summary>
		private int m_nPausePosition;
		private bool m_bIsPaused;
		/// <summary>
		/// True when the song's custom beam map and user volume offsets apply. It controls the
		/// title colour, the volumes chosen in UpdateBeamVolumes and the check mark on the Tools
		/// menu.
		/// </summary>
		private bool m_bViewCustomLayout;
		private ContextMenuStrip m_PlaylistMenu;
		/// <summary>
		/// Normal-state window bounds and the maximized flag. ReadRegistrySettings loads them,
		/// SetWindowPosition applies them, and ResizeEnd and SizeChanged write them back.
		/// </summary>
		private int m_nWinXPos, m_nWinYPos, m_nWinWidth, m_nWinHeight, m_nMaximized;
		/// <summary>
		/// Read once in HBMainWin_Load. When hardware controls are touched, TimerEventHandler
		/// rewrites the screen saver timeout only if this was true.
		/// </summary>
		private bool m_bScreenSaverActive;
		/// <summary>
		/// Last AreBeamsSwapped value the timer saw, so SwapUnitButtons runs only when the value
		/// changes.
		/// </summary>
		private int nLastSwappedState;
		/// <summary>
		/// Flipped on every tick that has a loaded song. The section-time label is refreshed only
		/// on the true ticks, which at a 50 ms interval is every 100 ms.
		/// </summary>
		private bool bEvenCycle;

		/// <summary>
		/// OnSongOpened sets this to all ones, a value no REC_ constant equals, so it never matches
		/// a real record state.
		/// </summary>
		private uint m_LastRecordState;
		private int m_nLastHour = 0;
		private int m_nTimeCheckCounter = 0;

		/// <summary>
		/// Assigned at the end of the constructor so other windows can reach this form and its
		/// instance fields such as TOTAL_BEAMS.
		/// </summary>
		public static HBMainWin s_MainWin = null;
		/// <summary>
		/// Startup progress window. CloseLaunchingWindow or OnSongOpened closes it and sets the
		/// field to null, and whichever of them does so also runs the registration check.
		/// </summary>
		public static BeamzLaunching s_beamzLaunchingWnd = null;
		public static InitializingEditor s_initializingEditorWnd = null;
		/// <summary>
		/// Created by AutoSaveRecording when missing, and closed, disposed and nulled by
		/// OnFinishedSaving.
		/// </summary>
		public static SavingRecording s_savingRecordingWnd = null;
		/// <summary>
		/// Option flags. ReadRegistrySettings first resets them to these defaults and then
		/// overrides each one from the registry, and SaveRegistrySettings writes most of them back.
		/// </summary>
		public static bool
			s_bMultiView = false,
			s_bSaveViewDouble = false,
			s_bLaserWidthStandard = true,
			s_bSongListColumns = true,
			s_bDisablePlaylistControl = false,
			s_bDisableVolumeControl = false,
			s_bDisableRecordControl = false,
			s_bDisableSwapControl = false,
			s_bDisableRhythmControl = false,
			s_bDisableVocalMuteControl = false,
			s_bShowPositions = true,
			s_bLoadLastSong = true;
		public static int s_nSaveBeamsAreSwapped = 0;
		/// <summary>
		/// Swap setting pushed to s_Global in HBMainWin_Load. ReadRegistrySettings forces it to
		/// false on six-beam devices whatever the registry holds.
		/// </summary>
		public static bool s_bUnitSwap = false;
		public static int s_nLeftButtonMode = 0;
		public static bool
			s_bEnableStudio = false,
			s_bJukeboxMode = false,
			s_bJukeboxEnding = false,
			s_bAllowSwapNHold = false,
			s_bAllowFactoryEdit = false,
			s_bDisableTooltips = false,
			s_bNoButtonSpecialEdition = false;

		/// <summary>
		/// Read from the registry as plain integers, keeping these defaults when a value is missing
		/// or not an integer.
		/// </summary>
		public static int
			s_nNoButtonSpecialOffTime = 0,
			s_nNoButtonSpecialOnTime = 5;

		/// <summary>
		/// Stays true until the first OnSongOpened finishes, and ReloadLibraries sets it again.
		/// While true, ActivateBeams is called with true after a load even if s_bFlameWasOn is
		/// false.
		/// </summary>
		public static bool
			s_bFirstSongLoaded = true,
			s_bAutoSave = true,
			s_bAutoSaveWave = false;
		/// <summary>
		/// The default auto-save folder is a subfolder of the user's Music folder, and
		/// ReadRegistrySettings creates it when it is missing. s_strHBFolder holds the songs and
		/// playlists and is empty until read from the registry.
		/// </summary>
		public static String
			s_strAutoSaveFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic), "Beamz"),
			s_strLastAutoSaveFile = null,
			s_strHBFolder = String.Empty;
		public static String
			s_strLastSongGuid = String.Empty,
			s_strLastSongName = String.Empty;
		private ToolStripMenuItem moreSongsItem;

		/// <summary>
		/// One LaserBeam per beam of the first unit, built in the constructor. SetupBeamDisplay
		/// gives only indices 0 to 3 a reference frame and makes them visible.
		/// </summary>
		private List<LaserBeam> m_LaserBeams = new List<LaserBeam>();
		/// <summary>
		/// m_BeamMap maps a physical beam index to a logical one and is the identity after
		/// ResetBeamMap. m_BeamFactoryVolumes is indexed by flat assignment index, and
		/// m_BeamUserVolumeOffsets by the index FlatIndexToUserIndex returns.
		/// </summary>
		public int[]
			m_BeamMap = new int[MAX_BEAMS],
			m_BeamFactoryVolumes = new int[MAX_BEAMS],
			m_BeamUserVolumeOffsets = new int[MAX_BEAMS];

		/// <summary>
		/// Set to null by OnVideoClosed. SetupVideo creates a new window when it finds null.
		/// </summary>
		private VideoWindow m_VideoWindow = new VideoWindow();
		public int m_nVideoTop = 0, m_nVideoLeft = 0, m_nVideoWidth = 0, m_nVideoHeight = 0;
		/// <summary>
		/// Call counters for JukeboxTagStarted and JukeboxTagEnded. TimerEventHandler resets them
		/// to 0, or presets them high, when a jukebox song ends.
		/// </summary>
		private int m_JukeboxTagStartCount = 0, m_JukeboxTagStopCount = 0;

		public static uint
			s_Latency = 10,
			s_Period = 3;
		/// <summary>
		/// Whole-window background images, one of which OnPaint picks based on the song.
		/// s_ActiveBitmap is also the source for CreateErrorBitmaps.
		/// </summary>
		public static Image
			s_DisabledBitmap = Properties.Resources.jalvaro_UI_2013_disabled,
			s_ReadyBitmap = Properties.Resources.jalvaro_UI_2013_ready,
			s_SelectedBitmap = Properties.Resources.jalvaro_UI_2013_highlight,
			s_ActiveBitmap = Properties.Resources.jalvaro_UI_2013_active,
			s_FreestyleImpBitmap = Properties.Resources.jalvaro_UI_2013_freestyle_import,
			s_FreestyleOnlyBitmap = Properties.Resources.jalvaro_UI_2013_freestyle_only,
			s_NotesOnlyBitmap = Properties.Resources.jalvaro_UI_2013_notes_only,
			s_StopHighlightBitmap = Properties.Resources.jalvaro_UI_2013_stop_highlight,
			s_FreestyleRemBitmap = Properties.Resources.jalvaro_UI_2013_freestyle_remove,
			s_FreestyleRemHLBitmap = Properties.Resources.jalvaro_UI_2013_freestyle_remove_highlight,
			s_ReadyBitmap10X = Properties.Resources.jalvaro_UI_2013_disabled_10x,
			s_ActiveBitmap10X = Properties.Resources.jalvaro_UI_2013_active_10x;
		/// <summary>
		/// Built by CreateErrorBitmaps in the constructor and null until then.
		/// </summary>
		public static Bitmap s_FloodedBitmap = null, s_BlackBitmap = null;

		/// <summary>
		/// Bit flags naming the source of a beam event, passed to ChangeBeam, BeamOn and BeamOff.
		/// BLOCK_ALL combines all four to 15.
		/// </summary>
		public static uint
			BLOCK_MOUSE = 1,
			BLOCK_KEY = 2,
			BLOCK_MIDI = 4,
			BLOCK_LASER = 8,
			BLOCK_ALL = BLOCK_MOUSE | BLOCK_KEY | BLOCK_MIDI | BLOCK_LASER;

		/// <summary>
		/// List box that WndProc forwards mouse wheel steps to. Nothing is forwarded while it is
		/// null.
		/// </summary>
		public static HBListBox s_SongListBox = null;
		/// <summary>
		/// Interval of m_Timer in milliseconds. The timer does not repeat by itself, so this is the
		/// gap between the end of one tick and the start of the next.
		/// </summary>
		public static int TIMER_INTERVAL = 50;
		public static bool
			s_bIsWin7 = false,
			s_bIsVista = false,
			s_bIsXP = false;
		public static String s_strAppName = "Beamz®";

		/// <summary>
		/// Shared fonts. ResizeControls replaces HBFontUnit through HBFontBeamButtonNames with
		/// copies scaled to the window size.
		/// </summary>
		public static Font
			HBFontUnit = new Font("Arial", 28f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontTitle = new Font("Arial", 24f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontPositions = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontLaserNames = new Font("Arial", 18f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontLaserDescriptions = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontBeamButtonNames = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontMedium = new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontSmall = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0))),
			HBFontSmallThin = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

		/// <summary>
		/// Static initializers run in the order they appear, so the aliases (TextGreenColor,
		/// FloaterColor, StudioTextEnabledColor) must stay below the colours they copy. Otherwise
		/// they would read an empty Color.
		/// </summary>
		public static Color
			TextCustomColor = Color.FromArgb(255, 255, 16, 16),
			TextCustomSelectedColor = Color.FromArgb(255, 128, 0, 0),
			TextDarkColor = Color.FromArgb(255, 5, 128, 238),
			TextEnabledColor = Color.FromArgb(255, 240, 240, 240),
			TextSelectedColor = Color.FromArgb(255, 255, 255, 255),
			TextGrayColor = Color.FromArgb(255, 170, 170, 170),
			YellowColor = Color.FromArgb(255, 255, 246, 110),
			YellowSelectedColor = Color.FromArgb(255, 255, 255, 180),
			PurpleColor = Color.FromArgb(255, 123, 24, 117),
			PurpleSelectedColor = Color.FromArgb(255, 143, 30, 137),
			PlaylistColor = Color.FromArgb(255, 70, 208, 250),
			TextGreenColor = YellowColor,
			TextGreenSelectedColor = YellowSelectedColor,
			TextDisabledColor = Color.Gray,
			PaletteColor = Color.FromArgb(255, 231, 244, 218),
			GrabButtonColor = Color.FromArgb(255, 251, 187, 2),
			FloaterColor = GrabButtonColor,
			TargetColor = Color.FromArgb(255, 155, 238, 46),
			BrightGreenColor = Color.FromArgb(255, 160, 245, 53),
			DialogBackgroundColor = Color.FromArgb(255, 61, 61, 61),
			StudioTextEnabledColor = DialogBackgroundColor;

		/// <summary>
		/// Default video window size. ReadVideoRegistrySettings places a window of this size in the
		/// bottom-right corner of the working area.
		/// </summary>
		public static int
			DEFAULT_VIDEO_WIDTH = 150,
			DEFAULT_VIDEO_HEIGHT = 100;
		/// <summary>
		/// OpenSongForPlaying stores FlameOn here before it tears down the old song. OnSongOpened
		/// then uses it to decide whether to reactivate beams and whether jukebox mode starts
		/// recording.
		/// </summary>
		public static bool s_bFlameWasOn = false;

		/// <summary>
		/// Control rectangles in design-bitmap coordinates, scaled by ResizeControls through each
		/// control's ReferenceFrame.
		/// </summary>
		private Rectangle
			R_MAIN_CLIENT = new Rectangle(0, 0, BITMAP_WIDTH, BITMAP_HEIGHT),
			R_LABEL_PROGNAME = new Rectangle(384, 46, 470, 35),
			R_LABEL_SECTION = new Rectangle(794, 92, 60, 20),
			R_LABEL_SONGPOS = new Rectangle(530, 90, 170, 20),
			R_LABEL_SONGTIME = new Rectangle(715, 90, 75, 20),
			R_LABEL_PLAYLIST = new Rectangle(444, 92, 350, 20),
			R_BUTTON_VOLDN = new Rectangle(328, 541, 43, 29),
			R_BUTTON_VOLUP = new Rectangle(371, 541, 43, 29),
			R_BUTTON_PREV = new Rectangle(818, 541, 43, 29),
			R_BUTTON_NEXT = new Rectangle(861, 541, 43, 29);

		/// <summary>
		/// All three unit-button rectangles are the same, so any of them puts the unit button in
		/// the same place.
		/// </summary>
		public Rectangle
			R_LASER_1 = new Rectangle(173, 172, 415, 118),
			R_LASER_2 = new Rectangle(647, 172, 414, 118),
			R_LASER_3 = new Rectangle(209, 307, 379, 118),
			R_LASER_4 = new Rectangle(647, 307, 378, 118),
			R_RECORD_LABEL = new Rectangle(492, 560, 64, 17),
			R_BUTTON_UNIT1 = new Rectangle(598, 230, 40, 45),
			R_BUTTON_UNIT2 = new Rectangle(598, 230, 40, 45),
			R_BUTTON_UNIT3 = new Rectangle(598, 230, 40, 45),
			R_BUTTON_RECORD = CalcRoundButtonRect(522, 530),
			R_BUTTON_SWAP = CalcRoundButtonRect(618, 530),
			R_BUTTON_RHYTHM = CalcRoundButtonRect(715, 530);

		/// <summary>
		/// Instance field initializers may call CalcRoundButtonRect only because it is static and
		/// needs no instance state.
		/// </summary>
		private Rectangle
			R_MENU_CUSTOM = CalcRoundButtonRect(360, 641),
			R_MENU_PLAYLIST = CalcRoundButtonRect(464, 641),
			R_MENU_RECORDINGS = CalcRoundButtonRect(566, 641),
			R_MENU_VOCALS = CalcRoundButtonRect(669, 641),
			R_MENU_HELP = CalcRoundButtonRect(771, 641),
			R_MENU_TOOLS = CalcRoundButtonRect(874, 641),
			R_BUTTON_FREESTYLE = CalcRoundButtonRect(240, 581),
			R_BUTTON_SONGNOTES = CalcRoundButtonRect(993, 581),
			R_BUTTON_GETFREE = new Rectangle(40, 666, 160, 30),
			R_BUTTON_GETMORE = new Rectangle(1040, 666, 160, 30);

		/// <summary>
		/// Returns a 62x62 square centred on the given point. For example, (522, 530) gives X 491,
		/// Y 499, reaching to 553, 561.
		/// </summary>
		internal static Rectangle CalcRoundButtonRect(int nXCenter, int nYCenter) {
			Rectangle ret = new Rectangle() {
				X = nXCenter - 31,
				Y = nYCenter - 31,
				Width = 62,
				Height = 62
			};
			return ret;
		}

		/// <summary>
		/// Visual states shared by the custom buttons. BS_DISABLED also stands for "no action" in
		/// the click handlers that check it.
		/// </summary>
		public enum ButtonStates
		{
			BS_DISABLED,
			BS_READY,
			BS_SELECTED,
			BS_ACTIVE,
			BS_UNKNOWN
		}

		/// <summary>
		/// Created here and added to Controls in the constructor, after their reference frames and
		/// handlers are set.
		/// </summary>
		private UnitButton buttonUnit1 = new UnitButton();
		private FourStateButton
			buttonRecord = new FourStateButton(),
			buttonRhythm = new FourStateButton(),
			buttonSwap = new FourStateButton(),
			buttonRecordings = new FourStateButton(),
			buttonVocals = new FourStateButton(),
			buttonVolumeDown = new FourStateButton(),
			buttonVolumeUp = new FourStateButton();
		private HBPictureBox recordButtonLabel = new HBPictureBox();

		/// <summary>
		/// Position of the active song in m_ActivePlaylist, or -1 when it was not picked from a
		/// playlist. While it is -1 the Next and Previous buttons stay disabled.
		/// </summary>
		int m_nPlaylistIndex = -1;
		public Song m_ActiveSong = null;
		public Playlist
			m_ActivePlaylist = null,
			m_AllSongzPlaylist = new Playlist();
		public SongLibrary
			m_SongLibrary = null,
			m_PresetLibrary = null;
		public PlaylistLibrary m_PlaylistLibrary = null;
		/// <summary>
		/// m_Timer runs on a thread-pool thread without auto-reset. Its handler marshals onto the
		/// UI thread and must call Start again to keep polling.
		/// </summary>
		private System.Timers.Timer
			m_Timer = new System.Timers.Timer(),
			m_PlaybackTimer = new System.Timers.Timer();
		/// <summary>
		/// WinForms timers whose Tick runs on the UI thread: auto-stop recording after 6 s, the LED
		/// wait indicator after 1 s, and saving unit window state every 1 s.
		/// </summary>
		private System.Windows.Forms.Timer
			m_StopRecordingTimer = new System.Windows.Forms.Timer(),
			m_LEDDelayTimer = new System.Windows.Forms.Timer(),
			m_XtraUnitTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Folder the last auto-save went to. AutoSaveRecording copies s_strAutoSaveFolder into it
		/// before each save.
		/// </summary>
		public static String s_strSaveFolder = String.Empty;
		/// <summary>
		/// Master volume the user last set with the volume buttons. OnSongOpened applies it to each
		/// newly opened song.
		/// </summary>
		public int m_nUserMasterVolume = DEFAULT_MAIN_VOLUME;

		/// <summary>
		/// Client size divided by design size, recalculated by ResizeControls and published through
		/// StretchX and StretchY.
		/// </summary>
		private float
			m_fStretchX = 1.0f,
			m_fStretchY = 1.0f;
		/// <summary>
		/// The getter returns true in all cases, so every test of FlameOn in this class passes.
		/// </summary>
		public bool FlameOn
		{
			get
			{
				return true;
			}
		}
		public float StretchX
		{
			get
			{
				return m_fStretchX;
			}
		}
		public float StretchY
		{
			get
			{
				return m_fStretchY;
			}
		}
		public Font FontUnit
		{
			get
			{
				return HBFontUnit;
			}
		}
		public Font FontLaserNames
		{
			get
			{
				return HBFontLaserNames;
			}
		}
		public Font FontLaserDescriptions
		{
			get
			{
				return HBFontLaserDescriptions;
			}
		}
		public Font FontBeamButtonNames
		{
			get
			{
				return HBFontBeamButtonNames;
			}
		}
		public int CropX
		{
			get
			{
				return CROP_X;
			}
		}
		public int CropY
		{
			get
			{
				return CROP_Y;
			}
		}

        /// <summary>
        /// Two overloads of SystemParametersInfo that differ only in how the value is passed by
        /// reference: as an int for timeouts and as a bool for the active and running flags.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(
		    int uAction,
		    int uParam,
		    ref int lpvParam,
            int flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(
		    int uAction,
		    int uParam,
		    ref bool lpvParam,
		    int flags);

        /// <summary>
        /// GetSystemWow64Directory writes nothing and returns zero on a system without a WOW64
        /// directory, so any non-zero count is taken as a 64-bit system.
        /// </summary>
        public static bool Is64Bit() {
            StringBuilder sb = new StringBuilder();
            sb.Capacity = 260;
            uint nCount = GetSystemWow64Directory(sb, 260);
            if (nCount > 0) {
                return true;
            }

            return false;
        }

	    /// <summary>
	    /// Win32 message and parameter codes: the SPI_ values for the screen saver calls, and the
	    /// messages and device-change code that WndProc handles.
	    /// </summary>
	    private const int
			SPI_GETSCREENSAVERACTIVE = 16,
	        SPI_SETSCREENSAVERACTIVE = 17,
	        SPI_GETSCREENSAVERTIMEOUT = 14,
	        SPI_SETSCREENSAVERTIMEOUT = 15,
            SPI_GETSCREENSAVERRUNNING = 114,
	        SPIF_SENDWININICHANGE = 2,
	        WM_DEVICECHANGE = 0x0219,
	        WM_MOUSEWHEEL = 0x020A,
	        DBT_DEVNODES_CHANGED = 0x0007;

        /// <summary>
        /// Returns false when the call cannot be made. A TypeLoadException from the import is
        /// swallowed and leaves the default result.
        /// </summary>
        public static bool GetScreenSaverActive() 
		{
			bool bResult = false;
            try { SystemParametersInfo(SPI_GETSCREENSAVERACTIVE, 0, ref bResult, 0); } catch (TypeLoadException) { }
			return bResult;
		}
		public static bool GetScreenSaverRunning() 
		{
			bool bResult = false;
            try { SystemParametersInfo(SPI_GETSCREENSAVERRUNNING, 0, ref bResult, 0); } catch (TypeLoadException) { }
			return bResult;
		}
        public static int GetScreenSaverTimeout() 
		{
			int nResult = 0;
            try { SystemParametersInfo(SPI_GETSCREENSAVERTIMEOUT, 0, ref nResult, 0); } catch (TypeLoadException) { }
			return(nResult);
		}
        /// <summary>
        /// The SPIF_SENDWININICHANGE flag broadcasts the change to other windows, and failures are
        /// swallowed as in the getters.
        /// </summary>
        public static void SetScreenSaverActive(int Active) 
		{
			int nResult = 0;
			try { SystemParametersInfo(SPI_SETSCREENSAVERACTIVE, Active, ref nResult, SPIF_SENDWININICHANGE); } catch (TypeLoadException) { }
		}
        /// <summary>
        /// TimerEventHandler calls this with the current timeout when hardware controls are touched
        /// and the screen saver was enabled at load.
        /// </summary>
        public static void SetScreenSaverTimeout(int nTimeout) 
		{
			int nResult = 0;
			try { SystemParametersInfo(SPI_SETSCREENSAVERTIMEOUT, nTimeout, ref nResult, SPIF_SENDWININICHANGE); } catch (TypeLoadException) { }
		}

        /// <summary>
        /// Turns a physical index into a logical one, taking unit swapping into account. A positive
        /// swap adds one unit to the index, wrapping past TOTAL_BEAMS, looks it up in the map, and
        /// subtracts one unit back. For example, with 8 per unit and 16 total, n = 3 uses map[11];
        /// if that is 12 the result is 4. A negative swap does the same with two units.
        /// </summary>
        public int Physical2Logical(int[] map, int n, int nSwap)
        {
			if (nSwap > 0)
			{
                int n2 = n + BEAMS_PER_UNIT;
                if (n2 >= TOTAL_BEAMS)
                {
                    n2 -= TOTAL_BEAMS;
                }
                int mapped = map[n2];
                int n3 = mapped - BEAMS_PER_UNIT;
                if (n3 < 0)
                {
                    n3 += TOTAL_BEAMS;
                }
                return n3;
			}
			else if (nSwap < 0)
			{
                int n2 = n + BEAMS_PER_UNIT * 2;
                if (n2 >= TOTAL_BEAMS)
                {
                    n2 -= TOTAL_BEAMS;
                }
                int mapped = map[n2];
                int n3 = mapped - BEAMS_PER_UNIT * 2;
                if (n3 < 0)
                {
                    n3 += TOTAL_BEAMS;
                }
                return n3;
			}

			return(map[n]);
        }

		/// <summary>
		/// Fills the map with the identity, so each physical beam plays its own logical beam.
		/// </summary>
		public static void ResetBeamMap(int[] map)
		{
			int nCount = map.Length;
			for (int i=0;i<nCount;i++) map[i] = i;
		}
		/// <summary>
		/// Zeroes the array. The loop body is empty because the increment clause does the write.
		/// </summary>
		public static void ResetVolumes(int[] volumes)
		{
			int nCount = volumes.Length;
			for (int i=0;i<nCount;volumes[i++] = 0)	;
		}

		/// <summary>
		/// Makes two copies of s_ActiveBitmap. In both, every pixel whose green is greater than red
		/// plus blue is recoloured: white in the flooded image and black in the error image. For
		/// example, (10, 200, 30) is recoloured because 200 &gt; 40, while (100, 120, 50) is kept
		/// because 120 &lt; 150.
		/// </summary>
		private void CreateErrorBitmaps()
		{
			s_FloodedBitmap = new Bitmap( s_ActiveBitmap );
			s_BlackBitmap = new Bitmap( s_ActiveBitmap );
			int w = s_FloodedBitmap.Width, h = s_FloodedBitmap.Height;
			for (int x=0;x<w;x++)
			{
				for (int y=0;y<h;y++)
				{
					Color c = s_FloodedBitmap.GetPixel( x, y );
					if (c.G > c.R+c.B)
					{
						s_FloodedBitmap.SetPixel( x, y, Color.FromArgb( 255, 255, 255, 255 ) );
						s_BlackBitmap.SetPixel( x, y, Color.FromArgb( 255, 0, 0, 0 ) );
					}
				}
			}
		}

		/// <summary>
		/// Order matters here: s_Global must exist before the beam counts are read, and
		/// ReadRegistrySettings must run before its flags are pushed to s_Global.
		/// </summary>
		public HBMainWin()
		{
            InitializeComponent();

            // If a subkey with the other name exists under Software, it is renamed to BEAMZ_SUBKEY
            // so every later read and write finds it there. Any exception, such as a null from
            // OpenSubKey, is swallowed.
            try
            {
                if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Beamz") != null)
                {
                    RegistryUtility.RenameSubKey(Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software"), "Beamz", BEAMZ_SUBKEY);
                }
            }
            catch
            {
            }

            BackColor = DialogBackgroundColor;

			// Later steps read from this object, so it must be created before anything uses
			// s_Global.
			s_Global = new MGlobal();
			s_bIsWin7 = s_Global.IsWin7();
			s_bIsVista = s_Global.IsVista();
			s_bIsXP = s_Global.IsXP();
            BEAM_UNITS = s_Global.BeamUnits();
  			BEAMS_PER_UNIT = s_Global.BeamsPerUnit();
			// Eight-beam units show six beams on screen and other layouts four. TimerEventHandler
			// reads flood and error bits only for indices below BEAMS_VISIBLE.
			if (BEAMS_PER_UNIT == EIGHTBEAM_C6)
			{
				BEAMS_VISIBLE = 6;
			}
			else
				BEAMS_VISIBLE = 4;
			// For example, 2 units of 8 give TOTAL_BEAMS 16 and TOTAL_BEAM_ASSIGNMENTS 17, and 3
			// units of 6 give 18 and 19.
			TOTAL_BEAMS = BEAM_UNITS * BEAMS_PER_UNIT;
			BEAM_AUTOPLAY = BEAMS_PER_UNIT;
			TOTAL_BEAM_ASSIGNMENTS = TOTAL_BEAMS + 1;
			BEAM_MUTE_TOGGLE = (uint)BEAMS_PER_UNIT;

			Text = "Beamz® Player";

		    // The error bitmaps are built from s_ActiveBitmap once, before any beam can be drawn
		    // flooded or black.
		    CreateErrorBitmaps();
			ResetBeamMap(m_BeamMap);
			ResetVolumes(m_BeamFactoryVolumes);
			ResetVolumes(m_BeamUserVolumeOffsets);

			buttonRecord.RecordButton = true;
			buttonVolumeUp.VolumeButton = true;
            buttonVolumeDown.VolumeButton = true;

			buttonRecord.Text = "Record";
			buttonRhythm.Text = "Rhythm";
			buttonSwap.Text = "Swap";
			buttonRecordings.Text = "Saved Recordings";
			buttonVocals.Text = "Vocals";
			buttonVolumeDown.Text = "Volume Down";
			buttonVolumeUp.Text = "Volume Up";

			buttonPlaylistNext.Text = "Next Song";
			buttonPlaylistPrev.Text = "Previous Song";

			panel1.Text = "Open Unit Windows";
			panel2.Text = "Open Unit Windows";
			panel3.Text = "Open Unit Windows";
			panel4.Text = "Open Unit Windows";

			panel1.TabIndex = 1;
			panel2.TabIndex = 2;
			panel3.TabIndex = 3;
			panel4.TabIndex = 4;
			labelProgram.TabIndex = 5;
			labelSongPos.TabIndex = 6;
			labelSongTime.TabIndex = 7;
			labelSectionTime.TabIndex = 8;
			
			// Creates one hidden, unassigned, grey beam per beam of a unit and adds it to both
			// Controls and m_LaserBeams.
			for (int i=0;i<BEAMS_PER_UNIT;i++)
			{
				LaserBeam l = new LaserBeam();
				l.Assigned = false;
				l.FlatStyle = FlatStyle.Flat;
				l.State = LaserBeam.states.LS_GRAY;
				l.Visible = false;
				this.Controls.Add( l );
				m_LaserBeams.Add( l );
			}

			// tabIndex stays 0, so ndx equals j: every beam here belongs to unit 0, with tab index
			// 10 + j.
			int tabIndex = 0;
			for (int j=0; j<BEAMS_PER_UNIT; j++)
			{
				int ndx = j + tabIndex*BEAMS_PER_UNIT;
				m_LaserBeams[ndx].Unit = tabIndex;
				m_LaserBeams[ndx].Beam = j;
				m_LaserBeams[ndx].TabIndex = 10 + ndx;
			}

			buttonVolumeDown.TabIndex = 20;
			buttonVolumeUp.TabIndex = 21;
			buttonRecord.TabIndex = 22;
			buttonSwap.TabIndex = 23;
			buttonRhythm.TabIndex = 24;
			buttonPlaylistPrev.TabIndex = 25;
			buttonPlaylistNext.TabIndex = 26;

			buttonCustomLayout.TabIndex = 30;
			buttonSongs.TabIndex = 31;
			buttonRecordings.TabIndex = 32;
			buttonVocals.TabIndex = 33;
			buttonHelp.TabIndex = 34;
			buttonTools.TabIndex = 35;

			// Loads options, window geometry and beam keystrokes. The Disable calls below must
			// follow it so they push the loaded values, not the defaults.
			ReadRegistrySettings();

			s_Global.DisablePlaylist( s_bDisablePlaylistControl );
			s_Global.DisableRhythm( s_bDisableRhythmControl );
			s_Global.DisableRecord( s_bDisableRecordControl );
			s_Global.DisableSwap( s_bDisableSwapControl );
			s_Global.DisableVolume( s_bDisableVolumeControl );
			s_Global.DisableVocalMute( s_bDisableVocalMuteControl );

			// Each ReferenceFrame set here is the rectangle ResizeControls later scales to place
			// the control.
			buttonPlaylistNext.ReferenceFrame = R_BUTTON_NEXT;
			buttonPlaylistPrev.ReferenceFrame = R_BUTTON_PREV;

            buttonRecord.Click += new EventHandler(buttonRecord_Click);
            buttonSwap.Click += new EventHandler(buttonSwap_Click);
            buttonRhythm.Click += new EventHandler(buttonRhythm_Click);
            buttonRecordings.Click += new EventHandler(buttonRecordings_Click);
            buttonVocals.Click += new EventHandler(buttonVocals_Click);
            buttonVolumeUp.Click += new EventHandler(buttonVolumeUp_Click);
            buttonVolumeDown.Click += new EventHandler(buttonVolumeDown_Click);

            buttonVolumeUp.MouseUp += new MouseEventHandler(buttonVolumeUp_MouseUp);
            buttonVolumeUp.MouseDown += new MouseEventHandler(buttonVolumeUp_MouseDown);
            buttonVolumeDown.MouseUp += new MouseEventHandler(buttonVolumeDown_MouseUp);
            buttonVolumeDown.MouseDown += new MouseEventHandler(buttonVolumeDown_MouseDown);

			buttonSwap.ReferenceFrame = R_BUTTON_SWAP;
			buttonRhythm.ReferenceFrame = R_BUTTON_RHYTHM;

			buttonRecordings.ReferenceFrame = R_MENU_RECORDINGS;
			buttonVocals.ReferenceFrame = R_MENU_VOCALS;
			buttonVolumeUp.ReferenceFrame = R_BUTTON_VOLUP;
			buttonVolumeDown.ReferenceFrame = R_BUTTON_VOLDN;

			buttonVolumeDown.State = ButtonStates.BS_READY;
			buttonVolumeUp.State = ButtonStates.BS_READY;
			buttonRecordings.State = ButtonStates.BS_READY;

			labelSongPos.Visible = false;
			labelSongTime.Visible = false;

			recordButtonLabel.ReferenceFrame = R_RECORD_LABEL;
			recordButtonLabel.Visible = false;
			this.Controls.Add( recordButtonLabel ); 

			buttonRecord.ReferenceFrame = R_BUTTON_RECORD;

			labelProgram.ReferenceFrame = R_LABEL_PROGNAME;
			labelSongPos.ReferenceFrame = R_LABEL_SONGPOS;
			labelSectionTime.ReferenceFrame = R_LABEL_SECTION;
			labelSongTime.ReferenceFrame = R_LABEL_SONGTIME;
			labelPlaylist.ReferenceFrame = R_LABEL_PLAYLIST;
			buttonUnit1.ReferenceFrame = R_BUTTON_UNIT1;
			buttonSongs.ReferenceFrame = R_MENU_PLAYLIST;
			buttonCustomLayout.ReferenceFrame = R_MENU_CUSTOM;
			buttonTools.ReferenceFrame = R_MENU_TOOLS;
			buttonHelp.ReferenceFrame = R_MENU_HELP;
			buttonFreestyleDrop.ReferenceFrame = R_BUTTON_FREESTYLE;
			buttonComposerNotes.ReferenceFrame = R_BUTTON_SONGNOTES;
			buttonGetMoreSongs.ReferenceFrame = R_BUTTON_GETMORE;
			buttonGetFreeSongs.ReferenceFrame = R_BUTTON_GETFREE;

			buttonSongs.Text = "Playlists";
			buttonTools.Text = "Settings";
			buttonHelp.Text = "Help";
			buttonCustomLayout.Text = "Custom Layout";
			buttonSongs.FontReferenceControl = buttonCustomLayout;
			buttonTools.FontReferenceControl = buttonCustomLayout;
			buttonHelp.FontReferenceControl = buttonCustomLayout;
			buttonFreestyleDrop.FontReferenceControl = buttonCustomLayout;
			buttonComposerNotes.FontReferenceControl = buttonCustomLayout;

			this.Controls.Add(buttonRecord);
			this.Controls.Add(buttonSwap);
			this.Controls.Add(buttonRhythm);
			this.Controls.Add(buttonRecordings);
			this.Controls.Add(buttonVolumeDown);
			this.Controls.Add(buttonVolumeUp);
			this.Controls.Add(buttonVocals);
			this.Controls.Add(buttonUnit1);

            this.FormClosing += new FormClosingEventHandler(HBMainWin_FormClosing);
            this.Shown += new EventHandler(HBMainWin_Shown);
            this.Resize += new EventHandler(HBMainWin_Resize);
            this.ResizeEnd += new EventHandler(HBMainWin_ResizeEnd);
            this.SizeChanged += new EventHandler(HBMainWin_SizeChanged);

            buttonUnit1.Click += new EventHandler(buttonUnit_Click);
            contextMenuTools.Opening += new System.ComponentModel.CancelEventHandler(contextMenuTools_Opening);

            buttonPlaylistNext.Click += new EventHandler(buttonPlaylistNext_Click);
            buttonPlaylistPrev.Click += new EventHandler(buttonPlaylistPrev_Click);

			// The tutorial entry is removed from the Help menu, so its handler is not reachable
			// from this menu.
			contextMenuHelp.Items.Remove(tutorialToolStripMenuItem);

			// Register is disabled in trial mode. The MIDI item is removed, and RemoveAt then
			// drops what has become the last item, the separator before it, so the menu ends at
			// Options. Exceptions are swallowed.
			try
			{
                registerBeamzToolStripMenuItem.Enabled =
                    !Program.s_bTrialMode;
                contextMenuTools.Items.Remove(mapMIDIInputToBeamzToolStripMenuItem);
                contextMenuTools.Items.RemoveAt(contextMenuTools.Items.Count - 1);
			}
			catch
			{
			}

            labelProgram.ForeColor = TextEnabledColor;
            labelSectionTime.ForeColor = TextEnabledColor;
            labelSongPos.ForeColor = TextEnabledColor;
            labelSongTime.ForeColor = TextEnabledColor;
            labelPlaylist.ForeColor = TextEnabledColor;

            contextMenuHelp.Font = HBFontMedium;
            contextMenuHelp.Renderer = new HBToolStripRenderer();
            contextMenuTools.Font = HBFontMedium;
            contextMenuTools.Renderer = new HBToolStripRenderer();

            // The four corner panels share one handler. Their Tag sign, set here and by
            // CheckPanelStatus, tells extraPanel_Click whether to open or close the unit windows.
            panel1.Click += new EventHandler(extraPanel_Click);
            panel2.Click += new EventHandler(extraPanel_Click);
            panel3.Click += new EventHandler(extraPanel_Click);
            panel4.Click += new EventHandler(extraPanel_Click);
 
			panel1.Tag = 1;
			panel2.Tag = 2;
			panel3.Tag = 3;
			panel4.Tag = 4;

			buttonGetMoreSongs.Visible = false;
			buttonGetFreeSongs.Visible = false;
			ClearLabels( true );

			// Published only after every control and setting exists, so code that reaches the
			// window through s_MainWin sees it fully built.
			s_MainWin = this;

			// The 1-second timer saves unit window state once CheckOpenXtraUnits starts it. The
			// 6-second timer is the delay before recording stops automatically after the rhythm
			// beam goes idle.
			m_XtraUnitTimer.Interval = 1000;
			m_XtraUnitTimer.Tick += new EventHandler( m_XtraUnitTimer_Tick );
            m_StopRecordingTimer.Tick += new EventHandler(m_StopRecordingTimer_Tick);
            m_StopRecordingTimer.Interval = 6000;
		}

        /// <summary>
        /// Ends the pressed look started in MouseDown, and only if MouseDown actually set it.
        /// </summary>
        private void buttonVolumeUp_MouseUp(object sender, MouseEventArgs e)
        {
            if (buttonVolumeUp.State == ButtonStates.BS_ACTIVE)
            {
                buttonVolumeUp.State = ButtonStates.BS_READY;
            }
        }

        /// <summary>
        /// Shows the pressed state only when the master volume is below 0, the ceiling the click
        /// handler clamps to, so nothing lights up when the volume cannot rise.
        /// </summary>
        private void buttonVolumeUp_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                if (m_ActiveSong.Program.GetMasterVolume() < 0)
                {
                    buttonVolumeUp.State = ButtonStates.BS_ACTIVE;
                }
            }
        }

        private void buttonVolumeDown_MouseUp(object sender, MouseEventArgs e)
        {
            if (buttonVolumeDown.State == ButtonStates.BS_ACTIVE)
            {
                buttonVolumeDown.State = ButtonStates.BS_READY;
            }
        }

        /// <summary>
        /// Shows the pressed state only when the volume is above -3600, the floor the click handler
        /// clamps to.
        /// </summary>
        private void buttonVolumeDown_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                if (m_ActiveSong.Program.GetMasterVolume() > -3600)
                {
                    buttonVolumeDown.State = ButtonStates.BS_ACTIVE;
                }
            }
        }

        /// <summary>
        /// Raises the program's current master volume by 100, capped at 0, and stores it as
        /// m_nUserMasterVolume. For example, -50 becomes 50, which is capped to 0. Nothing is set
        /// when the volume is already at 0 or above.
        /// </summary>
        private void buttonVolumeUp_Click(object sender, EventArgs e)
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_nUserMasterVolume = m_ActiveSong.Program.GetMasterVolume();
                if (m_nUserMasterVolume < 0)
                {
                    m_nUserMasterVolume += 100;
                    if (m_nUserMasterVolume > 0)
                    {
                        m_nUserMasterVolume = 0;
                    }
                    m_ActiveSong.Program.SetMasterVolume(m_nUserMasterVolume);
                }
            }
        }

        /// <summary>
        /// Lowers the volume by 100 with a floor of -3600. For example, -3550 becomes -3650, which
        /// is raised back to -3600. The result is kept so the next opened song gets it too.
        /// </summary>
        private void buttonVolumeDown_Click(object sender, EventArgs e)
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_nUserMasterVolume = m_ActiveSong.Program.GetMasterVolume();
                if (m_nUserMasterVolume > -3600)
                {
                    m_nUserMasterVolume -= 100;
                    if (m_nUserMasterVolume < -3600)
                    {
                        m_nUserMasterVolume = -3600;
                    }
                    m_ActiveSong.Program.SetMasterVolume(m_nUserMasterVolume);
                }
            }
        }

		/// <summary>
		/// Hands the song program's folder to the publish dialog. Nothing happens without a loaded
		/// song and program.
		/// </summary>
		private void publishSongToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.Program == null)
			{
				return;
			}

			PublishDlg pdlg = new PublishDlg();
			pdlg.SetSourcePath( m_ActiveSong.Program.GetDirName() );
			pdlg.ShowDialog();
		}

        /// <summary>
        /// Fired 6 s after CheckRecordStatus starts it, and also called directly with null
        /// arguments by OpenSongForPlaying. If the song is still recording, it stops, auto-saves
        /// and resets the record button. The timer is stopped first so it fires only once.
        /// </summary>
        private void m_StopRecordingTimer_Tick(object sender, System.EventArgs e)
        {
            m_StopRecordingTimer.Stop();
            
            if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.Program == null)
			{
				return;
			}

            if (m_ActiveSong.Program.GetRecordState() == HBMainWin.REC_RECORDING)
            {
                m_ActiveSong.Program.StopRecording();
                AutoSaveRecording();
                buttonRecord.State = ButtonStates.BS_READY;
                recordButtonLabel.Visible = false;
            }
        }

        /// <summary>
        /// Toggles the vocal mute only for songs that have a mute toggle. The LED shows the
        /// opposite of MuteOn, and TimerEventHandler updates the button look from MuteOn on its
        /// next tick.
        /// </summary>
        private void buttonVocals_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.Program == null)
			{
				return;
			}

			if (m_ActiveSong.HasMuteToggle)
			{
				m_ActiveSong.MuteOn = !m_ActiveSong.MuteOn;
				s_Global.SetMuteLED( !m_ActiveSong.MuteOn );

				// Simulate a mouse click on the mute beam to start it
				m_ActiveSong.Program.MuteBeamOn( (int)HBMainWin.BLOCK_MOUSE );
				m_ActiveSong.Program.MuteBeamOff( (int)HBMainWin.BLOCK_MOUSE );
			}
		}

        private void buttonGetFreeSongs_MouseLeave(object sender, EventArgs e)
        {
            buttonGetFreeSongs.ForeColor = TextDarkColor;
        }

        private void buttonGetMoreSongs_MouseLeave(object sender, EventArgs e)
        {
            buttonGetMoreSongs.ForeColor = TextDarkColor;
        }

        private void buttonGetFreeSongs_MouseEnter(object sender, EventArgs e)
        {
            buttonGetFreeSongs.ForeColor = TextEnabledColor;
        }

        private void buttonGetMoreSongs_MouseEnter(object sender, EventArgs e)
        {
            buttonGetMoreSongs.ForeColor = TextEnabledColor;
        }

		/// <summary>
		/// Paint handler that ControlColorScheme attaches. Over a disabled button it draws the text
		/// again, centred and in gray.
		/// </summary>
		public static void button_HBPaint(object sender, PaintEventArgs e)
		{
            Button b = sender as Button;
            if (b != null && !b.Enabled)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(b.Text, b.Font, Brushes.Gray, b.ClientRectangle, sf);
            }
		}

		/// <summary>
		/// Applies the dark or reversed scheme to a control and then to all its children
		/// recursively. Only the dark scheme attaches button_HBPaint, and only to Button controls.
		/// </summary>
		public static void ControlColorScheme(Control c, bool bReversed)
		{
            if (bReversed)
            {
                c.BackColor = TextEnabledColor;
                c.ForeColor = DialogBackgroundColor;
                c.Font = HBFontSmall;
            }
            else
            {
                c.BackColor = DialogBackgroundColor;
                c.ForeColor = TextEnabledColor;
                c.Font = HBFontSmall;

                if (c is Button)
                {
                    c.Paint += new PaintEventHandler(button_HBPaint);
                }
            }

			foreach (Control child in c.Controls)
			{
				ControlColorScheme(child, bReversed);
			}
		}

		/// <summary>
		/// Sets the form's own colours and font, then recurses into every child through
		/// ControlColorScheme.
		/// </summary>
		public static void ImposeColorScheme(Form frm, bool bReversed)
		{
            if (bReversed)
            {
                frm.BackColor = TextEnabledColor;
                frm.ForeColor = DialogBackgroundColor;
                frm.Font = HBFontSmall;
            }
            else
            {
                frm.BackColor = DialogBackgroundColor;
                frm.ForeColor = TextEnabledColor;
                frm.Font = HBFontSmall;
            }

			foreach (Control c in frm.Controls)
			{
				ControlColorScheme(c, bReversed);
			}
		}

        /// <summary>
        /// Runs every second once started. It writes 0 to the open flag of each unit window that is
        /// currently null, so CheckOpenXtraUnits will not reopen it at the next start. Registry
        /// errors are swallowed.
        /// </summary>
        private void m_XtraUnitTimer_Tick(object sender, EventArgs e)
        {
            try {
                RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
                int nTemp = 0;
                if (XtraUnit2 == null) {
                    HBData.SetValue("Unit2WinOpen", nTemp, RegistryValueKind.DWord);
                }
                if (XtraUnit3 == null) {
                    HBData.SetValue("Unit3WinOpen", nTemp, RegistryValueKind.DWord);
                }
            }
            catch {}
        }

        /// <summary>
        /// Reopens each unit window whose registry flag is non-zero, activating its beams only if
        /// the current song's program is active. A missing or non-integer value leaves the flag at
        /// 0. The panel labels are then updated and the 1-second timer started.
        /// </summary>
        private void CheckOpenXtraUnits()
        {
            try {
                RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
                int nTemp = 0;

                try {
                    nTemp = (int)HBData.GetValue("Unit2WinOpen", nTemp);
                }
                catch { }

                if (nTemp != 0)
                {
                    XtraUnit2 = new ExtraUnitWin(2);
                    XtraUnit2.Show( this );
                    XtraUnit2.ActivateBeams( ( m_ActiveSong != null && m_ActiveSong.Program != null && m_ActiveSong.Program.IsActive() ) ? true : false );
                }

                nTemp = 0;
                try {
                    nTemp = (int)HBData.GetValue("Unit3WinOpen", nTemp);
                }
                catch { }

                if (nTemp != 0)
                {
                    XtraUnit3 = new ExtraUnitWin(3);
                    XtraUnit3.Show( this );
                    XtraUnit3.ActivateBeams( ( m_ActiveSong != null && m_ActiveSong.Program != null && m_ActiveSong.Program.IsActive() ) ? true : false );
                }
            }
            catch {}
            CheckPanelStatus();
            m_XtraUnitTimer.Start();
        }

        /// <summary>
        /// Sets the sign of each corner panel's Tag. With no unit windows, all are positive (open).
        /// With both windows up and not minimized, all are negative (close). In any other case,
        /// panels 1 and 4 open and 2 and 3 close. Texts and redraws follow the sign.
        /// </summary>
        private void CheckPanelStatus()
        {
            if (XtraUnit2 == null && XtraUnit3 == null)
            {
                panel1.Tag = 1;
                panel2.Tag = 2;
                panel3.Tag = 3;
                panel4.Tag = 4;
            }
            else if (XtraUnit2 != null && XtraUnit3 != null 
                && XtraUnit2.WindowState != FormWindowState.Minimized
                && XtraUnit3.WindowState != FormWindowState.Minimized)
            {
                panel1.Tag = -1;
                panel2.Tag = -2;
                panel3.Tag = -3;
                panel4.Tag = -4;
            }
            else
            {
                panel1.Tag = 1;
                panel2.Tag = -2;
                panel3.Tag = -3;
                panel4.Tag = 4;
            }
            panel1.Text = (int)panel1.Tag > 0 ? "Open Unit Windows" : "Close Unit Windows";
            panel2.Text = (int)panel2.Tag > 0 ? "Open Unit Windows" : "Close Unit Windows";
            panel3.Text = (int)panel3.Tag > 0 ? "Open Unit Windows" : "Close Unit Windows";
            panel4.Text = (int)panel4.Tag > 0 ? "Open Unit Windows" : "Close Unit Windows";
            panel1.Refresh();
            panel2.Refresh();
            panel3.Refresh();
            panel4.Refresh();
        }

        /// <summary>
        /// Called when a unit window closes. The matching field is disposed and nulled so later
        /// null checks skip it, and the panels are updated.
        /// </summary>
        public void XtraUnitClosed(ExtraUnitWin win)
        {
            if (win == XtraUnit2)
            {
                XtraUnit2.Dispose();
                XtraUnit2 = null;
            }
            else if (win == XtraUnit3)
            {
                XtraUnit3.Dispose();
                XtraUnit3 = null;
            }
            CheckPanelStatus();
        }

        public void XtraUnitMinimized(ExtraUnitWin win)
        {
            CheckPanelStatus();
        }

        /// <summary>
        /// A positive Tag creates or restores both unit windows, and a negative Tag closes both.
        /// Senders that are not HBPanel are ignored.
        /// </summary>
        private void extraPanel_Click(object sender, EventArgs e)
        {
            HBPanel panel = sender as HBPanel;
            if (panel == null)
            {
                return;
            }

            if ((int)panel.Tag > 0)
            {
                if (XtraUnit2 == null)
                {
                    XtraUnit2 = new ExtraUnitWin(2);
                    XtraUnit2.Show(this);
                    XtraUnit2.ActivateBeams((m_ActiveSong != null && m_ActiveSong.Program != null && m_ActiveSong.Program.IsActive()) ? true : false);
                }
                else
                {
                    if (XtraUnit2.WindowState == FormWindowState.Minimized)
                    {
                        XtraUnit2.WindowState = FormWindowState.Normal;
                    }
                    if (!XtraUnit2.Visible)
                    {
                        XtraUnit2.Visible = true;
                    }
                }

                if (XtraUnit3 == null)
                {
                    XtraUnit3 = new ExtraUnitWin(3);
                    XtraUnit3.Show(this);
                    XtraUnit3.ActivateBeams((m_ActiveSong != null && m_ActiveSong.Program != null && m_ActiveSong.Program.IsActive()) ? true : false);
                }
                else
                {
                    if (XtraUnit3.WindowState == FormWindowState.Minimized)
                    {
                        XtraUnit3.WindowState = FormWindowState.Normal;
                    }
                    if (!XtraUnit3.Visible)
                    {
                        XtraUnit3.Visible = true;
                    }
                }
                CheckPanelStatus();
            }
            else
            {
                if (XtraUnit2 != null)
                {
                    XtraUnit2.Close();
                }
                if (XtraUnit3 != null)
                {
                    XtraUnit3.Close();
                }
            }
        }

        /// <summary>
        /// Draws a 1-pixel border and a horizontal bar 7 px inside the edges, plus a vertical bar
        /// when Tag is positive, so an open panel shows a plus and a close panel a minus.
        /// </summary>
        private void extraPanel_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (panel != null)
            {
                Rectangle rr = panel.ClientRectangle;
                rr.Width -= 1;
                rr.Height -= 1;
                e.Graphics.DrawRectangle(SystemPens.ActiveCaption, rr);

                Pen outPen = new Pen(new SolidBrush(TextEnabledColor), 3);
                Rectangle r = panel.ClientRectangle;
                r.Inflate(-7, -7);
                e.Graphics.DrawLine(outPen, r.X, r.Y + (r.Height >> 1), r.X + r.Width, r.Y + (r.Height >> 1));
                if ((int)panel.Tag > 0)
                {
                    e.Graphics.DrawLine(outPen, r.X + (r.Width >> 1), r.Y, r.X + (r.Width >> 1), r.Y + r.Height);
                }
            }
        }

        /// <summary>
        /// Compares dotted versions field by field as integers, with a non-numeric field counting
        /// as 0. Only the fields both have are compared, so "1.10.2" vs "1.9.9" gives 1 (10 &gt; 9)
        /// and "1.2" vs "1.2.1" gives 0.
        /// </summary>
        int CompareVersions(String strV1, String strV2)
        {
            String[] v1s, v2s;
            v1s = strV1.Split('.');
            v2s = strV2.Split('.');
            for (int i = 0; i < v1s.Length && i < v2s.Length; i++)
            {
                int v1n = 0;
                try
                {
                    v1n = Convert.ToInt32(v1s[i]);
                }
                catch
                {
                }
                int v2n = 0;
                try
                {
                    v2n = Convert.ToInt32(v2s[i]);
                }
                catch
                {
                }
                if (v1n > v2n)
                {
                    return 1;
                }
                else if (v1n < v2n)
                {
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Skips the check when a reminder stored within the last 7 days exists. Otherwise it
        /// downloads a two-field, space-separated text, compares its second field with the running
        /// assembly version, and shows the dialog when the remote version is newer. Choosing Retry
        /// stores the current time as the new reminder. All errors are swallowed.
        /// </summary>
        void CheckVersion()
        {
            RegistryKey HBData = null;
            try
            {
                HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(BEAMZ_SUBKEY);
                String strDate = (String)HBData.GetValue("RemindNewVersion");
                if (strDate != null)
                {
                    DateTime reminder = DateTime.Parse(strDate);
                    DateTime now = DateTime.Now;
                    TimeSpan diff = now.Subtract(reminder);
                    if (diff.Days <= 7)
                    {
                        return;
                    }
                }
            }
            catch
            {
            }

            try
            {
                var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.update-host.example/transfer/PlayerVersion.txt");
                System.Net.WebResponse resp = req.GetResponse();
                System.IO.Stream stream = resp.GetResponseStream();
                System.IO.StreamReader sr = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
                string content = sr.ReadToEnd();
                String[] data = content.Split(' ');
                if (data.Length != 2)
                {
                    return;
                }
                if (CompareVersions(data[1], Assembly.GetExecutingAssembly().GetName().Version.ToString()) > 0)
                {
                    NewVersionAvailable nva = new NewVersionAvailable();
                    if (nva.ShowDialog() == DialogResult.Retry)
                    {
                        HBData.SetValue("RemindNewVersion", DateTime.Now.ToString());
                    }
                }
                resp.Close();
                sr.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs before the form is shown: it records the screen saver setting, pushes the swap
        /// option, lays out the beams and buttons, and restores maximized or stored bounds.
        /// m_bLoaded is set last.
        /// </summary>
        private void HBMainWin_Load(object sender, System.EventArgs e)
        {
			if (s_beamzLaunchingWnd != null)
			{
				s_beamzLaunchingWnd.SetVisibleProgress();
			}

			m_bScreenSaverActive = GetScreenSaverActive();

			s_Global.SetUnitSwap(s_bUnitSwap);

			SetupBeamDisplay();
			UpdatePlaylistButtons();
			EnablePlaylistAccess( true );
			buttonSongs.State = ButtonStates.BS_READY;
			buttonTools.State = ButtonStates.BS_READY;
			buttonHelp.State = ButtonStates.BS_READY;
			buttonComposerNotes.Visible = false;
			buttonFreestyleDrop.Visible = false;

			if (m_nMaximized != 0)
			{
				WindowState = FormWindowState.Maximized;
			}
			else
			{
				SetWindowPosition();
			}
            m_bLoaded = true;
        }

		/// <summary>
		/// Libraries are built here, after the window is visible. The playlist library and master
		/// list are filled only when the song library was created. The main timer does not repeat
		/// on its own, and either LoadLastSong or CloseLaunchingWindow closes the startup window.
		/// </summary>
		private void HBMainWin_Shown(object sender, System.EventArgs e)
		{
			m_SongLibrary = new SongLibrary();
			m_PlaylistLibrary = new PlaylistLibrary();

			m_AllSongzPlaylist.Clear();
			m_AllSongzPlaylist.Name = "Master";

            if (m_SongLibrary.CreateSongLibrary(SongsFolder(), FILEEXT_SONG))
			{
				m_PlaylistLibrary.CreatePlaylistLibrary( this.PlaylistFolder(), FILEEXT_PLAYLIST, m_SongLibrary );
				m_AllSongzPlaylist.AddRange(m_SongLibrary.ToArray());
			}

			// AutoReset is false, so each elapsed event fires once, and TimerEventHandler restarts
			// the timer at its end. This keeps ticks from overlapping.
			m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerEvent);
			m_Timer.Interval = TIMER_INTERVAL;
			m_Timer.AutoReset = false;

			m_PlaybackTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnPlaybackTimerEvent);
			m_LEDDelayTimer.Tick += new EventHandler(m_LEDDelayTimer_Tick);
			m_LEDDelayTimer.Interval = 1000;

			ActivateBeams(false);
			m_Timer.Start();

            if (s_bLoadLastSong)
			{
				LoadLastSong();
			}
			else
			{
				CloseLaunchingWindow();
			}
            CheckOpenXtraUnits();
            DisplayActivePlaylist();
		}

		/// <summary>
		/// Closes and clears the startup window if it is still open, then runs the registration
		/// check unless in trial mode or just activated.
		/// </summary>
		private void CloseLaunchingWindow()
		{
			if (s_beamzLaunchingWnd != null)
			{
				s_beamzLaunchingWnd.Close();
				s_beamzLaunchingWnd = null;
			}
			if (!Program.s_bTrialMode && !Program.s_bJustActivated)
			{
				Registration.CheckRegistration(false);
			}
		}
        /// <summary>
        /// On a primary screen of 800x600 or smaller, the window is moved left by half the frame
        /// width so the client area starts at the screen edge: Width 1246 with a 1230 client gives
        /// x = -8. Otherwise the stored position is reset to 0 when it lies off-screen or within 20
        /// px of the right or bottom edge, and each size is held to at least 100.
        /// </summary>
        private void SetWindowPosition()
        {
			if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800
				&& System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
			{
				int nDoAdjust = (Width - ClientRectangle.Width) / 2;
				SetBounds(-nDoAdjust, 0, 0, 0, BoundsSpecified.Location);
			}
			else
			{
				if (m_nWinXPos < 0 || m_nWinXPos > (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 20))
				{
					m_nWinXPos = 0;
				}
				if (m_nWinYPos < 0 || m_nWinYPos > (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 20))
				{
					m_nWinYPos = 0;
				}
				if (m_nWinWidth < 100) 
					m_nWinWidth = 100;
				if (m_nWinHeight < 100) 
					m_nWinHeight = 100;
				SetBounds(m_nWinXPos, m_nWinYPos, m_nWinWidth, m_nWinHeight, BoundsSpecified.All);
			}
			ResizeControls();
		}

		/// <summary>
		/// Recomputes the stretch factors, rebuilds the scaled fonts, and places every
		/// IReferenceFrame control at its design rectangle times the stretch, rounded to the
		/// nearest pixel. For example, a 615x360 client gives 0.5, a 28-point unit font becomes 14,
		/// and X 173 becomes 87.
		/// </summary>
		private void ResizeControls()
		{
			m_fStretchX = (float)ClientSize.Width / BITMAP_WIDTH;
			m_fStretchY = (float)ClientSize.Height / BITMAP_HEIGHT;

            SuspendLayout();
            // A combined stretch below 0.2, for example while the client is nearly zero-sized, is
            // replaced by 1 so fonts never shrink toward zero.
            float fCombinedStretch = (m_fStretchX + m_fStretchY) / 2.0f;
            if (fCombinedStretch < 0.2f)
            {
                fCombinedStretch = 1.0f;
            }

            // If a 10-point bold "M" measures taller than 22.5 px, the system is scaling text up,
            // so every scaled font is reduced by a further 20%.
            Graphics g = this.CreateGraphics();
            Font testFont = new Font("Arial", 10, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            SizeF sizeF = g.MeasureString("M", testFont);
            if (sizeF.Height > 22.5f)
            {
                fCombinedStretch *= 0.8f;
            }
            g.Dispose();
            HBFontUnit = new Font("Arial", 28 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            HBFontTitle = new Font("Arial", 20 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            HBFontPositions = new Font("Arial", 12 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            HBFontLaserNames = new Font("Arial", 20 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            HBFontLaserDescriptions = new Font("Arial", 12 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            HBFontBeamButtonNames = new Font("Arial", 12 * fCombinedStretch, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));

            labelProgram.Font = HBFontTitle;
            labelSongPos.Font = HBFontPositions;
			labelSectionTime.Font = HBFontPositions;
			labelSongTime.Font = HBFontPositions;

			foreach (Control c in this.Controls)
			{
				IReferenceFrame irf = c as IReferenceFrame;
				if (irf != null)
				{
					Rectangle rr = irf.ReferenceFrame;
					c.SetBounds(
						(int)(rr.X * m_fStretchX + 0.5f),
						(int)(rr.Y * m_fStretchY + 0.5f),
						(int)(rr.Width * m_fStretchX + 0.5f),
						(int)(rr.Height * m_fStretchY + 0.5f),
						BoundsSpecified.All);
				}
			}
			// The corner panels are not scaled: each stays 29x29 and sits one pixel past its
			// corner.
			panel1.SetBounds(-1, -1, 29, 29, BoundsSpecified.All);
			panel2.SetBounds(ClientRectangle.Width - 29 + 1, -1, 29, 29, BoundsSpecified.All);
			panel3.SetBounds(-1, ClientRectangle.Height - 29 + 1, 29, 29, BoundsSpecified.All);
			panel4.SetBounds(ClientRectangle.Width - 29 + 1, ClientRectangle.Height - 29 + 1, 29, 29, BoundsSpecified.All);
            ResumeLayout();
            this.Invalidate();
		}

		/// <summary>
		/// Holds the normal window's width-to-height ratio between 1.25 and 2.5. For example,
		/// 1500x500 (ratio 3) becomes 1500x600, and 500x500 becomes 625x500.
		/// </summary>
		private void HBMainWin_Resize(object sender, EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				float fRatio = (float)Size.Width / Size.Height;
				if (fRatio > 2.5f)
				{
					Size = new Size(Size.Width, (int)(Size.Width / 2.5f));
				}
				else if (fRatio < 1.25f)
				{
					Size = new Size((int)(Size.Height * 1.25f), Size.Height);
				}
			}
		}

		/// <summary>
		/// After a drag ends in normal state, the controls are relaid out and the bounds written to
		/// the registry. Registry errors are ignored.
		/// </summary>
		private void HBMainWin_ResizeEnd(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				ResizeControls();
				m_nWinXPos = Bounds.X;
				m_nWinYPos = Bounds.Y;
				m_nWinWidth = Bounds.Width;
				m_nWinHeight = Bounds.Height;
				try
				{
					RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
					HBData.SetValue("MainWinPosX", m_nWinXPos, RegistryValueKind.DWord);
					HBData.SetValue("MainWinPosY", m_nWinYPos, RegistryValueKind.DWord);
					HBData.SetValue("MainWinWidth", m_nWinWidth, RegistryValueKind.DWord);
					HBData.SetValue("MainWinHeight", m_nWinHeight, RegistryValueKind.DWord);
				}
				catch {}
				Invalidate();
				Refresh();
			}
		}

		/// <summary>
		/// Relays out on every size change. Once the form has loaded, it also stores whether the
		/// window is maximized.
		/// </summary>
		private void HBMainWin_SizeChanged(object sender, System.EventArgs e)
		{
			ResizeControls();
			if (!m_bLoaded)
			{
				return;
			}
			m_nMaximized = (WindowState == FormWindowState.Maximized) ? 1 : 0;
			try
			{
				RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
				HBData.SetValue("MainWinMaximized", m_nMaximized, RegistryValueKind.DWord);
			}
			catch {}
		}

        /// <summary>
        /// Stops the timer and the performance first, then detaches the program from s_Global
        /// before deactivating beams and unloading songs. s_Global.Close is called last because the
        /// earlier steps still use it.
        /// </summary>
        private void HBMainWin_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
			m_Timer.Stop();
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_ActiveSong.Program.StopPerformance();
            }
            s_Global.SetActiveProgram(null, 0);

			ActivateBeams(false);
			m_ActiveSong = null;
			m_ActivePlaylist = null;
			m_nPlaylistIndex = -1;
			if (m_SongLibrary != null)
				UnloadSongs(null);
			s_Global.Close();
        }

		/// <summary>
		/// A wheel message carries its delta in the high word of WParam, in steps of 120 per notch,
		/// and the shift keeps the sign. So 240 gives 2 and -120 gives -1. When the device nodes
		/// change, s_Global rechecks the hardware. Every message still reaches the base handler.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m) 
		{
            switch (m.Msg) 
			{
                case WM_MOUSEWHEEL:
                    if (s_SongListBox != null)
					{
                        int nTemp = (int)m.WParam >> 16;
                        s_SongListBox.OnMouseWheel( nTemp / 120 );
					}
					break;
                case WM_DEVICECHANGE:
                    int nTemp2 = m.WParam.ToInt32();
                    if (nTemp2 == DBT_DEVNODES_CHANGED)
                    {
                        s_Global.CheckDevices();
                    }
					break;
			}
            base.WndProc(ref m);
        }

		/// <summary>
		/// Unloads every song, clears the display, rescans the library folders and rebuilds the
		/// playlist menu. First-song handling then starts again.
		/// </summary>
		public void ReloadLibraries()
		{
			UnloadAll();
			ActivateBeams(false);
			ClearLabels(true);
			SetupBeamDisplay();

			if (m_SongLibrary.CreateSongLibrary(SongsFolder(), FILEEXT_SONG))
			{
				m_PlaylistLibrary.CreatePlaylistLibrary( this.PlaylistFolder(), FILEEXT_PLAYLIST, m_SongLibrary );
			}
			
			BuildSongPlaylistMenu();
			s_bFirstSongLoaded = true;
		}

		/// <summary>
		/// A negative swap value is shifted by BEAM_UNITS, so -1 with 2 units becomes 1. The unit
		/// button shows the value plus one, is active while swapped, and passes the same value to
		/// both unit windows.
		/// </summary>
		public void SwapUnitButtons()
		{
			int nSwapBeams = 0;
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				buttonUnit1.State = ButtonStates.BS_DISABLED;
			}
			else
			{
				nSwapBeams = m_ActiveSong.Program.AreBeamsSwapped();
				if (nSwapBeams < 0)
				{
					nSwapBeams += BEAM_UNITS;
				}
                bool bEnable = (nSwapBeams != 0);
                buttonUnit1.State = bEnable ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY;
			}
			buttonUnit1.Visible = true;
			int value = (int)nSwapBeams + 1;
			buttonUnit1.Text = value.ToString();
			buttonUnit1.Invalidate();

			if (XtraUnit2 != null)
			{
				XtraUnit2.SwapUnitButtons( nSwapBeams );
			}
			if (XtraUnit3 != null)
			{
				XtraUnit3.SwapUnitButtons( nSwapBeams );
			}
		}

		/// <summary>
		/// Enables the unit button, gives the first four beams their rectangles and makes them
		/// visible, then refreshes the title and playlist buttons. Layout is suspended while this
		/// runs.
		/// </summary>
		private void SetupBeamDisplay()
		{
			SuspendLayout();
			if (!FlameOn)
			{
				buttonUnit1.Enabled = false;
				buttonUnit1.State = ButtonStates.BS_DISABLED;
			}
			else
			{
				buttonUnit1.Enabled = true;
				buttonUnit1.State = ButtonStates.BS_READY;
			}
			SwapUnitButtons();

			m_LaserBeams[0].ReferenceFrame = R_LASER_1;			
			m_LaserBeams[1].ReferenceFrame = R_LASER_2;			
			m_LaserBeams[2].ReferenceFrame = R_LASER_3;			
			m_LaserBeams[3].ReferenceFrame = R_LASER_4;		

			m_LaserBeams[0].Visible = true;			
			m_LaserBeams[1].Visible = true;			
			m_LaserBeams[2].Visible = true;			
			m_LaserBeams[3].Visible = true;	

			DisplaySongTitle();
			UpdatePlaylistButtons();

            ResumeLayout();
        }

		/// <summary>
		/// Next and Previous are enabled only when the song came from a playlist (index not -1),
		/// the playlist has at least two songs, and the Playlists button is enabled.
		/// </summary>
		public void UpdatePlaylistButtons()
		{
			if (m_nPlaylistIndex == -1 || m_ActivePlaylist == null || m_ActivePlaylist.Count <= 1 || !buttonSongs.Enabled)
			{
				buttonPlaylistNext.Enabled = false;
				buttonPlaylistNext.State = ButtonStates.BS_DISABLED;
				buttonPlaylistPrev.Enabled = false;
				buttonPlaylistPrev.State = ButtonStates.BS_DISABLED;
				return;
			}
			buttonPlaylistNext.Enabled = true;
			buttonPlaylistNext.State = ButtonStates.BS_READY;
			buttonPlaylistPrev.Enabled = true;
			buttonPlaylistPrev.State = ButtonStates.BS_READY;
		}

        /// <summary>
        /// Shows the notes and freestyle buttons according to the current program, and hides both
        /// when there is none.
        /// </summary>
        public void UpdateMasterControls()
        {
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				buttonComposerNotes.Visible = false;
				buttonFreestyleDrop.Visible = false;
				return;
			}

			buttonComposerNotes.Visible = m_ActiveSong.Program.HasComposerNotes();

			if (m_ActiveSong.Program.IsFreestyle())
			{
				buttonFreestyleDrop.Visible = true;
			}
			else
			{
                buttonFreestyleDrop.Visible = false;
			}
        }

		/// <summary>
		/// Writes options, the library folder (only when not empty) and one keystroke value per
		/// unit and beam. The key name joins the unit and beam numbers, so unit 1, beam 3 is stored
		/// as Beam2KeystrokeMap_13. Errors are swallowed.
		/// </summary>
		public void SaveRegistrySettings()
		{
			try
			{
				RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
                if (!String.IsNullOrEmpty(s_strHBFolder))
				{
					HBData.SetValue("Folder", s_strHBFolder, RegistryValueKind.String);
				}
				HBData.SetValue("SwapBeams", s_bUnitSwap ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("EnableStudio", s_bEnableStudio ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableTooltips", s_bDisableTooltips ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("ViewDouble", s_bMultiView ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("LoadLastSong", s_bLoadLastSong ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("LeftButtonMode", s_nLeftButtonMode, RegistryValueKind.DWord);
				HBData.SetValue("AllowSwapNHold", s_bAllowSwapNHold ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("AutoSave", s_bAutoSave ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("AutoSaveWave", s_bAutoSaveWave ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("AutoSaveFolder", s_strAutoSaveFolder, RegistryValueKind.String);
				HBData.SetValue("LaserWidthStandard", s_bLaserWidthStandard ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("SongListColumnView", s_bSongListColumns ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisablePlaybackControl", s_bDisablePlaylistControl ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableRecordControl", s_bDisableRecordControl ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableRhythmControl", s_bDisableRhythmControl ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableSwapControl", s_bDisableSwapControl ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableVocalMuteControl", s_bDisableVocalMuteControl ? 1 : 0, RegistryValueKind.DWord);
				HBData.SetValue("DisableVolumeControl", s_bDisableVolumeControl ? 1 : 0, RegistryValueKind.DWord);
				for (int nUnit=0; nUnit<BEAM_UNITS; nUnit++)
				{
					for (int nBeam=0;nBeam<BEAMS_PER_UNIT;nBeam++)
					{
						String strKeyName = "Beam2KeystrokeMap_" + nUnit.ToString() + nBeam.ToString();
						int keyval = s_Global.GetBeamKeystroke( nUnit, nBeam );
						HBData.SetValue(strKeyName, keyval);
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Stores enough to reopen the same song and playlist position at the next start. Empty
		/// strings are stored when nothing is active.
		/// </summary>
		public void SaveLastSong()
		{
			try
			{
				RegistryKey HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
				HBData.SetValue("LastSongGUID", m_ActiveSong != null ? m_ActiveSong.m_strGUID : String.Empty, RegistryValueKind.String);
				HBData.SetValue("LastSongName", m_ActiveSong != null ? m_ActiveSong.ToString() : String.Empty, RegistryValueKind.String);
				HBData.SetValue("LastPlaylist", m_ActivePlaylist != null ? m_ActivePlaylist.ToString() : String.Empty, RegistryValueKind.String);
				HBData.SetValue("LastPlaylistIndex", m_nPlaylistIndex, RegistryValueKind.DWord);
			}
			catch {}
		}

		/// <summary>
		/// Finds the last song by GUID and name. The active playlist is the stored one, or the
		/// master list when it cannot be found. If the stored index is out of range or points at a
		/// different song, the index is looked up again, and when the song is not in the playlist
		/// at all the playlist is cleared. The startup window is closed whether or not a song was
		/// found.
		/// </summary>
		public void LoadLastSong()
		{
			String strGuid = String.Empty, strName = String.Empty, strPlaylistName = String.Empty;
			m_nPlaylistIndex = -1;
			try
			{
				RegistryKey HBData = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey( BEAMZ_SUBKEY );
				strGuid = (String)HBData.GetValue("LastSongGUID", String.Empty);
				strName = (String)HBData.GetValue("LastSongName", String.Empty);
				strPlaylistName = (String)HBData.GetValue("LastPlaylist", String.Empty);
				m_nPlaylistIndex = (int)HBData.GetValue("LastPlaylistIndex", (int)-1);
			}
			catch {}

			Song s = m_SongLibrary.FindSong( strGuid, strName );
			if (strPlaylistName != String.Empty)
			{
				m_ActivePlaylist = m_PlaylistLibrary.FindName( strPlaylistName );
			}
			if (m_ActivePlaylist == null)
			{
				m_ActivePlaylist = m_AllSongzPlaylist;
			}

			if (s != null)
			{
				if (m_nPlaylistIndex < 0 || m_nPlaylistIndex >= m_ActivePlaylist.Count || m_ActivePlaylist[m_nPlaylistIndex] != s)
				{
					m_nPlaylistIndex = m_ActivePlaylist.GetIndexForSong( s );
					if (m_nPlaylistIndex < 0)
					{
						m_ActivePlaylist = null;
					}
				}
				OpenSongForPlaying(s, false);
			}

			CloseLaunchingWindow();
		}

		/// <summary>
		/// Resets every option to its default and sizes the form to the design client so the
		/// centred position counts the window frame. Each value is then read from the registry in
		/// its own try, so a missing or mistyped value keeps only its own default.
		/// </summary>
		private void ReadRegistrySettings()
		{
			s_bUnitSwap = false;
			s_bMultiView = false;
			s_bLoadLastSong = true;
			s_bShowPositions = true;
			s_bAllowSwapNHold = false;
			s_bNoButtonSpecialEdition = false;
			s_nNoButtonSpecialOffTime = 0;
			s_nNoButtonSpecialOnTime = 5;
			s_bLaserWidthStandard = true;
			s_bSongListColumns = true;
			s_bDisablePlaylistControl = false;
			s_bDisableRecordControl = false;
			s_bDisableRhythmControl = false;
			s_bDisableSwapControl = false;
			s_bDisableVocalMuteControl = false;
			s_bDisableVolumeControl = false;
			s_nLeftButtonMode = 0;
			s_bAutoSave = true;
			s_bAutoSaveWave = false;
			s_strAutoSaveFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic), "Beamz");

			ClientSize = new Size(BITMAP_WIDTH, BITMAP_HEIGHT);
			m_nWinXPos = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Bounds.Width ) / 2;
			m_nWinYPos = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Bounds.Height ) / 2;
			m_nWinWidth = this.Bounds.Width;
			m_nWinHeight = this.Bounds.Height;
			m_nMaximized = 0;

			s_bEnableStudio = false;
			s_bAllowFactoryEdit = false;
			s_bDisableTooltips = false;

			s_strHBFolder = String.Empty;

			RegistryKey HBData = null;
			try
			{
				HBData = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey( BEAMZ_SUBKEY );
                try
                {
				    s_bUnitSwap = ((int)HBData.GetValue("SwapBeams", s_bUnitSwap ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bEnableStudio = ((int)HBData.GetValue("EnableStudio", s_bEnableStudio ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableTooltips = ((int)HBData.GetValue("DisableTooltips", s_bDisableTooltips ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bMultiView = ((int)HBData.GetValue("ViewDouble", s_bMultiView ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bLoadLastSong = ((int)HBData.GetValue("LoadLastSong", s_bLoadLastSong ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bAllowFactoryEdit = ((int)HBData.GetValue("AllowFactoryEdit", s_bAllowFactoryEdit ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bAllowSwapNHold = ((int)HBData.GetValue("AllowSwapNHold", s_bAllowSwapNHold ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bAutoSave = ((int)HBData.GetValue("AutoSave", s_bAutoSave ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bAutoSaveWave = ((int)HBData.GetValue("AutoSaveWave", s_bAutoSaveWave ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_strAutoSaveFolder = (String)HBData.GetValue("AutoSaveFolder", s_strAutoSaveFolder);
                    if (!System.IO.Directory.Exists(s_strAutoSaveFolder))
                    {
                        System.IO.Directory.CreateDirectory(s_strAutoSaveFolder);
                    }
                }
                catch { }
                try
                {
                    s_bNoButtonSpecialEdition = ((int)HBData.GetValue("NoButtonSpecialEdition", s_bNoButtonSpecialEdition ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_nNoButtonSpecialOffTime = (int)HBData.GetValue("NoButtonSpecialOffTime", s_nNoButtonSpecialOffTime);
                }
                catch { }
                try
                {
                    s_nNoButtonSpecialOnTime = (int)HBData.GetValue("NoButtonSpecialOnTime", s_nNoButtonSpecialOnTime);
                }
                catch { }
                try
                {
                    s_strHBFolder = (String)HBData.GetValue("Folder", s_strHBFolder);
                }
                catch { }
                try
                {
                    m_nWinXPos = (int)HBData.GetValue("MainWinPosX", m_nWinXPos);
                }
                catch { }
                try
                {
                    m_nWinYPos = (int)HBData.GetValue("MainWinPosY", m_nWinYPos);
                }
                catch { }
                try
                {
                    m_nWinWidth = (int)HBData.GetValue("MainWinWidth", m_nWinWidth);
                }
                catch { }
                try
                {
                    m_nWinHeight = (int)HBData.GetValue("MainWinHeight", m_nWinHeight);
                }
                catch { }
                try
                {
                    m_nMaximized = (int)HBData.GetValue("MainWinMaximized", m_nMaximized);
                }
                catch { }
                try
                {
                    s_bLaserWidthStandard = ((int)HBData.GetValue("LaserWidthStandard", s_bLaserWidthStandard ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bSongListColumns = ((int)HBData.GetValue("SongListColumnView", s_bSongListColumns ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisablePlaylistControl = ((int)HBData.GetValue("DisablePlaybackControl", s_bDisablePlaylistControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableRecordControl = ((int)HBData.GetValue("DisableRecordControl", s_bDisableRecordControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableRhythmControl = ((int)HBData.GetValue("DisableRhythmControl", s_bDisableRhythmControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableSwapControl = ((int)HBData.GetValue("DisableSwapControl", s_bDisableSwapControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableVocalMuteControl = ((int)HBData.GetValue("DisableVocalMuteControl", s_bDisableVocalMuteControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
                try
                {
                    s_bDisableVolumeControl = ((int)HBData.GetValue("DisableVolumeControl", s_bDisableVolumeControl ? 1 : 0) == 0) ? false : true;
                }
                catch { }
            }
            catch { }

			// The stored position is kept only if some screen's working area contains it with at
			// least 10 px to spare on the right and bottom. Otherwise the window goes 20 px inside
			// the top-left of the primary working area.
			Screen[] screens = Screen.AllScreens;
			int nEndScreen = screens.GetUpperBound(0);
			bool bFound = false;
			for (int s=0;s<=nEndScreen;++s)
			{
				if (m_nWinXPos >= screens[s].WorkingArea.Left && m_nWinXPos < (screens[s].WorkingArea.Right - 10)
					&& m_nWinYPos >= screens[s].WorkingArea.Top && m_nWinYPos < (screens[s].WorkingArea.Bottom - 10))
				{
					bFound = true;
					break;
				}
			}
			if (!bFound)
			{
				m_nWinXPos = Screen.PrimaryScreen.WorkingArea.Left + 20;
				m_nWinYPos = Screen.PrimaryScreen.WorkingArea.Top + 20;
			}

			// Keystrokes default to 0. If the user key could not be opened, HBData is null, each
			// read throws and is caught, and all beams get 0.
			s_Global.SetFactoryEdit(s_bAllowFactoryEdit);
			s_Global.AllowSwapNHold(s_bAllowSwapNHold);
			for (int nUnit=0; nUnit<BEAM_UNITS; nUnit++)
			{
				for (int nBeam=0;nBeam<BEAMS_PER_UNIT;nBeam++)
				{
					String strKeyName = "Beam2KeystrokeMap_" + nUnit.ToString() + nBeam.ToString();
					int keyval = 0;
					try
					{
						keyval = (int)HBData.GetValue(strKeyName, keyval);
					}
					catch {}
					s_Global.SetBeamKeystroke( nUnit, nBeam, keyval );
				}
			}

			// When the user key has no folder, the machine-wide key is tried next, then the user
			// key once more. Each step runs only while the folder is still empty.
			RegistryKey LocalReg;
			try
			{
				if (string.IsNullOrEmpty( s_strHBFolder ))
				{
					LocalReg = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey( BEAMZ_SUBKEY );
					s_strHBFolder = (String)LocalReg.GetValue("Folder", s_strHBFolder);
				}
			}
			catch {}

			RegistryKey UserReg;
			try
			{
				if (string.IsNullOrEmpty( s_strHBFolder ))
				{
					UserReg = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey( BEAMZ_SUBKEY );
					s_strHBFolder = (String)UserReg.GetValue("Folder", s_strHBFolder);
				}
			}
			catch {}

			// Six-beam devices never use unit swapping, whatever the registry said.
			if (SIXBEAM_U4 == BEAMS_PER_UNIT )
			{
				s_bUnitSwap = false;
			}
		}

		/// <summary>
		/// Playlists and songs share the one library folder.
		/// </summary>
		public String PlaylistFolder()
		{
			return(s_strHBFolder);
		}
		public String SongsFolder()
		{
			return(s_strHBFolder);
		}
		/// <summary>
		/// The title is red while the custom layout applies and uses the normal colour otherwise.
		/// It is cleared when no song is active.
		/// </summary>
		public void DisplaySongTitle()
		{
			if (m_ActiveSong == null)
			{
				labelProgram.Text = String.Empty;
				return;
			}
				
            labelProgram.ForeColor = m_bViewCustomLayout ? TextCustomColor : TextEnabledColor;
            labelProgram.Text = m_ActiveSong.ToString();
			labelProgram.Refresh();
		}
		/// <summary>
		/// Falls back to the master list, so the label and later code always have a playlist.
		/// </summary>
		public void DisplayActivePlaylist()
		{
			if (m_ActivePlaylist == null)
			{
				m_ActivePlaylist = m_AllSongzPlaylist;
			}
			labelPlaylist.Text = m_ActivePlaylist.Name;
		}

		/// <summary>
		/// Marks the indices of the two beams behind the swap and rhythm buttons: on eight-beam
		/// devices 6, 7, 14 and 15, the last two of each unit, and on six-beam devices 4, 5, 10,
		/// 11, 16 and 17. Callers send even indices to the swap button and odd ones to the rhythm
		/// button.
		/// </summary>
		public bool IsLowerBeamButton(int i)
		{
			if (BEAMS_PER_UNIT == EIGHTBEAM_C6)
			{
				switch (i)
				{
					case 6:
						return true;
					case 7:
						return true;
					case 14:
						return true;
					case 15:
						return true;
					default:
						return false;
				}
			}
			else if (BEAMS_PER_UNIT == SIXBEAM_U4)
			{
				switch (i)
				{
					case 4:
						return true;
					case 5:
						return true;
					case 10:
						return true;
					case 11:
						return true;
					case 16:
						return true;
					case 17:
						return true;
					default:
						return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Both unit windows are updated first. Then each main beam is mapped to a logical beam and
		/// split into unit and beam by repeated subtraction: logical 11 with 8 per unit gives unit
		/// 1, beam 3. A beam's state is recomputed only at init or when its name or description
		/// changed.
		/// </summary>
		public void UpdateBeamLabels(bool bInit)
		{
            if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.Program == null)
			{
				return;
			}

			// Make the parallel changes in the ExtraUnitWin class
			if (XtraUnit2 != null)
			{
				XtraUnit2.UpdateBeamLabels( bInit );
			}
			if (XtraUnit3 != null)
			{
				XtraUnit3.UpdateBeamLabels( bInit );
			}

            SuspendLayout();
            int swapBeams = m_ActiveSong.Program.AreBeamsSwapped();
			for (int i=0; i<BEAMS_PER_UNIT; i++)
			{
				int logical = Physical2Logical( m_BeamMap, i, swapBeams );
                int unit = 0;
				while (logical >= BEAMS_PER_UNIT)
				{
					logical -= BEAMS_PER_UNIT;
					unit++;
				}

				bool bInfoInvalid = false;
                
                String strBeamName = m_ActiveSong.Program.GetRunningBeamName( unit, logical );
                String strBeamDescription = m_ActiveSong.Program.GetBeamDescription( unit, logical );
                if (strBeamName != m_LaserBeams[i].BeamName)
                {
                    m_LaserBeams[i].BeamName = strBeamName;
                    bInfoInvalid = true;
                }

                if (strBeamDescription != m_LaserBeams[i].BeamDescription)
                {
					m_LaserBeams[i].BeamDescription = strBeamDescription;
					bInfoInvalid = true;
                }

				if (bInit || bInfoInvalid)
                {
                    bool bPlaying = m_ActiveSong.Program.BeamPlaying( unit, logical );

					// A beam counts as assigned when its name is not empty. Assigned beams turn
					// green while playing and red otherwise, and unassigned beams are grey.
					m_LaserBeams[i].Assigned = ( (m_LaserBeams[i].BeamName != String.Empty) ? true : false );
					bool bHaveSong = ( (m_LaserBeams[i].Assigned == true && FlameOn == true) ? true : false );
					m_LaserBeams[i].State = bHaveSong ? (bPlaying ? LaserBeam.states.LS_GREEN : LaserBeam.states.LS_RED) : LaserBeam.states.LS_GRAY;

					if (IsLowerBeamButton( i ))
					{
                        ButtonStates state = bHaveSong ? (bPlaying ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
						if ((i&1) == 0)
						{
							buttonSwap.State = (m_ActiveSong.Program.AreBeamsSwapped() != 0) ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY;
						}
						else
						{
							buttonRhythm.State = state;
							CheckRecordStatus();
						}
					}
				}
			}
            ResumeLayout();
        }

		/// <summary>
		/// Maps a flat assignment index to an index into the user volume offsets: 0 to 5 stay the
		/// same, 6 has no user slot (-1), and 7 to 18 shift down by one, so 9 gives 8. Anything
		/// else gives -1.
		/// </summary>
		private static int FlatIndexToUserIndex( int index )
		{
			if (index < 0)
			{
				return(-1);
			}
			if (index <= 5)
			{
				return index;
			}
			if (index == 6)
			{
				return(-1);
			}
			if (index <= 12 )
			{
				return index - 1;
			}
			if (index <= 18 )
			{
				return index - 1;
			}
			return(-1);
		}

		/// <summary>
		/// Sets each assigned beam's volume to its factory value, plus the user offset when the
		/// custom layout applies and the index has a user slot. For example, n = 9 is unit 1, beam
		/// 2, and uses offset index 8.
		/// </summary>
		private void UpdateBeamVolumes()
		{
            if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.Program == null)
			{
				return;
			}
			
			bool bDoMods = m_bViewCustomLayout;
			
			for (int n = 0; n < TOTAL_BEAM_ASSIGNMENTS; n++)
			{
				int unit = MapFlatIndexToUnit( n );
				int beam = MapFlatIndexToBeam( n );
				int csIndex = FlatIndexToUserIndex( n );

				if (unit >= 0 && beam >= 0)
				{
					if (bDoMods && csIndex >= 0)
					{
						m_ActiveSong.Program.SetBeamVolume( unit, beam, m_BeamFactoryVolumes[n] + m_BeamUserVolumeOffsets[csIndex] );
					}
					else
					{
						m_ActiveSong.Program.SetBeamVolume( unit, beam, m_BeamFactoryVolumes[n] );
					}
				}
			}
		}

		/// <summary>
		/// Enabling or disabling the Playlists button also rechecks Next and Previous, since they
		/// depend on it.
		/// </summary>
		public void EnablePlaylistAccess( bool bEnable )
		{
			buttonSongs.Enabled = bEnable;
			buttonSongs.State = bEnable ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
			
			UpdatePlaylistButtons();
		}

		private void UpdateSectionLabels(bool bEnable)
		{
			labelProgram.Enabled = bEnable;
			labelSongPos.Enabled = bEnable;
			labelSectionTime.Enabled = bEnable;
			labelSongTime.Enabled = bEnable;
		}

		/// <summary>
		/// Each visible beam recomputes its offsets and redraws.
		/// </summary>
		public void UpdateLaserBeams()
		{
			for (int j=0; j<BEAMS_PER_UNIT; j++)
			{
				m_LaserBeams[j].RecalcOffsets();
				m_LaserBeams[j].Refresh();
			}
		}
		/// <summary>
		/// Starts the 6-second auto-stop when the rhythm button has gone idle during a recording
		/// outside jukebox mode. Callers must ensure the active song and its program are set,
		/// because both are dereferenced here.
		/// </summary>
		public void CheckRecordStatus()
		{
			if (buttonRhythm.State == ButtonStates.BS_READY && m_ActiveSong.Program.GetRecordState() == HBMainWin.REC_RECORDING && !m_ActiveSong.Program.JukeboxModeEnabled())
			{
				m_StopRecordingTimer.Start();
			}
		}

        /// <summary>
        /// s_Global is activated or deactivated first. With a song, activation turns assigned beams
        /// red and arms record, swap and rhythm by which of the two lower beams (4 and 5, or 6 and
        /// 7) are assigned. Deactivation greys everything and disables those buttons. Both unit
        /// windows follow.
        /// </summary>
        public void ActivateBeams(bool bActive)
        {
            s_Global.Activate(bActive);
            buttonCustomLayout.State = ((m_ActiveSong != null && m_ActiveSong.Program != null) ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED);

            if (bActive && m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_ActiveSong.ActivateProgram(true);
                SetupVideo(true);
                UpdateSectionLabels(true);
				int tabIndex = 0;
				for (int j=0; j<BEAMS_PER_UNIT; j++)
				{
					int ndx = j + tabIndex*BEAMS_PER_UNIT;
					m_LaserBeams[ndx].State = (m_LaserBeams[ndx].Assigned == true) ? LaserBeam.states.LS_RED : LaserBeam.states.LS_GRAY;
				}

                if (BEAMS_PER_UNIT == SIXBEAM_U4)
                {
                    buttonRecord.State = ButtonStates.BS_READY;
                    buttonSwap.State = (m_LaserBeams[4].Assigned == true) ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
					buttonRhythm.State = (m_LaserBeams[5].Assigned == true) ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
                }
                else if (BEAMS_PER_UNIT == EIGHTBEAM_C6)
                {
					buttonRecord.State = ButtonStates.BS_READY;
					buttonSwap.State = (m_LaserBeams[6].Assigned == true) ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
					buttonRhythm.State = (m_LaserBeams[7].Assigned == true) ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
                }
				CheckRecordStatus();

				buttonUnit1.Enabled = true;
				buttonUnit1.State = ButtonStates.BS_READY;

				m_Timer.Start();
			}
			else
			{
				if (m_ActiveSong != null && m_ActiveSong.Program != null)
				{
					m_ActiveSong.DeactivateProgram(true);
					SetupVideo(false);
				}
				buttonRecord.State = ButtonStates.BS_DISABLED;
				UpdateSectionLabels(false);
				int tabIndex = 0;
				for (int j=0; j<BEAMS_PER_UNIT; j++)
				{
					int ndx = j + tabIndex*BEAMS_PER_UNIT;
					m_LaserBeams[ndx].State = LaserBeam.states.LS_GRAY;
				}
				buttonSwap.State = ButtonStates.BS_DISABLED;
				buttonRhythm.State = ButtonStates.BS_DISABLED;
				buttonVocals.State = ButtonStates.BS_DISABLED;

                buttonUnit1.Enabled = false;
                buttonUnit1.State = ButtonStates.BS_DISABLED;
			}

            if (XtraUnit2 != null)
            {
                XtraUnit2.ActivateBeams( bActive );
            }
            if (XtraUnit3 != null)
            {
                XtraUnit3.ActivateBeams( bActive );
            }
            this.Refresh();
		}

		private void EnablePlaylistNext(bool bEnable)
		{
			buttonPlaylistNext.Enabled = bEnable;
		}
		private void EnablePlaylistPrev(bool bEnable)
		{
			buttonPlaylistPrev.Enabled = bEnable;
		}
		/// <summary>
		/// Clears the position and time labels and all beam texts, plus the program name when
		/// asked, in this window and in both unit windows.
		/// </summary>
		private void ClearLabels(bool blnClearProgramName)
		{
			if (blnClearProgramName)
				labelProgram.Text = String.Empty;
			labelSongPos.Text = String.Empty;
			labelSectionTime.Text = String.Empty;
			labelSongTime.Text = String.Empty;
			int tabIndex = 0;
			for (int j=0; j<BEAMS_PER_UNIT; j++)
			{
				int ndx = j + tabIndex*BEAMS_PER_UNIT;
				m_LaserBeams[ndx].BeamName = String.Empty;
				m_LaserBeams[ndx].BeamDescription = String.Empty;
			}
			this.Refresh();

            if (XtraUnit2 != null)
            {
                XtraUnit2.ClearLabels();
            }
            if (XtraUnit3 != null)
            {
                XtraUnit3.ClearLabels();
            }
		}

        /// <summary>
        /// Any pending auto-stop is cancelled first. A ready song then starts recording, and a
        /// recording song stops and auto-saves. If the state is disabled, the button is greyed out.
        /// </summary>
        private void buttonRecord_Click(object sender, System.EventArgs e)
        {
            m_StopRecordingTimer.Stop();
            if (buttonRecord.State == ButtonStates.BS_DISABLED)
            {
                return;
            }

            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                switch (m_ActiveSong.Program.GetRecordState())
                {
                    case HBMainWin.REC_DISABLED:
                        {
                            buttonRecord.State = ButtonStates.BS_DISABLED;
                            recordButtonLabel.Visible = false;
                            break;
                        }

                    case HBMainWin.REC_READY:
                        {
                            m_ActiveSong.Program.StartRecording();
                            buttonRecord.State = ButtonStates.BS_ACTIVE;
                            recordButtonLabel.Visible = true;
                        }
                        break;

                    case HBMainWin.REC_RECORDING:
                        m_ActiveSong.Program.StopRecording();
                        AutoSaveRecording();
                        buttonRecord.State = ButtonStates.BS_READY;
                        recordButtonLabel.Visible = false;
                        break;
                }
            }
        }

		/// <summary>
		/// Estimates the length in seconds at 4 bytes per frame: 1,764,000 bytes at 44100 Hz gives
		/// 10. Any failure to open the file returns 0.
		/// </summary>
		private int GetSongLength(String strSongPath)
		{
			try
			{
				FileStream fs = new FileStream(strSongPath, FileMode.Open, FileAccess.Read);
				long nLength = fs.Length;
				return( (int)(nLength / (SAMPLE_RATE * 4) ) );
			}
			catch
			{
				return( 0 );
			}
		}

        /// <summary>
        /// Opens the auto-save folder in Explorer, and only when auto-save is on.
        /// </summary>
        private void buttonRecordings_Click(object sender, System.EventArgs e)
        {
            if (buttonRecordings.State == ButtonStates.BS_DISABLED)
            {
                return;
            }
            if (s_bAutoSave)
            {
                Process.Start("explorer.exe", "\"" + s_strAutoSaveFolder + "\"");
            }
        }

		/// <summary>
		/// Saves only after recording has stopped (state READY) and a record file exists. The file
		/// name is the song name plus the current time, with every character that paths do not
		/// allow turned into '-', so 10:15:30 becomes 10-15-30. The file is copied as-is when WAV
		/// is chosen or no MP3 encoder exists, and encoded to MP3 otherwise. On failure a message
		/// names both the target and the original file.
		/// </summary>
		private void AutoSaveRecording()
		{
            if (!s_bAutoSave)
            {
                return;
            }

            if (m_ActiveSong != null && m_ActiveSong.Program != null &&
                m_ActiveSong.Program.GetRecordState() == HBMainWin.REC_READY && m_ActiveSong.Program.HaveRecordFile())
            {
				s_strSaveFolder = s_strAutoSaveFolder;
				if (s_savingRecordingWnd == null)
				{
					s_savingRecordingWnd = new SavingRecording();
				}

                String strDT = DateTime.Now.ToString();
                int nIndex = strDT.LastIndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });
                while (nIndex >= 0)
                {
                    // Replace changes every copy of the found character at once, so the loop ends
                    // after one pass per distinct bad character.
                    strDT = strDT.Replace(strDT[nIndex], '-');
                    nIndex = strDT.LastIndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });
                }
                String strSong = Path.Combine(s_strSaveFolder, m_ActiveSong.ToString() + " " + strDT + (s_bAutoSaveWave ? ".wav" : ".mp3"));
                try
                {
                    if (s_bAutoSaveWave || !MP3Encoder.HaveMP3Encoder())
                    {
                        File.Copy(m_ActiveSong.Program.GetRecordFileName(), strSong, true);
                    }
                    else
                    {
                        MP3Encoder.EncodeToMP3(m_ActiveSong.Program.GetRecordFileName(), strSong);
                    }
                    s_strLastAutoSaveFile = new string(m_ActiveSong.Program.GetRecordFileName().ToCharArray());
                }
                catch
                {
                    MessageBox.Show("There was an error saving the file: " + strSong + "\n\r\n\rYou may still recover the original recording at: " + m_ActiveSong.Program.GetRecordFileName(), "Error Saving Recording", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Closes, disposes and clears the saving window if one is open.
        /// </summary>
        public void OnFinishedSaving()
        {
            if (s_savingRecordingWnd != null)
            {
                s_savingRecordingWnd.Close();
                s_savingRecordingWnd.Dispose();
                s_savingRecordingWnd = null;
            }
        }

		public void OnSliderChanged(HBSlider obj)
		{
		}

		/// <summary>
		/// Combines unit and beam into a physical index (unit 1, beam 2 with 8 per unit is 10),
		/// maps it through m_BeamMap and the swap state, and splits the result back into unit and
		/// beam before switching it. Returns false when no program is loaded.
		/// </summary>
		public bool ChangeBeam( int nSource, int nUnit, int nBeam, bool bOn )
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
			{
				int swapBeams = m_ActiveSong.Program.AreBeamsSwapped();
				int ndx = nBeam + nUnit * BEAMS_PER_UNIT;
				int logical = Physical2Logical( m_BeamMap, ndx, swapBeams );

                int unit = 0;
                while (logical >= BEAMS_PER_UNIT)
                {
                    logical -= BEAMS_PER_UNIT;
                    unit++;
                }

				if (bOn)
				{
					return( m_ActiveSong.Program.BeamOn( nSource, unit, logical ) );
				}
				else
				{
					return( m_ActiveSong.Program.BeamOff( nSource, unit, logical ) );
				}
			}
			return( false );
		}

		/// <summary>
		/// Keyboard and mouse beam events go through s_Global with their source flag.
		/// </summary>
		public void SetKeyBlockedBeam( int nUnit, int nBeam, bool fOn )
		{
			s_Global.ChangeBeam( (int)BLOCK_KEY, nUnit, nBeam, fOn );
		}
		public void SetMouseBlockedBeam( int nUnit, int nBeam, bool bEnter )
		{
			s_Global.ChangeBeam( (int)BLOCK_MOUSE, nUnit, nBeam, bEnter );
		}
		/// <summary>
		/// Tells the back end whether this window has focus.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			s_Global.SetActivated( true );
		}
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate (e);
			s_Global.SetActivated( false );
		}

        /// <summary>
        /// The video window hides when the main window is minimized and reappears when it is
        /// restored.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (WindowState == FormWindowState.Minimized)
            {
                ShowVideoWindow(false);
            }
            else
            {
                ShowVideoWindow(true);
            }
        }

		/// <summary>
		/// A matched key switches its beam on and moves focus to the matching control: beams 0 to 3
		/// go to the beam controls of this window or of the unit window, 4 to Swap and 5 to Rhythm.
		/// A matched key returns without calling the base method, so the key is handled here.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			long[] q = { 0x51/*Q*/, 0x57/*W*/, 0x45/*E*/, 0x52/*R*/, 0x54/*T*/, 0x59/*Y*/ };
			long[] a = { 0x41/*A*/, 0x53/*S*/, 0x44/*D*/, 0x46/*F*/, 0x47/*G*/, 0x48/*H*/ };
			long[] z = { 0x5a/*Z*/, 0x58/*X*/, 0x43/*C*/, 0x56/*V*/, 0x42/*B*/, 0x4E/*N*/ };
			// Keys are bound by row: QWERTY drives unit 0, ASDFGH unit 1 and ZXCVBN unit 2. Each
			// row has 6 entries, so i stops at the row length even with 8 beams per unit.
			for (int i=0;i<BEAMS_PER_UNIT && i<q.Length;i++)
			{
				if (q[i] == e.KeyValue)
				{
					SetKeyBlockedBeam( 0, i, true );
					switch (i)
					{
						case 0:
						case 1:
						case 2:
						case 3:
							m_LaserBeams[i].Focus();
							break;
						case 4:
							buttonSwap.Focus();
							break;
						case 5:
							buttonRhythm.Focus();
							break;
					}
					return;
				}
				if (a[i] == e.KeyValue)
				{
					SetKeyBlockedBeam( 1, i, true );
					switch (i)
					{
						case 0:
						case 1:
						case 2:
						case 3:
							if (XtraUnit2 != null)
							{
								XtraUnit2.GetLaserBeam(i).Focus();
							}
							break;
						case 4:
							buttonSwap.Focus();
							break;
						case 5:
							buttonRhythm.Focus();
							break;
					}
					return;
				}
				if (z[i] == e.KeyValue)
				{
					SetKeyBlockedBeam( 2, i, true );
					switch (i)
					{
						case 0:
						case 1:
						case 2:
						case 3:
							if (XtraUnit3 != null)
							{
								XtraUnit3.GetLaserBeam(i).Focus();
							}
							break;
						case 4:
							buttonSwap.Focus();
							break;
						case 5:
							buttonRhythm.Focus();
							break;
					}
					return;
				}
			}
			base.OnKeyDown (e);
		}

		/// <summary>
		/// Arrow and paging keys move playback, P pauses or resumes, and U, J and M act as the
		/// record button. These are checked before the beam rows, and releasing a row key switches
		/// its beam off.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			long[] q = { 0x51/*Q*/, 0x57/*W*/, 0x45/*E*/, 0x52/*R*/, 0x54/*T*/, 0x59/*Y*/ };
			long[] a = { 0x41/*A*/, 0x53/*S*/, 0x44/*D*/, 0x46/*F*/, 0x47/*G*/, 0x48/*H*/ };
			long[] z = { 0x5a/*Z*/, 0x58/*X*/, 0x43/*C*/, 0x56/*V*/, 0x42/*B*/, 0x4E/*N*/ };

            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Prior:
                case Keys.Next:
                case Keys.Home:
                case Keys.End:
                    CursorControl(e);
                    return;
                case Keys.P:
                    if (m_ActiveSong != null && m_ActiveSong.Program != null && FlameOn)
                    {
                        if (m_bIsPaused)
                        {
                            m_ActiveSong.Program.ContinueSong(m_nPausePosition);
                            m_bIsPaused = false;
                        }
                        else
                        {
                            m_nPausePosition = m_ActiveSong.Program.PauseSong(true);
                            m_bIsPaused = true;
                        }
                    }
                    return;
                case Keys.U:
                case Keys.J:
                case Keys.M:
                    buttonRecord_Click(null, null);
                    return;
            }
            for (int i = 0; i < BEAMS_PER_UNIT && i < q.Length; i++)
            {
                if (q[i] == e.KeyValue)
                {
                    SetKeyBlockedBeam(0, i, false);
                    return;
                }
                if (a[i] == e.KeyValue)
                {
                    SetKeyBlockedBeam(1, i, false);
                    return;
                }
                if (z[i] == e.KeyValue)
                {
                    SetKeyBlockedBeam(2, i, false);
                    return;
                }
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Each move pauses to get the current position and then continues from a new one. Left and
        /// Right move by 1, Up/Page Up and Down/Page Down by 4, and backward moves stop at 0. Home
        /// continues from 0, and End passes -1 to ContinueSong.
        /// </summary>
        public void CursorControl( KeyEventArgs e)
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null && FlameOn)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        {
                            int nNewPos = m_ActiveSong.Program.PauseSong(true);
                            if (--nNewPos < 0)
                            {
                                nNewPos = 0;
                            }
                            m_ActiveSong.Program.ContinueSong(nNewPos);
                            break;
                        }
                    case Keys.Right:
                        {
                            int nNewPos = m_ActiveSong.Program.PauseSong(true);
                            m_ActiveSong.Program.ContinueSong(++nNewPos);
                            break;
                        }
                    case Keys.Prior:
                    case Keys.Up:
                        {
                            int nNewPos = m_ActiveSong.Program.PauseSong(true);
                            nNewPos -= 4;
                            if (nNewPos < 0)
                            {
                                nNewPos = 0;
                            }
                            m_ActiveSong.Program.ContinueSong(nNewPos);
                            break;
                        }
                    case Keys.Next:
                    case Keys.Down:
                        {
                            int nNewPos = m_ActiveSong.Program.PauseSong(true);
                            m_ActiveSong.Program.ContinueSong(nNewPos + 4);
                            break;
                        }
                    case Keys.Home:
                        {
                            m_ActiveSong.Program.PauseSong(true);
                            m_ActiveSong.Program.ContinueSong(0);
                            break;
                        }
                    case Keys.End:
                        {
                            m_ActiveSong.Program.PauseSong(true);
                            m_ActiveSong.Program.ContinueSong(-1);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Sends the current physical-to-logical map to the back end, which must follow every
        /// change to m_BeamMap.
        /// </summary>
        public void UpdateBackEndBeamMap()
		{
			s_Global.SetBeamMap( m_BeamMap );
		}

		/// <summary>
		/// The custom layout applies when the song has one, unless the song came from a playlist
		/// whose entry turns the song preset off. The title and beam labels are then refreshed.
		/// </summary>
		public void UpdatePreset()
		{
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				return;
			}
			
			bool bHasCustomLayout = m_ActiveSong.HasCustomLayout();
			bool bCustom = bHasCustomLayout;
			
			if (m_nPlaylistIndex >= 0)
			{
				bCustom = m_ActivePlaylist.UseSongPreset(m_nPlaylistIndex) ? bHasCustomLayout : false;
			}

			m_bViewCustomLayout = bCustom;
			
			DisplaySongTitle();
			UpdateBeamLabels(true);
		}

		/// <summary>
		/// Called when a song is picked from a list. A null playlist means the master list. The
		/// playlist and index are set before opening, so unloading keeps the right neighbours
		/// loaded.
		/// </summary>
		public void OnSongListItem_Click(Playlist pl, Song s, int nIndex)
		{
			m_PlaylistMenu.Close();
			m_ActivePlaylist = (pl == null ? m_AllSongzPlaylist : pl);
			m_nPlaylistIndex = nIndex;

			DisplayActivePlaylist();
			UpdatePlaylistButtons();
			OpenSongForPlaying(s, false);
		}

		/// <summary>
		/// Clicking a playlist item itself opens its first song. Any exception in these steps is
		/// swallowed, and the steps after it do not run.
		/// </summary>
		private void MenuSongPlaylistTop_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem ts = sender as ToolStripMenuItem;
				m_ActivePlaylist = ts.Tag as Playlist;
				DisplayActivePlaylist();
				m_nPlaylistIndex = 0;
				Song s = m_ActivePlaylist[0];
				OpenSongForPlaying(s, false);
				m_PlaylistMenu.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Colours songs with a custom layout red. An item without a Tag is treated as a submenu
		/// and searched recursively.
		/// </summary>
		private void UpdateSongPlaylistDropDownMenu(ToolStripMenuItem menuItem)
		{
			foreach (ToolStripItem item in menuItem.DropDownItems)
			{
				ToolStripMenuItem ts = item as ToolStripMenuItem;
				if (ts == null)
				{
					continue;
				}

				if (ts.Tag != null)
				{
					Song s = ts.Tag as Song;
					if (s != null && s.HasCustomLayout())
					{
						ts.ForeColor = TextCustomColor;
					}
				}
				else
				{
					UpdateSongPlaylistDropDownMenu(ts);
				}
			}
		}

		public void UpdateSongPlaylistMenu()
		{
		}

		/// <summary>
		/// The parent item's Tag supplies the playlist. Genre items have no Tag, so those songs
		/// resolve against the master list.
		/// </summary>
		private void onClickSongItem(object sender, EventArgs e)
		{
			Playlist pl = (Playlist)(((ToolStripMenuItem)sender).OwnerItem.Tag);
			if (pl == null)
			{
				pl = m_AllSongzPlaylist;
			}
			Song s = (Song)(((ToolStripMenuItem)sender).Tag);
			OnSongListItem_Click(pl, s, pl.GetIndexForSong(s));
		}

		/// <summary>
		/// Rebuilds the whole menu: master list, genres, Manage Playlists, user playlists and Get
		/// More Songs. Depending on s_bSongListColumns, each song group is either one list-box host
		/// or one menu item per song.
		/// </summary>
		public void BuildSongPlaylistMenu()
		{
			if (m_PlaylistMenu != null)
			{
			    m_PlaylistMenu.Dispose();
			}
			m_PlaylistMenu = new ContextMenuStrip();
			m_PlaylistMenu.Renderer = new HBToolStripRenderer();
			m_PlaylistMenu.LayoutStyle = ToolStripLayoutStyle.Table;
			m_PlaylistMenu.Font = HBFontMedium;
			m_PlaylistMenu.Opening += new CancelEventHandler(m_PlaylistMenu_Opening);

			m_AllSongzPlaylist.Clear();
			m_AllSongzPlaylist.AddRange(m_SongLibrary.ToArray());

			ToolStripMenuItem allSongsItem = new ToolStripMenuItem(ALL_SONGS_PLAYLIST);
			allSongsItem.Name = ALL_SONGS_PLAYLIST;
			allSongsItem.Tag = m_AllSongzPlaylist;
			if (s_bSongListColumns)
			{
				HBToolStripControlHost hs = new HBToolStripControlHost();
				hs.ListBoxControl.Items.AddRange(m_SongLibrary.ToArray());
				hs.ListBoxControl.ItemHeight = (int)(allSongsItem.Height * 1.15f);
				hs.ListBoxControl.MeasureItems();
				hs.ListBoxControl.Playlist = m_AllSongzPlaylist;
				if (m_ActiveSong != null)
				{
					hs.ListBoxControl.SelectedIndex = m_AllSongzPlaylist.GetIndexForSong(m_ActiveSong);
				}
				allSongsItem.DropDownItems.Add(hs);
			}
			else
			{
				foreach (Song s in m_SongLibrary)
				{
					ToolStripMenuItem mi = new ToolStripMenuItem(s.m_strFriendlyName, null, new EventHandler(onClickSongItem));
					mi.Tag = s;
					allSongsItem.DropDownItems.Add(mi);
				}
			}

			m_PlaylistMenu.Items.Add(allSongsItem);
			m_PlaylistMenu.Items.Add(new ToolStripSeparator());

			ToolStripMenuItem genreMenu = new ToolStripMenuItem("Genres");
			// A song appears under every genre it lists, matched without regard to case.
			foreach (String sGenre in m_SongLibrary.GetGenres())
			{
				ToolStripMenuItem genreItem = new ToolStripMenuItem(sGenre);
				List<Song> songs = new List<Song>();
				foreach (Song s in m_SongLibrary)
				{
					foreach (String sSongGenre in s.m_strGenres)
					{
						if (String.Compare(sSongGenre, sGenre, true) == 0)
						{
							songs.Add(s);
						}
					}
				}
				if (s_bSongListColumns)
				{
					HBToolStripControlHost hs = new HBToolStripControlHost();
					hs.ListBoxControl.Items.AddRange(songs.ToArray());
					hs.ListBoxControl.ItemHeight = (int)(allSongsItem.Height * 1.15f);
					hs.ListBoxControl.MeasureItems();
					genreItem.DropDownItems.Add(hs);
				}
				else
				{
					foreach (Song s in songs)
					{
						ToolStripMenuItem mi = new ToolStripMenuItem(s.m_strFriendlyName, null, new EventHandler(onClickSongItem));
						mi.Tag = s;
						genreItem.DropDownItems.Add(mi);
					}
				}
				genreMenu.DropDownItems.Add(genreItem);
			}
			m_PlaylistMenu.Items.Add(genreMenu);

			m_PlaylistMenu.Items.Add(new ToolStripSeparator());

			ToolStripMenuItem playlistManageItem = new ToolStripMenuItem("Manage Playlists...");
			playlistManageItem.Click += new EventHandler(menuPlaylistManager_Click);
			m_PlaylistMenu.Items.Add(playlistManageItem);
			if (m_PlaylistLibrary.Count > 0)
			{
				m_PlaylistMenu.Items.Add(new ToolStripSeparator());

				foreach (Playlist p in m_PlaylistLibrary)
				{
					ToolStripMenuItem plItem = new ToolStripMenuItem(p.ToString());
					plItem.Click += new EventHandler(MenuSongPlaylistTop_Click);
					plItem.Tag = p;
					List<Song> songs = new List<Song>();
					foreach (Song s in p)
					{
						songs.Add(s);
					}
					if (s_bSongListColumns)
					{
						HBToolStripControlHost hs = new HBToolStripControlHost();
						hs.ListBoxControl.Items.AddRange(songs.ToArray());
						hs.ListBoxControl.ItemHeight = (int)(allSongsItem.Height * 1.15f);
						hs.ListBoxControl.MeasureItems();
						hs.ListBoxControl.Playlist = p;
						plItem.DropDownItems.Add(hs);
					}
					else
					{
						foreach (Song s in songs)
						{
							ToolStripMenuItem mi = new ToolStripMenuItem(s.m_strFriendlyName, null, new EventHandler(onClickSongItem));
							mi.Tag = s;
							plItem.DropDownItems.Add(mi);
						}
					}
					m_PlaylistMenu.Items.Add(plItem);
				}
			}
			m_PlaylistMenu.Items.Add(new ToolStripSeparator());

			moreSongsItem = new ToolStripMenuItem("Get More Songs");
			moreSongsItem.Click += new EventHandler(menuMoreSongs_Click);
			m_PlaylistMenu.Items.Add(moreSongsItem);
		}

        /// <summary>
        /// Makes the opening drop-down 20 px narrower.
        /// </summary>
        private void DropDown_Opening(object sender, CancelEventArgs e)
        {
            ToolStripDropDown tsdd = sender as ToolStripDropDown;
            if (tsdd != null)
            {
                Rectangle r = tsdd.Bounds;
                r.Width -= 20;
                tsdd.SetBounds( 0, 0, r.Width, 0, BoundsSpecified.Width );
            }
        }

		/// <summary>
		/// Get More Songs is disabled in trial mode. Check marks are refreshed each time the menu
		/// opens.
		/// </summary>
		private void m_PlaylistMenu_Opening(object sender, CancelEventArgs e)
		{
			if (moreSongsItem != null)
			{
				moreSongsItem.Enabled = !Program.s_bTrialMode;
			}
			ContextMenuStrip cms = sender as ContextMenuStrip;
			CheckActive(cms.Items);
		}

		/// <summary>
		/// Checks the item of the active song and of the active playlist, walking all submenus
		/// recursively. The master-list item is never checked.
		/// </summary>
		private void CheckActive(ToolStripItemCollection tsic)
		{
			foreach (ToolStripItem tsi in tsic)
			{
				if (tsi is ToolStripMenuItem)
				{
					ToolStripMenuItem mi = tsi as ToolStripMenuItem;
					if (mi.Tag != null)
					{
						if (mi.Tag is Song)
						{
							Song s = mi.Tag as Song;
							mi.Checked = s == m_ActiveSong;
						}
						else if (mi.Tag is Playlist && mi.Tag != m_AllSongzPlaylist)
						{
							Playlist p = mi.Tag as Playlist;
							mi.Checked = p == m_ActivePlaylist;
						}
					}
					CheckActive(mi.DropDownItems);
				}
			}
		}

		private void m_PlaylistMenu_MouseLeave(object sender, EventArgs e)
		{
			((ContextMenuStrip)sender).Close();
		}

        /// <summary>
        /// With an empty library, a dialog offers to open Options instead. Otherwise the menu,
        /// built on first use, opens at the cursor position translated into form coordinates.
        /// </summary>
        private void buttonSongs_Click(object sender, System.EventArgs e)
        {
			if (m_SongLibrary.Count <= 0)
			{
				MissingLibraryDlg mldlg = new MissingLibraryDlg();
				if (mldlg.ShowDialog() == DialogResult.OK)
				{
					menuPreferences_Click(null, null);
				}
				return;
			}

			if (m_PlaylistMenu == null)
			{
				BuildSongPlaylistMenu();
			}
			Button me = sender as Button;
			Point p;
            p = new Point { X = me.Location.X + ((Button)me).PointToClient(Cursor.Position).X, Y = me.Location.Y + ((Button)me).PointToClient(Cursor.Position).Y };
			m_PlaylistMenu.Show(this, p);
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
			Button me = sender as Button;
			Point p;
            p = new Point { X = me.Location.X + me.PointToClient(Cursor.Position).X, Y = me.Location.Y + me.PointToClient(Cursor.Position).Y };
			contextMenuHelp.Show(this, p);
        }

        private void buttonTools_Click(object sender, System.EventArgs e)
        {
			Button me = sender as Button;
			Point p;
            p = new Point { X = me.Location.X + me.PointToClient(Cursor.Position).X, Y = me.Location.Y + me.PointToClient(Cursor.Position).Y };
			contextMenuTools.Show(this, p);
        }

		/// <summary>
		/// Opens the song at m_nPlaylistIndex. Callers wrap the index into range first.
		/// </summary>
		private void SwitchSong()
		{
			OpenSongForPlaying(m_ActivePlaylist[m_nPlaylistIndex], false);
		}

		/// <summary>
		/// If the rhythm beam is playing, a single press stops the performance and clicks the
		/// rhythm button, and only a second press within 500 ms moves back. Otherwise the index
		/// moves back at once, wrapping from 0 to the last song. Tick counts are milliseconds
		/// truncated to uint.
		/// </summary>
		private void buttonPlaylistPrev_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
			{
				uint nCallTicks = (uint)(DateTime.Now.Ticks / 10000 );
				bool bInRhythm = (buttonRhythm.State == ButtonStates.BS_ACTIVE);
				if (!bInRhythm || ((nCallTicks - m_nLastPrevClick) < 500))
				{
					m_nPlaylistIndex--;

					if (m_nPlaylistIndex < 0 || m_nPlaylistIndex >= m_ActivePlaylist.Count)
					{
						m_nPlaylistIndex = m_ActivePlaylist.Count - 1;
					}
					s_Global.SetProgramNumber( m_nPlaylistIndex + 1 );
					SwitchSong();
				}
				else
				{
					m_ActiveSong.Program.StopPerformance();
					if (bInRhythm)
						buttonRhythm.PerformClick();
				}
				m_nLastPrevClick = nCallTicks;
			}
		}

		/// <summary>
		/// Moves forward, wrapping past the end to 0, and reports the one-based program number to
		/// the device before switching.
		/// </summary>
		private void buttonPlaylistNext_Click(object sender, System.EventArgs e)
		{
			if (m_ActivePlaylist == null)
			{
				return;
			}

			m_nPlaylistIndex++;
			if (m_nPlaylistIndex < 0 || m_nPlaylistIndex >= m_ActivePlaylist.Count)
			{
				m_nPlaylistIndex = 0;
			}
			s_Global.SetProgramNumber( m_nPlaylistIndex + 1 );
			SwitchSong();
		}

        /// <summary>
        /// Swaps units through the program, then refreshes the unit button and all beam labels.
        /// </summary>
        public void buttonUnit_Click(object sender, System.EventArgs e)
        {
            if (m_ActiveSong != null)
            {
                m_ActiveSong.Program.SwapBeams(true);
                SwapUnitButtons();
                UpdateBeamLabels(true);
            }
        }

		/// <summary>
		/// Maps unit and beam as ChangeBeam does, then sends an on followed by an off as a mouse
		/// click. Requires a loaded song and program.
		/// </summary>
		public void PerformBeamClick(int nUnit, int nBeam)
		{
			int swapBeams = m_ActiveSong.Program.AreBeamsSwapped();
			int ndx = nBeam + nUnit * BEAMS_PER_UNIT;
			int logical = Physical2Logical( m_BeamMap, ndx, swapBeams );

            int unit = 0;
            while (logical >= BEAMS_PER_UNIT)
            {
                logical -= BEAMS_PER_UNIT;
                unit++;
            }

            m_ActiveSong.Program.BeamOn((int)HBMainWin.BLOCK_MOUSE, unit, logical);
            m_ActiveSong.Program.BeamOff((int)HBMainWin.BLOCK_MOUSE, unit, logical);
		}

		/// <summary>
		/// Only six-beam devices act on the swap button, by clicking beam 4 of unit 0.
		/// </summary>
		private void buttonSwap_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong != null && m_ActiveSong.Program != null && SIXBEAM_U4 == BEAMS_PER_UNIT)
			{
				PerformBeamClick( 0, 4 );
			}
		}

        /// <summary>
        /// Clicks the rhythm beam of unit 0: beam 5 on six-beam devices and beam 7 on eight-beam
        /// devices.
        /// </summary>
        private void buttonRhythm_Click(object sender, System.EventArgs e)
        {
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
			{
                if (SIXBEAM_U4 == BEAMS_PER_UNIT)
                {
                    PerformBeamClick(0, 5);
                }
                else if (EIGHTBEAM_C6 == BEAMS_PER_UNIT)
                {
                    PerformBeamClick(0, 7);
                }
            }
		}

		/// <summary>
		/// After OK the menu is rebuilt. The active playlist is then either dropped or resynced,
		/// whichever the dialog reports.
		/// </summary>
		private void menuPlaylistManager_Click(object sender, EventArgs e)
		{
			PlaylistMngr plDlg = new PlaylistMngr();
            plDlg.Owner = this;
			if (DialogResult.OK == plDlg.ShowDialog())
			{
				BuildSongPlaylistMenu();
				if (plDlg.ActivePlaylistDeleted)
				{
					ActivePlaylistDeleted();
				}
				else if (plDlg.ActivePlaylistChanged)
				{
					ActivePlaylistChanged();
				}
			}
		}

        private void menuMoreSongs_Click(object sender, EventArgs e)
        {
            try
            {
                var psi = new ProcessStartInfo("http://www.product-site.example/beamzplayer-w7/getmoresongs");
                Process.Start(psi);
            }
            catch
            {
            }
        }

		public void OpenOptionsDlg()
		{
			menuPreferences_Click(null, null);
		}

		/// <summary>
		/// If Options changed the library folder, any performance is stopped, a running recording
		/// is saved, and the libraries are reloaded with a wait cursor.
		/// </summary>
		private void menuPreferences_Click(object sender, EventArgs e)
		{
			String sOldFolder = s_strHBFolder;
			Options diag = new Options();
			diag.Owner = this;
			diag.ShowDialog();
			if (sOldFolder != s_strHBFolder)
			{
				if (m_ActiveSong != null && m_ActiveSong.Program != null)
				{
					m_ActiveSong.Program.StopPerformance();
					if (m_ActiveSong.Program.GetRecordState() == HBMainWin.REC_RECORDING)
					{
						m_ActiveSong.Program.StopRecording();
						AutoSaveRecording();
					}
				}
				Cursor.Current = Cursors.WaitCursor;
				ReloadLibraries();
				SwapUnitButtons();
				SetupBeamDisplay();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Draws one of four backgrounds, scaled from the design rectangle to the client area,
		/// chosen by whether the program has composer notes, is freestyle, both, or neither.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			bool bFreestyle = false;
			bool bMusicNotes = false;
			if (m_ActiveSong != null && m_ActiveSong.Program != null)
			{
				if (m_ActiveSong.Program.HasComposerNotes())
				{
					bMusicNotes = true;
				}
				if (m_ActiveSong.Program.IsFreestyle())
				{
					bFreestyle = true;
				}
			}

			if (bMusicNotes && bFreestyle)
			{
				e.Graphics.DrawImage( s_FreestyleImpBitmap, ClientRectangle, R_MAIN_CLIENT, GraphicsUnit.Pixel );
				return;
			}

			if (bFreestyle)
			{
				e.Graphics.DrawImage( s_FreestyleOnlyBitmap, ClientRectangle, R_MAIN_CLIENT, GraphicsUnit.Pixel );
				return;
			}

			if (bMusicNotes)
			{
				e.Graphics.DrawImage( s_NotesOnlyBitmap, ClientRectangle, R_MAIN_CLIENT, GraphicsUnit.Pixel );
				return;
			}

			e.Graphics.DrawImage( s_ReadyBitmap, ClientRectangle, R_MAIN_CLIENT, GraphicsUnit.Pixel );
		}

		private void buttonResetTempo_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong != null)
			{
				m_ActiveSong.Program.SetMasterTempo( 0.0f );
			}
		}

		/// <summary>
		/// Syncs the custom preset check with the current view and enables it only for songs that
		/// have a custom layout. The cursor is also moved one pixel right.
		/// </summary>
		private void contextMenuTools_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			useCustomPresetToolStripMenuItem.Checked = m_bViewCustomLayout;
			useCustomPresetToolStripMenuItem.Enabled = m_ActiveSong != null && m_ActiveSong.HasCustomLayout();
			Point p = Cursor.Position;
			p.X += 1;
			Cursor.Position = p;
		}

		/// <summary>
		/// Toggling on applies the song's stored tempo, volume and beam map, and toggling off
		/// restores the program's own tempo, volume and the identity map. Outside the master list,
		/// the choice is saved in the playlist, and then labels, volumes and the back-end map are
		/// refreshed.
		/// </summary>
		private void useCustomPresetToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null)
			{
				return;
			}
			if (m_ActiveSong.HasCustomLayout())
			{
				m_bViewCustomLayout = !m_bViewCustomLayout;
				if (m_bViewCustomLayout)
				{
					m_ActiveSong.Program.SetMasterTempo( m_ActiveSong.m_fTempo );
					m_ActiveSong.Program.SetVolume( m_ActiveSong.m_nUserSongVolume );
					for (int i=0;i<TOTAL_BEAMS;++i)
					{
						m_BeamMap[i] = m_ActiveSong.m_BeamMap[i];
					}
				}
				else
				{
					m_ActiveSong.Program.SetMasterTempo( m_ActiveSong.Program.GetTempo() );
					m_ActiveSong.Program.SetVolume( m_ActiveSong.m_nVolume );
					ResetBeamMap(m_BeamMap);
				}
				if (m_ActivePlaylist != null && m_ActivePlaylist.Name != ALL_SONGS_PLAYLIST)
				{
					m_ActivePlaylist.SaveViewPreset( m_bViewCustomLayout, m_nPlaylistIndex, PlaylistFolder() );
				}
				DisplaySongTitle();
				UpdateMasterControls();
				UpdateBeamLabels( true );
				UpdateBeamVolumes();
				UpdateBackEndBeamMap();
			}
		}
		/// <summary>
		/// Swapping is turned off while the dialog runs and restored afterwards. The dialog gets
		/// the current map and offsets as both working and saved copies, and m_BeamMap is loaded
		/// from the song. OK writes the dialog's map and offsets to the window and the song,
		/// creating a preset file when something changed and deleting it otherwise. Cancel restores
		/// the saved tempo and volume.
		/// </summary>
		private void buttonCustomLayout_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null)
			{
				return;
			}

			int nSwapped = m_ActiveSong.Program.AreBeamsSwapped();
			if (nSwapped != 0)
			{
				m_ActiveSong.Program.SetSwappedBeams( 0 );
			}

			CustomLayout clout = new CustomLayout(this);
			clout.m_ActiveSong = m_ActiveSong;
			clout.m_SaveMasterTempo = m_ActiveSong.Program.GetTempo();
			clout.m_SaveSongVolume = m_ActiveSong.m_nUserSongVolume;
			for (int i=0;i<TOTAL_BEAMS;++i)
			{
				clout.m_BeamMap[i] = m_BeamMap[i];
				clout.m_SaveBeamMap[i] = m_BeamMap[i];
				clout.m_BeamVolumes[i] = m_BeamUserVolumeOffsets[i];
				clout.m_SaveBeamVolumes[i] = m_BeamUserVolumeOffsets[i];
				m_BeamMap[i] = m_ActiveSong.m_BeamMap[i];
			}


			if (clout.ShowDialog() == DialogResult.OK)
			{
				m_ActiveSong.m_fTempo = m_ActiveSong.Program.GetTempo();
				m_ActiveSong.m_nUserSongVolume = m_ActiveSong.Program.GetVolume();
				for (int i=0;i<s_MainWin.TOTAL_BEAMS;++i)
				{
					m_BeamMap[i] = clout.m_BeamMap[i];
					m_ActiveSong.m_BeamMap[i] = clout.m_BeamMap[i];
					m_BeamUserVolumeOffsets[i] = clout.m_BeamVolumes[i];
					m_ActiveSong.m_UserVolumes[i] = clout.m_BeamVolumes[i];
				}
				if (clout.SettingsAreChanged())		// check to see if there were actual changes
				{	
					m_ActiveSong.m_bCustomLayout = true;
					CreatePresetFile( m_ActiveSong );
				}
				else
				{
					m_ActiveSong.m_bCustomLayout = false;
					DeletePresetFile( m_ActiveSong );
				}
				UpdateSongPlaylistMenu();
				UpdateBackEndBeamMap();
			}
			else
			{
				m_ActiveSong.m_fTempo = clout.m_SaveMasterTempo;
				m_ActiveSong.m_nUserSongVolume = clout.m_SaveSongVolume;
				m_ActiveSong.Program.SetMasterTempo( m_ActiveSong.m_fTempo );
				m_ActiveSong.Program.SetVolume( m_ActiveSong.m_nUserSongVolume );
			}

			if (nSwapped != 0)
			{
				m_ActiveSong.Program.SetSwappedBeams( nSwapped );
			}
			SetupBeamDisplay();
			UpdatePreset();
            UpdateMasterControls();
		}

		private void jukeboxModeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Unloads every other song and clears the playlist state, so Next and Previous become
		/// disabled.
		/// </summary>
		public void ActivePlaylistDeleted()
		{
			UnloadSongs(m_ActiveSong);
			m_nPlaylistIndex = -1;
			m_ActivePlaylist = null;
			UpdatePlaylistButtons();
			DisplaySongTitle();
			DisplayActivePlaylist();
		}
		/// <summary>
		/// Keeps the index pointing at the active song's new position when it is still in the list.
		/// </summary>
		public void ActivePlaylistChanged()
		{
			int index = m_ActivePlaylist.GetIndexForSong( m_ActiveSong );
			if (index >= 0)
			{
				m_nPlaylistIndex = index;
			}
			DisplaySongTitle();
			LoadNextPrevSong();
		}
		private void registerBeamzToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            Registration.CheckRegistration(true);
		}

        private void userGuideToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("http://www.product-site.example/support/documentation/user-guide");
                Process.Start(psi);
            }
            catch
            {
                MessageBox.Show("Error accessing internet.  Please go to www.product-site.example/support/documentation.", "User Guide Unavailable");
            }
        }

		private void tutorialToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				ProcessStartInfo psi =new ProcessStartInfo("http://www.product-site.example/studio-tutorial");
				Process.Start(psi);
			}
			catch
			{
				MessageBox.Show( "The Beamz Studio Tutorial (Studio_Tutorial.chm) is missing!", "Missing File" );
			}
		}

        private void aboutBeamzPlayerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            AboutHB diag = new AboutHB();
            diag.ShowDialog();
        }

		/// <summary>
		/// On OK, every unit and beam gets its new keystroke and all settings are saved.
		/// </summary>
		private void mapBeamzToKeystrokesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            this.Update();
			Keystroker diag = new Keystroker();
			if (DialogResult.OK == diag.ShowDialog())
			{
				for (int i=0; i<BEAM_UNITS; ++i)
				{
					for (int j=0;j<BEAMS_PER_UNIT; ++j)
					{
						s_Global.SetBeamKeystroke( i, j, (int)diag.GetBeamKeystroke( i, j ) );
					}
				}
				SaveRegistrySettings();
			}
		}

		private void mapMIDIInputToBeamzToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Writes a Preset element holding the song name and GUID, a Master tempo and volume, then
		/// one BeamMapN and one VolumeN element per beam. The file sits beside the song with the
		/// preset extension, and the method returns false if anything fails.
		/// </summary>
		public bool CreatePresetFile(Song s)
		{
			try
			{
				XmlDocument xdoc = new XmlDocument();
				XmlDeclaration dec = xdoc.CreateXmlDeclaration("1.0", null, "yes");
				XmlElement root = xdoc.DocumentElement;
				xdoc.InsertBefore(dec, root);
				XmlElement node = xdoc.CreateElement("Preset");

				XmlElement osong = xdoc.CreateElement("Song");
				osong.SetAttribute("Name", s.m_strFriendlyName);
				osong.SetAttribute("GUID", s.m_strGUID);
				node.AppendChild(osong);

				XmlElement ostempo = xdoc.CreateElement("Master");
				ostempo.SetAttribute("Tempo", s.m_fTempo.ToString());
				ostempo.SetAttribute("Volume", s.m_nUserSongVolume.ToString());
				node.AppendChild(ostempo);

				for (int i=0; i<s_MainWin.TOTAL_BEAMS; ++i)
				{
					XmlElement obm = xdoc.CreateElement("BeamMap" + i.ToString());
					obm.SetAttribute("Map", s.m_BeamMap[i].ToString());
					node.AppendChild(obm);
				}
				for (int i=0; i<s_MainWin.TOTAL_BEAMS; ++i)
				{
					XmlElement obm = xdoc.CreateElement("Volume" + i.ToString());
					obm.SetAttribute("Vol", s.m_UserVolumes[i].ToString());
					node.AppendChild(obm);
				}
				xdoc.AppendChild(node);
				String strFile = s.m_strFilePath.Replace( FILEEXT_SONG, FILEEXT_PRESET );
				xdoc.Save( strFile );
				return(true);
			}
			catch
			{
				return(false);
			}
		}

		/// <summary>
		/// Removes the preset file derived from the song path, ignoring any error.
		/// </summary>
		public void DeletePresetFile(Song s)
		{
			try
			{
				String strPath = s.m_strFilePath.Replace( FILEEXT_SONG, FILEEXT_PRESET );
				File.Delete( strPath );
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the composer notes in a modal dialog owned by this window.
		/// </summary>
		private void buttonComposerNotes_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				return;
			}

			ComposerNotes cnotes = new ComposerNotes();
			cnotes.Owner = this;
			cnotes.SetNotes( m_ActiveSong.Program.GetComposerNotes() );
			cnotes.ShowDialog();
		}

		/// <summary>
		/// Beams are deactivated for the whole operation and reactivated at the end. With the
		/// button showing REMOVE, the media is removed, a non-zero code is reported, and the video
		/// window is closed. Otherwise a file is chosen and imported, and the button text flips to
		/// match the result.
		/// </summary>
		private void buttonFreestyleDrop_Click(object sender, System.EventArgs e)
		{
			if (m_ActiveSong == null || m_ActiveSong.Program == null)
			{
				return;
			}

            ActivateBeams(false);
            if (buttonFreestyleDrop.Text == "REMOVE")
            {
                uint ndx = m_ActiveSong.Program.RemoveFreestyleMedia();
                if (ndx != 0)
                {
                    MessageBox.Show(String.Format("Unable to remove segment: error {0:D}", ndx), "Freestyle Song");
                }
                CloseVideoWindow();
                buttonFreestyleDrop.Text = "IMPORT";
                buttonFreestyleDrop.State = ButtonStates.BS_READY;
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.ReadOnlyChecked = false;
                dlg.ShowHelp = false;
                dlg.ShowReadOnly = false;
                dlg.SupportMultiDottedExtensions = true;
                dlg.ValidateNames = true;
                dlg.Multiselect = false;
                dlg.Filter = @"Music Files (*.mp3;*.mp4;*.m4a;*.mpg;*.wav;*.wma)|*.mp3;*.mp4;*.m4a;*.mpg;*.wav;*.wma|Video Files (*.avi;*.qt;*.mov;*.mpg;*.mpeg;*.m4v;*.m1v;*.wmv)|*.avi;*.mpg;*.mpeg;*.m4v;*.m1v;*.wmv|Media Files (Audio and Video)|*.mp3;*.mp4;*.m4a;*.mpg;*.wav;*.wma;*.avi;*.mpg;*.mpeg;*.m4v;*.m1v;*.wmv|All Files (*.*)|*.*";
                dlg.FilterIndex = 3;
                dlg.Title = "Import Freestyle Song";
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;
                    if (!m_ActiveSong.Program.ImportFreestyleMedia(dlg.FileName, Path.GetFileNameWithoutExtension(dlg.FileName)))
                    {
                        MessageBox.Show("Unable to load media file:\n" + dlg.FileName, "Freestyle Song");
                        buttonFreestyleDrop.State = ButtonStates.BS_READY;
                    }
                    else
                    {
                        buttonFreestyleDrop.Text = "REMOVE";
                        buttonFreestyleDrop.State = ButtonStates.BS_ACTIVE;
                    }
                    Cursor = Cursors.Default;
                }
            }
            ActivateBeams(true);
		}

        private void buttonGetMore_Click(object sender, EventArgs e)
        {
            try
            {
                var psi = new ProcessStartInfo("http://www.product-site.example/free-songs");
                Process.Start(psi);
            }
            catch
            {
            }
        }

        private void buttonGetFreeSongs_Click(object sender, EventArgs e)
        {
            try
            {
                var psi = new ProcessStartInfo("http://www.product-site.example/free-songs");
                Process.Start(psi);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer components when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private System.ComponentModel.IContainer components;
		private HBTextBox labelProgram;
		private HBTextBox labelSongPos;
		private HBTextBox labelSectionTime;
		private FourStateButton buttonPlaylistNext;
		private FourStateButton buttonPlaylistPrev;
		private FourStateButton buttonSongs;
		private FourStateButton buttonHelp;
		private FourStateButton buttonTools;
		private System.Windows.Forms.ContextMenuStrip contextMenuTools;
		private System.Windows.Forms.ToolStripMenuItem menuPlaylistManager;
		private System.Windows.Forms.ToolStripMenuItem menuPreferences;
		private System.Windows.Forms.ContextMenuStrip contextMenuToolsLayout;
		private System.Windows.Forms.ToolStripMenuItem saveCustomChangesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cancelCustomChangesToolStripMenuItem;
		private HBTextBox labelSongTime;
		private FourStateButton buttonCustomLayout;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem useCustomPresetToolStripMenuItem;
		private System.Windows.Forms.ToolTip toolTipLayout;
		private System.Windows.Forms.ContextMenuStrip contextMenuHelp;
		private System.Windows.Forms.ToolStripMenuItem aboutBeamzPlayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem registerBeamzToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mapMIDIInputToBeamzToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tutorialToolStripMenuItem;
		private HBPanel panel1;
		private HBPanel panel2;
		private HBPanel panel3;
		private HBPanel panel4;
		private FreestyleButton buttonFreestyleDrop;
		private SongNotesButton buttonComposerNotes;
		private HBTextBox buttonGetMoreSongs;
		private HBTextBox buttonGetFreeSongs;
		private HBTextBox labelPlaylist;
		private System.Windows.Forms.ContextMenuStrip contextMenuHelpLMM;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HBMainWin));
            this.contextMenuTools = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.useCustomPresetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPlaylistManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mapMIDIInputToBeamzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuToolsLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveCustomChangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelCustomChangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipLayout = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tutorialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.registerBeamzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutBeamzPlayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new HBPanel();
            this.panel2 = new HBPanel();
            this.panel3 = new HBPanel();
            this.panel4 = new HBPanel();
            this.contextMenuHelpLMM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.labelPlaylist = new HBTextBox();
            this.buttonGetFreeSongs = new HBTextBox();
            this.buttonComposerNotes = new SongNotesButton();
            this.buttonFreestyleDrop = new FreestyleButton();
            this.labelSongTime = new HBTextBox();
            this.buttonCustomLayout = new FourStateButton();
            this.buttonTools = new FourStateButton();
            this.buttonSongs = new FourStateButton();
            this.buttonGetMoreSongs = new HBTextBox();
            this.buttonHelp = new FourStateButton();
            this.buttonPlaylistPrev = new FourStateButton();
            this.buttonPlaylistNext = new FourStateButton();
            this.labelSectionTime = new HBTextBox();
            this.labelSongPos = new HBTextBox();
            this.labelProgram = new HBTextBox();
            this.contextMenuTools.SuspendLayout();
            this.contextMenuToolsLayout.SuspendLayout();
            this.contextMenuHelp.SuspendLayout();
            this.contextMenuHelpLMM.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuTools
            // 
            this.contextMenuTools.Font = new System.Drawing.Font("Arial", 9.75F);
            this.contextMenuTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.useCustomPresetToolStripMenuItem,
            this.toolStripSeparator1,
            this.menuPlaylistManager,
            this.menuPreferences,
            this.toolStripSeparator2,
            this.mapMIDIInputToBeamzToolStripMenuItem});
            this.contextMenuTools.Name = "contextMenuStrip1";
            this.contextMenuTools.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuTools.ShowCheckMargin = true;
            this.contextMenuTools.ShowImageMargin = false;
            this.contextMenuTools.Size = new System.Drawing.Size(236, 104);
            // 
            // useCustomPresetToolStripMenuItem
            // 
            this.useCustomPresetToolStripMenuItem.CheckOnClick = true;
            this.useCustomPresetToolStripMenuItem.Name = "useCustomPresetToolStripMenuItem";
            this.useCustomPresetToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.useCustomPresetToolStripMenuItem.Text = "Use Custom Preset";
            this.useCustomPresetToolStripMenuItem.Click += new System.EventHandler(this.useCustomPresetToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(232, 6);
            // 
            // menuPlaylistManager
            // 
            this.menuPlaylistManager.Name = "menuPlaylistManager";
            this.menuPlaylistManager.Size = new System.Drawing.Size(235, 22);
            this.menuPlaylistManager.Text = "Manage Playlists...";
            this.menuPlaylistManager.Click += new System.EventHandler(this.menuPlaylistManager_Click);
            // 
            // menuPreferences
            // 
            this.menuPreferences.Name = "menuPreferences";
            this.menuPreferences.Size = new System.Drawing.Size(235, 22);
            this.menuPreferences.Text = "Options...";
            this.menuPreferences.Click += new System.EventHandler(this.menuPreferences_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(232, 6);
            // 
            // mapMIDIInputToBeamzToolStripMenuItem
            // 
            this.mapMIDIInputToBeamzToolStripMenuItem.Name = "mapMIDIInputToBeamzToolStripMenuItem";
            this.mapMIDIInputToBeamzToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.mapMIDIInputToBeamzToolStripMenuItem.Text = "Map MIDI Input to Beamz...";
            this.mapMIDIInputToBeamzToolStripMenuItem.Click += new System.EventHandler(this.mapMIDIInputToBeamzToolStripMenuItem_Click);
            // 
            // contextMenuToolsLayout
            // 
            this.contextMenuToolsLayout.Font = new System.Drawing.Font("Arial", 9.75F);
            this.contextMenuToolsLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveCustomChangesToolStripMenuItem,
            this.cancelCustomChangesToolStripMenuItem});
            this.contextMenuToolsLayout.Name = "contextMenuToolsLayout";
            this.contextMenuToolsLayout.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuToolsLayout.Size = new System.Drawing.Size(221, 48);
            // 
            // saveCustomChangesToolStripMenuItem
            // 
            this.saveCustomChangesToolStripMenuItem.Name = "saveCustomChangesToolStripMenuItem";
            this.saveCustomChangesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.saveCustomChangesToolStripMenuItem.Text = "Save Custom Changes";
            // 
            // cancelCustomChangesToolStripMenuItem
            // 
            this.cancelCustomChangesToolStripMenuItem.Name = "cancelCustomChangesToolStripMenuItem";
            this.cancelCustomChangesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.cancelCustomChangesToolStripMenuItem.Text = "Cancel Custom Changes";
            // 
            // contextMenuHelp
            // 
            this.contextMenuHelp.Font = new System.Drawing.Font("Arial", 9.75F);
            this.contextMenuHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tutorialToolStripMenuItem,
            this.userGuideToolStripMenuItem,
            this.toolStripSeparator4,
            this.registerBeamzToolStripMenuItem,
            this.aboutBeamzPlayerToolStripMenuItem});
            this.contextMenuHelp.Name = "contextMenuStrip1";
            this.contextMenuHelp.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuHelp.ShowCheckMargin = true;
            this.contextMenuHelp.ShowImageMargin = false;
            this.contextMenuHelp.Size = new System.Drawing.Size(182, 98);
            // 
            // tutorialToolStripMenuItem
            // 
            this.tutorialToolStripMenuItem.Name = "tutorialToolStripMenuItem";
            this.tutorialToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.tutorialToolStripMenuItem.Text = "Tutorial...";
            this.tutorialToolStripMenuItem.Click += new System.EventHandler(this.tutorialToolStripMenuItem_Click);
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.userGuideToolStripMenuItem.Text = "User Guide...";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(178, 6);
            // 
            // registerBeamzToolStripMenuItem
            // 
            this.registerBeamzToolStripMenuItem.Name = "registerBeamzToolStripMenuItem";
            this.registerBeamzToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.registerBeamzToolStripMenuItem.Text = "Register Beamz...";
            this.registerBeamzToolStripMenuItem.Click += new System.EventHandler(this.registerBeamzToolStripMenuItem_Click);
            // 
            // aboutBeamzPlayerToolStripMenuItem
            // 
            this.aboutBeamzPlayerToolStripMenuItem.Name = "aboutBeamzPlayerToolStripMenuItem";
            this.aboutBeamzPlayerToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.aboutBeamzPlayerToolStripMenuItem.Text = "About Beamz...";
            this.aboutBeamzPlayerToolStripMenuItem.Click += new System.EventHandler(this.aboutBeamzPlayerToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(30, 30);
            this.panel1.TabIndex = 128;
            this.panel1.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Location = new System.Drawing.Point(970, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 30);
            this.panel2.TabIndex = 129;
            this.panel2.UseVisualStyleBackColor = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Location = new System.Drawing.Point(0, 539);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(30, 30);
            this.panel3.TabIndex = 129;
            this.panel3.UseVisualStyleBackColor = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Location = new System.Drawing.Point(973, 539);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(30, 30);
            this.panel4.TabIndex = 129;
            this.panel4.UseVisualStyleBackColor = false;
            // 
            // contextMenuHelpLMM
            // 
            this.contextMenuHelpLMM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuHelpLMM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem4});
            this.contextMenuHelpLMM.Name = "contextMenuStrip1";
            this.contextMenuHelpLMM.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuHelpLMM.ShowCheckMargin = true;
            this.contextMenuHelpLMM.ShowImageMargin = false;
            this.contextMenuHelpLMM.Size = new System.Drawing.Size(266, 48);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem2.Text = "Users Guide...";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem4.Text = "About Laser Music Maker...";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.aboutBeamzPlayerToolStripMenuItem_Click);
            // 
            // labelPlaylist
            // 
            this.labelPlaylist.Alignment = System.Drawing.StringAlignment.Center;
            this.labelPlaylist.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelPlaylist.BackColor = System.Drawing.Color.Transparent;
            this.labelPlaylist.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(206)))), ((int)(((byte)(250)))));
            this.labelPlaylist.Location = new System.Drawing.Point(439, 0);
            this.labelPlaylist.Name = "labelPlaylist";
            this.labelPlaylist.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.labelPlaylist.Size = new System.Drawing.Size(200, 30);
            this.labelPlaylist.TabIndex = 135;
            this.labelPlaylist.Text = "Master";
            this.labelPlaylist.UseMnemonic = false;
            // 
            // buttonGetFreeSongs
            // 
            this.buttonGetFreeSongs.Alignment = System.Drawing.StringAlignment.Center;
            this.buttonGetFreeSongs.BackColor = System.Drawing.Color.Transparent;
            this.buttonGetFreeSongs.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonGetFreeSongs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(218)))), ((int)(((byte)(244)))));
            this.buttonGetFreeSongs.Location = new System.Drawing.Point(36, 558);
            this.buttonGetFreeSongs.Name = "buttonGetFreeSongs";
            this.buttonGetFreeSongs.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonGetFreeSongs.Size = new System.Drawing.Size(140, 30);
            this.buttonGetFreeSongs.TabIndex = 134;
            this.buttonGetFreeSongs.Text = "Get Free Songs";
            this.buttonGetFreeSongs.UseMnemonic = false;
            this.buttonGetFreeSongs.Click += new System.EventHandler(this.buttonGetFreeSongs_Click);
            // 
            // buttonComposerNotes
            // 
            this.buttonComposerNotes.BackgroundImage = global::GalnoFen.Properties.Resources.SongNotesBackReady;
            this.buttonComposerNotes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonComposerNotes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonComposerNotes.FontReferenceControl = null;
            this.buttonComposerNotes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonComposerNotes.Location = new System.Drawing.Point(648, 415);
            this.buttonComposerNotes.Name = "buttonComposerNotes";
            this.buttonComposerNotes.RecordButton = false;
            this.buttonComposerNotes.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonComposerNotes.Size = new System.Drawing.Size(91, 47);
            this.buttonComposerNotes.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonComposerNotes.SystemDraw = false;
            this.buttonComposerNotes.TabIndex = 132;
            this.buttonComposerNotes.Text = "Notes";
            this.buttonComposerNotes.TransportControl = false;
            this.buttonComposerNotes.UseVisualStyleBackColor = true;
            this.buttonComposerNotes.VolumeButton = false;
            this.buttonComposerNotes.Click += new System.EventHandler(this.buttonComposerNotes_Click);
            // 
            // buttonFreestyleDrop
            // 
            this.buttonFreestyleDrop.BackgroundImage = global::GalnoFen.Properties.Resources.FreeButtonTallReady;
            this.buttonFreestyleDrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFreestyleDrop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFreestyleDrop.FontReferenceControl = null;
            this.buttonFreestyleDrop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFreestyleDrop.Location = new System.Drawing.Point(181, 415);
            this.buttonFreestyleDrop.Name = "buttonFreestyleDrop";
            this.buttonFreestyleDrop.RecordButton = false;
            this.buttonFreestyleDrop.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonFreestyleDrop.Size = new System.Drawing.Size(115, 35);
            this.buttonFreestyleDrop.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonFreestyleDrop.SystemDraw = false;
            this.buttonFreestyleDrop.TabIndex = 130;
            this.buttonFreestyleDrop.Text = "Freestyle";
            this.buttonFreestyleDrop.TransportControl = false;
            this.buttonFreestyleDrop.UseVisualStyleBackColor = true;
            this.buttonFreestyleDrop.VolumeButton = false;
            this.buttonFreestyleDrop.Click += new System.EventHandler(this.buttonFreestyleDrop_Click);
            // 
            // labelSongTime
            // 
            this.labelSongTime.Alignment = System.Drawing.StringAlignment.Center;
            this.labelSongTime.BackColor = System.Drawing.Color.Transparent;
            this.labelSongTime.Enabled = false;
            this.labelSongTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelSongTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.labelSongTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSongTime.Location = new System.Drawing.Point(518, 57);
            this.labelSongTime.Name = "labelSongTime";
            this.labelSongTime.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.labelSongTime.Size = new System.Drawing.Size(90, 20);
            this.labelSongTime.TabIndex = 126;
            this.labelSongTime.Text = "labelSongTime";
            this.labelSongTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSongTime.UseMnemonic = false;
            // 
            // buttonCustomLayout
            // 
            this.buttonCustomLayout.BackColor = System.Drawing.Color.Transparent;
            this.buttonCustomLayout.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonCustomLayout.FontReferenceControl = null;
            this.buttonCustomLayout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonCustomLayout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCustomLayout.Location = new System.Drawing.Point(14, 205);
            this.buttonCustomLayout.Name = "buttonCustomLayout";
            this.buttonCustomLayout.RecordButton = false;
            this.buttonCustomLayout.ReferenceFrame = new System.Drawing.Rectangle(14, 205, 75, 29);
            this.buttonCustomLayout.Size = new System.Drawing.Size(75, 29);
            this.buttonCustomLayout.State = GalnoFen.HBMainWin.ButtonStates.BS_READY;
            this.buttonCustomLayout.SystemDraw = false;
            this.buttonCustomLayout.TabIndex = 127;
            this.buttonCustomLayout.TransportControl = false;
            this.buttonCustomLayout.UseVisualStyleBackColor = true;
            this.buttonCustomLayout.VolumeButton = false;
            this.buttonCustomLayout.Click += new System.EventHandler(this.buttonCustomLayout_Click);
            // 
            // buttonTools
            // 
            this.buttonTools.BackColor = System.Drawing.Color.Transparent;
            this.buttonTools.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonTools.FontReferenceControl = null;
            this.buttonTools.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonTools.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonTools.Location = new System.Drawing.Point(14, 147);
            this.buttonTools.Name = "buttonTools";
            this.buttonTools.RecordButton = false;
            this.buttonTools.ReferenceFrame = new System.Drawing.Rectangle(14, 147, 75, 29);
            this.buttonTools.Size = new System.Drawing.Size(75, 29);
            this.buttonTools.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonTools.SystemDraw = false;
            this.buttonTools.TabIndex = 109;
            this.buttonTools.TransportControl = false;
            this.buttonTools.UseVisualStyleBackColor = true;
            this.buttonTools.VolumeButton = false;
            this.buttonTools.Click += new System.EventHandler(this.buttonTools_Click);
            // 
            // buttonSongs
            // 
            this.buttonSongs.BackColor = System.Drawing.Color.Transparent;
            this.buttonSongs.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonSongs.FontReferenceControl = null;
            this.buttonSongs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonSongs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSongs.Location = new System.Drawing.Point(14, 118);
            this.buttonSongs.Name = "buttonSongs";
            this.buttonSongs.RecordButton = false;
            this.buttonSongs.ReferenceFrame = new System.Drawing.Rectangle(14, 118, 75, 29);
            this.buttonSongs.Size = new System.Drawing.Size(75, 29);
            this.buttonSongs.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonSongs.SystemDraw = false;
            this.buttonSongs.TabIndex = 107;
            this.buttonSongs.TransportControl = false;
            this.buttonSongs.UseVisualStyleBackColor = true;
            this.buttonSongs.VolumeButton = false;
            this.buttonSongs.Click += new System.EventHandler(this.buttonSongs_Click);
            // 
            // buttonGetMoreSongs
            // 
            this.buttonGetMoreSongs.Alignment = System.Drawing.StringAlignment.Center;
            this.buttonGetMoreSongs.BackColor = System.Drawing.Color.Transparent;
            this.buttonGetMoreSongs.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonGetMoreSongs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(218)))), ((int)(((byte)(244)))));
            this.buttonGetMoreSongs.Location = new System.Drawing.Point(817, 558);
            this.buttonGetMoreSongs.Name = "buttonGetMoreSongs";
            this.buttonGetMoreSongs.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonGetMoreSongs.Size = new System.Drawing.Size(140, 30);
            this.buttonGetMoreSongs.TabIndex = 133;
            this.buttonGetMoreSongs.Text = "Get More Songs";
            this.buttonGetMoreSongs.UseMnemonic = false;
            this.buttonGetMoreSongs.Click += new System.EventHandler(this.buttonGetMore_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.BackColor = System.Drawing.Color.Transparent;
            this.buttonHelp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonHelp.FontReferenceControl = null;
            this.buttonHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonHelp.Location = new System.Drawing.Point(14, 176);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.RecordButton = false;
            this.buttonHelp.ReferenceFrame = new System.Drawing.Rectangle(14, 176, 75, 29);
            this.buttonHelp.Size = new System.Drawing.Size(75, 29);
            this.buttonHelp.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonHelp.SystemDraw = false;
            this.buttonHelp.TabIndex = 108;
            this.buttonHelp.TransportControl = false;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.VolumeButton = false;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonPlaylistPrev
            // 
            this.buttonPlaylistPrev.BackColor = System.Drawing.Color.Transparent;
            this.buttonPlaylistPrev.FontReferenceControl = null;
            this.buttonPlaylistPrev.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonPlaylistPrev.Location = new System.Drawing.Point(679, 51);
            this.buttonPlaylistPrev.Name = "buttonPlaylistPrev";
            this.buttonPlaylistPrev.RecordButton = false;
            this.buttonPlaylistPrev.ReferenceFrame = new System.Drawing.Rectangle(679, 51, 21, 22);
            this.buttonPlaylistPrev.Size = new System.Drawing.Size(21, 22);
            this.buttonPlaylistPrev.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonPlaylistPrev.SystemDraw = false;
            this.buttonPlaylistPrev.TabIndex = 95;
            this.buttonPlaylistPrev.TransportControl = false;
            this.buttonPlaylistPrev.UseVisualStyleBackColor = false;
            this.buttonPlaylistPrev.VolumeButton = false;
            // 
            // buttonPlaylistNext
            // 
            this.buttonPlaylistNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonPlaylistNext.FontReferenceControl = null;
            this.buttonPlaylistNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonPlaylistNext.Location = new System.Drawing.Point(679, 29);
            this.buttonPlaylistNext.Name = "buttonPlaylistNext";
            this.buttonPlaylistNext.RecordButton = false;
            this.buttonPlaylistNext.ReferenceFrame = new System.Drawing.Rectangle(679, 29, 21, 22);
            this.buttonPlaylistNext.Size = new System.Drawing.Size(21, 22);
            this.buttonPlaylistNext.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonPlaylistNext.SystemDraw = false;
            this.buttonPlaylistNext.TabIndex = 94;
            this.buttonPlaylistNext.TransportControl = false;
            this.buttonPlaylistNext.UseVisualStyleBackColor = false;
            this.buttonPlaylistNext.VolumeButton = false;
            // 
            // labelSectionTime
            // 
            this.labelSectionTime.Alignment = System.Drawing.StringAlignment.Center;
            this.labelSectionTime.BackColor = System.Drawing.Color.Transparent;
            this.labelSectionTime.Enabled = false;
            this.labelSectionTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelSectionTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.labelSectionTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSectionTime.Location = new System.Drawing.Point(278, 57);
            this.labelSectionTime.Name = "labelSectionTime";
            this.labelSectionTime.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.labelSectionTime.Size = new System.Drawing.Size(90, 20);
            this.labelSectionTime.TabIndex = 47;
            this.labelSectionTime.Text = "hbLabel1";
            this.labelSectionTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSectionTime.UseMnemonic = false;
            // 
            // labelSongPos
            // 
            this.labelSongPos.Alignment = System.Drawing.StringAlignment.Center;
            this.labelSongPos.BackColor = System.Drawing.Color.Transparent;
            this.labelSongPos.Enabled = false;
            this.labelSongPos.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelSongPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.labelSongPos.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSongPos.Location = new System.Drawing.Point(367, 57);
            this.labelSongPos.Name = "labelSongPos";
            this.labelSongPos.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.labelSongPos.Size = new System.Drawing.Size(152, 20);
            this.labelSongPos.TabIndex = 46;
            this.labelSongPos.Text = "hbLabel1";
            this.labelSongPos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSongPos.UseMnemonic = false;
            // 
            // labelProgram
            // 
            this.labelProgram.Alignment = System.Drawing.StringAlignment.Center;
            this.labelProgram.BackColor = System.Drawing.Color.Transparent;
            this.labelProgram.Enabled = false;
            this.labelProgram.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.labelProgram.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.labelProgram.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProgram.Location = new System.Drawing.Point(213, 25);
            this.labelProgram.Name = "labelProgram";
            this.labelProgram.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.labelProgram.Size = new System.Drawing.Size(460, 29);
            this.labelProgram.TabIndex = 27;
            this.labelProgram.Text = "00 -- RipHop";
            this.labelProgram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelProgram.UseMnemonic = false;
            // 
            // HBMainWin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelPlaylist);
            this.Controls.Add(this.buttonGetFreeSongs);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelSongTime);
            this.Controls.Add(this.buttonCustomLayout);
            this.Controls.Add(this.buttonTools);
            this.Controls.Add(this.buttonComposerNotes);
            this.Controls.Add(this.buttonFreestyleDrop);
            this.Controls.Add(this.buttonSongs);
            this.Controls.Add(this.buttonGetMoreSongs);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonPlaylistPrev);
            this.Controls.Add(this.buttonPlaylistNext);
            this.Controls.Add(this.labelSectionTime);
            this.Controls.Add(this.labelSongPos);
            this.Controls.Add(this.labelProgram);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "HBMainWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beamz®";
            this.Load += new System.EventHandler(this.HBMainWin_Load);
            this.contextMenuTools.ResumeLayout(false);
            this.contextMenuToolsLayout.ResumeLayout(false);
            this.contextMenuHelp.ResumeLayout(false);
            this.contextMenuHelpLMM.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Lets other windows send key events through this window's beam key handling.
        /// </summary>
        public void ForwardKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        public void ForwardKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        #region Video Window

        /// <summary>
        /// Stops the video window before the form closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (m_VideoWindow != null)
            {
                m_VideoWindow.ShutDown();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Shown only for an active song with video. Stored bounds are read, and the width is
        /// recomputed from the stored height and the preferred aspect: height 100 at 640x480 gives
        /// 133. The program is then given the window handle and client size and stopped. Otherwise
        /// the window is hidden, and any error is swallowed.
        /// </summary>
        public void SetupVideo(bool bActive)
        {
            try
            {
                if (bActive && m_ActiveSong != null && m_ActiveSong.Program != null && (m_ActiveSong.Program.HasVideo() || m_ActiveSong.Program.HasFreestyleVideo()))
                {
                    ReadVideoRegistrySettings();

                    if (m_VideoWindow == null)
                    {
                        m_VideoWindow = new VideoWindow();
                    }

                    m_VideoWindow.AspectRatio = m_ActiveSong.Program.GetPreferredVideoWidth()/(float)m_ActiveSong.Program.GetPreferredVideoHeight();
                    m_VideoWindow.Owner = this;
                    m_VideoWindow.MainWin = this;
                    m_VideoWindow.Text = m_ActiveSong.m_strFriendlyName;
                    m_nVideoWidth = (int)(m_nVideoHeight * m_VideoWindow.AspectRatio + 0.5f);
                    m_VideoWindow.SetDesktopBounds(m_nVideoLeft, m_nVideoTop, m_nVideoWidth, m_nVideoHeight);
                    m_VideoWindow.Show();
                    m_ActiveSong.Program.SetVideoOwner((uint)(int)m_VideoWindow.Handle, m_VideoWindow.ClientSize.Width, m_VideoWindow.ClientSize.Height);
                    m_ActiveSong.Program.StopSong();
                }
                else
                {
                    if (m_VideoWindow != null)
                    {
                        m_VideoWindow.Hide();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops and closes the video window. OnVideoClosed then clears the field.
        /// </summary>
        public void CloseVideoWindow()
        {
            if (m_VideoWindow != null)
            {
                m_VideoWindow.ShutDown();
                m_VideoWindow.Close();
            }
        }

        /// <summary>
        /// Shows or hides the existing video window to follow the main window. It always hides when
        /// the song has no video.
        /// </summary>
        private void ShowVideoWindow(bool bShow)
        {
            if (m_VideoWindow == null)
            {
                return;
            }
            try
            {
                if (m_ActiveSong != null && m_ActiveSong.Program != null && (m_ActiveSong.Program.HasVideo() || m_ActiveSong.Program.HasFreestyleVideo()))
                {
                    if (bShow && !m_VideoWindow.Visible)
                    {
                        m_VideoWindow.Show();
                    }
                    else if (!bShow)
                    {
                        m_VideoWindow.Hide();
                    }
                }
                else
                {
                    m_VideoWindow.Hide();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Bounds are saved only in normal state, so minimized or maximized sizes are not stored.
        /// </summary>
        public void OnVideoResizeEnd()
        {
            if (m_VideoWindow.WindowState == FormWindowState.Normal)
            {
                SaveVideoRegistrySettings();
            }
        }

        /// <summary>
        /// Tells the program its video target is gone and drops the reference, so SetupVideo
        /// creates a new window next time.
        /// </summary>
        public void OnVideoClosed()
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_ActiveSong.Program.DeactivateVideo();
            }
            m_VideoWindow = null;
        }

        /// <summary>
        /// The program resizes its video to the new client area before the bounds are saved.
        /// </summary>
        public void OnVideoSizeChanged()
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null)
            {
                m_ActiveSong.Program.ResizeVideo(m_VideoWindow.ClientSize.Width, m_VideoWindow.ClientSize.Height);
            }
            if (m_VideoWindow.WindowState == FormWindowState.Normal)
            {
                SaveVideoRegistrySettings();
            }
        }

        /// <summary>
        /// Asks the program to redraw the video only while the video is not playing.
        /// </summary>
        public void OnVideoLocationChanged()
        {
            if (m_ActiveSong != null && m_ActiveSong.Program != null && !m_ActiveSong.Program.VideoPlaying())
            {
                m_ActiveSong.Program.RefreshVideo();
            }
            if (m_VideoWindow.WindowState == FormWindowState.Normal)
            {
                SaveVideoRegistrySettings();
            }
        }

        /// <summary>
        /// Defaults to the bottom-right corner of the working area and then reads the stored
        /// values. A stored position not inside some working area with 10 px to spare is moved 20
        /// px into the primary screen.
        /// </summary>
        private void ReadVideoRegistrySettings()
        {
            m_nVideoTop = (SystemInformation.WorkingArea.Bottom - DEFAULT_VIDEO_HEIGHT);
            m_nVideoLeft = (SystemInformation.WorkingArea.Right - DEFAULT_VIDEO_WIDTH);
            m_nVideoWidth = DEFAULT_VIDEO_WIDTH;
            m_nVideoHeight = DEFAULT_VIDEO_HEIGHT;

            RegistryKey HBData;
            try
            {
                HBData = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey( BEAMZ_SUBKEY );
                m_nVideoTop = (int)HBData.GetValue("VideoTop", m_nVideoTop);
                m_nVideoLeft = (int)HBData.GetValue("VideoLeft", m_nVideoLeft);
                m_nVideoWidth = (int)HBData.GetValue("VideoWidth", m_nVideoWidth);
                m_nVideoHeight = (int)HBData.GetValue("VideoHeight", m_nVideoHeight);
            }
            catch
            {
            }

            Screen[] screens = Screen.AllScreens;
            int nEndScreen = screens.GetUpperBound(0);
            bool bFound = false;
            for (int s = 0; s <= nEndScreen; ++s)
            {
                if (m_nVideoLeft >= screens[s].WorkingArea.Left && m_nVideoLeft < (screens[s].WorkingArea.Right - 10)
                    && m_nVideoTop >= screens[s].WorkingArea.Top && m_nVideoTop < (screens[s].WorkingArea.Bottom - 10))
                {
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
            {
                m_nVideoLeft = Screen.PrimaryScreen.WorkingArea.Left + 20;
                m_nVideoTop = Screen.PrimaryScreen.WorkingArea.Top + 20;
            }
        }

        /// <summary>
        /// Reads the window's current desktop bounds into the fields before writing them to the
        /// registry.
        /// </summary>
        public void SaveVideoRegistrySettings()
        {
            m_nVideoTop = m_VideoWindow.DesktopLocation.Y;
            m_nVideoLeft = m_VideoWindow.DesktopLocation.X;
            m_nVideoWidth = m_VideoWindow.DesktopBounds.Width;
            m_nVideoHeight = m_VideoWindow.DesktopBounds.Height;

            RegistryKey HBData;
            try
            {
                HBData = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey( BEAMZ_SUBKEY );
                HBData.SetValue("VideoTop", m_nVideoTop, RegistryValueKind.DWord);
                HBData.SetValue("VideoLeft", m_nVideoLeft, RegistryValueKind.DWord);
                HBData.SetValue("VideoWidth", m_nVideoWidth, RegistryValueKind.DWord);
                HBData.SetValue("VideoHeight", m_nVideoHeight, RegistryValueKind.DWord);
            }
            catch
            {
            }
        }

        #endregion

        #region Delegates

        public delegate void OnTimerDelegate();
        /// <summary>
        /// Runs on a thread-pool thread and calls Invoke so TimerEventHandler runs on the UI
        /// thread. Exceptions are swallowed. TimerEventHandler restarts the timer itself, so if it
        /// fails before doing so, the timer stays stopped.
        /// </summary>
        public void OnTimerEvent(Object source, ElapsedEventArgs e)
        {
            try
            {
                OnTimerDelegate del = new OnTimerDelegate(TimerEventHandler);
                this.Invoke(del);
            }
            catch
            {
            }
        }

        public delegate void OnPlaybackTimerDelegate();

		public void OnPlaybackTimerEvent(Object source, ElapsedEventArgs e)
		{
            try
            {
                OnPlaybackTimerDelegate del = new OnPlaybackTimerDelegate(PlaybackTimerEventHandler);
                this.Invoke(del);
            }
            catch
            {
            }
		}

		/// <summary>
		/// Counts calls and returns true once the program is playing, or after 10 calls in any
		/// case. Presetting the counter to 100 makes it return true at once.
		/// </summary>
		private bool JukeboxTagStarted()
		{
			m_JukeboxTagStartCount++;
			if (m_ActiveSong.Program.IsPlaying())
			{
				return(true);
			}
			else
			{
				if (m_JukeboxTagStartCount < 10)
				{
					return(false);
				}
				else
				{
					return(true);
				}
			}
		}

		/// <summary>
		/// Returns true once the program stops playing, or after 100 calls. A preset of 1000 makes
		/// it return true at once.
		/// </summary>
		private bool JukeboxTagEnded()
		{
			m_JukeboxTagStopCount++;
			if (!m_ActiveSong.Program.IsPlaying())
			{
				return(true);
			}
			else
			{
				if (m_JukeboxTagStopCount < 100)
				{
					return(false);
				}
				else
				{
					return(true);
				}
			}
		}

        public delegate void CloseLaunchWndDelegate();

        /// <summary>
        /// Stops the playback timer when it fires.
        /// </summary>
        public void PlaybackTimerEventHandler()
        {
            m_PlaybackTimer.Stop();
        }

        private static int nSectionNameCount = 0;
        private static int nSectionTimeCount = 0;
        private static int nSongTimeCount = 0;
        /// <summary>
        /// One poll, run on the UI thread. With a loaded song it handles jukebox endings, records,
        /// follows swap changes and updates every main beam, then both unit windows and the section
        /// time. Hardware buttons and screen saver handling follow whether or not a song is loaded,
        /// and the one-shot timer is restarted at the end.
        /// </summary>
        public void TimerEventHandler()
        {

            if (FlameOn && m_ActiveSong != null && m_ActiveSong.State == 2)
            {
                if (m_ActiveSong.Program.JukeboxModeEnabled())
                {
                    // When a jukebox song ends, video or freestyle songs preset the counters so
                    // the next tick moves on at once. Other songs reset the counters and click the
                    // rhythm beam, then wait until it starts and stops again, or until the 10 and
                    // 100 tick limits pass. After that, recording is saved and the next song
                    // opens.
                    if (s_bJukeboxEnding)
                    {
                        if (JukeboxTagStarted() && JukeboxTagEnded())
                        {
                            s_bJukeboxEnding = false;
                            if (m_ActiveSong.Program.GetRecordState() == HBMainWin.REC_RECORDING)
                            {
                                m_ActiveSong.Program.StopRecording();
								AutoSaveRecording();
                            }
                            buttonPlaylistNext_Click(null, null);
                            m_Timer.Start();
                            return;
                        }
                    }
                    else if (m_ActiveSong.Program.JukeboxSongOver())
                    {
                        s_bJukeboxEnding = true;
                        if (m_ActiveSong.Program.HasVideo() || m_ActiveSong.Program.IsFreestyle())
                        {
                            m_JukeboxTagStartCount = 100;
                            m_JukeboxTagStopCount = 1000;
                        }
                        else
                        {
                            m_JukeboxTagStartCount = 0;
                            m_JukeboxTagStopCount = 0;
                            buttonRhythm_Click(null, null);
                        }
                        m_Timer.Start();
                        return;
                    }
                }

				bEvenCycle = !bEvenCycle;

                m_ActiveSong.Program.DoRecord();

                uint flooder = s_Global.BeamFlooded();
                uint errors = s_Global.BeamError();
                int swapped = m_ActiveSong.Program.AreBeamsSwapped();
                if (swapped != nLastSwappedState)
                {
                    nLastSwappedState = swapped;
                    SwapUnitButtons();
                }

                // Each beam suspends redrawing while its name, description, play state and flags
                // are compared against the program. Values are written only when they differ, and
                // drawing resumes at the end of the beam's pass.
                for (int idx=0; idx<BEAMS_PER_UNIT; idx++)
                {
					m_LaserBeams[idx].SuspendUpdate();
                    bool bInfoInvalid = false;
                    int logical = Physical2Logical( m_BeamMap, idx, swapped );

                    int unit = 0;
                    while (logical >= BEAMS_PER_UNIT)
                    {
                        logical -= BEAMS_PER_UNIT;
                        unit++;
                    }

                    String beamName = m_ActiveSong.Program.GetRunningBeamName( unit, logical );
                    String beamDesc = m_ActiveSong.Program.GetBeamDescription( unit, logical );
                    bool bPlaying = m_ActiveSong.Program.BeamPlaying( unit, logical );

                    if (m_LaserBeams[idx].BeamName != beamName)
                    {
                        m_LaserBeams[idx].BeamName = beamName;
                        bInfoInvalid = true;
                    }

                    if (m_LaserBeams[idx].BeamDescription != beamDesc)
                    {
                        m_LaserBeams[idx].BeamDescription = beamDesc;
                        bInfoInvalid = true;
                    }

                    if (bInfoInvalid)
                    {
                        m_LaserBeams[idx].Assigned = ( (m_LaserBeams[idx].BeamName != String.Empty) ? true : false );
                        bool bHaveSong = ( (m_LaserBeams[idx].Assigned == true && FlameOn == true) ? true : false );

                        if (IsLowerBeamButton( idx ))
                        {
                            ButtonStates state = bHaveSong ? (bPlaying ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY) : ButtonStates.BS_DISABLED;
                            if ((idx&1) == 0)
                            {
                                buttonSwap.State = state;
                            }
                            else
                            {
                                buttonRhythm.State = state;
                                CheckRecordStatus();
                            }
                        }
                    }

                    if (idx < BEAMS_VISIBLE)
                    {
                        // Bit idx of the flood mask is tested: a mask of 0b101 marks beams 0 and
                        // 2. Only visible beams are checked.
                        bool bSet = (((ulong)flooder & ((ulong)1 << idx)) == (ulong)0) ? false : true;
                        if (m_LaserBeams[idx].Flooded != bSet)
                        {
                            m_LaserBeams[idx].Flooded = bSet;
                        }
                    }

                    if (idx < BEAMS_VISIBLE)
                    {
                        bool bSet = (((ulong)errors & ((ulong)1 << idx)) == (ulong)0) ? false : true;
                        if (m_LaserBeams[idx].Black != bSet)
                        {
                            m_LaserBeams[idx].Black = bSet;
                        }
                    }

                    if (m_LaserBeams[idx].Assigned)
                    {
                        if( bPlaying )
                        {
							if( m_LaserBeams[idx].State != LaserBeam.states.LS_GREEN )
							{
								m_LaserBeams[idx].State = LaserBeam.states.LS_GREEN;
							}
                            if (IsLowerBeamButton(idx))
                            {
                                if ((idx&1) == 0)
                                {
                                    ButtonStates state = (m_ActiveSong.Program.AreBeamsSwapped() != 0) ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY;
                                    if (buttonSwap.State != state)
                                    {
                                        buttonSwap.State = state;
                                    }
                                }
                                else
                                {
                                    if (buttonRhythm.State != ButtonStates.BS_ACTIVE)
                                    {
                                        buttonRhythm.State = ButtonStates.BS_ACTIVE;
                                    }
                                }
                            }
                        }
                        else
                        {
							if( m_LaserBeams[idx].State != LaserBeam.states.LS_RED )
							{
								m_LaserBeams[idx].State = LaserBeam.states.LS_RED;
							}
                            if (IsLowerBeamButton(idx))
                            {
                                if ((idx&1) == 0)
                                {
                                    ButtonStates state = (m_ActiveSong.Program.AreBeamsSwapped() != 0) ? ButtonStates.BS_ACTIVE : ButtonStates.BS_READY;
                                    if (buttonSwap.State != state)
                                    {
                                        buttonSwap.State = state;
                                    }
                                }
                                else
                                {
                                    if (buttonRhythm.State != ButtonStates.BS_READY)
                                    {
                                        buttonRhythm.State = ButtonStates.BS_READY;
										CheckRecordStatus();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
						if( m_LaserBeams[idx].State != LaserBeam.states.LS_GRAY )
						{
							m_LaserBeams[idx].State = LaserBeam.states.LS_GRAY;
						}
                    }
					m_LaserBeams[idx].ResumeUpdate();
                }

                if (XtraUnit2 != null)
                {
                    XtraUnit2.TimerEventHandler( swapped, flooder, errors );
                }
                if (XtraUnit3 != null)
                {
                    XtraUnit3.TimerEventHandler( swapped, flooder, errors );
                }

                // An empty section time must persist for 5 even ticks, about 500 ms, before it
                // replaces the label. A non-empty value is shown at once.
                if (bEvenCycle)
                {
                    String sTemp = m_ActiveSong.Program.GetCurrentSectionTime();
                    if (sTemp != labelSectionTime.Text)
                    {
                        if (sTemp == String.Empty)
                        {
                            nSectionTimeCount++;
                        }
                        else
                        {
                            nSectionTimeCount = 0;
                        }
                        if (nSectionTimeCount == 0 || nSectionTimeCount >= 5 )
                        {
                            labelSectionTime.Text = sTemp;
                        }
                    }
                }
            }

            // A hardware step of +1 or -1 clicks Next or Previous, but only while that button is
            // enabled.
            switch (s_Global.ReadProgramIncrement())
            {
                case 1:
                    if (buttonPlaylistNext.Enabled)
                        buttonPlaylistNext.PerformClick();
                    break;
                case -1:
                    if (buttonPlaylistPrev.Enabled)
                        buttonPlaylistPrev.PerformClick();
                    break;
            }

            if (s_Global.ReadRecordButton() == true)
            {
                buttonRecord.PerformClick();
            }

            // A hardware mute press toggles the mute the same way the Vocals button does. The
            // button then shows ready while muted and active otherwise.
            if (m_ActiveSong != null && m_ActiveSong.HasMuteToggle)
            {
                if (s_Global.ReadMuteButton())
				{
					m_ActiveSong.MuteOn = !m_ActiveSong.MuteOn;
					s_Global.SetMuteLED( !m_ActiveSong.MuteOn );

					// Simulate a mouse click on the mute beam to start it
					m_ActiveSong.Program.MuteBeamOn( (int)HBMainWin.BLOCK_MOUSE );
					m_ActiveSong.Program.MuteBeamOff( (int)HBMainWin.BLOCK_MOUSE );
				}

                if (m_ActiveSong.MuteOn && buttonVocals.State != ButtonStates.BS_READY)
                {
                    buttonVocals.State = ButtonStates.BS_READY;
                }

                if (!m_ActiveSong.MuteOn && buttonVocals.State != ButtonStates.BS_ACTIVE)
                {
                    buttonVocals.State = ButtonStates.BS_ACTIVE;
                }
            }

            // Touching the hardware ends a running screen saver with a key press. Otherwise, if
            // the saver was enabled at load, the current timeout is written back through
            // SetScreenSaverTimeout.
            if (s_Global.TouchedControls() == true)
            {
                if (GetScreenSaverRunning())
                {
                    SendKeys.Send("{BREAK}");
                }
                else if (m_bScreenSaverActive)
                {
                    SetScreenSaverTimeout(GetScreenSaverTimeout());
                }
            }

            m_Timer.Start();
        }

        /// <summary>
        /// Fires once after a wait cursor has lasted 1 s and sets the LED display.
        /// </summary>
        private void m_LEDDelayTimer_Tick(object sender, EventArgs e)
        {
            m_LEDDelayTimer.Stop();
            s_Global.SetLEDDisplay(2);
        }

        /// <summary>
        /// Turning the wait cursor on arms the 1-second LED timer. Turning it off cancels the timer
        /// and sets the LED display back.
        /// </summary>
        public void SetWaitCursor(bool bSet)
        {
            if (bSet)
            {
                m_LEDDelayTimer.Start();
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                m_LEDDelayTimer.Stop();
                s_Global.SetLEDDisplay(1);
                this.Cursor = Cursors.Default;
            }
        }

		/// <summary>
		/// Flat assignment indices 0 to 6 belong to unit 0, 7 to 12 to unit 1 and 13 to 18 to unit
		/// 2. Anything else gives -1, which callers skip.
		/// </summary>
		public static int MapFlatIndexToUnit(int index)
		{
			if (index < 0)
			{
				return(-1);
			}
			if (index <= 6)
			{
				return( 0 );
			}
			if (index <= 12)
			{
				return( 1 );
			}
			if (index <= 18)
			{
				return( 2 );
			}
			return( -1 );
		}

		/// <summary>
		/// Matches MapFlatIndexToUnit: 0 to 6 map to themselves, 7 to 12 give 0 to 5, and 13 to 18
		/// give 0 to 5. For example, 14 is beam 1.
		/// </summary>
		public static int MapFlatIndexToBeam(int index)
		{
			if (index < 0)
			{
				return(-1);
			}
			if (index <= 6)
			{
				return index;
			}
			if (index <= 12 )
			{
				return index - 7;
			}
			if (index <= 18 )
			{
				return index - 13;
			}
			return(-1);
		}

		/// <summary>
		/// Completes a load: calls for songs other than the active one are ignored. For a loaded
		/// song, the master volume is set to the floor while volumes, the beam map, the custom
		/// layout and freestyle media are set up, and then the user's volume is restored. A song in
		/// any other state is reported as failed. Beams are activated last, and jukebox mode starts
		/// recording after the first song.
		/// </summary>
		public void OnSongOpened( Song s )
		{
			if (s_beamzLaunchingWnd != null)
			{
				s_beamzLaunchingWnd.Close();
				s_beamzLaunchingWnd = null;
				if (!Program.s_bTrialMode && !Program.s_bJustActivated)
				{
					Registration.CheckRegistration(false);
				}
			}
			if (m_ActiveSong != null && s != m_ActiveSong)
			{
				return;
			}

			if (m_ActiveSong != null && m_ActiveSong.Program != null)
			{

				m_ActiveSong.Program.SetEditing( false );
				if (m_ActiveSong.State == 2)
				{
					m_Timer.Stop();
					s_Global.SetMuteLED( m_ActiveSong.HasMuteToggle );
					m_ActiveSong.Program.SetMasterVolume( -3600 );
					m_ActiveSong.ActivateProgram( false );
					m_ActiveSong.DeactivateProgram( false );

					bool bHasCustomLayout = m_ActiveSong.HasCustomLayout();
					bool bCustom = bHasCustomLayout;
					m_bIsPaused = false;
					m_nPausePosition = 0;
					if (m_nPlaylistIndex >= 0)
					{
						bCustom = m_ActivePlaylist.UseSongPreset(m_nPlaylistIndex) ? bHasCustomLayout : false;
						s_Global.SetActiveProgram(m_ActiveSong.Program, m_nPlaylistIndex + 1);
					}
					else
					{
						s_Global.SetActiveProgram(m_ActiveSong.Program, 1);
					}
					// Stores the program's own volume for each flat index, then the song's user
					// offsets, so UpdateBeamVolumes can combine them.
					for (int n=0; n<TOTAL_BEAM_ASSIGNMENTS; n++)
					{
						int unit = MapFlatIndexToUnit( n );
						int beam = MapFlatIndexToBeam( n );
						if (unit >= 0 && beam >= 0)
						{
							m_BeamFactoryVolumes[n] = m_ActiveSong.Program.GetBeamVolume( unit, beam );
						}
					}

					for (int i=0;i<TOTAL_BEAMS;++i)
					{
						m_BeamUserVolumeOffsets[i] = m_ActiveSong.m_UserVolumes[i];
					}

					if (bCustom)
					{
						m_bViewCustomLayout = true;
						for (int i=0;i<TOTAL_BEAMS;++i)
						{
							m_BeamMap[i] = m_ActiveSong.m_BeamMap[i];
						}
						m_ActiveSong.Program.SetMasterTempo( m_ActiveSong.m_fTempo );
						m_ActiveSong.Program.SetVolume( m_ActiveSong.m_nUserSongVolume );
					}
					else
					{
						m_bViewCustomLayout = false;
						ResetBeamMap( m_BeamMap );
					}

					m_ActiveSong.Program.SetMasterVolume( m_nUserMasterVolume );
					m_LastRecordState = 0xFFFFFFFF;

					UpdateBeamLabels( true );
					UpdateBeamVolumes();
					UpdateBackEndBeamMap();
					DisplaySongTitle();
					buttonComposerNotes.Visible = m_ActiveSong.Program.HasComposerNotes();
					if (m_ActiveSong.Program.IsFreestyle())
					{
						buttonFreestyleDrop.Visible = true;
						if (!m_ActiveSong.Program.LoadFreestyleMedia())
						{
							buttonFreestyleDrop.Text = "IMPORT";
							buttonFreestyleDrop.State = ButtonStates.BS_READY;
						}
						else
						{
							buttonFreestyleDrop.Text = "REMOVE";
							buttonFreestyleDrop.State = ButtonStates.BS_ACTIVE;
						}
					}
					else
					{
						buttonFreestyleDrop.Visible = false;
					}
					if (m_ActiveSong.Program.HasMuteToggle())
					{
						buttonVocals.State = ButtonStates.BS_ACTIVE;
					}
					else
					{
						buttonVocals.State = ButtonStates.BS_DISABLED;
					}
					SaveLastSong();
				}
				else
				{
					m_ActiveSong = null;
					MessageBox.Show("There was an error loading song " + s.ToString());
				}
			}

			m_Timer.Start();
			this.Update();
			Thread.Sleep(0);
			EnablePlaylistAccess( true );
			ActivateBeams(s_bFirstSongLoaded || s_bFlameWasOn);
			SetWaitCursor( false );
			
			if (!s_bFirstSongLoaded && s_bJukeboxMode && s_bFlameWasOn)
			{
				buttonRecord_Click(null, null);
			}
			s_bFirstSongLoaded = false;

			LoadNextPrevSong();
		}

		/// <summary>
		/// Any running recording is stopped and saved before the switch. The old song is then
		/// deactivated and the new one set. State 2 goes straight to OnSongOpened, while 0, 1 and 3
		/// start LoadSong. Unloading is skipped when reloading.
		/// </summary>
		public void OpenSongForPlaying( Song s, bool blnReloading )
		{
			if (s == null)
			{
				return;
			}

			m_StopRecordingTimer_Tick(null, null);
			s_bFlameWasOn = FlameOn;
			EnablePlaylistAccess( false );
			labelProgram.ForeColor = TextEnabledColor;
			labelProgram.Text = (blnReloading ? "Reloading " : "Loading ") + s.ToString() + "...";
			SetWaitCursor( true );
			s_Global.SetActiveProgram( null, 0 );

			buttonComposerNotes.Visible = false;
			buttonFreestyleDrop.Visible = false;
			ActivateBeams(false);
			m_ActiveSong = null;
			ClearLabels( false );
			m_bViewCustomLayout = false;

			if (!blnReloading)
			{
				UnloadSongs( s );
			}

			m_ActiveSong = s;
			switch (m_ActiveSong.State)
			{
				case 2:
					OnSongOpened( m_ActiveSong );
					break;
				case 0:
				case 1:
				case 3:
					m_ActiveSong.LoadSong( ThreadPriority.Normal );
					break;
			}
		}

		/// <summary>
		/// Detaches the program, clears the playlist state, unloads every song and hides the video.
		/// The timer is paused during this and restarted afterwards.
		/// </summary>
		public void UnloadAll()
		{
			m_Timer.Stop();
			s_Global.SetActiveProgram( null, 0 );
			s_Global.SetMuteLED( false );

			m_ActiveSong = null;
			m_ActivePlaylist = null;
			m_nPlaylistIndex = -1;
			DisplayActivePlaylist();
			foreach (Song s in m_SongLibrary)
			{
				s.UnloadProgram();
			}

			SetupVideo( false );
			m_Timer.Start();
		}

		/// <summary>
		/// Without a playlist, every song except the exception is unloaded. With one, the current,
		/// previous and next songs stay loaded but deactivated, wrapping at the ends: index 0 of 5
		/// keeps 4, 0 and 1. A playlist with index -1 unloads nothing.
		/// </summary>
		public void UnloadSongs( Song sException )
		{
			if (m_ActivePlaylist == null)
			{
				foreach (Song s in m_SongLibrary)
				{
					if (sException == null || s != sException)
					{
						s.UnloadProgram();
					}
				}
			}
			else
			{
				if (m_nPlaylistIndex >= 0)
				{
					int before = m_nPlaylistIndex; 
					int prev = m_nPlaylistIndex - 1;
					if (prev < 0)
					{
						prev = m_ActivePlaylist.Count - 1;
					}
					int next = m_nPlaylistIndex + 1;
					if (next >= m_ActivePlaylist.Count)
					{
						next = 0;
					}
					foreach (Song s in m_SongLibrary)
					{
						if (m_ActivePlaylist.Contains( s ))
						{
							if (m_ActivePlaylist[before] != s && m_ActivePlaylist[prev] != s && m_ActivePlaylist[next] != s)
							{
								s.UnloadProgram();
							}
							else
							{
								s.DeactivateProgram(true);
							}
						}
						else
						{
							s.UnloadProgram();
						}
					}
				}
			}
		}

        private void LoadNextPrevSong()
        {
        }

		#endregion

	}
}
