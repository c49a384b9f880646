/*
 * Implements a dialog for remapping beams: the left group shows each physical slot's default beam
 * name, and the right group shows which beam each slot is mapped to, with a per-slot volume slider
 * and a status lamp. Dragging a button onto a custom slot rewrites m_BeamMap. Every change pushes
 * a ConfigState snapshot onto an undo list, and RefreshLayout then rebuilds names, slider values
 * and lamp states from m_BeamMap, m_BeamVolumes and the active song's program. While the beams are
 * active, a timer polls the program and recolours each lamp by whether its mapped beam is playing.
 * m_ActiveSong and m_BeamMap must be filled in by the caller before the form loads, because Load
 * reads both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Timers;

namespace GalnoFen {
   /// <summary>
   /// The same slot index i addresses all four parallel lists and the arrays m_BeamMap and
   /// m_BeamVolumes. Index i is unit * beams-per-unit + beam.
   /// </summary>
   public class CustomLayout : Form, ISliderTarget, ILaserTarget {
      private List<OldLaserBeam> m_LaserBeams = new List<OldLaserBeam>();
      private List<HBSlider> m_VolumeSliders = new List<HBSlider>();
      private List<GrabButton> m_DefaultGrabButtons = new List<GrabButton>();
      private List<GrabButton> m_CustomGrabButtons = new List<GrabButton>();
      public Song m_ActiveSong;
      /// <summary>
      /// Holds one entry per physical slot. RefreshLayout, the timer and the slider code pass it to
      /// Physical2Logical to find the beam that slot plays. ResetBeamMap restores it, and
      /// SettingsAreChanged treats the identity mapping (m_BeamMap[k] == k) as unchanged.
      /// </summary>
      public int[] m_BeamMap = new int[HBMainWin.MAX_BEAMS];
      /// <summary>
      /// Holds the per-slot volume offset taken from the slot's slider. SettingsAreChanged treats
      /// zero as unchanged; OnMoveSlider adds the offset to the factory volume before sending it to
      /// the program.
      /// </summary>
      public int[] m_BeamVolumes = new int[HBMainWin.MAX_BEAMS];
      public int[] m_SaveBeamMap = new int[HBMainWin.MAX_BEAMS];
      public int[] m_SaveBeamVolumes = new int[HBMainWin.MAX_BEAMS];
      /// <summary>
      /// Copied from the main window in the constructor. The same values are used to split every
      /// logical index into a unit and a beam.
      /// </summary>
      private int m_nBeamUnits, m_nBeamsPerUnit;
      /// <summary>
      /// The last entry is always the state currently shown. Undo is allowed only while more than
      /// one entry exists, so the snapshot pushed in Load is never removed.
      /// </summary>
      private List<ConfigState> m_UndoStack = new List<ConfigState>();
      private List<ConfigState> m_RedoStack = new List<ConfigState>();
      /// <summary>
      /// Toggled by the power button. RefreshLayout lights a lamp only when this is true and the
      /// power button is enabled.
      /// </summary>
      private bool m_bActive = true;
      /// <summary>
      /// This is a System.Timers.Timer, so Elapsed runs on a pool thread; OnTimerEvent marshals
      /// each tick to the UI thread with Invoke.
      /// </summary>
      private System.Timers.Timer m_Timer = new System.Timers.Timer();
      /// <summary>
      /// Set by a mouse-down on any grab button and cleared by ReleaseFloater. MouseMove only drags
      /// the floater while it is true.
      /// </summary>
      private bool m_bMovingFloater = false;
      /// <summary>
      /// Chooses the drop behaviour in ReleaseFloater: copy when the drag started on a default
      /// button, swap when it started on a custom button.
      /// </summary>
      private bool m_bDefaultSource = false;
      private Floater m_Floater = null;
      /// <summary>
      /// Compared with the program's current tempo in SettingsAreChanged and written back by Reset.
      /// This class never assigns it, so the caller must set it before showing the form.
      /// </summary>
      public float m_SaveMasterTempo;
      public int m_SaveSongVolume;

      /// <summary>
      /// The four lists are filled in unit-then-beam order (11..16, 21..26, 31..36) so that list
      /// position equals slot index. Reordering these Add calls would break every index-based
      /// lookup.
      /// </summary>
      public CustomLayout(HBMainWin mainWin) {
         InitializeComponent();
         HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);
         
         m_nBeamUnits = HBMainWin.s_MainWin.BEAM_UNITS;
         m_nBeamsPerUnit = HBMainWin.s_MainWin.BEAMS_PER_UNIT;

         m_DefaultGrabButtons.Add(gbDefault11);
         m_DefaultGrabButtons.Add(gbDefault12);
         m_DefaultGrabButtons.Add(gbDefault13);
         m_DefaultGrabButtons.Add(gbDefault14);
         m_DefaultGrabButtons.Add(gbDefault15);
         m_DefaultGrabButtons.Add(gbDefault16);
         m_DefaultGrabButtons.Add(gbDefault21);
         m_DefaultGrabButtons.Add(gbDefault22);
         m_DefaultGrabButtons.Add(gbDefault23);
         m_DefaultGrabButtons.Add(gbDefault24);
         m_DefaultGrabButtons.Add(gbDefault25);
         m_DefaultGrabButtons.Add(gbDefault26);
         m_DefaultGrabButtons.Add(gbDefault31);
         m_DefaultGrabButtons.Add(gbDefault32);
         m_DefaultGrabButtons.Add(gbDefault33);
         m_DefaultGrabButtons.Add(gbDefault34);
         m_DefaultGrabButtons.Add(gbDefault35);
         m_DefaultGrabButtons.Add(gbDefault36);

         foreach (GrabButton gb in m_DefaultGrabButtons)
         {
             gb.MouseMove += new MouseEventHandler(buttonGrab_MouseMove);
             gb.MouseDown += new MouseEventHandler(gbDefault_MouseDown);
             gb.MouseUp += new MouseEventHandler(gbDefault_MouseUp);
             gb.Font = HBMainWin.HBFontMedium;
         }

         m_CustomGrabButtons.Add(gbCustom11);
         m_CustomGrabButtons.Add(gbCustom12);
         m_CustomGrabButtons.Add(gbCustom13);
         m_CustomGrabButtons.Add(gbCustom14);
         m_CustomGrabButtons.Add(gbCustom15);
         m_CustomGrabButtons.Add(gbCustom16);
         m_CustomGrabButtons.Add(gbCustom21);
         m_CustomGrabButtons.Add(gbCustom22);
         m_CustomGrabButtons.Add(gbCustom23);
         m_CustomGrabButtons.Add(gbCustom24);
         m_CustomGrabButtons.Add(gbCustom25);
         m_CustomGrabButtons.Add(gbCustom26);
         m_CustomGrabButtons.Add(gbCustom31);
         m_CustomGrabButtons.Add(gbCustom32);
         m_CustomGrabButtons.Add(gbCustom33);
         m_CustomGrabButtons.Add(gbCustom34);
         m_CustomGrabButtons.Add(gbCustom35);
         m_CustomGrabButtons.Add(gbCustom36);

         foreach (GrabButton gb in m_CustomGrabButtons)
         {
             gb.MouseMove += new MouseEventHandler(buttonGrab_MouseMove);
             gb.MouseDown += new MouseEventHandler(gbCustom_MouseDown);
             gb.MouseUp += new MouseEventHandler(gbCustom_MouseUp);
             gb.Font = HBMainWin.HBFontMedium;
         }

         m_LaserBeams.Add(oldLaserBeam11);
         m_LaserBeams.Add(oldLaserBeam12);
         m_LaserBeams.Add(oldLaserBeam13);
         m_LaserBeams.Add(oldLaserBeam14);
         m_LaserBeams.Add(oldLaserBeam15);
         m_LaserBeams.Add(oldLaserBeam16);
         m_LaserBeams.Add(oldLaserBeam21);
         m_LaserBeams.Add(oldLaserBeam22);
         m_LaserBeams.Add(oldLaserBeam23);
         m_LaserBeams.Add(oldLaserBeam24);
         m_LaserBeams.Add(oldLaserBeam25);
         m_LaserBeams.Add(oldLaserBeam26);
         m_LaserBeams.Add(oldLaserBeam31);
         m_LaserBeams.Add(oldLaserBeam32);
         m_LaserBeams.Add(oldLaserBeam33);
         m_LaserBeams.Add(oldLaserBeam34);
         m_LaserBeams.Add(oldLaserBeam35);
         m_LaserBeams.Add(oldLaserBeam36);

         // Gives each lamp its unit and beam from its list position. With six beams per unit, k =
         // 13 gives Unit 2, Beam 1.
         int k = 0;
         foreach(OldLaserBeam lb in m_LaserBeams)
         {
            lb.Unit = k / m_nBeamsPerUnit;
            lb.Beam = k % m_nBeamsPerUnit;
            ++k;
         }

         m_VolumeSliders.Add(hbSlider11);
         m_VolumeSliders.Add(hbSlider12);
         m_VolumeSliders.Add(hbSlider13);
         m_VolumeSliders.Add(hbSlider14);
         m_VolumeSliders.Add(hbSlider15);
         m_VolumeSliders.Add(hbSlider16);
         m_VolumeSliders.Add(hbSlider21);
         m_VolumeSliders.Add(hbSlider22);
         m_VolumeSliders.Add(hbSlider23);
         m_VolumeSliders.Add(hbSlider24);
         m_VolumeSliders.Add(hbSlider25);
         m_VolumeSliders.Add(hbSlider26);
         m_VolumeSliders.Add(hbSlider31);
         m_VolumeSliders.Add(hbSlider32);
         m_VolumeSliders.Add(hbSlider33);
         m_VolumeSliders.Add(hbSlider34);
         m_VolumeSliders.Add(hbSlider35);
         m_VolumeSliders.Add(hbSlider36);

         // Per-slot sliders get the range -2000..300 here, replacing the designer's 0..100.
         // RefreshLayout and Load clamp values to this range.
         foreach (HBSlider hbs in m_VolumeSliders)
         {
            hbs.SliderTarget = this;
            hbs.MaxValue = 300F;
            hbs.MinValue = -2000F;
            hbs.Vertical = false;
            hbs.Enabled = true;
            hbs.State = HBMainWin.ButtonStates.BS_READY;
            hbs.PlainBackground = true;
            hbs.DarkBackground = !HBMainWin.s_bIsXP;
         }

         sliderVolume.SliderTarget = this;
         sliderVolume.MaxValue = 300F;
         sliderVolume.MinValue = -2000F;
         sliderVolume.Vertical = false;
         sliderVolume.Enabled = true;
         sliderVolume.State = HBMainWin.ButtonStates.BS_READY;
         sliderVolume.PlainBackground = true;
         sliderVolume.DarkBackground = !HBMainWin.s_bIsXP;
         
         buttonReset.Click += new EventHandler(buttonResetConfig_Click);
         buttonUndo.Click += new EventHandler(buttonUndoConfig_Click);
         buttonRedo.Click += new EventHandler(buttonRedoConfig_Click);
         buttonPower.Click += new EventHandler(buttonPower_Click);

         label1.Font = HBMainWin.HBFontMedium;
         label2.Font = HBMainWin.HBFontMedium;
         
         Load += new EventHandler(CustomLayout_Load);
         Closing += new CancelEventHandler(CustomLayout_Closing);
         // KeyPreview lets the form see Ctrl+Z and Ctrl+Y before the focused control does.
         KeyPreview = true;
         KeyPress += new KeyPressEventHandler(CustomLayout_KeyPress);
      }

      /// <summary>
      /// On screens no larger than 800x600, the form moves left by one side-border width, wd =
      /// (Width - ClientWidth) / 2. This hides the left frame so the 800-pixel client area fits on
      /// screen.
      /// </summary>
      private void CustomLayout_Load(object sender, EventArgs e) {
         if (Screen.PrimaryScreen.Bounds.Width <= 800 &&
             Screen.PrimaryScreen.Bounds.Height <= 600)
         {
            int wd = (Width - ClientRectangle.Width) / 2;
            SetBounds(-wd, 0, 0, 0, BoundsSpecified.Location);
         }

         // Default buttons show the beam that physically sits in the slot. Custom buttons show the
         // beam the slot is mapped to through m_BeamMap.
         for (int nUnit = 0; nUnit < m_nBeamUnits; nUnit++) {
            for (int nBeam = 0; nBeam < m_nBeamsPerUnit; nBeam++) {
               int nButton = nBeam + (nUnit * m_nBeamsPerUnit);
               string sName = m_ActiveSong.Program.GetBeamName(nUnit, nBeam);
               m_DefaultGrabButtons[nButton].Text = sName;
               int nLogical = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, nButton, 0);
               int nCLUnit = 0;
               // Splits the logical index into unit and beam by repeated subtraction. With six
               // beams per unit, 13 gives unit 2 and beam 1. The same loop appears in every method
               // that uses Physical2Logical.
               while (nLogical >= m_nBeamsPerUnit) {
                  nLogical -= m_nBeamsPerUnit;
                  nCLUnit++;
               }
               sName = m_ActiveSong.Program.GetBeamName(nCLUnit, nLogical);
               m_CustomGrabButtons[nButton].Text = sName;
            }
         }

         label1.SetBounds((groupBoxDefaultLayout.Width - label1.Width)/2, 0, 0, 0, BoundsSpecified.Location);
         label2.SetBounds((groupBoxCustomLayout.Width - label2.Width)/2, 0, 0, 0, BoundsSpecified.Location);

         int nSavedVolume = m_ActiveSong.m_nUserSongVolume;

         // Clamps the stored song volume into the slider's range; for example, -2500 is shown as
         // -2000.
         if (nSavedVolume < sliderVolume.MinValue)
            nSavedVolume = (int)sliderVolume.MinValue;
         else if (nSavedVolume > sliderVolume.MaxValue)
            nSavedVolume = (int)sliderVolume.MaxValue;

         sliderVolume.SliderValue = nSavedVolume;
         
         // Pushes the baseline snapshot before the first refresh, so Undo starts disabled and
         // later undos stop at the state the dialog opened with.
         AddUndo();
         RefreshLayout();

         buttonSave.Enabled = false;
         buttonCancel.Enabled = true;

         // The power button is usable only while the main window's FlameOn is set. Otherwise
         // ActivateBeams(false) grays every lamp and the timer stays stopped.
         buttonPower.Enabled = HBMainWin.s_MainWin.FlameOn;

         m_Timer.Elapsed += new ElapsedEventHandler(OnTimerEvent);
         m_Timer.Interval = HBMainWin.TIMER_INTERVAL;

         if (HBMainWin.s_MainWin.FlameOn) {

            ActivateBeams(true);

            Point btn = buttonPower.Location;
            Point cursorpos = new Point(btn.X + buttonPower.Width / 2,
                                        buttonPower.Location.Y + buttonPower.Height / 2);
            // Centres the mouse pointer on the power button, converting its client coordinates to
            // screen coordinates.
            Cursor.Position = this.PointToScreen(cursorpos);
         }
         else
            ActivateBeams(false);
         
      }

      /// <summary>
      /// Stops polling before the form closes, so that later ticks do not Invoke onto a closing
      /// window.
      /// </summary>
      private void CustomLayout_Closing(object sender, CancelEventArgs e) {
         m_Timer.Stop();
      }

      private void CustomLayout_KeyPress(object sender, KeyPressEventArgs e)
      {
         // The comparison uses ==, so it matches Ctrl alone; Ctrl+Shift+Z does nothing. Under
         // Ctrl, KeyChar carries the control code rather than the letter.
         if (ModifierKeys == Keys.Control)
         {
            if (e.KeyChar == 26)
            {
               // control-z
               UndoConfig();
            }
            else if (e.KeyChar == 25) 
            {
               // control-y
               RedoConfig();
            }
         }
      }

      /// <summary>
      /// Returns true as soon as any setting differs from its neutral value: a tempo other than the
      /// saved one, a user volume other than the song's own volume, a slot not mapped to itself, or
      /// a non-zero beam volume offset. Its result decides whether the Reset button is enabled.
      /// </summary>
      public bool SettingsAreChanged()
      {
         if (m_ActiveSong.Program.GetTempo() != m_SaveMasterTempo)
            return true;

         if (m_ActiveSong.m_nUserSongVolume != m_ActiveSong.m_nVolume)
            return true;

         for (int k = 0; k < HBMainWin.s_MainWin.TOTAL_BEAMS; ++k)
         {
            if (m_BeamMap[k] != k)
               return true;
            
            if (m_BeamVolumes[k] != 0)
               return true;
         }

         return false;
      }

      /// <summary>
      /// Toggles the lamps and the polling timer without changing any mapping or volume, so no undo
      /// entry is pushed.
      /// </summary>
      private void buttonPower_Click(object sender, EventArgs e) {
         m_bActive = !m_bActive;
         ActivateBeams(m_bActive);
      }

      /// <summary>
      /// Restores the identity map, zero offsets, the song's own volume and the saved master tempo.
      /// It sends each slot's factory volume to the program, then records the result as a new undo
      /// step.
      /// </summary>
      private void buttonResetConfig_Click(object sender, EventArgs e) {
         HBMainWin.ResetBeamMap(m_BeamMap);
         HBMainWin.ResetVolumes(m_BeamVolumes);
         m_ActiveSong.m_fTempo = 0;
         m_ActiveSong.m_nUserSongVolume = m_ActiveSong.m_nVolume;

         for(int index=0; index<HBMainWin.s_MainWin.TOTAL_BEAMS; index++)
         {
            // Splits the slot index into unit and beam using SIXBEAM_U4 instead of
            // m_nBeamsPerUnit.
            int nBeamUnit = index / HBMainWin.SIXBEAM_U4;
            int nBeam = index % HBMainWin.SIXBEAM_U4;

            // Slots with no factory entry get -1 and keep their current program volume. For
            // example, slot 6 maps to factory entry 7.
            int iMain = CLIndexToMainIndex(index);
            if (iMain >= 0)
               m_ActiveSong.Program.SetBeamVolume(nBeamUnit, nBeam, HBMainWin.s_MainWin.m_BeamFactoryVolumes[iMain]);
         }

         m_ActiveSong.Program.SetVolume(m_ActiveSong.m_nVolume);
         m_ActiveSong.Program.SetMasterTempo(m_SaveMasterTempo);
         AddUndo();
         RefreshLayout();
      }

      private void buttonUndoConfig_Click(object sender, EventArgs e) {
         UndoConfig();
      }

      private void buttonRedoConfig_Click(object sender, EventArgs e) {
         RedoConfig();
      }

      /// <summary>
      /// Converts the physical unit and beam to a slot index, then sends BeamOn or BeamOff with
      /// BLOCK_MOUSE for the beam that slot is mapped to. Entering and leaving must be paired for
      /// each beam.
      /// </summary>
      public void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter) {
         int button = nBeam + (nUnit * m_nBeamsPerUnit);
         int nLogical = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, button, 0);
         int nCLUnit = 0;
         while (nLogical >= m_nBeamsPerUnit) {
            nLogical -= m_nBeamsPerUnit;
            nCLUnit++;
         }

         if (bEnter) {
            m_ActiveSong.Program.BeamOn((int)HBMainWin.BLOCK_MOUSE, nCLUnit, nLogical);
         }
         else {
            m_ActiveSong.Program.BeamOff((int)HBMainWin.BLOCK_MOUSE, nCLUnit, nLogical);
         }
      }

      public delegate void OnTimerDelegate();

      /// <summary>
      /// Runs on a timer thread. Invoke blocks until TimerEventHandler has run on the UI thread,
      /// and the empty catch drops exceptions Invoke throws, for example once the window handle is
      /// gone.
      /// </summary>
      public void OnTimerEvent(object source, ElapsedEventArgs e) {
         OnTimerDelegate del = new OnTimerDelegate(TimerEventHandler);
         try {
            Invoke(del);
         }
         catch {
         }
      }

      /// <summary>
      /// Lamps that are gray are left alone. Any other lamp turns green while its mapped beam plays
      /// and red once it stops, but only if the slot is assigned. State is written only when it
      /// changes, to avoid needless repaints.
      /// </summary>
      public void TimerEventHandler() {
         try {
               for (int i=0; i < m_LaserBeams.Count; i++) {
                  int nLogical = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, i, 0);
                  int nCLUnit = 0;
                  while (nLogical >= m_nBeamsPerUnit) {
                     nLogical -= m_nBeamsPerUnit;
                     nCLUnit++;
                  }
               
                  if (m_LaserBeams[i].State != OldLaserBeam.states.LS_GRAY) {
                     if (m_ActiveSong.Program.BeamPlaying(nCLUnit, nLogical)) {
                        if (m_LaserBeams[i].State != OldLaserBeam.states.LS_GREEN)
                           m_LaserBeams[i].State = OldLaserBeam.states.LS_GREEN;
                     }
                     else {
                        if (m_LaserBeams[i].Assigned) {
                           if (m_LaserBeams[i].State != OldLaserBeam.states.LS_RED)
                              m_LaserBeams[i].State = OldLaserBeam.states.LS_RED;
                        }                        
                     }
                  }
               }
         } catch {
         }
      }

      /// <summary>
      /// Converts the button's location from its parent's client coordinates to screen coordinates
      /// and does a half-open hit test against the screen-space cursor. With a 190-pixel-wide
      /// button at screen X 500, X 689 is inside and X 690 is not.
      /// </summary>
      public bool CursorInButton(Point cursor, Button b) {
         Control owner = b.Parent;
         Point location = owner.PointToScreen(b.Location); 
         if (cursor.X >= location.X && cursor.X < location.X+b.Width &&
             cursor.Y >= location.Y && cursor.Y < location.Y+b.Height)
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// The first call creates the floater over the source button. MouseOffset records where
      /// inside the floater the cursor grabbed it, so later moves keep that point under the cursor.
      /// </summary>
      private void MoveFloater(Point p, Control sender) {
         if (m_Floater == null && sender != null) {
            Point p1 = PointToClient(sender.PointToScreen(new Point(0,0)));
            m_Floater = new Floater();
            m_Floater.Visible = false;
            m_Floater.Parent = this;
            m_Floater.Tag = sender;
            m_Floater.Paint += new PaintEventHandler(PaintFloater);
            GrabButton sourceButton = sender as GrabButton;
            m_Floater.Text = sourceButton.Text;
            Rectangle sourceRect = sourceButton.ClientRectangle;
            m_Floater.SetBounds(p1.X, p1.Y, sourceRect.Width, sourceRect.Height, BoundsSpecified.All);
            m_Floater.BackColor = HBMainWin.FloaterColor;
            m_Floater.MouseOffset = m_Floater.PointToClient(p);
            m_Floater.Show();
            m_Floater.BringToFront();
         }

         if (m_Floater != null) {
            Rectangle r = m_Floater.Bounds;
            // Invalidates the old bounds before moving so the vacated area is redrawn. The Update
            // at the end paints it immediately, not on the next idle pass.
            Invalidate(r);
            Point p1 = PointToClient(p);
            m_Floater.SetBounds(p1.X - m_Floater.MouseOffset.X, p1.Y - m_Floater.MouseOffset.Y, 0, 0, BoundsSpecified.Location);
            
            // Highlights whichever custom button is under the cursor, skipping the source button
            // stored in Tag, so a drop target is visible while dragging.
            foreach(GrabButton b in m_CustomGrabButtons)
            {
               if (b != m_Floater.Tag)
                  b.Highlight(CursorInButton(p, b));
            }

            Update();
         }
      }

      /// <summary>
      /// Draws a one-pixel black frame inside Width-1 by Height-1 so that the right and bottom
      /// edges stay visible. It then fills the inset area and centres the upper-cased text.
      /// </summary>
      private void PaintFloater(object sender, PaintEventArgs e) {
         Floater me = sender as Floater;

         Rectangle rect = me.ClientRectangle;
         Rectangle r = new Rectangle(rect.Left,
                                 me.ClientRectangle.Top,
                                 me.Width-1,
                                 me.Height-1);

         Pen p = new Pen(Color.Black, 1.0F);
         SolidBrush bg = new SolidBrush(HBMainWin.DialogBackgroundColor);
         SolidBrush fore = new SolidBrush(HBMainWin.YellowColor);

         e.Graphics.DrawRectangle(p, r);
         r.Inflate(-1, -1);
         e.Graphics.FillRectangle(fore, r);

         StringFormat format = new StringFormat();
         format.Alignment = StringAlignment.Center;
         format.LineAlignment = StringAlignment.Center;
         e.Graphics.DrawString(me.Text.ToUpper(), HBMainWin.HBFontSmall, bg, r, format);
      }

      /// <summary>
      /// Returns the slot index of a button from either list, or -1. A default button and a custom
      /// button in the same slot return the same index.
      /// </summary>
      private int GetButtonIndex(GrabButton gb) {
         for(int i=0; i<HBMainWin.s_MainWin.TOTAL_BEAMS; i++)
         {
           if (gb == m_DefaultGrabButtons[i])
              return i;
           
           if (gb == m_CustomGrabButtons[i])
              return i;
         }

         return -1;
      }

      /// <summary>
      /// Looks for the first custom button, other than the source, that is under the current mouse
      /// position. If none matches, only the floater is discarded and nothing changes.
      /// </summary>
      public void ReleaseFloater(object sender) {
         if (m_Floater != null) {
            for(int i=0; i<HBMainWin.s_MainWin.TOTAL_BEAMS; i++)
            {
               if (m_CustomGrabButtons[i] == m_Floater.Tag)
                 continue;

               if (!CursorInButton(Control.MousePosition, m_CustomGrabButtons[i]))
                 continue;

               // We've found the destination button.
               int indexFrom = GetButtonIndex(m_Floater.Tag as GrabButton);

               // A default source copies: dropping default slot 3 onto custom slot 8 sets
               // m_BeamMap[8] = 3, and two slots may then share a beam. A custom source swaps the
               // two entries instead, so every mapped beam stays in the map.
               if (m_bDefaultSource)
               {
                  m_BeamMap[i] = indexFrom;
               }
               else
               {
                  int temp = m_BeamMap[i];
                  m_BeamMap[i] = m_BeamMap[indexFrom];
                  m_BeamMap[indexFrom] = temp;
               }
                  
               m_CustomGrabButtons[i].Text = (sender as GrabButton).Text;
               // The drop is recorded as an undo step before the refresh. RefreshLayout then
               // rewrites every custom button's text from the beam map.
               AddUndo();
               RefreshLayout();
               m_CustomGrabButtons[i].Highlight(false);
               break;
            }

            m_Floater.Dispose();
            m_Floater = null;
         }
         m_bMovingFloater = false;
      }

      /// <summary>
      /// The mouse is captured by the button that was pressed, so moves arrive at the source
      /// button. Its client coordinates are converted to screen coordinates before MoveFloater uses
      /// them.
      /// </summary>
      private void buttonGrab_MouseMove(object sender, MouseEventArgs e) {
         if (m_bMovingFloater) {
            GrabButton gb = sender as GrabButton;
            if (gb != null)
               MoveFloater(gb.PointToScreen(e.Location), gb);
         }
      }

      private void gbDefault_MouseDown(object sender, MouseEventArgs e) {
         m_bDefaultSource = true;
         m_bMovingFloater = true;
      }

      /// <summary>
      /// The mouse-up also arrives at the source button, which becomes the sender that
      /// ReleaseFloater uses.
      /// </summary>
      private void gbDefault_MouseUp(object sender, MouseEventArgs e) {
         ReleaseFloater(sender);
      }

      private void gbCustom_MouseDown(object sender, MouseEventArgs e) {
         m_bDefaultSource = false;
         m_bMovingFloater = true;
      }

      private void gbCustom_MouseUp(object sender, MouseEventArgs e) {
         ReleaseFloater(sender);
      }                

      /// <summary>
      /// Snapshots the map, volumes and program, and clears redo because a new change invalidates
      /// the undone branch. It also recomputes the button states the same way RefreshLayout does.
      /// </summary>
      private void AddUndo() {
         ConfigState config = new ConfigState(m_BeamMap, m_BeamVolumes, m_ActiveSong.Program);
         m_UndoStack.Add(config);
         m_RedoStack.Clear();
         buttonUndo.Enabled = (m_UndoStack.Count > 1);
         buttonRedo.Enabled = (m_RedoStack.Count > 0);
         buttonReset.Enabled = SettingsAreChanged();
         buttonSave.Enabled = true;
      }

      /// <summary>
      /// Moves the current snapshot to redo and restores the one below it. With counts undo 3 and
      /// redo 0, this leaves undo 2 and redo 1, and entry 1 is applied.
      /// </summary>
      private void UndoConfig() {
         int iAt = m_UndoStack.Count - 1;
         if (iAt > 0) {
            m_RedoStack.Add(m_UndoStack[iAt]);
            m_UndoStack.RemoveAt(iAt);
            m_UndoStack[iAt-1].RestoreState(m_BeamMap, m_BeamVolumes, m_ActiveSong.Program);
            RefreshLayout();
         }
      }

      /// <summary>
      /// Restores the newest redo snapshot and returns it to the undo list, so it becomes the
      /// current state again.
      /// </summary>
      private void RedoConfig() {
         int iAt = m_RedoStack.Count - 1;
         if (iAt >= 0) {
            m_RedoStack[iAt].RestoreState(m_BeamMap, m_BeamVolumes, m_ActiveSong.Program);
            m_UndoStack.Add(m_RedoStack[iAt]);
            m_RedoStack.RemoveAt(iAt);
            RefreshLayout();
         }
      }

      /// <summary>
      /// Rebuilds the dialog from the arrays and the program: the clamped master volume, each
      /// slot's mapped beam name, its Assigned flag, its slider and its lamp. It then updates the
      /// undo, redo and reset buttons.
      /// </summary>
      private void RefreshLayout() {
         int nNewVolume = m_ActiveSong.m_nUserSongVolume;
         
         if (nNewVolume < sliderVolume.MinValue) 
            nNewVolume = (int)sliderVolume.MinValue;
         else if (nNewVolume > sliderVolume.MaxValue) 
            nNewVolume = (int)sliderVolume.MaxValue;
         
         sliderVolume.SliderValue = nNewVolume;

         for (int i = 0; i < HBMainWin.s_MainWin.TOTAL_BEAMS; i++) {
            int nLogical = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, i, 0);
            int nCLUnit = 0;
            while (nLogical >= m_nBeamsPerUnit) {
               nLogical -= m_nBeamsPerUnit;
               nCLUnit++;
            }
            string sName = m_ActiveSong.Program.GetBeamName(nCLUnit, nLogical);

            // An empty beam name marks the slot as unassigned. Its text is cleared and its slider
            // is disabled and set to MINVOLUME.
            m_LaserBeams[i].Assigned = (sName != string.Empty);

            bool bPowerOn = m_LaserBeams[i].Assigned && buttonPower.Enabled && m_bActive;

            if (!m_LaserBeams[i].Assigned)
            {
               m_CustomGrabButtons[i].Text = string.Empty;
               m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_DISABLED;
               m_VolumeSliders[i].SliderValue = HBMainWin.MINVOLUME;
            }
            else
            {
               m_CustomGrabButtons[i].Text = sName;
               m_VolumeSliders[i].State = bPowerOn ? HBMainWin.ButtonStates.BS_READY : HBMainWin.ButtonStates.BS_DISABLED;
               m_VolumeSliders[i].SliderValue = m_BeamVolumes[i];
            }

            // Custom text whose first four characters are "Swap" overrides the power state: the
            // lamp stays gray and the slider stays disabled.
            if (string.Compare(m_CustomGrabButtons[i].Text, 0, "Swap", 0, 4) == 0)
            {
               m_LaserBeams[i].State = OldLaserBeam.states.LS_GRAY;
               m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_DISABLED;
            }
            else
               m_LaserBeams[i].State = bPowerOn ? OldLaserBeam.states.LS_RED : OldLaserBeam.states.LS_GRAY;
         }

         buttonUndo.Enabled = (m_UndoStack.Count > 1);
         buttonRedo.Enabled = (m_RedoStack.Count > 0);
         buttonReset.Enabled = SettingsAreChanged();
         buttonSave.Enabled = true;
      }

      /**** ISliderTarget ****/
      public void OnSliderChanged(HBSlider obj) {
         // mouse button up has just released it
         AddUndo();
      }

      /// <summary>
      /// Maps a factory-table index to a slot index: 0..5 stay the same, 6 and anything above 18
      /// give -1, and 7..18 drop by one. For example, 7 gives 6 and 18 gives 17.
      /// </summary>
      public static int MainIndexToCLIndex(int index)
      {
         if (index < 0)
            return -1;

         if (index <= 5)
            return index;

         if (index == 6)
            return -1;

         if (index <= 12)
            return index - 1;

         if (index <= 18)
            return index - 1;

         return -1;
      }

      /// <summary>
      /// Inverse of MainIndexToCLIndex: 0..5 stay the same, 6..17 rise by one (for example, 6 gives
      /// 7 and 17 gives 18), and negative values or values above 17 give -1.
      /// </summary>
      public static int CLIndexToMainIndex(int index)
      {
         if (index < 0)
            return -1;

         if (index <= 5)
            return index;

         if (index <= 11)
            return index + 1;

         if (index <= 17)
            return index + 1;

         return -1;
      }

      /// <summary>
      /// The master slider sets the program volume directly. A per-slot slider stores its value as
      /// that slot's offset and sends offset plus factory volume to the program.
      /// </summary>
      public void OnMoveSlider(HBSlider obj, float fValue) {
         if (obj == sliderVolume)
         {
            m_ActiveSong.Program.SetVolume((int)fValue);
            return;
         }
         // If it's not the Master volume slider, then it must be an individual one.
         int nSixBeam = HBMainWin.s_Global.BeamsPerUnit();
         int nSixBeam_U4 = HBMainWin.SIXBEAM_U4;
         for (int i = 0; i < HBMainWin.s_MainWin.TOTAL_BEAMS; i++) {
            if (obj == m_VolumeSliders[i]) {
               int nLogical = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, i, 0);
               int nCLUnit = 0;
               while (nLogical >= m_nBeamsPerUnit) {
                  nLogical -= m_nBeamsPerUnit;
                  nCLUnit++;
               }

               int nOffset = (int)obj.SliderValue;

               // This particular beam may be assigned to another slider as well,
               // and therefore have to be set again.
               m_BeamVolumes[i] = (int)obj.SliderValue;

               int iMain = CLIndexToMainIndex(i);
               if (iMain >= 0)
                  m_ActiveSong.Program.SetBeamVolume(nCLUnit, nLogical, nOffset + HBMainWin.s_MainWin.m_BeamFactoryVolumes[iMain]);

               // Other slots whose mapped beam has the same program ID get the same volume and
               // have their sliders moved to match. This keeps copies of one beam in step after a
               // default-button drop.
               uint uiID1 = m_ActiveSong.Program.GetBeamID(nCLUnit, nLogical);
               for (int j = 0; j < HBMainWin.s_MainWin.TOTAL_BEAMS; j++) {
                  if (i == j)
                     continue;

                  int nLogical2 = HBMainWin.s_MainWin.Physical2Logical(m_BeamMap, j, 0);
                  int nCLUnit2 = 0;
                  while (nLogical2 >= m_nBeamsPerUnit) {
                     nLogical2 -= m_nBeamsPerUnit;
                     nCLUnit2++;
                  }

                  uint uiID2 = m_ActiveSong.Program.GetBeamID(nCLUnit2,  nLogical2);
                  
                  if (uiID1 == uiID2)
                  {
                     if (iMain >= 0)
                        m_ActiveSong.Program.SetBeamVolume(nCLUnit2, nLogical2, nOffset + HBMainWin.s_MainWin.m_BeamFactoryVolumes[iMain]);

                     m_BeamVolumes[j] = nOffset;
                     m_VolumeSliders[j].SliderValue = obj.SliderValue;
                  }
               }
               break;
            }
         }
      }

      /// <summary>
      /// Activating sets each lamp from its text and Assigned flag and starts polling. Deactivating
      /// stops polling first and grays every lamp, but sliders of assigned slots stay usable.
      /// </summary>
      public void ActivateBeams(bool bActive) {
         if (bActive) {
            for (int i = 0; i < HBMainWin.s_MainWin.TOTAL_BEAMS; i++) {
               if (string.Compare(m_CustomGrabButtons[i].Text, 0, "Swap", 0, 4) == 0)
               {
                  m_LaserBeams[i].State = OldLaserBeam.states.LS_GRAY;
                  m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_DISABLED;
               }
               else if (m_LaserBeams[i].Assigned)
               {
                  m_LaserBeams[i].State = OldLaserBeam.states.LS_RED;
                  m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_READY;
               }
               else
               {
                  m_LaserBeams[i].State = OldLaserBeam.states.LS_GRAY;
                  m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_DISABLED;
               }
            }
            m_Timer.Start();
         }
         else {
            m_Timer.Stop();

            for (int i = 0; i < HBMainWin.s_MainWin.TOTAL_BEAMS; i++) {
               m_LaserBeams[i].State = OldLaserBeam.states.LS_GRAY;
               if (m_LaserBeams[i].Assigned) {
                  m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_READY;
               }
               else {
                  m_VolumeSliders[i].State = HBMainWin.ButtonStates.BS_DISABLED;
               }
            }
         }
      }

      /// <summary>
      /// Disposes the designer container when the form is disposed. The floater is disposed
      /// separately in ReleaseFloater.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the designer controls. The constructor later overrides the slider ranges, the fonts
      /// and the event wiring set here.
      /// </summary>
      private void InitializeComponent() {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomLayout));
         this.buttonSave = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.groupBoxVolume = new System.Windows.Forms.GroupBox();
         this.sliderVolume = new HBSlider();
         this.groupBoxDefaultLayout = new System.Windows.Forms.GroupBox();
         this.label1 = new System.Windows.Forms.Label();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.gbDefault36 = new GrabButton();
         this.gbDefault34 = new GrabButton();
         this.gbDefault32 = new GrabButton();
         this.gbDefault35 = new GrabButton();
         this.gbDefault33 = new GrabButton();
         this.gbDefault31 = new GrabButton();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.gbDefault26 = new GrabButton();
         this.gbDefault24 = new GrabButton();
         this.gbDefault22 = new GrabButton();
         this.gbDefault25 = new GrabButton();
         this.gbDefault23 = new GrabButton();
         this.gbDefault21 = new GrabButton();
         this.groupBox3 = new System.Windows.Forms.GroupBox();
         this.gbDefault16 = new GrabButton();
         this.gbDefault14 = new GrabButton();
         this.gbDefault12 = new GrabButton();
         this.gbDefault15 = new GrabButton();
         this.gbDefault13 = new GrabButton();
         this.gbDefault11 = new GrabButton();
         this.groupBoxCustomLayout = new System.Windows.Forms.GroupBox();
         this.groupBox4 = new System.Windows.Forms.GroupBox();
         this.hbSlider16 = new HBSlider();
         this.oldLaserBeam16 = new OldLaserBeam();
         this.hbSlider1 = new HBSlider();
         this.label2 = new System.Windows.Forms.Label();
         this.groupBoxCustom3 = new System.Windows.Forms.GroupBox();
         this.hbSlider36 = new HBSlider();
         this.gbCustom36 = new GrabButton();
         this.oldLaserBeam36 = new OldLaserBeam();
         this.hbSlider34 = new HBSlider();
         this.gbCustom34 = new GrabButton();
         this.oldLaserBeam34 = new OldLaserBeam();
         this.hbSlider32 = new HBSlider();
         this.gbCustom32 = new GrabButton();
         this.oldLaserBeam32 = new OldLaserBeam();
         this.hbSlider35 = new HBSlider();
         this.gbCustom35 = new GrabButton();
         this.oldLaserBeam35 = new OldLaserBeam();
         this.hbSlider33 = new HBSlider();
         this.gbCustom33 = new GrabButton();
         this.oldLaserBeam33 = new OldLaserBeam();
         this.hbSlider31 = new HBSlider();
         this.gbCustom31 = new GrabButton();
         this.oldLaserBeam31 = new OldLaserBeam();
         this.groupBoxCustom2 = new System.Windows.Forms.GroupBox();
         this.hbSlider26 = new HBSlider();
         this.gbCustom26 = new GrabButton();
         this.oldLaserBeam26 = new OldLaserBeam();
         this.hbSlider24 = new HBSlider();
         this.gbCustom24 = new GrabButton();
         this.oldLaserBeam24 = new OldLaserBeam();
         this.hbSlider22 = new HBSlider();
         this.gbCustom22 = new GrabButton();
         this.oldLaserBeam22 = new OldLaserBeam();
         this.hbSlider25 = new HBSlider();
         this.gbCustom25 = new GrabButton();
         this.oldLaserBeam25 = new OldLaserBeam();
         this.hbSlider23 = new HBSlider();
         this.gbCustom23 = new GrabButton();
         this.oldLaserBeam23 = new OldLaserBeam();
         this.hbSlider21 = new HBSlider();
         this.gbCustom21 = new GrabButton();
         this.oldLaserBeam21 = new OldLaserBeam();
         this.groupBoxCustom1 = new System.Windows.Forms.GroupBox();
         this.gbCustom16 = new GrabButton();
         this.hbSlider14 = new HBSlider();
         this.gbCustom14 = new GrabButton();
         this.oldLaserBeam14 = new OldLaserBeam();
         this.hbSlider12 = new HBSlider();
         this.gbCustom12 = new GrabButton();
         this.oldLaserBeam12 = new OldLaserBeam();
         this.hbSlider15 = new HBSlider();
         this.gbCustom15 = new GrabButton();
         this.oldLaserBeam15 = new OldLaserBeam();
         this.hbSlider13 = new HBSlider();
         this.gbCustom13 = new GrabButton();
         this.oldLaserBeam13 = new OldLaserBeam();
         this.hbSlider11 = new HBSlider();
         this.gbCustom11 = new GrabButton();
         this.oldLaserBeam11 = new OldLaserBeam();
         this.buttonUndo = new System.Windows.Forms.Button();
         this.buttonRedo = new System.Windows.Forms.Button();
         this.buttonReset = new System.Windows.Forms.Button();
         this.buttonPower = new System.Windows.Forms.Button();
         this.groupBoxVolume.SuspendLayout();
         this.groupBoxDefaultLayout.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.groupBox3.SuspendLayout();
         this.groupBoxCustomLayout.SuspendLayout();
         this.groupBox4.SuspendLayout();
         this.groupBoxCustom3.SuspendLayout();
         this.groupBoxCustom2.SuspendLayout();
         this.groupBoxCustom1.SuspendLayout();
         this.SuspendLayout();
         // 
         // buttonSave
         // 
         this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonSave.Location = new System.Drawing.Point(710, 460);
         this.buttonSave.Name = "buttonSave";
         this.buttonSave.Size = new System.Drawing.Size(80, 25);
         this.buttonSave.TabIndex = 91;
         this.buttonSave.Text = "Save";
         this.buttonSave.UseVisualStyleBackColor = true;
         // 
         // buttonCancel
         // 
         this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Location = new System.Drawing.Point(631, 460);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(80, 25);
         this.buttonCancel.TabIndex = 90;
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         // 
         // groupBoxVolume
         // 
         this.groupBoxVolume.Controls.Add(this.sliderVolume);
         this.groupBoxVolume.Location = new System.Drawing.Point(10, 370);
         this.groupBoxVolume.Name = "groupBoxVolume";
         this.groupBoxVolume.Size = new System.Drawing.Size(198, 45);
         this.groupBoxVolume.TabIndex = 4;
         this.groupBoxVolume.TabStop = false;
         this.groupBoxVolume.Text = "SONG VOLUME";
         // 
         // sliderVolume
         // 
         this.sliderVolume.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.sliderVolume.DarkBackground = false;
         this.sliderVolume.Location = new System.Drawing.Point(22, 19);
         this.sliderVolume.MaxValue = 100F;
         this.sliderVolume.MinValue = 0F;
         this.sliderVolume.Name = "sliderVolume";
         this.sliderVolume.PlainBackground = false;
         this.sliderVolume.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.sliderVolume.Size = new System.Drawing.Size(150, 17);
         this.sliderVolume.SliderValue = 0F;
         this.sliderVolume.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.sliderVolume.TabIndex = 111;
         this.sliderVolume.Text = "Song Volume";
         this.sliderVolume.Vertical = false;
         // 
         // groupBoxDefaultLayout
         // 
         this.groupBoxDefaultLayout.Controls.Add(this.label1);
         this.groupBoxDefaultLayout.Controls.Add(this.groupBox1);
         this.groupBoxDefaultLayout.Controls.Add(this.groupBox2);
         this.groupBoxDefaultLayout.Controls.Add(this.groupBox3);
         this.groupBoxDefaultLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.groupBoxDefaultLayout.Location = new System.Drawing.Point(10, 10);
         this.groupBoxDefaultLayout.Name = "groupBoxDefaultLayout";
         this.groupBoxDefaultLayout.Size = new System.Drawing.Size(340, 430);
         this.groupBoxDefaultLayout.TabIndex = 92;
         this.groupBoxDefaultLayout.TabStop = false;
         // 
         // label1
         // 
         this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.label1.AutoSize = true;
         this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.label1.Location = new System.Drawing.Point(110, 0);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(120, 16);
         this.label1.TabIndex = 0;
         this.label1.Text = "DEFAULT LAYOUT";
         this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.gbDefault36);
         this.groupBox1.Controls.Add(this.gbDefault34);
         this.groupBox1.Controls.Add(this.gbDefault32);
         this.groupBox1.Controls.Add(this.gbDefault35);
         this.groupBox1.Controls.Add(this.gbDefault33);
         this.groupBox1.Controls.Add(this.gbDefault31);
         this.groupBox1.Location = new System.Drawing.Point(10, 250);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(320, 100);
         this.groupBox1.TabIndex = 3;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "UNIT 3";
         // 
         // gbDefault36
         // 
         this.gbDefault36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault36.Location = new System.Drawing.Point(162, 100);
         this.gbDefault36.Name = "gbDefault36";
         this.gbDefault36.Size = new System.Drawing.Size(150, 21);
         this.gbDefault36.TabIndex = 11;
         this.gbDefault36.Text = "grabButton6";
         this.gbDefault36.UseVisualStyleBackColor = true;
         this.gbDefault36.Visible = false;
         // 
         // gbDefault34
         // 
         this.gbDefault34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault34.Location = new System.Drawing.Point(162, 62);
         this.gbDefault34.Name = "gbDefault34";
         this.gbDefault34.Size = new System.Drawing.Size(150, 21);
         this.gbDefault34.TabIndex = 3;
         this.gbDefault34.Text = "Default4_Unit3";
         this.gbDefault34.UseVisualStyleBackColor = true;
         // 
         // gbDefault32
         // 
         this.gbDefault32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault32.Location = new System.Drawing.Point(162, 24);
         this.gbDefault32.Name = "gbDefault32";
         this.gbDefault32.Size = new System.Drawing.Size(150, 21);
         this.gbDefault32.TabIndex = 1;
         this.gbDefault32.Text = "Default2_Unit3";
         this.gbDefault32.UseVisualStyleBackColor = true;
         // 
         // gbDefault35
         // 
         this.gbDefault35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault35.Location = new System.Drawing.Point(8, 100);
         this.gbDefault35.Name = "gbDefault35";
         this.gbDefault35.Size = new System.Drawing.Size(150, 21);
         this.gbDefault35.TabIndex = 8;
         this.gbDefault35.Text = "grabButton3";
         this.gbDefault35.UseVisualStyleBackColor = true;
         this.gbDefault35.Visible = false;
         // 
         // gbDefault33
         // 
         this.gbDefault33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault33.Location = new System.Drawing.Point(8, 62);
         this.gbDefault33.Name = "gbDefault33";
         this.gbDefault33.Size = new System.Drawing.Size(150, 21);
         this.gbDefault33.TabIndex = 2;
         this.gbDefault33.Text = "Default3_Unit3";
         this.gbDefault33.UseVisualStyleBackColor = true;
         // 
         // gbDefault31
         // 
         this.gbDefault31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault31.Location = new System.Drawing.Point(8, 24);
         this.gbDefault31.Name = "gbDefault31";
         this.gbDefault31.Size = new System.Drawing.Size(150, 21);
         this.gbDefault31.TabIndex = 0;
         this.gbDefault31.Text = "Default1_Unit3";
         this.gbDefault31.UseVisualStyleBackColor = true;
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.gbDefault26);
         this.groupBox2.Controls.Add(this.gbDefault24);
         this.groupBox2.Controls.Add(this.gbDefault22);
         this.groupBox2.Controls.Add(this.gbDefault25);
         this.groupBox2.Controls.Add(this.gbDefault23);
         this.groupBox2.Controls.Add(this.gbDefault21);
         this.groupBox2.Location = new System.Drawing.Point(10, 135);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new System.Drawing.Size(320, 100);
         this.groupBox2.TabIndex = 2;
         this.groupBox2.TabStop = false;
         this.groupBox2.Text = "UNIT 2";
         // 
         // gbDefault26
         // 
         this.gbDefault26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault26.Location = new System.Drawing.Point(162, 100);
         this.gbDefault26.Name = "gbDefault26";
         this.gbDefault26.Size = new System.Drawing.Size(150, 21);
         this.gbDefault26.TabIndex = 11;
         this.gbDefault26.Text = "grabButton6";
         this.gbDefault26.UseVisualStyleBackColor = true;
         this.gbDefault26.Visible = false;
         // 
         // gbDefault24
         // 
         this.gbDefault24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault24.Location = new System.Drawing.Point(162, 62);
         this.gbDefault24.Name = "gbDefault24";
         this.gbDefault24.Size = new System.Drawing.Size(150, 21);
         this.gbDefault24.TabIndex = 3;
         this.gbDefault24.Text = "Default4_Unit2";
         this.gbDefault24.UseVisualStyleBackColor = true;
         // 
         // gbDefault22
         // 
         this.gbDefault22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault22.Location = new System.Drawing.Point(162, 24);
         this.gbDefault22.Name = "gbDefault22";
         this.gbDefault22.Size = new System.Drawing.Size(150, 21);
         this.gbDefault22.TabIndex = 1;
         this.gbDefault22.Text = "Default2_Unit2";
         this.gbDefault22.UseVisualStyleBackColor = true;
         // 
         // gbDefault25
         // 
         this.gbDefault25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault25.Location = new System.Drawing.Point(8, 100);
         this.gbDefault25.Name = "gbDefault25";
         this.gbDefault25.Size = new System.Drawing.Size(150, 21);
         this.gbDefault25.TabIndex = 8;
         this.gbDefault25.Text = "grabButton3";
         this.gbDefault25.UseVisualStyleBackColor = true;
         this.gbDefault25.Visible = false;
         // 
         // gbDefault23
         // 
         this.gbDefault23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault23.Location = new System.Drawing.Point(8, 62);
         this.gbDefault23.Name = "gbDefault23";
         this.gbDefault23.Size = new System.Drawing.Size(150, 21);
         this.gbDefault23.TabIndex = 2;
         this.gbDefault23.Text = "Default3_Unit2";
         this.gbDefault23.UseVisualStyleBackColor = true;
         // 
         // gbDefault21
         // 
         this.gbDefault21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault21.Location = new System.Drawing.Point(8, 24);
         this.gbDefault21.Name = "gbDefault21";
         this.gbDefault21.Size = new System.Drawing.Size(150, 21);
         this.gbDefault21.TabIndex = 0;
         this.gbDefault21.Text = "Default1_Unit2";
         this.gbDefault21.UseVisualStyleBackColor = true;
         // 
         // groupBox3
         // 
         this.groupBox3.Controls.Add(this.gbDefault16);
         this.groupBox3.Controls.Add(this.gbDefault14);
         this.groupBox3.Controls.Add(this.gbDefault12);
         this.groupBox3.Controls.Add(this.gbDefault15);
         this.groupBox3.Controls.Add(this.gbDefault13);
         this.groupBox3.Controls.Add(this.gbDefault11);
         this.groupBox3.Location = new System.Drawing.Point(10, 20);
         this.groupBox3.Name = "groupBox3";
         this.groupBox3.Size = new System.Drawing.Size(320, 100);
         this.groupBox3.TabIndex = 1;
         this.groupBox3.TabStop = false;
         this.groupBox3.Text = "UNIT 1";
         // 
         // gbDefault16
         // 
         this.gbDefault16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault16.Location = new System.Drawing.Point(162, 100);
         this.gbDefault16.Name = "gbDefault16";
         this.gbDefault16.Size = new System.Drawing.Size(150, 21);
         this.gbDefault16.TabIndex = 5;
         this.gbDefault16.Text = "grabButton6";
         this.gbDefault16.UseVisualStyleBackColor = true;
         this.gbDefault16.Visible = false;
         // 
         // gbDefault14
         // 
         this.gbDefault14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault14.Location = new System.Drawing.Point(162, 62);
         this.gbDefault14.Name = "gbDefault14";
         this.gbDefault14.Size = new System.Drawing.Size(150, 21);
         this.gbDefault14.TabIndex = 3;
         this.gbDefault14.Text = "Default4_Unit1";
         this.gbDefault14.UseVisualStyleBackColor = true;
         // 
         // gbDefault12
         // 
         this.gbDefault12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault12.Location = new System.Drawing.Point(162, 24);
         this.gbDefault12.Name = "gbDefault12";
         this.gbDefault12.Size = new System.Drawing.Size(150, 21);
         this.gbDefault12.TabIndex = 1;
         this.gbDefault12.Text = "Default2_Unit1";
         this.gbDefault12.UseVisualStyleBackColor = true;
         // 
         // gbDefault15
         // 
         this.gbDefault15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault15.Location = new System.Drawing.Point(8, 100);
         this.gbDefault15.Name = "gbDefault15";
         this.gbDefault15.Size = new System.Drawing.Size(150, 21);
         this.gbDefault15.TabIndex = 2;
         this.gbDefault15.Text = "grabButton3";
         this.gbDefault15.UseVisualStyleBackColor = true;
         this.gbDefault15.Visible = false;
         // 
         // gbDefault13
         // 
         this.gbDefault13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault13.Location = new System.Drawing.Point(8, 62);
         this.gbDefault13.Name = "gbDefault13";
         this.gbDefault13.Size = new System.Drawing.Size(150, 21);
         this.gbDefault13.TabIndex = 2;
         this.gbDefault13.Text = "Default3_Unit1";
         this.gbDefault13.UseVisualStyleBackColor = true;
         // 
         // gbDefault11
         // 
         this.gbDefault11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbDefault11.Location = new System.Drawing.Point(8, 24);
         this.gbDefault11.Name = "gbDefault11";
         this.gbDefault11.Size = new System.Drawing.Size(150, 21);
         this.gbDefault11.TabIndex = 0;
         this.gbDefault11.Text = "Default1_Unit1";
         this.gbDefault11.UseVisualStyleBackColor = true;
         // 
         // groupBoxCustomLayout
         // 
         this.groupBoxCustomLayout.Controls.Add(this.groupBox4);
         this.groupBoxCustomLayout.Controls.Add(this.label2);
         this.groupBoxCustomLayout.Controls.Add(this.groupBoxCustom3);
         this.groupBoxCustomLayout.Controls.Add(this.groupBoxCustom2);
         this.groupBoxCustomLayout.Controls.Add(this.groupBoxCustom1);
         this.groupBoxCustomLayout.Controls.Add(this.groupBoxVolume);
         this.groupBoxCustomLayout.Location = new System.Drawing.Point(370, 10);
         this.groupBoxCustomLayout.Name = "groupBoxCustomLayout";
         this.groupBoxCustomLayout.Size = new System.Drawing.Size(420, 430);
         this.groupBoxCustomLayout.TabIndex = 93;
         this.groupBoxCustomLayout.TabStop = false;
         // 
         // groupBox4
         // 
         this.groupBox4.Controls.Add(this.hbSlider16);
         this.groupBox4.Controls.Add(this.oldLaserBeam16);
         this.groupBox4.Controls.Add(this.hbSlider1);
         this.groupBox4.Location = new System.Drawing.Point(212, 370);
         this.groupBox4.Name = "groupBox4";
         this.groupBox4.Size = new System.Drawing.Size(198, 45);
         this.groupBox4.TabIndex = 98;
         this.groupBox4.TabStop = false;
         this.groupBox4.Text = "RHYTHM VOLUME";
         // 
         // hbSlider16
         // 
         this.hbSlider16.DarkBackground = false;
         this.hbSlider16.Location = new System.Drawing.Point(22, 19);
         this.hbSlider16.MaxValue = 100F;
         this.hbSlider16.MinValue = 0F;
         this.hbSlider16.Name = "hbSlider16";
         this.hbSlider16.PlainBackground = false;
         this.hbSlider16.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider16.Size = new System.Drawing.Size(100, 17);
         this.hbSlider16.SliderValue = 0F;
         this.hbSlider16.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider16.TabIndex = 0;
         this.hbSlider16.Text = "Rhythm Volume";
         this.hbSlider16.Vertical = false;
         // 
         // oldLaserBeam16
         // 
         this.oldLaserBeam16.Assigned = false;
         this.oldLaserBeam16.Beam = 0;
         this.oldLaserBeam16.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam16.BlackImage")));
         this.oldLaserBeam16.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam16.GrayImage")));
         this.oldLaserBeam16.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam16.GreenImage")));
         this.oldLaserBeam16.Location = new System.Drawing.Point(128, 19);
         this.oldLaserBeam16.Name = "oldLaserBeam16";
         this.oldLaserBeam16.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam16.RedImage")));
         this.oldLaserBeam16.Size = new System.Drawing.Size(62, 17);
         this.oldLaserBeam16.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam16.TabIndex = 1;
         this.oldLaserBeam16.Text = "Rhythm Beam";
         this.oldLaserBeam16.Unit = 0;
         this.oldLaserBeam16.UseVisualStyleBackColor = true;
         // 
         // hbSlider1
         // 
         this.hbSlider1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.hbSlider1.DarkBackground = false;
         this.hbSlider1.Location = new System.Drawing.Point(22, 19);
         this.hbSlider1.MaxValue = 100F;
         this.hbSlider1.MinValue = 0F;
         this.hbSlider1.Name = "hbSlider1";
         this.hbSlider1.PlainBackground = false;
         this.hbSlider1.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider1.Size = new System.Drawing.Size(130, 17);
         this.hbSlider1.SliderValue = 0F;
         this.hbSlider1.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider1.TabIndex = 111;
         this.hbSlider1.Text = "hbSlider1";
         this.hbSlider1.Vertical = false;
         // 
         // label2
         // 
         this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.label2.AutoSize = true;
         this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.label2.Location = new System.Drawing.Point(151, 0);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(119, 16);
         this.label2.TabIndex = 0;
         this.label2.Text = "CUSTOM LAYOUT";
         this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // groupBoxCustom3
         // 
         this.groupBoxCustom3.Controls.Add(this.hbSlider36);
         this.groupBoxCustom3.Controls.Add(this.gbCustom36);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam36);
         this.groupBoxCustom3.Controls.Add(this.hbSlider34);
         this.groupBoxCustom3.Controls.Add(this.gbCustom34);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam34);
         this.groupBoxCustom3.Controls.Add(this.hbSlider32);
         this.groupBoxCustom3.Controls.Add(this.gbCustom32);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam32);
         this.groupBoxCustom3.Controls.Add(this.hbSlider35);
         this.groupBoxCustom3.Controls.Add(this.gbCustom35);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam35);
         this.groupBoxCustom3.Controls.Add(this.hbSlider33);
         this.groupBoxCustom3.Controls.Add(this.gbCustom33);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam33);
         this.groupBoxCustom3.Controls.Add(this.hbSlider31);
         this.groupBoxCustom3.Controls.Add(this.gbCustom31);
         this.groupBoxCustom3.Controls.Add(this.oldLaserBeam31);
         this.groupBoxCustom3.Location = new System.Drawing.Point(10, 250);
         this.groupBoxCustom3.Name = "groupBoxCustom3";
         this.groupBoxCustom3.Size = new System.Drawing.Size(400, 100);
         this.groupBoxCustom3.TabIndex = 3;
         this.groupBoxCustom3.TabStop = false;
         this.groupBoxCustom3.Text = "UNIT 3";
         // 
         // hbSlider36
         // 
         this.hbSlider36.DarkBackground = false;
         this.hbSlider36.Location = new System.Drawing.Point(296, 116);
         this.hbSlider36.MaxValue = 100F;
         this.hbSlider36.MinValue = 0F;
         this.hbSlider36.Name = "hbSlider36";
         this.hbSlider36.PlainBackground = false;
         this.hbSlider36.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider36.Size = new System.Drawing.Size(96, 13);
         this.hbSlider36.SliderValue = 0F;
         this.hbSlider36.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider36.TabIndex = 40;
         this.hbSlider36.Text = "hbSlider6";
         this.hbSlider36.Vertical = false;
         this.hbSlider36.Visible = false;
         // 
         // gbCustom36
         // 
         this.gbCustom36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom36.Location = new System.Drawing.Point(202, 95);
         this.gbCustom36.Name = "gbCustom36";
         this.gbCustom36.Size = new System.Drawing.Size(190, 21);
         this.gbCustom36.TabIndex = 39;
         this.gbCustom36.Text = "grabButton12";
         this.gbCustom36.UseVisualStyleBackColor = true;
         this.gbCustom36.Visible = false;
         // 
         // oldLaserBeam36
         // 
         this.oldLaserBeam36.Assigned = false;
         this.oldLaserBeam36.Beam = 0;
         this.oldLaserBeam36.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam36.BlackImage")));
         this.oldLaserBeam36.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam36.GrayImage")));
         this.oldLaserBeam36.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam36.GreenImage")));
         this.oldLaserBeam36.Location = new System.Drawing.Point(202, 116);
         this.oldLaserBeam36.Name = "oldLaserBeam36";
         this.oldLaserBeam36.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam36.RedImage")));
         this.oldLaserBeam36.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam36.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam36.TabIndex = 0;
         this.oldLaserBeam36.Text = "oldLaserBeam6";
         this.oldLaserBeam36.Unit = 0;
         this.oldLaserBeam36.UseVisualStyleBackColor = true;
         this.oldLaserBeam36.Visible = false;
         // 
         // hbSlider34
         // 
         this.hbSlider34.DarkBackground = false;
         this.hbSlider34.Location = new System.Drawing.Point(296, 78);
         this.hbSlider34.MaxValue = 100F;
         this.hbSlider34.MinValue = 0F;
         this.hbSlider34.Name = "hbSlider34";
         this.hbSlider34.PlainBackground = false;
         this.hbSlider34.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider34.Size = new System.Drawing.Size(96, 13);
         this.hbSlider34.SliderValue = 0F;
         this.hbSlider34.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider34.TabIndex = 12;
         this.hbSlider34.Text = "Volume4_Unit3";
         this.hbSlider34.Vertical = false;
         // 
         // gbCustom34
         // 
         this.gbCustom34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom34.Location = new System.Drawing.Point(202, 57);
         this.gbCustom34.Name = "gbCustom34";
         this.gbCustom34.Size = new System.Drawing.Size(190, 21);
         this.gbCustom34.TabIndex = 10;
         this.gbCustom34.Text = "Custom4_Unit3";
         this.gbCustom34.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam34
         // 
         this.oldLaserBeam34.Assigned = false;
         this.oldLaserBeam34.Beam = 0;
         this.oldLaserBeam34.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam34.BlackImage")));
         this.oldLaserBeam34.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam34.GrayImage")));
         this.oldLaserBeam34.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam34.GreenImage")));
         this.oldLaserBeam34.Location = new System.Drawing.Point(202, 78);
         this.oldLaserBeam34.Name = "oldLaserBeam34";
         this.oldLaserBeam34.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam34.RedImage")));
         this.oldLaserBeam34.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam34.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam34.TabIndex = 11;
         this.oldLaserBeam34.Text = "Beam4_Unit3";
         this.oldLaserBeam34.Unit = 0;
         this.oldLaserBeam34.UseVisualStyleBackColor = true;
         // 
         // hbSlider32
         // 
         this.hbSlider32.DarkBackground = false;
         this.hbSlider32.Location = new System.Drawing.Point(296, 40);
         this.hbSlider32.MaxValue = 100F;
         this.hbSlider32.MinValue = 0F;
         this.hbSlider32.Name = "hbSlider32";
         this.hbSlider32.PlainBackground = false;
         this.hbSlider32.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider32.Size = new System.Drawing.Size(96, 13);
         this.hbSlider32.SliderValue = 0F;
         this.hbSlider32.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider32.TabIndex = 6;
         this.hbSlider32.Text = "Volume2_Unit3";
         this.hbSlider32.Vertical = false;
         // 
         // gbCustom32
         // 
         this.gbCustom32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom32.Location = new System.Drawing.Point(202, 19);
         this.gbCustom32.Name = "gbCustom32";
         this.gbCustom32.Size = new System.Drawing.Size(190, 21);
         this.gbCustom32.TabIndex = 4;
         this.gbCustom32.Text = "Custom2_Unit3";
         this.gbCustom32.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam32
         // 
         this.oldLaserBeam32.Assigned = false;
         this.oldLaserBeam32.Beam = 0;
         this.oldLaserBeam32.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam32.BlackImage")));
         this.oldLaserBeam32.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam32.GrayImage")));
         this.oldLaserBeam32.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam32.GreenImage")));
         this.oldLaserBeam32.Location = new System.Drawing.Point(202, 40);
         this.oldLaserBeam32.Name = "oldLaserBeam32";
         this.oldLaserBeam32.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam32.RedImage")));
         this.oldLaserBeam32.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam32.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam32.TabIndex = 5;
         this.oldLaserBeam32.Text = "Beam2_Unit3";
         this.oldLaserBeam32.Unit = 0;
         this.oldLaserBeam32.UseVisualStyleBackColor = true;
         // 
         // hbSlider35
         // 
         this.hbSlider35.DarkBackground = false;
         this.hbSlider35.Location = new System.Drawing.Point(102, 116);
         this.hbSlider35.MaxValue = 100F;
         this.hbSlider35.MinValue = 0F;
         this.hbSlider35.Name = "hbSlider35";
         this.hbSlider35.PlainBackground = false;
         this.hbSlider35.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider35.Size = new System.Drawing.Size(96, 13);
         this.hbSlider35.SliderValue = 0F;
         this.hbSlider35.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider35.TabIndex = 31;
         this.hbSlider35.Text = "hbSlider3";
         this.hbSlider35.Vertical = false;
         this.hbSlider35.Visible = false;
         // 
         // gbCustom35
         // 
         this.gbCustom35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom35.Location = new System.Drawing.Point(8, 95);
         this.gbCustom35.Name = "gbCustom35";
         this.gbCustom35.Size = new System.Drawing.Size(190, 21);
         this.gbCustom35.TabIndex = 30;
         this.gbCustom35.Text = "grabButton9";
         this.gbCustom35.UseVisualStyleBackColor = true;
         this.gbCustom35.Visible = false;
         // 
         // oldLaserBeam35
         // 
         this.oldLaserBeam35.Assigned = false;
         this.oldLaserBeam35.Beam = 0;
         this.oldLaserBeam35.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam35.BlackImage")));
         this.oldLaserBeam35.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam35.GrayImage")));
         this.oldLaserBeam35.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam35.GreenImage")));
         this.oldLaserBeam35.Location = new System.Drawing.Point(8, 116);
         this.oldLaserBeam35.Name = "oldLaserBeam35";
         this.oldLaserBeam35.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam35.RedImage")));
         this.oldLaserBeam35.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam35.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam35.TabIndex = 29;
         this.oldLaserBeam35.Text = "oldLaserBeam3";
         this.oldLaserBeam35.Unit = 0;
         this.oldLaserBeam35.UseVisualStyleBackColor = true;
         this.oldLaserBeam35.Visible = false;
         // 
         // hbSlider33
         // 
         this.hbSlider33.DarkBackground = false;
         this.hbSlider33.Location = new System.Drawing.Point(102, 78);
         this.hbSlider33.MaxValue = 100F;
         this.hbSlider33.MinValue = 0F;
         this.hbSlider33.Name = "hbSlider33";
         this.hbSlider33.PlainBackground = false;
         this.hbSlider33.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider33.Size = new System.Drawing.Size(96, 13);
         this.hbSlider33.SliderValue = 0F;
         this.hbSlider33.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider33.TabIndex = 9;
         this.hbSlider33.Text = "Volume3_Unit3";
         this.hbSlider33.Vertical = false;
         // 
         // gbCustom33
         // 
         this.gbCustom33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom33.Location = new System.Drawing.Point(8, 57);
         this.gbCustom33.Name = "gbCustom33";
         this.gbCustom33.Size = new System.Drawing.Size(190, 21);
         this.gbCustom33.TabIndex = 7;
         this.gbCustom33.Text = "Custom3_Unit3";
         this.gbCustom33.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam33
         // 
         this.oldLaserBeam33.Assigned = false;
         this.oldLaserBeam33.Beam = 0;
         this.oldLaserBeam33.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam33.BlackImage")));
         this.oldLaserBeam33.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam33.GrayImage")));
         this.oldLaserBeam33.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam33.GreenImage")));
         this.oldLaserBeam33.Location = new System.Drawing.Point(8, 78);
         this.oldLaserBeam33.Name = "oldLaserBeam33";
         this.oldLaserBeam33.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam33.RedImage")));
         this.oldLaserBeam33.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam33.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam33.TabIndex = 8;
         this.oldLaserBeam33.Text = "Beam3_Unit3";
         this.oldLaserBeam33.Unit = 0;
         this.oldLaserBeam33.UseVisualStyleBackColor = true;
         // 
         // hbSlider31
         // 
         this.hbSlider31.DarkBackground = false;
         this.hbSlider31.Location = new System.Drawing.Point(102, 40);
         this.hbSlider31.MaxValue = 100F;
         this.hbSlider31.MinValue = 0F;
         this.hbSlider31.Name = "hbSlider31";
         this.hbSlider31.PlainBackground = false;
         this.hbSlider31.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider31.Size = new System.Drawing.Size(96, 13);
         this.hbSlider31.SliderValue = 0F;
         this.hbSlider31.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider31.TabIndex = 3;
         this.hbSlider31.Text = "Volume1_Unit3";
         this.hbSlider31.Vertical = false;
         // 
         // gbCustom31
         // 
         this.gbCustom31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom31.Location = new System.Drawing.Point(8, 19);
         this.gbCustom31.Name = "gbCustom31";
         this.gbCustom31.Size = new System.Drawing.Size(190, 21);
         this.gbCustom31.TabIndex = 1;
         this.gbCustom31.Text = "Custom1_Unit3";
         this.gbCustom31.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam31
         // 
         this.oldLaserBeam31.Assigned = false;
         this.oldLaserBeam31.Beam = 0;
         this.oldLaserBeam31.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam31.BlackImage")));
         this.oldLaserBeam31.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam31.GrayImage")));
         this.oldLaserBeam31.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam31.GreenImage")));
         this.oldLaserBeam31.Location = new System.Drawing.Point(8, 40);
         this.oldLaserBeam31.Name = "oldLaserBeam31";
         this.oldLaserBeam31.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam31.RedImage")));
         this.oldLaserBeam31.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam31.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam31.TabIndex = 2;
         this.oldLaserBeam31.Text = "Beam1_Unit3";
         this.oldLaserBeam31.Unit = 0;
         this.oldLaserBeam31.UseVisualStyleBackColor = true;
         // 
         // groupBoxCustom2
         // 
         this.groupBoxCustom2.Controls.Add(this.hbSlider26);
         this.groupBoxCustom2.Controls.Add(this.gbCustom26);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam26);
         this.groupBoxCustom2.Controls.Add(this.hbSlider24);
         this.groupBoxCustom2.Controls.Add(this.gbCustom24);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam24);
         this.groupBoxCustom2.Controls.Add(this.hbSlider22);
         this.groupBoxCustom2.Controls.Add(this.gbCustom22);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam22);
         this.groupBoxCustom2.Controls.Add(this.hbSlider25);
         this.groupBoxCustom2.Controls.Add(this.gbCustom25);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam25);
         this.groupBoxCustom2.Controls.Add(this.hbSlider23);
         this.groupBoxCustom2.Controls.Add(this.gbCustom23);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam23);
         this.groupBoxCustom2.Controls.Add(this.hbSlider21);
         this.groupBoxCustom2.Controls.Add(this.gbCustom21);
         this.groupBoxCustom2.Controls.Add(this.oldLaserBeam21);
         this.groupBoxCustom2.Location = new System.Drawing.Point(10, 135);
         this.groupBoxCustom2.Name = "groupBoxCustom2";
         this.groupBoxCustom2.Size = new System.Drawing.Size(400, 100);
         this.groupBoxCustom2.TabIndex = 2;
         this.groupBoxCustom2.TabStop = false;
         this.groupBoxCustom2.Text = "UNIT 2";
         // 
         // hbSlider26
         // 
         this.hbSlider26.DarkBackground = false;
         this.hbSlider26.Location = new System.Drawing.Point(296, 116);
         this.hbSlider26.MaxValue = 100F;
         this.hbSlider26.MinValue = 0F;
         this.hbSlider26.Name = "hbSlider26";
         this.hbSlider26.PlainBackground = false;
         this.hbSlider26.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider26.Size = new System.Drawing.Size(96, 13);
         this.hbSlider26.SliderValue = 0F;
         this.hbSlider26.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider26.TabIndex = 40;
         this.hbSlider26.Text = "hbSlider6";
         this.hbSlider26.Vertical = false;
         this.hbSlider26.Visible = false;
         // 
         // gbCustom26
         // 
         this.gbCustom26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom26.Location = new System.Drawing.Point(202, 95);
         this.gbCustom26.Name = "gbCustom26";
         this.gbCustom26.Size = new System.Drawing.Size(190, 21);
         this.gbCustom26.TabIndex = 39;
         this.gbCustom26.Text = "grabButton12";
         this.gbCustom26.UseVisualStyleBackColor = true;
         this.gbCustom26.Visible = false;
         // 
         // oldLaserBeam26
         // 
         this.oldLaserBeam26.Assigned = false;
         this.oldLaserBeam26.Beam = 0;
         this.oldLaserBeam26.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam26.BlackImage")));
         this.oldLaserBeam26.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam26.GrayImage")));
         this.oldLaserBeam26.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam26.GreenImage")));
         this.oldLaserBeam26.Location = new System.Drawing.Point(202, 116);
         this.oldLaserBeam26.Name = "oldLaserBeam26";
         this.oldLaserBeam26.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam26.RedImage")));
         this.oldLaserBeam26.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam26.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam26.TabIndex = 38;
         this.oldLaserBeam26.Text = "oldLaserBeam6";
         this.oldLaserBeam26.Unit = 0;
         this.oldLaserBeam26.UseVisualStyleBackColor = true;
         this.oldLaserBeam26.Visible = false;
         // 
         // hbSlider24
         // 
         this.hbSlider24.DarkBackground = false;
         this.hbSlider24.Location = new System.Drawing.Point(296, 78);
         this.hbSlider24.MaxValue = 100F;
         this.hbSlider24.MinValue = 0F;
         this.hbSlider24.Name = "hbSlider24";
         this.hbSlider24.PlainBackground = false;
         this.hbSlider24.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider24.Size = new System.Drawing.Size(96, 13);
         this.hbSlider24.SliderValue = 0F;
         this.hbSlider24.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider24.TabIndex = 11;
         this.hbSlider24.Text = "Volume4_Unit2";
         this.hbSlider24.Vertical = false;
         // 
         // gbCustom24
         // 
         this.gbCustom24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom24.Location = new System.Drawing.Point(202, 57);
         this.gbCustom24.Name = "gbCustom24";
         this.gbCustom24.Size = new System.Drawing.Size(190, 21);
         this.gbCustom24.TabIndex = 9;
         this.gbCustom24.Text = "Custom4_Unit2";
         this.gbCustom24.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam24
         // 
         this.oldLaserBeam24.Assigned = false;
         this.oldLaserBeam24.Beam = 0;
         this.oldLaserBeam24.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam24.BlackImage")));
         this.oldLaserBeam24.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam24.GrayImage")));
         this.oldLaserBeam24.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam24.GreenImage")));
         this.oldLaserBeam24.Location = new System.Drawing.Point(202, 78);
         this.oldLaserBeam24.Name = "oldLaserBeam24";
         this.oldLaserBeam24.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam24.RedImage")));
         this.oldLaserBeam24.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam24.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam24.TabIndex = 10;
         this.oldLaserBeam24.Text = "Beam4_Unit2";
         this.oldLaserBeam24.Unit = 0;
         this.oldLaserBeam24.UseVisualStyleBackColor = true;
         // 
         // hbSlider22
         // 
         this.hbSlider22.DarkBackground = false;
         this.hbSlider22.Location = new System.Drawing.Point(296, 40);
         this.hbSlider22.MaxValue = 100F;
         this.hbSlider22.MinValue = 0F;
         this.hbSlider22.Name = "hbSlider22";
         this.hbSlider22.PlainBackground = false;
         this.hbSlider22.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider22.Size = new System.Drawing.Size(96, 13);
         this.hbSlider22.SliderValue = 0F;
         this.hbSlider22.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider22.TabIndex = 5;
         this.hbSlider22.Text = "Volume2_Unit2";
         this.hbSlider22.Vertical = false;
         // 
         // gbCustom22
         // 
         this.gbCustom22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom22.Location = new System.Drawing.Point(202, 19);
         this.gbCustom22.Name = "gbCustom22";
         this.gbCustom22.Size = new System.Drawing.Size(190, 21);
         this.gbCustom22.TabIndex = 3;
         this.gbCustom22.Text = "Custom2_Unit2";
         this.gbCustom22.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam22
         // 
         this.oldLaserBeam22.Assigned = false;
         this.oldLaserBeam22.Beam = 0;
         this.oldLaserBeam22.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam22.BlackImage")));
         this.oldLaserBeam22.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam22.GrayImage")));
         this.oldLaserBeam22.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam22.GreenImage")));
         this.oldLaserBeam22.Location = new System.Drawing.Point(202, 40);
         this.oldLaserBeam22.Name = "oldLaserBeam22";
         this.oldLaserBeam22.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam22.RedImage")));
         this.oldLaserBeam22.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam22.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam22.TabIndex = 4;
         this.oldLaserBeam22.Text = "Beam2_Unit2";
         this.oldLaserBeam22.Unit = 0;
         this.oldLaserBeam22.UseVisualStyleBackColor = true;
         // 
         // hbSlider25
         // 
         this.hbSlider25.DarkBackground = false;
         this.hbSlider25.Location = new System.Drawing.Point(102, 116);
         this.hbSlider25.MaxValue = 100F;
         this.hbSlider25.MinValue = 0F;
         this.hbSlider25.Name = "hbSlider25";
         this.hbSlider25.PlainBackground = false;
         this.hbSlider25.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider25.Size = new System.Drawing.Size(96, 13);
         this.hbSlider25.SliderValue = 0F;
         this.hbSlider25.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider25.TabIndex = 31;
         this.hbSlider25.Text = "hbSlider3";
         this.hbSlider25.Vertical = false;
         this.hbSlider25.Visible = false;
         // 
         // gbCustom25
         // 
         this.gbCustom25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom25.Location = new System.Drawing.Point(8, 95);
         this.gbCustom25.Name = "gbCustom25";
         this.gbCustom25.Size = new System.Drawing.Size(190, 21);
         this.gbCustom25.TabIndex = 30;
         this.gbCustom25.Text = "grabButton9";
         this.gbCustom25.UseVisualStyleBackColor = true;
         this.gbCustom25.Visible = false;
         // 
         // oldLaserBeam25
         // 
         this.oldLaserBeam25.Assigned = false;
         this.oldLaserBeam25.Beam = 0;
         this.oldLaserBeam25.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam25.BlackImage")));
         this.oldLaserBeam25.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam25.GrayImage")));
         this.oldLaserBeam25.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam25.GreenImage")));
         this.oldLaserBeam25.Location = new System.Drawing.Point(8, 116);
         this.oldLaserBeam25.Name = "oldLaserBeam25";
         this.oldLaserBeam25.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam25.RedImage")));
         this.oldLaserBeam25.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam25.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam25.TabIndex = 29;
         this.oldLaserBeam25.Text = "oldLaserBeam3";
         this.oldLaserBeam25.Unit = 0;
         this.oldLaserBeam25.UseVisualStyleBackColor = true;
         this.oldLaserBeam25.Visible = false;
         // 
         // hbSlider23
         // 
         this.hbSlider23.DarkBackground = false;
         this.hbSlider23.Location = new System.Drawing.Point(102, 78);
         this.hbSlider23.MaxValue = 100F;
         this.hbSlider23.MinValue = 0F;
         this.hbSlider23.Name = "hbSlider23";
         this.hbSlider23.PlainBackground = false;
         this.hbSlider23.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider23.Size = new System.Drawing.Size(96, 13);
         this.hbSlider23.SliderValue = 0F;
         this.hbSlider23.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider23.TabIndex = 8;
         this.hbSlider23.Text = "Volume3_Unit2";
         this.hbSlider23.Vertical = false;
         // 
         // gbCustom23
         // 
         this.gbCustom23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom23.Location = new System.Drawing.Point(8, 57);
         this.gbCustom23.Name = "gbCustom23";
         this.gbCustom23.Size = new System.Drawing.Size(190, 21);
         this.gbCustom23.TabIndex = 6;
         this.gbCustom23.Text = "Custom3_Unit2";
         this.gbCustom23.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam23
         // 
         this.oldLaserBeam23.Assigned = false;
         this.oldLaserBeam23.Beam = 0;
         this.oldLaserBeam23.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam23.BlackImage")));
         this.oldLaserBeam23.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam23.GrayImage")));
         this.oldLaserBeam23.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam23.GreenImage")));
         this.oldLaserBeam23.Location = new System.Drawing.Point(8, 78);
         this.oldLaserBeam23.Name = "oldLaserBeam23";
         this.oldLaserBeam23.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam23.RedImage")));
         this.oldLaserBeam23.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam23.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam23.TabIndex = 7;
         this.oldLaserBeam23.Text = "Beam3_Unit2";
         this.oldLaserBeam23.Unit = 0;
         this.oldLaserBeam23.UseVisualStyleBackColor = true;
         // 
         // hbSlider21
         // 
         this.hbSlider21.DarkBackground = false;
         this.hbSlider21.Location = new System.Drawing.Point(102, 40);
         this.hbSlider21.MaxValue = 100F;
         this.hbSlider21.MinValue = 0F;
         this.hbSlider21.Name = "hbSlider21";
         this.hbSlider21.PlainBackground = false;
         this.hbSlider21.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider21.Size = new System.Drawing.Size(96, 13);
         this.hbSlider21.SliderValue = 0F;
         this.hbSlider21.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider21.TabIndex = 2;
         this.hbSlider21.Text = "Volume1_Unit2";
         this.hbSlider21.Vertical = false;
         // 
         // gbCustom21
         // 
         this.gbCustom21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom21.Location = new System.Drawing.Point(8, 19);
         this.gbCustom21.Name = "gbCustom21";
         this.gbCustom21.Size = new System.Drawing.Size(190, 21);
         this.gbCustom21.TabIndex = 0;
         this.gbCustom21.Text = "Custom1_Unit2";
         this.gbCustom21.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam21
         // 
         this.oldLaserBeam21.Assigned = false;
         this.oldLaserBeam21.Beam = 0;
         this.oldLaserBeam21.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam21.BlackImage")));
         this.oldLaserBeam21.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam21.GrayImage")));
         this.oldLaserBeam21.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam21.GreenImage")));
         this.oldLaserBeam21.Location = new System.Drawing.Point(8, 40);
         this.oldLaserBeam21.Name = "oldLaserBeam21";
         this.oldLaserBeam21.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam21.RedImage")));
         this.oldLaserBeam21.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam21.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam21.TabIndex = 1;
         this.oldLaserBeam21.Text = "Beam1_Unit2";
         this.oldLaserBeam21.Unit = 0;
         this.oldLaserBeam21.UseVisualStyleBackColor = true;
         // 
         // groupBoxCustom1
         // 
         this.groupBoxCustom1.Controls.Add(this.gbCustom16);
         this.groupBoxCustom1.Controls.Add(this.hbSlider14);
         this.groupBoxCustom1.Controls.Add(this.gbCustom14);
         this.groupBoxCustom1.Controls.Add(this.oldLaserBeam14);
         this.groupBoxCustom1.Controls.Add(this.hbSlider12);
         this.groupBoxCustom1.Controls.Add(this.gbCustom12);
         this.groupBoxCustom1.Controls.Add(this.oldLaserBeam12);
         this.groupBoxCustom1.Controls.Add(this.hbSlider15);
         this.groupBoxCustom1.Controls.Add(this.gbCustom15);
         this.groupBoxCustom1.Controls.Add(this.oldLaserBeam15);
         this.groupBoxCustom1.Controls.Add(this.hbSlider13);
         this.groupBoxCustom1.Controls.Add(this.gbCustom13);
         this.groupBoxCustom1.Controls.Add(this.oldLaserBeam13);
         this.groupBoxCustom1.Controls.Add(this.hbSlider11);
         this.groupBoxCustom1.Controls.Add(this.gbCustom11);
         this.groupBoxCustom1.Controls.Add(this.oldLaserBeam11);
         this.groupBoxCustom1.Location = new System.Drawing.Point(10, 20);
         this.groupBoxCustom1.Name = "groupBoxCustom1";
         this.groupBoxCustom1.Size = new System.Drawing.Size(400, 100);
         this.groupBoxCustom1.TabIndex = 1;
         this.groupBoxCustom1.TabStop = false;
         this.groupBoxCustom1.Text = "UNIT 1";
         // 
         // gbCustom16
         // 
         this.gbCustom16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom16.Location = new System.Drawing.Point(202, 95);
         this.gbCustom16.Name = "gbCustom16";
         this.gbCustom16.Size = new System.Drawing.Size(190, 21);
         this.gbCustom16.TabIndex = 21;
         this.gbCustom16.Text = "grabButton12";
         this.gbCustom16.UseVisualStyleBackColor = true;
         this.gbCustom16.Visible = false;
         // 
         // hbSlider14
         // 
         this.hbSlider14.DarkBackground = false;
         this.hbSlider14.Location = new System.Drawing.Point(296, 78);
         this.hbSlider14.MaxValue = 100F;
         this.hbSlider14.MinValue = 0F;
         this.hbSlider14.Name = "hbSlider14";
         this.hbSlider14.PlainBackground = false;
         this.hbSlider14.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider14.Size = new System.Drawing.Size(96, 13);
         this.hbSlider14.SliderValue = 0F;
         this.hbSlider14.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider14.TabIndex = 11;
         this.hbSlider14.Text = "Volume4_Unit1";
         this.hbSlider14.Vertical = false;
         // 
         // gbCustom14
         // 
         this.gbCustom14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom14.Location = new System.Drawing.Point(202, 57);
         this.gbCustom14.Name = "gbCustom14";
         this.gbCustom14.Size = new System.Drawing.Size(190, 21);
         this.gbCustom14.TabIndex = 9;
         this.gbCustom14.Text = "Custom4_Unit1";
         this.gbCustom14.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam14
         // 
         this.oldLaserBeam14.Assigned = false;
         this.oldLaserBeam14.Beam = 0;
         this.oldLaserBeam14.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam14.BlackImage")));
         this.oldLaserBeam14.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam14.GrayImage")));
         this.oldLaserBeam14.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam14.GreenImage")));
         this.oldLaserBeam14.Location = new System.Drawing.Point(202, 78);
         this.oldLaserBeam14.Name = "oldLaserBeam14";
         this.oldLaserBeam14.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam14.RedImage")));
         this.oldLaserBeam14.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam14.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam14.TabIndex = 10;
         this.oldLaserBeam14.Text = "Beam4_Unit1";
         this.oldLaserBeam14.Unit = 0;
         this.oldLaserBeam14.UseVisualStyleBackColor = true;
         // 
         // hbSlider12
         // 
         this.hbSlider12.DarkBackground = false;
         this.hbSlider12.Location = new System.Drawing.Point(296, 40);
         this.hbSlider12.MaxValue = 100F;
         this.hbSlider12.MinValue = 0F;
         this.hbSlider12.Name = "hbSlider12";
         this.hbSlider12.PlainBackground = false;
         this.hbSlider12.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider12.Size = new System.Drawing.Size(96, 13);
         this.hbSlider12.SliderValue = 0F;
         this.hbSlider12.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider12.TabIndex = 5;
         this.hbSlider12.Text = "Volume2_Unit1";
         this.hbSlider12.Vertical = false;
         // 
         // gbCustom12
         // 
         this.gbCustom12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom12.Location = new System.Drawing.Point(202, 19);
         this.gbCustom12.Name = "gbCustom12";
         this.gbCustom12.Size = new System.Drawing.Size(190, 21);
         this.gbCustom12.TabIndex = 3;
         this.gbCustom12.Text = "Custom2_Unit1";
         this.gbCustom12.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam12
         // 
         this.oldLaserBeam12.Assigned = false;
         this.oldLaserBeam12.Beam = 0;
         this.oldLaserBeam12.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam12.BlackImage")));
         this.oldLaserBeam12.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam12.GrayImage")));
         this.oldLaserBeam12.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam12.GreenImage")));
         this.oldLaserBeam12.Location = new System.Drawing.Point(202, 40);
         this.oldLaserBeam12.Name = "oldLaserBeam12";
         this.oldLaserBeam12.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam12.RedImage")));
         this.oldLaserBeam12.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam12.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam12.TabIndex = 4;
         this.oldLaserBeam12.Text = "Beam2_Unit1";
         this.oldLaserBeam12.Unit = 0;
         this.oldLaserBeam12.UseVisualStyleBackColor = true;
         // 
         // hbSlider15
         // 
         this.hbSlider15.DarkBackground = false;
         this.hbSlider15.Location = new System.Drawing.Point(102, 116);
         this.hbSlider15.MaxValue = 100F;
         this.hbSlider15.MinValue = 0F;
         this.hbSlider15.Name = "hbSlider15";
         this.hbSlider15.PlainBackground = false;
         this.hbSlider15.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider15.Size = new System.Drawing.Size(96, 13);
         this.hbSlider15.SliderValue = 0F;
         this.hbSlider15.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider15.TabIndex = 13;
         this.hbSlider15.Text = "hbSlider3";
         this.hbSlider15.Vertical = false;
         this.hbSlider15.Visible = false;
         // 
         // gbCustom15
         // 
         this.gbCustom15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom15.Location = new System.Drawing.Point(8, 95);
         this.gbCustom15.Name = "gbCustom15";
         this.gbCustom15.Size = new System.Drawing.Size(190, 21);
         this.gbCustom15.TabIndex = 12;
         this.gbCustom15.Text = "grabButton9";
         this.gbCustom15.UseVisualStyleBackColor = true;
         this.gbCustom15.Visible = false;
         // 
         // oldLaserBeam15
         // 
         this.oldLaserBeam15.Assigned = false;
         this.oldLaserBeam15.Beam = 0;
         this.oldLaserBeam15.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam15.BlackImage")));
         this.oldLaserBeam15.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam15.GrayImage")));
         this.oldLaserBeam15.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam15.GreenImage")));
         this.oldLaserBeam15.Location = new System.Drawing.Point(8, 116);
         this.oldLaserBeam15.Name = "oldLaserBeam15";
         this.oldLaserBeam15.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam15.RedImage")));
         this.oldLaserBeam15.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam15.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam15.TabIndex = 11;
         this.oldLaserBeam15.Text = "oldLaserBeam3";
         this.oldLaserBeam15.Unit = 0;
         this.oldLaserBeam15.UseVisualStyleBackColor = true;
         this.oldLaserBeam15.Visible = false;
         // 
         // hbSlider13
         // 
         this.hbSlider13.DarkBackground = false;
         this.hbSlider13.Location = new System.Drawing.Point(102, 78);
         this.hbSlider13.MaxValue = 100F;
         this.hbSlider13.MinValue = 0F;
         this.hbSlider13.Name = "hbSlider13";
         this.hbSlider13.PlainBackground = false;
         this.hbSlider13.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider13.Size = new System.Drawing.Size(96, 13);
         this.hbSlider13.SliderValue = 0F;
         this.hbSlider13.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider13.TabIndex = 8;
         this.hbSlider13.Text = "Volume3_Unit1";
         this.hbSlider13.Vertical = false;
         // 
         // gbCustom13
         // 
         this.gbCustom13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom13.Location = new System.Drawing.Point(8, 57);
         this.gbCustom13.Name = "gbCustom13";
         this.gbCustom13.Size = new System.Drawing.Size(190, 21);
         this.gbCustom13.TabIndex = 6;
         this.gbCustom13.Text = "Custom3_Unit1";
         this.gbCustom13.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam13
         // 
         this.oldLaserBeam13.Assigned = false;
         this.oldLaserBeam13.Beam = 0;
         this.oldLaserBeam13.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam13.BlackImage")));
         this.oldLaserBeam13.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam13.GrayImage")));
         this.oldLaserBeam13.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam13.GreenImage")));
         this.oldLaserBeam13.Location = new System.Drawing.Point(8, 78);
         this.oldLaserBeam13.Name = "oldLaserBeam13";
         this.oldLaserBeam13.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam13.RedImage")));
         this.oldLaserBeam13.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam13.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam13.TabIndex = 7;
         this.oldLaserBeam13.Text = "Beam3_Unit1";
         this.oldLaserBeam13.Unit = 0;
         this.oldLaserBeam13.UseVisualStyleBackColor = true;
         // 
         // hbSlider11
         // 
         this.hbSlider11.DarkBackground = false;
         this.hbSlider11.Location = new System.Drawing.Point(102, 40);
         this.hbSlider11.MaxValue = 100F;
         this.hbSlider11.MinValue = 0F;
         this.hbSlider11.Name = "hbSlider11";
         this.hbSlider11.PlainBackground = false;
         this.hbSlider11.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.hbSlider11.Size = new System.Drawing.Size(96, 13);
         this.hbSlider11.SliderValue = 0F;
         this.hbSlider11.State = HBMainWin.ButtonStates.BS_DISABLED;
         this.hbSlider11.TabIndex = 2;
         this.hbSlider11.Text = "Volume1_Unit1";
         this.hbSlider11.Vertical = false;
         // 
         // gbCustom11
         // 
         this.gbCustom11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.gbCustom11.Location = new System.Drawing.Point(8, 19);
         this.gbCustom11.Name = "gbCustom11";
         this.gbCustom11.Size = new System.Drawing.Size(190, 21);
         this.gbCustom11.TabIndex = 0;
         this.gbCustom11.Text = "Custom1_Unit1";
         this.gbCustom11.UseVisualStyleBackColor = true;
         // 
         // oldLaserBeam11
         // 
         this.oldLaserBeam11.Assigned = false;
         this.oldLaserBeam11.Beam = 0;
         this.oldLaserBeam11.BlackImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam11.BlackImage")));
         this.oldLaserBeam11.GrayImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam11.GrayImage")));
         this.oldLaserBeam11.GreenImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam11.GreenImage")));
         this.oldLaserBeam11.Location = new System.Drawing.Point(8, 40);
         this.oldLaserBeam11.Name = "oldLaserBeam11";
         this.oldLaserBeam11.RedImage = ((System.Drawing.Image)(resources.GetObject("oldLaserBeam11.RedImage")));
         this.oldLaserBeam11.Size = new System.Drawing.Size(90, 13);
         this.oldLaserBeam11.State = OldLaserBeam.states.LS_GRAY;
         this.oldLaserBeam11.TabIndex = 1;
         this.oldLaserBeam11.Text = "Beam1_Unit1";
         this.oldLaserBeam11.Unit = 0;
         this.oldLaserBeam11.UseVisualStyleBackColor = true;
         // 
         // buttonUndo
         // 
         this.buttonUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonUndo.Location = new System.Drawing.Point(370, 460);
         this.buttonUndo.Name = "buttonUndo";
         this.buttonUndo.Size = new System.Drawing.Size(80, 25);
         this.buttonUndo.TabIndex = 94;
         this.buttonUndo.Text = "Undo";
         this.buttonUndo.UseVisualStyleBackColor = true;
         // 
         // buttonRedo
         // 
         this.buttonRedo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonRedo.Location = new System.Drawing.Point(449, 460);
         this.buttonRedo.Name = "buttonRedo";
         this.buttonRedo.Size = new System.Drawing.Size(80, 25);
         this.buttonRedo.TabIndex = 95;
         this.buttonRedo.Text = "Redo";
         this.buttonRedo.UseVisualStyleBackColor = true;
         // 
         // buttonReset
         // 
         this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonReset.Location = new System.Drawing.Point(528, 460);
         this.buttonReset.Name = "buttonReset";
         this.buttonReset.Size = new System.Drawing.Size(80, 25);
         this.buttonReset.TabIndex = 96;
         this.buttonReset.Text = "Reset";
         this.buttonReset.UseVisualStyleBackColor = true;
         // 
         // buttonPower
         // 
         this.buttonPower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.buttonPower.Location = new System.Drawing.Point(10, 460);
         this.buttonPower.Name = "buttonPower";
         this.buttonPower.Size = new System.Drawing.Size(80, 25);
         this.buttonPower.TabIndex = 89;
         this.buttonPower.Text = "Power";
         this.buttonPower.UseVisualStyleBackColor = true;
         // 
         // CustomLayout
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.SystemColors.Control;
         this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.ClientSize = new System.Drawing.Size(800, 497);
         this.Controls.Add(this.buttonReset);
         this.Controls.Add(this.buttonRedo);
         this.Controls.Add(this.buttonUndo);
         this.Controls.Add(this.groupBoxCustomLayout);
         this.Controls.Add(this.groupBoxDefaultLayout);
         this.Controls.Add(this.buttonPower);
         this.Controls.Add(this.buttonSave);
         this.Controls.Add(this.buttonCancel);
         this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "CustomLayout";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Jalvaro Custom Layout";
         this.groupBoxVolume.ResumeLayout(false);
         this.groupBoxDefaultLayout.ResumeLayout(false);
         this.groupBoxDefaultLayout.PerformLayout();
         this.groupBox1.ResumeLayout(false);
         this.groupBox2.ResumeLayout(false);
         this.groupBox3.ResumeLayout(false);
         this.groupBoxCustomLayout.ResumeLayout(false);
         this.groupBoxCustomLayout.PerformLayout();
         this.groupBox4.ResumeLayout(false);
         this.groupBoxCustom3.ResumeLayout(false);
         this.groupBoxCustom2.ResumeLayout(false);
         this.groupBoxCustom1.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      /// <summary>
      /// Stays null here, so Dispose skips it unless components are added to it.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Button buttonSave;
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.GroupBox groupBoxVolume;
      private System.Windows.Forms.Button buttonPower;
      private HBSlider sliderVolume;
      private System.Windows.Forms.GroupBox groupBoxDefaultLayout;
      private System.Windows.Forms.GroupBox groupBoxCustomLayout;
      private System.Windows.Forms.GroupBox groupBoxCustom3;
      private System.Windows.Forms.GroupBox groupBoxCustom2;
      private System.Windows.Forms.GroupBox groupBoxCustom1;
      private System.Windows.Forms.Button buttonUndo;
      private System.Windows.Forms.Button buttonRedo;
      private System.Windows.Forms.Button buttonReset;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.GroupBox groupBox3;
      private GrabButton gbDefault11;
      private GrabButton gbDefault16;
      private GrabButton gbDefault14;
      private GrabButton gbDefault12;
      private GrabButton gbDefault15;
      private GrabButton gbDefault13;
      private HBSlider hbSlider11;
      private GrabButton gbCustom11;
      private OldLaserBeam oldLaserBeam11;
      private HBSlider hbSlider15;
      private GrabButton gbCustom15;
      private OldLaserBeam oldLaserBeam15;
      private HBSlider hbSlider13;
      private GrabButton gbCustom13;
      private OldLaserBeam oldLaserBeam13;
      private HBSlider hbSlider16;
      private GrabButton gbCustom16;
      private OldLaserBeam oldLaserBeam16;
      private HBSlider hbSlider14;
      private GrabButton gbCustom14;
      private OldLaserBeam oldLaserBeam14;
      private HBSlider hbSlider12;
      private GrabButton gbCustom12;
      private OldLaserBeam oldLaserBeam12;
      private GrabButton gbDefault36;
      private GrabButton gbDefault34;
      private GrabButton gbDefault32;
      private GrabButton gbDefault35;
      private GrabButton gbDefault33;
      private GrabButton gbDefault31;
      private GrabButton gbDefault26;
      private GrabButton gbDefault24;
      private GrabButton gbDefault22;
      private GrabButton gbDefault25;
      private GrabButton gbDefault23;
      private GrabButton gbDefault21;
      private HBSlider hbSlider36;
      private GrabButton gbCustom36;
      private OldLaserBeam oldLaserBeam36;
      private HBSlider hbSlider34;
      private GrabButton gbCustom34;
      private OldLaserBeam oldLaserBeam34;
      private HBSlider hbSlider32;
      private GrabButton gbCustom32;
      private OldLaserBeam oldLaserBeam32;
      private HBSlider hbSlider35;
      private GrabButton gbCustom35;
      private OldLaserBeam oldLaserBeam35;
      private HBSlider hbSlider33;
      private GrabButton gbCustom33;
      private OldLaserBeam oldLaserBeam33;
      private HBSlider hbSlider31;
      private GrabButton gbCustom31;
      private OldLaserBeam oldLaserBeam31;
      private HBSlider hbSlider26;
      private GrabButton gbCustom26;
      private OldLaserBeam oldLaserBeam26;
      private HBSlider hbSlider24;
      private GrabButton gbCustom24;
      private OldLaserBeam oldLaserBeam24;
      private HBSlider hbSlider22;
      private GrabButton gbCustom22;
      private OldLaserBeam oldLaserBeam22;
      private HBSlider hbSlider25;
      private GrabButton gbCustom25;
      private OldLaserBeam oldLaserBeam25;
      private HBSlider hbSlider23;
      private GrabButton gbCustom23;
      private OldLaserBeam oldLaserBeam23;
      private HBSlider hbSlider21;
      private GrabButton gbCustom21;
      private OldLaserBeam oldLaserBeam21;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.GroupBox groupBox4;
      private HBSlider hbSlider1;

   }
}
