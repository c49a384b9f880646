/*
 * Custom-drawn WinForms pieces that take their colors and fonts from static members of HBMainWin.
 * UnitButton picks a text color from its state, shrinks the font until the text fits, and switches
 * between selected and ready on hover unless it is disabled. HBToolStripRenderer paints menus in
 * those colors and shows song items with a custom layout in separate colors. HBPanel draws a black
 * box with a minus sign, or a plus sign when its Tag is positive. BeamAssignments is a fixed-size
 * dialog holding group boxes, a power button, a volume slider and OK/Cancel, and its interface
 * callbacks do nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace GalnoFen
{
    /// <summary>
    /// Text label whose color tracks a three-way state and whose font comes from its parent; the
    /// reference rectangle is only stored and returned here.
    /// </summary>
    public class UnitButton : System.Windows.Forms.Control, IReferenceFrame
    {
        private IContainer components;

        /// <summary>
        /// Starts as BS_DISABLED, which both greys the text and makes the hover handlers ignore the
        /// mouse until a caller sets another state.
        /// </summary>
        protected HBMainWin.ButtonStates nState;
        protected Rectangle nRectRefFrame = new Rectangle(0, 0, 0, 0);

        public UnitButton()
        {
            InitializeComponent();

            nState = HBMainWin.ButtonStates.BS_DISABLED;

            // SupportsTransparentBackColor must be set before BackColor is assigned
            // Color.Transparent, because WinForms rejects a transparent back color on a control
            // without that style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent; 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region IReferenceFrame Members

        public Rectangle ReferenceFrame
        {
            get
            {
                return nRectRefFrame;
            }
            set
            {
                nRectRefFrame = value;
            }
        }

        #endregion

        /// <summary>
        /// The setter always calls Refresh, even when the value is unchanged, so the new color is
        /// painted at once.
        /// </summary>
        public HBMainWin.ButtonStates State
        {
            get
            {
                return nState;
            }
            set
            {
                nState = value;
                Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // BS_DISABLED gives TextDisabledColor, BS_SELECTED gives PurpleSelectedColor, and any
            // other state, BS_READY included, gives PurpleColor.
            SolidBrush brush = nState == HBMainWin.ButtonStates.BS_DISABLED ? 
                               new SolidBrush(HBMainWin.TextDisabledColor) : 
                               nState == HBMainWin.ButtonStates.BS_SELECTED ? 
                               new SolidBrush(HBMainWin.PurpleSelectedColor) : 
                               new SolidBrush(HBMainWin.PurpleColor);

            // Text is drawn only when the parent implements IFrameSource and can supply FontUnit;
            // under any other parent the control paints no text.
            IFrameSource nSource = Parent as IFrameSource;

            if (nSource != null)
            {
                Font oFont = nSource.FontUnit;

                //DO THIS TO SQUISH THE TEXT IF NEEDED
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                SizeF size = e.Graphics.MeasureString(Text, oFont);
                // Each pass multiplies the size by 0.95 and measures again, e.g. 10pt becomes
                // 9.5pt, then 9.025pt, until the text is no wider than the control. After the
                // first pass the font is always bold Arial, whatever family the parent supplied.
                while (size.Width > this.Width)
                {
                    Single nSize = oFont.Size;
                    nSize *= (Single) 0.95;
                    
                    oFont = new Font("Arial", nSize, FontStyle.Bold, GraphicsUnit.Point, 0);
                    size = e.Graphics.MeasureString(Text, oFont);
                }
                
                StringFormat sf2 = new StringFormat();
                sf2.Alignment = StringAlignment.Center;
                sf2.LineAlignment = StringAlignment.Center;

                // The text is centered both ways in the whole client area, so the height is not
                // used to fit the font.
                Rectangle nTempRectangle = new Rectangle(0, 0, this.Width, this.Height);

                e.Graphics.DrawString(Text, oFont, brush, nTempRectangle, sf2);
            }
        }

        /// <summary>
        /// Hovering selects the button and leaving returns it to ready, and both go through State
        /// so the button repaints.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (nState != HBMainWin.ButtonStates.BS_DISABLED)
            {
                State = HBMainWin.ButtonStates.BS_SELECTED;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (nState != HBMainWin.ButtonStates.BS_DISABLED)
            {
                State = HBMainWin.ButtonStates.BS_READY;
            }
        }
    }

    /// <summary>
    /// Replaces parts of the system tool strip look with the palette colors and leaves everything
    /// else to the base renderer.
    /// </summary>
    public class HBToolStripRenderer : ToolStripSystemRenderer
	{
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            Rectangle r = e.ImageRectangle;
            // The check mark becomes a filled green circle inset 3 px on each side, so a 16x16
            // image rectangle gives a 10x10 circle.
            r.Inflate(-3, -3);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.FillEllipse(new SolidBrush(HBMainWin.BrightGreenColor), r);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(HBMainWin.DialogBackgroundColor), e.AffectedBounds);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Only the hovered item is filled, using its content rectangle; other items get the
            // default system background.
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(HBMainWin.YellowSelectedColor), e.Item.ContentRectangle);
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            StringFormat sf2 = new StringFormat();
            sf2.Alignment = StringAlignment.Near;
            sf2.LineAlignment = StringAlignment.Center;

            if (!e.Item.Enabled)
            {
                e.Graphics.DrawString(e.Text, HBMainWin.HBFontMedium, new SolidBrush(HBMainWin.TextDisabledColor), e.TextRectangle, sf2);
            }
            else
            {
                // bCustom chooses between the custom-layout colors and the normal enabled colors;
                // it stays false for items whose Tag is not a Song.
                bool bCustom = false;

                if (e.Item.Tag != null)
                {
                    Song nSong = e.Item.Tag as Song;
                    if (nSong != null)
                    {
                        // When the song sits under a Playlist item, it counts as custom only if
                        // the playlist uses the song preset at that song's index and the song has
                        // a custom layout. A song that is not under a playlist is custom on its
                        // own layout alone.
                        if (e.Item.OwnerItem != null && e.Item.OwnerItem.Tag is Playlist)
                        {
                            Playlist nPlaylist = e.Item.OwnerItem.Tag as Playlist;
                            bCustom = nPlaylist.UseSongPreset(nPlaylist.GetIndexForSong(nSong)) && nSong.HasCustomLayout();
                        }
                        else
                        {
                            bCustom = nSong.HasCustomLayout();
                        }
                    }
                }

                // Four enabled cases result: custom and selected, custom, plain and selected in
                // black, and plain in the enabled text color.
                if (bCustom)
                {
                    if (e.Item.Selected)
                    {
                        e.Graphics.DrawString(e.Text, HBMainWin.HBFontMedium, new SolidBrush(HBMainWin.TextCustomSelectedColor), e.TextRectangle, sf2);
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Text, HBMainWin.HBFontMedium, new SolidBrush(HBMainWin.TextCustomColor), e.TextRectangle, sf2);
                    }
                }
                else
                {
                    if (e.Item.Selected)
                    {
                        e.Graphics.DrawString(e.Text, HBMainWin.HBFontMedium, new SolidBrush(Color.Black), e.TextRectangle, sf2);
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Text, HBMainWin.HBFontMedium, new SolidBrush(HBMainWin.TextEnabledColor), e.TextRectangle, sf2);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Button subclass that paints itself entirely, with UserPaint on, so the system button look
    /// never shows.
    /// </summary>
    class HBPanel : System.Windows.Forms.Button
    {
        public HBPanel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            pevent.Graphics.FillRectangle(Brushes.Black, this.ClientRectangle);

            Rectangle r = this.ClientRectangle;
            // DrawRectangle covers width plus one pixel, so shrinking by one keeps the border
            // inside the client area.
            r.Width -= 1;
            r.Height -= 1;
            pevent.Graphics.DrawRectangle(SystemPens.ActiveCaption, r);

            // Outside the designer Tag must hold a boxed int, since the cast below unboxes it.
            if (!this.DesignMode)
            {
                Pen pen = new Pen(new System.Drawing.SolidBrush(HBMainWin.TextEnabledColor), 3.0f);
                r = this.ClientRectangle; 
                // With a 7 px inset a 30x30 client gives r at (7,7) of size 16x16, so the
                // horizontal stroke runs at y = 15. A positive Tag adds the vertical stroke at x =
                // 15, turning the minus into a plus.
                r.Inflate(-7, -7);
                pevent.Graphics.DrawLine(pen, r.X, r.Y + (r.Height >> 1), r.X + r.Width, r.Y + (r.Height >> 1));
                if ((int)this.Tag > 0)
                {
                    pevent.Graphics.DrawLine(pen, r.X + (r.Width >> 1), r.Y, r.X + (r.Width >> 1), r.Y + r.Height);
                }
            }
        }
    }

    public class BeamAssignments : System.Windows.Forms.Form, IPaletteTarget, ISliderTarget, ILaserTarget
    {
        #region Events

        #region UnitTroll

        /// <summary>
        /// These palette, slider and laser callbacks have empty bodies, so events raised through
        /// the interfaces have no effect on this form.
        /// </summary>
        public void StartFloater(object sender, int nIndex)
        {
        }

        public void ReleaseFloater(object sender)
        {
        }

        #endregion

        public void OnSliderChanged(HBSlider obj)
        {
        }

        public void OnMoveSlider(HBSlider obj, float fValue)
        {
        }

        #region Laser
        public void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter)
        {
        }

        #endregion

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code


        private IContainer components;
        private GalnoFen.StartButton buttonPower;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxUnit1;
        private GroupBox groupBoxUnit2;
        private GroupBox groupBoxUnit3;
        private GroupBox groupBoxAP;
        private GroupBox groupBoxPalette;
        private GroupBox groupBoxVolume;
        /// <summary>
        /// In InitializeComponent every group box sits at (0,0) with size 200x100. sliderVolume is
        /// placed inside groupBoxVolume with a 0 to 100 range starting at 0 and a disabled state.
        /// </summary>
        private HBSlider sliderVolume;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamAssignments));
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxUnit1 = new System.Windows.Forms.GroupBox();
            this.groupBoxUnit2 = new System.Windows.Forms.GroupBox();
            this.groupBoxUnit3 = new System.Windows.Forms.GroupBox();
            this.groupBoxAP = new System.Windows.Forms.GroupBox();
            this.groupBoxPalette = new System.Windows.Forms.GroupBox();
            this.groupBoxVolume = new System.Windows.Forms.GroupBox();
            this.buttonPower = new GalnoFen.StartButton();
            this.sliderVolume = new GalnoFen.HBSlider();
            this.groupBoxVolume.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Location = new System.Drawing.Point(721, 517);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 91;
            this.buttonSave.Text = "OK";
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(647, 517);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 90;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxUnit1
            // 
            this.groupBoxUnit1.Location = new System.Drawing.Point(0, 0);
            this.groupBoxUnit1.Name = "groupBoxUnit1";
            this.groupBoxUnit1.Size = new System.Drawing.Size(200, 100);
            this.groupBoxUnit1.TabIndex = 90;
            this.groupBoxUnit1.TabStop = false;
            // 
            // groupBoxUnit2
            // 
            this.groupBoxUnit2.Location = new System.Drawing.Point(0, 0);
            this.groupBoxUnit2.Name = "groupBoxUnit2";
            this.groupBoxUnit2.Size = new System.Drawing.Size(200, 100);
            this.groupBoxUnit2.TabIndex = 91;
            this.groupBoxUnit2.TabStop = false;
            // 
            // groupBoxUnit3
            // 
            this.groupBoxUnit3.Location = new System.Drawing.Point(0, 0);
            this.groupBoxUnit3.Name = "groupBoxUnit3";
            this.groupBoxUnit3.Size = new System.Drawing.Size(200, 100);
            this.groupBoxUnit3.TabIndex = 92;
            this.groupBoxUnit3.TabStop = false;
            // 
            // groupBoxAP
            // 
            this.groupBoxAP.Location = new System.Drawing.Point(0, 0);
            this.groupBoxAP.Name = "groupBoxAP";
            this.groupBoxAP.Size = new System.Drawing.Size(200, 100);
            this.groupBoxAP.TabIndex = 93;
            this.groupBoxAP.TabStop = false;
            // 
            // groupBoxPalette
            // 
            this.groupBoxPalette.Location = new System.Drawing.Point(0, 0);
            this.groupBoxPalette.Name = "groupBoxPalette";
            this.groupBoxPalette.Size = new System.Drawing.Size(200, 100);
            this.groupBoxPalette.TabIndex = 94;
            this.groupBoxPalette.TabStop = false;
            // 
            // groupBoxVolume
            // 
            this.groupBoxVolume.Controls.Add(this.sliderVolume);
            this.groupBoxVolume.Location = new System.Drawing.Point(0, 0);
            this.groupBoxVolume.Name = "groupBoxVolume";
            this.groupBoxVolume.Size = new System.Drawing.Size(200, 100);
            this.groupBoxVolume.TabIndex = 95;
            this.groupBoxVolume.TabStop = false;
            // 
            // buttonPower
            // 
            this.buttonPower.FlameOn = false;
            this.buttonPower.FontReferenceControl = null;
            this.buttonPower.Location = new System.Drawing.Point(647, 517);
            this.buttonPower.Name = "buttonPower";
            this.buttonPower.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonPower.Size = new System.Drawing.Size(75, 23);
            this.buttonPower.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonPower.SystemDraw = false;
            this.buttonPower.TabIndex = 89;
            this.buttonPower.Text = "Power";
            this.buttonPower.TransportControl = false;
            this.buttonPower.UseVisualStyleBackColor = true;
            // 
            // sliderVolume
            // 
            this.sliderVolume.BackgroundImageLayout = ImageLayout.Stretch;
            this.sliderVolume.DarkBackground = false;
            this.sliderVolume.Location = new System.Drawing.Point(0, 0);
            this.sliderVolume.MaxValue = 100F;
            this.sliderVolume.MinValue = 0F;
            this.sliderVolume.Name = "sliderVolume";
            this.sliderVolume.PlainBackground = false;
            this.sliderVolume.ReferenceFrame = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.sliderVolume.Size = new System.Drawing.Size(22, 22);
            this.sliderVolume.SliderValue = 0F;
            this.sliderVolume.State = GalnoFen.HBMainWin.ButtonStates.BS_DISABLED;
            this.sliderVolume.TabIndex = 111;
            this.sliderVolume.Text = "sliderVolume";
            this.sliderVolume.Vertical = false;
            // 
            // BeamAssignments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 540);            
            this.Controls.Add(this.buttonPower);

            this.Controls.Add(this.groupBoxUnit1);
            this.Controls.Add(this.groupBoxUnit2);
            this.Controls.Add(this.groupBoxUnit3);
            this.Controls.Add(this.groupBoxAP);
            this.Controls.Add(this.groupBoxPalette);
            this.Controls.Add(this.groupBoxVolume);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BeamAssignments";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beam Assignments";
            this.groupBoxVolume.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region CTOR
        /// <summary>
        /// Construction only builds the designer layout: an 800x540 fixed dialog, centered on
        /// screen, with no maximize or minimize box. The OK and Cancel buttons set the
        /// DialogResult.
        /// </summary>
        public BeamAssignments()
        {
            InitializeComponent();
        }
        #endregion
    }
  }
