/*
 * Shows a centred "Saving..." panel with no control box or taskbar entry, so only code can close
 * it once the save has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Shown modal while a recording is encoded; the main window closes it when the encoder is done.
	/// </summary>
	public class SavingRecording : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;

		public SavingRecording()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Text = "Saving...";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SavingRecording
			// 
			this.ClientSize = new System.Drawing.Size(280, 70);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SavingRecording";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Saving Recording";
			this.ResumeLayout(false);
		}
	}
}
