/*
 * A fixed dialog announcing a newer version. OK, Enter and Escape all answer OK, while Remind Me
 * Later answers Retry for the caller to act on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Told when a newer version of the player is published. Remind Me Later answers Retry, which
	/// puts off the next check for a week.
	/// </summary>
	public class NewVersionAvailable : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonRemind;

		public NewVersionAvailable()
		{
			InitializeComponent();
			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonRemind = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(396, 60);
			this.labelMessage.Text = "A new version of the player is available.";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(227, 84);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonRemind
			// 
			this.buttonRemind.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonRemind.Location = new System.Drawing.Point(308, 84);
			this.buttonRemind.Name = "buttonRemind";
			this.buttonRemind.Size = new System.Drawing.Size(100, 25);
			this.buttonRemind.TabIndex = 1;
			this.buttonRemind.Text = "Remind Me Later";
			// 
			// NewVersionAvailable
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(420, 121);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonRemind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewVersionAvailable";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Version Available";
			this.ResumeLayout(false);
		}
	}
}
