namespace GalnoFen
{
    partial class PublishDlg
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishDlg));
            this.checkBoxPublishIOS = new System.Windows.Forms.CheckBox();
            this.checkBoxCompressIOS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1IOS = new System.Windows.Forms.Label();
            this.buttonBrowseIOS = new System.Windows.Forms.Button();
            this.textBoxTargetIOS = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1Windows = new System.Windows.Forms.Label();
            this.buttonBrowseWindows = new System.Windows.Forms.Button();
            this.textBoxTargetWindows = new System.Windows.Forms.TextBox();
            this.checkBoxCompressWindows = new System.Windows.Forms.CheckBox();
            this.checkBoxPublishWindows = new System.Windows.Forms.CheckBox();
            this.buttonPublish = new System.Windows.Forms.Button();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSongPath = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewEncryption = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPagePublish = new System.Windows.Forms.TabPage();
            this.tabPageConvert = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonBrowseConvert = new System.Windows.Forms.Button();
            this.textBoxConversionOutput = new System.Windows.Forms.TextBox();
            this.textBoxStatusConvert = new System.Windows.Forms.TextBox();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPagePublish.SuspendLayout();
            this.tabPageConvert.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxPublishIOS
            // 
            this.checkBoxPublishIOS.AutoSize = true;
            this.checkBoxPublishIOS.Location = new System.Drawing.Point(16, 27);
            this.checkBoxPublishIOS.Name = "checkBoxPublishIOS";
            this.checkBoxPublishIOS.Size = new System.Drawing.Size(92, 17);
            this.checkBoxPublishIOS.TabIndex = 0;
            this.checkBoxPublishIOS.Text = "Publish to iOS";
            this.checkBoxPublishIOS.UseVisualStyleBackColor = true;
            this.checkBoxPublishIOS.CheckedChanged += new System.EventHandler(this.checkBoxPublishIOS_CheckedChanged);
            // 
            // checkBoxCompressIOS
            // 
            this.checkBoxCompressIOS.AutoSize = true;
            this.checkBoxCompressIOS.Checked = true;
            this.checkBoxCompressIOS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCompressIOS.Enabled = false;
            this.checkBoxCompressIOS.Location = new System.Drawing.Point(170, 27);
            this.checkBoxCompressIOS.Name = "checkBoxCompressIOS";
            this.checkBoxCompressIOS.Size = new System.Drawing.Size(128, 17);
            this.checkBoxCompressIOS.TabIndex = 2;
            this.checkBoxCompressIOS.Text = "Compress WAVE files";
            this.checkBoxCompressIOS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1IOS);
            this.groupBox1.Controls.Add(this.buttonBrowseIOS);
            this.groupBox1.Controls.Add(this.textBoxTargetIOS);
            this.groupBox1.Controls.Add(this.checkBoxCompressIOS);
            this.groupBox1.Controls.Add(this.checkBoxPublishIOS);
            this.groupBox1.Location = new System.Drawing.Point(15, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 125);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "iOS";
            // 
            // label1IOS
            // 
            this.label1IOS.AutoSize = true;
            this.label1IOS.Location = new System.Drawing.Point(16, 68);
            this.label1IOS.Name = "label1IOS";
            this.label1IOS.Size = new System.Drawing.Size(70, 13);
            this.label1IOS.TabIndex = 6;
            this.label1IOS.Text = "Target folder:";
            // 
            // buttonBrowseIOS
            // 
            this.buttonBrowseIOS.Location = new System.Drawing.Point(341, 58);
            this.buttonBrowseIOS.Name = "buttonBrowseIOS";
            this.buttonBrowseIOS.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseIOS.TabIndex = 5;
            this.buttonBrowseIOS.Text = "Browse...";
            this.buttonBrowseIOS.UseVisualStyleBackColor = true;
            this.buttonBrowseIOS.Click += new System.EventHandler(this.buttonBrowseIOS_Click);
            // 
            // textBoxTargetIOS
            // 
            this.textBoxTargetIOS.Location = new System.Drawing.Point(16, 85);
            this.textBoxTargetIOS.Name = "textBoxTargetIOS";
            this.textBoxTargetIOS.Size = new System.Drawing.Size(400, 20);
            this.textBoxTargetIOS.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1Windows);
            this.groupBox2.Controls.Add(this.buttonBrowseWindows);
            this.groupBox2.Controls.Add(this.textBoxTargetWindows);
            this.groupBox2.Controls.Add(this.checkBoxCompressWindows);
            this.groupBox2.Controls.Add(this.checkBoxPublishWindows);
            this.groupBox2.Location = new System.Drawing.Point(15, 189);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 125);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Windows";
            // 
            // label1Windows
            // 
            this.label1Windows.AutoSize = true;
            this.label1Windows.Location = new System.Drawing.Point(16, 68);
            this.label1Windows.Name = "label1Windows";
            this.label1Windows.Size = new System.Drawing.Size(70, 13);
            this.label1Windows.TabIndex = 6;
            this.label1Windows.Text = "Target folder:";
            // 
            // buttonBrowseWindows
            // 
            this.buttonBrowseWindows.Location = new System.Drawing.Point(341, 58);
            this.buttonBrowseWindows.Name = "buttonBrowseWindows";
            this.buttonBrowseWindows.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseWindows.TabIndex = 5;
            this.buttonBrowseWindows.Text = "Browse...";
            this.buttonBrowseWindows.UseVisualStyleBackColor = true;
            this.buttonBrowseWindows.Click += new System.EventHandler(this.buttonBrowseWindows_Click);
            // 
            // textBoxTargetWindows
            // 
            this.textBoxTargetWindows.Location = new System.Drawing.Point(16, 85);
            this.textBoxTargetWindows.Name = "textBoxTargetWindows";
            this.textBoxTargetWindows.Size = new System.Drawing.Size(400, 20);
            this.textBoxTargetWindows.TabIndex = 4;
            // 
            // checkBoxCompressWindows
            // 
            this.checkBoxCompressWindows.AutoSize = true;
            this.checkBoxCompressWindows.Enabled = false;
            this.checkBoxCompressWindows.Location = new System.Drawing.Point(170, 27);
            this.checkBoxCompressWindows.Name = "checkBoxCompressWindows";
            this.checkBoxCompressWindows.Size = new System.Drawing.Size(128, 17);
            this.checkBoxCompressWindows.TabIndex = 2;
            this.checkBoxCompressWindows.Text = "Compress WAVE files";
            this.checkBoxCompressWindows.UseVisualStyleBackColor = true;
            // 
            // checkBoxPublishWindows
            // 
            this.checkBoxPublishWindows.AutoSize = true;
            this.checkBoxPublishWindows.Location = new System.Drawing.Point(16, 27);
            this.checkBoxPublishWindows.Name = "checkBoxPublishWindows";
            this.checkBoxPublishWindows.Size = new System.Drawing.Size(119, 17);
            this.checkBoxPublishWindows.TabIndex = 0;
            this.checkBoxPublishWindows.Text = "Publish to Windows";
            this.checkBoxPublishWindows.UseVisualStyleBackColor = true;
            this.checkBoxPublishWindows.CheckedChanged += new System.EventHandler(this.checkBoxPublishWindows_CheckedChanged);
            // 
            // buttonPublish
            // 
            this.buttonPublish.Location = new System.Drawing.Point(15, 344);
            this.buttonPublish.Name = "buttonPublish";
            this.buttonPublish.Size = new System.Drawing.Size(150, 23);
            this.buttonPublish.TabIndex = 8;
            this.buttonPublish.Text = "Publish";
            this.buttonPublish.UseVisualStyleBackColor = true;
            this.buttonPublish.Click += new System.EventHandler(this.buttonPublish_Click);
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Location = new System.Drawing.Point(15, 373);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxStatus.Size = new System.Drawing.Size(430, 99);
            this.textBoxStatus.TabIndex = 9;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(753, 543);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // labelSongPath
            // 
            this.labelSongPath.AutoSize = true;
            this.labelSongPath.Location = new System.Drawing.Point(12, 18);
            this.labelSongPath.Name = "labelSongPath";
            this.labelSongPath.Size = new System.Drawing.Size(35, 13);
            this.labelSongPath.TabIndex = 11;
            this.labelSongPath.Text = "label1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonClearAll);
            this.groupBox3.Controls.Add(this.buttonSelectAll);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.listViewEncryption);
            this.groupBox3.Location = new System.Drawing.Point(472, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(317, 454);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Encryption";
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Location = new System.Drawing.Point(225, 410);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(75, 23);
            this.buttonClearAll.TabIndex = 16;
            this.buttonClearAll.Text = "Select None";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new System.Drawing.Point(17, 411);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectAll.TabIndex = 15;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Select files for encryption";
            // 
            // listViewEncryption
            // 
            this.listViewEncryption.CheckBoxes = true;
            this.listViewEncryption.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewEncryption.Location = new System.Drawing.Point(17, 46);
            this.listViewEncryption.Name = "listViewEncryption";
            this.listViewEncryption.Size = new System.Drawing.Size(283, 358);
            this.listViewEncryption.TabIndex = 13;
            this.listViewEncryption.UseCompatibleStateImageBehavior = false;
            this.listViewEncryption.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File Name";
            this.columnHeader1.Width = 174;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 88;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPagePublish);
            this.tabControl1.Controls.Add(this.tabPageConvert);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(816, 516);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPagePublish
            // 
            this.tabPagePublish.BackColor = System.Drawing.SystemColors.Control;
            this.tabPagePublish.Controls.Add(this.labelSongPath);
            this.tabPagePublish.Controls.Add(this.groupBox3);
            this.tabPagePublish.Controls.Add(this.textBoxStatus);
            this.tabPagePublish.Controls.Add(this.buttonPublish);
            this.tabPagePublish.Controls.Add(this.groupBox1);
            this.tabPagePublish.Controls.Add(this.groupBox2);
            this.tabPagePublish.Location = new System.Drawing.Point(4, 22);
            this.tabPagePublish.Name = "tabPagePublish";
            this.tabPagePublish.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePublish.Size = new System.Drawing.Size(808, 490);
            this.tabPagePublish.TabIndex = 0;
            this.tabPagePublish.Text = "Publish";
            // 
            // tabPageConvert
            // 
            this.tabPageConvert.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageConvert.Controls.Add(this.textBoxStatusConvert);
            this.tabPageConvert.Controls.Add(this.buttonConvert);
            this.tabPageConvert.Controls.Add(this.groupBox4);
            this.tabPageConvert.Controls.Add(this.label2);
            this.tabPageConvert.Location = new System.Drawing.Point(4, 22);
            this.tabPageConvert.Name = "tabPageConvert";
            this.tabPageConvert.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConvert.Size = new System.Drawing.Size(808, 490);
            this.tabPageConvert.TabIndex = 1;
            this.tabPageConvert.Text = "Convert";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(243, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Convert segment files in current song to MIDI files.";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.buttonBrowseConvert);
            this.groupBox4.Controls.Add(this.textBoxConversionOutput);
            this.groupBox4.Location = new System.Drawing.Point(21, 56);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(430, 90);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Output";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Target folder:";
            // 
            // buttonBrowseConvert
            // 
            this.buttonBrowseConvert.Location = new System.Drawing.Point(341, 22);
            this.buttonBrowseConvert.Name = "buttonBrowseConvert";
            this.buttonBrowseConvert.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseConvert.TabIndex = 5;
            this.buttonBrowseConvert.Text = "Browse...";
            this.buttonBrowseConvert.UseVisualStyleBackColor = true;
            this.buttonBrowseConvert.Click += new System.EventHandler(this.buttonBrowseConvert_Click);
            // 
            // textBoxConversionOutput
            // 
            this.textBoxConversionOutput.Location = new System.Drawing.Point(16, 49);
            this.textBoxConversionOutput.Name = "textBoxConversionOutput";
            this.textBoxConversionOutput.Size = new System.Drawing.Size(400, 20);
            this.textBoxConversionOutput.TabIndex = 4;
            // 
            // textBoxStatusConvert
            // 
            this.textBoxStatusConvert.Location = new System.Drawing.Point(21, 222);
            this.textBoxStatusConvert.Multiline = true;
            this.textBoxStatusConvert.Name = "textBoxStatusConvert";
            this.textBoxStatusConvert.ReadOnly = true;
            this.textBoxStatusConvert.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxStatusConvert.Size = new System.Drawing.Size(430, 99);
            this.textBoxStatusConvert.TabIndex = 11;
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(21, 193);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(150, 23);
            this.buttonConvert.TabIndex = 10;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // PublishDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 583);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PublishDlg";
            this.Text = "Publication Tools";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPagePublish.ResumeLayout(false);
            this.tabPagePublish.PerformLayout();
            this.tabPageConvert.ResumeLayout(false);
            this.tabPageConvert.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox checkBoxPublishIOS;
        private System.Windows.Forms.CheckBox checkBoxCompressIOS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxTargetIOS;
        private System.Windows.Forms.Label label1IOS;
        private System.Windows.Forms.Button buttonBrowseIOS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1Windows;
        private System.Windows.Forms.Button buttonBrowseWindows;
        private System.Windows.Forms.TextBox textBoxTargetWindows;
        private System.Windows.Forms.CheckBox checkBoxCompressWindows;
        private System.Windows.Forms.CheckBox checkBoxPublishWindows;
        private System.Windows.Forms.Button buttonPublish;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelSongPath;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewEncryption;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPagePublish;
        private System.Windows.Forms.TabPage tabPageConvert;
        private System.Windows.Forms.TextBox textBoxStatusConvert;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonBrowseConvert;
        private System.Windows.Forms.TextBox textBoxConversionOutput;
        private System.Windows.Forms.Label label2;
    }
}
