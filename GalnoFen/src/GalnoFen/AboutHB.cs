/*
 * A fixed About dialog showing the program name and the executing assembly's version. OK both
 * accepts and cancels it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Help - About: the program's name and version.
	/// </summary>
	public class AboutHB : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonOK;

		public AboutHB()
		{
			InitializeComponent();
			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);

			// Falls back to the static application name when no main window has been set.
			labelName.Text = HBMainWin.s_MainWin != null ? HBMainWin.s_MainWin.Text : HBMainWin.s_strAppName;
			labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(12, 12);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(256, 20);
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(12, 36);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(256, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(193, 64);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// AboutHB
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(280, 101);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutHB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
