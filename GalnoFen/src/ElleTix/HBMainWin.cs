/*
 * Runs the main window's layout-editing mode, where the beams of both units can be renamed on the
 * palette, moved with grab buttons, given per-beam volume offsets and then saved or cancelled.
 * CreateLayoutControls builds the palette, one grab button and one volume slider per physical
 * beam, and wires the layout buttons. ShowLayoutControls is called after s_bViewLayout changes: it
 * swaps which controls are visible and, on entry, seeds the undo stack with a snapshot of the
 * starting state. Each edit calls AddUndo to push a ConfigState of m_BeamMap,
 * m_BeamUserVolumeOffsets and m_ActiveSong; UndoConfig and RedoConfig restore those snapshots and
 * push the result to the back end. SaveCustomChanges writes the working arrays into the song and
 * writes or deletes its preset file, while CancelCustomChanges copies the saved arrays back; both
 * then leave layout view.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;
using HB_BackEnd;
using System.Runtime.InteropServices;

namespace ElleTix
{
    public partial class HBMainWin : Form, IPaletteTarget, ISliderTarget, ILaserTarget
    {
        #region DLL Functions
        /// <summary>
        /// Windows API that fills lpBuffer with the path of the WOW64 system directory; uSize is
        /// the buffer's capacity in characters, and the return value is the path length, or 0 on
        /// failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemWow64Directory")]
        private static extern uint GetSystemWow64Directory(
        [Out] StringBuilder lpBuffer,
        uint uSize);

        /// <summary>
        /// Overload for actions whose value is an integer, such as reading or setting the screen
        /// saver timeout.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool SystemParametersInfo(int uAction, int uParam, ref int lpvParam, int flags);

        /// <summary>
        /// Overload for actions whose value is a flag, such as whether the screen saver is active
        /// or running.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool SystemParametersInfo(int uAction, int uParam, ref bool lpvParam, int flags);
        #endregion

        #region Constants
        /// <summary>
        /// Record-state codes. They are uint to match m_LastRecordState.
        /// </summary>
        private const uint REC_DISABLED = 0;
        private const uint REC_READY = 1;
        private const uint REC_RECORDING = 2;
        private const uint REC_PLAYING = 3;

        /// <summary>
        /// Standard SystemParametersInfo action codes for the screen saver, passed as uAction. With
        /// SPIF_SENDWININICHANGE in flags, a setting change is broadcast to other windows.
        /// </summary>
        private const int SPI_GETSCREENSAVERACTIVE = 16;
        private const int SPI_SETSCREENSAVERACTIVE = 17;
        private const int SPI_GETSCREENSAVERTIMEOUT = 14;
        private const int SPI_SETSCREENSAVERTIMEOUT = 15;
        private const int SPI_GETSCREENSAVERRUNNING = 114;
        private const int SPIF_SENDWININICHANGE = 0x02;

        /// <summary>
        /// Standard Windows device-change message; the DBT_DEVNODES_CHANGED wParam means a device
        /// was added to or removed from the system.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVNODES_CHANGED = 0x0007;

        /// <summary>
        /// Palette placement and width. PopulateLayoutPalette splits PALETTEWIDTH into columns:
        /// 360/2-2 = 178, 360/3-1 = 119 or 360/4-1 = 89 pixels, depending on how many items it
        /// holds.
        /// </summary>
        private static int PALETTE_X = 25;
        private static int PALETTE_Y = 10;
        private static int PALETTEWIDTH = 360; // Entire palette = 360 top line label to bottom line label
        private static int GRABBUTTONHEIGHT = 18;

        private static int RESET_HEIGHT = 23;
        private static int UNDO_HEIGHT = 18;
 
        #endregion
        #region Data

        private bool m_bMovingFloater = false;
        private Floater m_Floater;      // keeps track of the drop target position
     
        /// <summary>
        /// CancelCustomChanges writes these back into the active song and its program, so they must
        /// hold the tempo and volume to return to before layout editing starts.
        /// </summary>
        public float m_SaveMasterTempo;
        public int m_SaveMasterVolume;

        public static bool s_bFlameWasOn = false;
        private static int nSectionNameCount = 0;
        private static int nSectionTimeCount = 0;
        private static int nSongTimeCount = 0;

        private bool bLastSwappedState = false;
        public static int DEFAULT_VIDEO_WIDTH = 640;
        public static int DEFAULT_VIDEO_HEIGHT = 360;
        public int m_nVideoTop;
        public int m_nVideoLeft;
        public int m_nVideoWidth;
        public int m_nVideoHeight;

        public static MGlobal s_Global = new MGlobal();
        public static int SAMPLE_RATE = -1;
        public static int WAIT_KILL = 3000;     // 3 seconds to kill hold
        public static int WAIT_SONG = 2000;     // 2 seconds to LOAD song
        public static int WAIT_PLAYLIST_NEXT = 2000;     // 2 seconds to LOAD next playlist entry
        public static int WAIT_PLAYLIST_PREV = 0;     // 0 seconds to LOAD previous playlist entry
        public static int WAIT_ALL = 4000;    // 4 seconds all holds, etc.
        /// <summary>
        /// Physical beam numbers run nBeam + nUnit * BEAMS_PER_UNIT: unit 0 covers 0–7 and unit 1
        /// covers 8–15. BEAMS_VISIBLE and TOTAL_BEAMS have no initializer here and must be set
        /// before CreateLayoutControls runs, because a zero TOTAL_BEAMS builds no grab buttons or
        /// sliders.
        /// </summary>
        public static int BEAM_UNITS = 2;
        public static int BEAMS_PER_UNIT = 8;
        public static int BEAMS_VISIBLE;
        public static int TOTAL_BEAMS;
        public static int BEAM_AUTOPLAY = 7;    // Beam 7 as autoplay when PC goes to sleep initially, but can be reassigned
        public static int TOTAL_BEAM_ASSIGNMENTS = 5; // Last one is TRIG1IN (third rear switch);
        /// <summary>
        /// Static initializers run in textual order, so MAXVOLUME and MINVOLUME must stay above
        /// PROGRAM_VOLUME_RANGE. If either were moved below it, the range would be computed from a
        /// default of 0.
        /// </summary>
        public static int MAXVOLUME = Amplitude.MAXINDEX;
        public static int MINVOLUME = -60;      // Allows for negative peaking in reverb
        public static int MAINVOLUME_MAX = 0;   // Absolute dB max for master volume
        public static int PROGRAM_VOLUME_RANGE = MAXVOLUME - MINVOLUME;
        public static int PROGRAM_VOLUME_SCALE = 16384;
        public static int DEFAULT_MAIN_VOLUME = 0;
        public static string FILEEXT_SONG = ".hbsong";
        public static string FILEEXT_PRESET = ".hbpreset";
        public static string FILEEXT_PLAYLIST = ".hbplay";
        public static string CLASS_UNKNOWN = "####";
        public static string ALL_SONGS_PLAYLIST = "ALL SONGS";
        public static uint s_Latency;
        public static uint s_Period;
        /// <summary>
        /// Blocking flags, each a separate bit so they can be OR-ed together; BLOCK_ALL (0xF) is
        /// all four bits set.
        /// </summary>
        public static uint BLOCK_MOUSE = 0x01;
        public static uint BLOCK_KEY   = 0x02;
        public static uint BLOCK_MIDI  = 0x04;
        public static uint BLOCK_LASER = 0x08;
        public static uint BLOCK_ALL   = 0xF;

        /// <summary>
        /// Static handles to this window and to helper windows; each stays null until something
        /// assigns it.
        /// </summary>
        public static HBMainWin s_MainWin = null;
        public static JalvaroLaunching s_jalvaroLaunchingWnd = null;
        public static InitializingEditor s_initializingEditorWnd = null;
        public static SavingRecording s_savingRecordingWnd = null;

        public static bool s_bViewDouble = false;
        public static bool s_bSaveViewDouble = false; // this saves the dual state before entering layout, so we can restore it
        public static bool s_bViewLayout = false;
        public static bool s_bShowPositions = false;
        public static bool s_bLoadLastSong = false;
        public static bool s_bSaveBeamsAreSwapped = false; // To make sure it's remembered.
        public static bool s_bUnitSwap = false;
        public static bool s_bEnableStudio = false;		// Hard Code this Boolean to enable studio features
        public static bool s_bAllowFactoryEdit = false;
        public static bool s_bDisableTooltips = false;
        public static bool s_bFirstSongLoaded = false; // this allows us to know when to refresh the display beacause the song loaded is the first in the list.

        public static string s_strHBFolder;

        #endregion
        #region Variables used by this file
        private static int BEAMLABELHEIGHT = 40;
        private static int BEAM_HEIGHT = 20;

        private bool m_bViewCustomLayout = false;
        private ContextMenuStrip m_PlaylistMenu = null;
        #endregion
        #region Variables Added
        public Song m_ActiveSong = null;
        public Playlist m_ActivePlaylist = null;
        #endregion
        #region Libraries
        public SongLibrary m_SongLibrary     = new SongLibrary();
        public SongLibrary m_PresetLibrary     = new SongLibrary();
        public PlaylistLibrary m_PlaylistLibrary = new PlaylistLibrary();
        #endregion
        #region Timer
        public static int TIMER_INTERVAL = 33;
        #endregion
        #region State Variables
        private uint m_LastRecordState;
        #endregion
        #region Storage Folder
        public static string s_strSaveFolder = string.Empty;
        #endregion
        #region Screen Saver
        private bool m_bScreenSaverActive = false;
        #endregion
        #region Layout Constants



        /// <summary>
        /// Each lower-beam position comes in two forms: a plain one and a _DUAL one.
        /// </summary>
        private static int BEAM7_X = 235;
        private static int BEAM7_X_DUAL = 20;
        private static int BEAM8_X = 270;
        private static int BEAM8_X_DUAL = 55;
        private static int BEAM17_X = 509;
        private static int BEAM17_X_DUAL = 298;
        private static int BEAM18_X = 534;
        private static int BEAM18_X_DUAL = 332;
        private static int BEAM_LOWER_Y = 217;
        private static int BEAM_LOWER_Y_DUAL = 387;
        private static int BEAM_LOWER_WIDTH_LEFT = 19;
        private static int BEAM_LOWER_WIDTH_RIGHT = 30;
        private static int BEAM_LOWER_WIDTH_DUAL = 25;
        private static int BEAM_LOWER_HEIGHT = 40;

        private static int INTER_BUTTON_SPACE = 1;

        private static int RECORD_X = 18;
        private static int RECORD_Y = 24;
        private static int PLAY_X = 156;
        private static int PLAY_Y = 24;
        private static int FILE_X = 294;
        private static int FILE_Y = 24;
        private static int VOLUME_X = 423;
        private static int VOLUME_Y = 24;
        private static int LABELPROG_X = 558;
        private static int LABELPROG_Y = 14;
        private static int BEAMUNIT1_X = 17;
        private static int BEAMUNIT2_X = 299;
        private static int BEAMUNIT_Y = 93;
        private static int BEAMUNIT_WIDTH = 250;
        private static int BEAMUNIT_HEIGHT = 110;

        private static int BEAMUNIT1_X_DUAL = -218;
        private static int BEAMUNIT2_X_DUAL = 62;
        private static int BEAMUNIT_Y_DUAL = 264;
        private static int BEAMUNIT_WIDTH_DUAL = 425;
        private static int BEAMUNIT_HEIGHT_DUAL = 110;
        #endregion
        #region BeamPositions
        /// <summary>
        /// Tables indexed by physical beam (0–15). The jump in X from 240 to 325 between index 7
        /// and index 8 is the gap between the two units.
        /// </summary>
        private static int[] BEAMPOS_X ={
                                  30,  60,  90, 120,
                                 150, 180, 210, 240,
                                 325, 355, 385, 415,
                                 445, 475, 505, 535
                             };
        private static int[] BEAMPOS_Y ={
                                  53, 53, 53, 53,
                                  53, 53, 53, 53,
                                  53, 53, 53, 53,
                                  53, 53, 53, 53
                              };
        private static int[] BEAM_WIDTH ={
                                  25, 24, 24, 24,
                                  24, 24, 25, 25,
                                  25, 24, 24, 24,
                                  24, 24, 24, 24
                              };
        /// <summary>
        /// In the dual tables, the left table holds the even-indexed X positions of BEAMPOS_X (30,
        /// 90, … 505) and the right table holds the odd-indexed ones (60, 120, … 535). The
        /// even-then-odd split also sets the order in PopulateLayoutPalette.
        /// </summary>
        private static int[] BEAMPOS_X_DUAL_LEFT ={
                                            30, 90, 150, 210,
                                            325, 385, 445, 505
                                        };
        private static int[] BEAMPOS_X_DUAL_RIGHT ={
                                            60, 120, 180, 240,
                                            355, 415, 475, 535
                                        };
        private static int[] BEAM_WIDTH_DUAL_LEFT ={
                                             30, 30, 30, 30,
                                             30, 30, 30, 29
                                         };
        private static int[] BEAM_WIDTH_DUAL_RIGHT ={
                                             29, 30, 30, 30,
                                             30, 30, 30, 30
                                         };
        #endregion

        public static string s_strAppName = null;
        #region Fonts
        /// <summary>
        /// The fonts stay null until assigned. CreateLayoutControls measures with HBFontSmall, so
        /// that font must exist before the method runs.
        /// </summary>
        public static Font HBFontReallyHuge = null;
        public static Font HBFontVeryBig = null;
        public static Font HBFontBigBold = null;
        public static Font HBFontBigMed = null;
        public static Font HBFontSmall = null;
        public static Font HBFontTiny = null;
        public static Color TextCustomColor = Color.White;
        public static Color TextEnabledColor = Color.LightGray;
        public static Color TextDisabledColor = Color.DimGray;
        public static Color ButtonEnabledColor = Color.White;
        public static Color PaletteColor = Color.FromArgb( 0x49, 0x54, 0x58 ); // 495458
        public static Color GrabButtonColor = Color.White;
        public static Color FloaterColor = Color.White;
        public static Color TargetColor = Color.LawnGreen;
        #endregion
        #region  Designer Added Variables
        private IContainer components = null;
        private FourStateButton buttonRecord;
        private FourStateButton buttonPlay;
        private FourStateButton buttonSave;
        private HBLabel labelProgram;
        private StartButton buttonPower;
        private HBLabel labelBeamName1;
        private HBLabel labelBeamName4;
        private HBLabel labelBeamName2;
        private HBLabel labelBeamName5;
        private HBLabel labelBeamName3;
        private HBLabel labelBeamName6;
        private System.Windows.Forms.ToolStripMenuItem menuPlaylistManager;
        private System.Windows.Forms.ToolStripMenuItem menuPreferences;
        private System.Windows.Forms.ToolStripMenuItem menuCustomLayout;
        private SliderKnob sliderVolume;
        private HBLabel labelBeamDescription1;
        private HBLabel labelBeamDescription2;
        private HBLabel labelBeamDescription3;
        private HBLabel labelBeamDescription4;
        private HBLabel labelBeamDescription5;
        private HBLabel labelBeamDescription6;
        private HBLabel labelSongPos;
        private HBLabel labelSectionTime;
        private LaserBeam laserBeam1;
        private LaserBeam laserBeam2;
        private LaserBeam laserBeam3;
        private LaserBeam laserBeam4;
        private LaserBeam laserBeam5;
        private LaserBeam laserBeam6;
        private HBLabel labelBeamDescription16;
        private HBLabel labelBeamDescription15;
        private HBLabel labelBeamDescription14;
        private HBLabel labelBeamDescription13;
        private HBLabel labelBeamDescription12;
        private HBLabel labelBeamDescription11;
        private HBLabel labelBeamName16;
        private HBLabel labelBeamName13;
        private HBLabel labelBeamName15;
        private HBLabel labelBeamName12;
        private HBLabel labelBeamName14;
        private HBLabel labelBeamName11;
        private LaserBeam laserBeam16;
        private LaserBeam laserBeam15;
        private LaserBeam laserBeam14;
        private LaserBeam laserBeam13;
        private LaserBeam laserBeam12;
        private LaserBeam laserBeam11;
        private System.Windows.Forms.ContextMenuStrip contextMenuToolsLayout;
        private FourStateButton buttonUnit1;
        private HBPalette layoutPalette;
        private FourStateButton buttonPlaylistNext;
        private FourStateButton buttonPlaylistPrev;
        private FourStateButton buttonBeam7;
        private FourStateButton buttonBeam8;
        private HBLabel labelBeamDescription7;
        private HBLabel labelBeamName7;
        private HBLabel labelBeamDescription8;
        private HBLabel labelBeamName8;
        private HBLabel labelBeamDescription17;
        private HBLabel labelBeamName17;
        private HBLabel labelBeamDescription18;
        private HBLabel labelBeamName18;
        private FourStateButton buttonSongs;
        private FourStateButton buttonHelp;
        private FourStateButton buttonTools;
        private System.Windows.Forms.ToolStripMenuItem saveCustomChangesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelCustomChangesToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuTools;
        private FourStateButton buttonBeam18;
        private FourStateButton buttonBeam17;
        private LaserBeam laserBeam7;
        private LaserBeam laserBeam8;
        private LaserBeam laserBeam17;
        private LaserBeam laserBeam18;
        private FourStateButton buttonUnit2;
        private System.Windows.Forms.TextBox textBoxMainTempo;
        private FourStateButton buttonResetTempo;
        private HBLabel labelSongTime;
        private FourStateButton buttonBuyMore;
        private FourStateButton buttonUndoConfig;
        private FourStateButton buttonRedoConfig;
        private FourStateButton buttonResetConfig;
        private FourStateButton buttonSaveChanges;
        private FourStateButton buttonCancelChanges;
        private FourStateButton buttonTempoDown;
        private FourStateButton buttonTempoUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem useCustomPresetToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipLayout;
        private ContextMenuStrip contextMenuHelp;
        private ToolStripMenuItem aboutJalvaroPlayerToolStripMenuItem;
        private ToolStripMenuItem registerJalvaroToolStripMenuItem;
        private ToolStripMenuItem userGuideToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mapJalvaroToKeystrokesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mapMIDIInputToJalvaroToolStripMenuItem;
        private ToolStripMenuItem tutorialToolStripMenuItem;
        #endregion

        #region Layout Controls
        /// <summary>
        /// Builds the layout controls for the window. Each grab button and slider is appended to
        /// m_GrabButtons and m_VolumeSliders in physical beam order, so list index n refers to beam
        /// n as long as both lists start empty. UpdateBeams depends on that index match.
        /// </summary>
        private void CreateLayoutControls()
        {
            // The sample string is measured only to get the line height of HBFontSmall. That
            // height sets the palette row height and makes the palette exactly four rows tall.
            Size textSize = TextRenderer.MeasureText("SomeString", HBFontSmall);

            layoutPalette = new HBPalette();
            layoutPalette.DrawMode = DrawMode.OwnerDrawFixed;
            layoutPalette.AutoSize = false;
            layoutPalette.BorderStyle = BorderStyle.None;
            layoutPalette.Font = HBFontSmall;
            layoutPalette.ItemHeight = textSize.Height;
            layoutPalette.IntegralHeight = false;
            layoutPalette.HorizontalScrollbar = false;
            layoutPalette.ForeColor = TextEnabledColor;
            layoutPalette.BackColor = PaletteColor;
            layoutPalette.Location = new Point(PALETTE_X, PALETTE_Y);
            layoutPalette.Size = new Size(PALETTEWIDTH, textSize.Height * 4);
            layoutPalette.MultiColumn = true;
            // The starting column width is 360/4 = 90, giving four columns. PopulateLayoutPalette
            // changes this to suit its item count.
            layoutPalette.ColumnWidth = PALETTEWIDTH / 4;
            // Items cannot be selected. Dragging from the palette is tracked through
            // palette_MouseMove instead.
            layoutPalette.SelectionMode = SelectionMode.None;
            layoutPalette.MouseMove += new MouseEventHandler(palette_MouseMove);
            layoutPalette.DrawItem += new DrawItemEventHandler(layoutPalette_DrawItem);
            // The form implements IPaletteTarget, so the palette reports back to this window.
            layoutPalette.PaletteTarget = this;
            this.Controls.Add(layoutPalette);

            // One grab button per beam; the lower beams live inside their beam buttons
            for (int nBeam = 0; nBeam < TOTAL_BEAMS; nBeam++)
            {
                GrabButton grabButton = new GrabButton();
                grabButton.Visible = false;
                grabButton.Font = HBFontSmall;
                grabButton.ForeColor = TextEnabledColor;
                grabButton.BackColor = Color.White;
                grabButton.TextAlign = ContentAlignment.TopCenter;
                grabButton.MouseMove += new MouseEventHandler(buttonGrab_MouseMove);

                // nBeam % BEAMS_PER_UNIT is the beam's slot within its unit; for example, beam 14
                // is slot 6. Slots below BEAMS_VISIBLE put the grab button on the form. Other
                // slots go inside the matching lower beam button: physical 6, 7, 14 and 15 map to
                // buttonBeam7, 8, 17 and 18.
                if (nBeam % BEAMS_PER_UNIT < BEAMS_VISIBLE)
                {
                    this.Controls.Add(grabButton);
                }
                else
                {
                    switch (nBeam)
                    {
                        case 6:
                            buttonBeam7.Controls.Add(grabButton);
                            break;
                        case 7:
                            buttonBeam8.Controls.Add(grabButton);
                            break;
                        case 14:
                            buttonBeam17.Controls.Add(grabButton);
                            break;
                        case 15:
                            buttonBeam18.Controls.Add(grabButton);
                            break;
                    }
                }
                // The button is added to the list whether or not it was parented, which keeps list
                // indexes equal to physical beam numbers.
                m_GrabButtons.Add(grabButton);
            }

            // One volume slider per beam
            for (int nBeam = 0; nBeam < TOTAL_BEAMS; nBeam++)
            {
                SliderKnob slider = new SliderKnob();
                slider.SliderTarget = this;
                slider.Visible = false;
                slider.BackgroundImageLayout = ImageLayout.Stretch;
                slider.FlatStyle = FlatStyle.Flat;
                // Every slider starts hidden at the origin with a range of 60. Volume2Slider
                // converts a volume into a position between 0 and this range.
                slider.SetRestLocation(new Point(0, 0));
                slider.Size = new Size(22, 22);
                slider.State = ButtonStates.BS_READY;
                slider.UseVisualStyleBackColor = true;
                slider.SliderRange = 60;
                this.Controls.Add(slider);
                m_VolumeSliders.Add(slider);
            }

            // These handlers are attached in code, so each call to this method attaches another
            // copy to the same buttons.
            buttonResetConfig.Click += new EventHandler(buttonResetConfig_Click);
            buttonUndoConfig.Click += new EventHandler(buttonUndoConfig_Click);
            buttonRedoConfig.Click += new EventHandler(buttonRedoConfig_Click);
            buttonCancelChanges.Click += new EventHandler(buttonCancelChanges_Click);
            buttonSaveChanges.Click += new EventHandler(buttonSaveChanges_Click);
        }

        /// <summary>
        /// Owner-draw handler. An index below zero means there is no item to draw. Each cell is
        /// filled with the palette colour, and its text is centred in that cell. The item's
        /// selection state is not drawn.
        /// </summary>
        private void layoutPalette_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            Rectangle rcItem = layoutPalette.GetItemRectangle(e.Index);
            e.Graphics.FillRectangle(new SolidBrush(PaletteColor), rcItem);

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(layoutPalette.Items[e.Index].ToString(), HBFontSmall, new SolidBrush(TextEnabledColor), rcItem, format);
        }

        /// <summary>
        /// Fills the palette only while layout view is on and a song is loaded; otherwise the
        /// palette is left empty or unchanged. Within each unit, even beams come first and odd
        /// beams after, so unit 0 lists beams 0, 2, 4, 6, 1, 3, 5, 7, followed by the same pattern
        /// for unit 1.
        /// </summary>
        private void PopulateLayoutPalette()
        {
            if (!s_bViewLayout)
                return;

            layoutPalette.Items.Clear();
            if (m_ActiveSong == null)
                return;

            // Even beams of a unit first, then the odd ones
            for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
            {
                for (int nPass = 0; nPass < 2; nPass++)
                {
                    bool bEvenPass = (nPass & 1) == 0;
                    for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
                    {
                        string strName = m_ActiveSong.Program.GetBeamName(nUnit, nBeam);
                        // An unnamed beam still gets an entry of blank spaces, so it keeps its
                        // cell and the order of the other names does not shift.
                        if (strName == string.Empty)
                            strName = "     ";

                        if (bEvenPass)
                        {
                            if ((nBeam & 1) == 0)
                                layoutPalette.Items.Add(strName);
                        }
                        else if ((nBeam & 1) == 1)
                        {
                            layoutPalette.Items.Add(strName);
                        }
                    }
                }
            }

            // Only the width is set, back to 360; BoundsSpecified.Width leaves location and height
            // as they are, so the zero arguments are ignored.
            layoutPalette.SetBounds(0, 0, PALETTEWIDTH, 0, BoundsSpecified.Width);
            // Fewer items get wider columns: 6 or fewer use two columns of 178, up to 9 use three
            // of 119, and more use four of 89.
            if (layoutPalette.Items.Count <= 6)
            {
                layoutPalette.ColumnWidth = PALETTEWIDTH / 2 - 2;
                return;
            }
            if (layoutPalette.Items.Count <= 9)
            {
                layoutPalette.ColumnWidth = PALETTEWIDTH / 3 - 1;
                return;
            }
            layoutPalette.ColumnWidth = PALETTEWIDTH / 4 - 1;
        }
        #endregion

        #region Undo / Redo
        /// <summary>
        /// Call this after each layout edit, once the working arrays and the song hold the new
        /// values. The new snapshot goes on top of the undo stack. Redo is cleared because a fresh
        /// edit ends the branch that was undone.
        /// </summary>
        private void AddUndo()
        {
            ConfigState state = new ConfigState(m_BeamMap, m_BeamUserVolumeOffsets, m_ActiveSong);
            m_UndoStack.Add(state);
            m_RedoStack.Clear();

            // The bottom entry is the starting snapshot seeded by ShowLayoutControls. Undo is
            // therefore offered only when there is at least one edit above it.
            if (m_UndoStack.Count > 1)
            {
                buttonUndoConfig.Enabled = true;
                buttonUndoConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonUndoConfig.Enabled = false;
                buttonUndoConfig.State = ButtonStates.BS_DISABLED;
            }

            if (m_RedoStack.Count > 0)
            {
                buttonRedoConfig.Enabled = true;
                buttonRedoConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonRedoConfig.Enabled = false;
                buttonRedoConfig.State = ButtonStates.BS_DISABLED;
            }

            // SettingsAreChanged reads the tempo and volume from the program, not from the song
            // fields.
            if (SettingsAreChanged())
            {
                buttonResetConfig.Enabled = true;
                buttonResetConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonResetConfig.Enabled = false;
                buttonResetConfig.State = ButtonStates.BS_DISABLED;
            }

            buttonSaveChanges.Enabled = true;
            buttonSaveChanges.State = ButtonStates.BS_READY;
            buttonCancelChanges.Enabled = true;
            buttonCancelChanges.State = ButtonStates.BS_READY;
            DisplaySongTitle();
        }

        /// <summary>
        /// Removes the newest snapshot and restores the one below it, never dropping the base
        /// entry. For example, with [S0, S1, S2], nLast = 2: S2 moves to redo, the stack becomes
        /// [S0, S1], and S1 is applied.
        /// </summary>
        private void UndoConfig()
        {
            int nLast = m_UndoStack.Count - 1;
            if (nLast > 0)
            {
                m_RedoStack.Add(m_UndoStack[nLast]);
                m_UndoStack.RemoveAt(nLast);
                m_UndoStack[nLast - 1].RestoreState(m_BeamMap, m_BeamUserVolumeOffsets, m_ActiveSong);
                // The order matters: refresh the on-screen beams and buttons first, then send the
                // restored map to the back end, then update the master tempo and volume controls.
                UpdateBeams(true);
                UpdateBackEndBeamMap();
                UpdateMasterControls();
            }
        }

        /// <summary>
        /// Applies the newest redo entry and moves it back onto the undo stack. This keeps the top
        /// of the undo stack equal to the configuration now in force, which UndoConfig relies on.
        /// </summary>
        private void RedoConfig()
        {
            int nLast = m_RedoStack.Count - 1;
            if (nLast >= 0)
            {
                m_RedoStack[nLast].RestoreState(m_BeamMap, m_BeamUserVolumeOffsets, m_ActiveSong);
                m_UndoStack.Add(m_RedoStack[nLast]);
                m_RedoStack.RemoveAt(nLast);
                UpdateBeams(true);
                UpdateBackEndBeamMap();
                UpdateMasterControls();
            }
        }
        #endregion

        #region Layout Display
        /// <summary>
        /// Call this after s_bViewLayout changes. On entry it clears both stacks and pushes one
        /// snapshot of the current state, which becomes the base that undo never removes.
        /// </summary>
        private void ShowLayoutControls()
        {
            if (s_bViewLayout)
            {
                m_UndoStack.Clear();
                m_RedoStack.Clear();
                m_UndoStack.Add(new ConfigState(m_BeamMap, m_BeamUserVolumeOffsets, m_ActiveSong));
            }

            layoutPalette.Visible = s_bViewLayout;
            // The position and time labels show only outside layout view, and only when position
            // display is turned on.
            labelSongPos.Visible = !s_bViewLayout && s_bShowPositions;
            labelSectionTime.Visible = !s_bViewLayout && s_bShowPositions;
            labelSongTime.Visible = !s_bViewLayout && s_bShowPositions;
            buttonRecord.Visible = !s_bViewLayout;
            buttonPlay.Visible = !s_bViewLayout;
            buttonSave.Visible = !s_bViewLayout;
            buttonSaveChanges.Visible = s_bViewLayout;
            buttonCancelChanges.Visible = s_bViewLayout;
            buttonResetConfig.Visible = s_bViewLayout;
            buttonUndoConfig.Visible = s_bViewLayout;
            buttonRedoConfig.Visible = s_bViewLayout;
            buttonBeam7.NoText = s_bViewLayout;
            buttonBeam8.NoText = s_bViewLayout;
            buttonBeam17.NoText = s_bViewLayout;
            buttonBeam18.NoText = s_bViewLayout;

            if (s_bViewLayout)
            {
                // This reads m_ActiveSong directly, so layout view must only be entered with a
                // song loaded.
                if (m_ActiveSong.HasCustomLayout())
                {
                    buttonResetConfig.Enabled = true;
                    buttonResetConfig.State = ButtonStates.BS_READY;
                }
                else
                {
                    buttonResetConfig.Enabled = false;
                    buttonResetConfig.State = ButtonStates.BS_DISABLED;
                }

                if (m_UndoStack.Count > 1)
                {
                    buttonUndoConfig.Enabled = true;
                    buttonUndoConfig.State = ButtonStates.BS_READY;
                }
                else
                {
                    buttonUndoConfig.Enabled = false;
                    buttonUndoConfig.State = ButtonStates.BS_DISABLED;
                }

                if (m_RedoStack.Count > 0)
                {
                    buttonRedoConfig.Enabled = true;
                    buttonRedoConfig.State = ButtonStates.BS_READY;
                }
                else
                {
                    buttonRedoConfig.Enabled = false;
                    buttonRedoConfig.State = ButtonStates.BS_DISABLED;
                }

                buttonSaveChanges.Enabled = false;
                buttonSaveChanges.State = ButtonStates.BS_DISABLED;
                buttonCancelChanges.Enabled = true;
                buttonCancelChanges.State = ButtonStates.BS_READY;
            }

            // The unit buttons are usable only outside layout view and only while FlameOn is true.
            if (s_bViewLayout || !FlameOn)
            {
                buttonUnit1.Enabled = false;
                buttonUnit1.State = ButtonStates.BS_DISABLED;
                buttonUnit2.Enabled = false;
                buttonUnit2.State = ButtonStates.BS_DISABLED;
            }
            else
            {
                buttonUnit1.Enabled = true;
                buttonUnit1.State = ButtonStates.BS_READY;
                buttonUnit2.Enabled = true;
                buttonUnit2.State = ButtonStates.BS_READY;
            }

            EnablePlaylistAccess(!s_bViewLayout);
            UpdatePlaylistButtons();
            UpdateMasterControls();
            // UpdateBeams runs last and sets the undo, redo, reset, save and cancel buttons again
            // from its own checks, so its states are the ones left showing. When leaving layout it
            // skips the per-beam work but still refreshes those buttons.
            UpdateBeams(s_bViewLayout);
        }

        /// <summary>
        /// Maps a volume linearly from the range MINVOLUME..MAXVOLUME onto 0..nRange. MINVOLUME
        /// (-60) gives 0, and MAXVOLUME gives nRange. The cast to int drops the fraction, and a
        /// volume below MINVOLUME gives a negative value because nothing is clamped.
        /// </summary>
        public static int Volume2Slider(int nVolume, int nRange)
        {
            return (int)((float)(nVolume - MINVOLUME) / (float)(MAXVOLUME - MINVOLUME) * nRange);
        }

        /// <summary>
        /// Refreshes each physical beam from the active song. It converts the physical index to a
        /// logical one through m_BeamMap and the swap flag, then reads that logical beam's name.
        /// With bShow false the per-beam loop does nothing, but the layout buttons after it are
        /// still updated.
        /// </summary>
        private void UpdateBeams(bool bShow)
        {
            if (m_ActiveSong == null)
                return;

            bool bSwapped = m_ActiveSong.Program.AreBeamsSwapped();
            for (int nUnit = 0; nUnit < BEAM_UNITS; nUnit++)
            {
                for (int nBeam = 0; nBeam < BEAMS_PER_UNIT; nBeam++)
                {
                    int nPhysical = nBeam + nUnit * BEAMS_PER_UNIT;
                    if (!bShow)
                        continue;

                    int nLogical = Physical2Logical(m_BeamMap, nPhysical, bSwapped);
                    int nLogicalUnit = 0;
                    // Splits the logical index into a unit and a slot by repeatedly subtracting
                    // BEAMS_PER_UNIT. For example, logical 11 becomes unit 1, slot 3.
                    while (nLogical >= BEAMS_PER_UNIT)
                    {
                        nLogical -= BEAMS_PER_UNIT;
                        nLogicalUnit++;
                    }

                    string strName = m_ActiveSong.Program.GetBeamName(nLogicalUnit, nLogical);
                    // A beam counts as assigned when its logical beam has a name. It is active
                    // only if it is also assigned while FlameOn is true.
                    m_LaserBeams[nPhysical].Assigned = strName != string.Empty;
                    bool bActive = m_LaserBeams[nPhysical].Assigned && FlameOn;
                    m_LaserBeams[nPhysical].State = bActive ? LaserBeam.states.Ready : LaserBeam.states.Disabled;

                    if (!m_LaserBeams[nPhysical].Assigned)
                    {
                        // An unassigned beam has its grab text cleared and its slider disabled at
                        // the MINVOLUME position, which is 0.
                        m_GrabButtons[nPhysical].Text = string.Empty;
                        m_VolumeSliders[nPhysical].State = ButtonStates.BS_DISABLED;
                        m_VolumeSliders[nPhysical].SliderValue = Volume2Slider(MINVOLUME, m_VolumeSliders[nPhysical].SliderRange);
                    }
                    else
                    {
                        m_GrabButtons[nPhysical].Text = strName;
                        m_VolumeSliders[nPhysical].State = bActive ? ButtonStates.BS_READY : ButtonStates.BS_DISABLED;
                        // The volume offset is looked up by physical index, while the name came
                        // from the logical index.
                        m_VolumeSliders[nPhysical].SliderValue = Volume2Slider(m_BeamUserVolumeOffsets[nPhysical], m_VolumeSliders[nPhysical].SliderRange);
                    }

                    // The four lower beams (physical 6, 7, 14 and 15) also show their state on
                    // their own beam buttons: BS_ON when active and disabled otherwise.
                    switch (nPhysical)
                    {
                        case 6:
                            buttonBeam7.State = bActive ? ButtonStates.BS_ON : ButtonStates.BS_DISABLED;
                            break;
                        case 7:
                            buttonBeam8.State = bActive ? ButtonStates.BS_ON : ButtonStates.BS_DISABLED;
                            break;
                        case 14:
                            buttonBeam17.State = bActive ? ButtonStates.BS_ON : ButtonStates.BS_DISABLED;
                            break;
                        case 15:
                            buttonBeam18.State = bActive ? ButtonStates.BS_ON : ButtonStates.BS_DISABLED;
                            break;
                    }
                }
            }

            if (m_UndoStack.Count > 1)
            {
                buttonUndoConfig.Enabled = true;
                buttonUndoConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonUndoConfig.Enabled = false;
                buttonUndoConfig.State = ButtonStates.BS_DISABLED;
            }

            if (m_RedoStack.Count > 0)
            {
                buttonRedoConfig.Enabled = true;
                buttonRedoConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonRedoConfig.Enabled = false;
                buttonRedoConfig.State = ButtonStates.BS_DISABLED;
            }

            if (SettingsAreChanged())
            {
                buttonResetConfig.Enabled = true;
                buttonResetConfig.State = ButtonStates.BS_READY;
            }
            else
            {
                buttonResetConfig.Enabled = false;
                buttonResetConfig.State = ButtonStates.BS_DISABLED;
            }

            buttonSaveChanges.Enabled = true;
            buttonSaveChanges.State = ButtonStates.BS_READY;
            buttonCancelChanges.Enabled = true;
            buttonCancelChanges.State = ButtonStates.BS_READY;
            DisplaySongTitle();
        }

        /// <summary>
        /// Returns true as soon as anything differs from the defaults. The defaults are: tempo 0,
        /// volume DEFAULT_MAIN_VOLUME, a beam map where every beam n maps to n, and all volume
        /// offsets 0. It dereferences m_ActiveSong, so a song must be loaded.
        /// </summary>
        private bool SettingsAreChanged()
        {
            if (m_ActiveSong.Program.GetTempo() != 0f)
                return true;
            if (m_ActiveSong.Program.GetVolume() != DEFAULT_MAIN_VOLUME)
                return true;

            for (int nBeam = 0; nBeam < TOTAL_BEAMS; nBeam++)
            {
                if (m_BeamMap[nBeam] != nBeam)
                    return true;
                if (m_BeamUserVolumeOffsets[nBeam] != 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region Layout Buttons
        /// <summary>
        /// Resets to the defaults: an identity beam map, zero offsets, and zero tempo and volume on
        /// the song.
        /// </summary>
        private void buttonResetConfig_Click(object sender, EventArgs e)
        {
            ResetBeamMap(m_BeamMap);
            ResetVolumes(m_BeamUserVolumeOffsets);
            m_ActiveSong.m_fTempo = 0f;
            m_ActiveSong.m_nVolume = 0;
            // The snapshot is taken before the program's volume and tempo are reset. The
            // UpdateBeams call below checks the Reset button again once the program holds the new
            // values.
            AddUndo();
            m_ActiveSong.Program.SetVolume(DEFAULT_MAIN_VOLUME);
            m_ActiveSong.Program.SetMasterTempo(0f);
            UpdateBeamVolumes();
            UpdateBeams(true);
            UpdateBackEndBeamMap();
        }

        private void buttonUndoConfig_Click(object sender, EventArgs e)
        {
            UndoConfig();
        }

        private void buttonRedoConfig_Click(object sender, EventArgs e)
        {
            RedoConfig();
        }

        /// <summary>
        /// Commits the layout and leaves layout view. It copies the program's tempo and volume, the
        /// beam map and the volume offsets into the song.
        /// </summary>
        private void SaveCustomChanges()
        {
            m_ActiveSong.m_fTempo = m_ActiveSong.Program.GetTempo();
            m_ActiveSong.m_nVolume = m_ActiveSong.Program.GetVolume();
            for (int nBeam = 0; nBeam < TOTAL_BEAMS; nBeam++)
            {
                m_ActiveSong.m_BeamMap[nBeam] = m_BeamMap[nBeam];
                m_ActiveSong.m_UserVolumes[nBeam] = m_BeamUserVolumeOffsets[nBeam];
            }

            // If the song still differs from the defaults, it is marked custom and its preset file
            // is written. If it has been put back to the defaults, its preset file is deleted
            // instead. Either way the song and playlist menu is rebuilt.
            if (SettingsAreChanged())
            {
                m_ActiveSong.m_bCustomLayout = true;
                CreatePresetFile(m_ActiveSong);
                UpdateSongPlaylistMenu();
            }
            else
            {
                m_ActiveSong.m_bCustomLayout = false;
                DeletePresetFile(m_ActiveSong);
                UpdateSongPlaylistMenu();
            }

            // This flips s_bViewLayout rather than setting it to false, so it must only run while
            // layout view is on. It then puts back the saved dual-view and beam-swap settings,
            // with swapping turned on again.
            s_bViewLayout = !s_bViewLayout;
            s_bViewDouble = s_bSaveViewDouble;
            m_ActiveSong.Program.EnableSwapping(true);
            m_ActiveSong.Program.SetSwappedBeams(s_bSaveBeamsAreSwapped);
            SetupBeamDisplay();
            UpdateBackEndBeamMap();
            UpdatePreset();
            UpdateMasterControls();
        }

        /// <summary>
        /// Discards the layout edits. It puts back the tempo and volume saved in m_SaveMasterTempo
        /// and m_SaveMasterVolume, pushes them to the program, and copies m_SaveBeamMap and
        /// m_SaveBeamVolumes back into the working arrays. The undo stacks are left as they are;
        /// ShowLayoutControls clears and reseeds them the next time layout view is entered.
        /// </summary>
        private void CancelCustomChanges()
        {
            m_ActiveSong.m_fTempo = m_SaveMasterTempo;
            m_ActiveSong.m_nVolume = m_SaveMasterVolume;
            m_ActiveSong.Program.SetMasterTempo(m_ActiveSong.m_fTempo);
            m_ActiveSong.Program.SetVolume(m_ActiveSong.m_nVolume);
            for (int nBeam = 0; nBeam < TOTAL_BEAMS; nBeam++)
            {
                m_BeamMap[nBeam] = m_SaveBeamMap[nBeam];
                m_BeamUserVolumeOffsets[nBeam] = m_SaveBeamVolumes[nBeam];
            }

            // Same exit sequence as SaveCustomChanges: flip the view flag, restore the dual-view
            // and swap settings, rebuild the beam display and update the back end.
            s_bViewLayout = !s_bViewLayout;
            s_bViewDouble = s_bSaveViewDouble;
            m_ActiveSong.Program.EnableSwapping(true);
            m_ActiveSong.Program.SetSwappedBeams(s_bSaveBeamsAreSwapped);
            SetupBeamDisplay();
            UpdateBackEndBeamMap();
            UpdatePreset();
            UpdateMasterControls();
        }

        /// <summary>
        /// The menu items and the on-screen buttons call the same save and cancel methods, so both
        /// paths behave the same.
        /// </summary>
        private void saveCustomChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveCustomChanges();
        }

        private void cancelCustomChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelCustomChanges();
        }

        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            SaveCustomChanges();
        }

        private void buttonCancelChanges_Click(object sender, EventArgs e)
        {
            CancelCustomChanges();
        }
        #endregion
    }
}
