using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Shown while the song editor gets ready.
	/// </summary>
	public class InitializingEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;

		public InitializingEditor()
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
			this.labelMessage.Text = "Initializing editor...";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// InitializingEditor
			// 
			this.ClientSize = new System.Drawing.Size(280, 70);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InitializingEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Initializing";
			this.ResumeLayout(false);
		}
	}
}
