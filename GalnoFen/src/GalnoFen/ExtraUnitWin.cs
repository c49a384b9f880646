/*
 * Shows one extra beam unit in its own resizable window, drawn by scaling a cropped region of
 * shared bitmaps from the main window. The constructor builds the beam buttons and a unit button,
 * then wires the form's events. On load the form restores its bounds from the registry, and on
 * resize it re-lays every control from its reference rectangle. Most state (active song, beam map,
 * flame flag, key handling) lives in the main window's static instance, and this form reads it and
 * forwards keys and clicks to it. The main window is expected to call ActivateBeams,
 * UpdateBeamLabels and TimerEventHandler to keep the beams current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalnoFen
{
  public class ExtraUnitWin: Form, ILaserTarget, IFrameSource
  {
    /// <summary>
    /// Left and top of this window's region inside the reference bitmap; ResizeControls subtracts
    /// them from every reference frame.
    /// </summary>
    public static int CROP_X          = 146;
    public static int CROP_Y          = 130;
    private static int REF_BITMAP_WIDTH    = 944;
    private static int REF_BITMAP_HEIGHT   = 320;
    /// <summary>
    /// Source rectangle that OnPaint stretches onto the whole client area, so the window shows a
    /// 944 by 320 slice starting at (146,130).
    /// </summary>
    private Rectangle R_EXTRA_CLIENT  = new System.Drawing.Rectangle(CROP_X, CROP_Y,
                                             REF_BITMAP_WIDTH, REF_BITMAP_HEIGHT);

    /// <summary>
    /// Default sizes for the four fonts; ResizeControls replaces each one with a size scaled to the
    /// window.
    /// </summary>
    private Font XtraFontUnit                 = new Font("Arial",28,FontStyle.Bold);
    private Font XtraFontLaserNames           = new Font("Arial",20,FontStyle.Bold);
    private Font XtraFontLaserDescriptions    = new Font("Arial",12,FontStyle.Bold);
    private Font XtraFontBeamButtonNames      = new Font("Arial",12,FontStyle.Bold);

    private IContainer components = null;


    /// <summary>
    /// Beam buttons indexed by beam number within this unit, filled once by the constructor.
    /// </summary>
    private List<LaserBeam> m_LaserBeams = new List<LaserBeam>();

    /// <summary>
    /// One-based unit number; registry values use the Unit3 names when it is 3 and the Unit2 names
    /// otherwise.
    /// </summary>
    private int     m_nUnit              = 0;

    private int     m_nBeamsPerUnit;
    private int     m_nLasers;
    /// <summary>
    /// First bit for this unit in the flood and black masks, counted in lasers rather than beams:
    /// with 6 beams per unit there are 4 lasers, so unit 2 starts at bit 4.
    /// </summary>
    private int     m_nUnitOffset;

    private int     m_nWinXPos;
    private int     m_nWinYPos;
    private int     m_nWinWidth;
    private int     m_nWinHeight;
    private bool    bEvenCycle = false;

    UnitButton      buttonUnit1  = new UnitButton();

    private float   m_fStretchX     = 1.0f;
    private float   m_fStretchY     = 1.0f;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtraUnitWin));
            this.SuspendLayout();
            // 
            // ExtraUnitWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(220, 140);
            this.Name = "ExtraUnitWin";
            this.ShowInTaskbar = false;
            this.Text = "Jalvaro Unit 2";
            this.ResumeLayout(false);

    }

    public ExtraUnitWin()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Needs the main window's static instance already set and at least four beams per unit,
    /// because beams 0 to 3 are indexed directly. Every beam starts gray and hidden, and only the
    /// first four receive reference frames and become visible.
    /// </summary>
    public ExtraUnitWin(int nUnit)
    {
      InitializeComponent();

      m_nUnit = nUnit;
      m_nBeamsPerUnit = HBMainWin.s_MainWin.BEAMS_PER_UNIT;
      m_nLasers = m_nBeamsPerUnit - 2;
      m_nUnitOffset = (m_nUnit-1) * m_nLasers;

      // Lets the form see key presses before its child buttons, so OnKeyDown and OnKeyUp can
      // forward them to the main window.
      KeyPreview          = true;

      Load                += new System.EventHandler(ExtraUnitWin_Load);
      Resize              += new System.EventHandler(ExtraUnitWin_Resize);
      ResizeEnd           += new System.EventHandler(ExtraUnitWin_ResizeEnd);
      SizeChanged         += new System.EventHandler(ExtraUnitWin_SizeChanged);
      FormClosing         += new System.Windows.Forms.FormClosingEventHandler(ExtraUnitWin_FormClosing);

      Text = "Jalvaro Unit " + nUnit.ToString();

      for ( int i = 0; i < m_nBeamsPerUnit; ++ i )
      {
        LaserBeam beam    = new LaserBeam();
        beam.Assigned     = false;
        beam.FlatStyle    = FlatStyle.Flat;
        beam.State        = LaserBeam.states.LS_GRAY;
        beam.Visible      = false;   // We will turn them on as needed
        Controls.Add(beam);

        m_LaserBeams.Add(beam);
      }

      // Beams carry the zero-based unit index, while m_nUnit stays one-based.
      int nUnitInternal = m_nUnit - 1;

      for ( int i = 0; i < m_nBeamsPerUnit; ++ i ) {
        m_LaserBeams[i].Unit = nUnitInternal;
        m_LaserBeams[i].Beam = i;
      }

      m_LaserBeams[0].ReferenceFrame =
                HBMainWin.s_MainWin.R_LASER_1;
      m_LaserBeams[1].ReferenceFrame =
                HBMainWin.s_MainWin.R_LASER_2;
      m_LaserBeams[2].ReferenceFrame =
                HBMainWin.s_MainWin.R_LASER_3;
      m_LaserBeams[3].ReferenceFrame =
                HBMainWin.s_MainWin.R_LASER_4;
      m_LaserBeams[0].Visible = true;
      m_LaserBeams[1].Visible = true;
      m_LaserBeams[2].Visible = true;
      m_LaserBeams[3].Visible = true;

      buttonUnit1.ReferenceFrame = HBMainWin.s_MainWin.R_BUTTON_UNIT1;
      // Clicks go straight to the main window's handler, which can tell this button by its sender.
      buttonUnit1.Click += 
          new System.EventHandler(HBMainWin.s_MainWin.buttonUnit_Click);
      Controls.Add(buttonUnit1);
    }

    void ExtraUnitWin_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Lets the main window drop its reference to this form before it closes.
        HBMainWin.s_MainWin.XtraUnitClosed(this);
    }

    public float StretchX
    {
      get { return m_fStretchX; }
    }
    public float StretchY
    {
      get { return m_fStretchY; }
    }
    public Font FontUnit
    {
      get { return XtraFontUnit; }
    }
    public Font FontLaserNames
    {
      get { return XtraFontLaserNames; }
    }
    public Font FontLaserDescriptions
    {
      get { return XtraFontLaserDescriptions; }
    }
    public Font FontBeamButtonNames
    {
      get { return XtraFontBeamButtonNames; }
    }
    public int CropX
    {
      get { return CROP_X; }
    }
    public int CropY
    {
      get { return CROP_Y; }
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside 0 to beams-per-unit minus 1.
    /// </summary>
    public LaserBeam  GetLaserBeam(int nBeam)
    {
      return m_LaserBeams[nBeam];
    }

    int Unit {
      get { return m_nUnit; }
      set { m_nUnit = value; }
    }

    void ExtraUnitWin_Load(object sender, EventArgs e)
    {
       // Reads the saved bounds first so SetBounds restores the last position and size.
       ReadRegistrySettings();

       SetBounds(m_nWinXPos, m_nWinYPos, m_nWinWidth, m_nWinHeight,
                 BoundsSpecified.All);

       try {
         // Records that this unit's window is open; any registry failure is ignored so loading
         // still goes on.
         RegistryKey jalvaroKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
         int value = 1;
         if (m_nUnit == 3)
           jalvaroKey.SetValue("Unit3WinOpen",value,RegistryValueKind.DWord);
         else
           jalvaroKey.SetValue("Unit2WinOpen",value,RegistryValueKind.DWord);
       } catch {}

       // With no active song or program, the unit button is set up as unswapped.
       int nSwapped = 0;

       if (HBMainWin.s_MainWin.m_ActiveSong != null && HBMainWin.s_MainWin.m_ActiveSong.Program != null) {
         nSwapped = HBMainWin.s_MainWin.m_ActiveSong.Program.AreBeamsSwapped();
       }

       SwapUnitButtons(nSwapped);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The live bitmap is used only while the flame flag is on and a song is active; otherwise
      // the disabled bitmap is shown through the same crop.
      if ( HBMainWin.s_MainWin.FlameOn && HBMainWin.s_MainWin.m_ActiveSong != null )
      {
        e.Graphics.DrawImage(HBMainWin.s_FreestyleRemHLBitmap, ClientRectangle,
                             R_EXTRA_CLIENT,GraphicsUnit.Pixel);
      }
      else
      {
        e.Graphics.DrawImage(HBMainWin.s_DisabledBitmap, ClientRectangle,
                             R_EXTRA_CLIENT,GraphicsUnit.Pixel);
      }
    }

    private void ReadRegistrySettings()
    {
      // Starts at half the reference size (472 by 160) so that Bounds.Width below is meaningful
      // for the unit 3 default.
      ClientSize = new Size(REF_BITMAP_WIDTH/2, REF_BITMAP_HEIGHT/2);
      m_nWinXPos = 10;
      m_nWinYPos = 200;
      if ( m_nUnit == 3 ) {
         // Unit 3 defaults to 10 pixels from the right edge of the primary screen, and other units
         // to x = 10.
         m_nWinXPos = Screen.PrimaryScreen.Bounds.Width - (10+Bounds.Width);
      }
      // Default outer size is twice the minimum, 440 by 280, which falls inside the 1.25 to 2.5
      // aspect range enforced on resize.
      m_nWinWidth = MinimumSize.Width  * 2;
      m_nWinHeight = MinimumSize.Height * 2;

      try {
         // OpenSubKey returns null when the key is missing, so the outer catch keeps all the
         // defaults in that case.
         RegistryKey jalvaroKey = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey(HBMainWin.BEAMZ_SUBKEY);
 
         if ( m_nUnit == 3 )
         {
           // Each value is read in its own try, so a missing or non-integer value only keeps that
           // one default.
           try {
               m_nWinXPos = (int)jalvaroKey.GetValue("Unit3WinPosX",m_nWinXPos);
           } catch {}
           try {
               m_nWinYPos = (int)jalvaroKey.GetValue("Unit3WinPosY",m_nWinYPos);
           } catch {}
           try {
               m_nWinWidth = (int)jalvaroKey.GetValue("Unit3WinWidth",m_nWinWidth);
           } catch {}
           try {
               m_nWinHeight = (int)jalvaroKey.GetValue("Unit3WinHeight",m_nWinHeight);
           } catch {}
         }
         else
         {
           try {
               m_nWinXPos = (int)jalvaroKey.GetValue("Unit2WinPosX",m_nWinXPos);
           } catch {}
           try {
               m_nWinYPos = (int)jalvaroKey.GetValue("Unit2WinPosY",m_nWinYPos);
           } catch {}
           try {
               m_nWinWidth = (int)jalvaroKey.GetValue("Unit2WinWidth",m_nWinWidth);
           } catch {}
           try {
               m_nWinHeight = (int)jalvaroKey.GetValue("Unit2WinHeight",m_nWinHeight);
           } catch {}
         }
      } catch {}

      Screen[] screens = Screen.AllScreens;

      int nUpperBound = screens.GetUpperBound(0);
      bool bGotScreen = false;

      // Accepts the saved corner only if it lies inside some screen's working area, at least 10
      // pixels from its right and bottom edges.
      for ( int i = 0; i <= nUpperBound; ++ i )
      {
        if ( m_nWinXPos >= screens[i].WorkingArea.Left &&
             m_nWinXPos < screens[i].WorkingArea.Right-10 &&
             m_nWinYPos >= screens[i].WorkingArea.Top &&
             m_nWinYPos < screens[i].WorkingArea.Bottom-10 )
        {
          bGotScreen = true;
          break;
        }
      }
      // Covers a monitor that has been removed or rearranged: the window moves to 20 pixels inside
      // the primary screen's working area.
      if ( ! bGotScreen )
      {
        m_nWinXPos = Screen.PrimaryScreen.WorkingArea.Left + 20;
        m_nWinYPos = Screen.PrimaryScreen.WorkingArea.Top + 20;
      }
    }

    private void ResizeControls()
    {
      // Scale factors from reference pixels to client pixels; at a 472 by 160 client both are 0.5.
      m_fStretchX = (float)ClientSize.Width / (float)REF_BITMAP_WIDTH;
      m_fStretchY = (float)ClientSize.Height / (float)REF_BITMAP_HEIGHT;

      SuspendLayout();

      float fStretch = (m_fStretchX + m_fStretchY) / 2.0f;

      // An average below 0.2 is treated as a degenerate size and the fonts fall back to full size.
      if (fStretch < 0.2f) fStretch = 1.0f;

      Graphics testGraphics = CreateGraphics();

      Font testFont = new Font("Arial",10,FontStyle.Bold);
      SizeF stringSize = testGraphics.MeasureString("M", testFont);

      // A tall measured "M" at 10 points indicates large display scaling, so fonts shrink by a
      // further 20 percent.
      if ( stringSize.Height > 22.5f )
      {
        fStretch *= 0.8f;
      }
      testGraphics.Dispose();

      // At a stretch of 0.5 the fonts become 14, 10, 6 and 6 points.
      float fSize = 28 * fStretch;

      XtraFontUnit                 = new Font("Arial",fSize,FontStyle.Bold);

      fSize = 20 * fStretch;
      XtraFontLaserNames           = new Font("Arial",fSize,FontStyle.Bold);
      fSize = 12 * fStretch;
      XtraFontLaserDescriptions    = new Font("Arial",fSize,FontStyle.Bold);
      fSize = 12 * fStretch;
      XtraFontBeamButtonNames      = new Font("Arial",fSize,FontStyle.Bold);

      foreach ( Control control in Controls )
      {
        // Only controls that supply a reference frame are repositioned.
        IReferenceFrame frame = control as IReferenceFrame;
        if ( frame != null )
        {
          Rectangle rect = frame.ReferenceFrame;
          // Converts bitmap coordinates to this window's crop, then scales and rounds half up: a
          // frame at x = 246 becomes 100 and then 50 at a stretch of 0.5.
          rect.Offset(-CROP_X,-CROP_Y);
          control.SetBounds((int)((float)rect.X * m_fStretchX + 0.5f),
                            (int)((float)rect.Y * m_fStretchY + 0.5f),
                            (int)((float)rect.Width * m_fStretchX + 0.5f),
                            (int)((float)rect.Height * m_fStretchY + 0.5f),
                            BoundsSpecified.All);
        }
      }
      ResumeLayout();

      Invalidate();
    }
 
    private void ExtraUnitWin_Resize(object sender, EventArgs e)
    {
      // Keeps the outer width/height ratio between 1.25 and 2.5. For example 1000 by 300 (3.33)
      // becomes 1000 by 400, and 300 by 300 becomes 375 by 300.
      if ( WindowState == FormWindowState.Normal )
      {
         if ( (float)Size.Width / (float)Size.Height > 2.5f )
         {
            Size = new Size(Size.Width,(int)((float)Size.Width / 2.5f));
         }
         else if ( (float)Size.Width / (float)Size.Height < 1.25f )
         {
            Size = new Size((int)((float)Size.Height * 1.25f),Size.Height);
         }
      }
    }

    private void ExtraUnitWin_ResizeEnd(object sender, EventArgs e)
    {
      if ( WindowState == FormWindowState.Normal )
      {
         // Bounds are stored only in the normal state, so a minimized or maximized size is never
         // saved.
         ResizeControls();

         m_nWinXPos = Bounds.X;
         m_nWinYPos = Bounds.Y;
         m_nWinWidth = Bounds.Width;
         m_nWinHeight = Bounds.Height;

         // Saved as DWORD values under this unit's names; a registry error is swallowed.
         try {
           RegistryKey jalvaroKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);

         if ( m_nUnit == 3 )
         {
            jalvaroKey.SetValue("Unit3WinPosX",m_nWinXPos,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit3WinPosY",m_nWinYPos,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit3WinWidth",m_nWinWidth,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit3WinHeight",m_nWinHeight,RegistryValueKind.DWord);
         }
         else
         {
            jalvaroKey.SetValue("Unit2WinPosX",m_nWinXPos,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit2WinPosY",m_nWinYPos,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit2WinWidth",m_nWinWidth,RegistryValueKind.DWord);
            jalvaroKey.SetValue("Unit2WinHeight",m_nWinHeight,RegistryValueKind.DWord);
         }
         } catch {}
      }
    }

    private void ExtraUnitWin_SizeChanged(object sender, EventArgs e)
    {
       // Runs on every size change, including maximize and restore, which do not raise ResizeEnd.
       ResizeControls();

       if ( WindowState == FormWindowState.Minimized  )
       {
          HBMainWin.s_MainWin.XtraUnitMinimized(this);
       }
    }

    /// <summary>
    /// Blanks every beam's name and description, then repaints at once.
    /// </summary>
    public void ClearLabels()
    {
      int nUnitInternal = m_nUnit - 1;
      for ( int i = 0; i < m_nBeamsPerUnit; ++ i )
      {
        m_LaserBeams[i].BeamName        = string.Empty;
        m_LaserBeams[i].BeamDescription = string.Empty;
      }
      Refresh();
    }

    public void ActivateBeams(bool bActive)
    {
      // Active beams need an active song with a program: assigned beams turn red and unassigned
      // ones gray. Otherwise every beam goes gray and the unit button is disabled.
      if ( bActive && HBMainWin.s_MainWin.m_ActiveSong != null &&
           HBMainWin.s_MainWin.m_ActiveSong.Program != null )
      {
        for ( int i = 0; i < m_nBeamsPerUnit; ++ i )
        {
          if ( m_LaserBeams[i].Assigned )
          {
            m_LaserBeams[i].State = LaserBeam.states.LS_RED;
          }
          else
          {
            m_LaserBeams[i].State = LaserBeam.states.LS_GRAY;
          }
        }
        // The record status is rechecked only for the two unit layouts named here.
        if ( m_nBeamsPerUnit == HBMainWin.SIXBEAM_U4 )
        {
           HBMainWin.s_MainWin.CheckRecordStatus();
        }
        else if ( m_nBeamsPerUnit == HBMainWin.EIGHTBEAM_C6 )
        {
           HBMainWin.s_MainWin.CheckRecordStatus();
        }

        buttonUnit1.Enabled = true;
        buttonUnit1.State = HBMainWin.ButtonStates.BS_READY;
      }
      else
      {
        for ( int i = 0; i < m_nBeamsPerUnit; ++ i )
        {
          m_LaserBeams[i].State = LaserBeam.states.LS_GRAY;
        }
        buttonUnit1.Enabled = false;
        buttonUnit1.State = HBMainWin.ButtonStates.BS_DISABLED;
      }
      Refresh();
    }

    /// <summary>
    /// Requires an active song and program. With bInit false a minimized window is skipped; with
    /// bInit true it is updated anyway, and each beam's state is recomputed even when its labels
    /// have not changed.
    /// </summary>
    public void UpdateBeamLabels(bool bInit)
    {
      if ( ! bInit && WindowState == FormWindowState.Minimized  )
      {
         return;
      }

      int nSwapped = HBMainWin.s_MainWin.m_ActiveSong.Program.AreBeamsSwapped();
      int nUnitInternal = m_nUnit - 1;

      for ( int nBeam = 0; nBeam < m_nBeamsPerUnit; ++nBeam )
      {
        // Physical numbering runs through whole units: with 6 beams per unit, unit 2 beam 1 is
        // physical 7.
        int nPhysical = nBeam + nUnitInternal * m_nBeamsPerUnit;
        int nLogical  = HBMainWin.s_MainWin.Physical2Logical(
                                       HBMainWin.s_MainWin.m_BeamMap,
                                       nPhysical,nSwapped);
        // Splits the logical index into a song and a beam within it: with 6 beams per unit,
        // logical 14 becomes song 2, beam 2.
        int nSong = 0;
        while ( nLogical >= m_nBeamsPerUnit )
        {
          nLogical -= m_nBeamsPerUnit;
          ++ nSong;
        }
        bool bChanged = false;

        string strRunningBeamName = HBMainWin.s_MainWin.m_ActiveSong.Program.GetRunningBeamName(nSong,nLogical);
        string strBeamDescription = HBMainWin.s_MainWin.m_ActiveSong.Program.GetBeamDescription(nSong,nLogical);

        if ( strRunningBeamName != m_LaserBeams[nBeam].BeamName )
        {
          m_LaserBeams[nBeam].BeamName = strRunningBeamName;
          bChanged = true;
        }
        if ( strBeamDescription != m_LaserBeams[nBeam].BeamDescription )
        {
          m_LaserBeams[nBeam].BeamDescription = strBeamDescription;
          bChanged = true;
        }
        if ( bInit || bChanged )
        {
          bool bPlaying = HBMainWin.s_MainWin.m_ActiveSong.Program.BeamPlaying(nSong,nLogical);
          // A beam counts as assigned whenever its running name is not empty. It shows green when
          // playing, red when idle, and gray when unassigned or when the flame flag is off.
          m_LaserBeams[nBeam].Assigned = m_LaserBeams[nBeam].BeamName != string.Empty;
          bool bNotBlank = m_LaserBeams[nBeam].Assigned && HBMainWin.s_MainWin.FlameOn;
          m_LaserBeams[nBeam].State =
                  bNotBlank ? (bPlaying ? LaserBeam.states.LS_GREEN :
                                          LaserBeam.states.LS_RED) :
                              LaserBeam.states.LS_GRAY;
        }
      }
      ResumeLayout();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      HBMainWin.s_MainWin.ForwardKeyDown(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
      HBMainWin.s_MainWin.ForwardKeyUp(e);
    }

    /// <summary>
    /// The button is ready only when a song is active and the beams are swapped by a nonzero
    /// amount.
    /// </summary>
    public void SwapUnitButtons(int nSwapped)
    {
      if ( HBMainWin.s_MainWin.m_ActiveSong == null )
      {
        buttonUnit1.State = HBMainWin.ButtonStates.BS_DISABLED;
      }
      else
      {
        bool bEnabled = (nSwapped != 0);
        buttonUnit1.State = bEnabled ? HBMainWin.ButtonStates.BS_READY :
                                       HBMainWin.ButtonStates.BS_DISABLED;
      }

      // Rotates the displayed unit number by the swap count: with unit 2, three units and nSwapped
      // 1 the button shows (1 + 1) % 3 + 1 = 3, and with nSwapped 0 it shows 2.
      int nUnit = (nSwapped + (m_nUnit - 1)) % HBMainWin.s_MainWin.BEAM_UNITS + 1;
      buttonUnit1.Text = nUnit.ToString();
      buttonUnit1.Invalidate();
    }

    /// <summary>
    /// Called on each timer tick with the swap count and the flood and black bit masks. It requires
    /// an active song with a program and returns early while minimized.
    /// </summary>
    public void TimerEventHandler(int nSwapped, uint dwFlood, uint dwBlack)
    {
      if ( WindowState == FormWindowState.Minimized  )
      {
         return;
      }

      bEvenCycle = ! bEvenCycle;

      int nUnitInternal = m_nUnit - 1;

      for ( int nBeam = 0; nBeam < m_nBeamsPerUnit; ++nBeam )
      {
        int nPhysical = nBeam + nUnitInternal * m_nBeamsPerUnit;

        // Batches this beam's changes until ResumeUpdate at the end of the loop.
        m_LaserBeams[nBeam].SuspendUpdate();

        int nLogical  = HBMainWin.s_MainWin.Physical2Logical(
                                       HBMainWin.s_MainWin.m_BeamMap,
                                       nPhysical,nSwapped);
        int nSong = 0;
        while ( nLogical >= m_nBeamsPerUnit )
        {
          nLogical -= m_nBeamsPerUnit;
          ++ nSong;
        }
        bool bChanged = false;

        string strRunningBeamName = HBMainWin.s_MainWin.m_ActiveSong.Program.GetRunningBeamName(nSong,nLogical);
        string strBeamDescription = HBMainWin.s_MainWin.m_ActiveSong.Program.GetBeamDescription(nSong,nLogical);
        bool bPlaying = HBMainWin.s_MainWin.m_ActiveSong.Program.BeamPlaying(nSong,nLogical);

        if ( strRunningBeamName != m_LaserBeams[nBeam].BeamName )
        {
          m_LaserBeams[nBeam].BeamName = strRunningBeamName;
          bChanged = true;
        }
        if ( strBeamDescription != m_LaserBeams[nBeam].BeamDescription )
        {
          m_LaserBeams[nBeam].BeamDescription = strBeamDescription;
          bChanged = true;
        }
        if ( bChanged )
        {
           m_LaserBeams[nBeam].Assigned = (m_LaserBeams[nBeam].BeamName != string.Empty);
           bool bNotBlank = m_LaserBeams[nBeam].Assigned && HBMainWin.s_MainWin.FlameOn;
        }
        // Only the first m_nLasers beams have mask bits; the remaining two keep their flood and
        // black flags.
        if ( nBeam < m_nLasers )
        {
          // The bit index adds this unit's offset: with 4 lasers, unit 2 beam 1 tests bit 5.
          bool bFlooded = ((dwFlood & (1 << nBeam+m_nUnitOffset)) != 0);
          if ( bFlooded != m_LaserBeams[nBeam].Flooded )
          {
             m_LaserBeams[nBeam].Flooded = bFlooded;
          }
          bool bBlack = ((dwBlack & (1 << nBeam+m_nUnitOffset)) != 0);
          if ( bBlack != m_LaserBeams[nBeam].Black )
          {
             m_LaserBeams[nBeam].Black = bBlack;
          }
        }
        // Unlike UpdateBeamLabels, this ignores the flame flag, and it sets the state only when
        // the state actually changes.
        if ( m_LaserBeams[nBeam].Assigned )
        {
          if ( bPlaying )
          {
            if ( m_LaserBeams[nBeam].State != LaserBeam.states.LS_GREEN )
            {
               m_LaserBeams[nBeam].State = LaserBeam.states.LS_GREEN;
            }
          }
          else
          {
            if ( m_LaserBeams[nBeam].State != LaserBeam.states.LS_RED )
            {
              m_LaserBeams[nBeam].State = LaserBeam.states.LS_RED;
            }
          }
        } else if (m_LaserBeams[nBeam].State != LaserBeam.states.LS_GRAY)
        {
          m_LaserBeams[nBeam].State = LaserBeam.states.LS_GRAY;
        }

        m_LaserBeams[nBeam].ResumeUpdate();
      }
    }

    public void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter)
    {
       // Reports a mouse entering or leaving a beam as a mouse block through the global beam
       // handler.
       HBMainWin.s_Global.ChangeBeam((int)HBMainWin.BLOCK_MOUSE,nUnit,nBeam,bEnter);
    }
  }
}
