/*
 * A Windows Forms dialog that lays out an editor for one song. Its panels cover the whole song
 * (name, artist, genre, tempo, time signature, locks, volume), a section-by-instrument matrix
 * grid, and the selected music clip, instrument, section, MIDI properties and song extras. The
 * constructor runs InitializeComponent, which creates every control, nests each in its group box,
 * sets ranges and defaults, and loads images from resources. InitializeComponent attaches no event
 * handlers. Save and Cancel close a modally shown form with DialogResult OK or Cancel.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Media;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GalnoFen
{
	public class EditSongStudio : System.Windows.Forms.Form, ILaserTarget
    {
        /// <summary>
        /// Owns the context menus, tooltip and error provider created with it; Dispose releases
        /// them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxProgramVolumeDisplay;
        /// <summary>
        /// Song volume runs from -360 to 0, so every position is zero or below; LargeChange 1 makes
        /// page clicks move one step.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarProgramVolume;
        private System.Windows.Forms.TextBox textBoxProgramArtist;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxProgramGenre;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxProgramName;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Nominal tempo accepts 1 to 999 with two decimals and starts at 120; its label reads
        /// "Master".
        /// </summary>
        private System.Windows.Forms.NumericUpDown tempoNominalUpDown;
        private System.Windows.Forms.Button buttonSongExtras;
        private System.Windows.Forms.GroupBox groupBoxSong;
        /// <summary>
        /// Read-only grid that selects one cell at a time; users can reorder columns but cannot add
        /// rows.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridMatrix;
        private System.Windows.Forms.GroupBox groupBoxSection;
        private System.Windows.Forms.TextBox textBoxProgramSectionVolumeDisplay;
        private System.Windows.Forms.TextBox textBoxProgramSectionLength;
        private System.Windows.Forms.TrackBar trackBarProgramSectionVolume;
        private System.Windows.Forms.TextBox textBoxProgramSectionName;
        private System.Windows.Forms.GroupBox groupBoxRegion;
        private System.Windows.Forms.Button buttonSegmentPlay;
        private System.Windows.Forms.Button buttonMoveDownSegment;
        private System.Windows.Forms.Button buttonMoveUpSegment;
        private System.Windows.Forms.Button buttonRemoveSegment;
        private System.Windows.Forms.Button buttonCloneSegment;
        private System.Windows.Forms.Button buttonCreateSegment;
        /// <summary>
        /// Allows extended multi-selection and drops, and lists its items in several columns.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxRegionSegments;
        private System.Windows.Forms.TextBox textBoxSegmentTransposeDisplay;
		private System.Windows.Forms.TextBox textBoxSegmentVolumeDisplay;
        /// <summary>
        /// No Minimum or Maximum is set here, so this slider keeps the TrackBar defaults of 0 to
        /// 10.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarSegmentTranspose;
		private System.Windows.Forms.TrackBar trackBarSegmentVolume;
        private System.Windows.Forms.TextBox textBoxRegionComment;
        private System.Windows.Forms.TextBox textBoxRegionTitle;
        private System.Windows.Forms.GroupBox groupBoxInstrument;
		/// <summary>
		/// A DropDownList limits the choice to these nine entries, so SelectedIndex stays within 0
		/// to 8, or -1 when nothing is chosen.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBeamTrigger;
		/// <summary>
		/// Three fixed entries: None, Master, Slave (indexes 0 to 2).
		/// </summary>
		private System.Windows.Forms.ComboBox comboBeamSync;
		private System.Windows.Forms.Button buttonBeamCopyComment;
        private System.Windows.Forms.Button buttonBeamCopyName;
        private System.Windows.Forms.TextBox textBoxBeamName;
        private System.Windows.Forms.TextBox textBoxBeamComment;
        /// <summary>
        /// Row, column and cell menus are built here but not assigned to any control's
        /// ContextMenuStrip.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuRows;
        private System.Windows.Forms.ToolStripMenuItem menuItemNewInstrument;
        private System.Windows.Forms.ToolStripMenuItem menuItemCloneInstrument;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeleteInstrument;
        private System.Windows.Forms.ContextMenuStrip contextMenuColumns;
        private System.Windows.Forms.ToolStripMenuItem menuItemNewSection;
        private System.Windows.Forms.ToolStripMenuItem menuItemCloneSection;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeleteSection;
        /// <summary>
        /// Its DialogResult is Cancel and Save's is OK, so either click closes a modal form with
        /// that result.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonBeamAssignments;
        /// <summary>
        /// Beats per bar, 1 to 32; the beat-unit combo below offers only 2, 4, 8, 16 and 32.
        /// </summary>
        private System.Windows.Forms.ComboBox comboProgramBeat;
        private System.Windows.Forms.ComboBox comboProgramBPM;
        private System.Windows.Forms.GroupBox groupBoxMatrix;
        private System.Windows.Forms.ContextMenuStrip contextMenuCells;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyCell;
        private System.Windows.Forms.ToolStripMenuItem menuItemRemoveCell;
        private System.Windows.Forms.ToolStripMenuItem menuItemPasteCell;
		private System.Windows.Forms.CheckBox checkBoxBeamFreewheel;
		private System.Windows.Forms.CheckBox checkBoxPulseTriplet;
		/// <summary>
		/// Sits after a "1/" label with MaxLength 2, so it holds divisors up to 99; the default
		/// "16" reads as 1/16.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxStartRate;
        /// <summary>
        /// Defaults to "4", shown as 1/4 beside its "1/" label.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxPulseRate;
        private System.Windows.Forms.TextBox textBoxInstrumentVolumeDisplay;
        private System.Windows.Forms.TrackBar trackBarInstrumentVolume;
        private System.Windows.Forms.TextBox textBoxPolyphony;
        private System.Windows.Forms.CheckBox checkBoxStartTriplet;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label labelSections;
        private System.Windows.Forms.GroupBox groupBoxSectionLabel;
        private System.Windows.Forms.GroupBox groupBoxInstrumentLabel;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown tempoPreferredUpDown;
        private System.Windows.Forms.GroupBox groupBoxTimeSig;
        private System.Windows.Forms.GroupBox groupBoxTempo;
        private System.Windows.Forms.GroupBox groupBoxSectionVolume;
        private System.Windows.Forms.GroupBox groupBoxInstrumentVolume;
        private System.Windows.Forms.GroupBox groupBoxStart;
        private System.Windows.Forms.GroupBox groupBoxPulse;
        private System.Windows.Forms.GroupBox groupBoxTransposition;
        private System.Windows.Forms.GroupBox groupBoxClipVolume;
        private System.Windows.Forms.GroupBox groupBoxSongVolume;
        private System.Windows.Forms.GroupBox groupBoxTrigger;
        private System.Windows.Forms.GroupBox groupBoxPolyphony;
        private System.Windows.Forms.GroupBox groupBoxSync;
        private System.Windows.Forms.GroupBox groupBoxInstrumentDescription;
        private System.Windows.Forms.GroupBox groupBoxInstrumentName;
        private System.Windows.Forms.GroupBox groupBoxSectionLength;
        private System.Windows.Forms.GroupBox groupBoxSectionName;
        private System.Windows.Forms.GroupBox groupBoxClipDescription;
        private System.Windows.Forms.GroupBox groupBoxClipName;
        private System.Windows.Forms.GroupBox groupBoxInfo;
 #region Lasers
        /// <summary>
        /// Starts gray with Unit 0 and Beam 0, and takes its black, gray, green and red images from
        /// the form's resources.
        /// </summary>
        private OldLaserBeam laserPlayClip;
		/// <summary>
		/// A red, flat button that starts hidden over the clip list area.
		/// </summary>
		private System.Windows.Forms.Button buttonPlayClip;
		private System.Windows.Forms.ToolTip toolTipEditLite;
		private System.Windows.Forms.Button buttonMidiProperties;
		private System.Windows.Forms.GroupBox groupBoxMIDIProperties;
		private System.Windows.Forms.CheckBox checkBoxAutoSendOut;
		private System.Windows.Forms.GroupBox groupBoxExternalPort;
		private System.Windows.Forms.ComboBox comboInstrumentMidiOutPort;
		private System.Windows.Forms.GroupBox groupBoxStepInterval;
		private System.Windows.Forms.CheckBox checkBoxInstrumentMidiStep;
		/// <summary>
		/// Editing starts as soon as a cell gets focus (EditOnEnter).
		/// </summary>
		private System.Windows.Forms.DataGridView dataGridClipMidi;
		private System.Windows.Forms.GroupBox groupBoxAutoOut;
		private System.Windows.Forms.TextBox textBoxStepInterval;
		/// <summary>
		/// Starts disabled, like the step interval and multiplier boxes, which default to "4" and
		/// "1".
		/// </summary>
		private System.Windows.Forms.Button buttonStepRecord;
		private System.Windows.Forms.GroupBox groupBoxLock;
		private System.Windows.Forms.CheckBox checkBoxLockPitch;
		/// <summary>
		/// Blinks constantly, and its container is this form.
		/// </summary>
		private HBErrorProvider errorProvider1;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.TextBox textBoxStepMult;
		private System.Windows.Forms.Button buttonPage;
		private System.Windows.Forms.GroupBox groupBoxTimeshift;
        /// <summary>
        /// Time shift runs from -20 to 20 in single steps.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarTimeShift;
        private System.Windows.Forms.TextBox textBoxTimeShift;
		private System.Windows.Forms.GroupBox groupBoxTriggerDebounce;
        /// <summary>
        /// Debounce, like pulse delay, runs from 0 to 999, and its text box starts at "0".
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarTriggerDebounce;
		private System.Windows.Forms.TextBox textBoxTriggerDebounce;
		private System.Windows.Forms.ContextMenuStrip contextMenuMidiGrid;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUseEmbeddedPan;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUseEmbeddedVolume;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUseEmbeddedPatch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUseEmbeddedControls;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyToAll;
		/// <summary>
		/// Created hidden.
		/// </summary>
		private System.Windows.Forms.Button buttonLoopSegment;
		private System.Windows.Forms.GroupBox groupBoxLoopRepeats;
		/// <summary>
		/// Repeat count, at most two characters, starting at "0".
		/// </summary>
		private System.Windows.Forms.TextBox textBoxRepeats;
		private System.Windows.Forms.GroupBox groupBoxLoopLength;
		/// <summary>
		/// Loop length as multiplier and interval, defaulting to "1" and "4".
		/// </summary>
		private System.Windows.Forms.TextBox textBoxLoopMult;
		private System.Windows.Forms.TextBox textBoxLoopInterval;
		private System.Windows.Forms.CheckBox checkBoxLooping;
		private System.Windows.Forms.Label labelLoopRepeats;
		private System.Windows.Forms.GroupBox groupBoxEmbeddedTempo;
		private System.Windows.Forms.CheckBox checkBoxAllowEmbeddedTempo;
		private System.Windows.Forms.GroupBox groupBoxPulseDelay;
  private System.Windows.Forms.TrackBar trackBarPulseDelay;
  private System.Windows.Forms.TextBox textBoxPulseDelay;
		private System.Windows.Forms.ToolStripMenuItem useNOEmbeddedControllersToolStripMenuItem;
  private System.Windows.Forms.Button buttonCopyMidiSettings;
  private System.Windows.Forms.GroupBox groupBoxEmbeddedControllers;
  private System.Windows.Forms.CheckBox checkBoxUseVolume;
  private System.Windows.Forms.CheckBox checkBoxUsePatch;
  private System.Windows.Forms.CheckBox checkBoxUsePan;
  private System.Windows.Forms.CheckBox checkBoxUseAll;
  private System.Windows.Forms.Button buttonClearEmbeddedControllers;
  private System.Windows.Forms.CheckBox checkBoxLockTempo;
  private System.Windows.Forms.GroupBox groupBoxSongExtras;
  private System.Windows.Forms.GroupBox groupBoxFreestyle;
  private System.Windows.Forms.GroupBox groupBoxComposerNotes;
  private System.Windows.Forms.Button buttonProgramVideo;
  private System.Windows.Forms.CheckBox checkBoxFreestyle;
  /// <summary>
  /// The freestyle volume slider (-200 to 0), its value box and its label all start hidden.
  /// </summary>
  private System.Windows.Forms.TrackBar trackBarFreestyleVolume;
  private System.Windows.Forms.TextBox textBoxFreestyleVolumeDisplay;
  private System.Windows.Forms.RichTextBox textBoxComposerNotes;
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.GroupBox groupBoxMutes;
  /// <summary>
  /// Four fixed entries from None to Mute FX; the ducking combo below has five, from None to
  /// XDucker.
  /// </summary>
  private System.Windows.Forms.ComboBox comboBoxMutes;
  private System.Windows.Forms.GroupBox groupBoxDucks;
  private System.Windows.Forms.ComboBox comboBoxDucks;
  #endregion
        /// <summary>
        /// The ILaserTarget member has an empty body, so beam enter and leave notifications have no
        /// effect on this form.
        /// </summary>
        public void SetMouseBlockedBeam (Int32 nUnit, int nBeam, Boolean bEnter)
        {
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is null only if InitializeComponent did not run.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Called in every case, so the base form releases its own resources even when
			// disposing is false.
			base.Dispose( disposing );
		}
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSongStudio));
            this.textBoxProgramVolumeDisplay = new System.Windows.Forms.TextBox();
            this.trackBarProgramVolume = new System.Windows.Forms.TrackBar();
            this.textBoxProgramArtist = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxProgramGenre = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxProgramName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tempoNominalUpDown = new System.Windows.Forms.NumericUpDown();
            this.buttonSongExtras = new System.Windows.Forms.Button();
            this.groupBoxSong = new System.Windows.Forms.GroupBox();
            this.groupBoxLock = new System.Windows.Forms.GroupBox();
            this.checkBoxLockTempo = new System.Windows.Forms.CheckBox();
            this.checkBoxLockPitch = new System.Windows.Forms.CheckBox();
            this.groupBoxInfo = new System.Windows.Forms.GroupBox();
            this.groupBoxSongVolume = new System.Windows.Forms.GroupBox();
            this.groupBoxTimeSig = new System.Windows.Forms.GroupBox();
            this.comboProgramBPM = new System.Windows.Forms.ComboBox();
            this.comboProgramBeat = new System.Windows.Forms.ComboBox();
            this.groupBoxTempo = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tempoPreferredUpDown = new System.Windows.Forms.NumericUpDown();
            this.dataGridMatrix = new System.Windows.Forms.DataGridView();
            this.groupBoxSection = new System.Windows.Forms.GroupBox();
            this.groupBoxSectionLength = new System.Windows.Forms.GroupBox();
            this.textBoxProgramSectionLength = new System.Windows.Forms.TextBox();
            this.groupBoxSectionName = new System.Windows.Forms.GroupBox();
            this.textBoxProgramSectionName = new System.Windows.Forms.TextBox();
            this.groupBoxSectionVolume = new System.Windows.Forms.GroupBox();
            this.trackBarProgramSectionVolume = new System.Windows.Forms.TrackBar();
            this.textBoxProgramSectionVolumeDisplay = new System.Windows.Forms.TextBox();
            this.groupBoxRegion = new System.Windows.Forms.GroupBox();
            this.buttonLoopSegment = new System.Windows.Forms.Button();
            this.buttonPlayClip = new System.Windows.Forms.Button();
            this.laserPlayClip = new OldLaserBeam();
            this.groupBoxClipName = new System.Windows.Forms.GroupBox();
            this.textBoxRegionTitle = new System.Windows.Forms.TextBox();
            this.groupBoxClipDescription = new System.Windows.Forms.GroupBox();
            this.textBoxRegionComment = new System.Windows.Forms.TextBox();
            this.groupBoxTransposition = new System.Windows.Forms.GroupBox();
            this.trackBarSegmentTranspose = new System.Windows.Forms.TrackBar();
            this.textBoxSegmentTransposeDisplay = new System.Windows.Forms.TextBox();
            this.groupBoxClipVolume = new System.Windows.Forms.GroupBox();
            this.trackBarSegmentVolume = new System.Windows.Forms.TrackBar();
            this.textBoxSegmentVolumeDisplay = new System.Windows.Forms.TextBox();
            this.buttonSegmentPlay = new System.Windows.Forms.Button();
            this.buttonMoveDownSegment = new System.Windows.Forms.Button();
            this.buttonMoveUpSegment = new System.Windows.Forms.Button();
            this.buttonRemoveSegment = new System.Windows.Forms.Button();
            this.buttonCloneSegment = new System.Windows.Forms.Button();
            this.buttonCreateSegment = new System.Windows.Forms.Button();
            this.listBoxRegionSegments = new System.Windows.Forms.ListBox();
            this.groupBoxInstrument = new System.Windows.Forms.GroupBox();
            this.groupBoxMutes = new System.Windows.Forms.GroupBox();
            this.comboBoxMutes = new System.Windows.Forms.ComboBox();
            this.groupBoxDucks = new System.Windows.Forms.GroupBox();
            this.comboBoxDucks = new System.Windows.Forms.ComboBox();
            this.groupBoxPulseDelay = new System.Windows.Forms.GroupBox();
            this.trackBarPulseDelay = new System.Windows.Forms.TrackBar();
            this.textBoxPulseDelay = new System.Windows.Forms.TextBox();
            this.groupBoxTriggerDebounce = new System.Windows.Forms.GroupBox();
            this.trackBarTriggerDebounce = new System.Windows.Forms.TrackBar();
            this.textBoxTriggerDebounce = new System.Windows.Forms.TextBox();
            this.buttonPage = new System.Windows.Forms.Button();
            this.groupBoxInstrumentName = new System.Windows.Forms.GroupBox();
            this.textBoxBeamName = new System.Windows.Forms.TextBox();
            this.buttonBeamCopyName = new System.Windows.Forms.Button();
            this.groupBoxTimeshift = new System.Windows.Forms.GroupBox();
            this.trackBarTimeShift = new System.Windows.Forms.TrackBar();
            this.textBoxTimeShift = new System.Windows.Forms.TextBox();
            this.groupBoxInstrumentDescription = new System.Windows.Forms.GroupBox();
            this.textBoxBeamComment = new System.Windows.Forms.TextBox();
            this.buttonBeamCopyComment = new System.Windows.Forms.Button();
            this.groupBoxTrigger = new System.Windows.Forms.GroupBox();
            this.comboBeamTrigger = new System.Windows.Forms.ComboBox();
            this.groupBoxPolyphony = new System.Windows.Forms.GroupBox();
            this.textBoxPolyphony = new System.Windows.Forms.TextBox();
            this.groupBoxSync = new System.Windows.Forms.GroupBox();
            this.comboBeamSync = new System.Windows.Forms.ComboBox();
            this.groupBoxStart = new System.Windows.Forms.GroupBox();
            this.checkBoxStartTriplet = new System.Windows.Forms.CheckBox();
            this.textBoxStartRate = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBoxPulse = new System.Windows.Forms.GroupBox();
            this.textBoxPulseRate = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.checkBoxPulseTriplet = new System.Windows.Forms.CheckBox();
            this.checkBoxBeamFreewheel = new System.Windows.Forms.CheckBox();
            this.groupBoxInstrumentVolume = new System.Windows.Forms.GroupBox();
            this.trackBarInstrumentVolume = new System.Windows.Forms.TrackBar();
            this.textBoxInstrumentVolumeDisplay = new System.Windows.Forms.TextBox();
            this.groupBoxEmbeddedTempo = new System.Windows.Forms.GroupBox();
            this.checkBoxAllowEmbeddedTempo = new System.Windows.Forms.CheckBox();
            this.groupBoxLoopLength = new System.Windows.Forms.GroupBox();
            this.textBoxLoopMult = new System.Windows.Forms.TextBox();
            this.textBoxLoopInterval = new System.Windows.Forms.TextBox();
            this.groupBoxLoopRepeats = new System.Windows.Forms.GroupBox();
            this.labelLoopRepeats = new System.Windows.Forms.Label();
            this.checkBoxLooping = new System.Windows.Forms.CheckBox();
            this.textBoxRepeats = new System.Windows.Forms.TextBox();
            this.contextMenuRows = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemNewInstrument = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCloneInstrument = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteInstrument = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemNewSection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCloneSection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteSection = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonBeamAssignments = new System.Windows.Forms.Button();
            this.groupBoxMatrix = new System.Windows.Forms.GroupBox();
            this.contextMenuCells = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopyCell = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPasteCell = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRemoveCell = new System.Windows.Forms.ToolStripMenuItem();
            this.labelSections = new System.Windows.Forms.Label();
            this.groupBoxSectionLabel = new System.Windows.Forms.GroupBox();
            this.groupBoxInstrumentLabel = new System.Windows.Forms.GroupBox();
            this.toolTipEditLite = new System.Windows.Forms.ToolTip(this.components);
            this.buttonMidiProperties = new System.Windows.Forms.Button();
            this.groupBoxMIDIProperties = new System.Windows.Forms.GroupBox();
            this.buttonCopyMidiSettings = new System.Windows.Forms.Button();
            this.dataGridClipMidi = new System.Windows.Forms.DataGridView();
            this.groupBoxEmbeddedControllers = new System.Windows.Forms.GroupBox();
            this.buttonClearEmbeddedControllers = new System.Windows.Forms.Button();
            this.checkBoxUseVolume = new System.Windows.Forms.CheckBox();
            this.checkBoxUsePatch = new System.Windows.Forms.CheckBox();
            this.checkBoxUsePan = new System.Windows.Forms.CheckBox();
            this.checkBoxUseAll = new System.Windows.Forms.CheckBox();
            this.groupBoxAutoOut = new System.Windows.Forms.GroupBox();
            this.checkBoxAutoSendOut = new System.Windows.Forms.CheckBox();
            this.groupBoxExternalPort = new System.Windows.Forms.GroupBox();
            this.comboInstrumentMidiOutPort = new System.Windows.Forms.ComboBox();
            this.groupBoxStepInterval = new System.Windows.Forms.GroupBox();
            this.textBoxStepMult = new System.Windows.Forms.TextBox();
            this.textBoxStepInterval = new System.Windows.Forms.TextBox();
            this.checkBoxInstrumentMidiStep = new System.Windows.Forms.CheckBox();
            this.buttonStepRecord = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.contextMenuMidiGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUseEmbeddedControls = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUseEmbeddedVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUseEmbeddedPan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUseEmbeddedPatch = new System.Windows.Forms.ToolStripMenuItem();
            this.useNOEmbeddedControllersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCopyToAll = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxSongExtras = new System.Windows.Forms.GroupBox();
            this.buttonProgramVideo = new System.Windows.Forms.Button();
            this.groupBoxFreestyle = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBarFreestyleVolume = new System.Windows.Forms.TrackBar();
            this.textBoxFreestyleVolumeDisplay = new System.Windows.Forms.TextBox();
            this.checkBoxFreestyle = new System.Windows.Forms.CheckBox();
            this.groupBoxComposerNotes = new System.Windows.Forms.GroupBox();
            this.textBoxComposerNotes = new System.Windows.Forms.RichTextBox();
            this.errorProvider1 = new HBErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarProgramVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempoNominalUpDown)).BeginInit();
            this.groupBoxSong.SuspendLayout();
            this.groupBoxLock.SuspendLayout();
            this.groupBoxInfo.SuspendLayout();
            this.groupBoxSongVolume.SuspendLayout();
            this.groupBoxTimeSig.SuspendLayout();
            this.groupBoxTempo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempoPreferredUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMatrix)).BeginInit();
            this.groupBoxSection.SuspendLayout();
            this.groupBoxSectionLength.SuspendLayout();
            this.groupBoxSectionName.SuspendLayout();
            this.groupBoxSectionVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarProgramSectionVolume)).BeginInit();
            this.groupBoxRegion.SuspendLayout();
            this.groupBoxClipName.SuspendLayout();
            this.groupBoxClipDescription.SuspendLayout();
            this.groupBoxTransposition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSegmentTranspose)).BeginInit();
            this.groupBoxClipVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSegmentVolume)).BeginInit();
            this.groupBoxInstrument.SuspendLayout();
            this.groupBoxMutes.SuspendLayout();
            this.groupBoxDucks.SuspendLayout();
            this.groupBoxPulseDelay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPulseDelay)).BeginInit();
            this.groupBoxTriggerDebounce.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTriggerDebounce)).BeginInit();
            this.groupBoxInstrumentName.SuspendLayout();
            this.groupBoxTimeshift.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeShift)).BeginInit();
            this.groupBoxInstrumentDescription.SuspendLayout();
            this.groupBoxTrigger.SuspendLayout();
            this.groupBoxPolyphony.SuspendLayout();
            this.groupBoxSync.SuspendLayout();
            this.groupBoxStart.SuspendLayout();
            this.groupBoxPulse.SuspendLayout();
            this.groupBoxInstrumentVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarInstrumentVolume)).BeginInit();
            this.groupBoxEmbeddedTempo.SuspendLayout();
            this.groupBoxLoopLength.SuspendLayout();
            this.groupBoxLoopRepeats.SuspendLayout();
            this.contextMenuRows.SuspendLayout();
            this.contextMenuColumns.SuspendLayout();
            this.groupBoxMatrix.SuspendLayout();
            this.contextMenuCells.SuspendLayout();
            this.groupBoxMIDIProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridClipMidi)).BeginInit();
            this.groupBoxEmbeddedControllers.SuspendLayout();
            this.groupBoxAutoOut.SuspendLayout();
            this.groupBoxExternalPort.SuspendLayout();
            this.groupBoxStepInterval.SuspendLayout();
            this.contextMenuMidiGrid.SuspendLayout();
            this.groupBoxSongExtras.SuspendLayout();
            this.groupBoxFreestyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarFreestyleVolume)).BeginInit();
            this.groupBoxComposerNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxProgramVolumeDisplay
            // 
            this.textBoxProgramVolumeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProgramVolumeDisplay.Location = new System.Drawing.Point(106, 17);
            this.textBoxProgramVolumeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramVolumeDisplay.MaxLength = 5;
            this.textBoxProgramVolumeDisplay.Name = "textBoxProgramVolumeDisplay";
            this.textBoxProgramVolumeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxProgramVolumeDisplay.TabIndex = 6;
            this.textBoxProgramVolumeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // trackBarProgramVolume
            // 
            this.trackBarProgramVolume.AutoSize = false;
            this.trackBarProgramVolume.LargeChange = 1;
            this.trackBarProgramVolume.Location = new System.Drawing.Point(3, 18);
            this.trackBarProgramVolume.Maximum = 0;
            this.trackBarProgramVolume.Minimum = -360;
            this.trackBarProgramVolume.Name = "trackBarProgramVolume";
            this.trackBarProgramVolume.Size = new System.Drawing.Size(100, 24);
            this.trackBarProgramVolume.TabIndex = 5;
            this.trackBarProgramVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxProgramArtist
            // 
            this.textBoxProgramArtist.Location = new System.Drawing.Point(63, 29);
            this.textBoxProgramArtist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramArtist.Name = "textBoxProgramArtist";
            this.textBoxProgramArtist.Size = new System.Drawing.Size(208, 20);
            this.textBoxProgramArtist.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 14);
            this.label4.TabIndex = 62;
            this.label4.Text = "Artist";
            // 
            // textBoxProgramGenre
            // 
            this.textBoxProgramGenre.Location = new System.Drawing.Point(63, 48);
            this.textBoxProgramGenre.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramGenre.Name = "textBoxProgramGenre";
            this.textBoxProgramGenre.Size = new System.Drawing.Size(208, 20);
            this.textBoxProgramGenre.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 14);
            this.label3.TabIndex = 60;
            this.label3.Text = "Genre";
            // 
            // textBoxProgramName
            // 
            this.textBoxProgramName.Location = new System.Drawing.Point(63, 10);
            this.textBoxProgramName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramName.Name = "textBoxProgramName";
            this.textBoxProgramName.Size = new System.Drawing.Size(208, 20);
            this.textBoxProgramName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 14);
            this.label1.TabIndex = 56;
            this.label1.Text = "Name";
            // 
            // tempoNominalUpDown
            // 
            this.tempoNominalUpDown.DecimalPlaces = 2;
            this.tempoNominalUpDown.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempoNominalUpDown.Location = new System.Drawing.Point(69, 19);
            this.tempoNominalUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.tempoNominalUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tempoNominalUpDown.Name = "tempoNominalUpDown";
            this.tempoNominalUpDown.Size = new System.Drawing.Size(68, 22);
            this.tempoNominalUpDown.TabIndex = 7;
            this.tempoNominalUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tempoNominalUpDown.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            // 
            // buttonSongExtras
            // 
            this.buttonSongExtras.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonSongExtras.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonSongExtras.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSongExtras.Location = new System.Drawing.Point(622, 64);
            this.buttonSongExtras.Name = "buttonSongExtras";
            this.buttonSongExtras.Size = new System.Drawing.Size(155, 23);
            this.buttonSongExtras.TabIndex = 5;
            this.buttonSongExtras.Text = "Song Extras";
            this.buttonSongExtras.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonSongExtras.UseVisualStyleBackColor = true;
            // 
            // groupBoxSong
            // 
            this.groupBoxSong.Controls.Add(this.groupBoxLock);
            this.groupBoxSong.Controls.Add(this.groupBoxInfo);
            this.groupBoxSong.Controls.Add(this.groupBoxSongVolume);
            this.groupBoxSong.Controls.Add(this.groupBoxTimeSig);
            this.groupBoxSong.Controls.Add(this.groupBoxTempo);
            this.groupBoxSong.Controls.Add(this.buttonSongExtras);
            this.groupBoxSong.Location = new System.Drawing.Point(10, 10);
            this.groupBoxSong.Name = "groupBoxSong";
            this.groupBoxSong.Size = new System.Drawing.Size(783, 90);
            this.groupBoxSong.TabIndex = 0;
            this.groupBoxSong.TabStop = false;
            this.groupBoxSong.Text = "Song";
            // 
            // groupBoxLock
            // 
            this.groupBoxLock.Controls.Add(this.checkBoxLockTempo);
            this.groupBoxLock.Controls.Add(this.checkBoxLockPitch);
            this.groupBoxLock.Location = new System.Drawing.Point(532, 16);
            this.groupBoxLock.Name = "groupBoxLock";
            this.groupBoxLock.Size = new System.Drawing.Size(81, 71);
            this.groupBoxLock.TabIndex = 3;
            this.groupBoxLock.TabStop = false;
            this.groupBoxLock.Text = "Lock";
            // 
            // checkBoxLockTempo
            // 
            this.checkBoxLockTempo.AutoSize = true;
            this.checkBoxLockTempo.Location = new System.Drawing.Point(10, 44);
            this.checkBoxLockTempo.Name = "checkBoxLockTempo";
            this.checkBoxLockTempo.Size = new System.Drawing.Size(57, 18);
            this.checkBoxLockTempo.TabIndex = 82;
            this.checkBoxLockTempo.Text = "Tempo";
            this.checkBoxLockTempo.UseVisualStyleBackColor = true;
            // 
            // checkBoxLockPitch
            // 
            this.checkBoxLockPitch.AutoSize = true;
            this.checkBoxLockPitch.Location = new System.Drawing.Point(10, 20);
            this.checkBoxLockPitch.Name = "checkBoxLockPitch";
            this.checkBoxLockPitch.Size = new System.Drawing.Size(49, 18);
            this.checkBoxLockPitch.TabIndex = 81;
            this.checkBoxLockPitch.Text = "Pitch";
            this.checkBoxLockPitch.UseVisualStyleBackColor = true;
            // 
            // groupBoxInfo
            // 
            this.groupBoxInfo.Controls.Add(this.textBoxProgramName);
            this.groupBoxInfo.Controls.Add(this.textBoxProgramArtist);
            this.groupBoxInfo.Controls.Add(this.textBoxProgramGenre);
            this.groupBoxInfo.Controls.Add(this.label1);
            this.groupBoxInfo.Controls.Add(this.label4);
            this.groupBoxInfo.Controls.Add(this.label3);
            this.groupBoxInfo.Location = new System.Drawing.Point(6, 16);
            this.groupBoxInfo.Name = "groupBoxInfo";
            this.groupBoxInfo.Size = new System.Drawing.Size(279, 71);
            this.groupBoxInfo.TabIndex = 0;
            this.groupBoxInfo.TabStop = false;
            // 
            // groupBoxSongVolume
            // 
            this.groupBoxSongVolume.Controls.Add(this.trackBarProgramVolume);
            this.groupBoxSongVolume.Controls.Add(this.textBoxProgramVolumeDisplay);
            this.groupBoxSongVolume.Location = new System.Drawing.Point(622, 16);
            this.groupBoxSongVolume.Name = "groupBoxSongVolume";
            this.groupBoxSongVolume.Size = new System.Drawing.Size(155, 45);
            this.groupBoxSongVolume.TabIndex = 4;
            this.groupBoxSongVolume.TabStop = false;
            this.groupBoxSongVolume.Text = "Song Volume";
            // 
            // groupBoxTimeSig
            // 
            this.groupBoxTimeSig.Controls.Add(this.comboProgramBPM);
            this.groupBoxTimeSig.Controls.Add(this.comboProgramBeat);
            this.groupBoxTimeSig.Location = new System.Drawing.Point(458, 16);
            this.groupBoxTimeSig.Name = "groupBoxTimeSig";
            this.groupBoxTimeSig.Size = new System.Drawing.Size(65, 71);
            this.groupBoxTimeSig.TabIndex = 2;
            this.groupBoxTimeSig.TabStop = false;
            this.groupBoxTimeSig.Text = "TimeSig";
            // 
            // comboProgramBPM
            // 
            this.comboProgramBPM.DropDownHeight = 200;
            this.comboProgramBPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProgramBPM.FormattingEnabled = true;
            this.comboProgramBPM.IntegralHeight = false;
            this.comboProgramBPM.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32"});
            this.comboProgramBPM.Location = new System.Drawing.Point(10, 19);
            this.comboProgramBPM.Name = "comboProgramBPM";
            this.comboProgramBPM.Size = new System.Drawing.Size(45, 22);
            this.comboProgramBPM.TabIndex = 8;
            // 
            // comboProgramBeat
            // 
            this.comboProgramBeat.DropDownHeight = 200;
            this.comboProgramBeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProgramBeat.FormattingEnabled = true;
            this.comboProgramBeat.IntegralHeight = false;
            this.comboProgramBeat.Items.AddRange(new object[] {
            "2",
            "4",
            "8",
            "16",
            "32"});
            this.comboProgramBeat.Location = new System.Drawing.Point(10, 42);
            this.comboProgramBeat.Name = "comboProgramBeat";
            this.comboProgramBeat.Size = new System.Drawing.Size(45, 22);
            this.comboProgramBeat.TabIndex = 9;
            // 
            // groupBoxTempo
            // 
            this.groupBoxTempo.Controls.Add(this.label23);
            this.groupBoxTempo.Controls.Add(this.label10);
            this.groupBoxTempo.Controls.Add(this.tempoNominalUpDown);
            this.groupBoxTempo.Controls.Add(this.tempoPreferredUpDown);
            this.groupBoxTempo.Location = new System.Drawing.Point(294, 16);
            this.groupBoxTempo.Name = "groupBoxTempo";
            this.groupBoxTempo.Size = new System.Drawing.Size(155, 71);
            this.groupBoxTempo.TabIndex = 1;
            this.groupBoxTempo.TabStop = false;
            this.groupBoxTempo.Text = "Tempo";
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(22, 45);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(43, 14);
            this.label23.TabIndex = 78;
            this.label23.Text = "Custom";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(25, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 14);
            this.label10.TabIndex = 77;
            this.label10.Text = "Master";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tempoPreferredUpDown
            // 
            this.tempoPreferredUpDown.DecimalPlaces = 2;
            this.tempoPreferredUpDown.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempoPreferredUpDown.Location = new System.Drawing.Point(69, 43);
            this.tempoPreferredUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.tempoPreferredUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tempoPreferredUpDown.Name = "tempoPreferredUpDown";
            this.tempoPreferredUpDown.Size = new System.Drawing.Size(68, 22);
            this.tempoPreferredUpDown.TabIndex = 76;
            this.tempoPreferredUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tempoPreferredUpDown.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            // 
            // dataGridMatrix
            // 
            this.dataGridMatrix.AllowUserToAddRows = false;
            this.dataGridMatrix.AllowUserToOrderColumns = true;
            this.dataGridMatrix.AllowUserToResizeRows = false;
            this.dataGridMatrix.BackgroundColor = System.Drawing.Color.Silver;
            this.dataGridMatrix.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridMatrix.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridMatrix.EnableHeadersVisualStyles = false;
            this.dataGridMatrix.Location = new System.Drawing.Point(3, 9);
            this.dataGridMatrix.MultiSelect = false;
            this.dataGridMatrix.Name = "dataGridMatrix";
            this.dataGridMatrix.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridMatrix.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridMatrix.RowTemplate.Height = 24;
            this.dataGridMatrix.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridMatrix.Size = new System.Drawing.Size(763, 29);
            this.dataGridMatrix.StandardTab = true;
            this.dataGridMatrix.TabIndex = 0;
            // 
            // groupBoxSection
            // 
            this.groupBoxSection.Controls.Add(this.groupBoxSectionLength);
            this.groupBoxSection.Controls.Add(this.groupBoxSectionName);
            this.groupBoxSection.Controls.Add(this.groupBoxSectionVolume);
            this.groupBoxSection.Location = new System.Drawing.Point(10, 405);
            this.groupBoxSection.Name = "groupBoxSection";
            this.groupBoxSection.Size = new System.Drawing.Size(783, 110);
            this.groupBoxSection.TabIndex = 4;
            this.groupBoxSection.TabStop = false;
            this.groupBoxSection.Text = "Section";
            // 
            // groupBoxSectionLength
            // 
            this.groupBoxSectionLength.Controls.Add(this.textBoxProgramSectionLength);
            this.groupBoxSectionLength.Location = new System.Drawing.Point(6, 65);
            this.groupBoxSectionLength.Name = "groupBoxSectionLength";
            this.groupBoxSectionLength.Size = new System.Drawing.Size(170, 42);
            this.groupBoxSectionLength.TabIndex = 1;
            this.groupBoxSectionLength.TabStop = false;
            this.groupBoxSectionLength.Text = "Length";
            // 
            // textBoxProgramSectionLength
            // 
            this.textBoxProgramSectionLength.Location = new System.Drawing.Point(10, 17);
            this.textBoxProgramSectionLength.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramSectionLength.Name = "textBoxProgramSectionLength";
            this.textBoxProgramSectionLength.Size = new System.Drawing.Size(150, 20);
            this.textBoxProgramSectionLength.TabIndex = 1;
            // 
            // groupBoxSectionName
            // 
            this.groupBoxSectionName.Controls.Add(this.textBoxProgramSectionName);
            this.groupBoxSectionName.Location = new System.Drawing.Point(6, 19);
            this.groupBoxSectionName.Name = "groupBoxSectionName";
            this.groupBoxSectionName.Size = new System.Drawing.Size(170, 42);
            this.groupBoxSectionName.TabIndex = 0;
            this.groupBoxSectionName.TabStop = false;
            this.groupBoxSectionName.Text = "Name";
            // 
            // textBoxProgramSectionName
            // 
            this.textBoxProgramSectionName.Location = new System.Drawing.Point(10, 17);
            this.textBoxProgramSectionName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramSectionName.Name = "textBoxProgramSectionName";
            this.textBoxProgramSectionName.Size = new System.Drawing.Size(150, 20);
            this.textBoxProgramSectionName.TabIndex = 0;
            // 
            // groupBoxSectionVolume
            // 
            this.groupBoxSectionVolume.Controls.Add(this.trackBarProgramSectionVolume);
            this.groupBoxSectionVolume.Controls.Add(this.textBoxProgramSectionVolumeDisplay);
            this.groupBoxSectionVolume.Location = new System.Drawing.Point(622, 16);
            this.groupBoxSectionVolume.Name = "groupBoxSectionVolume";
            this.groupBoxSectionVolume.Size = new System.Drawing.Size(155, 45);
            this.groupBoxSectionVolume.TabIndex = 2;
            this.groupBoxSectionVolume.TabStop = false;
            this.groupBoxSectionVolume.Text = "Section Volume";
            // 
            // trackBarProgramSectionVolume
            // 
            this.trackBarProgramSectionVolume.AutoSize = false;
            this.trackBarProgramSectionVolume.LargeChange = 1;
            this.trackBarProgramSectionVolume.Location = new System.Drawing.Point(3, 18);
            this.trackBarProgramSectionVolume.Maximum = 0;
            this.trackBarProgramSectionVolume.Minimum = -200;
            this.trackBarProgramSectionVolume.Name = "trackBarProgramSectionVolume";
            this.trackBarProgramSectionVolume.Size = new System.Drawing.Size(100, 24);
            this.trackBarProgramSectionVolume.TabIndex = 2;
            this.trackBarProgramSectionVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxProgramSectionVolumeDisplay
            // 
            this.textBoxProgramSectionVolumeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProgramSectionVolumeDisplay.Location = new System.Drawing.Point(106, 17);
            this.textBoxProgramSectionVolumeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxProgramSectionVolumeDisplay.Name = "textBoxProgramSectionVolumeDisplay";
            this.textBoxProgramSectionVolumeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxProgramSectionVolumeDisplay.TabIndex = 3;
            this.textBoxProgramSectionVolumeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxRegion
            // 
            this.groupBoxRegion.Controls.Add(this.buttonLoopSegment);
            this.groupBoxRegion.Controls.Add(this.buttonPlayClip);
            this.groupBoxRegion.Controls.Add(this.laserPlayClip);
            this.groupBoxRegion.Controls.Add(this.groupBoxClipName);
            this.groupBoxRegion.Controls.Add(this.groupBoxClipDescription);
            this.groupBoxRegion.Controls.Add(this.groupBoxTransposition);
            this.groupBoxRegion.Controls.Add(this.groupBoxClipVolume);
            this.groupBoxRegion.Controls.Add(this.buttonSegmentPlay);
            this.groupBoxRegion.Controls.Add(this.buttonMoveDownSegment);
            this.groupBoxRegion.Controls.Add(this.buttonMoveUpSegment);
            this.groupBoxRegion.Controls.Add(this.buttonRemoveSegment);
            this.groupBoxRegion.Controls.Add(this.buttonCloneSegment);
            this.groupBoxRegion.Controls.Add(this.buttonCreateSegment);
            this.groupBoxRegion.Controls.Add(this.listBoxRegionSegments);
            this.groupBoxRegion.Location = new System.Drawing.Point(10, 182);
            this.groupBoxRegion.Name = "groupBoxRegion";
            this.groupBoxRegion.Size = new System.Drawing.Size(783, 110);
            this.groupBoxRegion.TabIndex = 2;
            this.groupBoxRegion.TabStop = false;
            this.groupBoxRegion.Text = "Music Clip";
            // 
            // buttonLoopSegment
            // 
            this.buttonLoopSegment.Location = new System.Drawing.Point(552, 8);
            this.buttonLoopSegment.Name = "buttonLoopSegment";
            this.buttonLoopSegment.Size = new System.Drawing.Size(62, 14);
            this.buttonLoopSegment.TabIndex = 93;
            this.buttonLoopSegment.Text = "Loop";
            this.buttonLoopSegment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLoopSegment.UseVisualStyleBackColor = true;
            this.buttonLoopSegment.Visible = false;
            // 
            // buttonPlayClip
            // 
            this.buttonPlayClip.BackColor = System.Drawing.Color.Red;
            this.buttonPlayClip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPlayClip.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPlayClip.Location = new System.Drawing.Point(186, 59);
            this.buttonPlayClip.Name = "buttonPlayClip";
            this.buttonPlayClip.Size = new System.Drawing.Size(365, 27);
            this.buttonPlayClip.TabIndex = 92;
            this.buttonPlayClip.Text = "Click to Play";
            this.buttonPlayClip.UseVisualStyleBackColor = false;
            this.buttonPlayClip.Visible = false;
            // 
            // laserPlayClip
            // 
            this.laserPlayClip.Assigned = false;
            this.laserPlayClip.Beam = 0;
            this.laserPlayClip.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserPlayClip.BlackImage")));
            this.laserPlayClip.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserPlayClip.GrayImage")));
            this.laserPlayClip.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserPlayClip.GreenImage")));
            this.laserPlayClip.Location = new System.Drawing.Point(186, 8);
            this.laserPlayClip.Name = "laserPlayClip";
            this.laserPlayClip.RedImage = ((System.Drawing.Image)(resources.GetObject("laserPlayClip.RedImage")));
            this.laserPlayClip.Size = new System.Drawing.Size(365, 14);
            this.laserPlayClip.State = OldLaserBeam.states.LS_GRAY;
            this.laserPlayClip.TabIndex = 91;
            this.laserPlayClip.Text = "Play Clip";
            this.laserPlayClip.Unit = 0;
            this.laserPlayClip.UseVisualStyleBackColor = true;
            // 
            // groupBoxClipName
            // 
            this.groupBoxClipName.Controls.Add(this.textBoxRegionTitle);
            this.groupBoxClipName.Location = new System.Drawing.Point(6, 19);
            this.groupBoxClipName.Name = "groupBoxClipName";
            this.groupBoxClipName.Size = new System.Drawing.Size(170, 42);
            this.groupBoxClipName.TabIndex = 0;
            this.groupBoxClipName.TabStop = false;
            this.groupBoxClipName.Text = "Name";
            // 
            // textBoxRegionTitle
            // 
            this.textBoxRegionTitle.Location = new System.Drawing.Point(10, 17);
            this.textBoxRegionTitle.Name = "textBoxRegionTitle";
            this.textBoxRegionTitle.Size = new System.Drawing.Size(150, 20);
            this.textBoxRegionTitle.TabIndex = 0;
            // 
            // groupBoxClipDescription
            // 
            this.groupBoxClipDescription.Controls.Add(this.textBoxRegionComment);
            this.groupBoxClipDescription.Location = new System.Drawing.Point(6, 65);
            this.groupBoxClipDescription.Name = "groupBoxClipDescription";
            this.groupBoxClipDescription.Size = new System.Drawing.Size(170, 42);
            this.groupBoxClipDescription.TabIndex = 1;
            this.groupBoxClipDescription.TabStop = false;
            this.groupBoxClipDescription.Text = "Description";
            // 
            // textBoxRegionComment
            // 
            this.textBoxRegionComment.Location = new System.Drawing.Point(10, 17);
            this.textBoxRegionComment.Name = "textBoxRegionComment";
            this.textBoxRegionComment.Size = new System.Drawing.Size(150, 20);
            this.textBoxRegionComment.TabIndex = 1;
            // 
            // groupBoxTransposition
            // 
            this.groupBoxTransposition.Controls.Add(this.trackBarSegmentTranspose);
            this.groupBoxTransposition.Controls.Add(this.textBoxSegmentTransposeDisplay);
            this.groupBoxTransposition.Location = new System.Drawing.Point(622, 62);
            this.groupBoxTransposition.Name = "groupBoxTransposition";
            this.groupBoxTransposition.Size = new System.Drawing.Size(155, 45);
            this.groupBoxTransposition.TabIndex = 88;
            this.groupBoxTransposition.TabStop = false;
            this.groupBoxTransposition.Text = "Transposition";
            // 
            // trackBarSegmentTranspose
            // 
            this.trackBarSegmentTranspose.AutoSize = false;
            this.trackBarSegmentTranspose.Location = new System.Drawing.Point(3, 18);
            this.trackBarSegmentTranspose.Name = "trackBarSegmentTranspose";
            this.trackBarSegmentTranspose.Size = new System.Drawing.Size(100, 24);
            this.trackBarSegmentTranspose.TabIndex = 11;
            this.trackBarSegmentTranspose.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxSegmentTransposeDisplay
            // 
            this.textBoxSegmentTransposeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSegmentTransposeDisplay.Location = new System.Drawing.Point(106, 17);
            this.textBoxSegmentTransposeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxSegmentTransposeDisplay.MaxLength = 5;
            this.textBoxSegmentTransposeDisplay.Name = "textBoxSegmentTransposeDisplay";
            this.textBoxSegmentTransposeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxSegmentTransposeDisplay.TabIndex = 12;
            this.textBoxSegmentTransposeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxClipVolume
            // 
            this.groupBoxClipVolume.Controls.Add(this.trackBarSegmentVolume);
            this.groupBoxClipVolume.Controls.Add(this.textBoxSegmentVolumeDisplay);
            this.groupBoxClipVolume.Location = new System.Drawing.Point(622, 16);
            this.groupBoxClipVolume.Name = "groupBoxClipVolume";
            this.groupBoxClipVolume.Size = new System.Drawing.Size(155, 45);
            this.groupBoxClipVolume.TabIndex = 87;
            this.groupBoxClipVolume.TabStop = false;
            this.groupBoxClipVolume.Text = "Clip Volume";
            // 
            // trackBarSegmentVolume
            // 
            this.trackBarSegmentVolume.AutoSize = false;
            this.trackBarSegmentVolume.Location = new System.Drawing.Point(3, 18);
            this.trackBarSegmentVolume.Maximum = 0;
            this.trackBarSegmentVolume.Minimum = -200;
            this.trackBarSegmentVolume.Name = "trackBarSegmentVolume";
            this.trackBarSegmentVolume.Size = new System.Drawing.Size(100, 24);
            this.trackBarSegmentVolume.TabIndex = 9;
            this.trackBarSegmentVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxSegmentVolumeDisplay
            // 
            this.textBoxSegmentVolumeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSegmentVolumeDisplay.Location = new System.Drawing.Point(106, 17);
            this.textBoxSegmentVolumeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxSegmentVolumeDisplay.MaxLength = 5;
            this.textBoxSegmentVolumeDisplay.Name = "textBoxSegmentVolumeDisplay";
            this.textBoxSegmentVolumeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxSegmentVolumeDisplay.TabIndex = 10;
            this.textBoxSegmentVolumeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonSegmentPlay
            // 
            this.buttonSegmentPlay.Image = global::GalnoFen.Properties.Resources.SegmentPlay;
            this.buttonSegmentPlay.Location = new System.Drawing.Point(592, 87);
            this.buttonSegmentPlay.Name = "buttonSegmentPlay";
            this.buttonSegmentPlay.Size = new System.Drawing.Size(22, 21);
            this.buttonSegmentPlay.TabIndex = 7;
            this.buttonSegmentPlay.UseVisualStyleBackColor = true;
            // 
            // buttonMoveDownSegment
            // 
            this.buttonMoveDownSegment.Image = global::GalnoFen.Properties.Resources.MoveDown;
            this.buttonMoveDownSegment.Location = new System.Drawing.Point(572, 87);
            this.buttonMoveDownSegment.Name = "buttonMoveDownSegment";
            this.buttonMoveDownSegment.Size = new System.Drawing.Size(21, 21);
            this.buttonMoveDownSegment.TabIndex = 8;
            this.buttonMoveDownSegment.UseVisualStyleBackColor = true;
            // 
            // buttonMoveUpSegment
            // 
            this.buttonMoveUpSegment.Image = global::GalnoFen.Properties.Resources.MoveUp;
            this.buttonMoveUpSegment.Location = new System.Drawing.Point(552, 87);
            this.buttonMoveUpSegment.Name = "buttonMoveUpSegment";
            this.buttonMoveUpSegment.Size = new System.Drawing.Size(21, 21);
            this.buttonMoveUpSegment.TabIndex = 6;
            this.buttonMoveUpSegment.UseVisualStyleBackColor = true;
            // 
            // buttonRemoveSegment
            // 
            this.buttonRemoveSegment.Location = new System.Drawing.Point(552, 64);
            this.buttonRemoveSegment.Name = "buttonRemoveSegment";
            this.buttonRemoveSegment.Size = new System.Drawing.Size(62, 22);
            this.buttonRemoveSegment.TabIndex = 5;
            this.buttonRemoveSegment.Text = "Remove";
            this.buttonRemoveSegment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonRemoveSegment.UseVisualStyleBackColor = true;
            // 
            // buttonCloneSegment
            // 
            this.buttonCloneSegment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.buttonCloneSegment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.buttonCloneSegment.Location = new System.Drawing.Point(552, 43);
            this.buttonCloneSegment.Name = "buttonCloneSegment";
            this.buttonCloneSegment.Size = new System.Drawing.Size(62, 22);
            this.buttonCloneSegment.TabIndex = 4;
            this.buttonCloneSegment.Text = "Clone";
            this.buttonCloneSegment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonCloneSegment.UseVisualStyleBackColor = true;
            // 
            // buttonCreateSegment
            // 
            this.buttonCreateSegment.Location = new System.Drawing.Point(552, 22);
            this.buttonCreateSegment.Name = "buttonCreateSegment";
            this.buttonCreateSegment.Size = new System.Drawing.Size(62, 22);
            this.buttonCreateSegment.TabIndex = 3;
            this.buttonCreateSegment.Text = "Import";
            this.buttonCreateSegment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonCreateSegment.UseVisualStyleBackColor = true;
            // 
            // listBoxRegionSegments
            // 
            this.listBoxRegionSegments.AllowDrop = true;
            this.listBoxRegionSegments.FormattingEnabled = true;
            this.listBoxRegionSegments.HorizontalScrollbar = true;
            this.listBoxRegionSegments.IntegralHeight = false;
            this.listBoxRegionSegments.ItemHeight = 14;
            this.listBoxRegionSegments.Location = new System.Drawing.Point(186, 22);
            this.listBoxRegionSegments.MultiColumn = true;
            this.listBoxRegionSegments.Name = "listBoxRegionSegments";
            this.listBoxRegionSegments.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxRegionSegments.Size = new System.Drawing.Size(365, 85);
            this.listBoxRegionSegments.TabIndex = 2;
            // 
            // groupBoxInstrument
            // 
            this.groupBoxInstrument.Controls.Add(this.groupBoxMutes);
            this.groupBoxInstrument.Controls.Add(this.groupBoxDucks);
            this.groupBoxInstrument.Controls.Add(this.groupBoxPulseDelay);
            this.groupBoxInstrument.Controls.Add(this.groupBoxTriggerDebounce);
            this.groupBoxInstrument.Controls.Add(this.buttonPage);
            this.groupBoxInstrument.Controls.Add(this.groupBoxInstrumentName);
            this.groupBoxInstrument.Controls.Add(this.groupBoxTimeshift);
            this.groupBoxInstrument.Controls.Add(this.groupBoxInstrumentDescription);
            this.groupBoxInstrument.Controls.Add(this.groupBoxTrigger);
            this.groupBoxInstrument.Controls.Add(this.groupBoxPolyphony);
            this.groupBoxInstrument.Controls.Add(this.groupBoxSync);
            this.groupBoxInstrument.Controls.Add(this.groupBoxStart);
            this.groupBoxInstrument.Controls.Add(this.groupBoxPulse);
            this.groupBoxInstrument.Controls.Add(this.groupBoxInstrumentVolume);
            this.groupBoxInstrument.Location = new System.Drawing.Point(10, 294);
            this.groupBoxInstrument.Name = "groupBoxInstrument";
            this.groupBoxInstrument.Size = new System.Drawing.Size(783, 110);
            this.groupBoxInstrument.TabIndex = 3;
            this.groupBoxInstrument.TabStop = false;
            this.groupBoxInstrument.Text = "Instrument";
            // 
            // groupBoxMutes
            // 
            this.groupBoxMutes.Controls.Add(this.comboBoxMutes);
            this.groupBoxMutes.Location = new System.Drawing.Point(248, 16);
            this.groupBoxMutes.Name = "groupBoxMutes";
            this.groupBoxMutes.Size = new System.Drawing.Size(155, 45);
            this.groupBoxMutes.TabIndex = 6;
            this.groupBoxMutes.TabStop = false;
            this.groupBoxMutes.Text = "Mute Functions";
            // 
            // comboBoxMutes
            // 
            this.comboBoxMutes.DropDownHeight = 200;
            this.comboBoxMutes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMutes.FormattingEnabled = true;
            this.comboBoxMutes.IntegralHeight = false;
            this.comboBoxMutes.Items.AddRange(new object[] {
            "None",
            "Mute ON",
            "Mute OFF",
            "Mute FX"});
            this.comboBoxMutes.Location = new System.Drawing.Point(10, 16);
            this.comboBoxMutes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxMutes.MaxDropDownItems = 16;
            this.comboBoxMutes.Name = "comboBoxMutes";
            this.comboBoxMutes.Size = new System.Drawing.Size(135, 22);
            this.comboBoxMutes.TabIndex = 5;
            // 
            // groupBoxDucks
            // 
            this.groupBoxDucks.Controls.Add(this.comboBoxDucks);
            this.groupBoxDucks.Location = new System.Drawing.Point(242, 62);
            this.groupBoxDucks.Name = "groupBoxDucks";
            this.groupBoxDucks.Size = new System.Drawing.Size(155, 45);
            this.groupBoxDucks.TabIndex = 7;
            this.groupBoxDucks.TabStop = false;
            this.groupBoxDucks.Text = "Ducking Functions";
            // 
            // comboBoxDucks
            // 
            this.comboBoxDucks.DropDownHeight = 200;
            this.comboBoxDucks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDucks.FormattingEnabled = true;
            this.comboBoxDucks.IntegralHeight = false;
            this.comboBoxDucks.Items.AddRange(new object[] {
            "None",
            "Ducker",
            "Duckee",
            "Goosee",
            "XDucker"});
            this.comboBoxDucks.Location = new System.Drawing.Point(10, 16);
            this.comboBoxDucks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxDucks.MaxDropDownItems = 16;
            this.comboBoxDucks.Name = "comboBoxDucks";
            this.comboBoxDucks.Size = new System.Drawing.Size(135, 22);
            this.comboBoxDucks.TabIndex = 5;
            // 
            // groupBoxPulseDelay
            // 
            this.groupBoxPulseDelay.Controls.Add(this.trackBarPulseDelay);
            this.groupBoxPulseDelay.Controls.Add(this.textBoxPulseDelay);
            this.groupBoxPulseDelay.Location = new System.Drawing.Point(396, 8);
            this.groupBoxPulseDelay.Name = "groupBoxPulseDelay";
            this.groupBoxPulseDelay.Size = new System.Drawing.Size(155, 45);
            this.groupBoxPulseDelay.TabIndex = 85;
            this.groupBoxPulseDelay.TabStop = false;
            this.groupBoxPulseDelay.Text = "Pulse Delay (ms)";
            // 
            // trackBarPulseDelay
            // 
            this.trackBarPulseDelay.AutoSize = false;
            this.trackBarPulseDelay.Location = new System.Drawing.Point(3, 18);
            this.trackBarPulseDelay.Maximum = 999;
            this.trackBarPulseDelay.Name = "trackBarPulseDelay";
            this.trackBarPulseDelay.Size = new System.Drawing.Size(100, 24);
            this.trackBarPulseDelay.TabIndex = 81;
            this.trackBarPulseDelay.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxPulseDelay
            // 
            this.textBoxPulseDelay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPulseDelay.Location = new System.Drawing.Point(106, 17);
            this.textBoxPulseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPulseDelay.MaxLength = 5;
            this.textBoxPulseDelay.Name = "textBoxPulseDelay";
            this.textBoxPulseDelay.Size = new System.Drawing.Size(40, 22);
            this.textBoxPulseDelay.TabIndex = 82;
            this.textBoxPulseDelay.Text = "0";
            this.textBoxPulseDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxTriggerDebounce
            // 
            this.groupBoxTriggerDebounce.Controls.Add(this.trackBarTriggerDebounce);
            this.groupBoxTriggerDebounce.Controls.Add(this.textBoxTriggerDebounce);
            this.groupBoxTriggerDebounce.Location = new System.Drawing.Point(510, 11);
            this.groupBoxTriggerDebounce.Name = "groupBoxTriggerDebounce";
            this.groupBoxTriggerDebounce.Size = new System.Drawing.Size(155, 45);
            this.groupBoxTriggerDebounce.TabIndex = 84;
            this.groupBoxTriggerDebounce.TabStop = false;
            this.groupBoxTriggerDebounce.Text = "Trigger Debounce (ms)";
            // 
            // trackBarTriggerDebounce
            // 
            this.trackBarTriggerDebounce.AutoSize = false;
            this.trackBarTriggerDebounce.Location = new System.Drawing.Point(3, 18);
            this.trackBarTriggerDebounce.Maximum = 999;
            this.trackBarTriggerDebounce.Name = "trackBarTriggerDebounce";
            this.trackBarTriggerDebounce.Size = new System.Drawing.Size(100, 24);
            this.trackBarTriggerDebounce.TabIndex = 81;
            this.trackBarTriggerDebounce.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxTriggerDebounce
            // 
            this.textBoxTriggerDebounce.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTriggerDebounce.Location = new System.Drawing.Point(106, 17);
            this.textBoxTriggerDebounce.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxTriggerDebounce.MaxLength = 5;
            this.textBoxTriggerDebounce.Name = "textBoxTriggerDebounce";
            this.textBoxTriggerDebounce.Size = new System.Drawing.Size(40, 22);
            this.textBoxTriggerDebounce.TabIndex = 82;
            this.textBoxTriggerDebounce.Text = "0";
            this.textBoxTriggerDebounce.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonPage
            // 
            this.buttonPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonPage.Image = global::GalnoFen.Properties.Resources.RightArrow;
            this.buttonPage.Location = new System.Drawing.Point(262, 7);
            this.buttonPage.Name = "buttonPage";
            this.buttonPage.Size = new System.Drawing.Size(24, 17);
            this.buttonPage.TabIndex = 8;
            this.buttonPage.UseVisualStyleBackColor = true;
            // 
            // groupBoxInstrumentName
            // 
            this.groupBoxInstrumentName.Controls.Add(this.textBoxBeamName);
            this.groupBoxInstrumentName.Controls.Add(this.buttonBeamCopyName);
            this.groupBoxInstrumentName.Location = new System.Drawing.Point(6, 19);
            this.groupBoxInstrumentName.Name = "groupBoxInstrumentName";
            this.groupBoxInstrumentName.Size = new System.Drawing.Size(279, 42);
            this.groupBoxInstrumentName.TabIndex = 0;
            this.groupBoxInstrumentName.TabStop = false;
            this.groupBoxInstrumentName.Text = "Name";
            // 
            // textBoxBeamName
            // 
            this.textBoxBeamName.Location = new System.Drawing.Point(10, 17);
            this.textBoxBeamName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxBeamName.MaxLength = 30;
            this.textBoxBeamName.Name = "textBoxBeamName";
            this.textBoxBeamName.Size = new System.Drawing.Size(150, 20);
            this.textBoxBeamName.TabIndex = 0;
            // 
            // buttonBeamCopyName
            // 
            this.buttonBeamCopyName.Location = new System.Drawing.Point(162, 15);
            this.buttonBeamCopyName.Name = "buttonBeamCopyName";
            this.buttonBeamCopyName.Size = new System.Drawing.Size(109, 23);
            this.buttonBeamCopyName.TabIndex = 1;
            this.buttonBeamCopyName.Text = "Copy to All Clips";
            this.buttonBeamCopyName.UseVisualStyleBackColor = true;
            // 
            // groupBoxTimeshift
            // 
            this.groupBoxTimeshift.Controls.Add(this.trackBarTimeShift);
            this.groupBoxTimeshift.Controls.Add(this.textBoxTimeShift);
            this.groupBoxTimeshift.Location = new System.Drawing.Point(69, 7);
            this.groupBoxTimeshift.Name = "groupBoxTimeshift";
            this.groupBoxTimeshift.Size = new System.Drawing.Size(155, 45);
            this.groupBoxTimeshift.TabIndex = 83;
            this.groupBoxTimeshift.TabStop = false;
            this.groupBoxTimeshift.Text = "Timeshift (ms)";
            // 
            // trackBarTimeShift
            // 
            this.trackBarTimeShift.AutoSize = false;
            this.trackBarTimeShift.LargeChange = 1;
            this.trackBarTimeShift.Location = new System.Drawing.Point(3, 18);
            this.trackBarTimeShift.Maximum = 20;
            this.trackBarTimeShift.Minimum = -20;
            this.trackBarTimeShift.Name = "trackBarTimeShift";
            this.trackBarTimeShift.Size = new System.Drawing.Size(100, 24);
            this.trackBarTimeShift.TabIndex = 81;
            this.trackBarTimeShift.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxTimeShift
            // 
            this.textBoxTimeShift.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTimeShift.Location = new System.Drawing.Point(106, 17);
            this.textBoxTimeShift.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxTimeShift.MaxLength = 5;
            this.textBoxTimeShift.Name = "textBoxTimeShift";
            this.textBoxTimeShift.Size = new System.Drawing.Size(40, 22);
            this.textBoxTimeShift.TabIndex = 82;
            this.textBoxTimeShift.Text = "0";
            this.textBoxTimeShift.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxInstrumentDescription
            // 
            this.groupBoxInstrumentDescription.Controls.Add(this.textBoxBeamComment);
            this.groupBoxInstrumentDescription.Controls.Add(this.buttonBeamCopyComment);
            this.groupBoxInstrumentDescription.Location = new System.Drawing.Point(6, 65);
            this.groupBoxInstrumentDescription.Name = "groupBoxInstrumentDescription";
            this.groupBoxInstrumentDescription.Size = new System.Drawing.Size(279, 42);
            this.groupBoxInstrumentDescription.TabIndex = 1;
            this.groupBoxInstrumentDescription.TabStop = false;
            this.groupBoxInstrumentDescription.Text = "Description";
            // 
            // textBoxBeamComment
            // 
            this.textBoxBeamComment.Location = new System.Drawing.Point(10, 17);
            this.textBoxBeamComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxBeamComment.MaxLength = 30;
            this.textBoxBeamComment.Name = "textBoxBeamComment";
            this.textBoxBeamComment.Size = new System.Drawing.Size(150, 20);
            this.textBoxBeamComment.TabIndex = 2;
            // 
            // buttonBeamCopyComment
            // 
            this.buttonBeamCopyComment.Location = new System.Drawing.Point(162, 15);
            this.buttonBeamCopyComment.Name = "buttonBeamCopyComment";
            this.buttonBeamCopyComment.Size = new System.Drawing.Size(109, 23);
            this.buttonBeamCopyComment.TabIndex = 3;
            this.buttonBeamCopyComment.Text = "Copy to All Clips";
            this.buttonBeamCopyComment.UseVisualStyleBackColor = true;
            // 
            // groupBoxTrigger
            // 
            this.groupBoxTrigger.Controls.Add(this.comboBeamTrigger);
            this.groupBoxTrigger.Location = new System.Drawing.Point(294, 62);
            this.groupBoxTrigger.Name = "groupBoxTrigger";
            this.groupBoxTrigger.Size = new System.Drawing.Size(155, 45);
            this.groupBoxTrigger.TabIndex = 5;
            this.groupBoxTrigger.TabStop = false;
            this.groupBoxTrigger.Text = "Trigger";
            // 
            // comboBeamTrigger
            // 
            this.comboBeamTrigger.DropDownHeight = 200;
            this.comboBeamTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBeamTrigger.FormattingEnabled = true;
            this.comboBeamTrigger.IntegralHeight = false;
            this.comboBeamTrigger.Items.AddRange(new object[] {
            "Start/Stop",
            "Start/Pause",
            "Momentary/Stop",
            "Momentary/Pause",
            "Pulsed",
            "One Shot",
            "Song Advance",
            "Swap Up",
            "Swap Down"});
            this.comboBeamTrigger.Location = new System.Drawing.Point(10, 16);
            this.comboBeamTrigger.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBeamTrigger.MaxDropDownItems = 16;
            this.comboBeamTrigger.Name = "comboBeamTrigger";
            this.comboBeamTrigger.Size = new System.Drawing.Size(135, 22);
            this.comboBeamTrigger.TabIndex = 4;
            // 
            // groupBoxPolyphony
            // 
            this.groupBoxPolyphony.Controls.Add(this.textBoxPolyphony);
            this.groupBoxPolyphony.Location = new System.Drawing.Point(622, 62);
            this.groupBoxPolyphony.Name = "groupBoxPolyphony";
            this.groupBoxPolyphony.Size = new System.Drawing.Size(155, 45);
            this.groupBoxPolyphony.TabIndex = 7;
            this.groupBoxPolyphony.TabStop = false;
            this.groupBoxPolyphony.Text = "Polyphony";
            // 
            // textBoxPolyphony
            // 
            this.textBoxPolyphony.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPolyphony.Location = new System.Drawing.Point(106, 17);
            this.textBoxPolyphony.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPolyphony.MaxLength = 5;
            this.textBoxPolyphony.Name = "textBoxPolyphony";
            this.textBoxPolyphony.Size = new System.Drawing.Size(40, 22);
            this.textBoxPolyphony.TabIndex = 79;
            this.textBoxPolyphony.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxSync
            // 
            this.groupBoxSync.Controls.Add(this.comboBeamSync);
            this.groupBoxSync.Location = new System.Drawing.Point(294, 16);
            this.groupBoxSync.Name = "groupBoxSync";
            this.groupBoxSync.Size = new System.Drawing.Size(155, 45);
            this.groupBoxSync.TabIndex = 2;
            this.groupBoxSync.TabStop = false;
            this.groupBoxSync.Text = "Sync";
            // 
            // comboBeamSync
            // 
            this.comboBeamSync.DropDownHeight = 200;
            this.comboBeamSync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBeamSync.FormattingEnabled = true;
            this.comboBeamSync.IntegralHeight = false;
            this.comboBeamSync.Items.AddRange(new object[] {
            "None",
            "Master",
            "Slave"});
            this.comboBeamSync.Location = new System.Drawing.Point(10, 16);
            this.comboBeamSync.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBeamSync.MaxDropDownItems = 16;
            this.comboBeamSync.Name = "comboBeamSync";
            this.comboBeamSync.Size = new System.Drawing.Size(135, 22);
            this.comboBeamSync.TabIndex = 5;
            // 
            // groupBoxStart
            // 
            this.groupBoxStart.Controls.Add(this.checkBoxStartTriplet);
            this.groupBoxStart.Controls.Add(this.textBoxStartRate);
            this.groupBoxStart.Controls.Add(this.label19);
            this.groupBoxStart.Location = new System.Drawing.Point(458, 16);
            this.groupBoxStart.Name = "groupBoxStart";
            this.groupBoxStart.Size = new System.Drawing.Size(155, 45);
            this.groupBoxStart.TabIndex = 3;
            this.groupBoxStart.TabStop = false;
            this.groupBoxStart.Text = "Start";
            // 
            // checkBoxStartTriplet
            // 
            this.checkBoxStartTriplet.AutoSize = true;
            this.checkBoxStartTriplet.Location = new System.Drawing.Point(73, 20);
            this.checkBoxStartTriplet.Name = "checkBoxStartTriplet";
            this.checkBoxStartTriplet.Size = new System.Drawing.Size(55, 18);
            this.checkBoxStartTriplet.TabIndex = 78;
            this.checkBoxStartTriplet.Text = "Triplet";
            this.checkBoxStartTriplet.UseVisualStyleBackColor = true;
            // 
            // textBoxStartRate
            // 
            this.textBoxStartRate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStartRate.Location = new System.Drawing.Point(27, 17);
            this.textBoxStartRate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxStartRate.MaxLength = 2;
            this.textBoxStartRate.Name = "textBoxStartRate";
            this.textBoxStartRate.Size = new System.Drawing.Size(30, 22);
            this.textBoxStartRate.TabIndex = 76;
            this.textBoxStartRate.Text = "16";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(6, 21);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 14);
            this.label19.TabIndex = 85;
            this.label19.Text = "1/";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxPulse
            // 
            this.groupBoxPulse.Controls.Add(this.textBoxPulseRate);
            this.groupBoxPulse.Controls.Add(this.label18);
            this.groupBoxPulse.Controls.Add(this.checkBoxPulseTriplet);
            this.groupBoxPulse.Controls.Add(this.checkBoxBeamFreewheel);
            this.groupBoxPulse.Location = new System.Drawing.Point(458, 62);
            this.groupBoxPulse.Name = "groupBoxPulse";
            this.groupBoxPulse.Size = new System.Drawing.Size(155, 45);
            this.groupBoxPulse.TabIndex = 6;
            this.groupBoxPulse.TabStop = false;
            this.groupBoxPulse.Text = "Pulse";
            // 
            // textBoxPulseRate
            // 
            this.textBoxPulseRate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPulseRate.Location = new System.Drawing.Point(27, 17);
            this.textBoxPulseRate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPulseRate.MaxLength = 2;
            this.textBoxPulseRate.Name = "textBoxPulseRate";
            this.textBoxPulseRate.Size = new System.Drawing.Size(30, 22);
            this.textBoxPulseRate.TabIndex = 75;
            this.textBoxPulseRate.Text = "4";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(6, 21);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(16, 14);
            this.label18.TabIndex = 84;
            this.label18.Text = "1/";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxPulseTriplet
            // 
            this.checkBoxPulseTriplet.Location = new System.Drawing.Point(73, 9);
            this.checkBoxPulseTriplet.Name = "checkBoxPulseTriplet";
            this.checkBoxPulseTriplet.Size = new System.Drawing.Size(60, 18);
            this.checkBoxPulseTriplet.TabIndex = 77;
            this.checkBoxPulseTriplet.Text = "Triplet";
            this.checkBoxPulseTriplet.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeamFreewheel
            // 
            this.checkBoxBeamFreewheel.Location = new System.Drawing.Point(73, 26);
            this.checkBoxBeamFreewheel.Name = "checkBoxBeamFreewheel";
            this.checkBoxBeamFreewheel.Size = new System.Drawing.Size(80, 18);
            this.checkBoxBeamFreewheel.TabIndex = 74;
            this.checkBoxBeamFreewheel.Text = "Freewheel";
            this.checkBoxBeamFreewheel.UseVisualStyleBackColor = true;
            // 
            // groupBoxInstrumentVolume
            // 
            this.groupBoxInstrumentVolume.Controls.Add(this.trackBarInstrumentVolume);
            this.groupBoxInstrumentVolume.Controls.Add(this.textBoxInstrumentVolumeDisplay);
            this.groupBoxInstrumentVolume.Location = new System.Drawing.Point(622, 16);
            this.groupBoxInstrumentVolume.Name = "groupBoxInstrumentVolume";
            this.groupBoxInstrumentVolume.Size = new System.Drawing.Size(155, 45);
            this.groupBoxInstrumentVolume.TabIndex = 4;
            this.groupBoxInstrumentVolume.TabStop = false;
            this.groupBoxInstrumentVolume.Text = "Instrument Volume";
            // 
            // trackBarInstrumentVolume
            // 
            this.trackBarInstrumentVolume.AutoSize = false;
            this.trackBarInstrumentVolume.Location = new System.Drawing.Point(3, 18);
            this.trackBarInstrumentVolume.Maximum = 0;
            this.trackBarInstrumentVolume.Minimum = -200;
            this.trackBarInstrumentVolume.Name = "trackBarInstrumentVolume";
            this.trackBarInstrumentVolume.Size = new System.Drawing.Size(100, 24);
            this.trackBarInstrumentVolume.TabIndex = 81;
            this.trackBarInstrumentVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // textBoxInstrumentVolumeDisplay
            // 
            this.textBoxInstrumentVolumeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInstrumentVolumeDisplay.Location = new System.Drawing.Point(106, 17);
            this.textBoxInstrumentVolumeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxInstrumentVolumeDisplay.MaxLength = 5;
            this.textBoxInstrumentVolumeDisplay.Name = "textBoxInstrumentVolumeDisplay";
            this.textBoxInstrumentVolumeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxInstrumentVolumeDisplay.TabIndex = 82;
            this.textBoxInstrumentVolumeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxEmbeddedTempo
            // 
            this.groupBoxEmbeddedTempo.Controls.Add(this.checkBoxAllowEmbeddedTempo);
            this.groupBoxEmbeddedTempo.Location = new System.Drawing.Point(413, 62);
            this.groupBoxEmbeddedTempo.Name = "groupBoxEmbeddedTempo";
            this.groupBoxEmbeddedTempo.Size = new System.Drawing.Size(155, 45);
            this.groupBoxEmbeddedTempo.TabIndex = 85;
            this.groupBoxEmbeddedTempo.TabStop = false;
            this.groupBoxEmbeddedTempo.Text = "Embedded Tempo";
            // 
            // checkBoxAllowEmbeddedTempo
            // 
            this.checkBoxAllowEmbeddedTempo.AutoSize = true;
            this.checkBoxAllowEmbeddedTempo.Location = new System.Drawing.Point(10, 20);
            this.checkBoxAllowEmbeddedTempo.Name = "checkBoxAllowEmbeddedTempo";
            this.checkBoxAllowEmbeddedTempo.Size = new System.Drawing.Size(54, 18);
            this.checkBoxAllowEmbeddedTempo.TabIndex = 82;
            this.checkBoxAllowEmbeddedTempo.Text = "Allow";
            this.checkBoxAllowEmbeddedTempo.UseVisualStyleBackColor = true;
            // 
            // groupBoxLoopLength
            // 
            this.groupBoxLoopLength.Controls.Add(this.textBoxLoopMult);
            this.groupBoxLoopLength.Controls.Add(this.textBoxLoopInterval);
            this.groupBoxLoopLength.Location = new System.Drawing.Point(249, 62);
            this.groupBoxLoopLength.Name = "groupBoxLoopLength";
            this.groupBoxLoopLength.Size = new System.Drawing.Size(155, 45);
            this.groupBoxLoopLength.TabIndex = 85;
            this.groupBoxLoopLength.TabStop = false;
            this.groupBoxLoopLength.Text = "Loop Length";
            // 
            // textBoxLoopMult
            // 
            this.textBoxLoopMult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLoopMult.Location = new System.Drawing.Point(84, 17);
            this.textBoxLoopMult.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxLoopMult.MaxLength = 2;
            this.textBoxLoopMult.Name = "textBoxLoopMult";
            this.textBoxLoopMult.Size = new System.Drawing.Size(30, 22);
            this.textBoxLoopMult.TabIndex = 86;
            this.textBoxLoopMult.Text = "1";
            this.textBoxLoopMult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxLoopInterval
            // 
            this.textBoxLoopInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLoopInterval.Location = new System.Drawing.Point(116, 17);
            this.textBoxLoopInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxLoopInterval.MaxLength = 2;
            this.textBoxLoopInterval.Name = "textBoxLoopInterval";
            this.textBoxLoopInterval.Size = new System.Drawing.Size(30, 22);
            this.textBoxLoopInterval.TabIndex = 85;
            this.textBoxLoopInterval.Text = "4";
            this.textBoxLoopInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxLoopRepeats
            // 
            this.groupBoxLoopRepeats.Controls.Add(this.labelLoopRepeats);
            this.groupBoxLoopRepeats.Controls.Add(this.checkBoxLooping);
            this.groupBoxLoopRepeats.Controls.Add(this.textBoxRepeats);
            this.groupBoxLoopRepeats.Location = new System.Drawing.Point(249, 16);
            this.groupBoxLoopRepeats.Name = "groupBoxLoopRepeats";
            this.groupBoxLoopRepeats.Size = new System.Drawing.Size(155, 48);
            this.groupBoxLoopRepeats.TabIndex = 84;
            this.groupBoxLoopRepeats.TabStop = false;
            this.groupBoxLoopRepeats.Text = "Looping";
            // 
            // labelLoopRepeats
            // 
            this.labelLoopRepeats.AutoSize = true;
            this.labelLoopRepeats.Location = new System.Drawing.Point(65, 21);
            this.labelLoopRepeats.Name = "labelLoopRepeats";
            this.labelLoopRepeats.Size = new System.Drawing.Size(47, 14);
            this.labelLoopRepeats.TabIndex = 84;
            this.labelLoopRepeats.Text = "Repeats";
            this.labelLoopRepeats.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxLooping
            // 
            this.checkBoxLooping.AutoSize = true;
            this.checkBoxLooping.Location = new System.Drawing.Point(10, 20);
            this.checkBoxLooping.Name = "checkBoxLooping";
            this.checkBoxLooping.Size = new System.Drawing.Size(40, 18);
            this.checkBoxLooping.TabIndex = 82;
            this.checkBoxLooping.Text = "On";
            this.checkBoxLooping.UseVisualStyleBackColor = true;
            // 
            // textBoxRepeats
            // 
            this.textBoxRepeats.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRepeats.Location = new System.Drawing.Point(116, 17);
            this.textBoxRepeats.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxRepeats.MaxLength = 2;
            this.textBoxRepeats.Name = "textBoxRepeats";
            this.textBoxRepeats.Size = new System.Drawing.Size(30, 22);
            this.textBoxRepeats.TabIndex = 83;
            this.textBoxRepeats.Text = "0";
            this.textBoxRepeats.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // contextMenuRows
            // 
            this.contextMenuRows.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuRows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNewInstrument,
            this.menuItemCloneInstrument,
            this.menuItemDeleteInstrument});
            this.contextMenuRows.Name = "contextMenuRows";
            this.contextMenuRows.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuRows.ShowImageMargin = false;
            this.contextMenuRows.Size = new System.Drawing.Size(133, 70);
            // 
            // menuItemNewInstrument
            // 
            this.menuItemNewInstrument.Name = "menuItemNewInstrument";
            this.menuItemNewInstrument.Size = new System.Drawing.Size(132, 22);
            this.menuItemNewInstrument.Text = "New Instrument";
            // 
            // menuItemCloneInstrument
            // 
            this.menuItemCloneInstrument.Name = "menuItemCloneInstrument";
            this.menuItemCloneInstrument.Size = new System.Drawing.Size(132, 22);
            this.menuItemCloneInstrument.Text = "Clone Instrument";
            // 
            // menuItemDeleteInstrument
            // 
            this.menuItemDeleteInstrument.Name = "menuItemDeleteInstrument";
            this.menuItemDeleteInstrument.Size = new System.Drawing.Size(132, 22);
            this.menuItemDeleteInstrument.Text = "Delete Instrument";
            // 
            // contextMenuColumns
            // 
            this.contextMenuColumns.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNewSection,
            this.menuItemCloneSection,
            this.menuItemDeleteSection});
            this.contextMenuColumns.Name = "contextMenuColumns";
            this.contextMenuColumns.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuColumns.ShowImageMargin = false;
            this.contextMenuColumns.Size = new System.Drawing.Size(119, 70);
            // 
            // menuItemNewSection
            // 
            this.menuItemNewSection.Name = "menuItemNewSection";
            this.menuItemNewSection.Size = new System.Drawing.Size(118, 22);
            this.menuItemNewSection.Text = "New Section";
            // 
            // menuItemCloneSection
            // 
            this.menuItemCloneSection.Name = "menuItemCloneSection";
            this.menuItemCloneSection.Size = new System.Drawing.Size(118, 22);
            this.menuItemCloneSection.Text = "Clone Section";
            // 
            // menuItemDeleteSection
            // 
            this.menuItemDeleteSection.Name = "menuItemDeleteSection";
            this.menuItemDeleteSection.Size = new System.Drawing.Size(118, 22);
            this.menuItemDeleteSection.Text = "Delete Section";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(632, 515);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Location = new System.Drawing.Point(712, 515);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(81, 23);
            this.buttonSave.TabIndex = 10;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // buttonBeamAssignments
            // 
            this.buttonBeamAssignments.Location = new System.Drawing.Point(9, 515);
            this.buttonBeamAssignments.Name = "buttonBeamAssignments";
            this.buttonBeamAssignments.Size = new System.Drawing.Size(130, 23);
            this.buttonBeamAssignments.TabIndex = 6;
            this.buttonBeamAssignments.Text = "Beam Assignments...";
            this.buttonBeamAssignments.UseVisualStyleBackColor = true;
            // 
            // groupBoxMatrix
            // 
            this.groupBoxMatrix.Controls.Add(this.dataGridMatrix);
            this.groupBoxMatrix.Location = new System.Drawing.Point(24, 117);
            this.groupBoxMatrix.Name = "groupBoxMatrix";
            this.groupBoxMatrix.Size = new System.Drawing.Size(769, 46);
            this.groupBoxMatrix.TabIndex = 91;
            this.groupBoxMatrix.TabStop = false;
            // 
            // contextMenuCells
            // 
            this.contextMenuCells.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuCells.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopyCell,
            this.menuItemPasteCell,
            this.menuItemRemoveCell});
            this.contextMenuCells.Name = "contextMenuRows";
            this.contextMenuCells.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuCells.ShowImageMargin = false;
            this.contextMenuCells.Size = new System.Drawing.Size(89, 70);
            // 
            // menuItemCopyCell
            // 
            this.menuItemCopyCell.Name = "menuItemCopyCell";
            this.menuItemCopyCell.Size = new System.Drawing.Size(88, 22);
            this.menuItemCopyCell.Text = "Copy";
            // 
            // menuItemPasteCell
            // 
            this.menuItemPasteCell.Name = "menuItemPasteCell";
            this.menuItemPasteCell.Size = new System.Drawing.Size(88, 22);
            this.menuItemPasteCell.Text = "Paste";
            // 
            // menuItemRemoveCell
            // 
            this.menuItemRemoveCell.Name = "menuItemRemoveCell";
            this.menuItemRemoveCell.Size = new System.Drawing.Size(88, 22);
            this.menuItemRemoveCell.Text = "Remove";
            // 
            // labelSections
            // 
            this.labelSections.AutoSize = true;
            this.labelSections.Location = new System.Drawing.Point(6, 105);
            this.labelSections.Name = "labelSections";
            this.labelSections.Size = new System.Drawing.Size(49, 14);
            this.labelSections.TabIndex = 1;
            this.labelSections.Text = "Sections";
            // 
            // groupBoxSectionLabel
            // 
            this.groupBoxSectionLabel.Location = new System.Drawing.Point(295, 108);
            this.groupBoxSectionLabel.Name = "groupBoxSectionLabel";
            this.groupBoxSectionLabel.Size = new System.Drawing.Size(151, 34);
            this.groupBoxSectionLabel.TabIndex = 93;
            this.groupBoxSectionLabel.TabStop = false;
            // 
            // groupBoxInstrumentLabel
            // 
            this.groupBoxInstrumentLabel.Location = new System.Drawing.Point(10, 137);
            this.groupBoxInstrumentLabel.Name = "groupBoxInstrumentLabel";
            this.groupBoxInstrumentLabel.Size = new System.Drawing.Size(149, 26);
            this.groupBoxInstrumentLabel.TabIndex = 94;
            this.groupBoxInstrumentLabel.TabStop = false;
            // 
            // toolTipEditLite
            // 
            this.toolTipEditLite.AutomaticDelay = 5000;
            // 
            // buttonMidiProperties
            // 
            this.buttonMidiProperties.Location = new System.Drawing.Point(267, 515);
            this.buttonMidiProperties.Name = "buttonMidiProperties";
            this.buttonMidiProperties.Size = new System.Drawing.Size(130, 23);
            this.buttonMidiProperties.TabIndex = 8;
            this.buttonMidiProperties.Text = "MIDI Properties";
            this.buttonMidiProperties.UseVisualStyleBackColor = true;
            // 
            // groupBoxMIDIProperties
            // 
            this.groupBoxMIDIProperties.Controls.Add(this.buttonCopyMidiSettings);
            this.groupBoxMIDIProperties.Controls.Add(this.dataGridClipMidi);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxEmbeddedControllers);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxAutoOut);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxExternalPort);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxEmbeddedTempo);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxLoopRepeats);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxStepInterval);
            this.groupBoxMIDIProperties.Controls.Add(this.groupBoxLoopLength);
            this.groupBoxMIDIProperties.Location = new System.Drawing.Point(10, 549);
            this.groupBoxMIDIProperties.Name = "groupBoxMIDIProperties";
            this.groupBoxMIDIProperties.Size = new System.Drawing.Size(783, 110);
            this.groupBoxMIDIProperties.TabIndex = 5;
            this.groupBoxMIDIProperties.TabStop = false;
            this.groupBoxMIDIProperties.Text = "MIDI Properties";
            // 
            // buttonCopyMidiSettings
            // 
            this.buttonCopyMidiSettings.Location = new System.Drawing.Point(40, 84);
            this.buttonCopyMidiSettings.Name = "buttonCopyMidiSettings";
            this.buttonCopyMidiSettings.Size = new System.Drawing.Size(200, 23);
            this.buttonCopyMidiSettings.TabIndex = 96;
            this.buttonCopyMidiSettings.Text = "Copy Settings to All Clips";
            this.buttonCopyMidiSettings.UseVisualStyleBackColor = true;
            // 
            // dataGridClipMidi
            // 
            this.dataGridClipMidi.AllowUserToAddRows = false;
            this.dataGridClipMidi.AllowUserToDeleteRows = false;
            this.dataGridClipMidi.AllowUserToResizeRows = false;
            this.dataGridClipMidi.BackgroundColor = System.Drawing.Color.Silver;
            this.dataGridClipMidi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridClipMidi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridClipMidi.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridClipMidi.Location = new System.Drawing.Point(6, 16);
            this.dataGridClipMidi.MultiSelect = false;
            this.dataGridClipMidi.Name = "dataGridClipMidi";
            this.dataGridClipMidi.RowHeadersWidth = 55;
            this.dataGridClipMidi.RowTemplate.Height = 24;
            this.dataGridClipMidi.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridClipMidi.Size = new System.Drawing.Size(18, 90);
            this.dataGridClipMidi.TabIndex = 0;
            // 
            // groupBoxEmbeddedControllers
            // 
            this.groupBoxEmbeddedControllers.Controls.Add(this.buttonClearEmbeddedControllers);
            this.groupBoxEmbeddedControllers.Controls.Add(this.checkBoxUseVolume);
            this.groupBoxEmbeddedControllers.Controls.Add(this.checkBoxUsePatch);
            this.groupBoxEmbeddedControllers.Controls.Add(this.checkBoxUsePan);
            this.groupBoxEmbeddedControllers.Controls.Add(this.checkBoxUseAll);
            this.groupBoxEmbeddedControllers.Location = new System.Drawing.Point(40, 12);
            this.groupBoxEmbeddedControllers.Name = "groupBoxEmbeddedControllers";
            this.groupBoxEmbeddedControllers.Size = new System.Drawing.Size(200, 70);
            this.groupBoxEmbeddedControllers.TabIndex = 5;
            this.groupBoxEmbeddedControllers.TabStop = false;
            this.groupBoxEmbeddedControllers.Text = "Embedded Controllers";
            // 
            // buttonClearEmbeddedControllers
            // 
            this.buttonClearEmbeddedControllers.Location = new System.Drawing.Point(9, 42);
            this.buttonClearEmbeddedControllers.Name = "buttonClearEmbeddedControllers";
            this.buttonClearEmbeddedControllers.Size = new System.Drawing.Size(81, 23);
            this.buttonClearEmbeddedControllers.TabIndex = 96;
            this.buttonClearEmbeddedControllers.Text = "Clear";
            this.buttonClearEmbeddedControllers.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseVolume
            // 
            this.checkBoxUseVolume.AutoSize = true;
            this.checkBoxUseVolume.Location = new System.Drawing.Point(135, 47);
            this.checkBoxUseVolume.Name = "checkBoxUseVolume";
            this.checkBoxUseVolume.Size = new System.Drawing.Size(61, 18);
            this.checkBoxUseVolume.TabIndex = 86;
            this.checkBoxUseVolume.Text = "Volume";
            this.checkBoxUseVolume.UseVisualStyleBackColor = true;
            // 
            // checkBoxUsePatch
            // 
            this.checkBoxUsePatch.AutoSize = true;
            this.checkBoxUsePatch.Location = new System.Drawing.Point(135, 30);
            this.checkBoxUsePatch.Name = "checkBoxUsePatch";
            this.checkBoxUsePatch.Size = new System.Drawing.Size(53, 18);
            this.checkBoxUsePatch.TabIndex = 85;
            this.checkBoxUsePatch.Text = "Patch";
            this.checkBoxUsePatch.UseVisualStyleBackColor = true;
            // 
            // checkBoxUsePan
            // 
            this.checkBoxUsePan.AutoSize = true;
            this.checkBoxUsePan.Location = new System.Drawing.Point(135, 13);
            this.checkBoxUsePan.Name = "checkBoxUsePan";
            this.checkBoxUsePan.Size = new System.Drawing.Size(44, 18);
            this.checkBoxUsePan.TabIndex = 84;
            this.checkBoxUsePan.Text = "Pan";
            this.checkBoxUsePan.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseAll
            // 
            this.checkBoxUseAll.AutoSize = true;
            this.checkBoxUseAll.Location = new System.Drawing.Point(10, 20);
            this.checkBoxUseAll.Name = "checkBoxUseAll";
            this.checkBoxUseAll.Size = new System.Drawing.Size(67, 18);
            this.checkBoxUseAll.TabIndex = 83;
            this.checkBoxUseAll.Text = "Use ALL";
            this.checkBoxUseAll.UseVisualStyleBackColor = true;
            // 
            // groupBoxAutoOut
            // 
            this.groupBoxAutoOut.Controls.Add(this.checkBoxAutoSendOut);
            this.groupBoxAutoOut.Location = new System.Drawing.Point(577, 62);
            this.groupBoxAutoOut.Name = "groupBoxAutoOut";
            this.groupBoxAutoOut.Size = new System.Drawing.Size(200, 45);
            this.groupBoxAutoOut.TabIndex = 3;
            this.groupBoxAutoOut.TabStop = false;
            this.groupBoxAutoOut.Text = "Auto Send Program Out";
            // 
            // checkBoxAutoSendOut
            // 
            this.checkBoxAutoSendOut.AutoSize = true;
            this.checkBoxAutoSendOut.Checked = true;
            this.checkBoxAutoSendOut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoSendOut.Location = new System.Drawing.Point(10, 20);
            this.checkBoxAutoSendOut.Name = "checkBoxAutoSendOut";
            this.checkBoxAutoSendOut.Size = new System.Drawing.Size(58, 18);
            this.checkBoxAutoSendOut.TabIndex = 81;
            this.checkBoxAutoSendOut.Text = "Enable";
            this.checkBoxAutoSendOut.UseVisualStyleBackColor = true;
            // 
            // groupBoxExternalPort
            // 
            this.groupBoxExternalPort.Controls.Add(this.comboInstrumentMidiOutPort);
            this.groupBoxExternalPort.Location = new System.Drawing.Point(577, 16);
            this.groupBoxExternalPort.Name = "groupBoxExternalPort";
            this.groupBoxExternalPort.Size = new System.Drawing.Size(200, 45);
            this.groupBoxExternalPort.TabIndex = 1;
            this.groupBoxExternalPort.TabStop = false;
            this.groupBoxExternalPort.Text = "External Port";
            // 
            // comboInstrumentMidiOutPort
            // 
            this.comboInstrumentMidiOutPort.DropDownHeight = 200;
            this.comboInstrumentMidiOutPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrumentMidiOutPort.FormattingEnabled = true;
            this.comboInstrumentMidiOutPort.IntegralHeight = false;
            this.comboInstrumentMidiOutPort.Location = new System.Drawing.Point(10, 16);
            this.comboInstrumentMidiOutPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboInstrumentMidiOutPort.MaxDropDownItems = 16;
            this.comboInstrumentMidiOutPort.Name = "comboInstrumentMidiOutPort";
            this.comboInstrumentMidiOutPort.Size = new System.Drawing.Size(180, 22);
            this.comboInstrumentMidiOutPort.TabIndex = 4;
            // 
            // groupBoxStepInterval
            // 
            this.groupBoxStepInterval.Controls.Add(this.textBoxStepMult);
            this.groupBoxStepInterval.Controls.Add(this.textBoxStepInterval);
            this.groupBoxStepInterval.Controls.Add(this.checkBoxInstrumentMidiStep);
            this.groupBoxStepInterval.Location = new System.Drawing.Point(413, 16);
            this.groupBoxStepInterval.Name = "groupBoxStepInterval";
            this.groupBoxStepInterval.Size = new System.Drawing.Size(155, 45);
            this.groupBoxStepInterval.TabIndex = 2;
            this.groupBoxStepInterval.TabStop = false;
            this.groupBoxStepInterval.Text = "Step Play Interval";
            // 
            // textBoxStepMult
            // 
            this.textBoxStepMult.Enabled = false;
            this.textBoxStepMult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStepMult.Location = new System.Drawing.Point(84, 17);
            this.textBoxStepMult.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxStepMult.MaxLength = 2;
            this.textBoxStepMult.Name = "textBoxStepMult";
            this.textBoxStepMult.Size = new System.Drawing.Size(30, 22);
            this.textBoxStepMult.TabIndex = 86;
            this.textBoxStepMult.Text = "1";
            this.textBoxStepMult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxStepInterval
            // 
            this.textBoxStepInterval.Enabled = false;
            this.textBoxStepInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStepInterval.Location = new System.Drawing.Point(116, 17);
            this.textBoxStepInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxStepInterval.MaxLength = 2;
            this.textBoxStepInterval.Name = "textBoxStepInterval";
            this.textBoxStepInterval.Size = new System.Drawing.Size(30, 22);
            this.textBoxStepInterval.TabIndex = 85;
            this.textBoxStepInterval.Text = "4";
            this.textBoxStepInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxInstrumentMidiStep
            // 
            this.checkBoxInstrumentMidiStep.AutoSize = true;
            this.checkBoxInstrumentMidiStep.Location = new System.Drawing.Point(10, 20);
            this.checkBoxInstrumentMidiStep.Name = "checkBoxInstrumentMidiStep";
            this.checkBoxInstrumentMidiStep.Size = new System.Drawing.Size(40, 18);
            this.checkBoxInstrumentMidiStep.TabIndex = 78;
            this.checkBoxInstrumentMidiStep.Text = "On";
            this.checkBoxInstrumentMidiStep.UseVisualStyleBackColor = true;
            // 
            // buttonStepRecord
            // 
            this.buttonStepRecord.Enabled = false;
            this.buttonStepRecord.Location = new System.Drawing.Point(138, 515);
            this.buttonStepRecord.Name = "buttonStepRecord";
            this.buttonStepRecord.Size = new System.Drawing.Size(130, 23);
            this.buttonStepRecord.TabIndex = 7;
            this.buttonStepRecord.Text = "MIDI Note Record...";
            this.buttonStepRecord.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(552, 515);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(81, 23);
            this.buttonApply.TabIndex = 95;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            // 
            // contextMenuMidiGrid
            // 
            this.contextMenuMidiGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUseEmbeddedControls,
            this.toolStripMenuItemUseEmbeddedVolume,
            this.toolStripMenuItemUseEmbeddedPan,
            this.toolStripMenuItemUseEmbeddedPatch,
            this.useNOEmbeddedControllersToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemCopyToAll});
            this.contextMenuMidiGrid.Name = "contextMenuMidiGrid";
            this.contextMenuMidiGrid.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuMidiGrid.ShowCheckMargin = true;
            this.contextMenuMidiGrid.ShowImageMargin = false;
            this.contextMenuMidiGrid.Size = new System.Drawing.Size(300, 142);
            // 
            // toolStripMenuItemUseEmbeddedControls
            // 
            this.toolStripMenuItemUseEmbeddedControls.Name = "toolStripMenuItemUseEmbeddedControls";
            this.toolStripMenuItemUseEmbeddedControls.Size = new System.Drawing.Size(299, 22);
            this.toolStripMenuItemUseEmbeddedControls.Text = "Use ALL Embedded Controllers";
            // 
            // toolStripMenuItemUseEmbeddedVolume
            // 
            this.toolStripMenuItemUseEmbeddedVolume.Name = "toolStripMenuItemUseEmbeddedVolume";
            this.toolStripMenuItemUseEmbeddedVolume.Size = new System.Drawing.Size(299, 22);
            this.toolStripMenuItemUseEmbeddedVolume.Text = "Use Embedded Volume Controls";
            // 
            // toolStripMenuItemUseEmbeddedPan
            // 
            this.toolStripMenuItemUseEmbeddedPan.Name = "toolStripMenuItemUseEmbeddedPan";
            this.toolStripMenuItemUseEmbeddedPan.Size = new System.Drawing.Size(299, 22);
            this.toolStripMenuItemUseEmbeddedPan.Text = "Use Embedded Pan Controls";
            // 
            // toolStripMenuItemUseEmbeddedPatch
            // 
            this.toolStripMenuItemUseEmbeddedPatch.Name = "toolStripMenuItemUseEmbeddedPatch";
            this.toolStripMenuItemUseEmbeddedPatch.Size = new System.Drawing.Size(299, 22);
            this.toolStripMenuItemUseEmbeddedPatch.Text = "Use Embedded Patch Changes";
            // 
            // useNOEmbeddedControllersToolStripMenuItem
            // 
            this.useNOEmbeddedControllersToolStripMenuItem.Name = "useNOEmbeddedControllersToolStripMenuItem";
            this.useNOEmbeddedControllersToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.useNOEmbeddedControllersToolStripMenuItem.Text = "Use NO Embedded Controllers";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(296, 6);
            // 
            // toolStripMenuItemCopyToAll
            // 
            this.toolStripMenuItemCopyToAll.Name = "toolStripMenuItemCopyToAll";
            this.toolStripMenuItemCopyToAll.Size = new System.Drawing.Size(299, 22);
            this.toolStripMenuItemCopyToAll.Text = "Copy Settings to All Clips (same chan/inst)";
            // 
            // groupBoxSongExtras
            // 
            this.groupBoxSongExtras.Controls.Add(this.buttonProgramVideo);
            this.groupBoxSongExtras.Controls.Add(this.groupBoxFreestyle);
            this.groupBoxSongExtras.Controls.Add(this.groupBoxComposerNotes);
            this.groupBoxSongExtras.Location = new System.Drawing.Point(10, 669);
            this.groupBoxSongExtras.Name = "groupBoxSongExtras";
            this.groupBoxSongExtras.Size = new System.Drawing.Size(783, 110);
            this.groupBoxSongExtras.TabIndex = 96;
            this.groupBoxSongExtras.TabStop = false;
            this.groupBoxSongExtras.Text = "Song Extras";
            // 
            // buttonProgramVideo
            // 
            this.buttonProgramVideo.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonProgramVideo.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonProgramVideo.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonProgramVideo.Location = new System.Drawing.Point(6, 31);
            this.buttonProgramVideo.Name = "buttonProgramVideo";
            this.buttonProgramVideo.Size = new System.Drawing.Size(123, 23);
            this.buttonProgramVideo.TabIndex = 6;
            this.buttonProgramVideo.Text = "Import Video...";
            this.buttonProgramVideo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonProgramVideo.UseVisualStyleBackColor = true;
            // 
            // groupBoxFreestyle
            // 
            this.groupBoxFreestyle.Controls.Add(this.label2);
            this.groupBoxFreestyle.Controls.Add(this.trackBarFreestyleVolume);
            this.groupBoxFreestyle.Controls.Add(this.textBoxFreestyleVolumeDisplay);
            this.groupBoxFreestyle.Controls.Add(this.checkBoxFreestyle);
            this.groupBoxFreestyle.Location = new System.Drawing.Point(140, 16);
            this.groupBoxFreestyle.Name = "groupBoxFreestyle";
            this.groupBoxFreestyle.Size = new System.Drawing.Size(155, 91);
            this.groupBoxFreestyle.TabIndex = 8;
            this.groupBoxFreestyle.TabStop = false;
            this.groupBoxFreestyle.Text = "Freestyle";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(105, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "Volume";
            this.label2.Visible = false;
            // 
            // trackBarFreestyleVolume
            // 
            this.trackBarFreestyleVolume.AutoSize = false;
            this.trackBarFreestyleVolume.LargeChange = 1;
            this.trackBarFreestyleVolume.Location = new System.Drawing.Point(3, 64);
            this.trackBarFreestyleVolume.Maximum = 0;
            this.trackBarFreestyleVolume.Minimum = -200;
            this.trackBarFreestyleVolume.Name = "trackBarFreestyleVolume";
            this.trackBarFreestyleVolume.Size = new System.Drawing.Size(100, 24);
            this.trackBarFreestyleVolume.TabIndex = 4;
            this.trackBarFreestyleVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarFreestyleVolume.Visible = false;
            // 
            // textBoxFreestyleVolumeDisplay
            // 
            this.textBoxFreestyleVolumeDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxFreestyleVolumeDisplay.Location = new System.Drawing.Point(106, 63);
            this.textBoxFreestyleVolumeDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxFreestyleVolumeDisplay.Name = "textBoxFreestyleVolumeDisplay";
            this.textBoxFreestyleVolumeDisplay.Size = new System.Drawing.Size(40, 22);
            this.textBoxFreestyleVolumeDisplay.TabIndex = 5;
            this.textBoxFreestyleVolumeDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxFreestyleVolumeDisplay.Visible = false;
            // 
            // checkBoxFreestyle
            // 
            this.checkBoxFreestyle.AutoSize = true;
            this.checkBoxFreestyle.Location = new System.Drawing.Point(10, 20);
            this.checkBoxFreestyle.Name = "checkBoxFreestyle";
            this.checkBoxFreestyle.Size = new System.Drawing.Size(106, 18);
            this.checkBoxFreestyle.TabIndex = 0;
            this.checkBoxFreestyle.Text = "Enable Freestyle";
            this.checkBoxFreestyle.UseVisualStyleBackColor = true;
            // 
            // groupBoxComposerNotes
            // 
            this.groupBoxComposerNotes.Controls.Add(this.textBoxComposerNotes);
            this.groupBoxComposerNotes.Location = new System.Drawing.Point(304, 16);
            this.groupBoxComposerNotes.Name = "groupBoxComposerNotes";
            this.groupBoxComposerNotes.Size = new System.Drawing.Size(473, 91);
            this.groupBoxComposerNotes.TabIndex = 7;
            this.groupBoxComposerNotes.TabStop = false;
            this.groupBoxComposerNotes.Text = "Song Notes";
            // 
            // textBoxComposerNotes
            // 
            this.textBoxComposerNotes.Location = new System.Drawing.Point(10, 17);
            this.textBoxComposerNotes.Name = "textBoxComposerNotes";
            this.textBoxComposerNotes.Size = new System.Drawing.Size(454, 66);
            this.textBoxComposerNotes.TabIndex = 0;
            this.textBoxComposerNotes.Text = "";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // EditSongStudio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(802, 791);
            this.Controls.Add(this.groupBoxSongExtras);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonStepRecord);
            this.Controls.Add(this.groupBoxMIDIProperties);
            this.Controls.Add(this.buttonMidiProperties);
            this.Controls.Add(this.groupBoxInstrumentLabel);
            this.Controls.Add(this.groupBoxSectionLabel);
            this.Controls.Add(this.labelSections);
            this.Controls.Add(this.groupBoxMatrix);
            this.Controls.Add(this.buttonBeamAssignments);
            this.Controls.Add(this.groupBoxSong);
            this.Controls.Add(this.groupBoxRegion);
            this.Controls.Add(this.groupBoxInstrument);
            this.Controls.Add(this.groupBoxSection);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "EditSongStudio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalvaro Edit";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarProgramVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempoNominalUpDown)).EndInit();
            this.groupBoxSong.ResumeLayout(false);
            this.groupBoxLock.ResumeLayout(false);
            this.groupBoxLock.PerformLayout();
            this.groupBoxInfo.ResumeLayout(false);
            this.groupBoxInfo.PerformLayout();
            this.groupBoxSongVolume.ResumeLayout(false);
            this.groupBoxSongVolume.PerformLayout();
            this.groupBoxTimeSig.ResumeLayout(false);
            this.groupBoxTempo.ResumeLayout(false);
            this.groupBoxTempo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempoPreferredUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMatrix)).EndInit();
            this.groupBoxSection.ResumeLayout(false);
            this.groupBoxSectionLength.ResumeLayout(false);
            this.groupBoxSectionLength.PerformLayout();
            this.groupBoxSectionName.ResumeLayout(false);
            this.groupBoxSectionName.PerformLayout();
            this.groupBoxSectionVolume.ResumeLayout(false);
            this.groupBoxSectionVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarProgramSectionVolume)).EndInit();
            this.groupBoxRegion.ResumeLayout(false);
            this.groupBoxClipName.ResumeLayout(false);
            this.groupBoxClipName.PerformLayout();
            this.groupBoxClipDescription.ResumeLayout(false);
            this.groupBoxClipDescription.PerformLayout();
            this.groupBoxTransposition.ResumeLayout(false);
            this.groupBoxTransposition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSegmentTranspose)).EndInit();
            this.groupBoxClipVolume.ResumeLayout(false);
            this.groupBoxClipVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSegmentVolume)).EndInit();
            this.groupBoxInstrument.ResumeLayout(false);
            this.groupBoxMutes.ResumeLayout(false);
            this.groupBoxDucks.ResumeLayout(false);
            this.groupBoxPulseDelay.ResumeLayout(false);
            this.groupBoxPulseDelay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPulseDelay)).EndInit();
            this.groupBoxTriggerDebounce.ResumeLayout(false);
            this.groupBoxTriggerDebounce.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTriggerDebounce)).EndInit();
            this.groupBoxInstrumentName.ResumeLayout(false);
            this.groupBoxInstrumentName.PerformLayout();
            this.groupBoxTimeshift.ResumeLayout(false);
            this.groupBoxTimeshift.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeShift)).EndInit();
            this.groupBoxInstrumentDescription.ResumeLayout(false);
            this.groupBoxInstrumentDescription.PerformLayout();
            this.groupBoxTrigger.ResumeLayout(false);
            this.groupBoxPolyphony.ResumeLayout(false);
            this.groupBoxPolyphony.PerformLayout();
            this.groupBoxSync.ResumeLayout(false);
            this.groupBoxStart.ResumeLayout(false);
            this.groupBoxStart.PerformLayout();
            this.groupBoxPulse.ResumeLayout(false);
            this.groupBoxPulse.PerformLayout();
            this.groupBoxInstrumentVolume.ResumeLayout(false);
            this.groupBoxInstrumentVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarInstrumentVolume)).EndInit();
            this.groupBoxEmbeddedTempo.ResumeLayout(false);
            this.groupBoxEmbeddedTempo.PerformLayout();
            this.groupBoxLoopLength.ResumeLayout(false);
            this.groupBoxLoopLength.PerformLayout();
            this.groupBoxLoopRepeats.ResumeLayout(false);
            this.groupBoxLoopRepeats.PerformLayout();
            this.contextMenuRows.ResumeLayout(false);
            this.contextMenuColumns.ResumeLayout(false);
            this.groupBoxMatrix.ResumeLayout(false);
            this.contextMenuCells.ResumeLayout(false);
            this.groupBoxMIDIProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridClipMidi)).EndInit();
            this.groupBoxEmbeddedControllers.ResumeLayout(false);
            this.groupBoxEmbeddedControllers.PerformLayout();
            this.groupBoxAutoOut.ResumeLayout(false);
            this.groupBoxAutoOut.PerformLayout();
            this.groupBoxExternalPort.ResumeLayout(false);
            this.groupBoxStepInterval.ResumeLayout(false);
            this.groupBoxStepInterval.PerformLayout();
            this.contextMenuMidiGrid.ResumeLayout(false);
            this.groupBoxSongExtras.ResumeLayout(false);
            this.groupBoxFreestyle.ResumeLayout(false);
            this.groupBoxFreestyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarFreestyleVolume)).EndInit();
            this.groupBoxComposerNotes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public EditSongStudio()
        {
            // Must run before any field is used, because every control field stays null until
            // InitializeComponent assigns it.
            InitializeComponent();
        }
	}
}
