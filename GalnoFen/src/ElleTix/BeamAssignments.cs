/*
 * Builds a fixed-size dialog with two side-by-side unit panels. Each panel holds eight beam
 * controls, and each beam has a list box placed under it. The form also holds a separate AutoPlay
 * beam and list, a volume slider, a power button and OK/Cancel buttons. The constructor runs
 * InitializeComponent, which creates every control, sets its position and images from the form's
 * resources, and nests the unit controls inside their group boxes. The palette, slider and laser
 * callbacks this form implements take no action here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace ElleTix
{
    public class BeamAssignments : Form, IPaletteTarget, ISliderTarget, ILaserTarget
    {
        /// <summary>
        /// Container released in Dispose, but only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// AutoPlay beam sits directly on the form, above listBoxProgramAssignAutoPlay, rather than
        /// inside either unit group box.
        /// </summary>
        private LaserBeam laserBeamAP;
        private LaserBeam laserBeam18;
        private LaserBeam laserBeam17;
        private LaserBeam laserBeam16;
        private LaserBeam laserBeam15;
        private LaserBeam laserBeam14;
        private LaserBeam laserBeam13;
        private LaserBeam laserBeam12;
        private LaserBeam laserBeam11;
        private LaserBeam laserBeam8;
        private LaserBeam laserBeam7;
        private LaserBeam laserBeam6;
        private LaserBeam laserBeam5;
        private LaserBeam laserBeam4;
        private LaserBeam laserBeam3;
        private LaserBeam laserBeam2;
        private LaserBeam laserBeam1;
        /// <summary>
        /// Of all the list boxes, only listBoxProgramAssign1 and listBoxProgramAssign11 start with
        /// items, three each.
        /// </summary>
        private ListBox listBoxProgramAssign13;
        private ListBox listBoxProgramAssign11;
        private ListBox listBoxProgramAssign12;
        private ListBox listBoxProgramAssign14;
        private ListBox listBoxProgramAssign15;
        private ListBox listBoxProgramAssign16;
        private ListBox listBoxProgramAssign17;
        private ListBox listBoxProgramAssign18;
        private ListBox listBoxProgramAssign3;
        private ListBox listBoxProgramAssign1;
        private ListBox listBoxProgramAssign2;
        private ListBox listBoxProgramAssign4;
        private ListBox listBoxProgramAssign5;
        private ListBox listBoxProgramAssign6;
        private ListBox listBoxProgramAssign7;
        private ListBox listBoxProgramAssign8;
        private ListBox listBoxProgramAssignAutoPlay;
        /// <summary>
        /// Its DialogResult is OK and buttonCancel's is Cancel, so clicking either closes a modally
        /// shown form and reports which one was pressed.
        /// </summary>
        private Button buttonSave;
        private Button buttonCancel;
        private GroupBox groupBoxUnit1;
        /// <summary>
        /// Sets RightToLeft to Yes, which children inherit unless they override it, so every beam
        /// and list box inside sets RightToLeft.No.
        /// </summary>
        private GroupBox groupBoxUnit2;
        private StartButton buttonPower;
        private SliderKnob sliderVolume;
        private System.Windows.Forms.Label label1;

        public BeamAssignments()
        {
            InitializeComponent();
        }

        public void StartFloater(object sender, int nIndex)
        {

        }
        public void ReleaseFloater(object sender)
        {

        }
        public void OnSliderChanged(SliderKnob obj)
        {

        }
        public void OnMoveSlider(SliderKnob obj, int nValue, Rectangle rInvalid)
        {

        }
        public void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter)
        {

        }




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are freed only on an explicit Dispose; when disposing is false,
            // only the base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Base disposal also disposes the form's child controls, including those nested in the
            // group boxes.
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamAssignments));
            this.listBoxProgramAssign13 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign11 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign12 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign14 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign15 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign16 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign17 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign18 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign3 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign1 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign2 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign4 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign5 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign6 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign7 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssign8 = new System.Windows.Forms.ListBox();
            this.listBoxProgramAssignAutoPlay = new System.Windows.Forms.ListBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxUnit1 = new System.Windows.Forms.GroupBox();
            this.laserBeam1 = new ElleTix.LaserBeam();
            this.laserBeam2 = new ElleTix.LaserBeam();
            this.laserBeam3 = new ElleTix.LaserBeam();
            this.laserBeam4 = new ElleTix.LaserBeam();
            this.laserBeam5 = new ElleTix.LaserBeam();
            this.laserBeam6 = new ElleTix.LaserBeam();
            this.laserBeam8 = new ElleTix.LaserBeam();
            this.laserBeam7 = new ElleTix.LaserBeam();
            this.groupBoxUnit2 = new System.Windows.Forms.GroupBox();
            this.laserBeam11 = new ElleTix.LaserBeam();
            this.laserBeam12 = new ElleTix.LaserBeam();
            this.laserBeam18 = new ElleTix.LaserBeam();
            this.laserBeam17 = new ElleTix.LaserBeam();
            this.laserBeam13 = new ElleTix.LaserBeam();
            this.laserBeam16 = new ElleTix.LaserBeam();
            this.laserBeam14 = new ElleTix.LaserBeam();
            this.laserBeam15 = new ElleTix.LaserBeam();
            this.label1 = new System.Windows.Forms.Label();
            this.sliderVolume = new ElleTix.SliderKnob();
            this.buttonPower = new ElleTix.StartButton();
            this.laserBeamAP = new ElleTix.LaserBeam();
            this.groupBoxUnit1.SuspendLayout();
            this.groupBoxUnit2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxProgramAssign13
            // 
            this.listBoxProgramAssign13.FormattingEnabled = true;
            this.listBoxProgramAssign13.ItemHeight = 16;
            this.listBoxProgramAssign13.Location = new System.Drawing.Point(5, 162);
            this.listBoxProgramAssign13.Name = "listBoxProgramAssign13";
            this.listBoxProgramAssign13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign13.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign13.TabIndex = 57;
            // 
            // listBoxProgramAssign11
            // 
            this.listBoxProgramAssign11.FormattingEnabled = true;
            this.listBoxProgramAssign11.ItemHeight = 16;
            this.listBoxProgramAssign11.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.listBoxProgramAssign11.Location = new System.Drawing.Point(5, 45);
            this.listBoxProgramAssign11.Name = "listBoxProgramAssign11";
            this.listBoxProgramAssign11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign11.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign11.TabIndex = 55;
            // 
            // listBoxProgramAssign12
            // 
            this.listBoxProgramAssign12.FormattingEnabled = true;
            this.listBoxProgramAssign12.ItemHeight = 16;
            this.listBoxProgramAssign12.Location = new System.Drawing.Point(160, 45);
            this.listBoxProgramAssign12.Name = "listBoxProgramAssign12";
            this.listBoxProgramAssign12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign12.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign12.TabIndex = 56;
            // 
            // listBoxProgramAssign14
            // 
            this.listBoxProgramAssign14.FormattingEnabled = true;
            this.listBoxProgramAssign14.ItemHeight = 16;
            this.listBoxProgramAssign14.Location = new System.Drawing.Point(160, 162);
            this.listBoxProgramAssign14.Name = "listBoxProgramAssign14";
            this.listBoxProgramAssign14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign14.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign14.TabIndex = 58;
            // 
            // listBoxProgramAssign15
            // 
            this.listBoxProgramAssign15.FormattingEnabled = true;
            this.listBoxProgramAssign15.ItemHeight = 16;
            this.listBoxProgramAssign15.Location = new System.Drawing.Point(5, 280);
            this.listBoxProgramAssign15.Name = "listBoxProgramAssign15";
            this.listBoxProgramAssign15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign15.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign15.TabIndex = 59;
            // 
            // listBoxProgramAssign16
            // 
            this.listBoxProgramAssign16.FormattingEnabled = true;
            this.listBoxProgramAssign16.ItemHeight = 16;
            this.listBoxProgramAssign16.Location = new System.Drawing.Point(160, 280);
            this.listBoxProgramAssign16.Name = "listBoxProgramAssign16";
            this.listBoxProgramAssign16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign16.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign16.TabIndex = 60;
            // 
            // listBoxProgramAssign17
            // 
            this.listBoxProgramAssign17.FormattingEnabled = true;
            this.listBoxProgramAssign17.ItemHeight = 16;
            this.listBoxProgramAssign17.Location = new System.Drawing.Point(5, 398);
            this.listBoxProgramAssign17.Name = "listBoxProgramAssign17";
            this.listBoxProgramAssign17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign17.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign17.TabIndex = 61;
            // 
            // listBoxProgramAssign18
            // 
            this.listBoxProgramAssign18.FormattingEnabled = true;
            this.listBoxProgramAssign18.ItemHeight = 16;
            this.listBoxProgramAssign18.Location = new System.Drawing.Point(160, 398);
            this.listBoxProgramAssign18.Name = "listBoxProgramAssign18";
            this.listBoxProgramAssign18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBoxProgramAssign18.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign18.TabIndex = 62;
            // 
            // listBoxProgramAssign3
            // 
            this.listBoxProgramAssign3.FormattingEnabled = true;
            this.listBoxProgramAssign3.ItemHeight = 16;
            this.listBoxProgramAssign3.Location = new System.Drawing.Point(5, 162);
            this.listBoxProgramAssign3.Name = "listBoxProgramAssign3";
            this.listBoxProgramAssign3.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign3.TabIndex = 48;
            // 
            // listBoxProgramAssign1
            // 
            this.listBoxProgramAssign1.FormattingEnabled = true;
            this.listBoxProgramAssign1.ItemHeight = 16;
            this.listBoxProgramAssign1.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.listBoxProgramAssign1.Location = new System.Drawing.Point(5, 45);
            this.listBoxProgramAssign1.Name = "listBoxProgramAssign1";
            this.listBoxProgramAssign1.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign1.TabIndex = 46;
            // 
            // listBoxProgramAssign2
            // 
            this.listBoxProgramAssign2.FormattingEnabled = true;
            this.listBoxProgramAssign2.ItemHeight = 16;
            this.listBoxProgramAssign2.Location = new System.Drawing.Point(160, 45);
            this.listBoxProgramAssign2.Name = "listBoxProgramAssign2";
            this.listBoxProgramAssign2.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign2.TabIndex = 47;
            // 
            // listBoxProgramAssign4
            // 
            this.listBoxProgramAssign4.FormattingEnabled = true;
            this.listBoxProgramAssign4.ItemHeight = 16;
            this.listBoxProgramAssign4.Location = new System.Drawing.Point(160, 162);
            this.listBoxProgramAssign4.Name = "listBoxProgramAssign4";
            this.listBoxProgramAssign4.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign4.TabIndex = 49;
            // 
            // listBoxProgramAssign5
            // 
            this.listBoxProgramAssign5.FormattingEnabled = true;
            this.listBoxProgramAssign5.ItemHeight = 16;
            this.listBoxProgramAssign5.Location = new System.Drawing.Point(5, 280);
            this.listBoxProgramAssign5.Name = "listBoxProgramAssign5";
            this.listBoxProgramAssign5.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign5.TabIndex = 50;
            // 
            // listBoxProgramAssign6
            // 
            this.listBoxProgramAssign6.FormattingEnabled = true;
            this.listBoxProgramAssign6.ItemHeight = 16;
            this.listBoxProgramAssign6.Location = new System.Drawing.Point(160, 280);
            this.listBoxProgramAssign6.Name = "listBoxProgramAssign6";
            this.listBoxProgramAssign6.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign6.TabIndex = 51;
            // 
            // listBoxProgramAssign7
            // 
            this.listBoxProgramAssign7.FormattingEnabled = true;
            this.listBoxProgramAssign7.ItemHeight = 16;
            this.listBoxProgramAssign7.Location = new System.Drawing.Point(5, 398);
            this.listBoxProgramAssign7.Name = "listBoxProgramAssign7";
            this.listBoxProgramAssign7.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign7.TabIndex = 52;
            // 
            // listBoxProgramAssign8
            // 
            this.listBoxProgramAssign8.FormattingEnabled = true;
            this.listBoxProgramAssign8.ItemHeight = 16;
            this.listBoxProgramAssign8.Location = new System.Drawing.Point(160, 398);
            this.listBoxProgramAssign8.Name = "listBoxProgramAssign8";
            this.listBoxProgramAssign8.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssign8.TabIndex = 53;
            // 
            // listBoxProgramAssignAutoPlay
            // 
            this.listBoxProgramAssignAutoPlay.FormattingEnabled = true;
            this.listBoxProgramAssignAutoPlay.ItemHeight = 16;
            this.listBoxProgramAssignAutoPlay.Location = new System.Drawing.Point(330, 408);
            this.listBoxProgramAssignAutoPlay.Name = "listBoxProgramAssignAutoPlay";
            this.listBoxProgramAssignAutoPlay.Size = new System.Drawing.Size(145, 68);
            this.listBoxProgramAssignAutoPlay.TabIndex = 54;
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
            this.groupBoxUnit1.BackColor = System.Drawing.Color.White;
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign2);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign1);
            this.groupBoxUnit1.Controls.Add(this.laserBeam1);
            this.groupBoxUnit1.Controls.Add(this.laserBeam2);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign4);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign3);
            this.groupBoxUnit1.Controls.Add(this.laserBeam3);
            this.groupBoxUnit1.Controls.Add(this.laserBeam4);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign6);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign5);
            this.groupBoxUnit1.Controls.Add(this.laserBeam5);
            this.groupBoxUnit1.Controls.Add(this.laserBeam6);
            this.groupBoxUnit1.Controls.Add(this.laserBeam8);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign7);
            this.groupBoxUnit1.Controls.Add(this.laserBeam7);
            this.groupBoxUnit1.Controls.Add(this.listBoxProgramAssign8);
            this.groupBoxUnit1.Location = new System.Drawing.Point(7, 10);
            this.groupBoxUnit1.Name = "groupBoxUnit1";
            this.groupBoxUnit1.Size = new System.Drawing.Size(310, 498);
            this.groupBoxUnit1.TabIndex = 92;
            this.groupBoxUnit1.TabStop = false;
            this.groupBoxUnit1.Text = "Unit 1";
            // 
            // laserBeam1
            // 
            this.laserBeam1.Assigned = false;
            this.laserBeam1.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam1.Beam = 0;
            this.laserBeam1.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam1.BlackImage")));
            this.laserBeam1.ComposerMode = false;
            this.laserBeam1.ForeColor = System.Drawing.Color.Black;
            this.laserBeam1.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam1.GrayImage")));
            this.laserBeam1.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam1.GreenImage")));
            this.laserBeam1.Location = new System.Drawing.Point(5, 25);
            this.laserBeam1.Name = "laserBeam1";
            this.laserBeam1.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam1.RedImage")));
            this.laserBeam1.Size = new System.Drawing.Size(145, 17);
            this.laserBeam1.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam1.TabIndex = 63;
            this.laserBeam1.Text = "Beam 1";
            this.laserBeam1.Unit = 0;
            this.laserBeam1.UseVisualStyleBackColor = false;
            // 
            // laserBeam2
            // 
            this.laserBeam2.Assigned = false;
            this.laserBeam2.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam2.Beam = 0;
            this.laserBeam2.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam2.BlackImage")));
            this.laserBeam2.ComposerMode = false;
            this.laserBeam2.ForeColor = System.Drawing.Color.Black;
            this.laserBeam2.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam2.GrayImage")));
            this.laserBeam2.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam2.GreenImage")));
            this.laserBeam2.Location = new System.Drawing.Point(160, 25);
            this.laserBeam2.Name = "laserBeam2";
            this.laserBeam2.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam2.RedImage")));
            this.laserBeam2.Size = new System.Drawing.Size(145, 17);
            this.laserBeam2.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam2.TabIndex = 64;
            this.laserBeam2.Text = "Beam 2";
            this.laserBeam2.Unit = 0;
            this.laserBeam2.UseVisualStyleBackColor = false;
            // 
            // laserBeam3
            // 
            this.laserBeam3.Assigned = false;
            this.laserBeam3.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam3.Beam = 0;
            this.laserBeam3.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam3.BlackImage")));
            this.laserBeam3.ComposerMode = false;
            this.laserBeam3.ForeColor = System.Drawing.Color.Black;
            this.laserBeam3.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam3.GrayImage")));
            this.laserBeam3.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam3.GreenImage")));
            this.laserBeam3.Location = new System.Drawing.Point(5, 143);
            this.laserBeam3.Name = "laserBeam3";
            this.laserBeam3.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam3.RedImage")));
            this.laserBeam3.Size = new System.Drawing.Size(145, 17);
            this.laserBeam3.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam3.TabIndex = 65;
            this.laserBeam3.Text = "Beam 3";
            this.laserBeam3.Unit = 0;
            this.laserBeam3.UseVisualStyleBackColor = false;
            // 
            // laserBeam4
            // 
            this.laserBeam4.Assigned = false;
            this.laserBeam4.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam4.Beam = 0;
            this.laserBeam4.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam4.BlackImage")));
            this.laserBeam4.ComposerMode = false;
            this.laserBeam4.ForeColor = System.Drawing.Color.Black;
            this.laserBeam4.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam4.GrayImage")));
            this.laserBeam4.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam4.GreenImage")));
            this.laserBeam4.Location = new System.Drawing.Point(160, 143);
            this.laserBeam4.Name = "laserBeam4";
            this.laserBeam4.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam4.RedImage")));
            this.laserBeam4.Size = new System.Drawing.Size(145, 17);
            this.laserBeam4.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam4.TabIndex = 66;
            this.laserBeam4.Text = "Beam 4";
            this.laserBeam4.Unit = 0;
            this.laserBeam4.UseVisualStyleBackColor = false;
            // 
            // laserBeam5
            // 
            this.laserBeam5.Assigned = false;
            this.laserBeam5.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam5.Beam = 0;
            this.laserBeam5.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam5.BlackImage")));
            this.laserBeam5.ComposerMode = false;
            this.laserBeam5.ForeColor = System.Drawing.Color.Black;
            this.laserBeam5.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam5.GrayImage")));
            this.laserBeam5.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam5.GreenImage")));
            this.laserBeam5.Location = new System.Drawing.Point(5, 261);
            this.laserBeam5.Name = "laserBeam5";
            this.laserBeam5.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam5.RedImage")));
            this.laserBeam5.Size = new System.Drawing.Size(145, 17);
            this.laserBeam5.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam5.TabIndex = 67;
            this.laserBeam5.Text = "Beam 5";
            this.laserBeam5.Unit = 0;
            this.laserBeam5.UseVisualStyleBackColor = false;
            // 
            // laserBeam6
            // 
            this.laserBeam6.Assigned = false;
            this.laserBeam6.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam6.Beam = 0;
            this.laserBeam6.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam6.BlackImage")));
            this.laserBeam6.ComposerMode = false;
            this.laserBeam6.ForeColor = System.Drawing.Color.Black;
            this.laserBeam6.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam6.GrayImage")));
            this.laserBeam6.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam6.GreenImage")));
            this.laserBeam6.Location = new System.Drawing.Point(160, 261);
            this.laserBeam6.Name = "laserBeam6";
            this.laserBeam6.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam6.RedImage")));
            this.laserBeam6.Size = new System.Drawing.Size(145, 17);
            this.laserBeam6.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam6.TabIndex = 68;
            this.laserBeam6.Text = "Beam 6";
            this.laserBeam6.Unit = 0;
            this.laserBeam6.UseVisualStyleBackColor = false;
            // 
            // laserBeam8
            // 
            this.laserBeam8.Assigned = false;
            this.laserBeam8.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam8.Beam = 0;
            this.laserBeam8.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam8.BlackImage")));
            this.laserBeam8.ComposerMode = false;
            this.laserBeam8.ForeColor = System.Drawing.Color.Black;
            this.laserBeam8.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam8.GrayImage")));
            this.laserBeam8.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam8.GreenImage")));
            this.laserBeam8.Location = new System.Drawing.Point(160, 379);
            this.laserBeam8.Name = "laserBeam8";
            this.laserBeam8.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam8.RedImage")));
            this.laserBeam8.Size = new System.Drawing.Size(145, 17);
            this.laserBeam8.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam8.TabIndex = 70;
            this.laserBeam8.Text = "Button 8";
            this.laserBeam8.Unit = 0;
            this.laserBeam8.UseVisualStyleBackColor = false;
            // 
            // laserBeam7
            // 
            this.laserBeam7.Assigned = false;
            this.laserBeam7.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam7.Beam = 0;
            this.laserBeam7.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam7.BlackImage")));
            this.laserBeam7.ComposerMode = false;
            this.laserBeam7.ForeColor = System.Drawing.Color.Black;
            this.laserBeam7.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam7.GrayImage")));
            this.laserBeam7.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam7.GreenImage")));
            this.laserBeam7.Location = new System.Drawing.Point(5, 379);
            this.laserBeam7.Name = "laserBeam7";
            this.laserBeam7.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam7.RedImage")));
            this.laserBeam7.Size = new System.Drawing.Size(145, 17);
            this.laserBeam7.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam7.TabIndex = 69;
            this.laserBeam7.Text = "Button 7";
            this.laserBeam7.Unit = 0;
            this.laserBeam7.UseVisualStyleBackColor = false;
            // 
            // groupBoxUnit2
            // 
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign12);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign11);
            this.groupBoxUnit2.Controls.Add(this.laserBeam11);
            this.groupBoxUnit2.Controls.Add(this.laserBeam12);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign14);
            this.groupBoxUnit2.Controls.Add(this.laserBeam18);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign13);
            this.groupBoxUnit2.Controls.Add(this.laserBeam17);
            this.groupBoxUnit2.Controls.Add(this.laserBeam13);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign17);
            this.groupBoxUnit2.Controls.Add(this.laserBeam16);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign18);
            this.groupBoxUnit2.Controls.Add(this.laserBeam14);
            this.groupBoxUnit2.Controls.Add(this.laserBeam15);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign16);
            this.groupBoxUnit2.Controls.Add(this.listBoxProgramAssign15);
            this.groupBoxUnit2.Location = new System.Drawing.Point(486, 10);
            this.groupBoxUnit2.Name = "groupBoxUnit2";
            this.groupBoxUnit2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBoxUnit2.Size = new System.Drawing.Size(310, 498);
            this.groupBoxUnit2.TabIndex = 93;
            this.groupBoxUnit2.TabStop = false;
            this.groupBoxUnit2.Text = "Unit 2";
            // 
            // laserBeam11
            // 
            this.laserBeam11.Assigned = false;
            this.laserBeam11.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam11.Beam = 0;
            this.laserBeam11.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam11.BlackImage")));
            this.laserBeam11.ComposerMode = false;
            this.laserBeam11.ForeColor = System.Drawing.Color.Black;
            this.laserBeam11.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam11.GrayImage")));
            this.laserBeam11.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam11.GreenImage")));
            this.laserBeam11.Location = new System.Drawing.Point(5, 25);
            this.laserBeam11.Name = "laserBeam11";
            this.laserBeam11.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam11.RedImage")));
            this.laserBeam11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam11.Size = new System.Drawing.Size(145, 17);
            this.laserBeam11.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam11.TabIndex = 71;
            this.laserBeam11.Text = "Beam 1";
            this.laserBeam11.Unit = 0;
            this.laserBeam11.UseVisualStyleBackColor = false;
            // 
            // laserBeam12
            // 
            this.laserBeam12.Assigned = false;
            this.laserBeam12.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam12.Beam = 0;
            this.laserBeam12.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam12.BlackImage")));
            this.laserBeam12.ComposerMode = false;
            this.laserBeam12.ForeColor = System.Drawing.Color.Black;
            this.laserBeam12.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam12.GrayImage")));
            this.laserBeam12.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam12.GreenImage")));
            this.laserBeam12.Location = new System.Drawing.Point(160, 25);
            this.laserBeam12.Name = "laserBeam12";
            this.laserBeam12.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam12.RedImage")));
            this.laserBeam12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam12.Size = new System.Drawing.Size(145, 17);
            this.laserBeam12.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam12.TabIndex = 72;
            this.laserBeam12.Text = "Beam 2";
            this.laserBeam12.Unit = 0;
            this.laserBeam12.UseVisualStyleBackColor = false;
            // 
            // laserBeam18
            // 
            this.laserBeam18.Assigned = false;
            this.laserBeam18.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam18.Beam = 0;
            this.laserBeam18.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam18.BlackImage")));
            this.laserBeam18.ComposerMode = false;
            this.laserBeam18.ForeColor = System.Drawing.Color.Black;
            this.laserBeam18.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam18.GrayImage")));
            this.laserBeam18.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam18.GreenImage")));
            this.laserBeam18.Location = new System.Drawing.Point(160, 379);
            this.laserBeam18.Name = "laserBeam18";
            this.laserBeam18.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam18.RedImage")));
            this.laserBeam18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam18.Size = new System.Drawing.Size(145, 17);
            this.laserBeam18.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam18.TabIndex = 78;
            this.laserBeam18.Text = "Button 8";
            this.laserBeam18.Unit = 0;
            this.laserBeam18.UseVisualStyleBackColor = false;
            // 
            // laserBeam17
            // 
            this.laserBeam17.Assigned = false;
            this.laserBeam17.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam17.Beam = 0;
            this.laserBeam17.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam17.BlackImage")));
            this.laserBeam17.ComposerMode = false;
            this.laserBeam17.ForeColor = System.Drawing.Color.Black;
            this.laserBeam17.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam17.GrayImage")));
            this.laserBeam17.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam17.GreenImage")));
            this.laserBeam17.Location = new System.Drawing.Point(5, 379);
            this.laserBeam17.Name = "laserBeam17";
            this.laserBeam17.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam17.RedImage")));
            this.laserBeam17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam17.Size = new System.Drawing.Size(145, 17);
            this.laserBeam17.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam17.TabIndex = 77;
            this.laserBeam17.Text = "Button 7";
            this.laserBeam17.Unit = 0;
            this.laserBeam17.UseVisualStyleBackColor = false;
            // 
            // laserBeam13
            // 
            this.laserBeam13.Assigned = false;
            this.laserBeam13.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam13.Beam = 0;
            this.laserBeam13.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam13.BlackImage")));
            this.laserBeam13.ComposerMode = false;
            this.laserBeam13.ForeColor = System.Drawing.Color.Black;
            this.laserBeam13.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam13.GrayImage")));
            this.laserBeam13.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam13.GreenImage")));
            this.laserBeam13.Location = new System.Drawing.Point(5, 143);
            this.laserBeam13.Name = "laserBeam13";
            this.laserBeam13.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam13.RedImage")));
            this.laserBeam13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam13.Size = new System.Drawing.Size(145, 17);
            this.laserBeam13.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam13.TabIndex = 73;
            this.laserBeam13.Text = "Beam 3";
            this.laserBeam13.Unit = 0;
            this.laserBeam13.UseVisualStyleBackColor = false;
            // 
            // laserBeam16
            // 
            this.laserBeam16.Assigned = false;
            this.laserBeam16.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam16.Beam = 0;
            this.laserBeam16.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam16.BlackImage")));
            this.laserBeam16.ComposerMode = false;
            this.laserBeam16.ForeColor = System.Drawing.Color.Black;
            this.laserBeam16.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam16.GrayImage")));
            this.laserBeam16.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam16.GreenImage")));
            this.laserBeam16.Location = new System.Drawing.Point(160, 261);
            this.laserBeam16.Name = "laserBeam16";
            this.laserBeam16.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam16.RedImage")));
            this.laserBeam16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam16.Size = new System.Drawing.Size(145, 17);
            this.laserBeam16.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam16.TabIndex = 76;
            this.laserBeam16.Text = "Beam 6";
            this.laserBeam16.Unit = 0;
            this.laserBeam16.UseVisualStyleBackColor = false;
            // 
            // laserBeam14
            // 
            this.laserBeam14.Assigned = false;
            this.laserBeam14.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam14.Beam = 0;
            this.laserBeam14.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam14.BlackImage")));
            this.laserBeam14.ComposerMode = false;
            this.laserBeam14.ForeColor = System.Drawing.Color.Black;
            this.laserBeam14.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam14.GrayImage")));
            this.laserBeam14.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam14.GreenImage")));
            this.laserBeam14.Location = new System.Drawing.Point(160, 143);
            this.laserBeam14.Name = "laserBeam14";
            this.laserBeam14.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam14.RedImage")));
            this.laserBeam14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam14.Size = new System.Drawing.Size(145, 17);
            this.laserBeam14.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam14.TabIndex = 74;
            this.laserBeam14.Text = "Beam 4";
            this.laserBeam14.Unit = 0;
            this.laserBeam14.UseVisualStyleBackColor = false;
            // 
            // laserBeam15
            // 
            this.laserBeam15.Assigned = false;
            this.laserBeam15.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeam15.Beam = 0;
            this.laserBeam15.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeam15.BlackImage")));
            this.laserBeam15.ComposerMode = false;
            this.laserBeam15.ForeColor = System.Drawing.Color.Black;
            this.laserBeam15.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeam15.GrayImage")));
            this.laserBeam15.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeam15.GreenImage")));
            this.laserBeam15.Location = new System.Drawing.Point(5, 261);
            this.laserBeam15.Name = "laserBeam15";
            this.laserBeam15.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeam15.RedImage")));
            this.laserBeam15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.laserBeam15.Size = new System.Drawing.Size(145, 17);
            this.laserBeam15.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeam15.TabIndex = 75;
            this.laserBeam15.Text = "Beam 5";
            this.laserBeam15.Unit = 0;
            this.laserBeam15.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 520);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 16);
            this.label1.TabIndex = 112;
            this.label1.Text = "Main Volume";
            // 
            // sliderVolume
            // 
            this.sliderVolume.ActiveImage = global::ElleTix.Properties.Resources.MainVolume_ready;
            this.sliderVolume.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.sliderVolume.DisabledImage = global::ElleTix.Properties.Resources.MainVolume_deactivated;
            this.sliderVolume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sliderVolume.GreyBackground = false;
            this.sliderVolume.Location = new System.Drawing.Point(0, 0);
            this.sliderVolume.Name = "sliderVolume";
            this.sliderVolume.SelectedImage = global::ElleTix.Properties.Resources.MainVolume_hover;
            this.sliderVolume.Size = new System.Drawing.Size(22, 22);
            this.sliderVolume.SliderRange = 100;
            this.sliderVolume.SliderValue = 0;
            this.sliderVolume.State = ElleTix.HBMainWin.ButtonStates.BS_DISABLED;
            this.sliderVolume.TabIndex = 111;
            this.sliderVolume.Text = "sliderVolume";
            this.sliderVolume.UseVisualStyleBackColor = true;
            this.sliderVolume.Vertical = false;
            // 
            // buttonPower
            // 
            this.buttonPower.ActiveImage = global::ElleTix.Properties.Resources.Power_activated;
            this.buttonPower.BackColor = System.Drawing.Color.Transparent;
            this.buttonPower.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPower.DisabledImage = global::ElleTix.Properties.Resources.Power_deactived;
            this.buttonPower.FlameOn = false;
            this.buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPower.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPower.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonPower.Location = new System.Drawing.Point(386, 514);
            this.buttonPower.Name = "buttonPower";
            this.buttonPower.ReadyImage = global::ElleTix.Properties.Resources.Power_ready;
            this.buttonPower.SelectedImage = global::ElleTix.Properties.Resources.Power_hover;
            this.buttonPower.Size = new System.Drawing.Size(33, 26);
            this.buttonPower.State = ElleTix.HBMainWin.ButtonStates.BS_DISABLED;
            this.buttonPower.TabIndex = 109;
            this.buttonPower.UseVisualStyleBackColor = false;
            // 
            // laserBeamAP
            // 
            this.laserBeamAP.Assigned = false;
            this.laserBeamAP.BackColor = System.Drawing.Color.LightCoral;
            this.laserBeamAP.Beam = 0;
            this.laserBeamAP.BlackImage = ((System.Drawing.Image)(resources.GetObject("laserBeamAP.BlackImage")));
            this.laserBeamAP.ComposerMode = false;
            this.laserBeamAP.ForeColor = System.Drawing.Color.Black;
            this.laserBeamAP.GrayImage = ((System.Drawing.Image)(resources.GetObject("laserBeamAP.GrayImage")));
            this.laserBeamAP.GreenImage = ((System.Drawing.Image)(resources.GetObject("laserBeamAP.GreenImage")));
            this.laserBeamAP.Location = new System.Drawing.Point(330, 389);
            this.laserBeamAP.Name = "laserBeamAP";
            this.laserBeamAP.RedImage = ((System.Drawing.Image)(resources.GetObject("laserBeamAP.RedImage")));
            this.laserBeamAP.Size = new System.Drawing.Size(145, 17);
            this.laserBeamAP.State = ElleTix.LaserBeam.states.LS_GRAY;
            this.laserBeamAP.TabIndex = 79;
            this.laserBeamAP.Text = "AutoPlay";
            this.laserBeamAP.Unit = 0;
            this.laserBeamAP.UseVisualStyleBackColor = false;
            // 
            // BeamAssignments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(804, 544);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sliderVolume);
            this.Controls.Add(this.buttonPower);
            this.Controls.Add(this.groupBoxUnit2);
            this.Controls.Add(this.groupBoxUnit1);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.laserBeamAP);
            this.Controls.Add(this.listBoxProgramAssignAutoPlay);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BeamAssignments";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beam Assignments";
            this.groupBoxUnit1.ResumeLayout(false);
            this.groupBoxUnit2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
