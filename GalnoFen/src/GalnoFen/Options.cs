/*
 * A modal options dialog that loads application-wide settings, held as static fields on HBMainWin,
 * into its controls when it is built, and writes them back only when OK passes its checks. The
 * constructor fills the controls. The Load handler hides the authoring group and shrinks the
 * window. Change handlers keep dependent controls enabled or in step. OK checks the folders,
 * pushes the controller and swap settings into HBMainWin.s_Global, asks the main window to rebuild
 * only what changed, and saves to the registry, while Cancel writes nothing back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalnoFen {
	public class Options:System.Windows.Forms.Form {
		// Private class vars
		private string m_strLibraryPathSave;

		/// <summary>
		/// Designer component container, released in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioLoadNo;
		private System.Windows.Forms.RadioButton radioLoadYes;
		private System.Windows.Forms.GroupBox groupBoxStartUp;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxLibrary;
		private System.Windows.Forms.TextBox textLibraryPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.GroupBox groupBoxStudio;
		private System.Windows.Forms.CheckBox checkEnableStudio;
		private System.Windows.Forms.CheckBox checkDisableTooltips;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkEnableSwapNHold;
		private System.Windows.Forms.GroupBox groupBoxAutoSave;
		private RadioButton radioButtonMP3;
		private CheckBox checkBoxEnableAutoSave;
		private Label labelAutoSaveFolder;
		private Button buttonBrowseAutoSave;
		private TextBox textBoxAutoSaveFolder;
		private RadioButton radioButtonWave;
		private Label labelAutoSaveFormat;
		private GroupBox groupBoxLaserWidth;
		private RadioButton radioStandardBeam;
		private GroupBox groupBoxSongListView;
		private RadioButton radioSingleListView;
		private RadioButton radioColumnView;
		private RadioButton radioEyeGazeBeam;
		private GroupBox groupBoxControllers;
		private CheckBox checkBoxDisablePlaylist;
		/// <summary>
		/// Enable All and Disable All summarise the six individual disable boxes: TestEnableAll
		/// derives their state from those boxes, and checking either one pushes its value into all
		/// six.
		/// </summary>
		private CheckBox checkBoxEnableAll;
		private CheckBox checkBoxDisableVolume;
		private CheckBox checkBoxDisableVocalMute;
		private CheckBox checkBoxDisableRhythm;
		private CheckBox checkBoxDisableSwap;
		private CheckBox checkBoxDisableRecord;
		private CheckBox checkBoxDisableAll;

		public Options(){
			// Required for Windows Form Designer support
			InitializeComponent();

			HBMainWin.ImposeColorScheme( this, HBMainWin.s_bIsXP );

			// Designer radio buttons start unchecked, so each pair is set from one flag and its
			// negation, which leaves exactly one checked.
			radioLoadYes.Checked = HBMainWin.s_bLoadLastSong;
			radioLoadNo.Checked  = !HBMainWin.s_bLoadLastSong;

			// Attached here, outside InitializeComponent, so the hide-and-shrink step runs once
			// before the dialog first appears.
			Load += new EventHandler(Options_Load);

			// The designer creates this box disabled; it is enabled here.
			checkEnableStudio.Enabled = true;
			checkEnableStudio.Checked = HBMainWin.s_bEnableStudio;
			// Set directly because CheckedChanged fires only when Checked actually changes, so a
			// start-up value of false would never run checkEnableStudio_CheckedChanged.
			checkDisableTooltips.Enabled = checkEnableStudio.Checked;
			checkDisableTooltips.Checked = HBMainWin.s_bDisableTooltips;

			checkEnableSwapNHold.Checked = HBMainWin.s_bAllowSwapNHold;

			checkBoxEnableAutoSave.Checked = HBMainWin.s_bAutoSave;
			// Called explicitly for the same reason: an AutoSave flag of false leaves the box
			// unchanged, so its handler would not run.
			configureAutoSave();
			radioButtonMP3.Checked = !HBMainWin.s_bAutoSaveWave;
			radioButtonWave.Checked = HBMainWin.s_bAutoSaveWave;
			textBoxAutoSaveFolder.Text = HBMainWin.s_strAutoSaveFolder;

			radioStandardBeam.Checked = HBMainWin.s_bLaserWidthStandard;
			radioEyeGazeBeam.Checked  = !HBMainWin.s_bLaserWidthStandard;

			radioColumnView.Checked = HBMainWin.s_bSongListColumns;
			radioSingleListView.Checked = !HBMainWin.s_bSongListColumns;

			// Set before the six boxes are filled. If this becomes true, its handler clears the
			// six boxes, which are still false from the designer.
			checkBoxEnableAll.Checked = !HBMainWin.s_bDisablePlaylistControl && !HBMainWin.s_bDisableRecordControl
				&& !HBMainWin.s_bDisableRhythmControl && !HBMainWin.s_bDisableSwapControl && !HBMainWin.s_bDisableVocalMuteControl
				&& !HBMainWin.s_bDisableVolumeControl;

			// Each assignment that changes a box fires TestEnableAll. With all six flags true, the
			// last assignment finds all six checked and ticks Disable All.
			checkBoxDisablePlaylist.Checked = HBMainWin.s_bDisablePlaylistControl;
			checkBoxDisableRecord.Checked = HBMainWin.s_bDisableRecordControl;
			checkBoxDisableRhythm.Checked = HBMainWin.s_bDisableRhythmControl;
			checkBoxDisableSwap.Checked = HBMainWin.s_bDisableSwapControl;
			checkBoxDisableVocalMute.Checked = HBMainWin.s_bDisableVocalMuteControl;
			checkBoxDisableVolume.Checked = HBMainWin.s_bDisableVolumeControl;


			textLibraryPath.Text    = HBMainWin.s_strHBFolder;
			m_strLibraryPathSave    = new string( HBMainWin.s_strHBFolder.ToCharArray() );
			// In trial mode the library folder cannot be edited here.
			groupBoxLibrary.Enabled = !Program.s_bTrialMode;
		}

		private void Options_Load( object sender, System.EventArgs e ){
            // With the designer layout this is 740 - 670 = 70, the height from the authoring
            // group's top to the buttons' top.
            int nYStudio = groupBoxStudio.Location.Y;
            int nYCancel = buttonCancel.Location.Y;
            int nYDif    = nYCancel - nYStudio;

            groupBoxStudio.Visible = false;
            // OK and Cancel are anchored to the bottom, so they move up by the same amount and
            // take the hidden group's place.
            this.Height -= nYDif;
		}

		private void buttonOK_Click(object sender, System.EventArgs e) {
			string strTemp = textLibraryPath.Text;

			// This check comes before any write, so an empty path leaves every setting untouched
			// and the dialog open.
			if( strTemp == string.Empty ){
				MessageBox.Show( "Please specify the location of the Jalvaro Library!", "Missing Folder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			// The main window rebuilds its beams only when the choice differs from the stored
			// value.
			if( radioStandardBeam.Checked != HBMainWin.s_bLaserWidthStandard ){
				HBMainWin.s_bLaserWidthStandard = radioStandardBeam.Checked;
				HBMainWin.s_MainWin.UpdateLaserBeams();
			}

			if( radioColumnView.Checked != HBMainWin.s_bSongListColumns ){
				HBMainWin.s_bSongListColumns=radioColumnView.Checked;
				HBMainWin.s_MainWin.BuildSongPlaylistMenu();
			}

			// These six writes, and the beam and list-view writes above, are already done if the
			// AutoSave folder check below returns early.
			HBMainWin.s_bDisablePlaylistControl=checkBoxDisablePlaylist.Checked;
			HBMainWin.s_bDisableRecordControl=checkBoxDisableRecord.Checked;
			HBMainWin.s_bDisableRhythmControl=checkBoxDisableRhythm.Checked;
			HBMainWin.s_bDisableSwapControl=checkBoxDisableSwap.Checked;
			HBMainWin.s_bDisableVocalMuteControl=checkBoxDisableVocalMute.Checked;
			HBMainWin.s_bDisableVolumeControl=checkBoxDisableVolume.Checked;

			// The stored flags are pushed into s_Global so the controller buttons take effect now,
			// not only after a restart.
			HBMainWin.s_Global.DisablePlaylist( HBMainWin.s_bDisablePlaylistControl );
			HBMainWin.s_Global.DisableRhythm( HBMainWin.s_bDisableRhythmControl );
			HBMainWin.s_Global.DisableRecord( HBMainWin.s_bDisableRecordControl );
			HBMainWin.s_Global.DisableSwap( HBMainWin.s_bDisableSwapControl );
			HBMainWin.s_Global.DisableVolume( HBMainWin.s_bDisableVolumeControl );
			HBMainWin.s_Global.DisableVocalMute( HBMainWin.s_bDisableVocalMuteControl );

			HBMainWin.s_bAutoSave = checkBoxEnableAutoSave.Checked;
			if( HBMainWin.s_bAutoSave ){
				string strAutoSaveFolder = textBoxAutoSaveFolder.Text;
				// An empty folder with AutoSave on shows a message and keeps the dialog open. The
				// format and folder are stored only when AutoSave is on.
				if( strAutoSaveFolder == string.Empty ){
					MessageBox.Show( "Please specify the AutoSave location!", "Missing Folder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
				}

				HBMainWin.s_bAutoSaveWave = radioButtonWave.Checked;
				HBMainWin.s_strAutoSaveFolder=strAutoSaveFolder;
			}

			HBMainWin.s_strHBFolder      = strTemp;
			HBMainWin.s_bLoadLastSong    = radioLoadYes.Checked;
			HBMainWin.s_bEnableStudio    = checkEnableStudio.Checked;
			HBMainWin.s_bDisableTooltips = checkDisableTooltips.Checked;
			HBMainWin.s_bAllowSwapNHold  = checkEnableSwapNHold.Checked;
			HBMainWin.s_Global.AllowSwapNHold( HBMainWin.s_bAllowSwapNHold );

			// Persists the updated statics before the dialog closes.
			HBMainWin.s_MainWin.SaveRegistrySettings();
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e) {
			// Nothing is written back, so any edits made in the controls are dropped.
			this.Close();
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e ){
			FolderBrowserDialog dlgSelectFolder = new FolderBrowserDialog();

			dlgSelectFolder.ShowNewFolderButton = false;
			dlgSelectFolder.Description         = "Specify the folder where Jalvaro songs are stored.";

			// If the user cancels the folder dialog, the text box keeps its previous path.
			if( dlgSelectFolder.ShowDialog() == DialogResult.OK )
				textLibraryPath.Text = dlgSelectFolder.SelectedPath;
		}

		private void checkEnableStudio_CheckedChanged( object sender, System.EventArgs e ){
			checkDisableTooltips.Enabled = checkEnableStudio.Checked;
		}

		/// <summary>
		/// All AutoSave detail controls follow the enable box. The group box and the enable box
		/// itself stay as they are.
		/// </summary>
		private void configureAutoSave(){
			bool bTemp = checkBoxEnableAutoSave.Checked;

			labelAutoSaveFolder.Enabled  = bTemp;
			labelAutoSaveFormat.Enabled  = bTemp;
			radioButtonMP3.Enabled       = bTemp;
			radioButtonWave.Enabled      = bTemp;
			buttonBrowseAutoSave.Enabled = bTemp;
			textBoxAutoSaveFolder.Enabled= bTemp;
		}

		private void checkBoxEnableAutoSave_CheckedChanged(object sender, EventArgs e){
			configureAutoSave();
		}

		private void buttonBrowseAutoSave_Click(object sender, EventArgs e){
			FolderBrowserDialog dlgSelectFolder = new FolderBrowserDialog();

			dlgSelectFolder.ShowNewFolderButton = true;
			dlgSelectFolder.Description = "Where do you want to store recordings of your Jalvaro performances?";

			if( dlgSelectFolder.ShowDialog() == DialogResult.OK )
				textBoxAutoSaveFolder.Text = dlgSelectFolder.SelectedPath;
		}



		/// <summary>
		/// Only checking has an effect; unchecking Enable All leaves the six boxes as they are.
		/// Each cleared box fires TestEnableAll, which can briefly untick this box, but the last
		/// change sets it again once all six are clear.
		/// </summary>
		private void checkBoxEnableAll_CheckedChanged(object sender, EventArgs e){
			if( checkBoxEnableAll.Checked ){
				checkBoxDisableAll.Checked=false;
				checkBoxDisablePlaylist.Checked=false;
				checkBoxDisableRecord.Checked=false;
				checkBoxDisableRhythm.Checked=false;
				checkBoxDisableSwap.Checked=false;
				checkBoxDisableVocalMute.Checked=false;
				checkBoxDisableVolume.Checked=false; 
			}
		}

		/// <summary>
		/// Mirror of the Enable All handler; unchecking Disable All changes nothing else.
		/// </summary>
		private void checkBoxDisableAll_CheckedChanged(object sender, EventArgs e){
			if( checkBoxDisableAll.Checked ){
				checkBoxEnableAll.Checked=false;
				checkBoxDisablePlaylist.Checked=true;
				checkBoxDisableRecord.Checked=true;
				checkBoxDisableRhythm.Checked=true;
				checkBoxDisableSwap.Checked=true;
				checkBoxDisableVocalMute.Checked=true;
				checkBoxDisableVolume.Checked=true;
			}
		}

		/// <summary>
		/// Recomputes both summary boxes from the six: all clear gives Enable All, all set gives
		/// Disable All, and any mix clears both. Setting a summary box here triggers its handler,
		/// but that handler only assigns the values the six boxes already have, so no further
		/// change events follow.
		/// </summary>
		private void TestEnableAll(){
			if( ( false == checkBoxDisablePlaylist.Checked )
				&& ( false == checkBoxDisableRecord.Checked )
				&& ( false == checkBoxDisableRhythm.Checked )
				&& ( false == checkBoxDisableSwap.Checked )
				&& ( false == checkBoxDisableVocalMute.Checked )
				&& ( false == checkBoxDisableVolume.Checked ) ){
					checkBoxEnableAll.Checked=true;
					checkBoxDisableAll.Checked=false;
					
					return;
			}

			if( ( checkBoxDisablePlaylist.Checked )
				&& ( checkBoxDisableRecord.Checked )
				&& ( checkBoxDisableRhythm.Checked )
				&& ( checkBoxDisableSwap.Checked )
				&& ( checkBoxDisableVocalMute.Checked )
				&& ( checkBoxDisableVolume.Checked ) ){
					checkBoxEnableAll.Checked=false;
					checkBoxDisableAll.Checked=true;

					return;
			}

			// Mixed state, for example only the playlist and record boxes checked.
			checkBoxEnableAll.Checked=false;
			checkBoxDisableAll.Checked=false;
		}

		/// <summary>
		/// Each individual box handler only re-derives the summary boxes.
		/// </summary>
		private void checkBoxDisablePlaylist_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}

		private void checkBoxDisableVolume_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}

		private void checkBoxDisableRecord_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}

		private void checkBoxDisableSwap_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}

		private void checkBoxDisableRhythm_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}

		private void checkBoxDisableVocalMute_CheckedChanged(object sender, EventArgs e){
			TestEnableAll();
		}






		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			// Only a disposing call releases the designer components; the base class disposal runs
			// in both cases.
			if( disposing ){
				if( components != null ){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
			this.radioLoadNo = new System.Windows.Forms.RadioButton();
			this.radioLoadYes = new System.Windows.Forms.RadioButton();
			this.groupBoxStartUp = new System.Windows.Forms.GroupBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxLibrary = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textLibraryPath = new System.Windows.Forms.TextBox();
			this.groupBoxStudio = new System.Windows.Forms.GroupBox();
			this.checkDisableTooltips = new System.Windows.Forms.CheckBox();
			this.checkEnableStudio = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkEnableSwapNHold = new System.Windows.Forms.CheckBox();
			this.groupBoxAutoSave = new System.Windows.Forms.GroupBox();
			this.labelAutoSaveFormat = new System.Windows.Forms.Label();
			this.radioButtonWave = new System.Windows.Forms.RadioButton();
			this.labelAutoSaveFolder = new System.Windows.Forms.Label();
			this.buttonBrowseAutoSave = new System.Windows.Forms.Button();
			this.textBoxAutoSaveFolder = new System.Windows.Forms.TextBox();
			this.radioButtonMP3 = new System.Windows.Forms.RadioButton();
			this.checkBoxEnableAutoSave = new System.Windows.Forms.CheckBox();
			this.groupBoxLaserWidth = new System.Windows.Forms.GroupBox();
			this.radioEyeGazeBeam = new System.Windows.Forms.RadioButton();
			this.radioStandardBeam = new System.Windows.Forms.RadioButton();
			this.groupBoxSongListView = new System.Windows.Forms.GroupBox();
			this.radioSingleListView = new System.Windows.Forms.RadioButton();
			this.radioColumnView = new System.Windows.Forms.RadioButton();
			this.groupBoxControllers = new System.Windows.Forms.GroupBox();
			this.checkBoxDisableAll = new System.Windows.Forms.CheckBox();
			this.checkBoxDisableVocalMute = new System.Windows.Forms.CheckBox();
			this.checkBoxDisableRhythm = new System.Windows.Forms.CheckBox();
			this.checkBoxDisableSwap = new System.Windows.Forms.CheckBox();
			this.checkBoxDisableRecord = new System.Windows.Forms.CheckBox();
			this.checkBoxDisableVolume = new System.Windows.Forms.CheckBox();
			this.checkBoxDisablePlaylist = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableAll = new System.Windows.Forms.CheckBox();
			this.groupBoxStartUp.SuspendLayout();
			this.groupBoxLibrary.SuspendLayout();
			this.groupBoxStudio.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBoxAutoSave.SuspendLayout();
			this.groupBoxLaserWidth.SuspendLayout();
			this.groupBoxSongListView.SuspendLayout();
			this.groupBoxControllers.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioLoadNo
			// 
			this.radioLoadNo.AutoSize = true;
			this.radioLoadNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioLoadNo.Location = new System.Drawing.Point(240, 25);
			this.radioLoadNo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioLoadNo.Name = "radioLoadNo";
			this.radioLoadNo.Size = new System.Drawing.Size(41, 19);
			this.radioLoadNo.TabIndex = 2;
			this.radioLoadNo.TabStop = true;
			this.radioLoadNo.Text = "No";
			this.radioLoadNo.UseVisualStyleBackColor = true;
			// 
			// radioLoadYes
			// 
			this.radioLoadYes.AutoSize = true;
			this.radioLoadYes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioLoadYes.Location = new System.Drawing.Point(15, 25);
			this.radioLoadYes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioLoadYes.Name = "radioLoadYes";
			this.radioLoadYes.Size = new System.Drawing.Size(45, 19);
			this.radioLoadYes.TabIndex = 1;
			this.radioLoadYes.TabStop = true;
			this.radioLoadYes.Text = "Yes";
			this.radioLoadYes.UseVisualStyleBackColor = true;
			// 
			// groupBoxStartUp
			// 
			this.groupBoxStartUp.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxStartUp.Controls.Add(this.radioLoadNo);
			this.groupBoxStartUp.Controls.Add(this.radioLoadYes);
			this.groupBoxStartUp.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxStartUp.Location = new System.Drawing.Point(10, 15);
			this.groupBoxStartUp.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxStartUp.Name = "groupBoxStartUp";
			this.groupBoxStartUp.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxStartUp.Size = new System.Drawing.Size(470, 55);
			this.groupBoxStartUp.TabIndex = 0;
			this.groupBoxStartUp.TabStop = false;
			this.groupBoxStartUp.Text = "LOAD LAST SONG AND PLAYLIST  AT STARTUP";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.buttonOK.Location = new System.Drawing.Point(405, 740);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 25);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.buttonCancel.Location = new System.Drawing.Point(326, 740);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 25);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxLibrary
			// 
			this.groupBoxLibrary.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxLibrary.Controls.Add(this.label1);
			this.groupBoxLibrary.Controls.Add(this.buttonBrowse);
			this.groupBoxLibrary.Controls.Add(this.textLibraryPath);
			this.groupBoxLibrary.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxLibrary.Location = new System.Drawing.Point(10, 355);
			this.groupBoxLibrary.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxLibrary.Name = "groupBoxLibrary";
			this.groupBoxLibrary.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxLibrary.Size = new System.Drawing.Size(470, 90);
			this.groupBoxLibrary.TabIndex = 4;
			this.groupBoxLibrary.TabStop = false;
			this.groupBoxLibrary.Text = "JALVARO LIBRARY";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.label1.Location = new System.Drawing.Point(13, 34);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(211, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Folder where Jalvaro music is stored:";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.buttonBrowse.Location = new System.Drawing.Point(375, 24);
			this.buttonBrowse.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(80, 25);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textLibraryPath
			// 
			this.textLibraryPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.textLibraryPath.Location = new System.Drawing.Point(15, 55);
			this.textLibraryPath.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.textLibraryPath.Name = "textLibraryPath";
			this.textLibraryPath.Size = new System.Drawing.Size(440, 21);
			this.textLibraryPath.TabIndex = 2;
			// 
			// groupBoxStudio
			// 
			this.groupBoxStudio.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxStudio.Controls.Add(this.checkDisableTooltips);
			this.groupBoxStudio.Controls.Add(this.checkEnableStudio);
			this.groupBoxStudio.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxStudio.Location = new System.Drawing.Point(10, 670);
			this.groupBoxStudio.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxStudio.Name = "groupBoxStudio";
			this.groupBoxStudio.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxStudio.Size = new System.Drawing.Size(470, 55);
			this.groupBoxStudio.TabIndex = 3;
			this.groupBoxStudio.TabStop = false;
			this.groupBoxStudio.Text = "JALVARO AUTHORING";
			// 
			// checkDisableTooltips
			// 
			this.checkDisableTooltips.AutoSize = true;
			this.checkDisableTooltips.Enabled = false;
			this.checkDisableTooltips.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkDisableTooltips.Location = new System.Drawing.Point(240, 25);
			this.checkDisableTooltips.Name = "checkDisableTooltips";
			this.checkDisableTooltips.Size = new System.Drawing.Size(154, 19);
			this.checkDisableTooltips.TabIndex = 4;
			this.checkDisableTooltips.Text = "Disable Tooltip Popups";
			this.checkDisableTooltips.UseVisualStyleBackColor = true;
			// 
			// checkEnableStudio
			// 
			this.checkEnableStudio.AutoSize = true;
			this.checkEnableStudio.Enabled = false;
			this.checkEnableStudio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkEnableStudio.Location = new System.Drawing.Point(15, 25);
			this.checkEnableStudio.Name = "checkEnableStudio";
			this.checkEnableStudio.Size = new System.Drawing.Size(144, 19);
			this.checkEnableStudio.TabIndex = 3;
			this.checkEnableStudio.Text = "Enable Jalvaro Studio";
			this.checkEnableStudio.UseVisualStyleBackColor = true;
			this.checkEnableStudio.CheckedChanged += new System.EventHandler(this.checkEnableStudio_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkEnableSwapNHold);
			this.groupBox1.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBox1.Location = new System.Drawing.Point(10, 285);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBox1.Size = new System.Drawing.Size(470, 55);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "JALVARO SWAPPING";
			// 
			// checkEnableSwapNHold
			// 
			this.checkEnableSwapNHold.AutoSize = true;
			this.checkEnableSwapNHold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkEnableSwapNHold.Location = new System.Drawing.Point(15, 25);
			this.checkEnableSwapNHold.Name = "checkEnableSwapNHold";
			this.checkEnableSwapNHold.Size = new System.Drawing.Size(152, 19);
			this.checkEnableSwapNHold.TabIndex = 3;
			this.checkEnableSwapNHold.Text = "Enable Swap and Hold";
			this.checkEnableSwapNHold.UseVisualStyleBackColor = true;
			// 
			// groupBoxAutoSave
			// 
			this.groupBoxAutoSave.Controls.Add(this.labelAutoSaveFormat);
			this.groupBoxAutoSave.Controls.Add(this.radioButtonWave);
			this.groupBoxAutoSave.Controls.Add(this.labelAutoSaveFolder);
			this.groupBoxAutoSave.Controls.Add(this.buttonBrowseAutoSave);
			this.groupBoxAutoSave.Controls.Add(this.textBoxAutoSaveFolder);
			this.groupBoxAutoSave.Controls.Add(this.radioButtonMP3);
			this.groupBoxAutoSave.Controls.Add(this.checkBoxEnableAutoSave);
			this.groupBoxAutoSave.Location = new System.Drawing.Point(10, 155);
			this.groupBoxAutoSave.Name = "groupBoxAutoSave";
			this.groupBoxAutoSave.Size = new System.Drawing.Size(470, 115);
			this.groupBoxAutoSave.TabIndex = 1;
			this.groupBoxAutoSave.TabStop = false;
			this.groupBoxAutoSave.Text = "AUTO-SAVE RECORDINGS";
			// 
			// labelAutoSaveFormat
			// 
			this.labelAutoSaveFormat.AutoSize = true;
			this.labelAutoSaveFormat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.labelAutoSaveFormat.Location = new System.Drawing.Point(13, 30);
			this.labelAutoSaveFormat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelAutoSaveFormat.Name = "labelAutoSaveFormat";
			this.labelAutoSaveFormat.Size = new System.Drawing.Size(49, 15);
			this.labelAutoSaveFormat.TabIndex = 1;
			this.labelAutoSaveFormat.Text = "Format:";
			// 
			// radioButtonWave
			// 
			this.radioButtonWave.AutoSize = true;
			this.radioButtonWave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioButtonWave.Location = new System.Drawing.Point(132, 28);
			this.radioButtonWave.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioButtonWave.Name = "radioButtonWave";
			this.radioButtonWave.Size = new System.Drawing.Size(49, 19);
			this.radioButtonWave.TabIndex = 3;
			this.radioButtonWave.TabStop = true;
			this.radioButtonWave.Text = "WAV";
			this.radioButtonWave.UseVisualStyleBackColor = true;
			// 
			// labelAutoSaveFolder
			// 
			this.labelAutoSaveFolder.AutoSize = true;
			this.labelAutoSaveFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.labelAutoSaveFolder.Location = new System.Drawing.Point(13, 62);
			this.labelAutoSaveFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelAutoSaveFolder.Name = "labelAutoSaveFolder";
			this.labelAutoSaveFolder.Size = new System.Drawing.Size(169, 15);
			this.labelAutoSaveFolder.TabIndex = 4;
			this.labelAutoSaveFolder.Text = "Save recordings in this folder:";
			// 
			// buttonBrowseAutoSave
			// 
			this.buttonBrowseAutoSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.buttonBrowseAutoSave.Location = new System.Drawing.Point(375, 52);
			this.buttonBrowseAutoSave.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonBrowseAutoSave.Name = "buttonBrowseAutoSave";
			this.buttonBrowseAutoSave.Size = new System.Drawing.Size(80, 25);
			this.buttonBrowseAutoSave.TabIndex = 5;
			this.buttonBrowseAutoSave.Text = "Browse...";
			this.buttonBrowseAutoSave.UseVisualStyleBackColor = true;
			this.buttonBrowseAutoSave.Click += new System.EventHandler(this.buttonBrowseAutoSave_Click);
			// 
			// textBoxAutoSaveFolder
			// 
			this.textBoxAutoSaveFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.textBoxAutoSaveFolder.Location = new System.Drawing.Point(15, 83);
			this.textBoxAutoSaveFolder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.textBoxAutoSaveFolder.Name = "textBoxAutoSaveFolder";
			this.textBoxAutoSaveFolder.Size = new System.Drawing.Size(440, 21);
			this.textBoxAutoSaveFolder.TabIndex = 6;
			// 
			// radioButtonMP3
			// 
			this.radioButtonMP3.AutoSize = true;
			this.radioButtonMP3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioButtonMP3.Location = new System.Drawing.Point(73, 28);
			this.radioButtonMP3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioButtonMP3.Name = "radioButtonMP3";
			this.radioButtonMP3.Size = new System.Drawing.Size(49, 19);
			this.radioButtonMP3.TabIndex = 2;
			this.radioButtonMP3.TabStop = true;
			this.radioButtonMP3.Text = "MP3";
			this.radioButtonMP3.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnableAutoSave
			// 
			this.checkBoxEnableAutoSave.AutoSize = true;
			this.checkBoxEnableAutoSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxEnableAutoSave.Location = new System.Drawing.Point(240, 26);
			this.checkBoxEnableAutoSave.Name = "checkBoxEnableAutoSave";
			this.checkBoxEnableAutoSave.Size = new System.Drawing.Size(118, 19);
			this.checkBoxEnableAutoSave.TabIndex = 0;
			this.checkBoxEnableAutoSave.Text = "Enable AutoSave";
			this.checkBoxEnableAutoSave.UseVisualStyleBackColor = true;
			this.checkBoxEnableAutoSave.Visible = false;
			this.checkBoxEnableAutoSave.CheckedChanged += new System.EventHandler(this.checkBoxEnableAutoSave_CheckedChanged);
			// 
			// groupBoxLaserWidth
			// 
			this.groupBoxLaserWidth.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxLaserWidth.Controls.Add(this.radioEyeGazeBeam);
			this.groupBoxLaserWidth.Controls.Add(this.radioStandardBeam);
			this.groupBoxLaserWidth.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxLaserWidth.Location = new System.Drawing.Point(10, 460);
			this.groupBoxLaserWidth.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxLaserWidth.Name = "groupBoxLaserWidth";
			this.groupBoxLaserWidth.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxLaserWidth.Size = new System.Drawing.Size(470, 55);
			this.groupBoxLaserWidth.TabIndex = 5;
			this.groupBoxLaserWidth.TabStop = false;
			this.groupBoxLaserWidth.Text = "BEAM WIDTH DISPLAY";
			// 
			// radioEyeGazeBeam
			// 
			this.radioEyeGazeBeam.AutoSize = true;
			this.radioEyeGazeBeam.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioEyeGazeBeam.Location = new System.Drawing.Point(240, 25);
			this.radioEyeGazeBeam.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioEyeGazeBeam.Name = "radioEyeGazeBeam";
			this.radioEyeGazeBeam.Size = new System.Drawing.Size(156, 19);
			this.radioEyeGazeBeam.TabIndex = 2;
			this.radioEyeGazeBeam.TabStop = true;
			this.radioEyeGazeBeam.Text = "Eye Gaze Beam Display";
			this.radioEyeGazeBeam.UseVisualStyleBackColor = true;
			// 
			// radioStandardBeam
			// 
			this.radioStandardBeam.AutoSize = true;
			this.radioStandardBeam.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioStandardBeam.Location = new System.Drawing.Point(15, 25);
			this.radioStandardBeam.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioStandardBeam.Name = "radioStandardBeam";
			this.radioStandardBeam.Size = new System.Drawing.Size(155, 19);
			this.radioStandardBeam.TabIndex = 1;
			this.radioStandardBeam.TabStop = true;
			this.radioStandardBeam.Text = "Standard Beam Display";
			this.radioStandardBeam.UseVisualStyleBackColor = true;
			// 
			// groupBoxSongListView
			// 
			this.groupBoxSongListView.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxSongListView.Controls.Add(this.radioSingleListView);
			this.groupBoxSongListView.Controls.Add(this.radioColumnView);
			this.groupBoxSongListView.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxSongListView.Location = new System.Drawing.Point(10, 85);
			this.groupBoxSongListView.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxSongListView.Name = "groupBoxSongListView";
			this.groupBoxSongListView.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxSongListView.Size = new System.Drawing.Size(470, 55);
			this.groupBoxSongListView.TabIndex = 8;
			this.groupBoxSongListView.TabStop = false;
			this.groupBoxSongListView.Text = "SONG LIST VIEW";
			// 
			// radioSingleListView
			// 
			this.radioSingleListView.AutoSize = true;
			this.radioSingleListView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioSingleListView.Location = new System.Drawing.Point(240, 25);
			this.radioSingleListView.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioSingleListView.Name = "radioSingleListView";
			this.radioSingleListView.Size = new System.Drawing.Size(112, 19);
			this.radioSingleListView.TabIndex = 2;
			this.radioSingleListView.TabStop = true;
			this.radioSingleListView.Text = "Single List View";
			this.radioSingleListView.UseVisualStyleBackColor = true;
			// 
			// radioColumnView
			// 
			this.radioColumnView.AutoSize = true;
			this.radioColumnView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.radioColumnView.Location = new System.Drawing.Point(15, 25);
			this.radioColumnView.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.radioColumnView.Name = "radioColumnView";
			this.radioColumnView.Size = new System.Drawing.Size(98, 19);
			this.radioColumnView.TabIndex = 1;
			this.radioColumnView.TabStop = true;
			this.radioColumnView.Text = "Column View";
			this.radioColumnView.UseVisualStyleBackColor = true;
			// 
			// groupBoxControllers
			// 
			this.groupBoxControllers.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableAll);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableVocalMute);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableRhythm);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableSwap);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableRecord);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisableVolume);
			this.groupBoxControllers.Controls.Add(this.checkBoxDisablePlaylist);
			this.groupBoxControllers.Controls.Add(this.checkBoxEnableAll);
			this.groupBoxControllers.Font = new System.Drawing.Font("Arial", 9F);
			this.groupBoxControllers.Location = new System.Drawing.Point(10, 530);
			this.groupBoxControllers.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxControllers.Name = "groupBoxControllers";
			this.groupBoxControllers.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.groupBoxControllers.Size = new System.Drawing.Size(470, 125);
			this.groupBoxControllers.TabIndex = 9;
			this.groupBoxControllers.TabStop = false;
			this.groupBoxControllers.Text = "DISABLE CONTROLLER BUTTONS";
			// 
			// checkBoxDisableAll
			// 
			this.checkBoxDisableAll.AutoSize = true;
			this.checkBoxDisableAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableAll.Location = new System.Drawing.Point(240, 25);
			this.checkBoxDisableAll.Name = "checkBoxDisableAll";
			this.checkBoxDisableAll.Size = new System.Drawing.Size(129, 19);
			this.checkBoxDisableAll.TabIndex = 12;
			this.checkBoxDisableAll.Text = "Disable All Buttons";
			this.checkBoxDisableAll.UseVisualStyleBackColor = true;
			this.checkBoxDisableAll.CheckedChanged += new System.EventHandler(this.checkBoxDisableAll_CheckedChanged);
			// 
			// checkBoxDisableVocalMute
			// 
			this.checkBoxDisableVocalMute.AutoSize = true;
			this.checkBoxDisableVocalMute.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableVocalMute.Location = new System.Drawing.Point(240, 95);
			this.checkBoxDisableVocalMute.Name = "checkBoxDisableVocalMute";
			this.checkBoxDisableVocalMute.Size = new System.Drawing.Size(185, 19);
			this.checkBoxDisableVocalMute.TabIndex = 11;
			this.checkBoxDisableVocalMute.Text = "Disable VOCAL MUTE Button";
			this.checkBoxDisableVocalMute.UseVisualStyleBackColor = true;
			this.checkBoxDisableVocalMute.CheckedChanged += new System.EventHandler(this.checkBoxDisableVocalMute_CheckedChanged);
			// 
			// checkBoxDisableRhythm
			// 
			this.checkBoxDisableRhythm.AutoSize = true;
			this.checkBoxDisableRhythm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableRhythm.Location = new System.Drawing.Point(240, 75);
			this.checkBoxDisableRhythm.Name = "checkBoxDisableRhythm";
			this.checkBoxDisableRhythm.Size = new System.Drawing.Size(160, 19);
			this.checkBoxDisableRhythm.TabIndex = 10;
			this.checkBoxDisableRhythm.Text = "Disable RHYTHM Button";
			this.checkBoxDisableRhythm.UseVisualStyleBackColor = true;
			this.checkBoxDisableRhythm.CheckedChanged += new System.EventHandler(this.checkBoxDisableRhythm_CheckedChanged);
			// 
			// checkBoxDisableSwap
			// 
			this.checkBoxDisableSwap.AutoSize = true;
			this.checkBoxDisableSwap.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableSwap.Location = new System.Drawing.Point(240, 55);
			this.checkBoxDisableSwap.Name = "checkBoxDisableSwap";
			this.checkBoxDisableSwap.Size = new System.Drawing.Size(144, 19);
			this.checkBoxDisableSwap.TabIndex = 9;
			this.checkBoxDisableSwap.Text = "Disable SWAP Button";
			this.checkBoxDisableSwap.UseVisualStyleBackColor = true;
			this.checkBoxDisableSwap.CheckedChanged += new System.EventHandler(this.checkBoxDisableSwap_CheckedChanged);
			// 
			// checkBoxDisableRecord
			// 
			this.checkBoxDisableRecord.AutoSize = true;
			this.checkBoxDisableRecord.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableRecord.Location = new System.Drawing.Point(15, 95);
			this.checkBoxDisableRecord.Name = "checkBoxDisableRecord";
			this.checkBoxDisableRecord.Size = new System.Drawing.Size(163, 19);
			this.checkBoxDisableRecord.TabIndex = 8;
			this.checkBoxDisableRecord.Text = "Disable RECORD Button";
			this.checkBoxDisableRecord.UseVisualStyleBackColor = true;
			this.checkBoxDisableRecord.CheckedChanged += new System.EventHandler(this.checkBoxDisableRecord_CheckedChanged);
			// 
			// checkBoxDisableVolume
			// 
			this.checkBoxDisableVolume.AutoSize = true;
			this.checkBoxDisableVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisableVolume.Location = new System.Drawing.Point(15, 75);
			this.checkBoxDisableVolume.Name = "checkBoxDisableVolume";
			this.checkBoxDisableVolume.Size = new System.Drawing.Size(164, 19);
			this.checkBoxDisableVolume.TabIndex = 7;
			this.checkBoxDisableVolume.Text = "Disable VOLUME Control";
			this.checkBoxDisableVolume.UseVisualStyleBackColor = true;
			this.checkBoxDisableVolume.CheckedChanged += new System.EventHandler(this.checkBoxDisableVolume_CheckedChanged);
			// 
			// checkBoxDisablePlaylist
			// 
			this.checkBoxDisablePlaylist.AutoSize = true;
			this.checkBoxDisablePlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxDisablePlaylist.Location = new System.Drawing.Point(15, 55);
			this.checkBoxDisablePlaylist.Name = "checkBoxDisablePlaylist";
			this.checkBoxDisablePlaylist.Size = new System.Drawing.Size(170, 19);
			this.checkBoxDisablePlaylist.TabIndex = 6;
			this.checkBoxDisablePlaylist.Text = "Disable PLAYLIST Buttons";
			this.checkBoxDisablePlaylist.UseVisualStyleBackColor = true;
			this.checkBoxDisablePlaylist.CheckedChanged += new System.EventHandler(this.checkBoxDisablePlaylist_CheckedChanged);
			// 
			// checkBoxEnableAll
			// 
			this.checkBoxEnableAll.AutoSize = true;
			this.checkBoxEnableAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
			this.checkBoxEnableAll.Location = new System.Drawing.Point(15, 25);
			this.checkBoxEnableAll.Name = "checkBoxEnableAll";
			this.checkBoxEnableAll.Size = new System.Drawing.Size(125, 19);
			this.checkBoxEnableAll.TabIndex = 5;
			this.checkBoxEnableAll.Text = "Enable All Buttons";
			this.checkBoxEnableAll.UseVisualStyleBackColor = true;
			this.checkBoxEnableAll.CheckedChanged += new System.EventHandler(this.checkBoxEnableAll_CheckedChanged);
			// 
			// Options
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(494, 777);
			this.Controls.Add(this.groupBoxControllers);
			this.Controls.Add(this.groupBoxSongListView);
			this.Controls.Add(this.groupBoxLaserWidth);
			this.Controls.Add(this.groupBoxAutoSave);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxStudio);
			this.Controls.Add(this.groupBoxLibrary);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxStartUp);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Jalvaro Options";
			this.groupBoxStartUp.ResumeLayout(false);
			this.groupBoxStartUp.PerformLayout();
			this.groupBoxLibrary.ResumeLayout(false);
			this.groupBoxLibrary.PerformLayout();
			this.groupBoxStudio.ResumeLayout(false);
			this.groupBoxStudio.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxAutoSave.ResumeLayout(false);
			this.groupBoxAutoSave.PerformLayout();
			this.groupBoxLaserWidth.ResumeLayout(false);
			this.groupBoxLaserWidth.PerformLayout();
			this.groupBoxSongListView.ResumeLayout(false);
			this.groupBoxSongListView.PerformLayout();
			this.groupBoxControllers.ResumeLayout(false);
			this.groupBoxControllers.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
